/*
 * Runs assorted components one at a time, each on a hand-built GameObject or an instantiated
 * prefab, and checks their transforms, meshes, colours and labels after EngineScene.Frames steps.
 * The timings assume 30 frames a second, as the FPS label and the blink count show. Prefab
 * instantiates a resource and returns its component, MakeCamera places a camera, AssertRect
 * compares rectangles to four places, and BlockColor reads the _Color that a renderer's property
 * block holds. Each test destroys what it made; the viewport test restores the screen size in a
 * finally block because later tests depend on it.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The other components, each run by the engine stand-in as its prefab or scene holds it.</summary>
	[Collection("engine")]
	public class ComponentTests
	{
		static T Prefab<T>(string path) where T : Component
		{
			// Instantiate works on a copy, so the loaded asset itself is never changed.
			return ((GameObject)Object.Instantiate(Resources.Load(path))).GetComponent<T>();
		}

		static Camera MakeCamera(string name, Vector3 position)
		{
			GameObject go = new GameObject(name);
			go.transform.position = position;
			return go.AddComponent<Camera>();
		}

		static void AssertRect(Rect expected, Rect actual)
		{
			Assert.Equal(expected.x, actual.x, 4);
			Assert.Equal(expected.y, actual.y, 4);
			Assert.Equal(expected.width, actual.width, 4);
			Assert.Equal(expected.height, actual.height, 4);
		}

		static Color BlockColor(Renderer r)
		{
			MaterialPropertyBlock block = new MaterialPropertyBlock();
			// The colour components set _Color through the property block, not the material, so
			// the block is what gets read.
			r.GetPropertyBlock(block);
			return block.GetColor("_Color");
		}

		[Fact]
		public void BillboardsFaceTheirCameraAndScaleToOneUnitAPixel()
		{
			EngineScene.UiRoot();
			Camera cam = MakeCamera("billboard camera", new Vector3(0f, 0f, -100f));
			WLScaleBillboard scale = new GameObject("scale").AddComponent<WLScaleBillboard>();
			scale.m_targetCamera = cam;
			WLLimitScaleBillboard limit = new GameObject("limit").AddComponent<WLLimitScaleBillboard>();
			limit.m_targetCamera = cam;
			// At z 900 the limit billboard is 1000 units from the camera.
			limit.transform.position = new Vector3(0f, 0f, 900f);
			AutoScalerByCameraDistance auto = new GameObject("auto").AddComponent<AutoScalerByCameraDistance>();
			auto.MainCamera = cam;
			auto.m_evenDistance2 = 300f;
			auto.m_clampMin2 = 200f;
			Camera turned = MakeCamera("turned camera", new Vector3(10f, 0f, 0f));
			turned.transform.rotation = Quaternion.Euler(0f, 30f, 0f);
			WLCameraBillboard front = new GameObject("front").AddComponent<WLCameraBillboard>();
			front.m_targetCamera = turned;
			front.m_positionInFrontOfCamera = true;
			EngineScene.Frames(1);

			// 100 units away with a 60 degree view on 720 pixels: 2 tan 30 * 100 / 720 units a pixel
			Assert.Equal(0.16037f, scale.transform.localScale.x, 4);
			// The expected limit scale tracks the configured resolution scale instead of a fixed
			// number.
			float reso = WLUITools.FindResolutionSettings().GetScale(WLResolutionSettings.ScaleType.RESO_SCALE);
			Assert.Equal(0.6f * reso, limit.transform.localScale.x, 4);
			// nearer than the closest distance: tan 60 * 200 / 300, times 100 / 200
			Assert.Equal(0.57735f, auto.transform.localScale.y, 4);
			// The expected point is 0.3 units along the camera's forward: sin 30 * 0.3 = 0.15 in
			// x, cos 30 * 0.3 = 0.2598 in z, added to the camera at x 10.
			Assert.True(Vector3.Distance(new Vector3(10f + 0.15f, 0f, 0.2598f), front.transform.position) < 0.001f);
			Assert.True(Vector3.Distance(turned.transform.forward, front.transform.forward) < 0.001f);
			Object.Destroy(cam.gameObject);
			Object.Destroy(turned.gameObject);
		}

		[Fact]
		public void ViewportCamerasFitTheirMarkersAndTheScreenShape()
		{
			Camera source = MakeCamera("source", new Vector3(0f, 0f, -10f));
			source.orthographic = true;
			source.orthographicSize = 360f;
			Camera cam = MakeCamera("viewport", Vector3.zero);
			UIViewport viewport = cam.gameObject.AddComponent<UIViewport>();
			viewport.sourceCamera = source;
			viewport.topLeft = new GameObject("topLeft").transform;
			viewport.topLeft.position = new Vector3(-384f, 216f, 0f);
			viewport.bottomRight = new GameObject("bottomRight").transform;
			viewport.bottomRight.position = new Vector3(256f, -144f, 0f);
			viewport.fullSize = 2f;
			EngineScene.Frames(1);
			// On the 1280 x 720 screen the source shows x from -640 to 640 and y from -360 to 360,
			// so the markers map to x 0.2..0.7 and y 0.3..0.8; half the height times fullSize 2
			// gives size 1.
			AssertRect(new Rect(0.2f, 0.3f, 0.5f, 0.5f), cam.rect);
			Assert.Equal(1f, cam.orthographicSize, 4);
			// Deactivating a marker switches the viewport camera off.
			viewport.topLeft.gameObject.SetActive(false);
			EngineScene.Frames(1);
			Assert.False(cam.enabled);

			Camera cs = MakeCamera("cutscene camera", Vector3.zero);
			CSCameraAssistant assistant = cs.gameObject.AddComponent<CSCameraAssistant>();
			assistant.fovLandscape = 50f;
			assistant.fovPortrait = 70f;
			try
			{
				EngineScene.Frames(1);
				// A 16:9 landscape screen keeps the full rect and the landscape field of view.
				AssertRect(new Rect(0f, 0f, 1f, 1f), cs.rect);
				Assert.Equal(50f, cs.fieldOfView);
				Screen.width = 2400;
				Screen.height = 1080;
				EngineScene.Frames(1);
				// A wider screen gets a centred band: 2 * 0.09969 + 0.80063 is about 1.
				Assert.Equal(0.09969f, cs.rect.x, 4);
				Assert.Equal(0.80063f, cs.rect.width, 4);
				Screen.width = 720;
				Screen.height = 1280;
				EngineScene.Frames(1);
				// A portrait screen gets a band half the height and the portrait field of view.
				AssertRect(new Rect(0f, 0.3f, 1f, 0.5f), cs.rect);
				Assert.Equal(70f, cs.fieldOfView);
			}
			finally
			{
				// Screen size is shared, so it is restored and one frame applied even when an
				// assertion fails.
				Screen.width = 1280;
				Screen.height = 720;
				EngineScene.Frames(1);
			}
			Object.Destroy(source.gameObject);
			Object.Destroy(cam.gameObject);
			Object.Destroy(cs.gameObject);
		}

		[Fact]
		public void AutoRotateTurnsWhileShownAndCloudShadowsDriftAndComeBack()
		{
			GameObject wheel = new GameObject("wheel");
			MeshRenderer r = wheel.AddComponent<MeshRenderer>();
			wheel.AddComponent<AutoRotate>().rotateAccel = new Vector3(0f, 90f, 0f);
			EngineScene.Frames(30);
			// 30 frames make one second, so 90 degrees a second gives 90; with the renderer
			// hidden, 10 more frames leave it unturned.
			Assert.Equal(90f, wheel.transform.localEulerAngles.y, 1);
			r.enabled = false;
			EngineScene.Frames(10);
			Assert.Equal(90f, wheel.transform.localEulerAngles.y, 1);

			GameObject parent = new GameObject("field");
			CloudShadowController cloud = new GameObject("cloud").AddComponent<CloudShadowController>();
			cloud.speedMin = cloud.speedMax = 300f;
			cloud.parent = parent;
			EngineScene.Frames(30);
			// A speed of 300 moves the cloud 300 in x and 300 in y in one second.
			Assert.True(Vector3.Distance(new Vector3(300f, 300f, 0f), cloud.transform.position) < 0.01f);
			// Placed at x 3995, one more frame's drift sends the cloud back to its startPosition.
			cloud.transform.position = new Vector3(3995f, 0f, 0f);
			EngineScene.Frames(1);
			Assert.Equal(cloud.startPosition, cloud.transform.position);
			Object.Destroy(wheel);
			Object.Destroy(parent);
			Object.Destroy(cloud.gameObject);
		}

		[Fact]
		public void LineAndWallMeshesAreBuiltFromTheirPoints()
		{
			// The camera tagged MainCamera looks along +z, so the line's width lies in y.
			GameObject main = new GameObject("Main Camera") { tag = "MainCamera" };
			main.AddComponent<Camera>();
			main.transform.position = new Vector3(0f, 0f, -100f);
			GameObject line = new GameObject("line");
			MeshFilter mf = line.AddComponent<MeshFilter>();
			line.AddComponent<MeshRenderer>();
			misaRex.CustomLineRenderer lr = line.AddComponent<misaRex.CustomLineRenderer>();
			lr.SetVertexCount(3);
			for (int i = 0; i < 3; i++) lr.SetPosition(i, new Vector3(i * 100f, 0f, 0f));
			lr.SetWidth(2f, 4f);
			lr.SetColor(Color.red, new Color(0f, 0f, 1f));
			EngineScene.Frames(1);
			Mesh mesh = mf.sharedMesh;
			// Width grows from 2 to 4, so the middle point gets ±1.5; each segment adds two
			// triangles, and the middle point's colour is halfway from red to blue.
			Vector3[] expected = { new Vector3(0f, -1f, 0f), new Vector3(0f, 1f, 0f), new Vector3(100f, -1.5f, 0f),
				new Vector3(100f, 1.5f, 0f), new Vector3(200f, -2f, 0f), new Vector3(200f, 2f, 0f) };
			for (int i = 0; i < 6; i++) Assert.True(Vector3.Distance(expected[i], mesh.vertices[i]) < 0.001f, "vertex " + i);
			Assert.Equal(new[] { 0, 1, 2, 1, 3, 2, 2, 3, 4, 3, 5, 4 }, mesh.triangles);
			Assert.Equal(new Vector2(0.5f, 1f), mesh.uv[3]);
			Assert.Equal(new Color(0.5f, 0f, 0.5f), mesh.colors[2]);
			Object.Destroy(main);
			Object.Destroy(line);

			// a 2x2 floor in the first block of 16x16 cells and a single cell in the last
			byte[] chips = new byte[32 * 32];
			chips[1 * 32 + 1] = chips[1 * 32 + 2] = chips[2 * 32 + 1] = chips[2 * 32 + 2] = 1;
			chips[20 * 32 + 20] = 1;
			GameObject map = new GameObject("map");
			map.AddComponent<MapWallMesh>().Initialize(32, 32, chips, 9);
			EngineScene.Frames(1);
			Assert.Equal(2, map.transform.childCount);
			Transform first = map.transform.Find("wall_collision_0");
			Mesh walls = first.GetComponent<MeshFilter>().sharedMesh;
			Assert.Equal(9, first.gameObject.layer);
			Assert.Same(walls, first.GetComponent<MeshCollider>().sharedMesh);
			// The 2 x 2 floor has 8 edges, each a wall of two triangles: 48 indices on 16
			// vertices; the single cell's 4 walls give 24 on 8.
			Assert.Equal(16, walls.vertices.Length);
			Assert.Equal(48, walls.triangles.Length);
			Assert.Equal(new Vector3(-400f, 0f, 400f), walls.bounds.center);
			// Two cells across give 400, so each cell spans 200 units.
			Assert.Equal(new Vector3(400f, 400f, 400f), walls.bounds.size);
			Mesh single = map.transform.Find("wall_collision_3").GetComponent<MeshFilter>().sharedMesh;
			Assert.Equal(8, single.vertices.Length);
			Assert.Equal(24, single.triangles.Length);
			Object.Destroy(map);
		}

		[Fact]
		public void ColoursFadeAndFacesBlinkAndSpeak()
		{
			GameObject model = new GameObject("model");
			MeshRenderer body = new GameObject("body").AddComponent<MeshRenderer>();
			body.transform.SetParent(model.transform, false);
			ModelColorControl mcc = model.AddComponent<ModelColorControl>();
			EngineScene.Frames(1);
			Assert.Equal(Color.white, BlockColor(body));
			mcc.SetGoalAlpha(0.5f);
			EngineScene.Frames(12);
			// The alpha falls from 1 to 0.5 over 30 frames, so after 12 it is 1 - 0.5 * 12 / 30 =
			// 0.8.
			Assert.InRange(BlockColor(body).a, 0.75f, 0.85f);
			EngineScene.Frames(18);
			Assert.Equal(new Color(1f, 1f, 1f, 0.5f), BlockColor(body));
			model.SendMessage("OnChangedAmbientColor", new Color(0.5f, 0.5f, 0.5f, 1f));
			EngineScene.Frames(40);
			// The ambient colour scales red, green and blue, while the alpha stays at its goal.
			Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.5f), BlockColor(body));

			SkinnedMeshRenderer skin = new GameObject("skin").AddComponent<SkinnedMeshRenderer>();
			skin.gameObject.AddComponent<ColorPropaty>().color = Color.red;
			skin.gameObject.AddComponent<zalbeRo.AutoFadeAllMaterials>().SetParam(skin, 1f);
			EngineScene.Frames(15);
			// The fade changes the material's alpha only; the red that ColorPropaty sets in the
			// property block stays.
			Assert.Equal(Color.red, BlockColor(skin));
			// A one second fade is half done at 15 frames and complete by 35.
			Assert.Equal(0.5f, skin.material.color.a, 2);
			EngineScene.Frames(20);
			Assert.Equal(0f, skin.material.color.a);

			GameObject face = new GameObject("face");
			CharacterAnimationMouth mouth = face.AddComponent<CharacterAnimationMouth>();
			mouth.m_material = new Material();
			mouth.startSpeak(1f, 0.25f);		// the mouth closes at 0.27 s, opens at 0.53 s, closes at 0.8 s, stops after 1 s
			EngineScene.Frames(10);
			// By the timings in the comment above, offset (0.5, 0) is read after the mouth closes
			// and zero after it opens; after one second it rests at zero.
			Assert.Equal(new Vector2(0.5f, 0f), mouth.m_material.GetTextureOffset("_MainTex"));
			EngineScene.Frames(8);
			Assert.Equal(Vector2.zero, mouth.m_material.GetTextureOffset("_MainTex"));
			EngineScene.Frames(8);
			Assert.Equal(new Vector2(0.5f, 0f), mouth.m_material.GetTextureOffset("_MainTex"));
			EngineScene.Frames(10);
			Assert.Equal(Vector2.zero, mouth.m_material.GetTextureOffset("_MainTex"));

			CharacterAnimationEye eye = face.AddComponent<CharacterAnimationEye>();
			eye.m_materialLeft = new Material();
			eye.m_materialRight = new Material();
			int frames = 0;
			// Counts frames until the left eye's offset leaves zero, giving up after 1200 frames
			// (40 s).
			while (eye.m_materialLeft.GetTextureOffset("_MainTex").y == 0f && frames < 1200)
			{
				EngineScene.Frames(1);
				frames++;
			}
			Assert.InRange(frames, 105, 1200);		// open for 3.5 s at least, then closed
			Assert.Equal(new Vector2(0f, 0.5f), eye.m_materialRight.GetTextureOffset("_MainTex"));
			// Four frames later the eye is open again.
			EngineScene.Frames(4);
			Assert.Equal(Vector2.zero, eye.m_materialLeft.GetTextureOffset("_MainTex"));
			Object.Destroy(model);
			Object.Destroy(skin.gameObject);
			Object.Destroy(face);
		}

		[Fact]
		public void TextAndStatusDisplaysShowWhatTheyTrack()
		{
			EngineScene.UiRoot();
			WLUIDispCharTween tween = Prefab<WLUIDispCharTween>("prefabs/ekoNGUI/DispCharTween");
			UILabel label = tween.GetComponentInChildren<UILabel>();
			tween.setText("Hello");
			EngineScene.Frames(17);
			// After 17 frames two characters are shown; 42 frames show the whole word.
			Assert.Equal("He", label.text);
			EngineScene.Frames(25);
			Assert.Equal("Hello", label.text);
			tween.m_type = WLUIDispCharTween.Type.GrayToLight;
			tween.setText("Hello");
			EngineScene.Frames(10);
			// GrayToLight keeps the whole text and wraps the part not yet lit in NGUI colour tags.
			Assert.Equal("H[808080]ello[-]", label.text);

			misaRex.InstanceManager im = misaRex.InstanceManager.getInstance();
			if (im.getInstance(misaRex.INSTANCEID.GAMEDATASET) == null) im.setInstance(misaRex.INSTANCEID.GAMEDATASET, new misaRex.GameDataSet());
			misaRex.GameDataSet gds = (misaRex.GameDataSet)im.getInstance(misaRex.INSTANCEID.GAMEDATASET);
			FpsState fps = Prefab<FpsState>("prefabs/ekoNGUI/FpsState");
			UILabel fpsLabel = fps.GetComponentInChildren<UILabel>();
			EngineScene.Frames(2);
			Assert.False(fpsLabel.enabled);
			gds.m_showNetState = true;
			EngineScene.Frames(2);
			// The flag is cleared with no frame in between, so the checks still see what the two
			// frames with it set left behind.
			gds.m_showNetState = false;
			Assert.True(fpsLabel.enabled);
			// Both figures read 30.00 because the engine steps 30 frames a second.
			Assert.Equal("30.00  30.00", fpsLabel.text);

			PhoneInfoNGUI phone = Prefab<PhoneInfoNGUI>("prefabs/ekoNGUI/PhoneInfo");
			EngineScene.Frames(1);
			Transform t = phone.transform;
			System.DateTime now = System.DateTime.Now;
			Assert.Equal(now.Minute.ToString("00"), t.Find("m_labelTimeMinute").GetComponentInChildren<UILabel>().text);
			// The phone panel starts invisible; Show(true) later brings its alpha to 1.
			Assert.Equal(0f, t.Find("m_rootGameObject").GetComponent<UIWidget>().alpha);
			phone.SetBattery(false, 25);
			UISprite bar = t.Find("m_sprBatteryBar").GetComponentInChildren<UISprite>();
			Assert.Equal("batteryRed", bar.spriteName);
			// A 25 percent charge gives the red sprite and a bar 5 wide.
			Assert.Equal(5, bar.width);
			Assert.Equal("25 %", t.Find("m_labelBattery").GetComponentInChildren<UILabel>().text);
			phone.SetBattery(true, 80);
			Assert.Equal("batteryYellow", bar.spriteName);
			phone.SetSignal(PhoneInfoNGUI.SignalType.ThreeG, 2);
			Assert.Equal("signal3", t.Find("m_sprSignalBar").GetComponentInChildren<UISprite>().spriteName);
			Assert.Equal(-22, t.Find("m_rootGameObject").GetComponent<UIWidget>().leftAnchor.absolute);
			phone.Show(true);
			Assert.Equal(1f, t.Find("m_rootGameObject").GetComponent<UIWidget>().alpha);
			Object.Destroy(tween.gameObject);
			Object.Destroy(fps.gameObject);
			Object.Destroy(phone.gameObject);
		}

		[Fact]
		public void AnEffectIsAvailableWhileItsParticlesLiveAndTenSecondsAtMost()
		{
			GameObject go = new GameObject("effect");
			ParticleSystem ps = go.AddComponent<ParticleSystem>();
			zalbeRo.NewEffectInfo info = go.AddComponent<zalbeRo.NewEffectInfo>();
			ps.Play();
			info.SetParam();
			EngineScene.Frames(30);
			// The effect stays available while its particles live and for a while after Stop, then
			// drops out within 35 frames.
			Assert.True(info.IsAvailable);
			ps.Stop();
			EngineScene.Frames(10);
			Assert.True(info.IsAvailable);
			EngineScene.Frames(25);
			Assert.False(info.IsAvailable);
			info.Restart();
			ps.Play();
			EngineScene.Frames(295);
			// After Restart with particles still playing, it stays available for 295 frames and is
			// gone by 305, about the ten-second cap.
			Assert.True(info.IsAvailable);
			EngineScene.Frames(10);
			Assert.False(info.IsAvailable);
			Object.Destroy(go);
		}
	}
}
