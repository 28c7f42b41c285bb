/*
 * Null-tolerant teardown helpers: each one calls delete on a non-null object and returns null, so
 * a field is cleared in one assignment, as in m_rect = Delete.delete_TouchRect(m_rect).
 */
namespace drawLib
{
	/// <summary>描画部品の後始末: delete() を呼んで null を返す (参照を消すための書き方)。</summary>
	public static class Delete
	{
		public static CloseButton delete_CloseButton(CloseButton obj) { if (obj != null) obj.delete(); return null; }
		public static ListSlide delete_ListSlide(ListSlide obj) { if (obj != null) obj.delete(); return null; }
		public static TouchRect delete_TouchRect(TouchRect obj) { if (obj != null) obj.delete(); return null; }
		public static ScrollSlider delete_ScrollSlider(ScrollSlider obj) { if (obj != null) obj.delete(); return null; }
		public static SlidePosStock delete_SlidePosStock(SlidePosStock obj) { if (obj != null) obj.delete(); return null; }
	}
}
