using System;
using System.Collections;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// Plays a state on this object's Animator and reports when it has played.
    /// </summary>
    public class UIAnimator : MonoBehaviour
    {
        public void PlayAnimation(string stateName, Action onComplete, float delay, bool instant)
        {
            StartCoroutine(Play(stateName, onComplete, delay, instant));
        }

        // An instant call reports completion as soon as the state starts, without waiting for its length.
        private IEnumerator Play(string stateName, Action onComplete, float delay, bool instant)
        {
            yield return new WaitForSeconds(delay);
            Animator animator = GetComponent<Animator>();
            animator.Play(stateName);
            if (!instant)
            {
                yield return new WaitForSeconds(animator.GetCurrentAnimatorStateInfo(0).length);
            }
            onComplete?.Invoke();
        }
    }
}
