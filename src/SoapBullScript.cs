/*
 * A soap bubble that shows one of its random variants when enabled and can fade out on request,
 * then turns itself off.
 */
using UnityEngine;
using System.Collections;

public class SoapBullScript : MonoBehaviour {

    public Animator animator;
    public GameObject[] allSoap;

    private bool canPlayAnim = true;

    private void Start() {

    }

    private void Update() {

    }

    // Active
    public void OnEnable() {
        // The integer Random.Range excludes its max, so this picks 0 to 2, and allSoap needs at
        // least three items.
        int rand = Random.Range(0, 3);
        allSoap[rand].SetActive(true);
        animator.Play("bull_soap_show");
        canPlayAnim = true;
    }

    // Disable
    public void OnDisable() {
        foreach (GameObject tmpObj in allSoap) {
            tmpObj.SetActive(false);
        }
    }

    public void HideMe() {
        StartCoroutine("SlowHide");
    }

    /// <summary>
    /// The random delay spreads the bubbles out. canPlayAnim keeps repeat calls from replaying the
    /// hide animation. After 2 s the object is disabled, and OnDisable hides its variants.
    /// </summary>
    private IEnumerator SlowHide() {
        yield return new WaitForSeconds(Random.Range(0.1f, 1.4f));

        if(canPlayAnim)animator.Play("bull_soap_hide");
        canPlayAnim = false;

        yield return new WaitForSeconds(2);

        gameObject.SetActive(false);
    }
}
