/*
 * Runs each visual effect component through its course by stepping engine frames. The objects and
 * fields each effect needs come either from a prefab under Resources or are built by hand. Fields
 * a prefab would hold are set by reflection. The shared game option data set is registered once
 * and reset for each test that reads it, so switching an option off in one test does not carry
 * into the next. Timings assume 30 frames per second, and most tests destroy the objects they made
 * at the end.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;
using misaRex;

namespace Game.Tests
{
	/// <summary>The effects, each run by the engine stand-in as its prefab would hold it, through its course.</summary>
	[Collection("engine")]
	public class EffectTests
	{
		/// <summary>A copy of the (blank) prefab at path in the scene, with its component T.</summary>
		static T Prefab<T>(string path) where T : Component
		{
			// Instantiates the loaded asset so that the component runs in the scene and changes
			// made by the test land on the copy rather than on the asset.
			return ((GameObject)Object.Instantiate(Resources.Load(path))).GetComponent<T>();
		}

		/// <summary>A serialized field as the prefab holds it.</summary>
		static void Set(object target, string field, object value)
		{
			// Searches the runtime type's public and non-public instance fields. A wrong name
			// makes GetField return null, so SetValue throws a NullReferenceException.
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
		}

		static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent.transform, false);
			return go;
		}

		static GameOptionDataSet Options()
		{
			InstanceManager im = InstanceManager.getInstance();
			// Registers the data set only when it is absent and then resets it, so each test
			// starts from the default options whatever an earlier test switched.
			if (im.getInstance(INSTANCEID.GAMEOPTIONDATASET) == null) im.setInstance(INSTANCEID.GAMEOPTIONDATASET, new GameOptionDataSet());
			GameOptionDataSet options = (GameOptionDataSet)im.getInstance(INSTANCEID.GAMEOPTIONDATASET);
			options.reset();
			return options;
		}

		[Fact]
		public void NumberEffectLaysOutItsDigitsAndFollowsItsParameters()
		{
			UIAtlas atlas = new GameObject("atlas").AddComponent<UIAtlas>();
			// Each glyph is 20 wide, which sets the 20-unit step between the digit centers checked
			// below.
			foreach (string n in new[] { "1", "COMMA", "2", "3", "4" }) atlas.spriteList.Add(new UISpriteData { name = "FONT_NUM_RED_" + n, width = 20, height = 30 });
			atlas.spriteList.Add(new UISpriteData { name = "BATTLE_DAMAGE01_003", width = 100, height = 60 });
			atlas.spriteList.Add(new UISpriteData { name = "FONT_NUM_RED_CRITICAL", width = 80, height = 20 });
			GameObject spritePrefab = new GameObject("NumberEffectSprite");
			spritePrefab.AddComponent<UISprite>().atlas = atlas;
			GameObject go = new GameObject("NumberEffect");
			go.AddComponent<UIWidget>();
			NumberEffect effect = go.AddComponent<NumberEffect>();
			GameObject back = Child(go, "back"), front = Child(go, "front");
			Set(effect, "m_back", back);
			Set(effect, "m_front", front);
			Set(effect, "m_numberEffectSpritePrefab", spritePrefab);
			effect.m_targetCamera = new GameObject("camera").AddComponent<Camera>();

			// "1,234" is five glyphs, the comma included, laid out centered: the total width is 5
			// × 20 = 100, so the centers run from -40 to 40.
			effect.Init(NumberEffect.FontColor.RED, "1,234", NumberEffect.BackType.NORMAL, NumberEffect.MessageType.CRITICAL_RED);
			Assert.Equal(5, front.transform.childCount);
			float[] xs = { -40f, -20f, 0f, 20f, 40f };
			for (int i = 0; i < 5; i++) Assert.Equal(xs[i], front.transform.GetChild(i).localPosition.x);
			// Each glyph object is named "num_" plus its character, and the comma maps to the
			// COMMA sprite.
			Assert.Equal("FONT_NUM_RED_COMMA", front.transform.Find("num_,").GetComponent<UISprite>().spriteName);
			// Depths stack from back to front: back plate 3, message 4, digits 5. The back plate
			// takes the 60 height of its sprite, and the critical message sits 30 above.
			Assert.Equal(5, front.transform.GetChild(0).GetComponent<UISprite>().depth);
			UISprite backSprite = back.transform.Find("backType:NORMAL").GetComponent<UISprite>();
			Assert.Equal(3, backSprite.depth);
			Assert.Equal(60, backSprite.height);
			Transform critical = back.transform.Find("msgType:CRITICAL_RED");
			Assert.Equal(4, critical.GetComponent<UISprite>().depth);
			Assert.Equal(30f, critical.localPosition.y);

			// After one frame the asserts show the object at (-10, 100, 0), scaled to 2 and at
			// alpha 0.5 for these arguments.
			effect.UpdateParam(new Vector3(0f, 100f, 0f), 10f, 5f, 0.5f, 2f);
			EngineScene.Frames(1);
			Assert.Equal(new Vector3(-10f, 100f, 0f), go.transform.position);
			Assert.Equal(new Vector3(2f, 2f, 2f), go.transform.localScale);
			Assert.Equal(0.5f, go.GetComponent<UIWidget>().alpha);
			Object.Destroy(go);
		}

		[Fact]
		public void EffectBurstShowsTheSkillNameShakesTheCameraAndEndsAfterFiveSeconds()
		{
			GameObject main = new GameObject("Main Camera") { tag = "MainCamera" };
			main.AddComponent<Camera>();
			Child(main, "CameraMain");
			// The helper reaches this object through the tagged main camera and its CameraMain
			// child, both made above, and it is the object the burst shakes.
			GameObject normal = miveVan.MainCameraUtil.getNormalCameraObject();
			EffectBurst burst = Prefab<EffectBurst>("effect/EffectBurst");
			UILabel label = burst.GetComponentInChildren<UILabel>(true);
			Assert.False(label.gameObject.activeSelf);

			burst.start("Fire Storm");
			Assert.Equal("Fire Storm", label.text);
			Assert.True(burst.transform.Find("m_particleObj").gameObject.activeSelf);
			Assert.Equal(-50f, burst.transform.Find("m_tweenPosition").GetComponentInChildren<TweenPosition>().to.x);
			// The shake starts within two frames and has settled back to zero by eight.
			EngineScene.Frames(2);
			Assert.NotEqual(Vector3.zero, normal.transform.localPosition);
			EngineScene.Frames(6);
			Assert.Equal(Vector3.zero, normal.transform.localPosition);
			// The burst ends after 150 frames (5 s): the label still shows at 148 and is hidden,
			// along with the particles, by 152.
			EngineScene.Frames(140);
			Assert.True(label.gameObject.activeSelf);
			EngineScene.Frames(4);
			Assert.False(label.gameObject.activeSelf);
			Assert.False(burst.transform.Find("m_particleObj").gameObject.activeSelf);
			Object.Destroy(main);
			Object.Destroy(burst.gameObject);
			// One frame lets the destroyed objects go before the next test.
			EngineScene.Frames(1);
		}

		[Fact]
		public void StompSmokeRaisesDustWhileDashingAndLetsItSettle()
		{
			GameOptionDataSet options = Options();
			GameObject chara = new GameObject("Chara");
			Child(chara, "body").AddComponent<SkinnedMeshRenderer>();
			Animation anim = chara.AddComponent<Animation>();
			anim.clip = new AnimationClip { name = "dash" };
			AnimationNumberMapper mapper = chara.AddComponent<AnimationNumberMapper>();
			// The mapper ties animation number 40 to the dash clip and 1 to walk, and the
			// component checks which clip is playing.
			mapper.AddAnimationName("40", "dash");
			mapper.AddAnimationName("1", "walk");
			StompSmoke stomp = chara.AddComponent<StompSmoke>();

			stomp.setType(StompSmoke.StompType.DASH_SMOKE);
			// After half a second of dashing, a few particles are out: between 3 and 6.
			EngineScene.Frames(15);
			ParticleSystem dust = chara.transform.Find("ParticleObjStomp(Clone)").GetComponent<ParticleSystem>();
			Assert.True(dust.emission.enabled);
			Assert.InRange(dust.particleCount, 3, 6);
			// with the walk clip and no move, dashing dust is not raised
			anim.clip = new AnimationClip { name = "walk" };
			EngineScene.Frames(1);
			Assert.False(dust.emission.enabled);
			stomp.setType(StompSmoke.StompType.NONE);
			// With NONE the emitter stays off, and the dust already out fades within 35 frames.
			EngineScene.Frames(35);
			Assert.Equal(0, dust.particleCount);
			// the settled entry is dropped with its effect: a new dash makes a new one in its place
			anim.clip = new AnimationClip { name = "dash" };
			stomp.setType(StompSmoke.StompType.DASH_SMOKE);
			EngineScene.Frames(1);
			// Only one particle system remains, so the settled one was removed rather than kept
			// beside the new one.
			Assert.Single(chara.GetComponentsInChildren<ParticleSystem>());
			// the weather effect option off: no dust
			options.setWeatherEffect(false);
			EngineScene.Frames(10);
			foreach (ParticleSystem ps in chara.GetComponentsInChildren<ParticleSystem>()) Assert.False(ps.emission.enabled);
			options.setWeatherEffect(true);
			Object.Destroy(chara);
		}

		[Fact]
		public void SplashingMakesARippleSizedToTheShadowThatGoesOnWhileStandingAndStopsOffTheWater()
		{
			Options();
			GameObject chara = new GameObject("Chara");
			// The ripple and splash are sized from this projector size of 36; the asserts below
			// give 20 for the splash and 200 for the ripple.
			Child(chara, "blobShadow").AddComponent<Projector>().orthographicSize = 36f;
			StompSmoke stomp = chara.AddComponent<StompSmoke>();
			stomp.setType(StompSmoke.StompType.SPLASH);
			EngineScene.Frames(2);
			Assert.Equal(20f, chara.transform.Find("ParticleObjSplash(Clone)").GetComponent<ParticleSystem>().startSize);
			ParticleSystem ripple = chara.transform.Find("ParticleObjRipple(Clone)").GetComponent<ParticleSystem>();
			Assert.Equal(200f, ripple.startSize);
			Assert.True(ripple.emission.enabled);
			Assert.Equal(0.7f, ripple.emission.rate.constantMax);
			Assert.Equal(6f, ripple.startLifetime);
			// moving where no water surface lies below: the ripple goes silent
			chara.transform.position = new Vector3(100f, 0f, 0f);
			EngineScene.Frames(1);
			// Off the water the ripple's rate drops to zero while its system stays in place.
			Assert.Equal(0f, ripple.emission.rate.constantMax);
			Object.Destroy(chara);
		}

		[Fact]
		public void AParticleEffectSoundsWhenItsParticlesAppearAndDestroysItselfWhenTheyAreGone()
		{
			GameOptionDataSet options = Options();
			GameObject go = new GameObject("Effect");
			go.SetActive(false);
			// The object starts inactive so that every component is attached before any of them
			// wakes. The zero scale keeps the emitter silent.
			go.transform.localScale = Vector3.zero;
			ParticleSystem ps = go.AddComponent<ParticleSystem>();
			AudioSource se = go.AddComponent<AudioSource>();
			se.clip = new AudioClip();
			AttachParticleSE attach = go.AddComponent<AttachParticleSE>();
			attach.m_clip = se;
			attach.m_delayTime = 0.2f;
			go.AddComponent<AutoDestroyParticle>();
			go.AddComponent<ParticleEmitterController>();
			go.SetActive(true);
			ps.Play();
			EngineScene.Frames(5);
			Assert.Equal(0, ps.particleCount);		// the emitter's scale is zero: nothing is emitted
			go.transform.localScale = Vector3.one;
			// Four frames after the scale is restored particles exist, but the 0.2 s delay (six
			// frames) keeps the sound off. It is playing by the tenth frame.
			EngineScene.Frames(4);
			Assert.True(ps.particleCount > 0);
			Assert.False(se.isPlaying);
			EngineScene.Frames(6);
			Assert.True(se.isPlaying);
			Assert.Equal(1f, se.volume);
			// Switching the sound option off sets the playing clip's volume to zero within a
			// frame.
			options.setSeEnable(false);
			EngineScene.Frames(1);
			Assert.Equal(0f, se.volume);
			go.transform.localScale = Vector3.zero;
			// With the scale back at zero no new particles come. The object survives 25 frames
			// while the last ones die and is destroyed by frame 35; the bool check relies on a
			// destroyed object converting to false.
			EngineScene.Frames(25);
			Assert.True(go);
			EngineScene.Frames(10);
			Assert.False(go);
			options.setSeEnable(true);
		}

		[Fact]
		public void RangeCirclePulsesForItsCastTime()
		{
			RangeCircleAnimation circle = Prefab<RangeCircleAnimation>("effect/RangeCircle");
			Projector projector = circle.m_projector;
			Assert.False(projector.enabled);
			// A cast time of 1000 at 30 frames per second is about 30 frames. During the first 20
			// frames the size stays between 300 and 350 and the red channel between 0.1 and 0.3
			// with no green, and by frame 32 the projector is off.
			circle.startAnim(300, 1000, Color.red);
			for (int i = 0; i < 20; i++)
			{
				EngineScene.Frames(1);
				Assert.InRange(projector.orthographicSize, 300f, 350f);
				Color c = projector.material.GetColor("_Color");
				Assert.InRange(c.r, 0.1f, 0.3f);
				Assert.Equal(0f, c.g);
			}
			Assert.True(projector.enabled);
			EngineScene.Frames(12);
			Assert.False(projector.enabled);
			Object.Destroy(circle.gameObject);
		}

		[Fact]
		public void UVAnimationScrollsTheTextureAndWraps()
		{
			GameObject go = new GameObject("Water");
			SkinnedMeshRenderer smr = go.AddComponent<SkinnedMeshRenderer>();
			UVAnimation uv = go.AddComponent<UVAnimation>();
			uv.SpeedU = 0.5f;
			// With SpeedU 0.5 per second, 15 frames (0.5 s) move the U offset to 0.25, and 45
			// frames (1.5 s) move it to 0.75. The offsets are read from the renderer's property
			// block, not from its material.
			EngineScene.Frames(15);
			MaterialPropertyBlock block = new MaterialPropertyBlock();
			smr.GetPropertyBlock(block);
			Vector4 st = block.GetVector("_MainTex_ST");
			Assert.Equal(0.25f, st.z, 3);
			Assert.Equal(0.5f, st.w, 3);
			EngineScene.Frames(30);
			smr.GetPropertyBlock(block);
			Assert.Equal(0.75f, block.GetVector("_MainTex_ST").z, 3);
			Assert.Equal(0.5f, block.GetVector("_MainTex_ST").w, 3);
			Object.Destroy(go);
		}

		[Fact]
		public void ABulletFliesFromTheAttackerToTheTargetAndIsGone()
		{
			EffectBulletList list = Prefab<EffectBulletList>("effect/EffectBulletList");
			list.InitBulletList();
			// The call with 99 returns false and adds nothing. The calls with 401 and 502 each add
			// a bullet, named after its prefab field.
			Assert.False(list.AddEffectBullet(99, 1f, 0, 1, 10, null, 10f, Vector3.zero, 2, 20, null, 10f, new Vector3(300f, 0f, 0f), true));
			Assert.True(list.AddEffectBullet(401, 1f, 0, 1, 10, null, 10f, Vector3.zero, 2, 20, null, 10f, new Vector3(300f, 0f, 0f), true));
			// reversed: from the target to the attacker
			Assert.True(list.AddEffectBullet(502, 1f, 1, 1, 10, null, 10f, Vector3.zero, 2, 21, null, 10f, new Vector3(0f, 0f, 300f), true));
			Transform bubble = list.transform.Find("m_prefabBulletSoapBubble(Clone)");
			Transform dust = list.transform.Find("m_prefabBulletFairtDust(Clone)");
			// Both bullets start 10 above their origin: the forward one at the attacker at zero,
			// the reversed one at the target 300 along z.
			Assert.Equal(new Vector3(0f, 10f, 0f), bubble.position);
			Assert.Equal(new Vector3(0f, 10f, 300f), dust.position);
			// After 15 frames both bullets are at 150, halfway, so a full flight takes 30 frames.
			EngineScene.Frames(15);
			Assert.Equal(150f, bubble.position.x, 1);
			Assert.Equal(150f, dust.position.z, 1);
			// Removing by the reversed bullet's pair, 2 and 21, drops only that bullet. The
			// forward bullet goes on to (300, 10, 0) and is gone 17 frames later.
			list.RemoveEffectBullet(2, 21);
			EngineScene.Frames(16);
			Assert.False(dust);
			Assert.Equal(new Vector3(300f, 10f, 0f), bubble.position);
			EngineScene.Frames(17);
			Assert.False(bubble);
			Object.Destroy(list.gameObject);
		}

		[Fact]
		public void TheStatPowerUpEffectFiresItsSparksAndEndsEachTimeItPlays()
		{
			// the stat screen's effect as StatAllocationMain makes it, played by StatAllocationControl after each submit
			StatAllocationPowerupEffect effect = Prefab<StatAllocationPowerupEffect>("m_prefabCameraEffect");
			Camera radar = new GameObject("radar").AddComponent<Camera>(), chara = new GameObject("chara").AddComponent<Camera>();
			effect.SetOtherCamera(radar, chara);
			EngineScene.Frames(1);
			GameObject sparks = effect.m_camera.transform.Find("m_prefabEffect047(Clone)").gameObject;
			GameObject model = effect.m_objTweenPowerup.transform.Find("m_prefabEffectPowerupH(Clone)").gameObject;
			// The effect is played twice to show that each play resets it and runs the same way
			// again.
			for (int i = 0; i < 2; i++)
			{
				effect.PlayPowerUpEffect();
				// its clip (a second) calls OnTrigger047 0.35 s before its end, which lights the sparks for a second
				EngineScene.Frames(18);
				Assert.True(model.activeSelf);
				Assert.False(sparks.activeSelf);
				// The sparks are on by frame 23, the model is off by frame 33, and the sparks are
				// off again by frame 55.
				EngineScene.Frames(5);
				Assert.True(sparks.activeSelf);
				EngineScene.Frames(10);
				Assert.False(model.activeSelf);
				EngineScene.Frames(22);
				Assert.False(sparks.activeSelf);
			}
			Object.Destroy(effect.gameObject);
			Object.Destroy(radar.gameObject);
			Object.Destroy(chara.gameObject);
		}

		[Fact]
		public void TweenScaleMultiObjectGivesItsScaleToItsTargets()
		{
			GameObject go = new GameObject("Badge");
			go.SetActive(false);
			TweenScale tween = go.AddComponent<TweenScale>();
			tween.from = Vector3.zero;
			tween.to = new Vector3(2f, 2f, 2f);
			TweenScaleMultiObject multi = go.AddComponent<TweenScaleMultiObject>();
			List<GameObject> targets = new List<GameObject> { new GameObject("a"), new GameObject("b") };
			multi.m_targetObjectList = targets;
			// The tween from 0 to 2 sits on the same object, and the component gives its current
			// scale to every object in the list: near 1 after 15 frames and 2 once the tween has
			// finished by frame 35.
			go.SetActive(true);
			EngineScene.Frames(15);
			Assert.InRange(targets[0].transform.localScale.x, 0.9f, 1.2f);
			EngineScene.Frames(20);
			Assert.Equal(new Vector3(2f, 2f, 2f), targets[1].transform.localScale);
			Object.Destroy(go);
		}
	}
}
