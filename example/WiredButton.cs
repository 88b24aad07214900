using UnityEngine;

/// <summary>A scene's button, as a Unity Button with one OnClick entry: a press sends its method,
/// with its argument, to the object that it is wired to.</summary>
public class WiredButton : MonoBehaviour {

	public GameObject target;
	public string method;
	public object argument;

	public void Press () {
		target.SendMessage(method, argument);
	}
}
