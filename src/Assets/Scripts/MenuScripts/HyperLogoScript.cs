/*
 * Plays a logo movie and then leaves the screen: init_logo plays logoMovieFile full screen with a
 * control mode picked by type, and update_logo asks GameController to exit with a fade once more
 * than one second of frame time has passed.
 */
using UnityEngine;

public static class HyperLogoScript
{
    public static void init_logo(string logoMovieFile, int type)
    {
        GameController.InitPhaseGameDone = true;

        GameController.VblCounter_Display = 0;
        logot = 0.0f;

        MaterialManager.ResetMaterialManager();

        // Types 0, 1 and 2 select hidden, cancel-on-input and minimal controls; any other value
        // plays no movie.
        switch (type)
        {
            case 0:
                Handheld.PlayFullScreenMovie(logoMovieFile, Color.black, FullScreenMovieControlMode.Hidden);
                break;
            case 1:
                Handheld.PlayFullScreenMovie(logoMovieFile, Color.black, FullScreenMovieControlMode.CancelOnInput);
                break;
            case 2:
                Handheld.PlayFullScreenMovie(logoMovieFile, Color.black, FullScreenMovieControlMode.Minimal);
                break;
        }
    }

    public static void update_logo()
    {
        logot += GameController.DeltaTimeFloat;
        if (logot > 1.0f)
        {
            if (GameController.WantExit == false)
            {
                GameController.WantExit = true;
                GameController.SpeedFade = 1.0f;
            }
        }
    }

    public static void free_logo()
    {

    }

    static float logot;
}
