/*
 * Animates the menu cars. Every 0.2 seconds the coroutine tweens the next car over 3 seconds to a
 * random height at its current x, and then starts itself again.
 */
using UnityEngine;
using System.Collections;

public class MenuSceneCars : MonoBehaviour
{
    public GameObject[] cars;
    private int         carCounter;

    void Start()
    {
        StartCoroutine(moveCarAnimationVectically());
    }
    
    private void MoveCar(GameObject car, Vector3 from, Vector3 to)
    {
        iTween.MoveTo(car, to, 3);
    }

    IEnumerator moveCarAnimationVectically()
    {
        yield return new WaitForSeconds(0.2f);
        // The int overload excludes the maximum, which gives whole numbers from -8 to -2.
        float   randomY = Random.Range(-8, -1);
        Vector3 toPos   = new Vector3(cars[carCounter].transform.position.x, randomY, 0);

        // Scaling by camera size: with a size 1.5 times the default, -4 becomes -6.
        toPos.y = toPos.y * GetCameraOrthographicSize() / Constants.DEFAULT_CAMERA_ORTHOGRAPHIC_SIZE;

        MoveCar(cars[carCounter], cars[carCounter].transform.position, toPos);

        ++carCounter;
        // The counter wraps after three cars, so only the first three array entries are moved.
        if (carCounter == 3)
        {
            carCounter = 0;
        }
        
        StartCoroutine(moveCarAnimationVectically());
    }
    
    private float GetCameraOrthographicSize()
    {
        return GameManager.Instance.CameraOrthographicSize;
    }
}
