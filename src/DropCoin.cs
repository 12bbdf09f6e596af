/*
 * Launches a dropped pickup upward with physics and waits until it falls back below y -0.3. It
 * then either flies the pickup to a fixed point and counts it as an event item, or fades it out,
 * and finally destroys the object.
 */
using UnityEngine;
using System.Collections;

public class DropCoin : MonoBehaviour {

    public GameObject _GameManager;
    public bool _isEvent;
    public SpriteRenderer _coinRenderer;

    void OnEnable () {
        // x is random in -0.4 to 0.4 and y is 1, so the force is 500 upward with up to 200
        // sideways.
        Vector2 vPos =  new Vector2(Random.Range(-0.4f, 0.4f), 1f);
        GetComponent<Rigidbody2D>().AddForce(vPos * 500f);

        StartCoroutine("CheckPosition");
    }

    IEnumerator CheckPosition() {
        while(transform.localPosition.y > -0.3f) {
            yield return new WaitForFixedUpdate();
        }

        //Event obj
        GetComponent<Rigidbody2D>().isKinematic = true;

        // With physics off, event items move 20 units per second toward (1.13, 7.06) until y
        // reaches 7.06, then increment the stored EVENTOBJ count.
        if(_isEvent) {
            Vector3 vGoal = new Vector2(1.13f, 7.06f);

            while(transform.localPosition.y < 7.06f) {
                transform.localPosition += (transform.localPosition - vGoal).normalized * Time.deltaTime * -20f;
                yield return new WaitForFixedUpdate();
            }

            PlayerPrefs.SetInt("EVENTOBJ", ++Master.EVENTOBJ);
            _GameManager.SendMessage("RefreshEvent", SendMessageOptions.DontRequireReceiver);
        } else {
            int nAlpha = 255;

            // Alpha steps through 255, 245 and on down to 65, twenty steps in all, before the
            // object is destroyed.
            while(nAlpha > 55) {
                _coinRenderer.color = new Color32(255, 255, 255, (byte)nAlpha);
                nAlpha -= 10;
                yield return new WaitForFixedUpdate();
            }
        }

        Destroy(gameObject);
    }
}
