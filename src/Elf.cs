/*
 * Plays idle on enable; Sleep sets IsSleeping and cancels a pending Idle, and Wake plays its clip
 * and then calls Idle after the clip's length, which is only when IsSleeping is cleared.
 */
using UnityEngine;

public class Elf : MonoBehaviour {

    Animation anim;
    bool sleeping = false;

    public bool IsSleeping { get { return sleeping; } }

    void Awake()
    {
        anim = GetComponent<Animation>();
    }

    void OnEnable()
    {
        Idle();
    }

    public void Idle()
    {
        sleeping = false;
        anim.Play("Take001");
    }

    public void Sleep()
    {
        CancelInvoke("Idle");
        anim.Play("Sleep");
        sleeping = true;
    }

    public void Wake()
    {
        anim.Play("Wake");
        Invoke("Idle", anim.GetClip("Wake").length);
    }
}
