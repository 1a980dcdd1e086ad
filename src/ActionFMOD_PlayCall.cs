/*
 * Plays or stops an FMOD emitter on alternate action calls, and exposes that emitter through the
 * public studio field so other components can share it. Awake resolves the emitter once: it is
 * borrowed from reciveStudio, copied onto targetPos or this object, or used as assigned with only
 * its targetPos updated.
 */
using UnityEngine;

[AddComponentMenu("ActionSolid/SoundFMOD/FMOD_PlayCall")]
public class ActionFMOD_PlayCall : ActionEvent
{
	[SerializeField]
	public ActionFMOD_PlayCall reciveStudio;
	[SerializeField]
	private Transform targetPos;
	[SerializeField]
	public FMODUnity.StudioEventEmitter studio;
	[SerializeField]
	private string studioCONTENT;
	[SerializeField]
	private bool copyStudio = false;
	[SerializeField]
	private bool isPlayOne = false;
	[SerializeField]
	private float waitTime = 0f;

	private void Awake()
	{
		// Borrows whatever reciveStudio.studio holds when this Awake runs.
		if(reciveStudio != null && reciveStudio.studio != null)
		{
			studio = reciveStudio.studio;
		}
		else if(copyStudio)
		{
			studio = solidTooth.CopyComponent<FMODUnity.StudioEventEmitter>(studio , targetPos == null ? gameObject : targetPos.gameObject);
			studio.targetPos = targetPos == null ? transform : targetPos;
		}
		else
		{
			if( targetPos != null) studio.targetPos = targetPos;
		}

		base.Awake();
	}

    public override void action ()
    {
		// wait 제어가 없을때 정상적으로 리피트 작동이 가능
		if(isUseCheck)
		{
			// isUseCheck flips at the end of every call, so successive calls alternate between
			// play and stop.
			stopCall();
		}
		else
		{

			if(waitTime> 0)
			{
				Invoke( "playCall" , waitTime );
			}
			else
			{
				playCall();
			}
		}

		// The first call continues through base.action; every later call goes to reCallnextAction
		// instead.
		if(!reCall)
		{
			isUseCheck = !isUseCheck;
			reCall = true;
			base.action();	
		}
		else
		{
			isUseCheck = !isUseCheck;
			reCallnextAction();
		}

    }

	private void stopCall()
	{
		if(studio == null) return;
		studio.Stop();
	}

	private void playCall()
	{
		if( studio == null)
		{
			Debug.Log("STUDIO가 등록되어있지 않습니다" + gameObject.name);
			return;
		}

		if(isPlayOne)
		{
			studio.PlayOne();
		}
		else
		{
			studio.Play();
		}
	}
}
