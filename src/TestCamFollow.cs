/*
 * Each LateUpdate, after targets have moved in Update, moves this object a fixed fraction of the
 * way to targetTran. With smoothGage 0.2 it closes 20% of the gap per frame, so the speed depends
 * on frame rate.
 */
using UnityEngine;

public class TestCamFollow : MonoBehaviour
{
    [SerializeField, Tooltip("따라다닐 오브젝트")]
    Transform targetTran;

    Transform _Tran;

    [SerializeField, Range(0, 1), Tooltip("1에 가까울수록 빠르게 따라갑니다")]
    float smoothGage = 0.2f;

    void Awake()
    {
        _Tran = GetComponent<Transform>();
    }

    private void LateUpdate()
    {
        if (targetTran != null)
            _Tran.position = Vector3.Lerp(_Tran.position, targetTran.position, smoothGage);
    }
}
