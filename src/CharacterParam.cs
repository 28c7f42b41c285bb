using UnityEngine;

/// <summary>
/// キャラクターモデルの描画パラメータ (ModelBehaviour.GetParam で取る)。
/// disableAmbient: 環境光を当てない (キャラクター表示画面で使う)。
/// </summary>
public class CharacterParam
{
	public bool disableAmbient = false;
}
