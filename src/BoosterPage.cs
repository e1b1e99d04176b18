using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Booster screen: finished missions grant tokens and experience, and spending a point reveals a
/// random booster with a rolling animation.
/// </summary>
public class BoosterPage : MonoBehaviour {

	/// <summary>
	/// Holds the last won booster so the list can place and mark it first; Null means nothing new.
	/// </summary>
	BoosterType new_booster = BoosterType.Null;
	Color ccpoint;
	public Color[] ccPage;
	public GameObject _prefabBar;

	List<BoosterObj> boosterlist = new List<BoosterObj>();
	public UILabel _Count;
	public UILabel _Point;

	public GameObject _Present_Frest;

	public UITexture _barload;
	public UIButton _close;
	public UIButton _btmNewbooster;
	public UIPlayTween _isPlayLip;
	public UIGrid _grid;
	private EventDelegate _onClose;


	bool barswip;

	void Start () {


		if(Booster.get_BoosterList().Count != 0)
			_Present_Frest.SetActive(false);

		// The point label's starting colour is saved so the failed pick flash can restore it.
		ccpoint = _Point.color;

		_Mission_Board.SetActive(false);
		_Booster_Board.SetActive(false);
		CloseBtm();
		initz();

	}
	public GameObject _Booster_Board;
	public GameObject _Booster_prefabsMark;
	public UILabel _Booster_Name;
	public UITexture _Booster_Image;
	private int count_show;
	public Transform _BoardFrame;

	// Update is called once per frame
	void Update () {
		// Keys that play the mission rewards are for trying the page in the editor only.
#if UNITY_EDITOR
		if (Input.GetKeyDown (KeyCode.F)) {
			Open_MissionComplete(1);
		}
		if (Input.GetKeyDown (KeyCode.G)) {
			Open_MissionComplete(5);
		}
		if (Input.GetKeyDown (KeyCode.H)) {
			Open_MissionComplete(10);
		}
		if (Input.GetKeyDown (KeyCode.J)) {
			Open_MissionComplete(15);
		}
		if (Input.GetKeyDown (KeyCode.K)) {
			Open_MissionComplete(3);
		}
		if (Input.GetKeyDown (KeyCode.S)) {
			Open_BoosterList();
		}
#endif
	}

	public void initz(){
		_Count.text = Booster.Exp().ToString() + "/" + Booster.maxExptoup_bosster.ToString();
		_Point.text = Booster.UpPoint().ToString();
		// Exp is cast to float so the fill is a fraction, for example 3/10 gives 0.3
		// instead of integer 0.
		_barload.fillAmount = (float)Booster.Exp() / Booster.maxExptoup_bosster;
	}

	public void Close(){
		OpenPage_.op.ClosePage();

		if(_onClose != null){
			_onClose.Execute();
		}
	}

	private BoosterType GetBooster(){
		// Null means every booster is owned; only a real booster is raised a level.
		new_booster = Booster.RandomSelectBooster();

		if(new_booster != BoosterType.Null)
			Booster.Up_booster(new_booster);
		
		return new_booster;
	}

	/// <summary>
	/// Rebuilds the whole list: old rows are destroyed, the new booster goes first, then the others
	/// in list order, skipping the new one so it is not shown twice.
	/// </summary>
	private void GenBar(){
		Booster.get_ValueBooster(BoosterType.booster_auto, true);
		foreach(BoosterObj obj in boosterlist){
			Destroy(obj.gameObject);
		}
		boosterlist.Clear();
		List<BoosterType> list = Booster.get_BoosterList();
		Debug.Log ("datalist:"+list.Count);
		// Row colours alternate from ccPage[0], so the first row always takes the first colour.
		barswip = false;
		if(new_booster != BoosterType.Null){
			ThisGen(new_booster);
		}
		foreach(BoosterType bt in list){
			if(bt != new_booster) {
				ThisGen(bt);
			}
		}
		_grid.repositionNow = true;
	}

	GameObject ThisGen(BoosterType bt){
		_Present_Frest.SetActive(false);
		GameObject m = Instantiate(_prefabBar) as GameObject;

		// Rows are parented to the grid before scaling so NGUI measures them in grid space.
		m.transform.parent = _grid.transform;


		m.transform.localPosition = Vector3.zero;
		m.transform.localScale = Vector3.one;
		m.GetComponent<BoosterObj>().init(bt);
		if(new_booster == bt) {
			m.GetComponent<BoosterObj>().New();
		}
		if(barswip == false){

			m.GetComponent<BoosterObj>()._Bg.color = ccPage[0];
		} else {
			m.GetComponent<BoosterObj>()._Bg.color = ccPage[1];
		}
		boosterlist.Add(m.GetComponent<BoosterObj>());
		barswip = !barswip;
		return m;
	}

	private void OpenLip(){
		OpenLip(0.2f);
	}

	private void OpenLip(float time){
		_Mission_Board.SetActive(false);
		_Booster_Board.SetActive(false);
		_close.isEnabled = true;
		_btmNewbooster.isEnabled = true;
		UpLip(time);
		GenBar();

	}

	void CloseBtm(){
		_close.isEnabled = false;
		_btmNewbooster.isEnabled = false;
	}

	void UpLip(float time){
		_isPlayLip.GetComponent<TweenPosition>().duration = time;
		_isPlayLip.playDirection = AnimationOrTween.Direction.Forward;
		_isPlayLip.Play(false);
	}

	void DownLip(float time){
		_isPlayLip.GetComponent<TweenPosition>().duration = time;
		_isPlayLip.playDirection = AnimationOrTween.Direction.Reverse;
		_isPlayLip.Play(false);
	}

	public void MoveFinish(){
		Debug.Log ("MoveFinish");
	}

	public void Open_BoosterList(){
		StartCoroutine(waitOpenLip());
	}

	/// <summary>
	/// Waits one frame before opening so objects set up in the same frame are ready.
	/// </summary>
	IEnumerator waitOpenLip(){
		yield return new WaitForEndOfFrame();
		OpenLip(0.5f);
	}

	public void setEvent_onClose(EventDelegate _event){
		StartCoroutine(waitsetEvent_onClose(_event));
	}

	/// <summary>
	/// The close handler is stored only after a frame, so a Close in that frame does not run it.
	/// </summary>
	IEnumerator waitsetEvent_onClose(EventDelegate _event){
		yield return new WaitForEndOfFrame();
		_onClose = _event;
	}

	/*
	=========== Pick Booster =========
				 ||		
				 ||					
				 ||					
				 ||					
	=====================================
	*/
	public void GetBoosterBtm(){
		// useUpPoint must return false when no points are left; the label then flashes red and
		// shakes and no booster is drawn.
		if(Booster.useUpPoint()){
			StartCoroutine(getNewBooster());
		} else {
			_Point.color = ccpoint;
			_Point.transform.localScale = Vector3.one;
			iTween.ColorFrom(_Point.gameObject,Color.red,0.3f);
			iTween.ShakeScale(_Point.gameObject,_Point.gameObject.transform.localScale * 0.3f ,0.3f);
			Sound_.sound.Play(Sound_.sound._list._sound_Sfx_Notclick);

		}

		initz();
		// The first booster hint is hidden on any press, even when the pick fails.
		_Present_getFirstBooster.SetActive(false);
	}

	IEnumerator getNewBooster(){
		_Booster_Board.SetActive(true);
		DownLip(0.4f);
		CloseBtm();
		_Booster_Name.text = "????????";
		_Booster_Image.mainTexture = null;
		yield return new WaitForSeconds(1f);
		count_show = 20;
		boosterdatalist.Clear();
		// Uses <= so the list has 21 entries, indexes 0 to 20, letting count_show start at 20 as a
		// valid index.
		for(int i=0;i<=count_show;i++) {
			// Random.Range with int bounds excludes the upper bound, so only booster values 0 to
			// 17 appear in the roll; these are for show only.
			int random_bst = Random.Range(0,18);

			BoosterData bd = Booster.GetData((BoosterType)random_bst);
			boosterdatalist.Add(bd);
		}
		yield return new WaitForEndOfFrame();
		StartCoroutine(randomshowIcon(0.1f));
		yield return new WaitForSeconds(1f);
	}

	List<BoosterData> boosterdatalist = new List<BoosterData>();

	IEnumerator randomshowIcon(float time){
		_Booster_Image.mainTexture = boosterdatalist[(count_show)]._Image;
		iTween.ScaleFrom(_Booster_Image.gameObject,Vector3.zero,0.1f);
		_Booster_Name.text = boosterdatalist[count_show]._Name;
		Sound_.sound.Play(Sound_.sound._list._sound_Sfx_Degger_shot);
		yield return new WaitForSeconds(time);
		// Counts down from 20; the entry at index 0 is never shown because the roll stops when the
		// count reaches 0.
		count_show--;
		if(count_show > 0) {
			StartCoroutine(randomshowIcon(time));
		} else {
			StartCoroutine(EndIcon());
		}
	}

	IEnumerator EndIcon(){
		yield return new WaitForSeconds(0.05f);
		_Booster_Image.gameObject.transform.localScale = Vector3.one;
		
		iTween.ScaleFrom(_Booster_Image.gameObject,Vector3.zero,0.1f);
		yield return new WaitForSeconds(0.1f);
		Debug.Log ("EndIcon");
		Sound_.sound.Play(Sound_.sound._list._sound_Sfx_getitem);
		GameObject mark = Instantiate(_Booster_prefabsMark) as GameObject;
		mark.transform.parent = _BoardFrame;
		mark.transform.localScale = Vector3.one;
		mark.transform.position = _Booster_Image.transform.position;
		// The real prize is drawn only after the roll ends, so the rolling icons do not predict
		// it.
		BoosterType bt = GetBooster();

		if(bt != BoosterType.Null){
			BoosterData bd = Booster.GetData(bt);
			_Booster_Image.mainTexture = bd._Image;
			_Booster_Name.text = bd._Name;
			iTween.ShakeScale(_Booster_Image.gameObject,_Booster_Image.gameObject.transform.localScale * 0.3f ,0.3f);
		} else {
			// no More Booster
			int cost_token= 5;
			_Booster_Image.mainTexture = _manager.loadimage("Token");
			_Booster_Name.text = cost_token.ToString() + " Token";
			_manager.mg.ui.StartBonusToken(cost_token,0.2f);
		}

		
		yield return new WaitForSeconds(0.5f);
		Sound_.sound.Play(Sound_.sound._list._sound_Sfx_GetNewBooster);
		yield return new WaitForSeconds(1f);
		Destroy(mark);
		OpenLip();
	}

	[Space(30)]
	public GameObject _Mission_Board;
	public GameObject _Mission_CountGroup;
	public UILabel _Mission_uiLabelCount;	
	public GameObject _Mission_Pass_prefabs;
	public UIGrid _Mission_gridMissionPass;
	public Transform _Mission_postGenPass;
	
	/*
	=========== Mission_Complete ====
				 ||		
				 ||					
				 ||					
				 ||					
	=====================================
	*/
	public void Open_MissionComplete(int Count){
		StartCoroutine(CheckMission(Count));
	}

	/// <summary>
	/// Closes the lid quickly, shows the mission board, then spawns one pass per finished mission;
	/// with zero passes nothing else reopens the list, so it is opened here.
	/// </summary>
	IEnumerator CheckMission(int count_pass){
		CloseBtm();
		_Mission_CountGroup.SetActive(false);
		// Reset so the token count shown starts from zero for this reward.
		showtokenget = 0;
		
		UpLip(0.01f);
		yield return new WaitForSeconds(0.8f);
		_Mission_Board.SetActive(true);
		
		DownLip(0.3f);
		yield return new WaitForSeconds(0.5f);
		genPass(count_pass);
		yield return new WaitForSeconds(0.1f);
		_Mission_CountGroup.SetActive(true);
		iTween.ScaleFrom(_Mission_CountGroup,Vector3.zero,0.5f);
		yield return new WaitForSeconds(1f);
		if(count_pass == 0)
			OpenLip();
	}

	private void genPass(int count){
		misspasslist.Clear();
		maxCount = count;
		bool last = false;
		// Each pass is spawned with a delay of 0.1 seconds times its index; only the last one
		// triggers the collecting step.
		for(int i=0;i<count;i++){
			if(i>=count-1){
				last = true;
			}
			StartCoroutine(gen(i,last));
		}
	}

	private int maxCount;
	private int showtokenget;
	private List<GameObject> misspasslist = new List<GameObject>();


	

	/// <summary>
	/// Each pass but the last gives one token; the last gives whatever remains, so the total always
	/// equals maxCount; for 5 passes: 1,1,1,1 then 1.
	/// </summary>
	private void HaveToken(bool last){
		if(!last){
			showtokenget++;
			_manager.mg.ui.changeToken(1);
		}

		if(last) {
			int c = maxCount-showtokenget;
			showtokenget +=c;
			_manager.mg.ui.changeToken(c);
		}
		_Mission_uiLabelCount.text = "x" + showtokenget.ToString();
		Sound_.sound.Play(Sound_.sound._list._sound_Sfx_getitem);
	}

	IEnumerator gen(int index, bool last){
		yield return new WaitForSeconds(0.1f*index);	
		GameObject pass = Instantiate( _Mission_Pass_prefabs) as GameObject;
		pass.transform.parent = _Mission_gridMissionPass.transform;
		pass.transform.position = _Mission_postGenPass.position;
		pass.transform.localScale = Vector3.one;
		// Higher depth for later passes draws each new one above the earlier ones.
		pass.GetComponent<UITexture>().depth = 2000+index;
		_Mission_gridMissionPass.repositionNow = true;
		misspasslist.Add(pass);
		yield return new WaitForSeconds(0.2f);
		HaveToken(last);
		yield return new WaitForSeconds(0.5f);
		if(last){
			LastStart();
		}

	}

	private void LastStart(){
		Debug.Log ("LastStart");
		for(int i=0;i<misspasslist.Count;i++){
			bool last2 = false;
			if( i==misspasslist.Count-1) {
				last2 = true;
			}
			StartCoroutine(MoveLast(misspasslist[i],i,last2));
		}
	}


	IEnumerator MoveLast(GameObject obj, int index, bool last){
		
		// Moving passes one after another, 0.1 seconds apart, spaces out the experience gain and
		// sounds.
		yield return new WaitForSeconds(0.1f*index);
		obj.transform.parent = _BoardFrame;
		_Mission_gridMissionPass.repositionNow = true;
		// Disable and enable over two frames after reparenting so NGUI redraws the pass under its
		// new parent before it moves.
		obj.SetActive(false);
		yield return new WaitForEndOfFrame();
		obj.SetActive(true);
		yield return new WaitForEndOfFrame();
		Sound_.sound.Play(Sound_.sound._list._sound_Sfx_Degger_shot);

		iTween.MoveTo(obj,_Point.gameObject.transform.position,0.5f);
		yield return new WaitForSeconds(0.4f);	

		Destroy(obj);
		bool isUp=false;
		// addExp returns true on a level up; the bar is then shown full for 0.2 seconds before
		// initz shows the new values.
		if(Booster.addExp( 1))
		{
			isUp=true;
			Sound_.sound.Play(Sound_.sound._list._sound_Sfx_Com_Goodjob);
		}

		if(isUp){
			_Count.text = Booster.maxExptoup_bosster.ToString() + "/" + Booster.maxExptoup_bosster.ToString();
			_Point.text = Booster.UpPoint().ToString();
			_barload.fillAmount = 1;
			yield return new WaitForSeconds(0.2f);
		}
		initz();
		yield return new WaitForSeconds(0.2f);	
		if(last){
			OpenLip(0.4f);
			// The first booster hint appears only once, when points exist and the key was never
			// set.
			if(Booster.UpPoint()>0 && PlayerPrefs.GetInt("booster_lvup_firstTime")==0){
				StartCoroutine(Present_getFirstBooster());
			}
			
		}
	}
		 
	

	public GameObject _Present_getFirstBooster;

	IEnumerator Present_getFirstBooster(){
		yield return new WaitForSeconds(0.7f);
		PlayerPrefs.SetInt("booster_lvup_firstTime",1);
		_Present_getFirstBooster.SetActive(true);
		
	}


}
