using UnityEngine;

/// <summary>
/// The one message window of a scene. Its settings (size, alignment, button texts, singleButton)
/// stay until a caller changes them.
/// </summary>
public class Dialog : MonoBehaviour {
	static Dialog _instance;
	public static Dialog instance {
		get {
			if(_instance == null) {
				_instance = FindObjectOfType(typeof(Dialog)) as Dialog;
			}
			return _instance;
		}
	}

	public delegate void CloseButtonHandler();

	/// <summary>
	/// Runs when the window closes without a target to send to; cleared at each close.
	/// </summary>
	public CloseButtonHandler closeButtonHandler;

	public GameObject window;
	public UILabel textLabel;
	public UILabel titleLabel;
	public UILabel okLabel;
	public UILabel cancelLabel;
	public GameObject cancelButton;
	public UIWidget background;
	public UIWidget okButton;
	public bool singleButton;
	public int[] textAnchor = new int[4];

	GameObject okTarget;
	string okMethod;
	GameObject cancelTarget;
	string cancelMethod;

	void Awake() {
		_instance = this;
	}

	public void Open(string text, string title) {
		Open(text, null, null, null, null, title);
	}

	public void Open(string text, GameObject okTarget, string okMethod, GameObject cancelTarget, string cancelMethod, string title = "") {
		this.okTarget = okTarget;
		this.okMethod = okMethod;
		this.cancelTarget = cancelTarget;
		this.cancelMethod = cancelMethod;
		textLabel.text = text;
		titleLabel.text = title;
		cancelButton.SetActive(!singleButton);
		window.SetActive(true);
		Debug.Log("[dialog] " + title + ": " + text);
	}

	public void SetRect(int width, int height) {
		background.width = width;
		background.height = height;
	}

	public void SetButtonRect(int width, int height) {
		okButton.width = width;
		okButton.height = height;
	}

	public void SetButtonText(string ok, string cancel) {
		okLabel.text = ok;
		cancelLabel.text = cancel;
	}

	public void SetAlignMent(NGUIText.Alignment alignment) {
		textLabel.alignment = alignment;
	}

	public void SetTitleText(string title) {
		titleLabel.text = title;
	}

	public void SetTextAnchor(int left, int top, int right, int bottom) {
		textAnchor = new int[] { left, top, right, bottom };
	}

	public void OnOkButton() {
		Close(okTarget, okMethod);
	}

	public void OnCancelButton() {
		Close(cancelTarget, cancelMethod);
	}

	public void OnCloseButton() {
		Close(null, null);
	}

	/// <summary>
	/// Hides the window, then sends the method to its target, or else runs closeButtonHandler.
	/// Both are taken first, so the receiver may open the dialog again.
	/// </summary>
	void Close(GameObject target, string method) {
		window.SetActive(false);
		CloseButtonHandler handler = closeButtonHandler;
		closeButtonHandler = null;
		if(target != null && method != null) {
			target.SendMessage(method);
		} else if(handler != null) {
			handler();
		}
	}
}
