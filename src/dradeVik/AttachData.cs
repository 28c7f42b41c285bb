/*
 * Plain holder of attachment ids. The constructor leaves every field at 0, so only clear() sets
 * the -1 and -2 markers.
 */
using UnityEngine;
namespace dradeVik
{
public class AttachData
	{
		public int m_attachId;
		public int m_modelId;
		public int m_texId;
		//====2009.12.09====武器種類========
		public int m_weaponType;
		public int m_equipType;
		
		public AttachData()
		{
		}
		
		public void clear()
		{
			m_attachId = -1;
			m_modelId = 0;
			m_texId = 0;
			//====2009.12.09====武器種類========
			m_weaponType = -2;
			m_equipType = -2;
		}
	}
}
