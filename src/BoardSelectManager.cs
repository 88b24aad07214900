/*
 * Lets the player step through boards with prev and next buttons while the camera glides sideways
 * to the current one, then starts play with the chosen board. Next and Prev clamp the index to
 * 0..boardCount-1 and then refresh which arrow buttons are visible.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BoardSelectManager : MonoBehaviour {

	public int boardCount = 5;
	
	public int curBoardIndex;
	public GameObject prevButton;
	public GameObject nextButton;
	
	public Transform cameraTransform;
	public float cameraOffset = 4;
	public float camMoveSpeed = 2.5f;
	// Use this for initialization
	void Start () {
		SetButtonStatus();
	}
	
	// Update is called once per frame
	void Update () {
		// Target x is cameraOffset times the index, so index 2 gives x 8; the camera moves at most
		// camMoveSpeed units per second.
		cameraTransform.position = Vector3.MoveTowards(cameraTransform.position, new Vector3(cameraOffset * curBoardIndex, 0, -2.5f), Time.deltaTime * camMoveSpeed);
	}
	
	public void SelectBoard (int selection) {
		// Stored before the load so the choice outlives the scene change.
		PlayerPrefs.SetInt("SelectedBoard", selection);
		SceneManager.LoadScene("PlayScene");
	}
	
	public void Next () {
		curBoardIndex++;
		if (curBoardIndex > boardCount - 1) {
			curBoardIndex = boardCount - 1;
		}
		
		SetButtonStatus();
	}
	
	public void Prev () {
		curBoardIndex--;
		if (curBoardIndex < 0) {
			curBoardIndex = 0;
		}
		
		SetButtonStatus();
	}
	
	void SetButtonStatus () {
		if (curBoardIndex == 0) {
			prevButton.SetActive(false);	
		} else {
			prevButton.SetActive(true);
		}
		
		if (curBoardIndex >= boardCount-1) {
			nextButton.SetActive(false);
		} else {
			nextButton.SetActive(true);
		}
	}
}
