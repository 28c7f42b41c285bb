namespace CharacterAttribute
{
	// 装備箇所 (ItemDataSet.convEquipPointBit に渡す番号)
	public enum EquipPointReq
	{
		Rear = 8,	// 末尾のスロット (CItemWindow の売却警告と同じ convEquipPointBit(8))
	}
}
