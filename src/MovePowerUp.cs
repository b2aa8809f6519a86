/*
 * Moves a power-up down the screen and places it when it spawns. Start casts rays sideways to
 * check that it sits between the named boundaries. If it does, it is nudged off a nearby boundary
 * or destroyed on any other overlap. Otherwise its x is reset to a random spot near the centre.
 * Update scrolls it and destroys it below y = -20.
 */
using UnityEngine;

public class MovePowerUp : MonoBehaviour
{
    private float verticleDistance = -1.0f;

    void Start()
    {
        checkPosition();
    }

    void Update()
    {
        // verticleDistance / 2 is -0.5, so power-ups move down at half the speed returned by
        // GetSpeed.
        transform.Translate(new Vector3(0f, verticleDistance / 2 * GetSpeed() * Time.deltaTime, 0.0f));

        if (transform.position.y < -20.0f)
        {
            Destroy(gameObject);
        }
    }
    
    public float GetSpeed()
    {
        return GameManager.Instance.CarSpeed * GameManager.Instance.CameraOrthographicSize / Constants.DEFAULT_CAMERA_ORTHOGRAPHIC_SIZE;
    }
    
    void checkPosition()
    {
        // The mask leaves out the object's own layer, so the casts and the overlap test ignore the
        // object itself and anything else on that layer.
        int     layerMask = ~(1 << LayerMask.NameToLayer(LayerMask.LayerToName(gameObject.layer)));
        RaycastHit2D rightHit = Physics2D.Raycast(transform.position, Vector3.right, 10.0f, layerMask);
        RaycastHit2D leftHit  = Physics2D.Raycast(transform.position, Vector3.left, 10.0f, layerMask);

        if (rightHit && leftHit && rightHit.transform.name == "RightBoundry"  && leftHit.transform.name == "LeftBoundry")
        {
            checkOverLap();
        }
        else
        {
            Vector3 pos = transform.position;
            pos.x = 0.0f;
            // The float overload gives an x anywhere from -1.2 to 1.2.
            float   rand = Random.Range(-1.2f, 1.2f);
            pos.x += rand;
            transform.position = pos;
        }
    }
    
    void checkOverLap()
    {
        int         layerMask = ~(1 << LayerMask.NameToLayer(LayerMask.LayerToName(gameObject.layer)));
        Collider2D[] hitColliders   = Physics2D.OverlapCircleAll(transform.position, 0.5f, layerMask);
        
        
        // A boundary within 0.5 units pushes the power-up 2 units inward. Any other collider
        // destroys it, and the loop carries on over the remaining hits.
        foreach (Collider2D c in hitColliders)
        {
            if (c.transform.name == "LeftBoundry")
            {
                Vector3 pos = transform.position;
                pos.x += 2.0f;
                transform.position = pos;
            }
            else if (c.transform.name == "RightBoundry")
            {
                Vector3 pos = transform.position;
                pos.x -= 2.0f;
                transform.position = pos;
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
