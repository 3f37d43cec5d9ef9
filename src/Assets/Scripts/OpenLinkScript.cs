/*
 * Opens the URL stored in link when openLink is called.
 */
using UnityEngine;

public class OpenLinkScript : MonoBehaviour {

	public string link;

	public void openLink(){
				Application.OpenURL (link);
		}

}
