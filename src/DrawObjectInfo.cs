/// <summary>
/// ModelSizeParam がインスペクタで持つ描画オブジェクト情報。
/// The fragment declares the field (ModelSizeParam.m_doi) but reads none of its members.
/// </summary>
[System.Serializable]
public class DrawObjectInfo
{
}
