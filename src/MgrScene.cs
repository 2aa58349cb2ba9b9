using UnityEngine;

/// <summary>
/// Base of the scene scripts that lock while the full game is not bought. At Start it locks, or
/// unlocks once the game is bought; MgrUnlock calls Unlock on every MgrScene when a purchase
/// completes.
/// </summary>
public class MgrScene : MonoBehaviour
{
    protected void Start()
    {
        if (App.MgrUnlock.IsBought)
        {
            Unlock();
        }
        else
        {
            Lock();
        }
    }

    public virtual void Lock()
    {
    }

    public virtual void Unlock()
    {
    }
}
