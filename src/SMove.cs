using UnityEngine;

public interface SMove
{
    /// <summary>
    /// Implementations return how long the body part takes to reach its target, or -1 when the
    /// request is empty.
    /// </summary>
    float setFocus(FocusIK[] targets);//몸통 이외의 IK를 잡도록 가중치 설정 리턴값은 해당부위 까지 도달하는데 걸리는 시간
    void setMoveSpeed(Vector3 vector3);// 이동속도를 세팅합니다.
    void ceilingOn();//천장이 존재하는가 ON
    void ceilingOff();//천장이 없잖아 ->Off
}
