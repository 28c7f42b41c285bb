/*
 * Wraps a TouchRect touch area with a base image, a pressed image, extra stacked images, optional
 * white text and a number badge, and draws them as layers in rising priority order. Every
 * constructor goes through setup, which gives the touch area its position and size and separately
 * stores the shift and size of the drawn image region. The disp flag gates draw, isPushing,
 * hitCheck and getTouch, so a hidden button neither draws nor reports touches, while touchReset
 * still clears the area.
 */
using System;
using UnityEngine;
using wrap;
using attack;
using ncSpriteDLL;
using UserInfo;
using dataTable;
using miveVan;
using nct.Drawing;

namespace drawLib
{
	/// <summary>
    /// TouchRectランチャー用鬼畜クラス
    /// すっごく欲張りなクラスです。
    /// </summary>
	public class TouchRectImg
	{
		private TouchRect m_imgButton;
		private int m_sizeW;
		private int m_sizeH;
		private int m_shiftX;
		private int m_shiftY;
		private int m_imgSizeW;
		private int m_imgSizeH;
		private GuiImageIndex.IMAGE_NO m_baseImage;
		private GuiImageIndex.IMAGE_NO m_downImage;
		private wrap.String m_text;
		private bool disp = true;
		private float m_colR = 1.0f;
		private float m_colG = 1.0f;
		private float m_colB = 1.0f;

		/// <summary>
		/// These three vectors run in parallel: index i in each describes the same extra image and
		/// its offset, and m_addNum counts the entries and bounds the draw loop.
		/// </summary>
		Vector m_addImg = new Vector();
		Vector m_addX = new Vector();
		Vector m_addY = new Vector();
		int m_addNum;

		/// <summary>
		/// The badge is drawn only when this is above zero, so zero or a negative value hides it.
		/// </summary>
		int m_badgeNo;

		public TouchRectImg(LayoutObject parent, GuiImageIndex.IMAGE_NO image, int posx, int posy)
		{
			// With no size given, the image's own width and height serve as both the touch size
			// and the drawn region, with no shift.
			int w = GuiImage.getW(image);
			int h = GuiImage.getH(image);
			setup(parent, image, posx, posy, w, h, 0, 0, w, h);
		}
		
		public TouchRectImg(LayoutObject parent, GuiImageIndex.IMAGE_NO image, int posx, int posy, int posw, int posh)
		{
			setup(parent, image, posx, posy, posw, posh, 0, 0, posw, posh);
		}
		public TouchRectImg(LayoutObject parent, GuiImageIndex.IMAGE_NO image, int posx, int posy, int posw, int posh, int shiftX, int shiftY, int imgSizeW, int imgSizeH)
		{
			setup(parent, image, posx, posy, posw, posh, shiftX, shiftY, imgSizeW, imgSizeH);
		}
		
		private void setup(LayoutObject parent, GuiImageIndex.IMAGE_NO image, int posx, int posy, int posw, int posh, int shiftX, int shiftY, int imgSizeW, int imgSizeH)
		{
			m_baseImage = image;
			// Both images start the same, so pressing shows no change until touchDownAdd or
			// baseImgChange sets another pressed image.
			m_downImage = image;
			m_imgButton = new TouchRect("TRIB", parent);
			m_sizeW = posw;
			m_sizeH = posh;
			m_imgButton.setPos(posx, posy, m_sizeW, m_sizeH);
			m_shiftX = shiftX;
			m_shiftY = shiftY;
			m_imgSizeW = imgSizeW;
			m_imgSizeH = imgSizeH;
		}
		
		// 基本画像を変える
		public void baseImgChange(GuiImageIndex.IMAGE_NO imageB, GuiImageIndex.IMAGE_NO imageD)
		{
			m_baseImage = imageB;
			m_downImage = imageD;
		}
		
		// 位置変更
		public void setPos(int posx, int posy)
		{
			// Only the position moves; the size stored by setup is reused.
			m_imgButton.setPos(posx, posy, m_sizeW, m_sizeH);
		}
		
		public void delete()
		{
			m_imgButton = Delete.delete_TouchRect(m_imgButton);
			m_addImg = null;
			m_addX = null;
			m_addY  = null;
		}
		
		// 押し時の下地だけ変える
		public void touchDownAdd(GuiImageIndex.IMAGE_NO image)
		{
			m_downImage = image;
		}
		public void imgAdd(GuiImageIndex.IMAGE_NO image, int posx, int posy)
		{
			m_addImg.addElement(image);
			m_addX.addElement(posx);
			m_addY.addElement(posy);
			m_addNum ++;
		}
		public void textSet(wrap.String text)
		{
			m_text = text;
		}
		public void baseColor(float colr, float colg, float colb)
		{
			m_colR = colr;
			m_colG = colg;
			m_colB = colb;
		}
		
		public void draw(int priority)
		{
			int p = priority;
			// 不可視モード時は即retrun
			if(!disp)	{return;}



			// Each layer takes the next priority: with priority 10 and two extras, the base is 10,
			// the extras 11 and 12, the text 13 and the badge 14.
			SpriteObject obj4 = m_imgButton.drawScaledImageBut(m_downImage, m_baseImage, m_shiftX, m_shiftY, m_imgSizeW, m_imgSizeH, p);	p++;
			// The tint applies to the base and each extra image, not to the text or the badge.
			obj4.setColor(m_colR, m_colG, m_colB);
			int x, y;
			GuiImageIndex.IMAGE_NO img;
			for(int i=0; i<m_addNum; i++)
			{
				x = (int)m_addX.elementAt(i);
				y = (int)m_addY.elementAt(i);
				img = (GuiImageIndex.IMAGE_NO)m_addImg.elementAt(i);
				obj4 = m_imgButton.imageDraw(img, x, y, p);	p++;
				obj4.setColor(m_colR, m_colG, m_colB);
			}
			
			if(m_text != null)
			{
				m_imgButton.msgDraw(m_text, Graphics.getColorOfRGB (255,255,255), m_shiftX + 10, m_shiftY + 17, p);
				p++;
			}

			if (m_badgeNo > 0)
			{
				// The badge sits at the horizontal centre of the image region; with m_shiftY 0,
				// m_sizeH 60 and m_imgSizeH 40, y is 10.
				DrawUtility.drawNumberBadge(m_badgeNo, m_shiftX + m_imgSizeW / 2, m_shiftY + (m_sizeH - m_imgSizeH) / 2, p);
			}
		}
		
		public GuiImageIndex.IMAGE_NO getImg()
		{
			return m_baseImage;
		}
		
		// 押されているかチェック
		public bool isPushing()
		{
			bool g = true;
			return m_imgButton.isPushing() && (disp == g);
		}

		public int hitCheck()
		{
			if(disp)
			{
				return m_imgButton.hitCheck();
			}
			return 0;
		}
		
		public bool getTouch()
		{
			bool g = true;
			return (m_imgButton.hitCheck() == 4) && (disp == g);
		}
		
		public void touchReset()
		{
			// Unlike the checks above, this runs whether or not the button is visible.
			m_imgButton.hitReset();
		}
		
		// 不可視設定
		public void dispSet(bool flag)
		{
			disp = flag;
		}
		public bool dispGet()
		{
			return disp;
		}

		public void setBadgeNo(int n)
		{
			m_badgeNo = n;
		}
		
	}
}
