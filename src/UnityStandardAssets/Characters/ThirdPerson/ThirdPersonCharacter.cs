using System;
using UnityEngine;
using UnityEngine.AI;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    /// <summary>
    /// Root-motion mover. Move turns world input into local forward and turn amounts, rotates,
    /// handles jump and feeds the animator. OnAnimatorMove converts the animator's root motion into
    /// Rigidbody velocity.
    /// </summary>
    [RequireComponent(typeof(Rigidbody))]
    [RequireComponent(typeof(CapsuleCollider))]
    [RequireComponent(typeof(Animator))]
    public class ThirdPersonCharacter : MonoBehaviour
    {
        // 컴포넌트 정리
        Rigidbody m_Rigidbody;
        Animator m_Animator;
        bool isEnableCheck = true;
        public bool m_IsGrounded;

        float m_OrigGroundCheckDistance;     //원래의 땅 체크 거리 수정할수있도록 백업용
        const float k_Half = 0.5f;

        float m_TurnAmount;     //좌우 방향
        float m_ForwardAmount;      //앞뒤 방향
        Vector3 m_GroundNormal;

        float m_CapsuleHeight;      //캐릭터의 콜라이더 높이
        Vector3 m_CapsuleCenter;    //캐릭터의 콜라이더 중심점
        CapsuleCollider m_Capsule;  //캐릭터의 콜라이더

        bool m_Crouching;   //키 줄이는 여부
        public bool gripObjectIs;
        public float mMovingTurnSpeed = 1000;
        public float mStationaryTurnSpeed = 1000;

        [SerializeField] float m_JumpPower = 12f;
        [Range(1f, 4f)] [SerializeField] float m_GravityMultiplier = 2f;
        [SerializeField] float m_RunCycleLegOffset = 0.2f;
        [SerializeField] float m_MoveSpeedMultiplier = 1f;
        [SerializeField] float m_AnimSpeedMultiplier = 1f;
        [SerializeField] float m_GroundCheckDistance = 0.1f;


        void Awake()
        {
            m_Animator = GetComponent<Animator>();

            // For the controller named ScorpionPlayerController, Move returns immediately.
            if(m_Animator.runtimeAnimatorController.name == "ScorpionPlayerController")
            {
                isEnableCheck = false;
            }
                m_Rigidbody = GetComponent<Rigidbody>();
            m_Capsule = GetComponent<CapsuleCollider>();
            m_CapsuleHeight = m_Capsule.height;
            m_CapsuleCenter = m_Capsule.center;

            // All rotation axes are frozen so physics never tips or spins the capsule. Turning is
            // done only through transform.Rotate.
            m_Rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
            m_OrigGroundCheckDistance = m_GroundCheckDistance;
        }


        public void Move(Vector3 vector3)
        {
            Debug.Log("임시용");
            Move(vector3, false, false);
        }

        public void Move(Vector3 move, bool crouch, bool jump)
        {
            if (isEnableCheck == false)
            {
                return;
            }

            // move 벡터의 정규화
            if (move.magnitude > 1f) move.Normalize();
            // In local space, z is the forward amount and x the sideways amount, each within -1..1
            // after the clamp.
            move = transform.InverseTransformDirection(move);

            // Set true on every call, so m_IsGrounded is false only from a jump until the next
            // Move.
            m_IsGrounded = true;

            m_Animator.applyRootMotion = true;
            m_ForwardAmount = move.z;

            if (gripObjectIs == false)
            {
                // While gripping an object, m_TurnAmount keeps its previous value and no turn is
                // applied.
                m_TurnAmount = Mathf.Atan2(move.x, move.z);
                ApplyExtraTurnRotation();
            }

            if (m_IsGrounded)
            {
                HandleGroundedMovement(crouch, jump);
            }
            else
            {
                HandleAirborneMovement();
            }
            
            //줄어들어있다면 원래대로 회복
            m_Capsule.height = m_CapsuleHeight;
            // Restored on every call, so a crouch shrink lasts only until the next Move.
            m_Capsule.center = m_CapsuleCenter;
            m_Crouching = false;


            UpdateAnimator(move);
        }



        void ScaleCapsuleForCrouching(bool crouch)
        {
            //땅에 닿아있고 키를 줄이는 경우라면 키 줄이기 실행
            if (m_IsGrounded && crouch)
            {
                if (m_Crouching) return;

                // Halving both keeps the bottom in place: height 2 with center 1 becomes height 1
                // with center 0.5.
                m_Capsule.height = m_Capsule.height / 2f;
                m_Capsule.center = m_Capsule.center / 2f;
                m_Crouching = true;
            }
            //땅에 닿지 않거나 키를 줄이지 않은 상황
            else
            {
                // Casts upward from half a radius above the base toward standing height. Any hit
                // means no headroom, so the crouch is kept.
                Ray crouchRay   = new Ray(m_Rigidbody.position + Vector3.up * m_Capsule.radius * k_Half, Vector3.up);

                // Height 1.8 and radius 0.3 give a 0.15 sphere cast 1.65 long.
                float crouchRayLength = m_CapsuleHeight - m_Capsule.radius * k_Half;
                if (Physics.SphereCast(crouchRay, m_Capsule.radius * k_Half, crouchRayLength, Physics.AllLayers, QueryTriggerInteraction.Ignore))
                {
                    m_Crouching = true;
                    return;
                }
                m_Capsule.height = m_CapsuleHeight;
                m_Capsule.center = m_CapsuleCenter;
                m_Crouching = false;
            }

        }

        //키 줄일수있는 환경인지 체크 및 키 줄여주는 함수
        void PreventStandingInLowHeadroom()
        {
            //틈이 있는지 체크
            if (!m_Crouching)
            {
                Ray crouchRay = new Ray(m_Rigidbody.position + Vector3.up * m_Capsule.radius * k_Half, Vector3.up);
                float crouchRayLength = m_CapsuleHeight - m_Capsule.radius * k_Half;
                //틈이 부족하다면 키 줄이기
                if (Physics.SphereCast(crouchRay, m_Capsule.radius * k_Half, crouchRayLength, Physics.AllLayers, QueryTriggerInteraction.Ignore))
                {
                    m_Crouching = true;
                }
            }
        }



        void UpdateAnimator(Vector3 move)
        {
            
            // 입력값을 토대로 캐릭터 애니메이션 수정 부분
            m_Animator.SetFloat("Forward", m_ForwardAmount, 0.1f, Time.deltaTime);
            m_Animator.SetFloat("Turn", m_TurnAmount, 0.1f, Time.deltaTime);
            if (!m_IsGrounded)
            {
                m_Animator.SetFloat("Jump", m_Rigidbody.velocity.y);
            }

            // the anim speed multiplier allows the overall speed of walking/running to be tweaked in the inspector,
            // which affects the movement speed because of the root motion.

            float runCycleLoop = Mathf.Repeat(m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime + m_RunCycleLegOffset, 1);
            // +forward in the first half of the run cycle, −forward in the second; the offset
            // shifts the phase. normalizedTime 1.4 + 0.2 wraps to 0.6, giving −forward.
            float jumpLeg = (runCycleLoop < k_Half ? 1 : -1) * m_ForwardAmount;

            if (m_IsGrounded)
            {
                // Written only on ground, so a jump keeps the leg chosen at takeoff.
                m_Animator.SetFloat("JumpLeg", jumpLeg);
            }

            // 움직이는 상태면 애니메이션 속도 유지, 아니라면 원래속도로 (default 1)
            if (m_IsGrounded && move.magnitude > 0)
            {
                m_Animator.speed = m_AnimSpeedMultiplier;
            }
            else
            {
                // no animation movement:
                m_Animator.speed = 1;
            }
        }

        void HandleAirborneMovement()
        {
            // 중력설정 (원래보다 늙은 (default 2.0))
            Vector3 extraGravityForce = (Physics.gravity * m_GravityMultiplier) - Physics.gravity;
            // Adds (multiplier − 1) × gravity on top of normal gravity; with 2 the total is double
            // gravity.
            m_Rigidbody.AddForce(extraGravityForce);
            //계속 실행시 오류나기에 땅 체클 간격 조절
            m_GroundCheckDistance = m_Rigidbody.velocity.y < 0 ? m_OrigGroundCheckDistance : 0.01f;
        }


        void HandleGroundedMovement(bool crouch, bool jump)
        {
            // 키누르기가 안된 경우에만 실행 가능
            if (jump  && !crouch)
            {
                // A jump starts only from the "Grounded" animator state. Presses in any other
                // state do nothing.
                if(m_Animator.GetCurrentAnimatorStateInfo(0).IsName("Grounded"))
                {
                    m_Rigidbody.velocity = new Vector3(m_Rigidbody.velocity.x, m_JumpPower, m_Rigidbody.velocity.z);
                    m_IsGrounded = false;
                    // With grounded false and root motion off, OnAnimatorMove does not replace the
                    // jump velocity.
                    m_Animator.applyRootMotion = false;
                    m_GroundCheckDistance = 0.1f;
                }
            }
        }

        void ApplyExtraTurnRotation()
        {
            // 회전관련 수치 보간 관련 부분
            float turnSpeed = Mathf.Lerp(mStationaryTurnSpeed, mMovingTurnSpeed, m_ForwardAmount);

            // Radians × degrees per second. Lerp clamps m_ForwardAmount, so backward input uses
            // the stationary speed.
            transform.Rotate(0, m_TurnAmount * turnSpeed * Time.deltaTime, 0);
        }


        public void OnAnimatorMove()
        {
            // we implement this function to override the default root motion.
            // this allows us to modify the positional speed before it's applied.
            if (m_IsGrounded && Time.deltaTime > 0)
            {
                // Frame displacement becomes velocity: 0.05 units over 0.02 s at multiplier 1 is
                // 2.5 units/s. The deltaTime > 0 check avoids dividing by zero while paused.
                Vector3 v = (m_Animator.deltaPosition * m_MoveSpeedMultiplier) / Time.deltaTime;

                // we preserve the existing y part of the current velocity.
                v.y = m_Rigidbody.velocity.y;
                // Keeping the Rigidbody's y stops animation from cancelling gravity and jumps.
                m_Rigidbody.velocity = v;
            }
        }


        void CheckGroundStatus()
        {
            RaycastHit hitInfo;
            // 0.1f is a small offset to start the ray from inside the character
            // it is also good to note that the transform position in the sample assets is at the base of the character
            if (Physics.Raycast(transform.position + (Vector3.up * 0.1f), Vector3.down, out hitInfo, m_GroundCheckDistance))
            {
                // The ray starts 0.1 above the base and is m_GroundCheckDistance long. With the
                // default 0.1 it ends at the base, so ground must be within that reach.
                m_GroundNormal = hitInfo.normal;
                m_IsGrounded = true;
                m_Animator.applyRootMotion = true;
            }
            else
            {
                m_IsGrounded = false;
                m_GroundNormal = Vector3.up;
                m_Animator.applyRootMotion = false;
            }
        }
    }
}
