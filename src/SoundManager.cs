/*
 * Persistent singleton that holds the game's music and effect audio sources, with two write-only
 * switches that mute or unmute them in groups.
 */
using UnityEngine;

public class SoundManager : UnitySingletonPersistent<SoundManager>
{
    public enum MusicType 
    {
        Home ,
        Level ,
    }
    
    public enum SoundType 
    {
        BallTab,
        BallExplosion,
        MissionSucc,
        MissionFail,
        Heal,
        PhysicalHit,
        FireHit,
        ColdHit,
        PoisonHit,
        LightningHit,
        DarkHit,
    }
    
    public AudioSource bgHome;
    public AudioSource bgLevel;
    
    public AudioSource ballTab;
    public AudioSource ballExplosion;
    public AudioSource missionSucc;
    public AudioSource missionFail;
    public AudioSource gameOver;
    public AudioSource heal;
    public AudioSource[] damage;
    
    public override void Awake()
    {
        // The singleton is marked to persist across scene loads before the base Awake runs.
        this.dontDestroyOnLoad = true;
        base.Awake();
    }
    
    public bool musicOn
    {
        // Setting musicOn to false mutes both the home and level tracks. There is no getter, so
        // callers must track the state themselves.
        set
        {
            this.bgHome.mute = !value;
            this.bgLevel.mute = !value;
        }
    }
    public bool soundOn
    {
        set
        {
            this.ballTab.mute = !value;
            this.ballExplosion.mute = !value;
            this.missionSucc.mute = !value;
            this.missionFail.mute = !value;
            this.heal.mute = !value;
            this.gameOver.mute = !value;
            // soundOn covers every effect source, including gameOver and each entry of the damage
            // array.
            foreach (var s in this.damage)
            {
                s.mute = !value;
            }
        }
    }
}
