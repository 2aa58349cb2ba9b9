/*
 * Controls the police dinosaur's Spine animations and sounds through a static _instance that Start
 * sets and other objects call. Two idle modes, Wait and Drive, loop a base animation and schedule
 * an extra one every 3 s; idleState records the mode last chosen. Happy, Anger and BeHit set
 * isSystem, cancel the extras and schedule KeepDinosaurAction, which clears isSystem and re-enters
 * the recorded mode. While isSystem is set, Wait, Drive, Happy and Anger return at once, but BeHit
 * always runs.
 */
using UnityEngine;
using Spine.Unity;

public class DinosaurPolice : MonoBehaviour {

    public SkeletonAnimation _SA;

    public static DinosaurPolice _instance;

    IdleState idleState;

    enum IdleState
    {
        Wait,
        Drive,
    }
    private bool isSystem;//某些动作时插入别的动作的bool

    void Start()
    {
        _instance = this;
        DinosaurWait();
    }

    public void DinosaurWait()
    {
        if (isSystem)
        {
            return;
        }
        idleState = IdleState.Wait;
        // Both repeating extras are cancelled, so switching modes does not leave the other mode's
        // extra running.
        CancelInvoke("DinosaurWaitOther");
        CancelInvoke("DinosaurDriveOther");
        _SA.state.SetAnimation(0, "huxi", true);
        InvokeRepeating("DinosaurWaitOther", 4f, 3f);
    }

    void DinosaurWaitOther()//等待时的额外的动作
    {
        // Range(0, 4) gives 0 to 3. Values 2 and 3 play the same clip, so that clip comes up half
        // the time.
        int rand = Random.Range(0, 4);
        if (rand == 0)
        {
            _SA.state.SetAnimation(0, "changshijiandaiji2", false);
        }
        else if (rand == 1)
        {
            _SA.state.SetAnimation(0, "changshijiandengdai", false);
        }
        else if (rand == 2)
        {
            _SA.state.SetAnimation(0, "huxizhayan", false);
        }
        else if (rand == 3)
        {
            _SA.state.SetAnimation(0, "huxizhayan", false);
        }

        // Queued after the one-shot clip, so the dinosaur settles into this looping clip until the
        // next SetAnimation.
        _SA.state.AddAnimation(0, "huxizhayanyanzhuan", true, 0);

    }

    public void DinosaurDrive()
    {
        if (isSystem)
        {
            return;
        }
        idleState = IdleState.Drive;
        CancelInvoke("DinosaurWaitOther");
        CancelInvoke("DinosaurDriveOther");
        _SA.state.SetAnimation(0, "kaiche", true);
        InvokeRepeating("DinosaurDriveOther", 3f, 3f);
    }

    void DinosaurDriveOther()
    {
        _SA.state.SetAnimation(0, "kaichezhayan", false);
        _SA.state.AddAnimation(0, "kaiche", true, 0);
    }

    public void DinosaurHappy()
    {
        if (isSystem)
        {
            return;
        }
        isSystem = true;
        CancelInvoke("DinosaurWaitOther");
        CancelInvoke("DinosaurDriveOther");
        string[] arr = { "aha_1", "aha_2", "aha_3", "hehehe" };
        App.MgrAudio.RandomPlay(arr, false);
        _SA.state.SetAnimation(0, "kaichekaixin", false);
        // After 2 s the reaction ends and the idle mode recorded in idleState resumes.
        Invoke("KeepDinosaurAction", 2);
    }

    public void DinosaurAnger()
    {
        if (isSystem)
        {
            return;
        }
        isSystem = true;
        CancelInvoke("DinosaurWaitOther");
        CancelInvoke("DinosaurDriveOther");
        App.MgrAudio.Play("a0" + Random.Range(1, 4), false, 1f, 1.0f);
        _SA.state.SetAnimation(0, "kaicheshengqi", false);
        Invoke("KeepDinosaurAction",2);
    }

    public void DinosaurBeHit()
    {
        // There is no isSystem check here, so a hit interrupts a Happy or Anger reaction.
        isSystem = true;
        CancelInvoke("DinosaurWaitOther");
        CancelInvoke("DinosaurDriveOther");
        // The interrupted reaction's own return to idle would end a later reaction early.
        CancelInvoke("KeepDinosaurAction");
        App.MgrAudio.Play("m_en_" + Random.Range(1, 6), false, 1f, 1.0f);
        _SA.state.SetAnimation(0, "zhuang", false);
        Invoke("KeepDinosaurAction",0.96f);
    }

    void KeepDinosaurAction()
    {
        isSystem = false;
        switch (idleState)
        {
            case IdleState.Wait:
                DinosaurWait();
                break;
            case IdleState.Drive:
                DinosaurDrive();
                break;
        }
    }
}
