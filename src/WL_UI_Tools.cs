/*
 * Static helpers find UI objects under the NGUI root by name or path, create prefabs and dialogs
 * on it, and keep drawing order by reading and writing depth on whichever of UIPanel, UIWidget or
 * WLUIDepth an object carries. OpenDialog builds on OpenPrefab. OpenPrefab uses GetOpenedPrefab's
 * clone-name lookup to avoid duplicates, and GetDepth and SetDepth to stack the new object above
 * its parent. The text helpers fetch localized messages and rewrap Japanese text so that
 * punctuation and small kana never start a line. Two tween components follow: one plays a
 * TweenAlpha forward, holds it, then reverses it; the other interpolates a UISlider value.
 */
using System;
using UnityEngine;

#region WLUI Tools
[AddComponentMenu("WLUI/Internal/WL UI Tools")]
public class WLUITools : MonoBehaviour
{
	void Start()
	{
	}
	
	void Update()
	{
	}
	
	/// <summary>
	/// 解像度切り替えコンポーネントを検索
	/// </summary>
	public static WLResolutionSettings FindResolutionSettings() {
		return FindComponent<WLResolutionSettings>("WLResolutionSettings");
	}

	/// <summary>
	/// UIルートを検索
	/// </summary>
	public static GameObject FindUIRoot() {
		// GameObject.Find matches only active objects, so an inactive or absent root yields null,
		// and FindChild and OpenPrefab then have no default parent.
		GameObject uirootObj= GameObject.Find("UI Root");
		return uirootObj;
	}

	/// <summary>
	/// 3DUIルートを検索
	/// </summary>
	public static GameObject FindUIRoot3D() {
		GameObject uirootObj= GameObject.Find("UI Root 3D");
		return uirootObj;
	}

	public static Camera FindNGUI3DCamera() {
		return FindComponent<Camera>("NGUI3D Camera");
	}

	/// <summary>
	/// 部品オブジェクトの名前で階層検索をおこなう
	/// </summary>
	public static GameObject FindChild(GameObject gmobj, string name)
	{
		string path= string.Empty;
		if(gmobj == null) {
			gmobj= FindUIRoot();
		}
		// A slash switches to matching the whole path relative to gmobj, without gmobj's own name.
		// With gmobj as UI Root, "Panel/Button" matches only a Button directly under a root child
		// named Panel, while "Button" matches the first object with that name at any depth.
		bool isFullMatch= (name.IndexOf("/") >= 0);
		return FindChild(gmobj, name, path, isFullMatch);
	}
	/// <summary>
	/// The search is depth-first in child order, and each child is tested before its subtree. The
	/// first hit wins, so with duplicate names the earliest branch is returned; the result is null
	/// when nothing matches.
	/// </summary>
	private static GameObject FindChild(GameObject gmobj, string name, string path, bool isFullMatch) {
		for(int iChild= 0; iChild < gmobj.transform.childCount; iChild++) {
			Transform child= gmobj.transform.GetChild(iChild);
			string pathChild;
			if(path.Length == 0) {
				pathChild= child.gameObject.name;
			}
			else {
				pathChild= path + "/" + child.gameObject.name;
			}
			if(isFullMatch) {
				if(pathChild.Equals(name)) {
					return child.gameObject;
				}
			}
			else {
				if(child.gameObject.name.Equals(name)) {
					return child.gameObject;
				}
			}
			GameObject result= FindChild(child.gameObject, name, pathChild, isFullMatch);
			if(result != null) {
				return result;
			}
		}
		return null;
	}

	/// <summary>
	/// 名前で検索したオブジェクトよりコンポーネントを取得する
	/// </summary>
	public static T FindComponent<T>(string name) where T : Component
	{
		// Returns null both when no active object has this name and when the object lacks the
		// component.
		GameObject obj= GameObject.Find(name);
		if(obj == null) {
			return null;
		}
		return obj.GetComponent<T>();
	}

	/// <summary>
	/// オープンされているPrefabを取得
	/// </summary>
	public static GameObject GetOpenedPrefab(GameObject parent, GameObject prefab)
	{
		// This relies on Unity naming each Instantiate copy "<prefab name>(Clone)", so a renamed
		// instance is not found; a null parent searches from UI Root.
		GameObject foundObj= FindChild(parent, prefab.name + "(Clone)");
		return foundObj;
	}

	/// <summary>
	/// オープンされているPrefabがあるかを調べる
	/// </summary>
	public static bool IsOpenedPrefab(GameObject parent, GameObject prefab)
	{
		return (GetOpenedPrefab(parent, prefab) != null);
	}

	/// <summary>
	/// Prefabを開けるだけにとどめるメソッド
	/// </summary>
	public static GameObject OpenPrefab(GameObject parent, GameObject prefab, bool once = true, bool relayDepth = false, int addDepth = 0)
	{
		GameObject foundObj= GetOpenedPrefab(parent, prefab);
		// An existing copy is returned as it stands, with no change to its depth or transform.
		if(once == true && foundObj != null) {
			return foundObj;
		}

		// シーンにGameObjectを作成する
		foundObj= GameObject.Instantiate(prefab) as GameObject;
		if(parent == null) {
			parent= FindUIRoot();
		}
		// Setting parent keeps the world transform, so the prefab's local position, rotation and
		// scale are copied afterwards to place the copy as authored under the new parent.
		foundObj.transform.parent= parent.transform;
		foundObj.transform.localPosition= prefab.transform.localPosition;
		foundObj.transform.localRotation= prefab.transform.localRotation;
		foundObj.transform.localScale= prefab.transform.localScale;

		// Only the new root object's depth is set; its children keep theirs. Example: with parent
		// depth 10 and addDepth 5, the result is 15 with relayDepth; without it, a prefab authored
		// at depth 3 gets 8.
		if(relayDepth) {
			// 親UIのデプスに積み上げるデプスを設定する
			int parentDepth= GetDepth(parent);
			SetDepth(foundObj, parentDepth + addDepth);
		}
		else {
			// 作成するUIのデプスに積み上げるデプスを設定する
			int childDepth= GetDepth(foundObj);
			SetDepth(foundObj, childDepth + addDepth);
		}
		return foundObj;
	}

	/// <summary>
	/// ダイアログを表示する
	/// </summary>
	public static GameObject OpenDialog(GameObject parent, GameObject prefab, int addDepth, MonoBehaviour script, string methodName)
	{
		// This overload always reuses an open copy, so reopening returns the same dialog and adds
		// one more callback to it.
		GameObject dialog= OpenPrefab(parent, prefab, true, true, addDepth);

		if(script != null && !string.IsNullOrEmpty(methodName)) {
			// The named method needs at least one parameter, because its first parameter slot is
			// bound to the dialog so the handler learns which dialog finished. The prefab must
			// carry WLDialogResult, whose onFinished list receives the callback.
			EventDelegate callback= new EventDelegate(script, methodName);
			EventDelegate.Parameter param= callback.parameters[0];
			param.obj= dialog;
			WLDialogResult dlgResult= dialog.GetComponent<WLDialogResult>();
			dlgResult.onFinished.Add(callback);
		}
		return dialog;
	}

	/// <summary>ダイアログを表示する</summary>
	public static GameObject OpenDialog(GameObject parent, GameObject prefab, bool once, int addDepth, MonoBehaviour script, string methodName)
	{
		// Same as the overload above, except that once decides whether an open copy is reused or a
		// new one is created.
		GameObject dialog= OpenPrefab(parent, prefab, once, true, addDepth);

		if(script != null && !string.IsNullOrEmpty(methodName)) {
			EventDelegate callback= new EventDelegate(script, methodName);
			EventDelegate.Parameter param= callback.parameters[0];
			param.obj= dialog;
			WLDialogResult dlgResult= dialog.GetComponent<WLDialogResult>();
			dlgResult.onFinished.Add(callback);
		}
		return dialog;
	}
	
	/// <summary>ダイアログのオープン演出 (スケーリング)</summary>
	public static void AddOpenDialogScaleTween(GameObject obj)
	{
		TweenScale tween= obj.AddComponent<TweenScale>();
		// The tween starts near zero width and height with z left at 1. Setting localScale now,
		// before the tween's first update, keeps the dialog from appearing at full size for a
		// frame.
		Vector3 fromScale= new Vector3(0.01F, 0.01F, 1.0F);
		tween.from= fromScale;
		tween.to= Vector3.one;
		tween.duration= 0.2F;
		obj.transform.localScale= fromScale;
	}

	/// <summary>ダイアログのオープン演出 (フェードイン)</summary>
	public static void AddOpenDialogAlphaTween(GameObject obj, float delay)
	{
		TweenAlpha tween= obj.AddComponent<TweenAlpha>();
		float fromAlpha= 0.0F;
		tween.from= fromAlpha;
		tween.to= 1.0F;
		tween.duration= 0.2F;
		tween.delay= delay;
		// Alpha is zeroed at once so the object stays hidden during the delay. A UIPanel takes
		// precedence; with neither component, nothing is hidden in advance.
		UIPanel uiPanel= obj.GetComponent<UIPanel>();
		if(uiPanel != null) {
			uiPanel.alpha= fromAlpha;
		}
		else {
			UIWidget uiWidget= obj.GetComponent<UIWidget>();
			if(uiWidget != null) {
				uiWidget.alpha= fromAlpha;
			}
		}
	}

	/// <summary>ダイアログのオープン演出 (フェードインアウト)</summary>
	public static void AddOpenDialogFadeInOutAlphaTween(GameObject obj, float delay, float showTime)
	{
		// The TweenAlpha must be added first, because the sequencer's Awake runs inside
		// AddComponent and finds the TweenAlpha there. showTime is set before the sequencer's
		// Start, which is where it is read.
		AddOpenDialogAlphaTween(obj, delay);
		WLUITweenFadeInOutAlpha alphaSeq= obj.AddComponent<WLUITweenFadeInOutAlpha>();
		alphaSeq.showTime= showTime;
	}

	/// <summary>ダイアログの消去機能を表示する</summary>
	public static void SetDimmerColor(GameObject obj)
	{
		// Each dimmer helper does nothing when the object has no WLAddDimmer.
		WLAddDimmer dimmer= obj.GetComponent<WLAddDimmer>();
		if(dimmer != null) {
			dimmer.UseDimmerColor();
		}
	}

	/// <summary>ダイアログの消去機能を表示する(表示色を指定する)</summary>
	public static void SetDimmerColor(GameObject obj, Color color)
	{
		WLAddDimmer dimmer= obj.GetComponent<WLAddDimmer>();
		if(dimmer != null) {
			dimmer.UseDimmerColor(color);
		}
	}

	/// <summary>ダイアログの消去機能でタッチ時にダイアログを消去するか設定する</summary>
	public static void SetDimmerTouchToDlgClose(GameObject obj, bool touchToDlgClose)
	{
		WLAddDimmer dimmer= obj.GetComponent<WLAddDimmer>();
		if(dimmer != null) {
			dimmer.m_touchToDlgClose= touchToDlgClose;
		}
	}
	
	/// <summary>UIデプスを取得する(ウィジットかパネルかカスタムのどれかである場合のVer)</summary>
	public static int GetDepth(GameObject obj)
	{
		// Priority is UIPanel, then UIWidget, then WLUIDepth. An object with none reads as 0, and
		// OpenPrefab and GetMaxDepth build on that value.
		UIPanel uiPanel= obj.GetComponent<UIPanel>();
		if(uiPanel != null) {
			return uiPanel.depth;
		}
		UIWidget uiWidget= obj.GetComponent<UIWidget>();
		if(uiWidget != null) {
			return uiWidget.depth;
		}
		WLUIDepth uiDepth= obj.GetComponent<WLUIDepth>();
		if(uiDepth != null) {
			return uiDepth.depth;
		}
		return 0;
	}
	
	/// <summary>UIデプスを設定する(ウィジットかパネルかカスタムのどれかである場合のVer)</summary>
	public static void SetDepth(GameObject obj, int depth)
	{
		// Only the first component found, in GetDepth's order, is written. An object with none is
		// left unchanged, so GetDepth still returns 0 for it.
		UIPanel uiPanel= obj.GetComponent<UIPanel>();
		if(uiPanel != null) {
			uiPanel.depth= depth;
			return;
		}
		UIWidget uiWidget= obj.GetComponent<UIWidget>();
		if(uiWidget != null) {
			uiWidget.depth= depth;
			return;
		}
		WLUIDepth uiDepth= obj.GetComponent<WLUIDepth>();
		if(uiDepth != null) {
			uiDepth.depth= depth;
			return;
		}
	}

	/// <summary>最大ウィジットのUIデプスを取得する(ウィジットかパネルかカスタムのどれかである場合のVer)</summary>
	public static int GetMaxDepth(GameObject obj) {
		// The walk covers obj and every descendant, inactive ones included, because it follows
		// transform children directly. Example: a root at 2 with children at 5 and 3 returns 5.
		int maxDepth= GetDepth(obj);
		for(int iChild= 0; iChild < obj.transform.childCount; iChild++) {
			Transform child= obj.transform.GetChild(iChild);
			int depth= GetMaxDepth(child.gameObject);
			if(depth > maxDepth) {
				maxDepth= depth;
			}
		}
		return maxDepth;
	}

	/// <summary>UIデプスを加算する(ウィジットかパネルかカスタムのどれかである場合のVer)</summary>
	public static void AddDepth(GameObject obj, int depth)
	{
		if(!obj) {
			return;
		}
		// UIWidget is checked before UIPanel, the reverse of GetDepth and SetDepth. On an object
		// with both, this shifts the widget while GetDepth keeps reporting the panel.
		UIWidget uiWidget= obj.GetComponent<UIWidget>();
		if(uiWidget != null) {
			uiWidget.depth+= depth;
			return;
		}
		UIPanel uiPanel= obj.GetComponent<UIPanel>();
		if(uiPanel != null) {
			uiPanel.depth+= depth;
			return;
		}
		WLUIDepth uiDepth= obj.GetComponent<WLUIDepth>();
		if(uiDepth != null) {
			uiDepth.depth+= depth;
			return;
		}
	}

	/// <summary>子のUIデプスを加算する(ウィジットかパネルかカスタムのどれかである場合のVer)</summary>
	public static void AddDepthChild(GameObject obj, int depth)
	{
		// Every descendant is shifted, but not obj itself; pair this with AddDepth on obj to move
		// a whole subtree. An exception is logged and ends the walk, and depths already shifted
		// stay shifted.
		try {
			if(!obj) {
				return;
			}
			for(int iChild= 0; iChild < obj.transform.childCount; iChild++) {
				Transform child= obj.transform.GetChild(iChild);
				AddDepth(child.gameObject, depth);
				AddDepthChild(child.gameObject, depth);
			}
		}
		catch(Exception e) {
			Debug.LogError("AddDepthChild: " + e.ToString());
		}
	}

	/// <summary>
	/// ラベルを設定する(ゲームオブジェクト版)
	/// </summary>
	public static void SetLabel(GameObject obj, string text)
	{
		if(obj == null) {
			return;
		}
		UILabel label= obj.GetComponent<UILabel>();
		if(label != null) {
			// Objects without a UILabel are skipped silently.
			if(label.text != text) {
				label.text= text;
			}
		}
	}
	/// <summary>
	/// ラベルを設定する(ラべルコンポーネント版)
	/// </summary>
	public static void SetLabel(UILabel label, string text)
	{
		if(label == null) {
			return;
		}
		if(label.text != text) {
			label.text= text;
		}
	}
	/// <summary>
	/// 機能可否により色を変更する
	/// </summary>
	public static void SetLabelEnableColor(UILabel label, bool enabled, Color normalColor, Color disableColor)
	{
		if(label == null) {
			return;
		}
		if(enabled) {
			label.color= normalColor;
		}
		else {
			label.color= disableColor;
		}
	}

	/// <summary>
	/// スプライトを設定する(ゲームオブジェクト版)
	/// </summary>
	public static void SetSpriteName(GameObject obj, string spriteName)
	{
		if(obj == null) {
			return;
		}
		UISprite sprite= obj.GetComponent<UISprite>();
		if(sprite != null) {
			sprite.spriteName= spriteName;
		}
	}
	/// <summary>
	/// 機能可否により色を変更する
	/// </summary>
	public static void SetSpriteEnableColor(UISprite sprite, bool enabled, Color normalColor, Color disableColor)
	{
		if(sprite == null) {
			return;
		}
		if(enabled) {
			sprite.color= normalColor;
		}
		else {
			sprite.color= disableColor;
		}
	}

	/// <summary>
	/// ローカライズされたテキストが有効かを返す
	/// </summary>
	public static bool IsEnableLocaleMessage()
	{
		return util.Util.isEnableGameMessage();
	}
	/// <summary>
	/// ローカライズされたテキストを返す
	/// </summary>
	public static string GetLocaleMessage(string labelName, string defMessage, bool convertZenkaku)
	{
		// An empty or null label name returns defMessage as is, without the full-width or tag
		// conversion that looked-up text receives.
		if(labelName == null || labelName.Length == 0) {
			return defMessage;
		}
		wrap.String text= util.Util.getGameMessageFromLabel(labelName, defMessage);
		if(convertZenkaku) {
			text= util.KanaConv.ConvertToZenkaku(text);
		}
		// ラベル中に含まれているテキストタグを符号変換する
		string convertedText= util.FormatTextCodeToNGUICode.ConvertToNGUICode(text);
		return convertedText;
	}

	public static bool IsMasterLocale()
	{
		// The result defaults to true when the instance manager or game data is absent. Otherwise
		// it is true only when the stored locale string equals the English entry.
		bool isMasterLocale= true;
		misaRex.InstanceManager instMng= misaRex.InstanceManager.getInstance();
		if(instMng != null) {
			misaRex.GameDataSet gameData= (misaRex.GameDataSet)instMng.getInstance(misaRex.INSTANCEID.GAMEDATASET);
			if(gameData != null) {
				isMasterLocale= (gameData.m_stLocale == global::miveVan.PhoneInfo.STRING_LANGUAGE[(int)misaRex.PhoneDefine.SYSTEM_LANGUAGE_ID.ENGLISH]);
			}
		}
		return isMasterLocale;
	}
	
	/// <summary>排他レイヤーであるかを返す</summary>
	public static bool IsExclusiveLayer(GameObject obj)
	{
		if(obj == null) {
			return false;
		}
		WLUIExclusiveLayer exclusiveLayer = obj.GetComponent<WLUIExclusiveLayer>();
		if(exclusiveLayer == null) {
			return false;
		}
		return true;
	}
	
	/// <summary>排他レイヤーのIDを返す</summary>
	public static int GetExclusiveLayerId(GameObject obj)
	{
		if(obj == null) {
			return (int)WLUIExclusiveLayer.EXCLUSIVE_LAYER_ID.NO_ID;
		}
		WLUIExclusiveLayer exclusiveLayer = obj.GetComponent<WLUIExclusiveLayer>();
		if(exclusiveLayer == null) {
			return (int)WLUIExclusiveLayer.EXCLUSIVE_LAYER_ID.NO_ID;
		}
		return exclusiveLayer.ExclusiveLayerId;
	}
	
	/// <summary>排他レイヤーを開いているかを返す</summary>
	public static bool IsOpenedExclusiveLayer()
	{
		GameObject uiObj= WLUITools.FindUIRoot();
		if(uiObj == null) {
			return false;
		}
		// GetComponentsInChildren without includeInactive lists only active objects, so an
		// exclusive layer on an inactive object is not counted.
		Transform[] childObjList = uiObj.transform.GetComponentsInChildren<Transform>();
		foreach(Transform childObj in childObjList) {
			if(childObj == uiObj) {
				continue;
			}
			if(IsExclusiveLayer(childObj.gameObject)) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>排他レイヤーのIDを返す</summary>
	public static int GetOpenedExclusiveLayerId()
	{
		// UIのルートを検索
		GameObject uiObj= WLUITools.FindUIRoot();
		if(uiObj == null) {
			return (int)WLUIExclusiveLayer.EXCLUSIVE_LAYER_ID.NO_ID;
		}
		Transform[] childObjList = uiObj.transform.GetComponentsInChildren<Transform>();
		foreach(Transform childObj in childObjList) {
			if(childObj == uiObj) {
				continue;
			}
			// The first active object in hierarchy order with an ID above NO_ID wins. Unlike
			// IsOpenedExclusiveLayer, a component whose ID is NO_ID or lower is passed over.
			int exclusiveLayerId= GetExclusiveLayerId(childObj.gameObject);
			if(exclusiveLayerId > (int)WLUIExclusiveLayer.EXCLUSIVE_LAYER_ID.NO_ID) {
				return exclusiveLayerId;
			}
		}
		return (int)WLUIExclusiveLayer.EXCLUSIVE_LAYER_ID.NO_ID;
	}

	/// <summary>指定した名前のUIオブジェクトを表示状態から削除する</summary>
	public static bool DestroyUI(string name) {
		// UIのルートを検索
		GameObject uirootObj= WLUITools.FindUIRoot();
		if(!uirootObj) {
			return false;
		}
		// Transform.Find looks only at the root's direct children, unless name holds a
		// slash-separated path.
		Transform childObj= uirootObj.transform.Find(name);
		if(childObj == null) {
			return false;
		}
		if(!childObj.gameObject) {
			return false;
		}
		GameObject destroyObj= childObj.gameObject;
		childObj= null;
		// Destruction is deferred to the end of the frame, so the object still exists when this
		// returns true.
		GameObject.DestroyObject(destroyObj);
		return true;
	}

	/// <summary>指定したオブジェクトの子オブジェクトを削除する</summary>
	public static void DestroyAllChild(GameObject gmobj, bool forceImmediate= false) {
		if(!gmobj) {
			return;
		}
		Transform parentObj= gmobj.transform;
		int iChildMax= parentObj.childCount;
		// The loop walks backwards so that DestroyImmediate, which removes a child at once, does
		// not shift the indices still to be visited. Each child is deactivated first, so on the
		// deferred path it stops rendering and updating for the rest of the frame.
		for(int iChild= iChildMax - 1; iChild >= 0; iChild--) {
			Transform childObj= parentObj.GetChild(iChild);
			childObj.gameObject.SetActive(false);
			if(forceImmediate) {
				GameObject.DestroyImmediate(childObj.gameObject);
			}
			else {
				GameObject.DestroyObject(childObj.gameObject);
			}
		}
	}

	public static void SetObjActive(UnityEngine.Object obj, bool enable) {
		if(obj == null) {
			return;
		}
		// Only GameObjects and MonoBehaviours are handled, and other components are ignored. For a
		// MonoBehaviour, the whole GameObject is toggled, not the component.
		if((obj is GameObject)) {
			GameObject go= obj as GameObject;
			if(go.activeSelf != enable) {
				go.SetActive(enable);
			}
		}
		else if((obj is MonoBehaviour)) {
			MonoBehaviour mb= obj as MonoBehaviour;
			if(mb.gameObject.activeSelf != enable) {
				mb.gameObject.SetActive(enable);
			}
		}
	}

	public static void SetEnabled(Behaviour bh, bool enabled) {
		if(bh == null) {
			return;
		}
		if(bh.enabled == enabled) {
			return;
		}
		bh.enabled= enabled;
	}
	
	/// <summary>指定したラベルに収まる文章に元の文章を改行（改文字）コードを入れて返す</summary>
	public static string ConvertWrapText(UILabel label, string orgText) {
		string srcText= orgText;	// 入力文字列
		string dstTextTmp= string.Empty;
		// NGUI's Wrap returns false when the text does not fit, and its output is then replaced by
		// the label's current text. If wrapping changes nothing, the text is returned untouched.
		if(!label.Wrap(srcText, out dstTextTmp)) {
			dstTextTmp= label.text;
		}
		if(dstTextTmp.Equals(srcText)) {
			return srcText;
		}
		// Windows line ends are normalised because lines are split on \n only.
		string dstText= srcText.Replace("\r\n", "\n");	// 返値
		// 行頭禁則文字((、。）」』ぁぃぅぇぉっゃゅょゎァィゥェォッャュョヮヵヶ)
		string sKinsoku= "、。）」』ぁぃぅぇぉっゃゅょゎァィゥェォッャュョヮヵヶ";
		// Each pass splits at existing breaks and lets Wrap break each line. Any wrapped piece
		// starting with a forbidden character takes the previous piece's last character in front
		// of it. Example: あいう and 。えお become あい and う。えお. The loop ends once the whole text passes
		// through Wrap unchanged.
		while(true) {
			string[] aLine= dstText.Split('\n');
			string dstLineTmp= string.Empty;
			string viewCheckMsg= string.Empty;
			for(int iLine= 0; iLine < aLine.Length; iLine++) {
				if(iLine > 0) {
					viewCheckMsg+= "\n";
				}
				string srcLine= aLine[iLine];
				// A line that Wrap rejects as not fitting is kept as it is for this pass.
				if(!label.Wrap(srcLine, out dstLineTmp)) {
					dstLineTmp= srcLine;
				}
				if(dstLineTmp.Equals(srcLine)) {
					viewCheckMsg+= srcLine;
				}
				else {
					string[] aWrapLine= dstLineTmp.Split('\n');
					string lineErrChk= string.Empty;	// 改行確認用
					for(int iWrap= 0; iWrap < aWrapLine.Length; iWrap++) {
						string wrapStr= aWrapLine[iWrap];
						string topChar= wrapStr[0].ToString();
						if(lineErrChk.Length > 0 && sKinsoku.IndexOf(topChar) >= 0) {
							string endChar= lineErrChk.Substring(lineErrChk.Length - 1, 1);
							lineErrChk= lineErrChk.Substring(0, lineErrChk.Length - 1);
							wrapStr= endChar + wrapStr;
						}
						if(lineErrChk.Length > 0) {
							lineErrChk+= "\n";
						}
						lineErrChk+= wrapStr;
					}
					viewCheckMsg+= lineErrChk;
				}
			}
			dstText= viewCheckMsg;
			if(!label.Wrap(dstText, out dstLineTmp)) {
				dstLineTmp= dstText;
			}
			if(dstText.Equals(dstLineTmp)) {
				break;
			}
		}
		return dstText;
	}
}
#endregion

#region WLUI Tween
/// <summary>
/// A TweenAlpha is run through fade-in, hold and fade-out on NGUI's unscaled RealTime. The
/// component then disables itself, and the object stays faded out but is not destroyed.
/// </summary>
[AddComponentMenu("WLUI/Tween/Tween FadeInOut Alpha")]
public class WLUITweenFadeInOutAlpha : MonoBehaviour
{
	private enum Seq {
		FadeIn,
		Show,
		FadeOut
	}

	[SerializeField] private TweenAlpha m_target;
	private Seq m_seq;
	private bool m_started= false;
	private float m_fadeInTime= 0.0F;
	private float m_time= 0.0F;
	/// <summary>
	/// This is the total time from start to the end of the fade-out, including the delay and both
	/// fades.
	/// </summary>
	[SerializeField] private float m_showTime= 1.0F;
	private float m_realShowTime= 1.0F;
	public float showTime {
		get { return m_showTime; }
		set { m_showTime= value; }
	}

	void Awake()
	{
		if(m_target == null) {
			m_target= gameObject.GetComponent<TweenAlpha>();
		}
	}

	void OnEnable()
	{
		// On the first enable, Start does this setup itself, and skipping it here avoids a second
		// PlayForward. Each later enable restarts the sequence from the fade-in.
		if(m_started)
		{
			if(m_target != null) {
				m_fadeInTime= m_target.delay + m_target.duration;
				m_realShowTime= m_showTime - (m_target.duration * 2) - m_target.delay;
				m_target.PlayForward();
			}
			m_seq= Seq.FadeIn;
			m_time= 0.0F;
		}
	}

	void Start()
	{
		if(m_target != null) {
			m_fadeInTime= m_target.delay + m_target.duration;
			// Example with showTime 3, duration 0.2 and delay 0.5: the fade-in ends at 0.7, the
			// hold is 3 − 0.4 − 0.5 = 2.1, and the fade-out runs from 2.8 to 3.0. A showTime below
			// both fades plus the delay gives a negative hold, so the fade-out follows straight
			// after the fade-in.
			m_realShowTime= m_showTime - (m_target.duration * 2) - m_target.delay;
			m_target.PlayForward();
		}
		m_seq= Seq.FadeIn;
		m_time= 0.0F;
		m_started= true;
	}

	void Update()
	{
		// Without a target there is nothing to sequence, so the component switches itself off.
		if(m_target == null) {
			enabled= false;
			return;
		}
		m_time+= RealTime.deltaTime;
		switch(m_seq) {
			case Seq.FadeIn:
				if(m_time >= m_fadeInTime) {
					m_seq= Seq.Show;
				}
				break;
			case Seq.Show:
				if(m_time >= (m_fadeInTime + m_realShowTime)) {
					m_seq= Seq.FadeOut;
					m_target.PlayReverse();
				}
				break;
			case Seq.FadeOut:
				// The TweenAlpha disables itself when its reverse play finishes under its default
				// once style, which signals that the fade-out is done.
				if(m_target.enabled == false) {
					enabled= false;
				}
				break;
		}
	}
}

[AddComponentMenu("WLUI/Tween/Tween Slider Value")]
public class WLUITweenSliderValue : UITweener
{
	/// <summary>
	/// While this is null, value reads 0 and writes are dropped; Begin never assigns it.
	/// </summary>
	public UISlider m_slider;
	public float from= 0.0f;
	public float to= 0.0f;

	// Tweened object
	public float value
	{
		get
		{
			if(m_slider != null) {
				return m_slider.value;
			}
			return 0;
		}
		set
		{
			if(m_slider != null) {
				m_slider.value= value;
			}
		}
	}

	/// <summary>
	/// The blend is linear: from 0.2 to 0.8 at factor 0.5 gives 0.2 × 0.5 + 0.8 × 0.5 = 0.5.
	/// </summary>
	protected override void OnUpdate (float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	static public WLUITweenSliderValue Begin (GameObject go, float duration, float pos)
	{
		// UITweener.Begin reuses or adds the component on go. The start comes from the slider's
		// current value, so the tween continues from wherever the slider is.
		WLUITweenSliderValue comp= UITweener.Begin<WLUITweenSliderValue>(go, duration);
		comp.from = comp.value;
		comp.to = pos;

		// A zero or negative duration jumps straight to pos and stops the tween.
		if (duration <= 0.0f) {
			comp.Sample(1f, true);
			comp.enabled= false;
		}
		return comp;
	}

	/// <summary>
	/// These inspector commands copy values between the slider and the from and to fields.
	/// </summary>
	[ContextMenu("Set 'From' to current value")]
	public override void SetStartToCurrentValue () { from = value; }

	[ContextMenu("Set 'To' to current value")]
	public override void SetEndToCurrentValue () { to = value; }

	[ContextMenu("Assume value of 'From'")]
	void SetCurrentValueToStart () { value = from; }

	[ContextMenu("Assume value of 'To'")]
	void SetCurrentValueToEnd () { value = to; }
}
#endregion
