/*
 * Checks that avatar pictures load over HTTP from a listener on the loopback address while a
 * GameLoop object runs the engine's coroutines. Serve takes a free port, answers one path with a
 * small PNG head and everything else with 404, and serves from a background thread. WithGameAndWeb
 * builds the UI root, the game loop and the listener, runs the test body, then stops the listener
 * and destroys the loop even if the body throws. FramesUntil steps frames until a condition holds
 * or 300 frames pass; it never fails by itself, so the assertions after it report a timeout.
 */
using System;
using System.Net;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>An avatar picture loads from its URL through the program's GetContentManager.</summary>
	[Collection("engine")]
	public class AvatarTests
	{
		// A 40 x 30 PNG's head (signature and IHDR): what the picture's size is read from.
		static readonly byte[] Png = { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 0, 40, 0, 0, 0, 30, 8, 6, 0, 0, 0 };

		/// <summary>Answers /avatar.png with the picture, anything else with 404.</summary>
		static HttpListener Serve(out string baseUrl)
		{
			HttpListener listener = new HttpListener();
			// Binding to port 0 lets the system choose a free port, which is read back and
			// released so HttpListener can claim it under the same number.
			System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			baseUrl = "http://127.0.0.1:" + port + "/";
			listener.Prefixes.Add(baseUrl);
			listener.Start();
			// The thread is a background thread so it cannot keep the test process alive; when
			// web.Stop ends the listener, GetContext throws HttpListenerException and the catch
			// lets the thread finish.
			new Thread(() =>
			{
				try
				{
					while (true)
					{
						HttpListenerContext c = listener.GetContext();
						// Only the exact path gets the bytes with the default status 200; none.png
						// and any other path get 404 and an empty body.
						if (c.Request.Url.AbsolutePath == "/avatar.png") c.Response.OutputStream.Write(Png, 0, Png.Length);
						else c.Response.StatusCode = 404;
						// Closing the response sends it; without this the client would wait and
						// the load would never leave its loading state.
						c.Response.Close();
					}
				}
				catch (HttpListenerException) { }
			}) { IsBackground = true }.Start();
			return listener;
		}

		static void FramesUntil(Func<bool> done)
		{
			// 300 rounds with a 5 ms sleep give the listener thread time to answer between frames.
			for (int i = 0; i < 300 && !done(); i++)
			{
				EngineScene.Frames(1);
				Thread.Sleep(5);
			}
		}

		/// <summary>Runs body with the game loop going (GetContentManager loads in its coroutines) and the web at url.</summary>
		static void WithGameAndWeb(Action<string> body)
		{
			EngineScene.UiRoot();
			GameObject loop = new GameObject("GameLoop");
			loop.AddComponent<GameLoop>();
			string url;
			HttpListener web = Serve(out url);
			try
			{
				// One frame lets the new GameLoop start before the body begins loading.
				EngineScene.Frames(1);
				body(url);
			}
			finally
			{
				web.Stop();
				UnityEngine.Object.Destroy(loop);
				// Object.Destroy takes effect at the end of a frame, so this frame removes the
				// loop before the next test.
				EngineScene.Frames(1);
			}
		}

		[Fact]
		public void TheAvatarShowsThePictureAtItsUrlOrTheDefaultWhenThereIsNone()
		{
			WithGameAndWeb(url =>
			{
				GameObject go = EngineScene.Open("prefabs/ekoNGUI/PlayerStatus/Avatar");
				AvatarControl avatar = go.GetComponent<AvatarControl>();
				UITexture texture = go.transform.Find("m_texture").GetComponentInChildren<UITexture>();
				GameObject loading = go.transform.Find("m_loadingObj").gameObject;

				avatar.load(1, 1001, new wrap.String(url + "avatar.png"));
				// Both checks run before any frame: load alone shows the loading object and hides
				// the texture.
				Assert.True(loading.activeSelf);
				Assert.False(texture.enabled);
				FramesUntil(() => !loading.activeSelf);
				Assert.True(texture.enabled);
				// A 40 by 30 texture proves the downloaded picture replaced whatever the texture
				// showed before.
				Assert.Equal(40, texture.mainTexture.width);
				Assert.Equal(30, texture.mainTexture.height);

				avatar.load(0, 1001, new wrap.String(url + "none.png"));
				// The texture is read right after the second load; the failed download must leave
				// that same texture in place once loading ends.
				Texture byDefault = texture.mainTexture;
				FramesUntil(() => !loading.activeSelf);
				Assert.True(texture.enabled);
				Assert.Same(byDefault, texture.mainTexture);
			});
		}

		[Fact]
		public void TheImageCacheKeepsALoadedPictureAndMarksAFailedOne()
		{
			WithGameAndWeb(url =>
			{
				misaRex.DownloadImageCache cache = new misaRex.DownloadImageCache();
				// A URL that was never requested reports NOT_FOUND.
				Assert.Equal(misaRex.DownloadImageCache.LoadState.NOT_FOUND, cache.getLoadState(url + "avatar.png"));
				Assert.True(cache.loadImage(url + "avatar.png", FilterMode.Bilinear, false));
				cache.loadImage(url + "none.png", FilterMode.Bilinear, false);
				// The cache only advances when proceed is called, so the condition calls it once
				// per frame and waits until neither URL is still LOADING.
				FramesUntil(() => { cache.proceed(); return cache.getLoadState(url + "avatar.png") != misaRex.DownloadImageCache.LoadState.LOADING && cache.getLoadState(url + "none.png") != misaRex.DownloadImageCache.LoadState.LOADING; });
				Assert.Equal(40, cache.findTexture(url + "avatar.png").width);
				Assert.Null(cache.findTexture(url + "none.png"));
				Assert.Equal(misaRex.DownloadImageCache.LoadState.ERROR, cache.getLoadState(url + "none.png"));
			});
		}
	}
}
