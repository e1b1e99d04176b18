/*
 * A falling bomb that explodes on contact. By the tag of the collider from c2d.getEnter(), hit
 * damages a tower, costs a life or calls a bullet's hitted. It then destroys itself with a ground
 * or air explosion effect and sound. ResetValue later retunes its swing and fall speed.
 */
using UnityEngine;
using System.Collections;

public class _boom : MonoBehaviour 
{
    public CollisionCheck2D_ c2d;
    public bool isDrop;
    public float speed;

    public void hit()
    {
        // Ground and Home hits explode at world y 0, a tower hit at the tower's own y.
        if (c2d.getEnter().gameObject.tag == "ground")
        {
            DesBoomGround(0);
        }
        if (c2d.getEnter().gameObject.tag == "bullet")
        {
            
            if (c2d.getEnter().gameObject.GetComponent<_bullet>() != null)
            {
                c2d.getEnter().gameObject.GetComponent<_bullet>().hitted();
            }
            DesBoomAir();
        }
        if (c2d.getEnter().gameObject.tag == "Home")
        {
            _manager.mg.ui.changeLive(-1);
            DesBoomGround(0);
        }
        if (c2d.getEnter().gameObject.tag == "tower")
        {
            c2d.getEnter().gameObject.GetComponent<TowerHpPoint>()._hit();
            DesBoomGround(c2d.getEnter().gameObject.transform.position.y);
        }
    }
    void DesBoomAir()
    {
        mission_.Event_Keeper(MISSION_Keeper.killBoomChicken);
        Destroy(this.gameObject);
        GameObject b = Instantiate(_manager.mg.objlist.prefabs_effectCannonBoom, this.gameObject.transform.position, _manager.mg.objlist.prefabs_effectCannonBoom.transform.rotation) as GameObject;
        Destroy(b, 2);
        Sound_.sound.Play(Sound_.sound._list._sound_Sfx_ExpBoom);	//播放聲音(空爆音效)
    }
    void DesBoomGround(float y)
    {
        Destroy(this.gameObject);
        // Destroy is deferred to the end of the frame, so the position can still be read; x is
        // kept and y is replaced.
        Vector3 pos = this.gameObject.transform.position;
        pos.y = y;
        GameObject b = Instantiate(_manager.mg.objlist.prefabs_effectBoomObsDrop, pos, _manager.mg.objlist.prefabs_effectBoomObsDrop.transform.rotation) as GameObject;
        Destroy(b, 2);
        Sound_.sound.Play(Sound_.sound._list._sound_Sfx_ExpBoomGround);	//播放聲音(爆炸音效)
    }
    void Update()
    {
        if (isDrop)
        {
            // Translate works in local space by default, so while the TweenRotation swings the
            // bomb, its fall direction tilts with it.
            this.gameObject.transform.Translate(Vector3.down * Time.deltaTime * speed);
        }
        
    }
    public void ResetValue(Vector3 to_, Vector3 f, float Duration, float speed,float time)
    {
        StartCoroutine(reset(to_, f, Duration, speed, time));
    }
    IEnumerator reset(Vector3 to_, Vector3 f, float Duration, float _speed, float time)
    {
        // After waiting time seconds, the TweenRotation range and duration are replaced and the
        // fall speed is set; the object must carry a TweenRotation.
        yield return new WaitForSeconds(time);
        TweenRotation TR = this.gameObject.GetComponent<TweenRotation>();
        TR.to = to_;
        TR.from = f;
        TR.duration = Duration;
        speed = _speed;
    }
}
