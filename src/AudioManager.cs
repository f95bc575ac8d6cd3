/*
 * Keeps one background music source alive at a time. Start loads two AudioSource prefabs from
 * Resources and plays the normal one. Play destroys the current copy, clones the chosen prefab
 * under this object and starts it.
 */
using CommonFramework.Runtime;
using UnityEngine;

public class AudioManager: MonoSingleton<AudioManager>
{
    public AudioSource NormalAudio;
    public AudioSource BattleAudio;
    public AudioSource CurretAudio;
    private void Start()
    {
        BattleAudio = Resources.Load<AudioSource>("Audio/Battle");
        NormalAudio = Resources.Load<AudioSource>("Audio/Normal");
        Play(0);
    }

    public void Play(int number)
    {
        if (CurretAudio != null)
        {
            Destroy(CurretAudio.gameObject);
        }

        // 0 picks the normal prefab and 1 the battle prefab.
        switch (number)
        {
            case 0:
                CurretAudio = Instantiate(NormalAudio);
                CurretAudio.transform.SetParent(transform);
                break;
            case 1:
                CurretAudio = Instantiate(BattleAudio);
                CurretAudio.transform.SetParent(transform);
                break;
            default:
                break;
        }
        
        CurretAudio.Play();
    }
   

    void Update()
    {
        
    }

  
}
