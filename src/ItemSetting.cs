using System.Collections.Generic;

/// <summary>
/// Item data indexed by item number: the NGUI sprite shown in the item box and the text shown
/// when the item is examined.
/// </summary>
[System.Serializable]
public class ItemSetting
{
	public List<ItemData> data = new List<ItemData>();
}

[System.Serializable]
public class ItemData
{
	public string sprite_name = string.Empty;
	public string text = string.Empty;
}
