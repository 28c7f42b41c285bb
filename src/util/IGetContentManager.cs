using wrap;

namespace util
{
	public interface IGetContentManager
	{
		/// <summary>contentのデータを取得する
		///   データを取得した際に
		///   observer.getContentを呼び出す。
		/// </summary>
		/// <param name="uri">URI指定文字列(ない場合はnull)</param>
		/// <param name="type">タイプ指定</param>
		/// <param name="id">ID指定</param>
		/// <returns>管理キー（キャンセル用）</returns>
		int getContent( String uri, int type, int id, int param, IGetContentManagerObserver obs );

		/// <summary>指定されたキーの取得を解除する
		/// </summary>
		void cancelContent( int key );
	}
}
