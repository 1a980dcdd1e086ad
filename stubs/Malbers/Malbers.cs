// Stand-in for Malbers Animations (MalbersAnimations): AnimalAIControl and Animal, with the game's own
// additions to them (AnimalAIControl.checkDis, Animal.fallON). No movement AI: plain value holders.
using UnityEngine;

namespace MalbersAnimations
{
    /// <summary>An animal character: keeps the inputs the AI sets.</summary>
    public class Animal : MonoBehaviour
    {
        /// <summary>Attack input; the game sets it to attack.</summary>
        public bool Attack1;

        /// <summary>Set once fallON() was called (for tests).</summary>
        internal bool fallen;

        /// <summary>How many times fallON() was called (for tests).</summary>
        internal int fallCount;

        /// <summary>The game's own addition: makes the animal fall.</summary>
        public void fallON()
        {
            fallen = true;
            fallCount++;
        }
    }

    /// <summary>
    /// AI that follows a target. Here it only keeps its target and, each Update while it has one,
    /// calls checkDis with the distance to it (the game's own addition that subclasses override).
    /// </summary>
    public class AnimalAIControl : MonoBehaviour
    {
        public Transform target;

        Animal animalComponent;

        /// <summary>The Animal on this object (added if it has none).</summary>
        public Animal animal
        {
            get
            {
                if (animalComponent == null)
                {
                    animalComponent = GetComponent<Animal>();
                    if (animalComponent == null)
                    {
                        animalComponent = gameObject.AddComponent<Animal>();
                    }
                }
                return animalComponent;
            }
        }

        protected virtual void Start()
        {
            _ = animal;
        }

        protected virtual void Update()
        {
            if (target != null)
            {
                checkDis(Vector3.Distance(transform.position, target.position));
            }
        }

        public virtual void SetTarget(Transform target)
        {
            this.target = target;
        }

        /// <summary>The game's own addition: called each Update with the distance to the target.</summary>
        protected virtual void checkDis(float distance)
        {
        }
    }
}

namespace MalbersAnimations.Utilities
{
    /// <summary>Aims an animal's head at a target; here it keeps the target.</summary>
    public class LookAt : MonoBehaviour
    {
        public Transform Target;
    }
}
