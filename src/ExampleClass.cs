using UnityEngine;

public class ExampleClass : MonoBehaviour
{
    public Matrix4x4 originalProjection;
    public Camera camera;
    // Use this for initialization

    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        Matrix4x4 theMatrix = originalProjection; //Copy it to a new variable so we can mess with it
        theMatrix.m01 += Mathf.Sin(Time.time * 1.2f) * .1f; //I am using Time.time as a source of controlled yet irregular variation
        theMatrix.m10 += Mathf.Sin(Time.time * 1.5f) * .1f;
        camera.projectionMatrix = theMatrix;
    }
}
