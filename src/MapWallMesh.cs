/*
 * Builds collision geometry for the walls around the floor cells of a tile map. Initialize stores
 * the map size, the chip bytes and a layer. Start then runs makeWallFlag, which gives each
 * non-zero chip one bit for each side that faces an empty chip or the map edge. It next runs
 * createWallMesh, which splits the map into square blocks; each block holding a flagged chip gets
 * a child GameObject whose Mesh feeds a MeshFilter and a MeshCollider. Initialize must run before
 * Start, because makeWallFlag reads m_mapChipData.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapWallMesh : MonoBehaviour {

	/// <summary>
	/// One bit per side, OR-ed together per chip in m_wallFlags; a floor chip in the top-left
	/// corner with floor on its right and below gets WALL_LEFT|WALL_TOP = 5.
	/// </summary>
	const int WALL_LEFT = 1;
	const int WALL_RIGHT = 1<<1;
	const int WALL_TOP = 1<<2;
	const int WALL_BOTTOM = 1<<3;

	/// <summary>
	/// Chips per side of each mesh block; CELL_SIZE is world units per chip and also the half
	/// height of every wall quad, which spans Y from -200 to 200.
	/// </summary>
	const int DIVIDE_GRID_NUM = 16;
	const int CELL_SIZE = 200;

	public int m_xMapSize;
	public int m_yMapSize;

	/// <summary>
	/// Row-major: chip (x, y) is at y * m_xMapSize + x, and 0 means no floor.
	/// </summary>
	byte[] m_mapChipData;
	public int m_layer;

	/// <summary>
	/// Same indexing as m_mapChipData; empty chips keep 0, so createWallMesh treats any non-zero
	/// byte as needing wall faces.
	/// </summary>
	byte[] m_wallFlags = null;

	// Use this for initialization
	void Start () {
		makeWallFlag();
		createWallMesh (m_layer);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Initialize(int xMapSize,int yMapSize, byte[] mapChipData, int layer)
	{
		m_xMapSize = xMapSize;
		m_yMapSize = yMapSize;
		m_mapChipData = mapChipData;
		m_layer = layer;
	}

	void makeWallFlag()
	{
		// Sized from the chip data, so both loops assume its Length is at least m_xMapSize *
		// m_yMapSize.
		m_wallFlags = new byte[m_mapChipData.Length];

		for(int y=0;y<m_yMapSize;y++)
		{
			for(int x=0;x<m_xMapSize;x++)
			{
				int currentMapChipIndex = y * m_xMapSize + x;
				int currentMapChip = m_mapChipData[currentMapChipIndex];
				if(currentMapChip == 0){
					// 床が無いので処理しない
					continue;
				}else{
					// Each side is flagged when the neighbour is empty or lies outside the map, so
					// floor on the border is always closed off.
					if(x > 0){
						int leftMapChipIndex = y * m_xMapSize + (x-1);
						int leftMapChip = m_mapChipData[leftMapChipIndex];
						if(leftMapChip == 0){
							m_wallFlags[currentMapChipIndex] |= WALL_LEFT;
						}
					}else{
						// ステージの一番左の床なので左にいつもフラグを立てる
						m_wallFlags[currentMapChipIndex] |= WALL_LEFT;
					}
					if(x < (m_xMapSize - 1)){
						int rightMapChipIndex = y * m_xMapSize + (x + 1);
						int rightMapChip = m_mapChipData[rightMapChipIndex];
						if(rightMapChip == 0){
							m_wallFlags[currentMapChipIndex] |= WALL_RIGHT;
						}
					}else{
						// ステージの一番右の床なので右にいつもフラグを立てる
						m_wallFlags[currentMapChipIndex] |= WALL_RIGHT;
					}
					if(y > 0){
						int topMapChipIndex = (y-1) * m_xMapSize + x;
						int topMapChip = m_mapChipData[topMapChipIndex];
						if(topMapChip == 0){
							m_wallFlags[currentMapChipIndex] |= WALL_TOP;
						}
					}else{
						// ステージの上の床なので上にいつもフラグを立てる
						m_wallFlags[currentMapChipIndex] |= WALL_TOP;
					}
					if(y < (m_yMapSize-1)){
						int bottomMapChipIndex = (y+1) * m_xMapSize + x;
						int bottomMapChip = m_mapChipData[bottomMapChipIndex];
						if(bottomMapChip == 0){
							m_wallFlags[currentMapChipIndex] |= WALL_BOTTOM;
						}
					}else{
						// ステージの下の床なので下にいつもフラグを立てる
						m_wallFlags[currentMapChipIndex] |= WALL_BOTTOM;
					}

				}
			}
		}

	}

	void createWallMesh(int layer)
	{
		// Ceiling division: a map 40 chips wide gives (40 + 15) / 16 = 3 blocks, the last one
		// covering x 32 to 39.
		int divideGridSizeX = (m_xMapSize + DIVIDE_GRID_NUM - 1) / DIVIDE_GRID_NUM;
		int divideGridSizeY = (m_yMapSize + DIVIDE_GRID_NUM - 1) / DIVIDE_GRID_NUM;

		int[] countArray = new int[divideGridSizeX * divideGridSizeY];

		for(int y=0;y<m_yMapSize;y++)
		{
			for(int x=0;x<m_xMapSize;x++)
			{
				// The counts only decide which blocks get a GameObject; a block with no wall flags
				// creates none.
				if(m_wallFlags[y * m_xMapSize + x] > 0)
				{

					int indexY = y / DIVIDE_GRID_NUM;
					int indexX = x / DIVIDE_GRID_NUM;
					int index = indexY * divideGridSizeX + indexX;
					++countArray[index];

				}
			}
		}

		for(int y=0;y<divideGridSizeY;y++)
		{
			for(int x=0;x<divideGridSizeX;x++)
			{
				int meshIndex = y * divideGridSizeX + x;
				if(countArray[meshIndex] > 0)
				{
					createWallMeshSub(meshIndex,x,y,DIVIDE_GRID_NUM,CELL_SIZE,layer);
				}
			}
		}
	}

	/// <summary>
	/// Each call appends exactly one triangle index, but a point already in vertMap reuses its
	/// vertex, so corners shared by neighbouring quads are stored once.
	/// </summary>
	void addVert(List<Vector3> vertList,List<int> vertIdxList,Dictionary<Vector3,int> vertMap,Vector3 p)
	{
		int vertexNumber = 0;
		
		if(vertMap.ContainsKey(p))
		{
			vertexNumber = vertMap[p];
		}else{
			vertexNumber = vertList.Count;
			vertList.Add(p);
			vertMap[p] = vertexNumber;
		}
		vertIdxList.Add(vertexNumber);
	}

	void createWallMeshSub(int meshIndex,int mx,int my,int divideGridNum,int cellSize,int layer)
	{
		GameObject mapWallCollision = new GameObject();

		mapWallCollision.transform.parent = transform;

		mapWallCollision.name = "wall_collision_" + meshIndex;

		mapWallCollision.layer = layer;

		Mesh mapMesh = new Mesh ();

		MeshFilter mf = (MeshFilter)mapWallCollision.AddComponent (typeof(MeshFilter));

		MeshCollider col = (MeshCollider)mapWallCollision.AddComponent (typeof(MeshCollider));

		Dictionary<Vector3,int> vertMap = new Dictionary<Vector3,int>();
		List<Vector3> vertList = new List<Vector3> ();
		List<int> vertIdxList = new List<int> ();

		// Mathf.Min clamps the last block in each direction to the map edge when the map size is
		// not a multiple of divideGridNum.
		for(int y=my * divideGridNum;y < Mathf.Min(my * divideGridNum + divideGridNum, m_yMapSize);y++)
		{
			for(int x=mx * divideGridNum;x < Mathf.Min(mx * divideGridNum + divideGridNum, m_xMapSize);x++)
			{
				int currentMapChipIndex = y * m_xMapSize + x;
				int currentWallFlag = m_wallFlags[currentMapChipIndex];
				if(currentWallFlag == 0)
				{
					// Skips empty chips and floor chips with no open side.
					continue; // NULLはスキップ
				}
				if((currentWallFlag & WALL_LEFT) != 0){ // 左壁
					
					// Map x is negated into world -X and map y becomes world +Z; each quad is the
					// triangles (p0, p1, p2) and (p0, p2, p3), so vertex order sets which way the
					// face winds.
					float left = x * cellSize;
					float top = y * cellSize;
					float bottom = (y+1) * cellSize;

					// 左の壁
					Vector3 p0 = new Vector3(-left, -cellSize, top    );
					Vector3 p1 = new Vector3(-left, -cellSize, bottom );
					Vector3 p2 = new Vector3(-left, cellSize, bottom  );
					Vector3 p3 = new Vector3(-left, cellSize, top     );
					
					addVert(vertList,vertIdxList,vertMap,p0);
					addVert(vertList,vertIdxList,vertMap,p1);
					addVert(vertList,vertIdxList,vertMap,p2);
					
					addVert(vertList,vertIdxList,vertMap,p0);
					addVert(vertList,vertIdxList,vertMap,p2);
					addVert(vertList,vertIdxList,vertMap,p3);
					
				}

				if((currentWallFlag & WALL_RIGHT) != 0){
					
					// This plane sits at the chip's x + 1 edge, and bottom and top are taken in
					// the reverse order of the left wall, so the face winds the opposite way.
					float right = (x+1) * cellSize;
					float bottom = (y+1) * cellSize;
					float top = y * cellSize;

					// 右の壁
					Vector3 p0 = new Vector3(-right, -cellSize, bottom );
					Vector3 p1 = new Vector3(-right, -cellSize, top    );
					Vector3 p2 = new Vector3(-right, cellSize, top     );
					Vector3 p3 = new Vector3(-right, cellSize, bottom  );

					addVert(vertList,vertIdxList,vertMap,p0);
					addVert(vertList,vertIdxList,vertMap,p1);
					addVert(vertList,vertIdxList,vertMap,p2);

					addVert(vertList,vertIdxList,vertMap,p0);
					addVert(vertList,vertIdxList,vertMap,p2);
					addVert(vertList,vertIdxList,vertMap,p3);
				}

				if((currentWallFlag & WALL_TOP) != 0){
					
					float left = x * cellSize;
					float right = (x+1) * cellSize;
					// The top wall lies on the plane z = top and runs from right to left, while
					// the bottom wall below runs left to right at z = bottom.
					float top = y * cellSize;


					
					// 上の壁
					Vector3 p0 = new Vector3(-right, -cellSize, top );
					Vector3 p1 = new Vector3(-left , -cellSize, top );
					Vector3 p2 = new Vector3(-left , cellSize, top  );
					Vector3 p3 = new Vector3(-right, cellSize, top  );
					
					addVert(vertList,vertIdxList,vertMap,p0);
					addVert(vertList,vertIdxList,vertMap,p1);
					addVert(vertList,vertIdxList,vertMap,p2);
					
					addVert(vertList,vertIdxList,vertMap,p0);
					addVert(vertList,vertIdxList,vertMap,p2);
					addVert(vertList,vertIdxList,vertMap,p3);
					
				}


				if((currentWallFlag & WALL_BOTTOM) != 0){
					
					float left = x * cellSize;
					float right = (x+1) * cellSize;
					float bottom = (y+1) * cellSize;

					// 下の壁
					Vector3 p0 = new Vector3(-left , -cellSize, bottom );
					Vector3 p1 = new Vector3(-right, -cellSize, bottom );
					Vector3 p2 = new Vector3(-right, cellSize, bottom  );
					Vector3 p3 = new Vector3(-left , cellSize, bottom  );
					
					addVert(vertList,vertIdxList,vertMap,p0);
					addVert(vertList,vertIdxList,vertMap,p1);
					addVert(vertList,vertIdxList,vertMap,p2);
					
					addVert(vertList,vertIdxList,vertMap,p0);
					addVert(vertList,vertIdxList,vertMap,p2);
					addVert(vertList,vertIdxList,vertMap,p3);
					
				}

			}
		}

		Vector3[] v = vertList.ToArray ();
		int[] i = vertIdxList.ToArray ();
		
		mapMesh.vertices = v;
		// Triangles are assigned after vertices so every index refers to an existing vertex;
		// normals and bounds are then rebuilt from them.
		mapMesh.triangles = i;
		mapMesh.RecalculateNormals ();
		mapMesh.RecalculateBounds ();
		// One Mesh is shared by the filter and the collider; no MeshRenderer is added here.
		mf.sharedMesh = mapMesh;
		
		col.sharedMesh = mapMesh;

	}
}
