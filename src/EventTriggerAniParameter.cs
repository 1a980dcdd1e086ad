/*
 * When the GameManager's player enters this trigger, this plays the optional FMOD call and then
 * applies one Animator parameter to each animator in turn, waiting a random time after each one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventTriggerAniParameter : MonoBehaviour
{
    [SerializeField] private AniParameter aniParameter;
    [SerializeField] private Animator[] ani;
    [SerializeField] private Vector2 randomTime;
    [SerializeField] private ActionFMOD_PlayCall fmodSound;

    private void Awake()
    {
        // With no animators assigned, every Animator on this object and its children is used.
        if(ani == null || ani.Length == 0)
        {
            ani = GetComponentsInChildren<Animator>();
        }
        // An empty name replaces the whole parameter with a new one named "Action", so any type or
        // values set next to the empty name are discarded.
        if(aniParameter.name == null || aniParameter.name.Equals(string.Empty))
        {
            aniParameter = new AniParameter();
            aniParameter.name = "Action";
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Each entry starts its own coroutine, so repeated entries can run overlapping sequences.
        if(other.transform == GameManager.instens.getPlayerTran())
        {

            if (fmodSound != null)
                fmodSound.action();
            StartCoroutine(aniCalls());
        }
    }

    private IEnumerator aniCalls()
    {
        for(int a = 0; a < ani.Length; a++)
        {
            switch (aniParameter.type)
            {
                case ParameterType.Trigger:
                    ani[a].SetTrigger(aniParameter.name);
                    break;
                case ParameterType.Bool:
                    ani[a].SetBool(aniParameter.name, aniParameter.valueBool);
                    break;
                case ParameterType.Float:
                    ani[a].SetFloat(aniParameter.name, aniParameter.valueFloat);
                    break;
                case ParameterType.Int:
                    ani[a].SetInteger(aniParameter.name, aniParameter.valueInt);
                    break;
                case ParameterType.Speed:
                case ParameterType.Time:
                case ParameterType.ModelMesh:
                    Debug.Log("지원하지 않음");
                    break;
            }
            // randomTime.x is the lower bound and y the upper bound. For example, (0.5, 1.5) waits
            // between 0.5 and 1.5 seconds, including after the last animator.
            yield return new WaitForSeconds(UnityEngine.Random.Range(randomTime.x, randomTime.y));
        }
    }
}
