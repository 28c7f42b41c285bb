using UnityEngine;
using System;
using System.Collections.Generic;

using belmelin;

/// <summary>
/// アイコンSpriteの名称マップクラス。
/// </summary>
public class IconSpriteNameMap {

	/// <summary>
	/// アイコンのSpriteの名称の辞書型.
	/// 
	/// items.csvのicon列のintをkeyに、アイコンのSpriteの名称をvalueに持つ。
	/// </summary>
	private Dictionary<int, string> m_iconMap = null;

	/// <summary>
	/// アイコンのSprite名称のマップを読み込めなかった際に
	/// 使用するデフォルトのアイコンSpriteの名称。
	/// </summary>
	private string m_defSpriteName = null;

	private string m_textAssetName = null;

	/// <summary>
	/// コンストラクター。
	/// </summary>
	/// <param name="textAssetName">The name of the resource TextAsset.</param>
	public IconSpriteNameMap( string textAssetName, string defSpriteName) {
		m_textAssetName = textAssetName;
		m_defSpriteName = defSpriteName;
	}

	/// <summary>
	/// Get icon sprite name by iconNo.
	/// </summary>
	/// <returns>The icon sprite name.</returns>
	/// <param name="iconNo">Icon no.</param>
	public string getIconSpriteName( int iconNo) {
		if ( ( m_iconMap == null) && !load( m_textAssetName)) {
			return string.Empty;
		}

		if ( !m_iconMap.ContainsKey( iconNo)) {
			return m_defSpriteName;
		}

		return m_iconMap[iconNo];
	}

	/// <summary>
	/// load ItemIconIndex.text
	/// </summary>
	/// <returns>bool</returns>
	private bool load( string textAssetName) {
		m_iconMap = new Dictionary<int, string>();

		//TextAssetの読み込み
		TextAsset textAsset = (TextAsset)Resources.Load( textAssetName);
		if ( textAsset != null) {
			string[] newline = { "\r\n","\n","\r"};
			string[] defColumnList = textAsset.text.Split( newline, StringSplitOptions.RemoveEmptyEntries);
			if ( defColumnList != null) {
				for( int i = 0; i < defColumnList.Length; i++) {
					// skip the first dummy-line
					if ( i == 0) continue;

					string[] defList = defColumnList[i].Split( ',');
					if ( defList != null && defList.Length >= 2) {
						int iconNo = int.Parse( defList[0]);
						string iconFileName = defList[1];
						m_iconMap.Add( iconNo, iconFileName);
					}
				}

				return true;
			}
		}
		else {
			Utilwl3d.log( belmelinLogDefine.LOG_ERROR, 
			              "IconSpriteNameMap.load: not found ItemIconIndex TextAsset. textAssetName='" + textAssetName + "'");
			m_iconMap = null;
		}


		return false;
	}
}
