/*
 * Holds inspector references to the 3D models that content can show; it has no behaviour of its
 * own, and ApplicationManager.ResetContent hides each assigned one.
 */
using UnityEngine;

public class ThreeDModelsController : MonoBehaviour {


	/// <summary>
	/// Any field may stay unassigned, since ResetContent checks each one for null; adding a field
	/// also needs a matching block there.
	/// </summary>
	public GameObject Olaf;
	public GameObject Globe;
	public GameObject Lumispa;
	public GameObject Spoon;
	public GameObject Lybrnth;
	public GameObject George;
	public GameObject Firework;
	public GameObject vslim1;
	public GameObject vslim2;
	public GameObject core;
	public GameObject V3;
	public GameObject zombi;
	public GameObject car;
	public GameObject starWar;
	public GameObject eternal_box;
	public GameObject eternal_packet;
	public GameObject neuro_box;
	public GameObject renew_bottle;
	public GameObject sleep_bottle;
	public GameObject vtox_box;
	public GameObject streetModel;
	public GameObject iPhoneX;
	public GameObject halloween;
	public GameObject plant;
	public GameObject insideView;
	public GameObject outsideView;
	public GameObject leprechaun;
	public GameObject turkey;
	public GameObject molecular;
	public GameObject pol;
	public GameObject dynamic;
	public GameObject Valentine;

}
