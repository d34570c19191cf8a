using UnityEngine;

/// <summary>
/// The player's account: the cash, saved under CONST.KEY_PLAYER_MONEY and capped at CONST.MAX_CASH_LIMIT.
/// </summary>
public class PlayerProfile
{
	private int m_money;

	public int Money
	{
		get { return m_money; }
		set
		{
			m_money = Mathf.Clamp(value, 0, CONST.MAX_CASH_LIMIT);
			PlayerPrefsExt.SetInt(CONST.KEY_PLAYER_MONEY, m_money);
		}
	}

	public void Reset()
	{
		PlayerPrefs.DeleteAll();
		m_money = 0;
	}

	public void SetFreshAccount()
	{
		Money = 0;
	}

	public void LoadProfile()
	{
		m_money = PlayerPrefsExt.GetInt(CONST.KEY_PLAYER_MONEY, 0);
	}
}
