/*
 * Switches control between characters in a fixed list. playerChange moves the index, wrapping to
 * 0, and locks MovePoint input. It runs the outgoing entry's lookAtAction, then either fades the
 * screen while the camera is retargeted, when the section names differ, or tweens the camera
 * directly, when they match. Input unlocks half a second after either path. Update keeps
 * isChangeLock and the button image in step with MovePoint's state and the time scale. The
 * camSetting and sectionSet methods edit entries so the next switch to them uses the new values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
using SolidLibray;

public class PlayerChangeBtn : MonoBehaviour
{
    /// <summary>
    /// Set by the last instance to run Awake and used as a scene-wide access point.
    /// </summary>
    public static PlayerChangeBtn instens;

    [SerializeField]
    private Image btnImage;
    [SerializeField,SolidName(true)]
    private PlayerChangeSet[] players;
    [SerializeField,SolidName(true)]
    private int playerNum;
    [SerializeField]
    private Image fadeImage;
    /// <summary>
    /// Updated every frame by Update; while true, playerChange returns with no effect.
    /// </summary>
    private bool isChangeLock = false;
    /// <summary>
    /// Tween settings reused for every camera size change; Awake fixes only the ease, and each
    /// switch sets the other fields.
    /// </summary>
    private DoTweenSet camDoTween = new DoTweenSet();

    private void Awake()
    {
        instens = this;
        camDoTween.ease = Ease.InOutCubic;
    }


    #region Public
    public void playerChange()
    {
        int nextPlayerNum = playerNum + 1;
        // Wraps around: with 3 players, index 2 goes to 0.
        if (nextPlayerNum >= players.Length)
        {
            nextPlayerNum = 0;
        }
        playerChange(nextPlayerNum);
    }
    public void playerChange(int nextPlayerNum)
    {
        //위치에 대한 정보 저장
        if (isChangeLock)
        {
            // Checked before the index changes, so a locked request leaves playerNum untouched.
            return;
        }
        PlayerChangeSet crntPlr = players[playerNum];
        PlayerChangeSet nextPlr = players[nextPlayerNum];
        // The index is updated first, so camChange and fadeToChange read the new entry.
        playerNum = nextPlayerNum;
        MovePoint.instens.inputLockOn();
        MovePoint.instens.followObjStop(true);
        //바라볼 위치에 대한 이벤트
        crntPlr.lookAtAction.action();
        //섹션이 서로 다른지를 체크
        if (crntPlr.SectionName != nextPlr.SectionName)
        {
            // Different sections: no tween delay, and the camera change happens behind the fade.
            camDoTween.delayTime = 0;
            StartCoroutine(fadeToChange());
        }
        else
        {
            // Same section: the camera change runs at once with startValue -1 and a 1 s tween
            // delay, and input unlocks after 0.5 s.
            camDoTween.startValue = -1;
            camDoTween.delayTime = 1f;
            camChange();
            Invoke("lockOff",0.5f);
        }
    }
    IEnumerator fadeToChange()
    {
        float timeTemp = 0f;
        Color tempColor = fadeImage.color;
        fadeImage.enabled = true;
        tempColor.a = 0f;
        // Fades in at 3 per second, so alpha reaches 1 in about a third of a second; timeTemp may
        // overshoot 1 slightly.
        while (timeTemp < 1)
        {
            timeTemp += Time.deltaTime * 3f;
            tempColor.a = timeTemp;
            fadeImage.color = tempColor;
            yield return solidTooth.WaitFrame;
        }
        // While the screen is dark, the tween starts from FollowCam's current size and the follow
        // position jumps to the new pivot.
        camDoTween.startValue = FollowCam.instens.isCamSize;
        camChange();
        FollowCam.instens.followPosSet(players[playerNum].camPivot.position);
        while (timeTemp > 0f)
        {
            timeTemp -= Time.deltaTime * 3f;
            tempColor.a = timeTemp;
            fadeImage.color = tempColor;
            yield return solidTooth.WaitFrame;
        }
        // Forces alpha to exactly 0, since the fade-out loop can stop below it.
        tempColor.a = 0f;
        fadeImage.color = tempColor;

        yield return solidTooth.WaitFrame;

        // The image is turned off one frame after it becomes transparent.
        fadeImage.enabled = false;

        // Input unlocks 0.5 s after the fade ends, about 1.2 s after the switch began at 60 fps.
        Invoke("lockOff", 0.5f);
    }
    private void lockOff()
    {
        MovePoint.instens.inputLockOff();
    }
    private void camChange()
    {
        // Applies the new entry's follow speed, size and pivot, then hands control to its
        // character.
        FollowCam.instens.followSpeedChange(0.5f, 0f, players[playerNum].camSpeed,Ease.InOutCubic);
        camDoTween.endValue = players[playerNum].camSize;
        FollowCam.instens.camSizeChange(camDoTween);
        FollowCam.instens.setFollower(players[playerNum].camPivot);
        //캐릭터 이동
        GameManager.instens.changePlayer(players[playerNum].player, false, true, false);
    }
    public void camSetting(Transform camFollower, float camSize, float camSpeed)
    {
        // These setters change only the entry that is active now.
        players[playerNum].camPivot = camFollower;
        players[playerNum].camSize = camSize;
        players[playerNum].camSpeed = camSpeed;
    }
    public void camSettingSpeed(float camSpeed)
    {
        players[playerNum].camSpeed = camSpeed;
    }
    public void camSettingSize(float camSize)
    {
        players[playerNum].camSize = camSize;
    }
    public void camSettingFollow(Transform camFollower)
    {
        players[playerNum].camPivot = camFollower;
    }
    public void sectionSet(string sectionName)
    {
        // An empty or null name is logged as an error but still stored.
        if (sectionName == null || sectionName.Equals(string.Empty))
        {
            Debug.LogError("섹션 정보가 입력되지 않앗습니다");
        }
        players[playerNum].SectionName = sectionName;
    }
    public void sectionSet(PlayerCtrl player, string sectionName)
    {
        // Updates every entry whose player matches; if none matches, nothing changes.
        for (int i = 0; i < players.Length; i++)
        {
            if (players[i].player == player)
            {
                players[i].SectionName = sectionName;
            }
        }
    }
    #endregion Public
    private void Update()
    {
        //진행불가시 잠금 처리
        if (MovePoint.instens.PointState != PointState.Player || Time.timeScale <= 0.5f)
        {
            isChangeLock = true;
            btnImage.enabled = false;
        }
        //모바일 무브에서 무브 불가능으로 지정한 영역
        else if (MovePoint.instens.getMoveLockCheck())
        {
            // A move lock blocks switching but leaves the button image as it is.
            isChangeLock = true;
        }
        //기믹 선택시 무조건 멈추게 됨
        else if (MovePoint.isGimmickSelect)
        {
            btnImage.enabled = false;
            isChangeLock = true;
        }
        else if (isChangeLock)
        {
            btnImage.enabled = true;
            isChangeLock = false;
        }
    }
    /// <summary>
    /// One switchable character: its camera pivot, size and follow speed, its section name, and the
    /// action run when switching away from it.
    /// </summary>
    [System.Serializable]
    private class PlayerChangeSet
    {
        public PlayerCtrl player;
        public Transform camPivot;
        public float camSize;
        public float camSpeed;
        public string SectionName;
        public ActionEvent lookAtAction;

    }
}
