// Stand-in for iTween: MoveTo and ScaleTo move or scale a GameObject to a target over the given
// seconds, through a tween component that removes itself when done.
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 from, to;
    float seconds, elapsed;
    bool scaling;

    public static void MoveTo(GameObject target, Vector3 position, float time) => Tween(target, position, time, false);

    public static void ScaleTo(GameObject target, Vector3 scale, float time) => Tween(target, scale, time, true);

    static void Tween(GameObject target, Vector3 to, float time, bool scaling)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.from = scaling ? target.transform.localScale : target.transform.position;
        tween.to = to;
        tween.seconds = time;
        tween.scaling = scaling;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        Vector3 now = Vector3.Lerp(from, to, elapsed / seconds);
        if (scaling)
            transform.localScale = now;
        else
            transform.position = now;
        if (elapsed >= seconds)
            Destroy(this);
    }
}
