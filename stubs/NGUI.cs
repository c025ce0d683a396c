// Stand-in for the NGUI widgets (not NGUI's code): the fields the game sets, a label's new text and
// an input's focus reported. The host routes clicks and typed text.
using UnityEngine;

public class UILabel : MonoBehaviour {
	string shown;

	public string text {
		get { return shown; }
		set {
			if (value != shown) Engine.Report("label " + name + ": " + value);
			shown = value;
		}
	}
}

public class UIInput : MonoBehaviour {
	bool focused;
	public string text;

	public bool selected {
		get { return focused; }
		set {
			if (value) Engine.Report("input " + name + " selected");
			focused = value;
		}
	}
}

public class UICheckbox : MonoBehaviour {
	public bool isChecked;
}

public class UICamera : MonoBehaviour { }

public class UISprite : MonoBehaviour { }

public class UISlicedSprite : UISprite {
	public Color color;
}

public class UIButton : MonoBehaviour {
	public Color hover;
	public Color pressed;
}
