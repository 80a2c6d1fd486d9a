/*
 * Animates UI coins: each coin slides to a point and then fades its Image. Both tweens use
 * DOTween's independent update, so Time.timeScale does not slow them. BoomAndFlyTo scatters a list
 * of coins within a radius and fires one callback after every coin has faded.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class CoinEffCom : MonoBehaviour
{
    private Tween t1, t2;
    Vector3 currentTarget;

    // Update is called once per frame
    void Update()
    {

    }
    public void CoinMove(Vector3 targetPos, System.Action cb)
    {
        t1 = this.transform.DOLocalMove(targetPos, 0.3f, false);
        t1.timeScale = 1;
        t1.SetUpdate(true);
        // The fade starts only after the move finishes, following a random delay of up to half a
        // second, and cb runs when the fade completes.
        t1.onComplete = () =>
        {            
            t2 = this.transform.GetComponentInChildren<UnityEngine.UI.Image>().DOFade(0.1f, 0.2f);
            t2.SetUpdate(true);
            t2.timeScale = 1;
            t2.SetDelay(Random.Range(0, 0.5f));
            t2.onComplete = cb.Invoke;
        }; 
    }
    public void Reset()
    {
        // Killing leftover tweens lets a coin be reused without an earlier move or fade still
        // running.
        if (t1 != null) { t1.Kill(); }
        if (t2 != null) { t2.Kill(); }
    }
    public static void BoomAndFlyTo(List<GameObject> coins, float r, float spd, System.Action cb)
    {
        // The counter is shared by all the closures. With an empty list no tween starts and cb is
        // never called.
        int arrivedCount = 0;
        for (int i = 0; i < coins.Count; i++)
        {
            var c = coins[i].GetMissingComponent<CoinEffCom>();
            c.Reset();
            c.CoinMove(coins[i].transform.localPosition + (Vector3)UnityEngine.Random.insideUnitCircle * r, () =>
            {
                arrivedCount++;
                if (arrivedCount == coins.Count)
                {
                    cb();
                }
            });
        }
    }
}
