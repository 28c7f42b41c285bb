/*
 * Declares the 3D engine contract: initialize against a drawLib Graphics, clean up, get the view
 * volume, and set the view matrix and a perspective from three integers.
 */
namespace eko3DEngine
{
	using Matrix = belmelin.Matrix;
	using ViewVolume = belmelin.ViewVolume;
	using Graphics = drawLib.Graphics;

	/// <summary>
	/// eko3Dエンジンインターフェース
	/// </summary>
	public interface IEKO3DEngine
	{
		bool initialize(drawLib.Graphics g);

		bool cleanup();

		ViewVolume getViewVolume();

		void setView(Matrix m);

		void setPerspective(int i, int j, int k);
	}
}
