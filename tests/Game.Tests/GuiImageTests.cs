using Xunit;
using NO = GuiImageIndex.IMAGE_NO;

namespace Game.Tests
{
	/// <summary>A picture's rectangle on its sheet, and the sheet.</summary>
	public class GuiImageTests
	{
		[Theory]
		[InlineData((int)NO.MAIN_MAP_FRAME, 346, 0, 126, 128, 4)]		// the dense table's first row
		[InlineData((int)NO.MAIN_CHAT_TAB_P, 722, 126, 82, 30, 4)]
		[InlineData((int)NO.APPFOOTER_ERROR_INV, 0, 164, 80, 80, 5)]		// the inactive footer tabs' row
		[InlineData(20015, 73, 73, 70, 70, 2)]								// menu icons: 14 columns of 72
		[InlineData(210020, 1205, 321, 58, 58, 2)]							// skill icons: 17 columns of 60, from x 1024
		[InlineData((int)NO.ICON_OTHER_BASE1_COVER, 87, 84 + 729, 72, 38, 2)]	// other icons: the icon table
		[InlineData(280015, 73, 971, 70, 70, 2)]							// item icons from y 898
		[InlineData(280224, 1, 899, 70, 70, 2)]							// past the sheet's foot: back to the first row
		[InlineData(395000, 0, 0, 0, 0, -1)]								// no picture
		[InlineData((int)NO.NOSUBSTANCE_START, 0, 0, 0, 0, 0)]
		public void APictureHasItsRectangleAndSheet(int no, int x, int y, int w, int h, int file)
		{
			Assert.Equal(new[] { x, y, w, h }, new[] { GuiImage.getX((NO)no), GuiImage.getY((NO)no), GuiImage.getW((NO)no), GuiImage.getH((NO)no) });
			Assert.Equal(new[] { x, y, w, h }, GuiImage.getXYWH((NO)no));
			Assert.Equal(file, GuiImage.getImageFileNo((NO)no));
		}

		[Fact]
		public void TheTablesHaveARowForEveryPicture()
		{
			Assert.Equal((int)NO.IMAGE_MAX, GuiImageIndex.IMAGE_INFO_TABLE.Length);
			Assert.Equal(NO.ICON_OTHER_MAX - NO.ICON_OTHER_START, GuiImageIconIndex.IMAGE_INFO_TABLE2.Length);
			Assert.All(GuiImageIndex.IMAGE_INFO_TABLE, row => Assert.Equal(4, row.Length));
			Assert.All(GuiImageIconIndex.IMAGE_INFO_TABLE2, row => Assert.Equal(4, row.Length));
		}

		[Fact]
		public void AMenuFindsItsIcon()
		{
			NO icon = GuiImage.getMenuIconID(0x00030500);
			Assert.Equal(20004, (int)icon);
			Assert.Equal(289, GuiImage.getX(icon));
			Assert.Equal(NO.NOSUBSTANCE_START, GuiImage.getMenuIconID(0x7fff));
		}
	}
}
