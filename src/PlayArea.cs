/*
 * Holds fuel and time that ReFuel fills to capacity and TimeRewarded extends by rewardTime.
 */
using UnityEngine;
public class PlayArea : MonoBehaviour
{
    public float fuel = 100f;
    public float fuelCapacity = 100f;
    public float timeLeft = 60f;
    public float rewardTime = 30f;

    public void ReFuel()
    {
        fuel = fuelCapacity;
    }

    public void TimeRewarded()
    {
        timeLeft += rewardTime;
    }
}
