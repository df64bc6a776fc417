// Stand-in for the third-party spline mover (SWS.splineMove), which cannot be had: the scripts only
// switch it on, so it moves nothing.
namespace SWS {

	public class splineMove : UnityEngine.MonoBehaviour {
	}
}
