/*
 * Builds a flat ribbon mesh through an ordered list of points, each with its own position, colour
 * and width, and turns it every frame to face the main camera. SetVertexCount sizes the shared
 * point list, gives the mesh two vertices per point, lays out the UVs and builds the triangle
 * indices once. The per-point setters only edit that list, and Update rebuilds positions, normals
 * and colours from it in the component's local space. The result goes into the mesh that Awake
 * attached to the MeshFilter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace misaRex
{
	/// <summary>
	/// One point of the strip, which starts at the origin in white with width 1.
	/// </summary>
	public class CustomLineVertex
	{
		// フィールド
		public Vector3 position = Vector3.zero;
		public Color color = Color.white;
		public float width = 1.0f;			
	}
	
	[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
	public class CustomLineRenderer : MonoBehaviour
	{
		// フィールド
		private Mesh m_mesh;
		/// <summary>
		/// Six indices for each pair of neighbouring points; only SetVertexCount rebuilds this.
		/// </summary>
		private int[] m_indices;
		/// <summary>
		/// U runs from 0 at the first point to 1 at the last; V is 0 on one edge and 1 on the
		/// other.
		/// </summary>
		private Vector2[] m_uvs;
		
		private List<CustomLineVertex> m_points;
		
		// メソッド
		//***** Unityのイベントメソッド *****
		private void Awake()
		{
			m_mesh = new Mesh();
			
			// リストを生成
			m_points = new List<CustomLineVertex>();
			
			// メッシュをセット
			MeshFilter filter = GetComponent<MeshFilter>();
			filter.sharedMesh = m_mesh;
		}
		
		private void Start()
		{
			// メッシュの構築
			UpdateMesh(Camera.main);
		}
		
		private void Update()
		{
			// アップデートのタイミングでメッシュの構築
			UpdateMesh(Camera.main);
		}
		
		
		//***** その他のメソッド *****
		private void UpdateMesh(Camera aCamera)
		{
			// カメラの座標
			Vector3 pos = transform.InverseTransformPoint(aCamera.transform.position);
			
			// 各データの配列を用意
			Vector3[] vertices = m_mesh.vertices;
			Vector3[] normals = m_mesh.normals;
			Color[] colors = m_mesh.colors;
			
			// Starting from zero makes the first point use its own offset unchanged.
			Vector3 prevOffset = Vector3.zero;
			Vector3 prevPosition = Vector3.zero;
			
			// nullチェック
			if ( m_points == null )	return;
			
			// 各頂点を構築する
			for ( int i = 0, len = m_points.Count - 1; i < len; ++i )
			{
				// カメラ座標までの方向
				Vector3 d = pos - m_points[i].position;
				// This is the ribbon's normal and also sets the sideways direction, so the strip
				// stays flat towards the viewer.
				Vector3 toCamera = d.normalized;
				
				// 自分の座標から次の座標までのベクトル
				Vector3 toNext = m_points[i+1].position - m_points[i].position;
				
				// 進行方向とカメラ方向に垂直なオフセット
				Vector3 offset = Vector3.Cross(toNext, toCamera).normalized;
				
				// オフセットを平均化して、前回の値とくっつける
				Vector3 o = (prevOffset + offset).normalized;
				// Averaging bisects the corner. For example, an offset of (1,0,0) before and
				// (0,1,0) now gives (0.707,0.707,0), scaled by half the width so the two edges sit
				// width apart.
				Vector3 off = o * m_points[i].width / 2.0f;

				// Point i owns vertices 2i and 2i+1, which matches the UV and index layout from
				// SetVertexCount.
				vertices[i*2]   = m_points[i].position - off;
				vertices[i*2+1] = m_points[i].position + off;
				
				normals[i*2]   = normals[i*2+1] = toCamera;
				colors[i*2]    = colors[i*2+1]  = m_points[i].color;
				
				// 最後の頂点
				if ( i == m_points.Count - 2 )
				{
					// The last point has no next segment, so it reuses this segment's offset
					// without averaging. The loop runs Count-1 times, so fewer than two points
					// write nothing.
					vertices[i*2+2] = m_points[i+1].position - offset * m_points[i+1].width / 2.0f;
					vertices[i*2+3] = m_points[i+1].position + offset * m_points[i+1].width / 2.0f;
					normals[i*2+2]  = normals[i*2+3] = toCamera;
					colors[i*2+2]   = colors[i*2+3]  = m_points[i+1].color;
				}
				
				prevPosition = toNext;
				prevOffset   = offset;
			}
			
			// 頂点を反映
			m_mesh.vertices = vertices;
			m_mesh.normals = normals;
			m_mesh.colors = colors;
			m_mesh.uv = m_uvs;
			
			// ポリゴンを反映
			m_mesh.SetTriangles(m_indices, 0);
			
			// 境界箱を再計算
			m_mesh.RecalculateBounds();			
		}
		
		// 座標のサイズを変更
		public void SetVertexCount(int aCount)
		{
			// The cap of 32767 keeps Count*2 vertices inside the 16-bit index range.
			aCount = Mathf.Clamp( aCount, 0, (1 << 15) - 1 );
			
			// 今の座標の数よりも、指定された数が少ない場合、要素を削る
			if ( m_points.Count > aCount )
			{
				m_points.RemoveRange(aCount, m_points.Count - aCount);
			}
			else
			{
				// 今の座標の数のほうが少ない場合は、指定された数まで追加する
				while ( m_points.Count < aCount )
				{
					m_points.Add( new CustomLineVertex() );
				}
			}
			
			// Meshに頂点情報をセットする
			m_mesh.Clear();
			m_mesh.vertices  = new Vector3[m_points.Count * 2]; // Lineは２つの頂点で構成される
			// These arrays are zero-filled here; UpdateMesh reads them back and overwrites them.
			m_mesh.normals   = new Vector3[m_points.Count * 2];
			m_mesh.colors    = new Color[m_points.Count * 2];
			m_uvs            = new Vector2[m_points.Count * 2];
			
			for ( int i = 0, len = m_points.Count; i < len; ++i )
			{
				// Example: with 5 points, point 2 gets U = 2/4 = 0.5.
				m_uvs[i*2] = m_uvs[i*2+1] = new Vector2( (float)i / (float)(m_points.Count-1), 0.0f );
				m_uvs[i*2+1].y = 1.0f;
			}
			
			// Example: 4 points give 8 vertices and (8-2)*3 = 18 indices, which is six triangles
			// for three quads.
			m_indices  = new int[ (m_points.Count * 2 - 2) * 3 ];	// 行の数は座標の数 x 2 - 2。メッシュは３つの頂点から作られるので * 3
			
			// 各行を構成するインデックスを登録
			int offset = 0;
			// Each step writes one quad. For 4 points, len is 5, so i is 0, 2 and 4, and the
			// triangles are (0,1,2), (1,3,2) and so on with the offset raised by 2.
			for ( int i = 0, len = m_points.Count * 2 - 3; i < len; i += 2 )
			{
				m_indices[i*3  ] = offset;
				m_indices[i*3+1] = offset + 1;
				m_indices[i*3+2] = offset + 2;
				m_indices[i*3+3] = offset + 1;
				m_indices[i*3+4] = offset + 3;
				m_indices[i*3+5] = offset + 2;

				offset += 2;
			}			
		}
		
		// 頂点の座標を設定
		public void SetPosition(int aIndex, Vector3 aPosition)
		{
			// 範囲を超えていたら終了
			if ( aIndex < 0 || aIndex >= m_points.Count )	return;

			// The change shows at the next Update, when the mesh is rebuilt.
			m_points[aIndex].position = aPosition;
		}
		
		// 幅を設定
		public void SetWidth(int aIndex, float aWidth)
		{
			// 範囲を超えていたら終了
			if ( aIndex < 0 || aIndex >= m_points.Count )	return;
			
			m_points[aIndex].width = aWidth;
		}
		
		// 幅を設定
		public void SetWidth(float aStartWidth, float aEndWidth)
		{
			// 各頂点に幅を設定していく
			for ( int i = 0, len = m_points.Count; i < len; ++i )
			{
				// Widths are spaced evenly by index: with 3 points they are start, the midpoint
				// value and end.
				m_points[i].width = Mathf.Lerp( aStartWidth, aEndWidth, (float)i / (float)(len - 1) );
			}
		}
		
		// 色を設定
		public void SetColor(int aIndex, Color aColor)
		{
			// 範囲を超えていたら終了
			if ( aIndex < 0 || aIndex >= m_points.Count )	return;
			
			m_points[aIndex].color = aColor;
		}
		
		// 色を設定
		public void SetColor(Color aStart, Color aEnd)
		{
			// 各頂点に色を設定していく
			for ( int i = 0, len = m_points.Count; i < len; ++i )
			{
				// Colours are blended by index, the same way as the widths.
				m_points[i].color = Color.Lerp( aStart, aEnd, (float)i / (float)(len - 1) );
			}
		}
	}
}
