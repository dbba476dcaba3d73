using UnityEngine;

public class vRotateObject : MonoBehaviour {
    public Vector3 rotationSpeed;
    private Transform m_Transform;
    // Use this for initialization
    void Start() {
        m_Transform = transform;
    }

    // Update is called once per frame
    void Update() {
        // Speed is degrees per second, so 90 over 0.02s turns 1.8.
        m_Transform.Rotate(rotationSpeed * Time.deltaTime, Space.Self);
    }
}
