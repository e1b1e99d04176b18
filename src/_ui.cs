using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The round's HUD: lives, coins, points and tokens, the item and power-up bars, the quick item,
/// and the message and token-bonus popups.
/// </summary>
public class _ui : MonoBehaviour {
	public UILabel _labelLive, _labelCoin, _labelPoint, _labelToken;
	public GameObject _itembar;
	public UITexture _itembarIcon;
	public UITexture _uiuseitembar;
	public Animation _ItemGod_anim;
	public UITexture _ItemGod_Icon;
	public UITexture _ItemGod_Barload;
	public Texture _imageItemExChange;
	public UITexture _quickIcon;
	public Transform TokenBar;
	public GameObject prefabs_Message;
	public GameObject prefabs_bonuspage;
	public List<TowerFunction.ShopData> QuickitemList = new List<TowerFunction.ShopData>();

	public void ShowStatus()
	{
		_labelLive.text = _manager.Live.ToString();
		_labelCoin.text = _manager.Coin.ToString("#,##0");
		_labelPoint.text = GameState_.Point.ToString("#,##0");
		_labelToken.text = _data_editor.token.ToString("#,##0");
	}

	/// <summary>
	/// At 0 lives the round ends, on the next frame, once the contact that took the last life
	/// is done.
	/// </summary>
	public void changeLive(int n)
	{
		_manager.Live += n;
		if(_manager.Live <= 0)
		{
			_manager.Live = 0;
			if(_manager.playing)StartCoroutine(GameOver());
		}
		ShowStatus();
	}

	IEnumerator GameOver()
	{
		yield return null;
		if(_manager.playing && _manager.Live == 0)_manager.mg.GameOver();
	}

	/// <summary>
	/// x2coin doubles coins won; coins won in a round are kept in CoinUse.
	/// </summary>
	public void changeCoin(int n)
	{
		if(n > 0)
		{
			if(_manager._MyitemGod == ItemGod.x2coin)n *= 2;
			_manager.CoinUse += n;
		}
		_manager.Coin += n;
		ShowStatus();
	}

	public void changePoint(int n)
	{
		if(_manager._MyitemGod == ItemGod.x2point)n *= 2;
		GameState_.Point += n;
		ShowStatus();
	}

	/// <summary>
	/// Tokens are saved at once; those won in a round are kept in TokenGet.
	/// </summary>
	public void changeToken(int n)
	{
		_data_editor.token += n;
		PlayerPrefs.SetInt("token", _data_editor.token);
		if(n > 0 && _manager.playing)_manager.TokenGet += n;
		ShowStatus();
	}

	public void Message(string head, string data, float time, Texture image)
	{
		GameObject m = Instantiate(prefabs_Message) as GameObject;
		m.transform.parent = transform;
		m.GetComponent<Message_>().init(head, data, time, image, null);
	}

	public void StartBonusToken(int count, float time, EventDelegate onFinish = null)
	{
		GameObject b = Instantiate(prefabs_bonuspage) as GameObject;
		b.transform.parent = transform;
		b.GetComponent<_bonuspage>().StartInit(count, time, onFinish);
	}

	public void itemSHowOpen(weapontype wt)
	{
		_itembar.SetActive(true);
		_itembarIcon.mainTexture = _manager.loadimage(wt.ToString());
		_uiuseitembar.fillAmount = 1;
	}

	public void itemSHowClose()
	{
		_itembar.SetActive(false);
	}

	/// <summary>
	/// The quick slot keeps the last item bought with coins.
	/// </summary>
	public void AddQuickitem(TowerFunction.ShopData shop)
	{
		QuickitemList.Clear();
		QuickitemList.Add(shop);
		_quickIcon.mainTexture = _manager.loadimage(shop._weapontype.ToString());
	}

	public void OnQuickitem()
	{
		if(QuickitemList.Count != 0)_manager.mg.tower.BuyItemQuick(QuickitemList[0]);
	}

	public void _CoinMiss()
	{
		Sound_.sound.Play(Sound_.sound._list._sound_Sfx_Notclick);
		Message("Oops!", "Not enough coins.", 1.5f, _manager.loadimage("Coin"));
	}

	public void OpenBoosterPage_Menu()
	{
		BoosterPage bp = OpenPage_.op.OpenPage(PageType.BoosterPage).GetComponent<BoosterPage>();
		bp.Open_BoosterList();
		bp.setEvent_onClose(new EventDelegate(BackHome));
	}

	void BackHome()
	{
		OpenPage_.op.OpenPage(PageType.StartPage);
	}
}
