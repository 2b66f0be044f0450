/*
 * Holds inspector references to seven model objects and has no logic of its own.
 */
using UnityEngine;

public class LocalModelsController : MonoBehaviour
{
    public GameObject DrSyvaLia;
    public GameObject Obdanor;
    public GameObject LorraLix;
    public GameObject George;
    public GameObject Fireworks;
    public GameObject BoomChikaPop;
    public GameObject EvbeLor;
}
