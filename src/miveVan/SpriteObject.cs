/*
 * Draws a rectangle as an immediate-mode GL quad with a tint color and an optional texture region
 * whose top-left corner is given by (u, v). Changing u, v or the renderer recomputes normalized
 * texture coordinates from the renderer's texture size and the inherited width and height. The
 * alpha is cached in the color until update flag 8 asks for a refresh. A pool hands out sprites,
 * reinitializing reused ones before renaming them.
 */
using UnityEngine;

namespace miveVan{
	/// <summary>
	/// スプライトオブジェクト
	/// </summary>
	public class SpriteObject : RectObject{
		private ushort m_TexU, m_TexV;
		private Color m_Color = new Color(1,1,1,1);
		/// <summary>
		/// Normalized texture coordinates in the order left, bottom, right, top, with V flipped.
		/// </summary>
		private float[] m_Texpos = new float[]{0,0,0,0};
		private bool m_FastDraw;

			
		public SpriteObject(){
		}
		public SpriteObject(string fname){
			m_fromName = fname;
		}
		
			public bool fastDraw{
				get{ return m_FastDraw; }
				set{ m_FastDraw = value; }
			}
		
		public int u{
			get{ return m_TexU; }
			set{
				// The comparison uses the value truncated to ushort, so assigning an unchanged
				// value skips the recalculation.
				if (m_TexU != (ushort)value){
					m_TexU = (ushort)value;
					calculateTexPos();
				}
			}
		}
		public int v{
			get{ return m_TexV; }
			set{
				if (m_TexV != (ushort)value){
					m_TexV = (ushort)value;
					calculateTexPos();
				}
			}
		}
		public void setUV(int u,int v){
			if (m_TexU != (ushort)u || m_TexV != (ushort)v){
				m_TexU = (ushort)u;
				m_TexV = (ushort)v;
				calculateTexPos();
			}
		}
			
	
		protected override void ChangeRenderer(){
			calculateTexPos();
		}
		public void calculateTexPos(){
			var rd = (LayoutRenderer_Sprite)renderer;
			// Without a renderer, the previous coordinates stay until ChangeRenderer runs.
			if (rd != null){
				var w = rd.tex_w;
				var h = rd.tex_h;
				m_Texpos[0] = (float)m_TexU / w;
				// For example, v=0, height 32 and texture height 128 give a bottom of
				// 1-32/128=0.75 and a top of 1; v counts downward from the top while texture V
				// counts upward.
				m_Texpos[1] = 1-(float)(m_TexV+m_Height) / h;
				m_Texpos[2] = (float)(m_TexU+m_Width) / w;
				m_Texpos[3] = 1-(float)m_TexV / h;
			}
		}
		
		//-----------------------------------------------
		//Color
		public float col_r{
			get{
				return m_Color.r;
			}
			set{
				m_Color.r = Mathf.Clamp01(value);
			}
		}
		public float col_g{
			get{
				return m_Color.g;
			}
			set{
				m_Color.g = Mathf.Clamp01(value);
			}
		}
		public float col_b{
			get{
				return m_Color.b;
			}
			set{
				m_Color.b = Mathf.Clamp01(value);
			}
		}
		public void setColor(float r,float g,float b){
				m_Color.r = Mathf.Clamp01(r);
				m_Color.g = Mathf.Clamp01(g);
				m_Color.b = Mathf.Clamp01(b);
		}
		public void setColor(int bgr){
			// The low byte is red, so 0x0000FF gives pure red; the channels need no clamping
			// because each is already within 0..1.
			float r = ((bgr) & 0xff) / 255.0f;
			float g = ((bgr >> 8) & 0xff) / 255.0f;
			float b = ((bgr >> 16) & 0xff) / 255.0f;
			
			m_Color.r = r;
			m_Color.g = g;
			m_Color.b = b;
		}
				public void setColor(Color color){
						m_Color.r = Mathf.Clamp01(color.r);
						m_Color.g = Mathf.Clamp01(color.g);
						m_Color.b = Mathf.Clamp01(color.b);
				}
		public void setColorRGB(int r,int g,int b){
			setColor(r / 255.0f,g / 255.0f,b / 255.0f);
		}
		public void setColorA(int a){
			alpha = a / 255.0f;
		}
		
		//Alpha
		public override float calculateAlpha(){
			// Recomputes the alpha only while flag 8 is set, then clears the flag so later calls
			// return the stored value.
			if ((m_Update & 8u) != 0){
		    	m_Color.a = base.calculateAlpha();
		    	m_Update &= ~8u;
			 }
			return m_Color.a;
		}
		public override float getCalculatedAlpha(){
			return m_Color.a;
		}
		
		//---------------------------------------
	public override bool isTransparent(){
		// Only a fast-drawn sprite with a cached alpha of exactly 1 counts as opaque.
		return !m_FastDraw || getCalculatedAlpha() != 1;
	}
	
	//Draw
	public override bool drawable(){
		return true;
	}
	public override void draw(){
		GL.Color(m_Color);
		
		caluculatePoint();
		
    	// The corners pair with (left,top), (left,bottom), (right,bottom), (right,top) in that
    	// order.
    	if (renderer.isTexture){
			GL.TexCoord2(m_Texpos[0],m_Texpos[3]);
			GL.Vertex(m_Point[0]);
	
			GL.TexCoord2(m_Texpos[0],m_Texpos[1]);
			GL.Vertex(m_Point[1]);
			
			GL.TexCoord2(m_Texpos[2],m_Texpos[1]);
			GL.Vertex(m_Point[2]);
			
			GL.TexCoord2(m_Texpos[2],m_Texpos[3]);
			GL.Vertex(m_Point[3]);
    	}else{
    		GL.Vertex(m_Point[0]);
			GL.Vertex(m_Point[1]);
			GL.Vertex(m_Point[2]);
			GL.Vertex(m_Point[3]);
    	}
	}

	public override void initialize(){
		base.initialize();
		m_TexU = 0;
		m_TexV = 0;
		m_Color = new Color(1,1,1,1);
		// Reuses the existing array and zeroes it rather than allocating a new one.
		if (m_Texpos == null) {
			m_Texpos = new float[]{0,0,0,0};
		}
		for (int i = 0; i < m_Texpos.Length;i ++) {
			m_Texpos[i] = 0;
		}
		m_FastDraw = false;
	}
	}
	
	/// <summary>
	/// Sprite"Object"のプール用
	/// </summary>
	public class PoolSprite : InstancePool<SpriteObject>{
		
		public PoolSprite():base(){
		}
		
		public SpriteObject alloc(string name){
			SpriteObject	obj = get();
			// A null result means the pool had no free instance, so a new one is built and added.
			if (obj == null){
				obj = add(new SpriteObject(name));
			}else{
				obj.initialize();
				obj.fromName = name;
			}
			
			return obj;
		}
	}
}
