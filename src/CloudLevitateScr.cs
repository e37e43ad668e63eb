/*
 * Makes an object drift gently by adding a small sine/cosine offset to its local position every
 * frame. Start randomizes the amplitudes and the divisor, and Plane selects a smaller divisor.
 */
using UnityEngine;

public class CloudLevitateScr: MonoBehaviour {

    public float time;
    public Vector2 factor1, factor2;
    public int divForse;
    public bool Plane;

	// Use this for initialization
	void Start () {
        factor1 = new Vector2(Random.Range(0.0f, 2), Random.Range(0.1f, 0.8f));
        factor2 = new Vector2(Random.Range(0.1f, 2), Random.Range(0.0f, 2));
        // Integer Random.Range excludes its upper bound, so this gives 400..499 for Plane and
        // 4000..4999 otherwise. The smaller divisor makes each step about ten times larger.
        if (Plane) { divForse = Random.Range(400, 500); }
        else { divForse = Random.Range(4000, 5000); }
    }
	
	// Update is called once per frame
	void Update () {
        // The clock advances only while time is running, so a paused game stops the drift.
        if (Time.timeScale > 0)
        {
            time += Time.deltaTime;

            // Equivalent to sin(time) times (factor1.x + factor1.y). Offsets add up every frame,
            // so the position follows the integral of this wave.
            float x = Mathf.Sin(time) * factor1.x + Mathf.Sin(time) * factor1.y;
            float y = Mathf.Cos(time) * factor2.x + Mathf.Cos(time) * factor2.y;

            gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x + x / divForse, gameObject.transform.localPosition.y + y / divForse, gameObject.transform.localPosition.z);
        }
	}
}
