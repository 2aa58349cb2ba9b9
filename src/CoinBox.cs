/*
 * Opens a coin box on its first press. The collider is disabled so later presses are ignored, the
 * police dinosaur cheers, and the lid object appears. Each coin in myCoins then starts its own
 * CoinMove 0.1 s after the previous one.
 */
using UnityEngine;
using System.Collections;

public class CoinBox : MonoBehaviour {

    public Coin[] myCoins;
    public GameObject boxHead;

    void Start()
    {
        UIEventListener.Get(gameObject).onPress += delegate (GameObject go,bool isDown) {
            if (isDown)
            {
                DinosaurPolice._instance.DinosaurHappy();
                App.MgrAudio.MultPlay("wood_metal_box", 1f, 1.0f);
                gameObject.GetComponent<Collider2D>().enabled = false;
                App.MgrTool.TweenPress(gameObject, 0.2f,1.2f);
                boxHead.SetActive(true);
                StartCoroutine(CoinCollectionMove());
            }
        };
    }

    IEnumerator CoinCollectionMove()
    {
        for (int i = 0; i < myCoins.Length; i++)
        {
            StartCoroutine(myCoins[i].CoinMove());
            yield return new WaitForSeconds(0.1f);
        }
    }
}
