/*
 * Shows the run's distance on every linked text, stores it as the best distance in PlayerPrefs
 * when it beats the saved value, and shows or hides the best marker. Config starts a chain: one
 * second later the distance animation plays, and eight seconds after its callback runs the object
 * destroys itself.
 */
using System.Collections;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class EndDistance : MonoBehaviour {
    const string DISTANCE_DATA = "distance_";
    const string ANIM_DISTANCEANIM = "DistanceAnim";

    [SerializeField]
    GameObject m_newBest;

    [SerializeField]
    UIAnimator m_anim;

    [SerializeField]
    private Text[] m_distanceText;

    public void Config(float distance) {
        bool isNewBest = false;

        // With nothing saved this returns 0, so any positive first distance counts as a new best.
        float previousBest = PlayerPrefs.GetFloat(DISTANCE_DATA, 0f);

        // Strictly greater, so equalling the saved best keeps the marker hidden.
        if (distance > previousBest) {
            isNewBest = true;
            PlayerPrefs.SetFloat(DISTANCE_DATA, distance);
        }

        if (isNewBest) {
            NewBest();

            foreach (Text text in m_distanceText) {
                // "F0" rounds to whole metres, so 123.6 shows as "124 m".
                text.text = distance.ToString("F0") + " m";
            }
        }
        else {
            m_newBest.SetActive(false);

            foreach (Text text in m_distanceText) {
                text.text = distance.ToString("F0") + " m";
            }
        }
        StartCoroutine(ShowAnimAfterDelay());
    }

    private IEnumerator ShowAnimAfterDelay() {
        yield return new WaitForSeconds(1f);
        m_anim.PlayAnimation(ANIM_DISTANCEANIM, () => {
            StartCoroutine(KillMe());
        }, 0f, false);
    }

    public IEnumerator KillMe() {
        yield return new WaitForSeconds(8f);
        Destroy(gameObject);
    }

    public void NewBest() {
        m_newBest.SetActive(true);
    }
}
