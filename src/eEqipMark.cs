/// <summary>
/// 装備マークの種類 (VrEquipItem.m_equipMark の添字)
/// </summary>
public enum eEqipMark
{
	EEM_CURRENT = 0,		// 装備中
	EEM_OTHERCLASS = 1,		// 他の職業で装備中
}
