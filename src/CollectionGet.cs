using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Photo-piece popup inside the collection panel. setPhotoNum saves the piece as collected and
/// shows every collected piece of that photo; any key then closes the panel through
/// UISceneManager.offCollection, which restarts time.
/// </summary>
public class CollectionGet : MonoBehaviour, I_Init
{
    /// <summary>
    /// One image per piece of a photo, indexed by piece number.
    /// </summary>
    public Image[] pieceImages;

    private int openFrame;

    public void init()
    {
        UISceneManager.instens.setCollectionManager(this);
    }

    public void setPhotoNum(string photoTag, int pieceNum)
    {
        ES2.Save<bool>(true, string.Format(CollectionFrame.photoSaveTag, photoTag, pieceNum, CollectionFrame.isGetTag));

        for (int i = 0; i < pieceImages.Length; i++)
        {
            string key = string.Format(CollectionFrame.photoSaveTag, photoTag, i, CollectionFrame.isGetTag);
            pieceImages[i].enabled = ES2.Exists(key) && ES2.Load<bool>(key);
        }
    }

    void OnEnable()
    {
        // The click that picked the piece up must not close the panel in the same frame.
        openFrame = Time.frameCount;
    }

    void Update()
    {
        if (Time.frameCount > openFrame && Input.anyKeyDown)
        {
            UISceneManager.instens.offCollection();
        }
    }
}
