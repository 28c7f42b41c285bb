/*
 * Keeps two dictionaries as mirror images so that an animation number and a motion name can each
 * be looked up from the other. Entries are added in pairs and cleared together, and lookups of
 * unknown keys return an empty string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using belmelin;


// アニメーション番号とモーション名を相互に変換するクラス

public class AnimationNumberMapper : MonoBehaviour
{
  // キャラ番号と実際のモーション名に変換するマップ
  private Dictionary<string, string> m_numberToName = new Dictionary<string, string>();

  // 実際のモーション名とキャラ番号に変換する表名
  private Dictionary<string, string> m_nameToNumber = new Dictionary<string, string>();

  // Use this for initialization
  void Start()
  {
  }

  // Update is called once per frame
  void Update()
  {
  }

  public void ClearMap()
  {
    m_numberToName.Clear();
    m_nameToNumber.Clear();
  }

  public void AddAnimationName(string number, string name)
  {
    try {
      // A number already present is ignored. A name already used by another number makes the
      // second Add throw after the first has succeeded, and that exception is only logged.
      if (!m_numberToName.ContainsKey(number)) {
        m_numberToName.Add(number, name);
        m_nameToNumber.Add(name, number);
      }
    }
    catch (Exception e) {
      Utilwl3d.log(4, "AddAnimationName: number=" + number + " name=" + name + " e=" + e.ToString());
    }
  }

  public string GetNameFromNumber(string number)
  {
    // モーションが無い時は、空文字を返す
    if (!m_numberToName.ContainsKey(number)) {
      return String.Empty;
    }
    return m_numberToName[number];
  }

  public string GetNumberFromName(string name)
  {
    // モーションが無い時は、空文字を返す
    if (!m_nameToNumber.ContainsKey(name)) {
      return String.Empty;
    }
    return m_nameToNumber[name];
  }
}
