/*
 * Describes a downloaded resource through its life: a load state, progress and error data, and a
 * payload held as an asset bundle, a texture or raw bytes. It keeps a hash that can be compared
 * with another hash or read as a string. Owners share one resource through a reference counter
 * that is raised and lowered with an owner string, while elapsed time and a delete id are kept for
 * deleting it later.
 */
using UnityEngine;
using wrap;

namespace miveVan
{
	//ダウンロードリソースの状態
	public enum DownloadState
	{
		None,				//初期
		Loading,			//ロード中
		Complete,			//完了
		Error,				//エラー
		ErrorRetryOver,		//エラー発生
	}

	public interface IDownloadResource
	{
		void Unload( bool unloadAllLoadedObjects, string from );
		AssetBundle assetBundle { get; }
		Texture2D texture { get; }
		DownloadState state { get; }
		float progress { get; }
		String errorMessage { get; }
		String downloadID { get; }
		byte[] getbyte { get; }
		int getbytesize { get; }
		bool isAssetBundle { get; }
		string errorString { get; }
		void dispose( bool unloadAsset, string from );
		bool disposeFlag { get; set; }
		bool loadCompleted { get; set; }
		bool fastReleaseHintFlag { get; set; }

		int refCounter { get; }
		void incRefCounter( string owner );
		void decRefCounter( string owner );
		float delElapsedTime { get; }
		void addDelElapsedTime( float t );
		void proceed();
		String deleteDownloadID{ get; }
		void setDeleteDownloadID( String id );
		byte[] bytehash { get; }
		bool compareHash( byte[] hash );
		String getHashString();
		DownloadResourceInfoManager manager { get; set; }
	}
}
