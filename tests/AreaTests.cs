/*
 * Checks what happens when the area scene starts: the promotion popup (driven by environment
 * variables), the map's box count, camera and UI sizes that depend on the screen, and the frame
 * rate, objects and music. Before each Scene.Build, NewRun sets the ad and image variables and
 * clears the server-config and promotion flags. Dispose restores the image variable and the screen
 * size captured when the class is first used, so a test that changes them does not affect later
 * ones.
 */
using System;
using System.IO;
using PlatformerPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AreaTests : SceneTest, IDisposable
{
	/// <summary>
	/// Read once, before any test resizes the screen, so that Dispose can put back the original
	/// size.
	/// </summary>
	static readonly int W = Screen.width, H = Screen.height;
	static string Url => Environment.GetEnvironmentVariable("GAME_SERVER_URL");

	static void NewRun(string ad, string img = null)
	{
		Environment.SetEnvironmentVariable("GAME_AD", ad);
		Environment.SetEnvironmentVariable("GAME_IMG_URL", img);
		CSystemConstant.IS_LOAD_SERVER_CONFIG = CSystemConstant.IS_SHOW_PROMOTION_POPUP = false;
		Scene.Build();
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("GAME_IMG_URL", null);
		Screen.width = W;
		Screen.height = H;
	}

	static bool PopupOpen => Scene.Find("PromotionMenu").activeSelf;
	static Texture2D Image => Get<Image>("PromotionImage").sprite?.texture;

	/// <summary>
	/// The first build shows a 2-pixel-wide image, and the rebuild shows that the popup does not
	/// open twice. In a PNG, byte 19 is the last byte of the big-endian width in the IHDR chunk.
	/// Writing 7 there makes the cached image 7 wide, so reading width 7 on the next run proves the
	/// popup uses the cached file.
	/// </summary>
	[Fact]
	public void PromotionPopupOpensOnceWithImageAndUrlThenReadsCachedImage()
	{
		NewRun("1");
		Assert.True(PopupOpen);
		Assert.Equal(2, Image.width);
		Assert.Contains("OpenURL: " + Url + "/app", Output(() => Run("pointer click PromotionButton")));

		Scene.Build();
		Assert.False(PopupOpen);

		string cached = Path.Combine(Application.persistentDataPath, "promotion.png");
		byte[] png = File.ReadAllBytes(cached);
		png[19] = 7;
		File.WriteAllBytes(cached, png);
		NewRun("1");
		Assert.True(PopupOpen);
		Assert.Equal(7, Image.width);
	}

	/// <summary>
	/// The cases are no ad, an image value with no leading slash, and a server path that does not
	/// exist. Values starting with "/" get the server URL in front. Every case must still finish
	/// config loading, open no popup and leave no PNG in the data folder.
	/// </summary>
	[Theory]
	[InlineData("0", null)]
	[InlineData("1", "promotion.png")]
	[InlineData("1", "/init/missing.png")]
	public void NoPromotionPopupWithoutAdOrValidImage(string ad, string img)
	{
		NewRun(ad, img != null && img.StartsWith("/") ? Url + img : img);
		Assert.True(CSystemConstant.IS_LOAD_SERVER_CONFIG);
		Assert.False(PopupOpen);
		Assert.Null(Image);
		Assert.Empty(Directory.GetFiles(Application.persistentDataPath, "*.png"));
	}

	/// <summary>
	/// The count is read when the map opens, so the map is closed and reopened after Box2 is hidden
	/// and Box3 is destroyed, which drops the count from 3 to 1.
	/// </summary>
	[Fact]
	public void MapShowsAreaNameAndRemainingBoxes()
	{
		Run("MapButton OnClick");
		Assert.Equal("Prison", Text("MapName"));
		Assert.Equal("3", Text("MapBoxCount"));
		Run("Box2 SetActive false");
		UnityEngine.Object.Destroy(Scene.Find("Box3"));
		Run("pointer click MapClose");
		Run("MapButton OnClick");
		Assert.Equal("1", Text("MapBoxCount"));
	}

	/// <summary>
	/// At 2560x1080 the button is 216 by 54, so its expected position is (2560 - 216) * 0.03 =
	/// 70.32 and (1080 - 54) * 0.01 = 10.26.
	/// </summary>
	[Fact]
	public void CameraAndSizedObjectsFollowScreen()
	{
		int w = Screen.width = 2560, h = Screen.height = 1080;
		Scene.Build();
		Assert.Equal(5.25f, Get<Camera>("Main Camera").orthographicSize, 3);
		Assert.Equal(new Vector3(25, 25, 1), Scene.Find("Background").transform.localScale);
		Assert.Equal(new Vector2(h * 0.2f, h * 0.05f), Get<RectTransform>("AreaSizedLabel").sizeDelta);
		RectTransform button = Get<RectTransform>("AreaSizedButton");
		Assert.Equal(new Vector2(h * 0.2f, h * 0.05f), button.sizeDelta);
		Assert.Equal((w - h * 0.2f) * 0.03f, button.position.x, 3);
		Assert.Equal((h - h * 0.05f) * 0.01f, button.position.y, 3);
	}

	[Fact]
	public void AreaStartSetsFrameRateObjectsAndMusic()
	{
		// Set to -1 first, so the assertion shows that Scene.Build itself applies MAX_FRAME_RATE.
		Application.targetFrameRate = -1;
		Scene.Build();
		Assert.Equal(CSystemConstant.MAX_FRAME_RATE, Application.targetFrameRate);
		Assert.True(Scene.Find("PrisonLadder").activeSelf);
		Assert.False(Scene.Find("PrisonGate").activeSelf);
		Assert.Equal(0.5f, AudioManager.Instance.MusicVolumeInGame);
		Assert.Equal("AreaTheme", MusicPlayer.instance.Playing);
	}
}
