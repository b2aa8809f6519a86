/*
 * Keeps a single background-sound object across scene loads. The first Awake makes it persistent
 * and sets the static flag, and each later copy destroys itself.
 */
using UnityEngine;

public class MenuSceneSound : MonoBehaviour
{
    static bool created = false;
    
    void Awake()
    {
        if (!created)
        {
            DontDestroyOnLoad(gameObject);
            created = true;
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
