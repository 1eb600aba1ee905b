using UnityEngine;

public class Rotate : MonoBehaviour {
    public float Speed = 50f;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        RotateLeft();
    }

    void RotateLeft()
    {
        // Turns about Z by Speed degrees per second, independent of frame rate. With 50, one full
        // turn takes 7.2 s.
        transform.Rotate(Vector3.forward * Time.deltaTime * Speed);
    }
}
