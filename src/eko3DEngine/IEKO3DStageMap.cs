/*
 * Declares a stage map's life cycle. It initializes from downloaded map, minimap and wall
 * resources while reporting progress, advances by elapsed milliseconds, draws the background and
 * the map, and is released with destroy or cleanup. It also exposes the minimap image, an A* map,
 * the fog color, the create-error count and a wall-hit display toggle.
 */
namespace eko3DEngine
{
	using Graphics = drawLib.Graphics;
	using ImageHolder = drawLib.ImageHolder;

	using IDownloadResource = miveVan.IDownloadResource;
	using IProgressObserver = observer.IProgressObserver;
	using AStarMapInterface = util.AStarMapInterface;
		
	/// <summary>
	/// マップインターフェース
	/// </summary>
	public interface IEKO3DStageMap
	{
		int initialize(Graphics g, IDownloadResource data, IDownloadResource minimap, IDownloadResource mapWall, bool createSky, IProgressObserver obs);
		void destroy();
		bool cleanup();
		bool proceed(int msecTime);
		bool drawBG();
		bool isDrawBG();
		bool draw();
		ImageHolder getMinimapRes();
		int getCreateErrorCount();
		int getFogColor();
		AStarMapInterface getAstarMap();
		void setCameraFarClip();
		bool isDispMapWallHit();
		void setDispMapWallHit(bool disp);
	}
}
