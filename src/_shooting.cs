/*
 * Holds the player's current weapon and the timed power-ups around it. initWeapon either switches
 * to a timed weapon or applies an instant item reward. Shooting fires the current weapon at the
 * position of Raycast2D_MonitorClick_._ObjRaycasyMover2D. Update counts the weapon timer down and
 * falls back to the Magnum when it runs out. M16 is handled differently: it fires from Update
 * while the left button is held, and it keeps a looping sound in soundM16 that is torn down when
 * firing stops or the weapon changes. A separate ItemGod timer, started by init_itemGod and shared
 * through _manager._MyitemGod, runs alongside the weapon timer.
 */
using UnityEngine;

public class _shooting : MonoBehaviour
{

    public bool isUsebyShop;	//จากร้านป้ะ
    public weapontype wanponnow;		//เลือกอาวุธ

	/// <summary>
	/// Seconds left for the current timed weapon. Update counts it down and divides it by
	/// WeaponUse_timemax_ to fill the item bar.
	/// </summary>
	float WeaponUse_timerun_;
	float WeaponUse_timemax_;

    /// <summary>
    /// Seconds of held fire needed between two M16 bullets; Update explains the resulting rate.
    /// </summary>
    float timemax_m16 = 0.02f;
    bool isCanSoundm16 = true;
	float timerun_m16;
    /// <summary>
    /// Looping M16 sound, created only while M16 is held and the bgm preference is 0.
    /// </summary>
    public AudioSource soundM16;
    float timerun_m16Sound = 0;

    /// <summary>
    /// Instance spawned by the autobot ItemGod and destroyed by closeItemGod.
    /// </summary>
    GameObject autobot_;
    float _itemgod_time;
    float _itemgod_timemax;

    /// <summary>
    /// isUsebyShop is set before initWeapon runs, and Update clears it again when the weapon timer
    /// ends.
    /// </summary>
    public void initWeaponByShop(weapontype _wanpon_select)
    {
        isUsebyShop = true;
        initWeapon(_wanpon_select);
    }

    public void initWeapon(weapontype _wanpon_select)
    {
        // Magnum is the fallback weapon that Update switches back to, so it plays no pickup sound.
        if (_wanpon_select != weapontype.Magnum)
        {
            Sound_.sound.Play(Sound_.sound._list._sound_Sfx_getitem);
        }
		
		Debug.LogWarning("Keep! ++ " + _wanpon_select.ToString());
		
		
        if (_wanpon_select == weapontype.Magnum)
        {
            // Magnum has no time limit, because Update skips the countdown for it.
            WeaponUse_timerun_ = 0;
            WeaponUse_timemax_ = _data_editor.WeaponItem_max;
            wanponnow = _wanpon_select;
            _manager.mg.ray.InputMonitor_Type_ = Input_Monitor_Type.ClickDown;
        }

        // This runs on every pickup, items included, so any pickup during M16 fire ends the loop
        // and plays the tail.
        if (soundM16  != null)
        {			
			Destroy(soundM16.gameObject);
            Sound_.sound.Play(Sound_.sound._list._sound_Sfx_M16_shotTail);
        }
        // A timed weapon picked up while another is active replaces it and restarts the timer at
        // full. Each one gets WeaponItem_max plus its own booster: a base of 10 with a booster of
        // 5 gives 15 seconds. Setting timerun to the same value starts the bar full.
        if (_wanpon_select == weapontype.M16)
        {

            Sound_.sound.Play(Sound_.sound._list._sound_Sfx_M16_get);
            WeaponUse_timemax_ = _data_editor.WeaponItem_max + (Booster.get_ValueBooster(BoosterType.booster_m16));
            wanponnow = _wanpon_select;
            WeaponUse_timerun_ = WeaponUse_timemax_;
            // Only M16 switches the input to Click instead of ClickDown, because its bullets come
            // from Update's held-button check rather than from Shooting.
            _manager.mg.ray.InputMonitor_Type_ = Input_Monitor_Type.Click;
            _manager.mg.ui.itemSHowOpen(_wanpon_select);

        }
        else if (_wanpon_select == weapontype.LightGun)
        {

            Sound_.sound.Play(Sound_.sound._list._sound_Sfx_LightGun_get);
            WeaponUse_timemax_ = _data_editor.WeaponItem_max + (Booster.get_ValueBooster(BoosterType.booster_lasergun));
            WeaponUse_timerun_ = WeaponUse_timemax_;
            wanponnow = _wanpon_select;
            _manager.mg.ray.InputMonitor_Type_ = Input_Monitor_Type.ClickDown;
            _manager.mg.ui.itemSHowOpen(_wanpon_select);

        }
        else if (_wanpon_select == weapontype.Shotgun)
        {
            Sound_.sound.Play(Sound_.sound._list._sound_Sfx_Shotgun_get);
            WeaponUse_timemax_ = _data_editor.WeaponItem_max + (Booster.get_ValueBooster(BoosterType.booster_shotgun));
            WeaponUse_timerun_ = WeaponUse_timemax_;
            wanponnow = _wanpon_select;
            _manager.mg.ray.InputMonitor_Type_ = Input_Monitor_Type.ClickDown;
            _manager.mg.ui.itemSHowOpen(_wanpon_select);

        }
        else if (_wanpon_select == weapontype.Dagger)
        {
            Sound_.sound.Play(Sound_.sound._list._sound_Sfx_Degger_get);
            WeaponUse_timemax_ = _data_editor.WeaponItem_max + (Booster.get_ValueBooster(BoosterType.booster_degger));
            WeaponUse_timerun_ = WeaponUse_timemax_;
            wanponnow = _wanpon_select;
            _manager.mg.ray.InputMonitor_Type_ = Input_Monitor_Type.ClickDown;
            _manager.mg.ui.itemSHowOpen(_wanpon_select);

        }
        else if (_wanpon_select == weapontype.RPG)
        {
            Sound_.sound.Play(Sound_.sound._list._sound_Sfx_RPG_get);
            WeaponUse_timemax_ = _data_editor.WeaponItem_max + (Booster.get_ValueBooster(BoosterType.booster_rpg));
            WeaponUse_timerun_ = WeaponUse_timemax_;
            wanponnow = _wanpon_select;
            _manager.mg.ray.InputMonitor_Type_ = Input_Monitor_Type.ClickDown;
            _manager.mg.ui.itemSHowOpen(_wanpon_select);

        }

        ////////////////////////////Item //////////

        float act = 2;


        
        // The cases from here on are one-shot items. None of them changes wanponnow, so an active
        // timed weapon keeps running. Each shows a Message with the same act value.
        if (_wanpon_select == weapontype.StopTime)
        {
            Sound_.sound.Play(Sound_.sound._list._sound_Sfx_IceClear_get);

            _manager.mg.StopTimeIce();

            _manager.mg.ui.Message("Yeahh!", "Deep freeze laser beam!", act, _manager.loadimage(_wanpon_select.ToString()));

            mission_.Event_Keeper(MISSION_Keeper.getIce);
        }

        if (_wanpon_select == weapontype.BoomClear)
        {
            Sound_.sound.Play(Sound_.sound._list._sound_Sfx_BoomClear_get);
            _manager.mg.Clear();
            _manager.mg.ui.Message("Woww!", "Sky shock laser beam !", act, _manager.loadimage(_wanpon_select.ToString()));

            mission_.Event_Keeper(MISSION_Keeper.getBoom);
        }
        if (_wanpon_select == weapontype.Life)
        {
            // Plays one random clip from _sound_Sfx_Com_Hi and calls changeLive with +10.
            Sound_.sound.Play(Sound_.sound._list._sound_Sfx_Com_Hi[Random.Range(0, Sound_.sound._list._sound_Sfx_Com_Hi.Length)]);
            _manager.mg.ui.changeLive(+10);
            _manager.mg.ui.Message("Nice!", "You just got a healing pad!", act, _manager.loadimage(_wanpon_select.ToString()));

        }
        if (_wanpon_select == weapontype.Coin)
        {
            Sound_.sound.Play(Sound_.sound._list._sound_Sfx_Com_Hi[Random.Range(0, Sound_.sound._list._sound_Sfx_Com_Hi.Length)]);
            int coinPlus = _data_editor.CoinByBox;
            _manager.mg.ui.changeCoin(coinPlus);
            // The "#,##0" format adds group separators, so 12500 shows as 12,500 where the current
            // culture groups with commas.
            _manager.mg.ui.Message("Sweet!", "You got " + coinPlus.ToString("#,##0") + " coins!", act, _manager.loadimage(_wanpon_select.ToString()));

        }

        if (_wanpon_select == weapontype.Token )
        {
            Sound_.sound.Play(Sound_.sound._list._sound_Sfx_Com_Hi[Random.Range(0, Sound_.sound._list._sound_Sfx_Com_Hi.Length)]);
            _manager.mg.ui.changeToken(+1);
            _manager.mg.ui.Message("Awesome!", "1 token rewarded.", act, _manager.loadimage(_wanpon_select.ToString()));

        }

        // Count grants ShopExchangeTokentoCoin coins, not a token.
        if (_wanpon_select == weapontype.Count)
        {
            Sound_.sound.Play(Sound_.sound._list._sound_Sfx_Com_Hi[Random.Range(0, Sound_.sound._list._sound_Sfx_Com_Hi.Length)]);
            int coinPlus = _data_editor.ShopExchangeTokentoCoin;
			_manager.mg.ui.changeCoin(coinPlus);
			_manager.mg.ui.Message("Cool!", "You got " + coinPlus.ToString("#,##0") + " coins!", act, _manager.loadimage(_wanpon_select.ToString()));

        }


    }

    /// <summary>
    /// M16 is absent here because Update fires it. initWeapon never sets wanponnow to an item type,
    /// so items fire nothing.
    /// </summary>
    public void Shooting()
    {
        if(wanponnow == weapontype.Magnum)
        {
            _magnum();
        }
        if (wanponnow == weapontype.Shotgun)
        {
            _Shotgun();
        }
        if (wanponnow == weapontype.Dagger)
        {
            _Dagger();
        }
        if (wanponnow == weapontype.RPG)
        {
            _RPG();
        }
        if (wanponnow == weapontype.LightGun)
        {
            _LightingGun();
        }
    }

    void _magnum()
    {
        Sound_.sound.Play(Sound_.sound._list._sound_Sfx_Gun_shot);
        Vector3 ObjMouse = Raycast2D_MonitorClick_._ObjRaycasyMover2D.transform.position;
        Instantiate(_manager.mg.objlist.prefabs_BulletNormal, ObjMouse, Quaternion.identity);

    }
    void _LightingGun()
    {
        Sound_.sound.Play(Sound_.sound._list._sound_Sfx_Gun_shot);
        Vector3 ObjMouse = Raycast2D_MonitorClick_._ObjRaycasyMover2D.transform.position;
        Instantiate(_manager.mg.objlist.prefabs_BulletNormal, ObjMouse, Quaternion.identity);

        // The shock effect is destroyed after 1 second.
        GameObject _ObjShock = Instantiate(_manager.mg.objlist.prefabs_BulletLightingShock, ObjMouse, Quaternion.identity) as GameObject;
        Destroy(_ObjShock, 1f);
    }
    /// <summary>
    /// No sound here; the looping soundM16 in Update covers M16 fire.
    /// </summary>
    void _M16()
    {
        Vector3 ObjMouse = Raycast2D_MonitorClick_._ObjRaycasyMover2D.transform.position;
        Instantiate(_manager.mg.objlist.prefabs_BulletM16, ObjMouse, Quaternion.identity);
    }

    void _Shotgun()
    {
        Sound_.sound.Play(Sound_.sound._list._sound_Sfx_Shotgun_shot);
        // Fires six normal bullets, each offset independently by up to 1 unit on x and y. With the
        // mover at (3, 2), they land within the square from (2, 1) to (4, 3).
        for (int i = 0; i < 6; i++)
        {
            Vector3 ObjMouse = Raycast2D_MonitorClick_._ObjRaycasyMover2D.transform.position;
            ObjMouse.x = ObjMouse.x + Random.Range(-1f, 1f);
            ObjMouse.y = ObjMouse.y + Random.Range(-1f, 1f);
            Instantiate(_manager.mg.objlist.prefabs_BulletNormal, ObjMouse, Quaternion.identity);
        }

    }
    void _RPG()
    {
        Sound_.sound.Play(Sound_.sound._list._sound_Sfx_RPG_shot);
        Vector3 ObjMouse = Raycast2D_MonitorClick_._ObjRaycasyMover2D.transform.position;
        Instantiate(_manager.mg.objlist.prefabs_BulletBoom, ObjMouse, Quaternion.identity);
    }
    void _Dagger()
    {
        Sound_.sound.Play(Sound_.sound._list._sound_Sfx_Degger_shot);
        Vector3 ObjMouse = Raycast2D_MonitorClick_._ObjRaycasyMover2D.transform.position;
        GameObject _gobj = Instantiate(_manager.mg.objlist.prefabs_BulletDegger, ObjMouse, Quaternion.identity) as GameObject;
        TweenRotation _TweenRotate = _gobj.GetComponent<TweenRotation>();
        // The prefab must carry a TweenRotation. The object is destroyed after the random 0.5 to
        // 0.8 second duration, so it lives for exactly one tween run.
        _TweenRotate.duration = Random.Range(0.5f, 0.8f);

        Destroy(_gobj, _TweenRotate.duration);

    }

    

    // Update is called once per frame
    void Update()
    {

        // Counts down for every weapon except Magnum, M16 included. Example: with a 10 second
        // maximum, 4 seconds in leaves 6, and the bar sits at 0.6.
        if (wanponnow != weapontype.Magnum)
        {	
			if (WeaponUse_timerun_ > 0)
			{
				WeaponUse_timerun_ -= Time.deltaTime;
				_manager.mg.ui._uiuseitembar.fillAmount = WeaponUse_timerun_ / WeaponUse_timemax_;

			}
			else 
			{
				// On expiry the player falls back to the Magnum, whose initWeapon call also ends
				// any M16 loop sound. This runs before the M16 block, so the frame of expiry fires
				// no M16 bullet.
				_manager.mg.ui._uiuseitembar.fillAmount = 0;
                initWeapon(weapontype.Magnum);
                _manager.mg.ui.itemSHowClose();
                isUsebyShop = false;
            }
		}

        if (wanponnow == weapontype.M16)
        {
            if (Input.GetMouseButton(0))
            {

                // The loop is created only once, while soundM16 is still null.
                if (PlayerPrefs.GetInt("bgm") == 0 && soundM16 == null)
                {
                    soundM16 = Sound_.sound.CreSoundClip(Sound_.sound._list._sound_Sfx_M16_shot,true);
                }

                // Fires at most one bullet per frame. A frame that is still short of the interval
                // only adds time. At 60 fps (about 0.0167 s per frame) the timer reads 0, then
                // 0.0167, then 0.0333, and fires on the third frame. That gives about 20 bullets a
                // second.
                if (timerun_m16 < timemax_m16)
                {
                    timerun_m16 += Time.deltaTime;
                }
                else
                {
                    
                    timerun_m16 = 0;
                    _M16();

                }

            }
            if (Input.GetMouseButtonUp(0))
            {
                // The sound is muted before it is destroyed, and soundM16 is then set to null so
                // the next press creates a new loop.
                if (soundM16  != null)
                {
                    Sound_.sound.Play(Sound_.sound._list._sound_Sfx_M16_shotTail);
                    soundM16.mute = true;
                    Destroy(soundM16.gameObject);
                    soundM16 = null;
                }
            }
        }
		
		////////////////////// Item ///////////////////

        if(_manager._MyitemGod != ItemGod.Null)
        {
            // closeItemGod resets _MyitemGod to Null, which stops these calls.
            Update_itemGod();
        }

    }

    /// <summary>
    /// closeItemGod runs first, so a previous autobot is destroyed and its close animation is
    /// replaced by Stop and the open animation. Each type gets TimeItem_max plus its own booster.
    /// For any other value, _itemgod_time keeps whatever it held before.
    /// </summary>
    public void init_itemGod(ItemGod ig)
    {
        closeItemGod();
        Sound_.sound.Play(Sound_.sound._list._sound_Sfx_Com_Hi[Random.Range(0, Sound_.sound._list._sound_Sfx_Com_Hi.Length)]);
        _manager._MyitemGod = ig;
        _manager.mg.ui._ItemGod_Icon.mainTexture = _manager.loadimage(ig.ToString());

        _manager.mg.ui._ItemGod_anim.gameObject.SetActive(true);
        _manager.mg.ui._ItemGod_anim.Stop();
        _manager.mg.ui._ItemGod_anim.Play("itemgod_open");

        if (ig == ItemGod.x2coin)
        {
            _itemgod_time = _data_editor.TimeItem_max + (Booster.get_ValueBooster(BoosterType.booster_x2coin));
        }
        if (ig == ItemGod.x2point)
        {
            _itemgod_time = _data_editor.TimeItem_max + (Booster.get_ValueBooster(BoosterType.booster_x2poin));
        }
        if (ig == ItemGod.autobot)
        {
            autobot_ = Instantiate(_manager.mg.objlist.prefabs_AutoBot, gameObject.transform.position, Quaternion.identity) as GameObject;
            _itemgod_time = _data_editor.TimeItem_max + (Booster.get_ValueBooster(BoosterType.booster_auto));
        }
        _itemgod_timemax = _itemgod_time;

    }

    /// <summary>
    /// The frame that takes the timer to 0 or below only subtracts; the following call closes the
    /// item.
    /// </summary>
    void Update_itemGod()
    {
        if(_itemgod_time > 0)
        {
            _itemgod_time -= Time.deltaTime;
            Debug.Log("_itemgod_time  :  " + _itemgod_time);

            // The bar divides by the whole time, booster included, so it starts full.
            _manager.mg.ui._ItemGod_Barload.fillAmount = _itemgod_time / _itemgod_timemax;

        }
        else
        {
            closeItemGod();
        }
    }

    /// <summary>
    /// With no item active, it still resets the state and plays the close animation.
    /// </summary>
    void closeItemGod()
    {
        Debug.Log("out");
        _manager._MyitemGod = ItemGod.Null;
        if (autobot_ != null) { Destroy(autobot_); }
        _manager.mg.ui._ItemGod_anim.Play("itemgod_close");

    }

}
