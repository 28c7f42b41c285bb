/*
 * Pairs an engine model with its Unity GameObject, making sure the object carries a
 * ModelBehaviour, and rescales and restarts the object's particle systems.
 */
using UnityEngine;

namespace zalbeRo
{
	/// <summary>
	/// エンジン側のモデルと Unity の GameObject のリンク
	/// </summary>
	public class LinkModel
	{
		private static Color s_defaultAmbientColor = Color.white;	// モデルの既定の環境光

		public GameObject		gameObject;			// モデルの GameObject
		public ModelBehaviour	model;				// モデルの状態 (モーション)
		public bool				shadowIgnoreDistance = false;	// 距離によらず影を出す
		public bool				noUpdatePose = false;			// ポーズを更新しない

		private float			m_particleScale = 1.0f;

		public LinkModel(GameObject obj)
		{
			gameObject = obj;
			// An existing component is reused, so a second LinkModel on the same object shares its
			// motion state; one is added only when none is found.
			model = obj.GetComponent<ModelBehaviour>();
			if (model == null)
			{
				model = obj.AddComponent<ModelBehaviour>();
			}
		}

		public static void setDefaultAmbientColor(Color color)
		{
			s_defaultAmbientColor = color;
		}

		/// <summary>
		/// モデルに付いたパーティクル(装備のエフェクト)をモデルの拡大率に合わせて出す
		/// </summary>
		public void attachParticle(float scale)
		{
			// The scale is stored before the null check, so it is kept even when there is no
			// GameObject.
			m_particleScale = scale;
			if (gameObject == null)
			{
				return;
			}
			// Passing true also includes inactive children.
			foreach (ParticleSystem ps in gameObject.GetComponentsInChildren<ParticleSystem>(true))
			{
				ps.transform.localScale = Vector3.one * m_particleScale;
				ps.Play();
			}
		}
	}
}
