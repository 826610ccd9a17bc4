/*
 * Shows the epilogue on StatRankScript's screen. init_epilog adds the epilogspr text sheet and
 * three full-screen pictures to that renderer and starts the intro music; update_epilog runs once
 * a frame; free_epilog releases the screen. Each page fades in, holds while slowly zooming, and
 * fades out after six seconds or on a fresh touch or validate. After the third page fades,
 * StatRankScript.leave is called.
 */
using UnityEngine;

// After the last level: three pages, a picture and two lines of epilogspr each; a touch or validate turns the page
public static class EpilogScript
{
	const	int		SPR_TEXT = 83;		// after the stat sheet: the six lines, then the three pictures
	const	int		SPR_PICTURE = 89;

	static	int		NumeroPage;
	static	float	Alpha;
	static	float	Hold;
	static	bool	Fading;
	static	bool	MyRebond;

	public	static	void	init_epilog()
	{
		StatRankScript.init_screen();
	SpriteRenderer	Sprite = StatRankScript.Sprite;

		Sprite.AddInfo(epilogsprSpriteInfo.spriteInfo,Resources.Load("epilogspr",typeof(Texture2D)) as Texture2D);
		for (int i=1;i<=3;i++)
			Sprite.AddInfo(SPRSpriteInfo.Blank(1,1280,800),Resources.Load("epilog" + i,typeof(Texture2D)) as Texture2D);

		NumeroPage = 0;
		Alpha = 0.0f;
		Hold = 0.0f;
		Fading = false;
		MyRebond = true;
		GameController.PlayMusic(GameController.MUSIC.MUSIC_intro,false);
	}

	public	static	void	update_epilog()
	{
	float	tf = GameController.DeltaTimeFloat;
	uint	joystk = GameController.runjoy();
	SpriteRenderer	Sprite = StatRankScript.Sprite;

		// MyRebond starts true, so a finger already down must lift before a touch turns the page.
		if (MyRebond)
			MyRebond = TheJoyScript.TouchZone(0,0,1280,800);
		else if (TheJoyScript.TouchZone(0,0,1280,800) || (joystk & 16) != 0)
		{
			MyRebond = true;
			GameController.JoyRebond |= 16;
			Fading = true;
		}

		if (Fading)
		{
			Alpha -= tf;
			if (Alpha <= 0.0f)
			{
				Alpha = 0.0f;
				if (NumeroPage < 2)
				{
					NumeroPage++;
					Hold = 0.0f;
					Fading = false;
				}
				else
					StatRankScript.leave();
			}
		}
		else
		{
			Alpha = Mathf.Min(1.0f,Alpha + tf);
			Hold += tf;
			if (Hold > 6.0f)
				Fading = true;
		}

	// After 6 seconds zoom is 1.06, and the offset of -38.4, -24 keeps the picture centred on 640,
	// 400.
	float	zoom = 1.0f + Hold * 0.01f;

		Sprite.SetRenderingParametersIndex(0);
		Sprite.InsertSCRFullScreenZoomRGB(-640.0f * (zoom - 1.0f),-400.0f * (zoom - 1.0f),SPR_PICTURE + NumeroPage,zoom,new Color(Alpha,Alpha,Alpha,1.0f));
		Sprite.SetRenderingParametersIndex(1);
		for (int i=0;i<2;i++)
		{
		Vector3	pos = new Vector3(640.0f,600.0f + 80.0f * i,0.0f);

			Sprite.Insert2DSprite(pos + new Vector3(3.0f,3.0f,0.0f),new Color(0.0f,0.0f,0.0f,Alpha * 0.5f),SPR_TEXT + NumeroPage * 2 + i);
			Sprite.Insert2DSprite(pos,new Color(1.0f,1.0f,1.0f,Alpha),SPR_TEXT + NumeroPage * 2 + i);
		}
	}

	public	static	void	free_epilog()
	{
		StatRankScript.free_screen();
	}
}
