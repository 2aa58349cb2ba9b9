using UnityEngine;

/// <summary>
/// The boss's vehicle. The police entering its trigger angers the boss; each bump knocks the
/// police back and hits the boss, and the hitNumber-th bump throws the boss out at his
/// fallPosition.
/// </summary>
public class BanditCar : MonoBehaviour
{
    //车上的Boss（First…FifthBanditBoss）
    public GameObject boss;
    //被撞几次Boss掉下来
    public int hitNumber = 3;

    int hitCount;
    bool bossOut;

    void Start()
    {
        Collider2DEvent.Get(gameObject).Event_TriggerEnter2D += (GameObject go, Collider2D other) =>
        {
            if (bossOut)
                return;

            if (other.tag == "Police")
            {
                // The five boss classes share only Bandit, so their methods are reached by name.
                boss.SendMessage("DinosaurAnger");
            }
        };

        Collider2DEvent.Get(gameObject).Event_ColliderEnter2D += (GameObject go, Collision2D other) =>
        {
            if (bossOut)
                return;

            if (other.gameObject.tag == "Police")
            {
                // The car knocks back with HitBanditCar and the boat with HitBanditBoat; both
                // return IEnumerator, so SendMessage starts them as coroutines. A vehicle with
                // neither is left alone.
                other.gameObject.SendMessage("HitBanditCar", SendMessageOptions.DontRequireReceiver);
                other.gameObject.SendMessage("HitBanditBoat", SendMessageOptions.DontRequireReceiver);

                hitCount++;
                if (hitCount >= hitNumber)
                {
                    // After the boss is thrown out the car does nothing more.
                    bossOut = true;
                    boss.SendMessage("BossGetOut");
                }
                else
                {
                    boss.SendMessage("DinosaurBeHit");
                }
            }
        };
    }
}
