using UnityEngine;

/// <summary>
/// The bike turntable on the selection panel. SpawnCar shows the model at carIndex and hides the
/// others.
/// </summary>
public class BikeRotate : MonoBehaviour
{
    public Bike[] bikes;
    public int currentBike, carIndex;

    public void SpawnCar()
    {
        for (int i = 0; i < bikes.Length; i++)
        {
            bikes[i].model.SetActive(i == carIndex);
        }
    }

    [System.Serializable]
    public class Bike
    {
        public GameObject model;
        public bool unlocked;
    }
}
