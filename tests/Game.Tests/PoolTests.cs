/*
 * Exercises the object and resource pools and the download cache. The Frames helper runs one
 * engine frame, then advances the common ResPoolUnity and the DownloadResourceInfoManager by that
 * frame's delta time, so time-based release can be measured in frames. The frame counts bracketing
 * the release delays, 140 to 160 for five seconds and 440 to 460 for fifteen, put a frame at about
 * a thirtieth of a second. The common pool and download manager are shared singletons, so each
 * test uses resource names of its own. The last pool test leaves the driving to a GameLoop
 * component.
 */
using UnityEngine;
using Xunit;
using belmelin;
using miveVan;

namespace Game.Tests
{
	/// <summary>The resource pools, driven once a frame as the game loop would.</summary>
	[Collection("engine")]
	public class PoolTests
	{
		static void Frames(int n)
		{
			for (int i = 0; i < n; i++)
			{
				// The pools are advanced after the frame, using the delta time that frame set.
				Engine.RunFrame();
				ResPoolUnity.getCommonPool().proceed(Time.deltaTime);
				DownloadResourceInfoManager.getInstance().proceed(Time.deltaTime);
			}
		}

		[Fact]
		public void ObjPoolKeepsAnObjectUntilItsLastHolderReleasesIt()
		{
			ObjPool pool = new ObjPool();
			object tex = new object();
			// Registering a key returns its container. A second registration under the same key
			// returns the same container and keeps the first object, only adding "menu" as a
			// holder.
			ObjPool.ResourceContainer c = pool.register("tex/a", tex, "window");
			Assert.Same(c, pool.register("tex/a", new object(), "menu"));
			// Fetching with "icon" adds a third holder, so the object needs three releases.
			// Releasing window and icon returns false; the last one, menu, returns true and
			// removes the entry.
			Assert.Same(tex, pool.getResource("tex/a", "icon").obj);
			Assert.False(pool.release("tex/a", "window"));
			Assert.False(pool.release(c, "icon"));
			Assert.True(pool.release("tex/a", "menu"));
			Assert.Null(pool.getResource("tex/a", "icon"));
			// An empty key or a null object is refused with null.
			Assert.Null(pool.register("", tex, "window"));
			Assert.Null(pool.register("tex/b", null, "window"));
		}

		[Fact]
		public void ResPoolReleasesAnUnreferencedResourceAfterFiveSeconds()
		{
			ResPoolUnity pool = ResPoolUnity.getCommonPool();
			Object res = pool.getResource("prefabs/pool/PoolTestA", "window");
			Assert.Equal("PoolTestA", res.name);
			// A full path and its bare file name find the same pooled resource.
			Assert.Same(res, pool.getResource("PoolTestA", "menu"));
			pool.releaseResource("PoolTestA", "menu");
			// Both holders are released, one by short name and one by full path, which starts the
			// five-second countdown.
			pool.releaseResource("prefabs/pool/PoolTestA", "window");
			Frames(140);
			Assert.True(pool.isExistsResource("PoolTestA"));
			Frames(20);
			// The resource and its container under the full path are both gone once the countdown
			// ends.
			Assert.False(pool.isExistsResource("PoolTestA"));
			Assert.False(pool.isExistsResourceContiner("prefabs/pool/PoolTestA"));
		}

		[Fact]
		public void ResPoolKeepsAResourceTakenAgainOrNotNormal()
		{
			ResPoolUnity pool = ResPoolUnity.getCommonPool();
			// An ALWAYS container survives the release below and the frames that follow.
			pool.registResourceContainer("prefabs/pool/PoolTestAlways", ResPoolUnity.PoolType.ALWAYS, "game");
			pool.releaseResource("PoolTestAlways", "game");
			pool.getResource("prefabs/pool/PoolTestB", "window");
			pool.releaseResource("PoolTestB", "window");
			Frames(100);
			// Taking B again before its five seconds run out keeps it. Its countdown restarts from
			// the later release: present 100 frames after it, gone by 160.
			pool.getResource("PoolTestB", "window");
			Frames(100);
			pool.releaseResource("PoolTestB", "window");
			Frames(100);
			Assert.True(pool.isExistsResource("PoolTestB"));
			Frames(60);
			Assert.False(pool.isExistsResource("PoolTestB"));
			Assert.True(pool.isExistsResource("PoolTestAlways"));
			pool.getResource("PoolTestAlways", "game");
			// The forced release of the ALWAYS type drops the resource even though it was just
			// taken again.
			pool.fastAllRelease(ResPoolUnity.PoolType.ALWAYS, true);
			Assert.False(pool.isExistsResource("PoolTestAlways"));
		}

		[Fact]
		public void ADownloadIsUnloadedFifteenSecondsAfterItsLastOwnerLetsGo()
		{
			DownloadResourceInfoManager drim = DownloadResourceInfoManager.getInstance();
			wrap.String hash = new wrap.String("0");
			IDownloadResource res = drim.createDownloadResourceInfo(new wrap.String("dl-test-1"), new byte[] { 1, 2, 3 }, hash, "avatar");
			// Finding with a new owner, "list", returns the same download and adds that owner, so
			// both must let go.
			Assert.Same(res, drim.findDownloadResourceInfo(new wrap.String("dl-test-1"), hash, "list"));
			res.decRefCounter("avatar");
			res.decRefCounter("list");
			// Fifteen seconds after the last owner lets go falls between 440 and 460 frames, and
			// then the bytes and the entry are both gone.
			Frames(440);
			Assert.NotNull(res.getbyte);
			Frames(20);
			Assert.Null(res.getbyte);
			Assert.Null(drim.findDownloadResourceInfo(new wrap.String("dl-test-1"), hash, "list"));
		}

		[Fact]
		public void ADownloadCopiedIntoTheResPoolIsUnloadedAtOnceWhenLetGo()
		{
			DownloadResourceInfoManager drim = DownloadResourceInfoManager.getInstance();
			IDownloadResource res = drim.createDownloadResourceInfo(new wrap.String("dl-test-2"), new byte[] { 4, 5, 6 }, new wrap.String("0"), "loader");
			// The pool's container takes the download's bytes.
			ResPoolUnity.ResourceContainer c = ResPoolUnity.getCommonPool().registResourceContainer("dl-test-2", res, ResPoolUnity.PoolType.NORMAL, "window");
			Assert.Equal(new byte[] { 4, 5, 6 }, c.getByteArray());
			// With the last owner gone, the download's bytes go within one frame, but the
			// container still returns its own copy.
			res.decRefCounter("loader");
			Frames(1);
			Assert.Null(res.getbyte);
			Assert.Equal(new byte[] { 4, 5, 6 }, c.getByteArray());
		}

		[Fact]
		public void TheGameLoopDrivesThePools()
		{
			EngineScene.UiRoot();
			GameObject loop = new GameObject("GameLoop");
			loop.AddComponent<GameLoop>();
			try
			{
				EngineScene.Frames(90);	// at character select, past its pool cleanup
				ResPoolUnity pool = ResPoolUnity.getCommonPool();
				pool.getResource("prefabs/pool/PoolTestMain", "window");
				pool.releaseResource("PoolTestMain", "window");
				IDownloadResource res = DownloadResourceInfoManager.getInstance().createDownloadResourceInfo(new wrap.String("dl-test-3"), new byte[] { 7 }, new wrap.String("0"), "avatar");
				res.decRefCounter("avatar");
				// 470 frames exceed both the pool's five-second delay and the download's fifteen
				// seconds.
				EngineScene.Frames(470);
				Assert.False(pool.isExistsResource("PoolTestMain"));
				Assert.Null(res.getbyte);
			}
			finally
			{
				// Destroy takes effect at the frame's end, so one frame is run to remove the loop
				// before later tests.
				Object.Destroy(loop);
				EngineScene.Frames(1);
			}
		}

		[Fact]
		public void ATexturePatternNamesEachIndexsFile()
		{
			TexturePattern tp = new TexturePattern();
			Assert.False(tp.isTextureFileName_Primary());
			tp.setTextureFileNamePattern_Primary(new wrap.String("chara/face_%03d.png"));
			tp.setTextureFileNamePattern_Secondary(new wrap.String("chara/hair_%d.png"));
			// The "%03d" pattern pads 7 to "007"; with the second argument true, "hi_" goes before
			// the number.
			Assert.Equal("chara/face_007.png", tp.getTextureFileName_Primary(7, false).ToString());
			Assert.Equal("chara/face_hi_012.png", tp.getTextureFileName_Primary(12, true).ToString());
			// A negative index gives no file name.
			Assert.Null(tp.getTextureFileName_Primary(-1, false));
			// The two patterns trade places: the primary now formats with the hair pattern and the
			// secondary with the face pattern.
			tp.moveTextureFileNameSecondary2Primary();
			Assert.Equal("chara/hair_3.png", tp.getTextureFileName_Primary(3, false).ToString());
			Assert.Equal("chara/face_001.png", tp.getTextureFileName_Secondary(1, false, false).ToString());
		}
	}
}
