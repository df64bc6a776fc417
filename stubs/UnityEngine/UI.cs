// Stand-in for Unity's UI module (UnityEngine.UI): the fields that the game's scripts read and set.
namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class InputField : Behaviour {
		public string text = "";
	}
}
