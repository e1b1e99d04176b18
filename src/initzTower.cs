/*
 * Holds a tower's shared state and life cycle: placement, stats per upgrade level, build
 * animation, breaking and repair. The firing components read init, _Time, _Count and flag from it
 * and call AtkAnim; TowerHpPoint calls _onBoken. InitTower must run before firing starts, since it
 * loads _Time and _Count and, on the first call, runs the build sequence that sets init.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class initzTower : MonoBehaviour
{
	public float Defflag;
	/// <summary>
	/// Set by setPost to the tower's final x scale; its sign tells the firing code which way the
	/// tower faces.
	/// </summary>
	public float flag;
    public int myOrder;
    public Animator ANIM;
	public towertype _Towertype;
	public float _Count;
	public float _Time;
	public bool init;
	public string str_nameAtk;
    public AudioClip tw_sounds;
    public string str_nameCons;
	public string str_nameIdle;
	public float Time_nameCons;
	public Transform postCons;
	public bool isBoken;
	public MonoBehaviour tower;
	public TowerHpPoint Hp_Tower;
	public GameObject BokenObjEffect;
	public List<SpriteRenderer> sprtower = new List<SpriteRenderer>();
	private int maxhp;
	
    public void setPost()
    {
        // Places the tower at the scene object named in PlayerPrefs under post_ plus the tower
        // type, taking that object's position and sort order. The x scale becomes Defflag times
        // the post's x scale, e.g. Defflag 1 on a post of x scale -1 gives -1, a mirrored tower.
        Vector3 p = gameObject.transform.localScale;
        p.x = Defflag;
        gameObject.transform.localScale = p;

        string namepost = PlayerPrefs.GetString("post_" + _Towertype.ToString());
        Debug.Log(namepost);
        Debug.Log(_Towertype.ToString());
        GameObject get = GameObject.Find(namepost);
        gameObject.transform.position = get.transform.position;
        Vector3 g = get.transform.localScale;
        g.x *= gameObject.transform.localScale.x;
        gameObject.transform.localScale = g;

        myOrder = get.GetComponent<BasePosition>().PostOrder;
        _ChangeOrder();
        flag = gameObject.transform.localScale.x;
	}

	void Start ()
    {
	
	}
	
	public void InitTower( int _maxhp)
    {
		maxhp = _maxhp;
		// The tower's current level indexes its upgrade table, and both timing values come from
		// that row.
		TowerFunction.TowerData find = TowerFunction.TowerDataList[((int)_Towertype)];
		int lv = _manager.mg.tower.TowerLvPlaying[((int)_Towertype)];
		_Time = find.TowerUpgradeDataList[lv]._Time;
		_Count = find.TowerUpgradeDataList[lv]._Count;

		// The first call builds the tower; later calls, once built, only play the ray effect.
		if (!init)
        {
			StartCoroutine(ANIM_CONST());
		}
        else
        {
			StartCoroutine(RAY());
		}
		Sound_.sound.Play(Sound_.sound._list._sound_Sfx_TowerUpgrade);
	}

	private IEnumerator RAY()
    {
		yield return new WaitForSeconds(0.1f);
		var _effec = Instantiate(_manager.mg.objlist.prefabs_effectRayCons, postCons.position, Quaternion.identity) as GameObject;
		_effec.animation.Play("anim_Cons");
		Destroy(_effec, 2f);
	}

	public void AtkAnim()
    {
		ANIM.Play(str_nameAtk, -1, 0.0f);
	}

	private IEnumerator ANIM_CONST()
    {
		StartCoroutine( RAY());
        // A tower with a firing component is repaired first, which resets HP to maxhp.
        if (tower != null)
        {
            _onRepair();
        }		
        yield return new WaitForSeconds( 0.1f);
		Sound_.sound.Play(tw_sounds);
		yield return new WaitForSeconds( 1.5f);
		if (ANIM != null)
        {
			ANIM.Play(str_nameCons, -1, 0.0f);
		}
		yield return new WaitForSeconds( Time_nameCons);
		if (ANIM != null)
        {
			ANIM.Play(str_nameIdle, -1, 0.0f);
		}
		init = true;
	}

	public void _onBoken()
    {
		Sound_.sound.Play(Sound_.sound._list._sound_Sfx_TowerDown);
		isBoken = true;
		BokenObjEffect.gameObject.SetActive(true);
		Hp_Tower.gameObject.SetActive(false);
		ANIM.enabled  = false;
		tower.enabled = false;

		// The burn tower's effect is moved under the tower root while the colours tween, then put
		// back under gun_.
		if (_Towertype == towertype.burn)
        {
			burn burn_ = gameObject.GetComponent<burn>();
			burn_._effect1.transform.parent = gameObject.transform;
		}

		foreach (SpriteRenderer spr in sprtower)
        {
			iTween.ColorTo(spr.gameObject, _manager.mg.tower.BokenTower_Color, 0.5f);
		}

		if (_Towertype == towertype.burn)
        {
			burn burn_ = gameObject.GetComponent<burn>();
			burn_._effect1.transform.parent = burn_.gun_;
		}
	}

	public void _onRepair()
    {
        if(isBoken)
        {
            Sound_.sound.Play(Sound_.sound._list._sound_Sfx_TowerConst);
        }
		isBoken = false;
		BokenObjEffect.gameObject.SetActive(false);
		Hp_Tower.gameObject.SetActive(true);
		Hp_Tower.HP = maxhp;
		ANIM.enabled = true;
		tower.enabled = true;

		if (_Towertype == towertype.burn)
        {
			burn burn_ = gameObject.GetComponent<burn>();
			burn_._effect1.transform.parent = gameObject.transform;
		}
		foreach (SpriteRenderer spr in sprtower)
        {
			iTween.ColorTo(spr.gameObject, Color.white, 0.5f);
		}

		if (_Towertype == towertype.burn)
        {
			burn burn_ = gameObject.GetComponent<burn>();
			burn_._effect1.transform.parent = burn_.gun_;
		}
	}

	public void _ChangeColor(Color color)
    {
		foreach (SpriteRenderer spr in sprtower)
        {
			iTween.ColorTo(spr.gameObject, color, 0.1f);
		}
	}

    public void _ChangeOrder()
    {
        foreach (SpriteRenderer spr in sprtower)
        {
            spr.gameObject.GetComponent<Ins_OrderSpriteRender>().resetOrder();
        }
    }

}
