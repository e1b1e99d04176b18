/*
 * A chain-lightning shot. For 0.1 seconds its collider records the positions of chickens it
 * touches; then it turns the collider off and spawns a LightingGun bullet at up to five of them.
 * Each new bullet's line links to the bullet before it, and the first one links to this gun,
 * forming a chain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class _bulletlightinggun : MonoBehaviour 
{
    public CollisionCheck2D_ c2d;
    public GameObject bullet;
    List<Vector3> listpost = new List<Vector3>();
    void Start ()
    {
        StartCoroutine(shock());
    }
    GameObject lastLink;
    

	void Update () 
    {
	
	}

    public void hitc2d()
    {
        if (c2d.getEnter().tag == "chicken")
        {
            // A chicken reported twice is stored twice, and each position is taken at contact, not
            // when the chain spawns.
            listpost.Add(c2d.getEnter().gameObject.transform.position);
        }
    }

    IEnumerator shock()
    {
        _manager.mg.Effect(_manager.mg.objlist.prefabs_effectLightingGun, this.gameObject.transform.position, 2);
        yield return new WaitForSeconds(0.1f);
        this.gameObject.collider2D.enabled = false;
        int count = listpost.Count;
        Debug.Log("count" + count.ToString());
        // With seven recorded contacts, only the first five get a bullet.
        if (count>5)
        {
            count = 5;
        }
        Sound_.sound.Play(Sound_.sound._list._sound_Sfx_Lighting_shot);//播放聲音(閃電枪射擊聲音)

        

        for (int i = 0; i < count; i++)
        {
            GameObject _bullets = Instantiate(bullet, listpost[i], Quaternion.identity) as GameObject;
            Destroy(_bullets, _bullets.GetComponent<_bullet>().destimeOnDes);
            _bullets.GetComponent<_bullet>().bullet = bullettype.LightingGun;
            _bullets.GetComponent<_bullet>().isbyHero = true;


            if (lastLink != null)
            {
                _bullets.GetComponent<_bullet>().OBJ[0].GetComponent<Line_linker>().target = lastLink.transform;
            }
            else
            {
                _bullets.GetComponent<_bullet>().OBJ[0].GetComponent<Line_linker>().target = this.gameObject.transform;
            }
            lastLink = _bullets;
        }
    }
}
