// Stand-in for the NGUI user interface kit's UILabel, UISlider and UICamera: plain components with
// the fields that the game reads and writes. Nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
}

public class UISlider : MonoBehaviour { }

public class UICamera : MonoBehaviour { }
