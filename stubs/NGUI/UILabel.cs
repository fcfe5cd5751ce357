// Stand-in for NGUI's UILabel: a widget that holds the text it shows; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	/// <summary>The text the label shows.</summary>
	public string text;
}
