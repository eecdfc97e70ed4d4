/*
 * Reads the saved bike index at scene start and turns on that bike's five parts, which are set up
 * per bike in the inspector.
 */
using UnityEngine;

public class BikeSelection : MonoBehaviour
{
    public BikeSelect[] bikes;
    // Start is called before the first frame update
    void Start()
    {
        // A missing key yields 0, so the first bike shows; an index outside the array throws.
        int index = PlayerPrefs.GetInt("SelectedBike");
        bikes[index].BikeBody.SetActive(true);
        bikes[index].BikeFrontFolk.SetActive(true);
        bikes[index].BikeRearFolk.SetActive(true);
        bikes[index].BikeFrontWheel.SetActive(true);
        bikes[index].BikeRearWheel.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Serializable lets the inspector edit each array entry.
    /// </summary>
    [System.Serializable]
    public class BikeSelect
    {
        public GameObject BikeBody;
        public GameObject BikeFrontFolk;
        public GameObject BikeRearFolk;
        public GameObject BikeFrontWheel;
        public GameObject BikeRearWheel;
    }
}
