/*
 * Builds a download path from an item ID and sex, asks DownloadImageCache for that path, and wraps
 * each finished texture in an Image kept per path. downloadRequest and getImageData both call
 * m_cache.proceed first, which advances pending loads. delete empties both stores together.
 */
using System.Collections.Generic;
using UnityEngine;
using wrap;

namespace misaRex
{
	/// <summary>
	/// アイテムのサムネイル画像 (GameDataSet.m_thumbnailImage)。画像は DownloadImageCache で取り寄せて持つ。
	/// 画像のパス: "thumbnail/item_<アイテム元ID>_<性別>.png" (性別 0:男 1:女)。性別はアイテムの性別制限が
	/// 片方だけならその性別、そうでなければ見る人の性別 (sexBit)。
	/// </summary>
	public class CThumbnailImage
	{
		private DownloadImageCache			m_cache = new DownloadImageCache();
		private Dictionary<string, Image>	m_images = new Dictionary<string, Image>();	// パス -> 取り寄せた画像

		private static string makePath(int itemSrcId, int sexBit, int sexLimitBit)
		{
			int bit = sexBit;
			// A one-sided limit overrides the viewer. For example, item 1200 with the female limit
			// gives "thumbnail/item_1200_1.png" even for a male viewer.
			if (sexLimitBit == GameDataSet.SEX_BIT_MALE || sexLimitBit == GameDataSet.SEX_BIT_FEMALE)
			{
				bit = sexLimitBit;
			}
			// Any bit other than the female bit, including 0, maps to the male type.
			int sex = (bit == GameDataSet.SEX_BIT_FEMALE) ? GameDataSet.SEX_TYPE_FEMALE : GameDataSet.SEX_TYPE_MALE;
			return "thumbnail/item_" + itemSrcId + "_" + sex + ".png";
		}

		/// <summary>サムネイルの取り寄せを始める (取り寄せ中・取り寄せ済みなら何もしない)</summary>
		public void downloadRequest(int itemSrcId, int sexBit, int sexLimitBit)
		{
			m_cache.proceed();
			m_cache.loadImage(makePath(itemSrcId, sexBit, sexLimitBit), GameDataSet.textureFilterMode_Standard(), false);
		}

		/// <summary>取り寄せを受け付けているか (取り寄せ中、済み、失敗のどれか)</summary>
		public bool isDownloadRequesting(int itemSrcId, int sexBit, int sexLimitBit)
		{
			return m_cache.getLoadState(makePath(itemSrcId, sexBit, sexLimitBit)) != DownloadImageCache.LoadState.NOT_FOUND;
		}

		/// <summary>取り寄せた画像。まだ無ければ null</summary>
		public Image getImageData(int itemSrcId, int sexBit, int sexLimitBit)
		{
			m_cache.proceed();
			string path = makePath(itemSrcId, sexBit, sexLimitBit);
			Image image;
			// A path already wrapped returns the same Image object every time, so each texture is
			// wrapped only once.
			if (m_images.TryGetValue(path, out image))
			{
				return image;
			}
			// This is null until the download finishes. Nothing is stored in that case, so a later
			// call checks again.
			Texture2D texture = m_cache.findTexture(path) as Texture2D;
			if (texture == null)
			{
				return null;
			}
			image = new Image(texture);
			m_images[path] = image;
			return image;
		}

		/// <summary>持っている画像をすべて捨てる (取り寄せ中のものも)</summary>
		public void delete()
		{
			m_cache.clearAllCache();
			// Both stores are cleared together, so m_images keeps no entry for a path the cache no
			// longer holds.
			m_images.Clear();
		}
	}
}
