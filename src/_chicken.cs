/*
 * Runs the life of one falling bird or boss, from spawn to death. Start picks the hit effects and
 * random extras for its type. Update moves it down and sideways each frame and runs the boss
 * volley timer and the freeze timer. hit() reacts to whatever collider c2d reports (ground,
 * bullet, freeze, bomb, home, swipe), and damage goes through HitAtk to Dead. Dead pays the award,
 * fires the mission events and throws the body away with physics. Turkeys and bosses share ground
 * flags and the wave flow with the generator on _manager.mg.gen.
 */
using UnityEngine;
using System.Collections;

public class _chicken : MonoBehaviour {
	public ChickenType _chickentype;
	public Animator Anim;
	public Transform _transCg;
	public float Horizontal_speed;
	public float Drop_speed;
	public CollisionCheck2D_ c2d;
	public SpriteRenderer[] spr;
	public GameObject _objDef;
	public GameObject _objBoom;
	/// <summary>
	/// Hits left; HitAtk takes one per hit and kills at zero or below.
	/// </summary>
	public int live;


	GameObject effect_hitFur;
	GameObject effect_hitbigFur;
	//ChickenBoss
	public Transform[] TargetShoot;
	/// <summary>
	/// Seconds between boss volleys; Atk picks a new value from 3 to 7 after each one.
	/// </summary>
	float maxtime_atk = 3;
	float runtime_atk;
	/// <summary>
	/// Z rotations in degrees: A and D feed the bomb's ResetValue, As and Ds its TweenRotation.
	/// </summary>
	Vector3 A = new Vector3(0, 0, 60);
	Vector3 D = new Vector3(0, 0, -60);
	Vector3 As = new Vector3(0, 0, 120);
	Vector3 Ds = new Vector3(0, 0, -120);
	/// <summary>
	/// Set and used within one shooting step only, so staggered shots do not overwrite each other's
	/// values.
	/// </summary>
	Vector3 TO_;
	Vector3 FROM_;
	//Tur
	bool isTurSetGround;
	//Freeze
	float maxtimeFreeze = 5f;
	float timeFreeze;
	bool isFreeze;
	/// <summary>
	/// Mini turkeys still to spawn before the nesting turkey dies; _GenChick counts it down.
	/// </summary>
	int countGen;
	//Crow
	IEnumerator crowEffect;
	void Start()
	{
		Anim.Play ("chick_idle" , -1 , 0);
		Horizontal_speed = Random.Range (-1f, 1f);

		//Def
		if(_chickentype == ChickenType.DefNullChicken)
		{
			// Range(0,100) gives 0 to 99, so with changeChickenDef at 30 the armour stays for
			// rolls 0 to 30, about 31 in 100.
			if(Random.Range(0,100) > _manager.mg.gen.changeChickenDef)
			{
				_objDef.SetActive(false);
			}
		}

		//Boom
		if(_chickentype == ChickenType.DefNullChicken)
		{
			if(Random.Range(0,100) > _manager.mg.gen.changeChickenBoom)
			{
				_objBoom.SetActive(false);
			}
		}

		//Effect
		if(_chickentype == ChickenType.DefNullChicken)
		{
			effect_hitFur = _manager.mg.objlist.prefabs_effectChickenHit;
			effect_hitbigFur =  _manager.mg.objlist.prefabs_effectChickenHitBig;
		}
		if(_chickentype == ChickenType.BossChicken)
		{
			effect_hitFur = _manager.mg.objlist.prefabs_effectChickenHit;
			effect_hitbigFur =  _manager.mg.objlist.prefabs_effectChickenHitBig;
		}
		if(_chickentype == ChickenType.Seagull)
		{
			effect_hitFur = _manager.mg.objlist.prefabs_effectSeagullHit;
			effect_hitbigFur =  _manager.mg.objlist.prefabs_effectSeagullHitBig;
		}
		if(_chickentype == ChickenType.Owl)
		{
			effect_hitFur = _manager.mg.objlist.prefabs_effectOwlHit;
			effect_hitbigFur =  _manager.mg.objlist.prefabs_effectOwlHitBig;
		}
		if(_chickentype == ChickenType.Hen)
		{
			effect_hitFur = _manager.mg.objlist.prefabs_effectHenHit;
			effect_hitbigFur = _manager.mg.objlist.prefabs_effectHenHitBig;
		}
		if(_chickentype == ChickenType.Hen_mini)
		{
			effect_hitFur = _manager.mg.objlist.prefabs_effectHenHit;
			effect_hitbigFur = _manager.mg.objlist.prefabs_effectHenHitBig;
		}
		if(_chickentype == ChickenType.Crow)
		{
			effect_hitFur = _manager.mg.objlist.prefabs_effectCrowHit;
			effect_hitbigFur = _manager.mg.objlist.prefabs_effectCrowHitBig;
			// One extra hit point, so a crow takes one more hit than its prefab value.
			live ++; 
		}
		if(_chickentype == ChickenType.Tur)
		{
			effect_hitFur =_manager.mg.objlist.prefabs_effectTurHit;
			effect_hitbigFur =_manager.mg.objlist.prefabs_effectTurHitBig;
			// A turkey falls fast and straight, with a TweenPosition toward y 0 at a random point
			// 4.5 to 5 units from the middle, on either side.
			Drop_speed = 18; 
			Horizontal_speed =0;
			
			Vector3 OutPost = gameObject.transform.position;
			TweenPosition tpo = gameObject.GetComponent<TweenPosition>();
			tpo.from = OutPost;
			int R = Random.Range(0,2);
			if(R == 0)
			{
				OutPost.x = Random.Range(4.5f,5f);
			}
			else
			{
				OutPost.x = Random.Range(-4.5f,-5f);
			}
			OutPost.y = 0;
			tpo.to = OutPost;
			tpo.enabled = true;
		}
		if(_chickentype == ChickenType.Tur_mini)
		{
			effect_hitFur = _manager.mg.objlist.prefabs_effectTurHit;
			effect_hitbigFur =_manager.mg.objlist.prefabs_effectTurHitBig;
		}
	}
	/// <summary>
	/// Movement is frame-rate independent; a speed of 5 moves 5 units a second.
	/// </summary>
	void Update () {
		transform.Translate(Vector3.down * Drop_speed * Time.deltaTime);
		transform.Translate(Vector3.right * Horizontal_speed * Time.deltaTime);

		//CrickenBoss
		if(_chickentype == ChickenType.BossChicken)
		{
			// The timer only counts while the type is BossChicken; a landed boss becomes Null and
			// stops shooting.
			if(runtime_atk < maxtime_atk)
			{
				runtime_atk +=Time.deltaTime;
			}
			else
			{
				Atk ();
			}
		}
		//Freeze
		if(isFreeze)
		{
			if(timeFreeze < maxtimeFreeze)
			{
				timeFreeze +=Time.deltaTime;
			}
			else
			{
				UnFreeze();
			}
		}
	}
	
	void Atk()
	{
		Sound_.sound.Play (Sound_.sound._list._sound_Sfx_Missile_shot);

		Horizontal_speed = Random.Range (-1f, 1f);
		runtime_atk =0;
		maxtime_atk = Random.Range(3f,7f);
		// The int Range excludes 10, so a volley has 1 to 9 bombs.
		int maxAtk = Random.Range(1,10);
		for(int i=0;i < maxAtk;i++)
		{
			// Each shot waits 0.1 s times its index, so 4 shots go off at 0, 0.1, 0.2 and 0.3 s.
			StartCoroutine(shooting(i));
		}
	}
	
	IEnumerator shooting(int x)
	{
		float time = 0.1f*x;
		yield return new WaitForSeconds(time);
		int R = Random.Range(0,2);
		// Picks muzzle 0 or 1, so TargetShoot needs at least two entries.
		GameObject booms = Instantiate(_manager.mg.objlist.prefabs_BoomObsDropBoss,TargetShoot[R].position,Quaternion.identity) as GameObject;
		_boom bm = booms.GetComponent<_boom>();
		TweenRotation tr = booms.GetComponent<TweenRotation>();
		bm.speed = Random.Range(6.5f,18f);
		tr.duration =Random.Range(0.55f,1.5f);
		if(R == 0)
		{
			tr.from = Ds;
			tr.to = As;
			FROM_ = D;
			TO_ = A;
		}
		else
		{
			tr.from = As;
			tr.to =Ds;
			FROM_ = A;
			TO_ = D;
		}
		// The last argument is half the rotation time, e.g. 0.5 s for a 1 s tween.
		bm.ResetValue(TO_,FROM_,tr.duration,bm.speed,tr.duration/2);
		
	}

	/// <summary>
	/// Called on a collision; every branch below looks at the tag of the collider c2d last saw
	/// entering.
	/// </summary>
	public void hit()
	{
		if (c2d.getEnter().gameObject.tag == "ground") {
						// The bird faces the middle and runs toward it at 5 units a second, left
						// when it lands right of x 0.
						if (_transCg.position.x > 0) {

								_transCg.localScale =new Vector3(1,1,1);
								Horizontal_speed = -5;

						} else {
								_transCg.localScale = new Vector3 (-1, 1, 1);
								Horizontal_speed = 5;
						}
						// A frozen bird runs at half speed, as UnFreeze will double it.
						if(isFreeze)Horizontal_speed = Horizontal_speed / 2;
						Anim.SetBool ("isground", true);

			Anim.Play("chick_run" , -1 , 0);
			Drop_speed =0;


						//CrickenBoss On ground
						if (_chickentype == ChickenType.BossChicken) {
								// Changing the type to Null stops every later boss check in this
								// method and Update, and ends its attacks. A landed boss costs 100
								// lives.
								_chickentype = ChickenType.Null;
								gameObject.GetComponent <CircleCollider2D> ().enabled = false;
								Drop_speed = 0;
								Horizontal_speed = 0;
								_manager.mg.ui.changeLive (-100);
						}
								
						//Tur
						if(_chickentype == ChickenType.Tur)
						{
							if(_data_editor.FirstTime[(int)firsttype.Tur])
							{
								_manager.mg.Cre_FirstTime(firsttype.Tur);
							}

							//close Drop
							Drop_speed = 0;
							Horizontal_speed = 0;
							//Stop Gen Left OR Right;
							bool IsGeng = false;
							// TurDown_Left and TurDown_Right let one nesting turkey claim each
							// side. The first on a side nests; any later one drops one mini and
							// dies.
							if(gameObject.transform.position.x < 0 )
							{
								if(_manager.mg.gen.TurDown_Left == false) 
								{
									_manager.mg.gen.TurDown_Left = true;
									IsGeng = true;
								}
							}
							else
							{
								if(_manager.mg.gen.TurDown_Right == false)
								{
									_manager.mg.gen.TurDown_Right = true;
									IsGeng = true;
								}
							}
							//StartDrop Mini
							if(IsGeng)
							{
								// The nest gains 5 hit points and spawns four minis 2 to 4 s
								// apart, then dies (see _GenChick).
								isTurSetGround = true;
								live+=5;
								countGen = 4;
								StartCoroutine(_GenChick(false));
							}
							else{
								// With isTimeZero true, one mini spawns at once and the count
								// reaches zero on that first pass.
								countGen = 1;
								StartCoroutine(_GenChick(true));
							}
						}
						//Hen
						if(_chickentype == ChickenType.Hen)
						{
							// A landing hen dies at once, and Dead spawns its three chicks.
							Dead(0.1f);
						}
				
				} 

				// The _bullet is told about the hit before any type rule decides whether it does
				// damage.
				if (c2d.getEnter().gameObject.tag == "bullet") {
						if (c2d.getEnter ().gameObject.GetComponent <_bullet> () != null) {
								c2d.getEnter ().gameObject.GetComponent <_bullet> ().hitted ();
						}
			
			bool hit = true;

			if(_chickentype == ChickenType.Owl)
			{
				if(_data_editor.FirstTime[(int)firsttype.Owl])
				{
					_manager.mg.Cre_FirstTime(firsttype.Owl);
				}

				// Owls ignore the hero's bullets and seagulls take only those, so each needs the
				// other kind of shot.
				if(c2d.getEnter ().gameObject.GetComponent <_bullet>().isbyHero)
				{
					hit = false;
				}
			}
			if(_chickentype == ChickenType.Seagull)
			{
				if(_data_editor.FirstTime[(int)firsttype.Seagull])
				{
					_manager.mg.Cre_FirstTime(firsttype.Seagull);
				}
				if(c2d.getEnter ().gameObject.GetComponent <_bullet>().isbyHero == false)
				{
					hit = false;
				}
			}


			// Armour soaks a whole hit: the first hit only strips _objDef, and hit points drop
			// from the next one.
			if(hit)
			{
				if(_objDef.activeSelf == false)
				{
					HitAtk();
					
				}else{
					DropDef();
				}
			}
			else
			{
				// A blocked shot plays the legacy "miss" clip on the second sprite.
				spr[1].animation.Stop();
				spr[1].animation.Play("miss");
			}
		

						
				}
				if(c2d.getEnter().gameObject.tag == "Freeze")
				{
						// A bird already frozen keeps its timer running; a second freeze collider
						// does not reset it.
						if(isFreeze == false)
						Freeze();
				}

				if (c2d.getEnter().gameObject.tag == "boom") {
						Sound_.sound.Play (Sound_.sound._list._sound_Sfx_BoomClear_shot);

						GameObject item = Instantiate (_manager.mg.objlist.prefabs_effectHit, gameObject.transform.position, Quaternion.identity)as GameObject;
						Destroy (item, 2);
						// A bomb takes one hit point from a boss but kills any other bird
						// outright.
						if (_chickentype == ChickenType.BossChicken) {
								HitAtk ();
						} else {
								Dead (0);
						}
				}
				if (c2d.getEnter().gameObject.tag == "Home") {
			if(_chickentype != ChickenType.BossChicken)
			{
				_manager.mg.ui.changeLive(-1);

				// A bird carrying a bomb costs a second life and shows the drop effect.
				if(_objBoom.activeSelf)
				{
					Instantiate(_manager.mg.objlist.prefabs_effectBoomObsDrop,gameObject.transform.position,Quaternion.identity);
					_manager.mg.ui.changeLive(-1);
					_objBoom.SetActive(false);
				}
				// A bird that gets home is taken away unpaid; only kills pay.
				Destroy(gameObject);
			}
						
				}
				if (c2d.getEnter().gameObject.tag == "swip") {
					// Flips direction only; the sprite's facing is left as it was.
					Horizontal_speed = Horizontal_speed * -1;
				}
	}
	
	void Freeze()
	{
		timeFreeze = 0;
		// The guard keeps speeds from halving twice; UnFreeze's doubling undoes exactly one
		// halving.
		if(isFreeze == false)
		{

			for(int i =0;i < spr.Length;i++)
			{
				spr[i].color = Color.blue;
			}
			Drop_speed = Drop_speed / 2;
			Horizontal_speed = Horizontal_speed /2;

			GameObject ef = _manager.mg.Effect(_manager.mg.objlist.prefabs_effectIce,gameObject.transform.position,3f);
			ef.transform.parent = gameObject.transform;
		}
		isFreeze = true;
	}
	/// <summary>
	/// Called by Update once timeFreeze reaches 5 s; restores white sprites and full speed.
	/// </summary>
	void UnFreeze()
	{
		timeFreeze = 0;
		if(isFreeze == true)
		{
			for(int i =0;i < spr.Length;i++)
			{
				spr[i].color = Color.white;
			}
			Drop_speed = Drop_speed *2;
			Horizontal_speed = Horizontal_speed * 2;
			isFreeze = false;
		}
	}
	
	void HitAtk()
	{
		// When the game is not playing, any hit kills at once with no hit effects.
		if(_manager.playing)
		{
			live --;
			
			if(live <= 0)
			{
				Dead(0.4f);

				if(_chickentype == ChickenType.BossChicken)
				{
					// Killing the boss is what moves the generator on to the next wave.
					_manager.mg.gen.StartNextWave();
				}
				
			}else{
				Anim.Play("chick_hit" , -1 , 0);				
				GameObject item_ = Instantiate(effect_hitFur,gameObject.transform.position,Quaternion.identity)as GameObject;
				Destroy(item_ , 1);

				if(_chickentype == ChickenType.BossChicken)
				{
					Sound_.sound.Play (Sound_.sound._list._sound_Sfx_Anim_BossHit);
				}

				//Crow//
				if(_chickentype == ChickenType.Crow)
				{
					if(_data_editor.FirstTime[(int)firsttype.Crow])
					{
						_manager.mg.Cre_FirstTime(firsttype.Crow);
					}

					Sound_.sound.Play (Sound_.sound._list._sound_Sfx_Anim_Crow[Sound_.sound._list._sound_Sfx_Anim_Crow.Length-1]);

					// Stopping the old flash first means a quick second hit shows the sprite for a
					// full 0.2 s again.
					if(crowEffect != null)StopCoroutine(crowEffect);
					crowEffect = _Effect(spr[1].gameObject,0.2f);
					StartCoroutine(crowEffect);

					Vector3 post = gameObject.transform.position;
					// The crow dodges to a new x from RandomPostDrop at the same height and faces
					// the way it moves.
					post.x = _manager.mg.gen.RandomPostDrop().x;


					iTween.MoveTo(gameObject, post,0.2f);
					if(post.x < gameObject.transform.position.x)
					{
						_transCg.localScale =new Vector3(1,1,1);
					}else
					{
						_transCg.localScale =new Vector3(-1,1,1);
					}
				}

				//Tur
				if(_chickentype == ChickenType.Tur)
				{
					// Any turkey sound may play here, while crow hits use only the last crow clip,
					// which Dead leaves out.
					Sound_.sound.Play (Sound_.sound._list._sound_Sfx_Anim_Tur[Random.Range(0,Sound_.sound._list._sound_Sfx_Anim_Tur.Length)]);
				}
			}


		}else{
			Dead(0);
		}
	}
	/// <summary>
	/// Ends a bird, either by damage or by its own logic (a landing hen, a turkey done spawning);
	/// both pay the same award and mission events. time is the delay before the root object is
	/// destroyed.
	/// </summary>
	void Dead(float time)
	{
		//Item
		GameObject item_ = Instantiate(effect_hitbigFur,gameObject.transform.position,Quaternion.identity)as GameObject;
		Destroy(item_ , 1);

		Drop_speed = 0;
		Horizontal_speed = 0;

		Anim.Play("chick_dead" , -1 , 0);
		// Turning off both colliders stops further hit calls during the death animation.
		c2d.enabled = false;
		gameObject.GetComponent <CircleCollider2D> ().enabled = false;

		DropBoom();

		if(_chickentype != ChickenType.BossChicken)
		{
			if(Random.Range(0,2) == 0)
			{
				_transCg.localScale =new Vector3(-1,1,1);
			}
			
			// A non-boss body is thrown with random force and spin, then removed after 0.5 s,
			// while the root lives for time seconds.
			_transCg.gameObject.AddComponent<Rigidbody2D>();
			_transCg.rigidbody2D.AddForce(Vector2.right * Random.Range(_manager.mg.gen.defdrop_move[0],_manager.mg.gen.defdrop_move[1]));
			_transCg.rigidbody2D.AddForce(Vector2.up * Random.Range(_manager.mg.gen.defdrop_updown[0],_manager.mg.gen.defdrop_updown[1]));
			_transCg.rigidbody2D.AddTorque(Random.Range(-350 , 200)); 

			Destroy(_transCg.gameObject,0.5f);
			Destroy(gameObject , time);
		}
		
		//AWard Sound
		if(_chickentype == ChickenType.DefNullChicken)
		{
			Ins_Award(1,10,1);
			mission_.Event_Keeper(MISSION_Keeper.killChicken);
			Sound_.sound.Play (Sound_.sound._list._sound_Sfx_Anim_Chick[Random.Range(0,Sound_.sound._list._sound_Sfx_Anim_Chick.Length)]);
		}

		// The boss gets 100 points, 2000 coins and 10 coin pickups, and BossDead scatters its
		// parts.
		if(_chickentype == ChickenType.BossChicken)
		{
			StartCoroutine(BossDead());
			Ins_Award(100,2000,10);
		}

		if(_chickentype == ChickenType.BossChicken)
		{
			Sound_.sound.Play (Sound_.sound._list._sound_Sfx_Anim_BossDead);
			mission_.Event_Keeper(MISSION_Keeper.killBoss);
			_manager.KillBoss_Count = _manager.KillBoss_Count + 1;
		}
		
		if(_chickentype == ChickenType.Seagull)
		{
			Ins_Award(2,20,1);
			Sound_.sound.Play (Sound_.sound._list._sound_Sfx_Anim_Seagul);
			mission_.Event_Keeper(MISSION_Keeper.killSeagull);
		}

		if(_chickentype == ChickenType.Owl)
		{
			Ins_Award(3,50,1);
			Sound_.sound.Play (Sound_.sound._list._sound_Sfx_Anim_Owl);
			mission_.Event_Keeper(MISSION_Keeper.killOwl);
		}

		if(_chickentype == ChickenType.Hen)
		{
			if(_data_editor.FirstTime[(int)firsttype.Hen])
			{
				_manager.mg.Cre_FirstTime(firsttype.Hen);
			}
			Ins_Award(5,50,1);
			Sound_.sound.Play (Sound_.sound._list._sound_Sfx_Anim_Hen[Random.Range(0,Sound_.sound._list._sound_Sfx_Anim_Hen.Length)]);
			mission_.Event_Keeper(MISSION_Keeper.killHen);
			for(int i =0; i < 3;i++)
			{
				GameObject tem = _manager.mg.gen._genchick(_manager.mg.objlist.prefabs_Hen_mini,gameObject.transform.position);
				tem.GetComponent <_chicken>()._Phy ();
			}
		}
		if(_chickentype == ChickenType.Hen_mini)
		{
			Ins_Award(3,20,1);
			Sound_.sound.Play (Sound_.sound._list._sound_Sfx_Anim_Hen[Random.Range(0,Sound_.sound._list._sound_Sfx_Anim_Hen.Length)]);
			mission_.Event_Keeper(MISSION_Keeper.killHenBaby);
		}

		if(_chickentype == ChickenType.Crow)
		{
			Ins_Award(8,80,1);
			// Range excludes its upper bound, so the last crow clip, used on hits, never plays on
			// death.
			Sound_.sound.Play (Sound_.sound._list._sound_Sfx_Anim_Crow[Random.Range(0,Sound_.sound._list._sound_Sfx_Anim_Crow.Length-1)]);
			mission_.Event_Keeper(MISSION_Keeper.killCrow);
		}
		
		if(_chickentype == ChickenType.Tur)
		{
			if(_data_editor.FirstTime[(int)firsttype.Tur])
			{
				_manager.mg.Cre_FirstTime(firsttype.Tur);
			}
			Ins_Award(20,200,1);
			Sound_.sound.Play (Sound_.sound._list._sound_Sfx_Anim_Tur[Random.Range(0,Sound_.sound._list._sound_Sfx_Anim_Tur.Length)]);
			mission_.Event_Keeper(MISSION_Keeper.killTurkey);
			// A nesting turkey frees its side, judged by its x when it dies, so another turkey can
			// nest there.
			if(isTurSetGround)
			{
				if(gameObject.transform.position.x < 0)
				{
					_manager.mg.gen.TurDown_Left = false;
				}
				else{
					_manager.mg.gen.TurDown_Right = false;
				}
			}
			
		}
		if(_chickentype == ChickenType.Tur_mini)
		{

			Ins_Award(3,20,1);
			Sound_.sound.Play (Sound_.sound._list._sound_Sfx_Anim_Tur[Random.Range(0,Sound_.sound._list._sound_Sfx_Anim_Tur.Length)]);
			mission_.Event_Keeper(MISSION_Keeper.killTurkeyBaby);
		}

		//Mission
		_manager.KillAll_Count ++;
		mission_.Event_Keeper(MISSION_Keeper.killTotal);
		if(_manager.mg.shoot.wanponnow == weapontype.Dagger)
		{
			mission_.Event_Keeper(MISSION_Keeper.killbyDegger);
		}
		if(_manager.mg.shoot.wanponnow == weapontype.M16)
		{
			mission_.Event_Keeper(MISSION_Keeper.killbyM16);
		}
		if(_manager.mg.shoot.wanponnow == weapontype.RPG)
		{
			mission_.Event_Keeper(MISSION_Keeper.killbyRPG);
		}
		if(_manager.mg.shoot.wanponnow == weapontype.Shotgun)
		{
			mission_.Event_Keeper(MISSION_Keeper.killbyShotgun);
		}
		
		if(_manager.mg.shoot.wanponnow == weapontype.LightGun)
		{
			mission_.Event_Keeper(MISSION_Keeper.killbySparkgun);
		}		
		// isground is set in hit when a bird lands, so this counts kills made on the ground.
		if(Anim.GetBool("isground") )
		{
			mission_.Event_Keeper(MISSION_Keeper.killOnground);
		}
	}

	/// <summary>
	/// Adds point and coin to the UI at once and spawns count coin pickups at the bird.
	/// </summary>
	void Ins_Award(int point,int coin,int count)
	{
		_manager.mg.ui.changePoint(point);
		_manager.mg.ui.changeCoin(coin);
		for(int i = 0 ; i < count;i++)
		{
			_manager.mg._Coin(gameObject.transform.position);
		}
		if(_chickentype == ChickenType.BossChicken)
		{
			// Range(0,8) gives 0 to 7, so the boss drops a token 1 time in 8; other birds drop one
			// 1 time in 250.
			if(Random.Range(0,8) == 1)
			{
				_manager.mg._Token(gameObject.transform.position);
			}
		}else{
			if(Random.Range(0,250) == 1)
			{
				_manager.mg._Token(gameObject.transform.position);
			}
		}
		
	}
	IEnumerator _Effect(GameObject obj,float time)
	{
		// Shows obj for time seconds, then hides it; the crow uses it to flash its second sprite.
		obj.SetActive(true);
		
		yield return new WaitForSeconds(time);
		obj.SetActive(false);
	}
	/// <summary>
	/// Used on the three hen chicks right after they spawn, so each needs a Rigidbody2D.
	/// </summary>
	public void _Phy()
	{
		StartCoroutine(Ie_usePhy());
	}
	IEnumerator Ie_usePhy()
	{
		gameObject.rigidbody2D.isKinematic = false;
		gameObject.rigidbody2D.fixedAngle = false;
		
		// Forces are 1.5 times the armour-drop ranges, so chicks scatter wider than armour.
		gameObject.rigidbody2D.AddForce(Vector2.right * Random.Range(_manager.mg.gen.defdrop_move[0]*1.5f,_manager.mg.gen.defdrop_move[1]*1.5f));
		gameObject.rigidbody2D.AddForce(Vector2.up * Random.Range(_manager.mg.gen.defdrop_updown[0]*1.5f,_manager.mg.gen.defdrop_updown[1]*1.5f));
		gameObject.rigidbody2D.AddTorque(Random.Range(-350 , 200)); 
		yield return new WaitForSeconds(0.8f);
		
		// After 0.8 s of free physics the chick goes kinematic again and turns upright over 1 s,
		// so Update moves it as usual.
		gameObject.rigidbody2D.isKinematic = true;
		gameObject.rigidbody2D.fixedAngle = true;
		iTween.RotateTo(gameObject, Vector3.zero,1);
	}
	//TUR
	IEnumerator _GenChick(bool isTimeZero)
	{
		// Zero delay is for the single mini; the nest's repeated spawns wait 2 to 4 s each.
		float time_ = 0;
		if(isTimeZero)
		{
			time_ = 0;
		}
		else{
			time_ = Random.Range(2f,4f);
		}


		yield return new WaitForSeconds(time_);
		Vector3 post = gameObject.transform.position;
		post.y += 0.5f;
		GameObject miniChick =_manager.mg.gen._genchick(_manager.mg.objlist.prefabs_Tur_mini,post);
		iTween.ScaleFrom(miniChick,Vector3.zero,0.5f);
		// Each spawn queues the next before counting down; the one queued after the last is ended
		// when Dead destroys the object 0.4 s later.
		if(isTimeZero == false)
		{
			StartCoroutine(_GenChick(isTimeZero));
		}

		// With countGen 4, the fourth mini brings it to zero and the turkey dies and pays as a
		// kill.
		countGen --;
		if(countGen == 0)
		{
			Dead(0.4f);
		}
	}
	//ChickenBoss
	public IEnumerator BossDead()
	{
		// Stopping the Animator lets the unparented sprites fall freely without being moved by the
		// animation.
		Anim.enabled = false;
		for(int i = 0; i < spr.Length;i++)
		{

			// Each sprite is detached and thrown on its own and outlives the root, which goes
			// after 1 s, by 4.5 s.
			spr[i].gameObject.transform.parent = null;
			spr[i].gameObject.AddComponent<Rigidbody2D>();
			spr[i].rigidbody2D.AddForce(Vector2.right * Random.Range(_manager.mg.gen.defdrop_move[0],_manager.mg.gen.defdrop_move[1]));
			spr[i].rigidbody2D.AddForce(Vector2.up * Random.Range(_manager.mg.gen.defdrop_updown[0],_manager.mg.gen.defdrop_updown[1]));

			spr[i].rigidbody2D.AddTorque(Random.Range(-350 , 200)); 
			Destroy(spr[i].gameObject,5.5f);

		}
		Destroy(gameObject,1f);
		yield return new WaitForSeconds(0.4f);
		Sound_.sound.Play (Sound_.sound._list._sound_Sfx_Com_KillBossFinish);
	}

	void DropBoom()
	{
		// A carried bomb is dropped as a new object when the bird dies.
		if(_objBoom.activeSelf)
		{
			_objBoom.SetActive(false);
			
			Instantiate(_manager.mg.objlist.prefabs_BoomObsDrop,gameObject.transform.position,Quaternion.identity);
		}
	}
	void DropDef()
	{
		// Only acts while the armour is showing, so it counts as a strip once per bird.
		if(_objDef.activeSelf)
		{
			mission_.Event_Keeper(MISSION_Keeper.killDefChicken);
			Sound_.sound.Play (Sound_.sound._list._sound_Sfx_ChickHotDef[Random.Range(0,Sound_.sound._list._sound_Sfx_ChickHotDef.Length)]);
			// A detached copy is thrown by physics and removed after 1 s, and the original is
			// hidden, which switches later bullet hits to HitAtk.
			GameObject def_ = Instantiate (_objDef,_objDef.transform.position,Quaternion.identity)as GameObject;
			Destroy (def_,1);
			_objDef.SetActive(false);

			GameObject effect_ = Instantiate(effect_hitFur,def_.transform.position,Quaternion.identity)as GameObject;
			Destroy(effect_,1f);
			
			def_.transform.parent = null;
			def_.gameObject.AddComponent<Rigidbody2D>();
			def_.rigidbody2D.AddForce(Vector2.right * Random.Range(_manager.mg.gen.defdrop_move[0],_manager.mg.gen.defdrop_move[1]));
			def_.rigidbody2D.AddForce(Vector2.up * Random.Range(_manager.mg.gen.defdrop_updown[0],_manager.mg.gen.defdrop_updown[1]));
			def_.rigidbody2D.AddTorque(Random.Range(_manager.mg.gen.defdrop_torque[0],_manager.mg.gen.defdrop_torque[1])); 
		}
	}
}
