/*
 * Collectible pickup. When enabled, it shifts its parent by a random offset. AddReward, called
 * when a tap hits it, applies the effect for its type and spawns a feedback effect. It then
 * reports the pickup to RewardManager and destroys itself.
 */
using UnityEngine;

/// <summary>
/// Reward in the game.
/// </summary>
public class RewardJudge : MonoBehaviour {

    public enum RewardType
    {
        Candy,
        Lolly,
        Bat,
        Ice,
        Hot,
        Score,
        Gold,
        Wrong,
        Score2,
        Score3,
        Score4,
        Speed,
        Guilde,
    }

    public RewardType type;

    /// <summary>
    /// Offset range per axis; by default only y varies, from -250 to 250.
    /// </summary>
    public Vector3 Min = new Vector3(0f, -250f, 0f);
    public Vector3 Max = new Vector3(0f, 250f, 0f);

    void OnEnable()
    {
        // Adds to the parent's current position, so each re-enable shifts it further.
        transform.parent.localPosition += new Vector3(Random.Range(Min.x, Max.x), Random.Range(Min.y, Max.y), Random.Range(Min.z, Max.z));
    }

    public void AddReward () {

        switch (type)
        {
            case RewardType.Candy :
                // One extra life, kept within 0 to 1000.
                GameData.Life = Mathf.Clamp(GameData.Life += 1,0,1000);
                InstanceEffect(UIManager._Instance.UIEffect[0]);
                FaceManager._Instance.AddFace(FaceManager.FaceType.Happy);
                GameData.Eat_Candy++;
                break;

            // Guide items only advance the tutorial. Returning early skips the RewardManager
            // refresh and the destroy, so the object stays.
            case RewardType.Guilde:
                InstanceEffect(UIManager._Instance.UIEffect[0]);
                GuildeControl._instance.GuildeItemJuage();
                return;

            case RewardType.Lolly:
                GameData.Addition = Mathf.Clamp(GameData.Addition += 1, 0, 1000);
                InstanceEffect(UIManager._Instance.UIEffect[1]);
                FaceManager._Instance.AddFace(FaceManager.FaceType.Happy);
                GameData.Eat_Lolly++;
                break;

            case RewardType.Ice:
                InstanceEffect(UIManager._Instance.UIEffect[2]);
                GameData.Eat_Ice++;
                break;

            case RewardType.Hot:
                InstanceEffect(UIManager._Instance.UIEffect[3]);
                GameData.Eat_Hot++;
                break;

            case RewardType.Speed:
                // No upper limit here; PlayerControl.SetAniSpeed applies the value to the
                // animators.
                GameData.AniSpeed += 0.1f;
                InstanceEffect(UIManager._Instance.UIEffect[8]);
                GameData.Eat_Speed++;
                break;

            case RewardType.Gold:
                // Gold pickups add 25 to NextGold, and the Score types add 1, 2, 4 or 7. All of
                // them count toward Eat_Gold.
                GameData.NextGold += 25;
                GameData.Eat_Gold++;
                FaceManager._Instance.AddFace(FaceManager.FaceType.Happy);
                InstanceEffect(UIManager._Instance.UIEffect[5]);
                break;

            case RewardType.Score:
                FaceManager._Instance.AddFace(FaceManager.FaceType.Happy);
                GameData.NextGold += 1;
                GameData.Eat_Gold++;
                InstanceEffect(UIManager._Instance.UIEffect[6]);
                break;

            case RewardType.Score2:
                FaceManager._Instance.AddFace(FaceManager.FaceType.Happy);
                GameData.NextGold += 2;
                GameData.Eat_Gold++;
                FaceManager._Instance.AddFace(FaceManager.FaceType.Happy);
                InstanceEffect(UIManager._Instance.UIEffect[6]);
                break;

            case RewardType.Score3:
                FaceManager._Instance.AddFace(FaceManager.FaceType.Happy);
                GameData.NextGold += 4;
                GameData.Eat_Gold++;
                InstanceEffect(UIManager._Instance.UIEffect[6]);
                break;

            case RewardType.Score4:
                GameData.NextGold += 7;
                GameData.Eat_Gold++;
                FaceManager._Instance.AddFace(FaceManager.FaceType.Happy);
                InstanceEffect(UIManager._Instance.UIEffect[6]);
                break;

            case RewardType.Wrong:
                InstanceEffect(UIManager._Instance.UIEffect[4]);
                GameData.Eat_Wrong++;
                break;

            case RewardType.Bat:
                InstanceEffect(UIManager._Instance.UIEffect[7]);
                break;

            default:
                break;
        }

        // Tells RewardManager which type was collected before the pickup object is removed.
        RewardManager._Instance.RefreshReward(type,true);
        Destroy(gameObject);


	}

    void InstanceEffect(Transform tf)
    {
        // The effect prefab must carry an AudioSource, whose pitch is set to the game speed.
        Transform t = Instantiate(tf) as Transform;
        t.position = transform.position;
        AudioManager._Instance.SetAudioSpeed(t.GetComponent<AudioSource>());
    }
}
