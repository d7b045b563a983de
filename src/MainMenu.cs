/*
 * Writes a notification count into its tk2d text mesh, then commits it so the new text is shown.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	public GameObject notification_text_mesh_;

	public void UpdateNotificationCount(int count){
		notification_text_mesh_.GetComponent<tk2dTextMesh>().text = count.ToString();
		notification_text_mesh_.GetComponent<tk2dTextMesh>().Commit();
	}
}
