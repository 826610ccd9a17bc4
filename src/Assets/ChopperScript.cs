/*
 * Drives one bike object through a five-step life held in Etat. It drops from 500 units above the
 * terrain onto a point of the path, then spins and blinks on the ground until the hero comes
 * within reach. While ridden it copies the hero's position and rotation, and after BikeExplode it
 * slides, spins and blows up. Init must run after Awake before each use, and StartMotor starts the
 * looping engine sound whose pitch LateUpdate eases toward MotorPitch. A locked pooled audio
 * channel carries the slide sound while SlideCpt is above 0.1; LateUpdate and FreeBike hand it
 * back by clearing its PoolAudioSourceLocked flag.
 */
using UnityEngine;

public class ChopperScript : MonoBehaviour
{
    /// <summary>
    /// Position along the path in thousandths: Init divides it by 1000, so 250 places the bike a
    /// quarter of the way along, and state 1 compares it with GameController.GroundZoneCheckPoint.
    /// </summary>
    public int RomProgression;
    /// <summary>
    /// Per-state counter: fall progress from 0 to 1 in state 0, and elapsed game time in state 4.
    /// </summary>
    public float Cptf;
    /// <summary>
    /// 0 falling, 1 waiting, 2 mounting, 3 ridden, 4 sliding to the explosion; only LateUpdate's
    /// switch and BikeExplode advance it.
    /// </summary>
    public int Etat;
    public Quaternion CurrentOrientation;
    private ChangeShaderCollider cs;
    private GameObject RoueAV;
    private GameObject RoueAR;
    public float MotorPitch;
    public float CurrentMotorPitch;
    private bool MotorOn;
    /// <summary>
    /// Index into GameController.PoolAudioSource of the channel holding the slide sound, or -1 when
    /// none is held.
    /// </summary>
    private int ChannelLocked;
    /// <summary>
    /// Slide sound strength: set to 1 by BikeExplode, decays in real time, and the channel is
    /// released once it is 0.1 or less.
    /// </summary>
    public float SlideCpt;
    private Vector3 Speed;
    /// <summary>
    /// Set only when LateUpdate itself paused the engine sound, so playback is restarted once after
    /// the pause ends.
    /// </summary>
    private bool SoundPaused;
    private AudioSource laudio;

    void Awake()
    {
        cs = new ChangeShaderCollider(gameObject, "chopper", GetInstanceID(), ChangeShaderCollider.ShaderType.ORIGINAL, false);
        RoueAV = GameController.GetChild(gameObject, "front");
        RoueAR = GameController.GetChild(gameObject, "rear");
        MotorOn = false;
        laudio = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Finds the path plane at romprog thousandths, places the bike 500 units above the terrain
    /// base height at its centre and clears the state so the state 0 fall starts over.
    /// </summary>
    public void Init(int romprog)
    {
        cs.ResetGlobalVar();
        MovementPathData pathData = default(MovementPathData);
        RomProgression = romprog;
        pathData.indexToLeftPathPlane = 0;
        GameController.pathManager.CalculatePathPlaneAtPathPercentage(ref pathData, RomProgression / 1000f, pathData.indexToLeftPathPlane);
        Vector3 startPos = pathData.pathPlane.planeCenter;
        startPos.y = GameController.TheTerrainScript.GetBaseY(ref startPos);
        // This height equals the +500 offset at Cptf 0 in state 0, so the first frame of the fall
        // does not jump.
        startPos.y = startPos.y + 500;
        transform.position = startPos;
        // LateUpdate writes CurrentOrientation to the transform every frame, so it must be reset
        // together with the rotation.
        transform.rotation = CurrentOrientation = Quaternion.identity;
        Cptf = 0;
        Etat = 0;
        ChannelLocked = -1;
        SlideCpt = 0;
        SoundPaused = false;
    }

    /// <summary>
    /// MotorPitch and CurrentMotorPitch start equal to the clip pitch, so LateUpdate's easing
    /// begins from 0.5 with no jump.
    /// </summary>
    public void StartMotor()
    {
        laudio.clip = GameController.GCO.SOUND_engine;
        laudio.volume = 0.5f * GameController.DataOption.SfxVolume;
        laudio.pitch = 0.5f;
        MotorPitch = CurrentMotorPitch = 0.5f;
        laudio.loop = true;
        laudio.Play();
        MotorOn = true;
    }

    public void StopMotor()
    {
        laudio.Stop();
        MotorOn = false;
    }

    /// <summary>
    /// Post-multiplying adds n degrees about each wheel's own X axis, relative to its current
    /// orientation.
    /// </summary>
    private void RotateRoue(float n)
    {
        Quaternion rot = RoueAV.transform.rotation;
        RoueAV.transform.rotation = rot * Quaternion.Euler(n, 0, 0);
        rot = RoueAR.transform.rotation;
        RoueAR.transform.rotation = rot * Quaternion.Euler(n, 0, 0);
    }

    /// <summary>
    /// Used at the end of state 4 and when BikeExplode is told not to explode; deactivates the bike
    /// with all its children after releasing the slide channel and stopping the engine.
    /// </summary>
    public void FreeBike()
    {
        if (ChannelLocked >= 0)
        {
            AudioSource slideAudio = GameController.PoolAudioSource[ChannelLocked].GetComponent<AudioSource>();
            slideAudio.Stop();
            slideAudio.loop = false;
            GameController.PoolAudioSourceLocked[ChannelLocked] = false;
            ChannelLocked = -1;
        }
        StopMotor();
        gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// With explode true, switches to state 4 carrying only the horizontal part of sp as slide
    /// velocity, and sets SlideCpt to 1 so slide sound and smoke start; otherwise the bike is freed
    /// at once.
    /// </summary>
    public void BikeExplode(Vector3 sp, bool explode)
    {
        if (explode)
        {
            sp.y = 0;
            Speed = sp;
            Cptf = 0;
            Etat = 4;
            SlideCpt = 1;
        }
        else
        {
            FreeBike();
        }
    }

    void LateUpdate()
    {
        // While either screen is active nothing moves and the engine sound is paused.
        if (PauseScript.PauseStatus > 0 || ContinueScript.ContinueStatus > 0)
        {
            if (laudio != null && laudio.isPlaying)
            {
                SoundPaused = true;
                laudio.Pause();
            }
            return;
        }
        if (SoundPaused)
        {
            SoundPaused = false;
            laudio.Play();
        }

        Vector3 pos = transform.position;
        float dt = GameController.DeltaTimeFloat;
        float dtReal = GameController.DeltaTimeFloatReal;
        bool drawShadow = false;

        switch (Etat)
        {
            case 0:     // falling down from the sky
                // Lerping toward 1.1 rather than 1 makes Cptf cross 1 in finite time: each step
                // covers dt of the remaining gap, so from 0 at dt 0.02 it first reaches 0.022.
                Cptf = Mathf.Lerp(Cptf, 1.1f, dt);
                if (Cptf > 1)
                {
                    Etat = 1;
                    Cptf = 1;
                }
                // 500 units above the terrain base at Cptf 0 and exactly on it at Cptf 1; the base
                // is re-read each frame.
                pos.y = GameController.TheTerrainScript.GetBaseY(ref pos) + 500 - 500 * Cptf;
                CurrentOrientation *= Quaternion.Euler(0, dt * 90, 0);
                drawShadow = true;
                break;
            case 1:     // on the ground, blinking, wait for the hero
                // One displayed frame in sixteen draws the bike flat white, which makes it blink.
                if ((GameController.VblCounter_Display & 15) == 0)
                    cs.SetShader(ChangeShaderCollider.ShaderType.FLATCOLOR, Color.white, false);
                else
                    cs.SetShader(ChangeShaderCollider.ShaderType.ORIGINAL, Color.white, false);
                CurrentOrientation *= Quaternion.Euler(0, dt * 90, 0);
                drawShadow = true;
                // The bike can only be taken when its path position is not past the ground zone
                // checkpoint, or when that checkpoint is -1.
                if (RomProgression <= GameController.GroundZoneCheckPoint || GameController.GroundZoneCheckPoint == -1)
                {
                    if (GameController.Heros_Energy > 0)
                    {
                        float dist = (pos - GameController.TheHeros.transform.position).magnitude;
                        // With the hero alive and within 50 units, the hero script is told to
                        // mount and the original shader is restored so the bike does not stay
                        // white.
                        if (dist < 50)
                        {
                            Etat = 2;
                            GameController.TheHeroScript.choisi_etat_ride_bike();
                            cs.SetShader(ChangeShaderCollider.ShaderType.ORIGINAL, Color.white, false);
                        }
                    }
                }
                break;
            case 2:     // hero is getting on the bike
                drawShadow = true;
                pos = GameController.TheHeros.transform.position;
                CurrentOrientation = GameController.TheHeros.transform.rotation;
                // The bike counts as ridden only once the hero script reports
                // ETAT_ROBOT_STATIC_BIKE.
                if (GameController.TheHeroScript.Etat == HeroScript.StateRobot.ETAT_ROBOT_STATIC_BIKE)
                    Etat = 3;
                break;
            case 3:     // hero rides the bike
                drawShadow = true;
                // Wheel turn in degrees is the absolute forward speed times 30 times dt: speed.z
                // 10 at dt 0.02 turns each wheel 6 degrees.
                RotateRoue(Mathf.Abs(GameController.TheHeroScript.Speed.z) * 30 * dt);
                pos = GameController.TheHeros.transform.position;
                CurrentOrientation = GameController.TheHeros.transform.rotation;
                break;
            case 4:     // bike slides and explodes
                pos += Speed * dt;
                // Each frame removes dt*0.25 of the remaining velocity, 0.5% at dt 0.02.
                Speed = Vector3.Lerp(Speed, Vector3.zero, dt * 0.25f);
                MotorPitch = 1 + Random.value * 0.3f;
                Cptf += dt;
                // Yaw and roll change by 12 degrees per second of Cptf, so the bike has turned 12
                // degrees when it blows up.
                float angleY = -Cptf * 12;
                float angleZ = Cptf * 12;
                CurrentOrientation = Quaternion.Euler(0, angleY, angleZ);
                // After one second of game time come the explosion, two 3D sounds and a camera
                // shock; returning after FreeBike skips the transform write on the now inactive
                // object.
                if (Cptf > 1)
                {
                    GameController.InsertNewExplo(pos, 3, 3);
                    GameController.PlayExtra3D(pos, GameController.GCO.SOUND_explo, 1, 0.5f + Random.value * 0.5f);
                    GameController.PlayExtra3D(pos, GameController.GCO.SOUND_glass, 0.8f, 0.8f);
                    GameController.TheCameraScript.SetCameraChoc3D(pos, 2, 2);
                    FreeBike();
                    return;
                }
                break;
        }

        if (MotorOn)
        {
            // Easing at rate dt*3 smooths the random pitch targets of state 4 instead of stepping
            // between them.
            CurrentMotorPitch = Mathf.Lerp(CurrentMotorPitch, MotorPitch, dt * 3);
            laudio.pitch = CurrentMotorPitch;
        }
        transform.position = pos;
        transform.rotation = CurrentOrientation;

        // Only states 0 to 3 set drawShadow, so the sliding bike has no shadow.
        if (drawShadow)
        {
            GameController.SpriteEffect.SetRenderingParametersIndex(2);
            GameController.SpriteEffect.Insert3DSpriteShadow(transform.position, 40, 24, 0.5f);
        }

        if (SlideCpt > 0.1f)
        {
            // previousChannel separates a channel acquired this frame, which needs its clip set up
            // and started, from one already playing.
            int previousChannel = ChannelLocked;
            float volume = SlideCpt;
            if (volume > 1)
                volume = 1;
            if (ChannelLocked < 0)
                ChannelLocked = GameController.GetAudioChannelLocked();
            if (previousChannel < 0 && ChannelLocked >= 0)
            {
                AudioSource slideAudio = GameController.PoolAudioSource[ChannelLocked].GetComponent<AudioSource>();
                slideAudio.clip = GameController.GCO.SOUND_slide;
                slideAudio.pitch = 1.5f;
                slideAudio.volume = volume * GameController.DataOption.SfxVolume;
                slideAudio.loop = true;
                GameController.PoolAudioSource[ChannelLocked].transform.position = pos;
                slideAudio.Play();
            }
            if (ChannelLocked >= 0)
            {
                // Volume and source position follow the bike each frame; volume is SlideCpt capped
                // at 1, times the SFX option.
                GameController.PoolAudioSource[ChannelLocked].GetComponent<AudioSource>().volume = volume * GameController.DataOption.SfxVolume;
                GameController.PoolAudioSource[ChannelLocked].transform.position = pos;
            }
            // Decays with real time, not game time: from 1 at dtReal 0.02 it falls to 0.96, and it
            // drops below 0.1 after about 57 such frames.
            SlideCpt = Mathf.Lerp(SlideCpt, 0, dtReal * 2);
            // Every fourth displayed frame the slide pitch is rolled again between 1 and 1.5.
            if ((GameController.VblCounter_Display & 3) == 0 && ChannelLocked >= 0)
                GameController.PoolAudioSource[ChannelLocked].GetComponent<AudioSource>().pitch = 1 + Random.value * 0.5f;
            float smokeAmount = volume;
            // Smoke on the same every-fourth-frame beat, 5 units above the bike, sized 0.1 to 0.2
            // by volume and drifting with half the hero's speed turned by the hero's orientation.
            if (smokeAmount > 0 && (GameController.VblCounter_Display & 3) == 0)
            {
                GameController.myStructManager.insert_smoke(transform.position + new Vector3(0, 5, 0), 0.1f + smokeAmount * 0.1f,
                    GameController.TheHeroScript.CurrentOrientation * (GameController.TheHeroScript.Speed * 0.5f), 0, 1);
            }
        }
        else if (ChannelLocked >= 0)
        {
            // Once SlideCpt is 0.1 or less, the channel is stopped, unlooped and unlocked, the
            // same release that FreeBike does.
            AudioSource slideAudio = GameController.PoolAudioSource[ChannelLocked].GetComponent<AudioSource>();
            slideAudio.Stop();
            slideAudio.loop = false;
            GameController.PoolAudioSourceLocked[ChannelLocked] = false;
            ChannelLocked = -1;
        }
    }
}
