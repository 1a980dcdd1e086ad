/*
 * Drives a flying object (wing) that chases an invisible target point, which in turn mixes two
 * pulls. In idle, target is drawn toward a point orbiting the player. When the wing strays more
 * than 22 units away, the chase state starts: target first heads for a waypoint between a spot
 * behind the player and the player, then for the player, while the orbit pull fades out. The state
 * resets to idle in any frame where playerMoveIs is false.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 대기상태 : 날지않음, 광역공격O
/// 1. 타겟포인트를 돌며 날갯짓 선회 회전 : 타겟 공전 맴도는 이동형식
/// 2. 이동거리가 40m이상일경우 추적
/// 3. 타겟포인트가 플레이어쪽으로 전환
/// 4. 플레이어와 오브젝트의 거리가 40m미만 및 각도 감소
/// 5. 플레이어의 발끝으로 날아가 공격
/// 6. 해당 발끝쪽으로 신속하게 이동
/// 7. 앞쪽 가 돌진 공격
/// 8. 오브젝트 3M이내 안쪽근처
/// 9. 정해진시간 광역공격 준비
/// </summary>
public class TestEagle01 : MonoBehaviour
{
    public Transform wing;
    public Transform target;

    public Transform rotateObject;
    public Transform rotateCenter;

    public Transform player;
    public Transform playerFollow;

    public Transform wayPoint;

    public bool targetIs = false;

    public float rotateSpeed = 0f;
    public float rotateSpeedDelay = 1f;
    public float rotateType = 1f;
    public bool rotateObjectSetting = false;
    public bool wayPointCheck = false;

    public bool playerMoveIs;

    Tweener tween;

    void Start()
    {
    }

    void Update()
    {
        // rotateObject orbits rotateCenter at 30 degrees per second, with the sign of rotateType
        // setting the direction. target is pulled toward it at rotateSpeed in both states.
        rotateObject.RotateAround(rotateCenter.position, rotateCenter.up, 30f * rotateType * Time.deltaTime);
        target.LookAt(rotateObject);
        target.position += target.forward * Time.deltaTime * rotateSpeed;

        if (targetIs)  // 상태정의
        {
            if (rotateObjectSetting)
            {
                rotateObjectSetting = false;
                wayPointCheck = false;
                rotateSpeed = 5f;

                if (tween != null)
                    tween.Pause();
                // rotateSpeedDelay rises from 0 to 10 over 4 seconds with a slow start, so the
                // orbit pull decays gently at first and then fast. Any earlier tween is paused
                // first.
                tween = DOTween.To(x => rotateSpeedDelay = x, 0f, 10f, 4f).SetEase(Ease.InCubic);

                playerFollow.position = player.position + Vector3.forward * -10f;
            }

            if (rotateSpeed > 0f)
            {
                rotateSpeed -= Time.deltaTime * rotateSpeedDelay;
            }
            else
            {
                rotateSpeed = 0f;
            }


            wayPoint.position = playerFollow.position + (player.position - playerFollow.position) * 0.5f;

            // Once the wing is within 3 units of the waypoint, wayPointCheck latches, the orbit
            // direction flips once, and target aims at the player for the rest of the chase.
            if (solidTooth.absFloat(Vector3.Distance(wing.position, wayPoint.position)) < 3 || wayPointCheck)
            {
                target.LookAt(player);

                if (!wayPointCheck)
                {
                    rotateType *= -1;
                    wayPointCheck = true;
                }
            }
            else if (!wayPointCheck)
            {
                target.LookAt(wayPoint);
            }

            // The direct pull grows as the orbit pull fades: at rotateSpeed 5 both pulls are 5
            // units per second, and at 0 the direct pull is 10.
            target.position += target.forward * Time.deltaTime * (10f - rotateSpeed);
        }
        else
        {
            if (!rotateObjectSetting)
            {
                rotateObjectSetting = true;
                rotateSpeed = 5f;
                rotateType *= -1;
                rotateCenter.position = player.position;
                rotateObject.position = player.position + wing.forward * 20f;
            }

            if (Vector3.Distance(wing.position, player.position) > 22f)
            {
                Debug.Log("플레이어가 일정범위 이상 벌어짐");
                targetIs = true;
            }

            if (rotateSpeed < 10f)
            {
                rotateSpeed += Time.deltaTime;
            }
            else
            {
                rotateSpeed = 10f;
            }
        }

        wing.LookAt(Vector3.Lerp(wing.position, target.position, Time.deltaTime));
        wing.position = Vector3.Lerp(wing.position, target.position, Time.deltaTime * 4f);

        if (playerMoveIs)
        {
            player.Translate(player.forward * Time.deltaTime * 4f, Space.World);
        }
        else
        {
            // A still player cancels the chase every frame, so the chase lasts only while
            // playerMoveIs is true.
            targetIs = false;
        }
    }
}
