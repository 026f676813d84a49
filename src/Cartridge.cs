/*
 * Runs an ejected shell each time it is enabled. It shows the model for the shared cartridge type,
 * clears leftover motion and applies a random push and spin. After disableTime seconds it turns
 * itself off, ready to be enabled again.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Rigidbody))]
public class Cartridge : MonoBehaviour 
{
    public Rigidbody body;
    [SerializeField] private float disableTime;

    [Header("Force")]
    [SerializeField] private float minForceX;
    [SerializeField] private float maxForceX;

    [SerializeField] private float minForceY;
    [SerializeField] private float maxForceY;

    [SerializeField] private float minForceZ;
    [SerializeField] private float maxForceZ;

    [Header("Torque")]
    [SerializeField] private float minTorqueX;
    [SerializeField] private float maxTorqueX;

    [SerializeField] private float minTorqueY;
    [SerializeField] private float maxTorqueY;

    [SerializeField] private float minTorqueZ;
    [SerializeField] private float maxTorqueZ;

    [Header("Types")]
    [SerializeField] private GameObject small;
    [SerializeField] private GameObject large;
    [SerializeField] private GameObject shotgun;

    void OnEnable () 
    {
        CheckCartridgeType();

        // Zeroing the velocities first keeps motion from a previous activation from adding to the
        // new push.
        body.isKinematic = false;
        body.velocity = Vector3.zero;
        body.angularVelocity = Vector3.zero;

        AddForces();

        StartCoroutine(Disable());
    }

    void CheckCartridgeType()
    {
        small.SetActive(false);
        large.SetActive(false);
        shotgun.SetActive(false);

        // Any type outside 0 to 2 leaves all three models hidden.
        switch (GlobalVariables.cartridgeType)
        {
            case 0:
                small.SetActive(true);
                break;
            case 1:
                large.SetActive(true);
                break;
            case 2:
                shotgun.SetActive(true);
                break;
        }
    }

    void AddForces()
    {
        Vector3 force = new Vector3(UnityEngine.Random.Range(minForceX, maxForceX), UnityEngine.Random.Range(minForceY, maxForceY), UnityEngine.Random.Range(minForceZ, maxForceZ));
        // Force is applied in local space, so the ejection follows the object's orientation; the
        // torque below is in world space.
        body.AddRelativeForce(force);

        Vector3 torque = new Vector3(UnityEngine.Random.Range(minTorqueX, maxTorqueX), UnityEngine.Random.Range(minTorqueY, maxTorqueY), UnityEngine.Random.Range(minTorqueZ, maxTorqueZ));
        body.AddTorque(torque);
    }

    IEnumerator Disable()
    {
        yield return new WaitForSeconds(disableTime);

        gameObject.SetActive(false);
    }
}
