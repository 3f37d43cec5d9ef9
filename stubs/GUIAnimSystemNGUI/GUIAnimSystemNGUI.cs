// Stand-in for the GUI animation kit for NGUI (not here): nothing moves on a screen; an element is set in or
// out, and how (Self, Children or SelfAndChildren) is kept as its public state.
using UnityEngine;

namespace GUIAnimSystemNGUI
{
	public enum eGUIMove { Self, Children, SelfAndChildren }

	public class GEAnimNGUI : MonoBehaviour
	{
		public bool isIn;
		public eGUIMove moved = eGUIMove.SelfAndChildren;

		public void MoveIn(eGUIMove how = eGUIMove.SelfAndChildren)
		{
			isIn = true;
			moved = how;
		}

		public void MoveOut(eGUIMove how = eGUIMove.SelfAndChildren)
		{
			isIn = false;
			moved = how;
		}
	}

	public class GUIAnimSystemNGUI
	{
		public static readonly GUIAnimSystemNGUI Instance = new GUIAnimSystemNGUI();

		// turns that button's collider and UIButton on or off
		public void EnableButton(Transform button, bool enable)
		{
			Collider c = button.GetComponent<Collider>();
			if (c != null) c.enabled = enable;
			UIButton b = button.GetComponent<UIButton>();
			if (b != null) b.enabled = enable;
		}
	}
}

// the same animated element, under the name the main menu uses
public class GUIAnimNGUI : GUIAnimSystemNGUI.GEAnimNGUI { }
