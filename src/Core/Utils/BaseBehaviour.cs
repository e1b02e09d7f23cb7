using UnityEngine;

namespace Core.Utils
{
    /// <summary>
    /// The game's behaviour base: subclasses override Awake, Start and Update and call the base.
    /// </summary>
    public class BaseBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void Update()
        {
        }
    }
}
