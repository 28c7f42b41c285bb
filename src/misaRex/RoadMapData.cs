/*
 * Holds road map state in plain public fields: a list of chapters, each owning quest entries with
 * map position, parent quest, boss and prizes, plus top-level fields for the next quest and a
 * pending clear effect. The constructors only copy arguments into fields.
 */
using UnityEngine;
using System.Collections.Generic;


namespace misaRex {
	public class RoadMapData {

		public int m_dataVersion;

		//ロードマップデータ格納配列
		public List<RoadMapChapterData> m_roadMapChapterList;
		public int m_nextQuestId;			// 次のクエスト

		public bool m_clearEffectRequest;	// クリアエフェクト要求
		public int m_clearQuestId;			// クリアクエストID


		/* 1つのクエスト情報を格納したクラス */
		public class RoadMapOne{

			public int m_chapterId;		// 章ID
			public int m_questId;		// クエストID
			public int m_parentQuestId;	// 解放に必要なクエストクリア
			public string m_name;		// クエスト名（表示用）
			public Vector2 m_position;	// マップ上の位置（基準：前のクエストが座標0）	
			public int m_bossId;		// ボスID
			public int m_questStatus;	// （マップ上で使用する）0:完了、1:出現、2:攻略可能、3:失敗

			public int[] m_prizeArray;	// プライズ


			// コンストラクタ
			public RoadMapOne (){
			}

			// コンストラクタ
			public RoadMapOne ( int act, int id, int parent, string name, Vector2 pos, int[] prize, int boss ){

				// This constructor never sets m_questStatus, so it stays 0, which by its field
				// comment means completed.
				m_chapterId = act;
				m_questId = id;
				m_parentQuestId = parent;
				m_name = name;
				m_position = pos;
				// Arrays are references, so later changes to the caller's prize array show here
				// too.
				m_prizeArray = prize;
				m_bossId = boss;
			}
		}


		// 章ごとにまとめる
		public class RoadMapChapterData{
 
			public int m_chapterId;		// 章
			public string m_preName;	// 章の前に表示する文字
			public string m_name;		// 章の名称
			public int m_backgroundId;	// 背景ID
			public int m_rewardAccept;	// 受取り可能フラグ　0:未消化分なし、1：受取り可能

			/// <summary>
			/// Neither constructor creates this list, so it is null until assigned.
			/// </summary>
			public List<RoadMapOne> m_roadMapList;

			public int m_numberOfCompletes;	// 章クリア数
			public Vector3 m_cameraPos;		// カメラ位置
			public Vector3 m_cameraRot;		// カメラ角度


			// コンストラクタ
			public RoadMapChapterData (){
			}

			// コンストラクタ
			public RoadMapChapterData ( int id, string pre, string name, int bg, Vector3 pos, Vector3 rot, int reward ){

				m_chapterId = id;
				m_preName = pre;
				m_name = name;
				m_backgroundId = bg;
				m_cameraPos = pos;
				m_cameraRot = rot;
				m_rewardAccept = reward;
			}

		}
	}
}
