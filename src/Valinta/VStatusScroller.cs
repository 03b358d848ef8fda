/*
 * Sweeps a scrollbar back and forth between 0 and 1, one sweep every three seconds of real time.
 * AutoScroll sets each sweep's start time and direction, then flips the direction for next time.
 * Update moves the bar each frame and, when a sweep lands on its end value, calls AutoScroll
 * again. Enabling or disabling resets everything to a forward sweep from 0.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Valinta
{
    public class VStatusScroller : MonoBehaviour
    {
        //Variables
        [SerializeField]
        private Scrollbar m_statusScroller;

        private float currentLerpTime;
        /// <summary>
        /// Length of one sweep, in seconds.
        /// </summary>
        private float lerpTime = 3f;
        private float startValue  = 0f;
        private float endValue = 1f;

        private bool scrolling = false;
        private bool isReversed = false;
        private float startTime;

        private void Awake()
        {

        }

        private void Update()
        {
            if (scrolling)
            {
                // Real time since startup keeps the sweep moving even when Time.timeScale is 0.
                currentLerpTime = Time.realtimeSinceStartup - startTime;

                if (currentLerpTime > lerpTime)
                {
                    currentLerpTime = lerpTime;
                }

                // Capped at 1, so the last frame lands exactly on endValue; for example, 1.5 s
                // elapsed gives 0.5.
                float perc = currentLerpTime / lerpTime;

                m_statusScroller.value = Mathf.Lerp(startValue, endValue, perc);

                if (Mathf.Abs(m_statusScroller.value - endValue) < float.Epsilon)
                {
                    scrolling = false;
                    // Starts the next sweep in the opposite direction.
                    StartCoroutine(AutoScroll());
                }
            }
        }

        private void OnEnable()
        {
            ResetScroller();
            StartCoroutine(AutoScroll());
        }

        private void OnDisable()
        {
            ResetScroller();
        }

        private System.Collections.IEnumerator AutoScroll()
        {
            startTime = Time.realtimeSinceStartup;
            currentLerpTime = Time.realtimeSinceStartup - startTime;

            if (isReversed)
            {
                startValue = 1f;
                endValue = 0f;
            }
            else
            {
                startValue = 0f;
                endValue = 1f;
            }
            scrolling = true;
            isReversed = !isReversed;

            yield return null;
        }

        private void ResetScroller()
        {
            StopAllCoroutines();

            isReversed = false;

            scrolling = false;

            startValue = 0f;
            endValue = 1f;

            currentLerpTime = 0f;

            m_statusScroller.value = 0f;
        }
    }
}
