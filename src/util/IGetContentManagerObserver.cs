using wrap;

namespace util
{
	public interface IGetContentManagerObserver
	{
		/// <summary>contentのデータ取得要求結果通知
		/// </summary>
		/// <param name="key">管理キー</param>
		/// <param name="resultCode">結果 0:正常, 1以上:エラー</param> 
		/// <param name="type">要求時に設定されたタイプ</param>
		/// <param name="id">同　ID</param>
		/// <param name="uri">アクセスに使用したURI文字列</param>
		/// <param name="mimeType">取得したデータのMimeType</param> 
		/// <param name="data">取得したデータ (型は１バイトのデータ配列)</param>
		void getContent( int key, int resultCode, int type, int id, int param, String uri, int mimeType, byte[] data );
	}
}
