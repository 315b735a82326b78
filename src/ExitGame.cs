/*
 * Answers an exit prompt: yes quits the application; no restores normal time, clears the tooltip
 * flag and destroys the parent object.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour {
	
	private void ClickYes(){
		Debug.Log("Exit Game");
		Application.Quit();
	}
	
	private void ClickNo(){
		Debug.Log("Cancel");

		Time.timeScale = 1f;
		ApplicationManager.Instance.isTooltipShow = false;
		Destroy(transform.parent.gameObject);
	}
}
