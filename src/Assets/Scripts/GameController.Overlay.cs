/*
 * Builds the in-game heads-up overlay once per frame by queuing boxes and sprites into the shared
 * SpriteOverlay, switching its rendering parameter index before each group of items.
 * Affiche_Overlay_Cinema draws an optional sliding caption banner plus two cinema strips.
 * Affiche_Overlay draws the online best player and live rank, the touch pad, score, countdown,
 * boss bar or progression readout, gold, gauges and warnings. Besides drawing, Affiche_Overlay
 * advances shared state from the frame time tf: Heros_TimeLeft, LiveRankingPos, WarningMissile,
 * CptGO, DisplayCheckpointCpt and Heros_Arrow_Cpt. Blinking comes from masking VblCounter_Display,
 * so the on and off phases are counted in display frames.
 */
using UnityEngine;

public partial class GameController : MonoBehaviour
{
	/// <summary>
	/// The banner is drawn only when PresentationSpriteText is 0 or more, and that value also picks
	/// the caption sprite, 121 + PresentationSpriteText. Its x is -1000 + 1000 *
	/// PresentationSlider, so a slider of 0 places the 1000-wide box a full width to the left and a
	/// slider of 1 places it at x 0.
	/// </summary>
	private void Affiche_Overlay_Cinema(float tf)
	{
		if (GameController.PresentationSpriteText >= 0)
		{
			// Index 3 is used for the two boxes, and index 1 is restored before the caption
			// sprite.
			GameController.SpriteOverlay.SetRenderingParametersIndex(3);
			this.affiche_barre_col[0] = new Color(1f, 0.7f, 0f, 0.8f);
			this.affiche_barre_col[1] = new Color(1f, 0f, 0f, 0f);
			this.affiche_barre_col[2] = new Color(1f, 0f, 0f, 0.8f);
			this.affiche_barre_col[3] = new Color(1f, 0f, 0f, 0f);
			// The 54-high body of the banner; two of its four corner colors have zero alpha.
			GameController.SpriteOverlay.Insert2DBox(-1000f + 1000f * GameController.PresentationSlider, 640f, 0f, 1000f, 54f, this.affiche_barre_col);
			this.affiche_barre_col[0] = new Color(1f, 1f, 1f, 1f);
			this.affiche_barre_col[1] = new Color(1f, 0f, 0f, 0f);
			this.affiche_barre_col[2] = new Color(1f, 1f, 1f, 1f);
			this.affiche_barre_col[3] = new Color(1f, 0f, 0f, 0f);
			// A 4-high white line drawn over the body, 4 units below its top edge.
			GameController.SpriteOverlay.Insert2DBox(-1000f + 1000f * GameController.PresentationSlider, 644f, 0f, 1000f, 4f, this.affiche_barre_col);
			GameController.SpriteOverlay.SetRenderingParametersIndex(1);
			// The caption stays 20 units inside the left edge of the box, so it moves with the
			// slider.
			GameController.SpriteOverlay.Insert2DSprite(new Vector3(-980f + 1000f * GameController.PresentationSlider, 668f, 0f), new Vector3(1.2f, 1.2f, 1f), 121 + GameController.PresentationSpriteText);
		}
		// Both strips are drawn on every call, whether or not the banner is shown.
		this.affiche_cinema(-4f);
		this.affiche_cinema(708f);
	}

	private void Affiche_Overlay(float tf)
	{
		GameController.SpriteOverlay.SetRenderingParametersIndex(0);
		// The best-player name and the live rank are drawn only when not in local play.
		if (!GameController.DataOption.LocalPlay)
		{
			Vector3 rankScale = new Vector3(0.8f, 0.8f, 1f);
			GameController.SpriteOverlay.Insert2DSprite(new Vector3(250f, 16f, 1f), 119);
			// A value of 0 to 8 hides the name, so it shows for 55 of every 64 frames.
			if ((GameController.VblCounter_Display & 63) > 8)
			{
				float startX = 190f;
				Vector3 letterPos = new Vector3(startX, 44f, 1f);
				for (int i = 0; i < 6; i++)
				{
					int charCode = (int)GameController.DataHighscore[0].Name[i];
					// Letters map from 'A' (65) to 33 and from 'Z' to 58. The digits '0' to '9'
					// are remapped to 16 to 25. A space draws nothing but still moves the cursor
					// 20 units.
					int letterIndex = 33 + (charCode - 65);
					if (charCode >= 48 && charCode <= 57)
					{
						letterIndex = 16 + (charCode - 48);
					}
					if (charCode != 32)
					{
						GameController.SpriteOverlay.Insert2DSprite(letterPos, rankScale, 156 + letterIndex);
					}
					letterPos.x += 20f;
				}
				// After the six letters x has reached 310, and the flag sprite is placed there, 24
				// units higher, at 252 + Country.
				letterPos.y -= 24f;
				GameController.SpriteOverlay.Insert2DSprite(letterPos, 252 + (int)GameController.DataHighscore[0].Country);
			}
			GameController.SpriteOverlay.Insert2DSprite(new Vector3(430f, 16f, 1f), 118);
			Vector3 rankPos = new Vector3(438f, 44f, 1f);
			Color rankColor = new Color(0f, 1f, 0f, 1f);
			// LiveRankingPos is zero-based. Every fourth frame it moves up one place if the hero's
			// score beats the entry just above, so passing several entries takes several steps of
			// four frames.
			if ((GameController.VblCounter_Display & 3) == 0 && GameController.LiveRankingPos > 0 && (long)GameController.Heros_Score > (long)((ulong)GameController.DataHighscore[GameController.LiveRankingPos - 1].Score))
			{
				GameController.LiveRankingPos--;
			}
			// Ranks 1 to 100 are drawn with digit sprites 172 + digit, and each case shifts left
			// to center on x 438. For example, rank 42 has tens 4 and units 2, giving sprites 176
			// and 174 at x 418 and 438. Rank 100 is spelled with 173, 172 and 172.
			if (GameController.LiveRankingPos < 100)
			{
				int rank = GameController.LiveRankingPos + 1;
				if (rank == 100)
				{
					rankPos.x -= 30f;
					GameController.SpriteOverlay.Insert2DSprite(rankPos, rankScale, rankColor, 173);
					rankPos.x += 20f;
					GameController.SpriteOverlay.Insert2DSprite(rankPos, rankScale, rankColor, 172);
					rankPos.x += 20f;
					GameController.SpriteOverlay.Insert2DSprite(rankPos, rankScale, rankColor, 172);
				}
				else if (rank > 9)
				{
					rankPos.x -= 20f;
					int tens = rank / 10;
					int units = rank - tens * 10;
					GameController.SpriteOverlay.Insert2DSprite(rankPos, rankScale, rankColor, 172 + tens);
					rankPos.x += 20f;
					GameController.SpriteOverlay.Insert2DSprite(rankPos, rankScale, rankColor, 172 + units);
				}
				else
				{
					rankPos.x -= 10f;
					GameController.SpriteOverlay.Insert2DSprite(rankPos, rankScale, rankColor, 172 + rank);
				}
			}
			else if ((GameController.VblCounter_Display & 63) > 8)
			{
				rankPos.x -= 20f;
				GameController.SpriteOverlay.Insert2DSprite(rankPos, rankScale, rankColor, 170);
				rankPos.x += 20f;
				GameController.SpriteOverlay.Insert2DSprite(rankPos, rankScale, rankColor, 170);
			}
		}
		// Each direction shares sprite 106, rotated by 0, 90, 180 or 270 degrees for bits 4, 1, 8
		// and 2. A direction is fully opaque while its bit is set and half transparent otherwise.
		// ControllerArrival slides the pad in: at 0 the pad sits at x -30, and at 1 it sits at x
		// 170.
		if (TheJoyScript.TypeController == 1)
		{
			Vector3 padPos = new Vector3(170f - 200f * (1f - TheJoyScript.ControllerArrival), 600f, 0f);
			float alpha;
			if ((TheJoyScript.JoyButton & 4u) != 0u)
			{
				alpha = 1f;
			}
			else
			{
				alpha = 0.5f;
			}
			GameController.SpriteOverlay.Insert2DSprite(padPos, Vector3.one, new Color(1f, 1f, 1f, alpha), 0f, 106);
			if ((TheJoyScript.JoyButton & 1u) != 0u)
			{
				alpha = 1f;
			}
			else
			{
				alpha = 0.5f;
			}
			// The up and down arrows are drawn only when the pad enables them; left and right are
			// always drawn.
			if (TheJoyScript.PadUseUp)
			{
				GameController.SpriteOverlay.Insert2DSprite(padPos, Vector3.one, new Color(1f, 1f, 1f, alpha), 90f, 106);
			}
			if ((TheJoyScript.JoyButton & 8u) != 0u)
			{
				alpha = 1f;
			}
			else
			{
				alpha = 0.5f;
			}
			GameController.SpriteOverlay.Insert2DSprite(padPos, Vector3.one, new Color(1f, 1f, 1f, alpha), 180f, 106);
			if ((TheJoyScript.JoyButton & 2u) != 0u)
			{
				alpha = 1f;
			}
			else
			{
				alpha = 0.5f;
			}
			if (TheJoyScript.PadUseDown)
			{
				GameController.SpriteOverlay.Insert2DSprite(padPos, Vector3.one, new Color(1f, 1f, 1f, alpha), 270f, 106);
			}
			// The buttons start 300 units further right and slide in with the same
			// ControllerArrival factor. Bit 16 lights sprite 96 and bit 32 lights sprite 95.
			Vector3 firstButtonPos = new Vector3(1000f + 300f * (1f - TheJoyScript.ControllerArrival), 650f, 0f);
			Vector3 secondButtonPos = new Vector3(1150f + 300f * (1f - TheJoyScript.ControllerArrival), 500f, 0f);
			if ((TheJoyScript.JoyButton & 16u) != 0u)
			{
				alpha = 1f;
			}
			else
			{
				alpha = 0.5f;
			}
			GameController.SpriteOverlay.Insert2DSprite(firstButtonPos, Vector3.one, new Color(1f, 1f, 1f, alpha), 96);
			if ((TheJoyScript.JoyButton & 32u) != 0u)
			{
				alpha = 1f;
			}
			else
			{
				alpha = 0.5f;
			}
			GameController.SpriteOverlay.Insert2DSprite(secondButtonPos, Vector3.one, new Color(1f, 1f, 1f, alpha), 95);
		}
		GameController.SpriteOverlay.Insert2DSprite(new Vector3(16f, 16f, 0f), 94);
		GameController.SpriteOverlay.Insert2DSprite(new Vector3(750f, 16f, 0f), 23);
		GameController.SpriteOverlay.Insert2DSprite(new Vector3(1080f, 16f, 0f), 24);
		int scoreDivider = 10000000;
		int value = this.Heros_Score_Display;
		ushort digitCount = 0;
		Vector3 digitPos = Vector3.zero;
		Vector3 digitScale = Vector3.one;
		Color digitColor = Color.white;
		// The score is clamped to 8 digits to match the 10000000 starting divider. When
		// conv_number returns no digits, a single 0 is stored so the field is never empty.
		if (value > 99999999)
		{
			value = 99999999;
		}
		digitCount = GameController.conv_number(ref this.a_sc, 0, value, scoreDivider, false);
		if (digitCount == 0)
		{
			this.a_sc[digitCount++] = 0;
		}
		// The score is centered on x 1100 at 38 units per digit. For example, 5 digits span 190
		// units and start at x 1005. The digit sprites are a_sc + 13.
		float width = 38f * (float)digitCount;
		digitPos.x = 1100f - width * 0.5f;
		digitColor.a = 0.8f;
		for (int i = 0; i < (int)digitCount; i++)
		{
			digitPos.y = 90f;
			digitPos.z = 0f;
			GameController.SpriteOverlay.Insert2DSprite(digitPos, digitScale, digitColor, this.a_sc[i] + 13);
			digitPos.x += 38f;
		}
		// The countdown loses tf converted to whole milliseconds, and only while Heros_Time_Is_On.
		// It is clamped at 0.
		if (GameController.Heros_Time_Is_On)
		{
			GameController.Heros_TimeLeft -= (int)(tf * 1000f);
			if (GameController.Heros_TimeLeft < 0)
			{
				GameController.Heros_TimeLeft = 0;
			}
		}
		// Milliseconds are split into minutes, seconds and hundredths, with sprite 10 as the
		// separator. For example, 125430 gives 0,2,10,0,5,10,4,3, that is 02, 05 and 43. This
		// reuses a_sc after the score loop has finished with it.
		value = GameController.Heros_TimeLeft;
		int digit = value / 600000;
		this.a_sc[0] = 0 + digit;
		value -= digit * 10 * 60 * 1000;
		digit = value / 60000;
		this.a_sc[1] = 0 + digit;
		value -= digit * 60 * 1000;
		this.a_sc[2] = 10;
		digit = value / 10000;
		this.a_sc[3] = 0 + digit;
		value -= digit * 10 * 1000;
		digit = value / 1000;
		this.a_sc[4] = 0 + digit;
		value -= digit * 1 * 1000;
		this.a_sc[5] = 10;
		value /= 10;
		digit = value / 10;
		this.a_sc[6] = 0 + digit;
		value -= digit * 10;
		this.a_sc[7] = 0 + value;
		digitScale.x = 0.8f;
		// 217.6 is the total advance of the eight glyphs: four steps of 24 and four of 30.4. It
		// centers the timer on x 770.
		width = 217.6f;
		digitPos.x = 770f - width * 0.5f;
		// Under 30 seconds the timer turns red; it keeps the 0.8 alpha set for the score.
		if (GameController.Heros_TimeLeft < 30000)
		{
			digitColor.r = 1f;
			digitColor.g = 0f;
			digitColor.b = 0f;
		}
		for (int i = 0; i < 8; i++)
		{
			digitPos.y = 70f;
			digitPos.z = 0f;
			GameController.SpriteOverlay.Insert2DSprite(digitPos, digitScale, digitColor, this.a_sc[i]);
			// The narrower 24-unit step follows each separator and the digit just before it.
			if (i == 5 || i == 2 || i == 1 || i == 4)
			{
				digitPos.x += 24f;
			}
			else
			{
				digitPos.x += 30.4f;
			}
		}
		if (GameController.BossSpr >= 0)
		{
			// The boss bar is drawn only while the hero has energy. The displayed ratio eases
			// toward the real one at tf * 0.5 per frame, but it snaps to the real ratio once that
			// reaches zero or below.
			if (GameController.Heros_Energy > 0)
			{
				float ratio = (float)GameController.BossEnergieCurrent / (float)GameController.BossEnergieMax;
				if (ratio > 0f)
				{
					GameController.BossEnergieDisplay = Mathf.Lerp(GameController.BossEnergieDisplay, ratio, tf * 0.5f);
				}
				else
				{
					GameController.BossEnergieDisplay = ratio;
				}
				if (GameController.BossEnergieDisplayImpact > 0)
				{
					GameController.BossEnergieDisplayImpact--;
				}
				GameController.SpriteOverlay.Insert2DSprite(new Vector3(1212f, 720f, 0f), new Color(1f, 1f, 1f, 0.9f), GameController.BossSpr);
				this.affiche_boss_barre(1212f, 680f, 28f, 500f, GameController.BossEnergieDisplay);
			}
		}
		else
		{
			// Without a boss, the scroll offset cycles over 64 frames and feeds the scrolling
			// strip sprite 328.
			float scroll = (float)(GameController.VblCounter_Display & 63);
			scroll /= 62f;
			GameController.SpriteOverlay.Insert2DSprite(new Vector3(1140f, 160f, 0f), 25);
			GameController.SpriteOverlay.InsertSCR(new Vector3(1076f, 180f, 0f), new Color(1f, 1f, 1f, 0.8f), new Vector2(scroll, 0f), 328);
			GameController.SpriteOverlay.Insert2DSprite(new Vector3(1140f, 212f, 0f), 26);
			// Leading zeros are dropped for thousands and hundreds, but tens is always kept. It is
			// followed by sprite 11, the units digit and sprite 12. For example, 457 gives
			// 4,5,11,7,12 and 5 gives 0,11,5,12.
			value = GameController.Heros_Progression;
			digitCount = 0;
			digit = value / 1000;
			if (digit > 0)
			{
				this.a_sc[digitCount++] = 0 + digit;
			}
			value -= digit * 1000;
			digit = value / 100;
			if (digit > 0 || digitCount > 0)
			{
				this.a_sc[digitCount++] = 0 + digit;
			}
			value -= digit * 100;
			digit = value / 10;
			this.a_sc[digitCount++] = 0 + digit;
			value -= digit * 10;
			this.a_sc[digitCount++] = 11;
			this.a_sc[digitCount++] = 0 + value;
			this.a_sc[digitCount++] = 12;
			// The width is scaled by 0.6 to center the readout on x 1154. A 22.8 step is 38 * 0.6,
			// and sprite 11 takes only 18.
			width = 38f * (float)(digitCount - 1) + 30f;
			digitPos.x = 1154f - width * 0.5f * 0.6f;
			digitPos.y = 230f;
			digitColor.r = 0.2f;
			digitColor.g = 0.3f;
			digitColor.b = 0.2f;
			digitColor.a = 1f;
			digitScale.x = 0.6f;
			digitScale.y = 0.8f;
			GameController.SpriteOverlay.SetRenderingParametersIndex(6);
			for (int i = 0; i < (int)digitCount; i++)
			{
				GameController.SpriteOverlay.Insert2DSprite(digitPos, digitScale, digitColor, this.a_sc[i]);
				if (this.a_sc[i] == 11)
				{
					digitPos.x += 18f;
				}
				else
				{
					digitPos.x += 22.800001f;
				}
			}
		}
		GameController.SpriteOverlay.SetRenderingParametersIndex(1);
		// Gold is capped at 999 and drawn left-aligned from x 220, using sprites digit + 61.
		value = GameController.Heros_Gold;
		if (value > 999)
		{
			value = 999;
		}
		digitCount = GameController.conv_number(ref this.a_sc, 0, value, 100, false);
		if (digitCount == 0)
		{
			this.a_sc[digitCount++] = 0;
		}
		width = 28f * (float)digitCount;
		digitPos.x = 220f;
		digitPos.y = 138f;
		digitPos.z = 0f;
		digitColor.r = 1f;
		digitColor.g = 0.8f;
		digitColor.b = 0f;
		digitColor.a = 1f;
		digitScale.x = 0.5f;
		digitScale.y = 0.7f;
		for (int i = 0; i < (int)digitCount; i++)
		{
			GameController.SpriteOverlay.Insert2DSprite(digitPos, digitScale, digitColor, this.a_sc[i] + 1 + 60);
			digitPos.x += 28f;
		}
		GameController.SpriteOverlay.SetRenderingParametersIndex(4);
		// Energy, shield and lock bars each pass their current value, its paired _nb value, a row
		// position and an RGB tint.
		this.affiche_barre(GameController.Heros_Energy, GameController.Heros_Energy_nb, 170f, 58f, 1f, 0f, 0.25f);
		this.affiche_barre(GameController.Heros_Shield, GameController.Heros_Shield_nb, 170f, 78f, 0f, 0.6f, 1f);
		this.affiche_barre(GameController.Heros_Lock, GameController.Heros_Lock_nb, 170f, 100f, 0f, 1f, 0.25f);
		GameController.SpriteOverlay.SetRenderingParametersIndex(2);
		// The level icon is 101 + (5 - level) with level = (335 - _nb) / 35. For example, _nb 300
		// gives level 1, sprite 105, and _nb 160 gives level 5, sprite 101. A level of 0 or less
		// draws no icon.
		int levelCount = (335 - GameController.Heros_Energy_nb) / 35;
		if (levelCount > 0)
		{
			GameController.SpriteOverlay.Insert2DSprite(new Vector3(520f, 66f, 0f), new Vector3(1f, 1f, 1f), new Color(1f, 1f, 1f, 0.8f), 101 + (5 - levelCount));
		}
		levelCount = (335 - GameController.Heros_Shield_nb) / 35;
		if (levelCount > 0)
		{
			GameController.SpriteOverlay.Insert2DSprite(new Vector3(520f, 86f, 0f), new Vector3(1f, 1f, 1f), new Color(1f, 1f, 1f, 0.8f), 101 + (5 - levelCount));
		}
		levelCount = (335 - GameController.Heros_Lock_nb) / 35;
		if (levelCount > 0)
		{
			GameController.SpriteOverlay.Insert2DSprite(new Vector3(520f, 108f, 0f), new Vector3(1f, 1f, 1f), new Color(1f, 1f, 1f, 0.8f), 101 + (5 - levelCount));
		}
		// Each language owns a block of 10 sprites. The empty-shield and empty-lock labels blink
		// 16 frames on and 16 off.
		int languageOffset = (int)GameController.DataOption.Language * 10;
		if (GameController.Heros_Shield == 0 && (GameController.VblCounter_Display & 31) < 16)
		{
			GameController.SpriteOverlay.Insert2DSprite(new Vector3(180f, 86f, 0f), new Vector3(0.4f, 0.4f, 1f), new Color(0f, 0.5f, 1f, 1f), 78 + languageOffset);
		}
		if (GameController.Heros_Lock == 0 && (GameController.VblCounter_Display & 31) < 16)
		{
			GameController.SpriteOverlay.Insert2DSprite(new Vector3(240f, 108f, 0f), new Vector3(0.4f, 0.4f, 1f), new Color(0f, 1f, 0.5f, 1f), 74 + languageOffset);
		}
		GameController.SpriteOverlay.SetRenderingParametersIndex(1);
		// Hit-bonus and comment handling run every frame; the on-screen hit bonus is drawn only
		// while its counter is nonzero.
		this.gere_hit_bonus();
		this.gere_commentaire_bonus();
		if (GameController.Hit_Bonus_Cpt != 0)
		{
			this.affiche_onscreen_hit_bonus();
		}
		// While the plasma gun is in use, its icon and a level bar out of 100 are drawn. Index 1
		// is then restored for the sprites that follow.
		int plasmaLevel = GameController.TheHeroScript.PlasmaGunInUse();
		if (plasmaLevel > 0)
		{
			GameController.SpriteOverlay.Insert2DSprite(new Vector3(770f, 140f, 0f), new Vector3(0.5f, 0.5f, 1f), new Color(1f, 1f, 1f, 1f), 113);
			this.affiche_barre(plasmaLevel, 100, 720f, 208f, 0f, 0.5f, 1f);
			GameController.SpriteOverlay.SetRenderingParametersIndex(1);
		}
		// Low-energy warning, shown only for energy from 1 to 23, and visible 12 of every 16
		// frames.
		if (GameController.Heros_Energy > 0 && GameController.Heros_Energy < 24 && (GameController.VblCounter_Display & 15) > 3)
		{
			GameController.SpriteOverlay.Insert2DSprite(new Vector3(1090f, 125f, 0f), new Vector3(0.4f, 0.4f, 1f), new Color(1f, 1f, 1f, 1f), 117);
		}
		// The missile warning is skipped while the plasma icon is shown. It blinks 4 frames on and
		// 4 off, plays its sound once per 64 frames unless on a turret, and uses up one count per
		// call.
		if (GameController.WarningMissile > 0 && plasmaLevel == 0)
		{
			if ((GameController.VblCounter_Display & 7) > 3)
			{
				GameController.SpriteOverlay.Insert2DSprite(new Vector3(770f, 132f, 0f), new Vector3(0.5f, 0.5f, 1f), new Color(1f, 1f, 1f, 1f), 107);
			}
			if ((GameController.VblCounter_Display & 63) == 0 && !GameController.TheHeroScript.OnTourelle)
			{
				PlayUISound(this.SOUND_warningmissile, 0.6f, 1f);
			}
			GameController.WarningMissile--;
		}
		// The go prompt needs the hero on foot on the ground and alive, no plasma gun in use, and
		// no enemy present or left to come. Otherwise the 2-second delay and the sound flag are
		// reset.
		if (GameController.MustBeOnGround && GameController.TheHeroScript.OnGround && !GameController.TheHeroScript.OnBike && !GameController.TheHeroScript.OnBuggy && !GameController.TheHeroScript.OnSkate && !GameController.TheHeroScript.OnTourelle && GameController.Global_Nb_Enenmy_Ground == 0 && GameController.Global_Nb_Enemy == 0 && GameController.Maximum_Nb_Enemy == 0 && GameScript.groundMAXtoCome == 0 && GameController.Heros_Energy > 0 && plasmaLevel == 0)
		{
			if ((GameController.VblCounter_Display & 63) < 32)
			{
				GameController.TheHeroScript.DrawFleche();
			}
			GameController.CptGO -= tf;
			if (GameController.CptGO <= 0f)
			{
				GameController.CptGO = 0f;
				// After the delay, GoSoundFlag waits for frame 0 of a 128-frame cycle so that the
				// sound and image start in step. The sound plays at frames 0 and 30, and sprite
				// 114 shows for frames 0 to 19 and 30 to 54.
				int frame = GameController.VblCounter_Display & 127;
				if (frame == 0)
				{
					GameController.GoSoundFlag = true;
				}
				if (GameController.GoSoundFlag)
				{
					if (frame == 0 || frame == 30)
					{
						PlayUISound(this.SOUND_go, 1f, 1f);
					}
					if ((frame >= 0 && frame < 20) || (frame >= 30 && frame < 55))
					{
						GameController.SpriteOverlay.Insert2DSprite(new Vector3(770f, 132f, 0f), new Vector3(1f, 1f, 1f), new Color(1f, 1f, 1f, 1f), 114);
					}
				}
			}
		}
		else
		{
			GameController.CptGO = 2f;
			GameController.GoSoundFlag = false;
		}
		// The wrong-way sprite needs more than 2 on WrongWay_Cpt while on the buggy, and shows for
		// 23 of every 32 frames.
		if (GameController.TheHeroScript.OnBuggy && GameController.WrongWay_Cpt > 2f)
		{
			int blinkFrame = GameController.VblCounter_Display & 127;
			if ((blinkFrame & 31) > 8)
			{
				GameController.SpriteOverlay.Insert2DSprite(new Vector3(640f, 300f, 0f), new Vector3(1f, 1f, 1f), new Color(1f, 1f, 1f, 1f), 116);
			}
		}
		// The checkpoint sprite flickers on alternate frames until the counter reaches zero.
		if (GameController.DisplayCheckpointCpt > 0f)
		{
			if ((GameController.VblCounter_Display & 1) == 0)
			{
				GameController.SpriteOverlay.Insert2DSprite(new Vector3(640f, 400f, 0f), new Vector3(1f, 1f, 1f), new Color(1f, 1f, 1f, 1f), 120);
			}
			GameController.DisplayCheckpointCpt -= tf;
		}
		// Directions 0 to 7 step by 45 degrees from -90. The offset grows with Heros_Arrow_Cpt:
		// 160 units on straight moves and 80 per axis on diagonals. For example, direction 2 at
		// 1.0 draws at x 800. Any other value draws unrotated at the center.
		if (GameController.Heros_Arrow >= 0)
		{
			Vector3 arrowOffset = Vector3.zero;
			float arrowAngle = 0f;
			switch (GameController.Heros_Arrow)
			{
			case 0:
				arrowOffset.y = -GameController.Heros_Arrow_Cpt * 160f;
				arrowAngle = -90f;
				break;
			case 1:
				arrowOffset.x = GameController.Heros_Arrow_Cpt * 80f;
				arrowOffset.y = -GameController.Heros_Arrow_Cpt * 80f;
				arrowAngle = -45f;
				break;
			case 2:
				arrowOffset.x = GameController.Heros_Arrow_Cpt * 160f;
				arrowAngle = 0f;
				break;
			case 3:
				arrowOffset.x = GameController.Heros_Arrow_Cpt * 80f;
				arrowOffset.y = GameController.Heros_Arrow_Cpt * 80f;
				arrowAngle = 45f;
				break;
			case 4:
				arrowOffset.y = GameController.Heros_Arrow_Cpt * 160f;
				arrowAngle = 90f;
				break;
			case 5:
				arrowOffset.x = -GameController.Heros_Arrow_Cpt * 80f;
				arrowOffset.y = GameController.Heros_Arrow_Cpt * 80f;
				arrowAngle = 135f;
				break;
			case 6:
				arrowOffset.x = -GameController.Heros_Arrow_Cpt * 160f;
				arrowAngle = 180f;
				break;
			case 7:
				arrowOffset.x = -GameController.Heros_Arrow_Cpt * 80f;
				arrowOffset.y = -GameController.Heros_Arrow_Cpt * 80f;
				arrowAngle = 225f;
				break;
			}
			Vector3 arrowPos = new Vector3(640f, 400f, 0f);
			arrowPos += arrowOffset;
			GameController.SpriteOverlay.SetRenderingParametersIndex(6);
			GameController.SpriteOverlay.Insert2DSprite(arrowPos, Vector3.one, Color.white, arrowAngle, 100);
			// The counter gains 2 per second and wraps at 1.5, so the arrow repeats its sweep
			// every 0.75 seconds.
			GameController.Heros_Arrow_Cpt += tf * 2f;
			if (GameController.Heros_Arrow_Cpt > 1.5f)
			{
				GameController.Heros_Arrow_Cpt -= 1.5f;
			}
		}
	}
}
