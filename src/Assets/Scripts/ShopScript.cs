/*
 * Runs the shop on the screen setup it shares with StatRankScript: init_shop, then update_shop
 * every frame, then free_shop. Line selects one of ten rows: rows 0..8 are goods and row 9 leaves.
 * The pad or a touch moves Line; fire, or a second touch on the same row, calls choose, which buys
 * or leaves. Buy checks the gold and the level, takes the price and raises the item. Every frame
 * redraws all rows with their level cells and prices, and a refused buy flashes the selected row
 * red.
 */
using UnityEngine;

// Between levels: the gold buys upgrades of the robot (the skins' low byte; their high bytes are bought credits, not sold here),
// longer energy / shield / lock bars (35 a step up to the HUD's 335) and super weapons
public static class ShopScript
{
	const	int		NB_LINE = 10;		// nine goods and "done"
	/// <summary>
	/// Price and MaxLevel are indexed by item 0..8, in the order GetLevel reads them.
	/// </summary>
	static	int[]	Price = { 300, 300, 300, 100, 100, 100, 150, 150, 150 };
	static	int[]	MaxLevel = { 3, 3, 3, 5, 5, 5, 9, 9, 9 };

	static	int		Line;
	static	float	Flash;
	static	bool	TouchRebond;

	// the level an item has reached
	static	int	GetLevel(int item)
	{
		switch (item)
		{
			case 0:	return GameController.Heros_Skin_Defense & 0xff;
			case 1:	return GameController.Heros_Skin_Speed & 0xff;
			case 2:	return GameController.Heros_Skin_Weapon;
			// Bars start at 160 and grow 35 a step: 160 is level 0, 230 is level 2, and 335 is
			// level 5.
			case 3:	return (GameController.Heros_Energy_nb - 160) / 35;
			case 4:	return (GameController.Heros_Shield_nb - 160) / 35;
			case 5:	return (GameController.Heros_Lock_nb - 160) / 35;
		}
		// Items 6..8 read the super weapon entries 0..2.
		return GameController.Heros_Super_Weapon[item - 6];
	}

	// false (and a refusal) when the gold does not cover it or the item is at its top
	public	static	bool	Buy(int item)
	{
		if (GameController.Heros_Gold < Price[item] || GetLevel(item) >= MaxLevel[item])
		{
			Flash = 1.0f;
			GameController.PlayUISound(GameController.GCO.SOUND_choc,0.5f,1.0f);
			return false;
		}
		GameController.Heros_Gold -= Price[item];
		switch (item)
		{
			// Adding 1 to the whole skin value raises its low byte; MaxLevel keeps that byte at 3
			// at most, so it never carries into the high bytes.
			case 0:	GameController.Heros_Skin_Defense++;		break;
			case 1:	GameController.Heros_Skin_Speed++;			break;
			case 2:	GameController.Heros_Skin_Weapon++;			break;
			case 3:	GameController.Heros_Energy_nb += 35;		break;
			case 4:	GameController.Heros_Shield_nb += 35;		break;
			case 5:	GameController.Heros_Lock_nb += 35;			break;
			default:	GameController.Heros_Super_Weapon[item - 6]++;	break;
		}
		GameController.PlayUISound(GameController.GCO.SOUND_coin,0.5f,1.0f);
		return true;
	}

	public	static	void	init_shop()
	{
		StatRankScript.init_screen();
		Line = 0;
		Flash = 0.0f;
		TouchRebond = true;
		GameController.PlayMusic(GameController.MUSIC.MUSIC_stat,true);
	}

	static	void	choose()
	{
		// Row 9 (NB_LINE - 1) is done; any other row is an item index.
		if (Line == NB_LINE - 1)
			StatRankScript.leave();
		else
			Buy(Line);
	}

	public	static	void	update_shop()
	{
	float	tf = GameController.DeltaTimeFloat;
	uint	joystk = GameController.runjoy();
	SpriteRenderer	Sprite = StatRankScript.Sprite;

		StatRankScript.update_screen(tf);
		Sprite.Insert2DSprite(new Vector3(640.0f,60.0f,0.0f),1);
		StatRankScript.draw_number(1080.0f,60.0f,GameController.Heros_Gold,new Color(1.0f,0.8f,0.0f,1.0f));

		if (GameController.WantExit == false)
		{
			// The selection stops at the first and last rows instead of wrapping.
			if ((joystk & 1) != 0 && Line > 0)
			{
				GameController.JoyRebond |= 1;
				Line--;
				GameController.PlayUISound(GameController.GCO.SOUND_button,0.5f,1.0f);
			}
			if ((joystk & 2) != 0 && Line < NB_LINE - 1)
			{
				GameController.JoyRebond |= 2;
				Line++;
				GameController.PlayUISound(GameController.GCO.SOUND_button,0.5f,1.0f);
			}
			if ((joystk & 16) != 0)
			{
				GameController.JoyRebond |= 16;
				choose();
			}
			// a line touched once is selected, touched again it is chosen
			if (TouchRebond)
				TouchRebond = TheJoyScript.TouchZone(0,0,1280,800);
			else for (int i=0;i<NB_LINE;i++)
				if (TheJoyScript.TouchZone(200,110 + 56 * i,880,56))
				{
					// The finger must lift from the screen before another touch counts, so a held
					// finger acts only once.
					TouchRebond = true;
					if (Line == i)
						choose();
					else
					{
						Line = i;
						GameController.PlayUISound(GameController.GCO.SOUND_button,0.5f,1.0f);
					}
				}
			// The next button or back leaves without buying.
			if (StatRankScript.ManageButton(tf) || PauseScript.BackHasBeenPressed)
				StatRankScript.leave();
		}

		// Flash falls by 2 a second, so a refusal fades from red alpha 1 to nothing in half a
		// second.
		Flash -= tf * 2.0f;
		if (Flash < 0.0f)
			Flash = 0.0f;
	// The selected row pulses between alpha 0.35 and 0.25, switching every 16 display frames.
	float	pulse = ((GameController.VblCounter_Display & 31) < 16) ? 0.35f : 0.25f;

		for (int i=0;i<NB_LINE;i++)
		{
		float	y = 110.0f + 56.0f * i;
		Color	c = new Color(0.0f,0.0f,0.0f,0.4f);

			if (i == Line)
				c = (Flash > 0.0f) ? new Color(1.0f,0.0f,0.0f,Flash) : new Color(1.0f,1.0f,1.0f,pulse);
			Sprite.SetRenderingParametersIndex(4);
			Sprite.Insert2DBox(200.0f,y + 2.0f,0.0f,880.0f,52.0f,c);
			// Row 9 has no cells and no price; cell l is blue when l < level, e.g. energy at level
			// 2 fills two of five.
			if (i < NB_LINE - 1)
				for (int l=0;l<MaxLevel[i];l++)
					Sprite.Insert2DBox(560.0f + 28.0f * l,y + 16.0f,0.0f,20.0f,24.0f,(l < GetLevel(i)) ? new Color(0.2f,0.6f,1.0f,1.0f) : new Color(0.3f,0.3f,0.3f,1.0f));
			Sprite.SetRenderingParametersIndex(0);
			Sprite.Insert2DSprite(new Vector3(340.0f,y + 28.0f,0.0f),29 + i);
			if (i < NB_LINE - 1)
				StatRankScript.draw_number(1060.0f,y + 28.0f,Price[i],(GameController.Heros_Gold >= Price[i]) ? Color.white : Color.grey);
		}
	}

	public	static	void	free_shop()
	{
		StatRankScript.free_screen();
	}
}
