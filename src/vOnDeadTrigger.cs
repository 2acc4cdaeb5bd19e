/*
 * On the sibling vCharacter's death, plays sounds, fires OnDead, removes any minimap marker, and
 * destroys the object five seconds later.
 */
using UnityEngine;
using Invector;
using UnityEngine.Events;
using UnityEngine.UI;

public class vOnDeadTrigger : MonoBehaviour {
    public UnityEngine.Events.UnityEvent OnDead;

    void Start() {
        vCharacter c = GetComponent<vCharacter>();
        // Without a vCharacter on this object, nothing subscribes and the handler never runs on
        // death.
        if (c) {
            c.onDead.AddListener(OnDeadHandle);
        }
    }
    public void OnDeadHandle(GameObject target) {
        AllRef.Enemy_Dead_1.Play();
        Destroy(gameObject, 5f);
        OnDead.Invoke();
        Destroy(this, 5f);
        if (GetComponent<bl_MiniMapItem>() != null) {
            GetComponent<bl_MiniMapItem>().DestroyItem(true);
        }

        GetComponent<AudioSource>().Play();
    }
}
