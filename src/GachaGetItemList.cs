/*
 * Holds only an owner GameObject reference for other components and has no behaviour.
 */
using UnityEngine;

//----------------------------------------------
//
//	GachaGetItemList
//
//----------------------------------------------
public class GachaGetItemList : MonoBehaviour
{
	public GameObject	m_owner;
}
