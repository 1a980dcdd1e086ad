/*
 * Reports this photo piece to the UI and pauses the game when fired. On Awake, it hides the
 * pickup's grandparent object if save data already marks this piece as collected.
 */
using UnityEngine;

[AddComponentMenu("ActionSolid/UI/ActionUICollectionGet")]
public class ActionUICollectionGet : ActionEvent
{
	[SerializeField]
	string photoTag;
	[SerializeField]
	int pieceNum;

	void Awake()
	{
		base.Awake();

		// The key is built from photoTag and pieceNum, so each piece has its own saved flag.
		string getDataKey = string.Format(CollectionFrame.photoSaveTag, photoTag ,pieceNum, CollectionFrame.isGetTag);

		// 먹은 포토는 비활성화
		if(ES2.Exists(getDataKey) && ES2.Load<bool>(getDataKey))
		{
			transform.parent.parent.gameObject.SetActive(false);
		}
	}
	
	public override void  action ()
	{
		UISceneManager.instens.setCollectionNum(photoTag, pieceNum);
		
		if(GameManager.instens != null)
		{
			GameManager.instens.stopTime();	
		}

		UISceneManager.instens.onCollection();

		base.action();
	}
}
