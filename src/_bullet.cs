/*
 * Holds a projectile's type and behaviour flags. Update moves it each frame by type, and hitted
 * applies the one-hit rules. Des plays the type's sound and spawns its effect, runs onEvent for
 * traps, then destroys the bullet after destimeOnDes seconds.
 */
using UnityEngine;

public class _bullet : MonoBehaviour 
{
    public bool isbyHero;
    /// <summary>
    /// On a hit, is1HitMeDestory calls Des, and is1Hit disables the CircleCollider2D so later
    /// contacts stop registering; the two flags act independently.
    /// </summary>
    public bool is1HitMeDestory;
    public bool is1Hit;
    public bool InParent;
	public bullettype bullet;
	public GameObject[] OBJ;
    public float destimeOnDes;
    /// <summary>
    /// When set, Des detaches OBJ[0] and removes it after one second, apart from the bullet's own
    /// destroy delay.
    /// </summary>
    public bool isNullParentOnj0;
	
    public float Flag;
    public float speed;


    /// <summary>
    /// Runs only in Des for trap bullets, without a null check, so it must be set for them; trap
    /// sets it to refill that slot.
    /// </summary>
    public EventDelegate onEvent;//你丟進去的事件

    public void Des()
    {
        if (isNullParentOnj0)
        {
            OBJ[0].gameObject.transform.parent = null;
            Destroy(OBJ[0].gameObject, 1);
        }
        if (bullet == bullettype.cannon)
        {
            Sound_.sound.Play(Sound_.sound._list._sound_Sfx_Anim_Sheep);	//播放聲音
            Sound_.sound.Play(Sound_.sound._list._sound_Sfx_ExpBoom);	//播放聲音(爆炸音效)
            _manager.mg.Effect(_manager.mg.objlist.prefabs_effectCannonBoom,this.gameObject.transform.position,2);
        }
        if (bullet == bullettype.laser)
        {
            _manager.mg.Effect(_manager.mg.objlist.prefabs_effectLaser, this.gameObject.transform.position, 2);
        }
        if (bullet == bullettype.minigun)
        {
            _manager.mg.Effect(_manager.mg.objlist.prefabs_effectHit, this.gameObject.transform.position, 2);
        }
        if (bullet == bullettype.missile)
        {
            Sound_.sound.Play(Sound_.sound._list._sound_Sfx_ExpBoom);	//播放聲音(爆炸音效)
            _manager.mg.Effect(_manager.mg.objlist.prefabs_effectCannonBoom, this.gameObject.transform.position, 2);
        }
        if (bullet == bullettype.burn)
        {
            _manager.mg.Effect_FixRote(_manager.mg.objlist.prefabs_effectBurn, this.gameObject.transform.position, 2);
        }
        if (bullet == bullettype.lighting)
        {
            _manager.mg.Effect(_manager.mg.objlist.prefabs_effectLighting, this.gameObject.transform.position, 2);
        }
        if (bullet == bullettype.LightingGun)
        {
            _manager.mg.Effect(_manager.mg.objlist.prefabs_effectLightingGun, this.gameObject.transform.position, 2);
        }
        if (bullet == bullettype.trap)
        {
            Sound_.sound.Play(Sound_.sound._list._sound_Sfx_Trapboom);	//播放聲音
            _manager.mg.Effect(_manager.mg.objlist.prefabs_effectCannonBoom, this.gameObject.transform.position, 2);

            onEvent.Execute();
        }
        Destroy(this.gameObject, destimeOnDes);
	}
    public void hitted()
    {
        if (is1Hit)
        {
            // Turning the collider off comes first, so a bullet with both flags stops colliding
            // before Des starts its delayed destroy.
            this.gameObject.GetComponent<CircleCollider2D>().enabled = false;
        }
        if (is1HitMeDestory)
        {
            Des();
        }
    }
    void Start()
    {
        if (InParent)
        {
            this.transform.parent = _manager.mg.gen.GroupChicken ;
        }
        
    }
    void Update () 
    {
        // Dagger moves along local x, and minigun, missile and burn along local y, at speed units
        // per second; laser, lighting, LightingGun and trap do not move here.
        if (bullet == bullettype.Dagger)
        {
            this.transform.Translate(Vector3.right * speed * Time.deltaTime);
        }
        if (bullet == bullettype.cannon)
        {
            // Spins Flag degrees per frame, not per second, so the spin rate follows the frame
            // rate.
            this.transform.Rotate(new Vector3(0, 0, -1 * Flag));
        }
        if (bullet == bullettype.minigun)
        {
            this.transform.Translate(Vector3.up * speed * Time.deltaTime);
        }
        if (bullet == bullettype.missile)
        {
            this.transform.Translate(Vector3.up * speed * Time.deltaTime);
        }
        if (bullet == bullettype.burn)
        {
            this.transform.Translate(Vector3.up * speed * Time.deltaTime);
        }
	}
}
