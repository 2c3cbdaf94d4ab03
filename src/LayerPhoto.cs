/*
 * Shows the photo panel. Show hides the buttons, collapses the container and starts a coroutine
 * that plays a camera sound, flashes ImgBlink, dims the background, then scales the container from
 * 3x down to 1x while rotating it and puts a cropped screenshot sprite into ImgShot. The buttons
 * return once that 0.45-second animation ends. Listeners are registered on the first Show, after
 * SetActive(true), since GameObject.Find returns only active objects. Sharing takes the screenshot
 * path from PhotoManager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

// 拍照的界面
public class LayerPhoto: MonoBehaviour {
	
	public GameObject Container;             // 需要在SNS时被截下来的container
	/// <summary>
	/// Set by Init, so listeners are added only on the first Show.
	/// </summary>
	bool m_HasInited = false;
	public Image ImgShot;                    // 显示截取的图片
	
	/// <summary>
	/// Hidden when Show starts and re-enabled after the scale-in animation, so they can't be
	/// clicked mid-animation.
	/// </summary>
	public GameObject[] Btns;
	
	// 闪光
	public GameObject ImgBlink;
	
	public bool IsShowing = false;
	
	// Use this for initialization
	void Start () {
	}
	
	void Init(){
		m_HasInited = true;

		Hashtable btnTable = new Hashtable ();
		btnTable.Add ("BtnClose", "Button");
		btnTable.Add ("BtnCommonShare", "Button");
		
		foreach (DictionaryEntry item in btnTable) {
			string btnName = item.Key as string;
			string btnType = item.Value as string; 
			GameObject btnObj = GameObject.Find(btnName);
			if (btnType == "Button")
			{
				Button btn = btnObj.GetComponent<Button> ();
				btn.onClick.AddListener(() => {this.OnClick(btnObj);});
			}
		}
	}

	// 点击事件处理函数
	private void OnClick(GameObject sender) {

		Singleton<UISound>.Instance.PlayButtonClick();

		switch (sender.name) 
		{
		case "BtnCommonShare":
		{
			string photoFilePath = UnitySingleton<PhotoManager>.Instance.currentScreenshotFile;
			// The translated share text puts the current score into its score parameter, and the
			// screenshot file path is attached.
			HEPlatform.Share(Singleton<Localizatron>.Instance.Translate("kScoreShareSNSText", "score", GameDataManager.Instance.Score.ToString()), photoFilePath, "https://store.example/apps/details?id=com.example.totheland");
		}
			break;
		case "BtnClose":
			Singleton<UIManager>.Instance.GotoUI(EUI.GAME_OVER_UI);
			break;
		case "BtnWX0":
			HEShareKit.WXShareImage(string.Empty, 0);
			break;
		case "BtnWX1":
			HEShareKit.WXShareImage(string.Empty, 1);
			break;
		default:
			Debug.Log("undefine name:" + sender.name);
			break;
		}
	}
	
	public void Show(){
		
		gameObject.SetActive(true);
		
		if (!m_HasInited) {
			Init ();
		}
		
		IsShowing = true;
		foreach (GameObject btn in Btns) {
			btn.SetActive (false);
		}
		
		// Zero scale keeps the photo hidden until the coroutine scales it up from 3x.
		Container.transform.localScale = Vector3.zero;
		
		Quaternion q2 = Quaternion.identity;
		// The rotation is reset because each showing turns the container further with RotateBy.
		q2.eulerAngles = new Vector3(0, 0, 0);
		Container.transform.rotation = q2;
		
		StartCoroutine ("BlinkAndPhotoAppear");
	}
	
	void CreatePhotoImg() {
		// Only the camera height affects the crop's vertical offset; len holds the camera width.
		int len = Camera.main.pixelWidth;
		int height = Camera.main.pixelHeight;
		
		Texture2D screenshotTexture = UnitySingleton<PhotoManager>.Instance.screenshotTexture;
		// Crops a square as wide as the texture, with its bottom at half the camera height minus
		// half the camera width minus 30; for a 1080x1920 camera, y = 960 - 540 - 30 = 390, so
		// rows 390 to 1470.
		Sprite mySprite = Sprite.Create(screenshotTexture, new Rect(0,height/2  - len/2 - 30 , screenshotTexture.width, screenshotTexture.width), new Vector2(0.5f, 0.5f));
		
		ImgShot.sprite = mySprite;
	}
	
	IEnumerator BlinkAndPhotoAppear () {

		Singleton<UISound>.Instance.PlayCamera ();
		//---------闪光的动画--------
		
		// 最开始的黑屏
		gameObject.GetComponent<Image>().CrossFadeAlpha(0, 0, true);
		
		ImgBlink.SetActive (true);
		ImgBlink.GetComponent<Image> ().CrossFadeAlpha (0, 0, true);
		
		// Waits one frame so the zero-alpha fades take effect before the flash fades in.
		yield return null;
		
		ImgBlink.GetComponent<Image> ().CrossFadeAlpha (1, 0.2f, true);
		
		yield return new WaitForSeconds (0.1f);
		
		ImgBlink.GetComponent<Image> ().CrossFadeAlpha (0, 0.15f, true);
		
		yield return new WaitForSeconds (0.2f);
		
		ImgBlink.SetActive (false);
		
		// Dims the panel's own Image to about half opacity behind the photo.
		gameObject.GetComponent<Image>().CrossFadeAlpha(0.5019608f, 0.15f, true);
		
		Container.transform.localScale = new Vector3(3, 3, 3);
		
		float animTime = 0.45f;
		iTween.ScaleTo(Container, iTween.Hash(
			"scale", new Vector3(1.0f, 1.0f, 1.0f), 
			"time", animTime,
			"ignoretimescale", true
			));
		// iTween's RotateBy amount is in full turns, so -0.98055553 turns about -353 degrees.
		iTween.RotateBy(Container, iTween.Hash(
			"z", -0.98055553f, 
			"time", animTime,
			"ignoretimescale", true
			));
		
		// 截取图片
		CreatePhotoImg ();
		
		// The buttons stay hidden until both tweens, each animTime long, have finished.
		yield return new WaitForSeconds (animTime);
		
		// 显示全部按钮
		foreach (GameObject btn in Btns) {
			btn.SetActive(true);
		}
		yield return new WaitForSeconds (0.55f);
	}
	
	
	public void Hide() {
		IsShowing = false;
		gameObject.SetActive (false);
	}

}
