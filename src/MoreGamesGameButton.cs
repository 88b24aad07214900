/*
 * Opens a game's page in the Tizen store by its content ID.
 */
using UnityEngine;

public class MoreGamesGameButton : MonoBehaviour {

	public string gameContentID;

	public void ButtonClicked () {
		Application.OpenURL("tizenstore://SellerApps/" + gameContentID);
	}
}
