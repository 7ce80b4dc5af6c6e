/// <summary>
/// Holds one player's values for a match. Id, score, name, title, region, level and rank have
/// private setters, so they cannot change after construction. Alias, clan, country, avatar and
/// badge have public setters and can be updated later.
/// </summary>
internal sealed class PlayerMatchRecord
{
	private uint id;

	private uint score;

	private string name;

	private string title;

	private string region;

	private uint level;

	private uint rank;

	private string alias;

	private string clan;

	private string country;

	private string avatar;

	private string badge;

	/// <summary>
	/// Each argument maps onto the field of the same name through its setter. Nothing is checked,
	/// so null strings and zero numbers are stored as given.
	/// </summary>
	public PlayerMatchRecord(uint id, uint score, string name, string title, string region, uint level, uint rank, string alias, string clan, string country, string avatar, string badge)
	{
		SetId(id);
		SetScore(score);
		SetName(name);
		SetTitle(title);
		SetRegion(region);
		SetLevel(level);
		SetRank(rank);
		SetAlias(alias);
		SetClan(clan);
		SetCountry(country);
		SetAvatar(avatar);
		SetBadge(badge);
	}

	private void SetId(uint value)
	{
		id = value;
	}

	public uint GetId()
	{
		return id;
	}

	private void SetScore(uint value)
	{
		score = value;
	}

	public uint GetScore()
	{
		return score;
	}

	private void SetName(string value)
	{
		name = value;
	}

	public string GetName()
	{
		return name;
	}

	private void SetTitle(string value)
	{
		title = value;
	}

	public string GetTitle()
	{
		return title;
	}

	private void SetRegion(string value)
	{
		region = value;
	}

	public string GetRegion()
	{
		return region;
	}

	private void SetLevel(uint value)
	{
		level = value;
	}

	public uint GetLevel()
	{
		return level;
	}

	private void SetRank(uint value)
	{
		rank = value;
	}

	public uint GetRank()
	{
		return rank;
	}

	/// <summary>
	/// From here on the setters are public, so these five fields may change after the record is
	/// built.
	/// </summary>
	public void SetAlias(string value)
	{
		alias = value;
	}

	public string GetAlias()
	{
		return alias;
	}

	public void SetClan(string value)
	{
		clan = value;
	}

	public string GetClan()
	{
		return clan;
	}

	public void SetCountry(string value)
	{
		country = value;
	}

	public string GetCountry()
	{
		return country;
	}

	public void SetAvatar(string value)
	{
		avatar = value;
	}

	public string GetAvatar()
	{
		return avatar;
	}

	public void SetBadge(string value)
	{
		badge = value;
	}

	public string GetBadge()
	{
		return badge;
	}
}
