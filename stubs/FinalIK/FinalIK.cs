// Stand-in for Final IK (RootMotion.FinalIK): the IK components and solvers, as holders of their settings.
// No IK is solved; what is set is kept and read back.
using System;
using UnityEngine;

namespace RootMotion.FinalIK
{
    [Serializable]
    public class IKSolver
    {
        /// <summary>How strongly the solver acts, 0..1.</summary>
        public float IKPositionWeight = 1f;
    }

    [Serializable]
    public class IKSolverLookAt : IKSolver
    {
        public Transform target;
        public float bodyWeight = 0.5f;
        public float headWeight = 0.5f;
        public float eyesWeight = 1f;
        public float clampWeight = 0.5f;
        public float clampWeightHead = 0.5f;
        public float clampWeightEyes = 0.5f;
        public int clampSmoothing = 2;
        public AnimationCurve spineWeightCurve;
    }

    [Serializable]
    public class IKEffector
    {
        public float positionWeight;
    }

    [Serializable]
    public class IKSolverFullBodyBiped : IKSolver
    {
        public IKEffector leftHandEffector = new IKEffector();
        public IKEffector rightHandEffector = new IKEffector();
    }

    [Serializable]
    public class IKSolverCCD : IKSolver
    {
        public Transform target;

        /// <summary>Sets IKPositionWeight, kept within 0..1.</summary>
        public void SetIKPositionWeight(float weight)
        {
            IKPositionWeight = weight < 0f ? 0f : (weight > 1f ? 1f : weight);
        }
    }

    public class LookAtIK : MonoBehaviour
    {
        public IKSolverLookAt solver = new IKSolverLookAt();
    }

    public class FullBodyBipedIK : MonoBehaviour
    {
        public IKSolverFullBodyBiped solver = new IKSolverFullBodyBiped();
    }

    public class CCDIK : MonoBehaviour
    {
        public IKSolverCCD solver = new IKSolverCCD();
    }
}
