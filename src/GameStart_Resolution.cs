/*
 * Keeps one persistent instance that letterboxes or pillarboxes every camera to a 3:2 aspect
 * ratio, on first load and after each scene load. Extra instances destroy themselves in Awake.
 * Each correction shrinks the existing camera viewports toward the centre and spawns two copies of
 * m_objBackScissor, whose cameras cover the bars on either side.
 */
using UnityEngine;

public class GameStart_Resolution : MonoBehaviour {
	
	/// <summary>
	/// Holds the first instance; later instances see it set and remove themselves.
	/// </summary>
	static public GameStart_Resolution self = null;

	public GameObject m_objBackScissor;

	void Awake(){
		if(self){
			Destroy(this);
			Destroy(this.gameObject);
			return;
		}
		self = this;
		DontDestroyOnLoad(this.gameObject);
		UpdateResolution();
	}
	void Start () 
	{	
		
	}

	// Update is called once per frame
	void Update () 
	{
		
	}

	/// <summary>
	/// The self check stops a duplicate that is being destroyed from adjusting the cameras again.
	/// </summary>
	void OnLevelWasLoaded(int level){
		if(self == this){
			UpdateResolution();
		}
	}

	void UpdateResolution()
	{
		// The cameras are collected before the bar objects are instantiated, so the bars' own
		// cameras are not rescaled.
		Camera[] arrCamera = Camera.allCameras;

		// Dividing the width by 3 and the height by 2 compares the screen to 3:2, and the larger
		// quotient marks the side that is too long.
		float scaledWidth = (float)Screen.width / 3f;
		float scaledHeight = (float)Screen.height / 2f;

		if(scaledWidth > scaledHeight){
			// Example at 1920x1080: 640 vs 540, so width = 50 / 640 = 0.078125 per side. Cameras
			// keep 0.84375 of the width, which is 1620 px, and 1620 / 1080 = 1.5.
			float width = (scaledWidth - scaledHeight) * 0.5f;
			width /= scaledWidth;
            foreach (Camera oCamera in arrCamera)
            {
                // Screen.width * width / Screen.width equals width. An existing x and width are
                // scaled into the central band, so cameras that share the screen keep their
                // relative layout.
                oCamera.rect = new Rect(((float)Screen.width * width / Screen.width) + (oCamera.rect.x * (1f - 2f * width)), oCamera.rect.y, oCamera.rect.width * (1f - 2f * width), oCamera.rect.height);
            }

			// The left bar camera covers x from 0 to width, and the right one covers x from 1 -
			// width to 1.
			GameObject oLeft = (GameObject)Instantiate(m_objBackScissor);
            oLeft.GetComponent< Camera >().rect = new Rect((float)0, (float)0, (float)Screen.width * width / Screen.width, (float)1);

			GameObject oRight = (GameObject)GameObject.Instantiate(m_objBackScissor);
            oRight.GetComponent< Camera >().rect = new Rect(((float)Screen.width - ((float)Screen.width * width))/ (float)Screen.width, (float)0, (float)Screen.width * width / Screen.width, (float)1);
		}
		else if(scaledWidth < scaledHeight){
            // Example at 1080x1920: 360 vs 960, so height = 300 / 960 = 0.3125 per side. Cameras
            // keep 0.375 of the height, which is 720 px, and 1080 / 720 = 1.5.
            float height = (scaledHeight - scaledWidth) * 0.5f;
            height /= scaledHeight;
            foreach (Camera oCamera in arrCamera)
            {
                oCamera.rect = new Rect(oCamera.rect.x, ((float)Screen.height * height / Screen.height) + (oCamera.rect.y * (1f - 2f * height)), oCamera.rect.width, oCamera.rect.height * (1f - 2f * height));
            }

			// Despite the names, these two bars sit at the bottom and the top.
			GameObject oLeft = (GameObject)GameObject.Instantiate(m_objBackScissor);
            oLeft.GetComponent< Camera >().rect = new Rect((float)0, (float)0, (float)1, (float)Screen.height * height / Screen.height);

			GameObject oRight = (GameObject)GameObject.Instantiate(m_objBackScissor);
            oRight.GetComponent< Camera >().rect = new Rect((float)0, ((float)Screen.height - ((float)Screen.height * height)) / (float)Screen.height, (float)1, (float)Screen.height * height / Screen.height);
		}else{

		}


	}
}
