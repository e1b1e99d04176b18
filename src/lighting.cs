/*
 * A chain-lightning tower: Update plays the attack animation every initz._Time seconds, and
 * ShootLightNow opens the circle trigger for 0.1 s. Each chicken reported in that window is added
 * to TargetList by GetTarget. Shoot then places up to initz._Count bolts on the first targets,
 * each linked back to the previous bolt and the first to the muzzle.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class lighting : MonoBehaviour
{
	public initzTower initz;
	private float R;
	public float timemax;
	private float timerun = 100000;
	public GameObject _bullet;
	public Transform _shootingTarget;
	public int MaxChangeLighting;

	private List<Vector3> TargetList = new List<Vector3>();
	private GameObject lastLink;
	private Transform look;
	public CollisionCheck2D_ c2d;

	void Start()
    {
		R = gameObject.GetComponent<CircleCollider2D>().radius;
		gameObject.GetComponent<CircleCollider2D>().radius = 0;

	}

	void Update ()
    {
        if (initz.init)
        {
			if (timerun < initz._Time)
            {
				timerun += Time.deltaTime;
			}
            else
            {
				timerun = 0.0f;
				initz.AtkAnim();
			}

		}
	}

	IEnumerator check()
    {
		// Clearing here makes each window start a fresh chain.
		TargetList.Clear();
		lastLink = null;
		gameObject.GetComponent<CircleCollider2D>().enabled = true;
		gameObject.GetComponent<CircleCollider2D>().radius = R;
		yield return new WaitForSeconds( 0.1f);
		gameObject.GetComponent<CircleCollider2D>().radius = 0;
		gameObject.GetComponent<CircleCollider2D>().enabled = false;
		Shoot();
		Debug.Log("TargetList:"+TargetList.Count);
	} 

    public void GetTarget()
    {
		if(c2d.getEnter().tag == "chicken")
        {
			Vector3 post = c2d.getEnter().gameObject.transform.position;
			TargetList.Add(post);
		}
	}

    public void Shoot()
    {
		MaxChangeLighting = (int)initz._Count;
		int i = TargetList.Count;
        // Caps the chain at _Count, e.g. five targets with a _Count of 3 gives three bolts.
        if(i >= MaxChangeLighting)
        {
			i = MaxChangeLighting;
		}
		Sound_.sound.Play(Sound_.sound._list._sound_Sfx_Lighting_shot);
		for(int j = 0;j < i; j++)
        {
			var shoted1 = Instantiate (_bullet, TargetList[j], Quaternion.identity) as GameObject;	
			Destroy (shoted1, shoted1.GetComponent<_bullet>().destimeOnDes);
			// Linking each bolt to the one before forms a chain: muzzle, first target, second
			// target, and so on.
			if(lastLink != null)
            {
				shoted1.GetComponent<_bullet>().OBJ[0].GetComponent<Line_linker>().target = lastLink.transform;
			}
            else
            {
				shoted1.GetComponent<_bullet>().OBJ[0].GetComponent<Line_linker>().target = _shootingTarget;
			}
			lastLink = shoted1;
		}
	}

	public void ShootLightNow()
    {
		StartCoroutine(check());
	}

	public void InitTower()
    {

	}

	public void UpgradeTower()
    {
	}
}
