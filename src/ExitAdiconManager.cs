/*
 * Each time the object is enabled, it picks which exit-screen objects to show, unless ads were
 * purchased. The fullscreen ad icon replaces the native one only when the image saver instance
 * reports both flags set.
 */
using UnityEngine;

public class ExitAdiconManager : MonoBehaviour {

	public GameObject FBnative;
	public GameObject Rate;
	public GameObject fullscreenAdicon;


	void OnEnable()
	{
		// Returning here leaves all three objects in their previous active state.
		if (Elnovexlocal.Ads_purchase) {
			
			return;
		}

		if(FuLLInster_ImageSaver.instance!=null)
		{
			if(FuLLInster_ImageSaver.instance.is_firstAvailable && FuLLInster_ImageSaver.instance.is_iterationdone)
			{
				
				// A missing "Rated" key reads as 0, so Rate shows until it is set to 1.
				if (PlayerPrefs.GetInt ("Rated") == 1) {
					
					Rate.SetActive (false);

				} 
				
				else {
				
				
					Rate.SetActive (true);
				
				}
				
				fullscreenAdicon.SetActive (true);
				FBnative.SetActive (false);
			}
			
			else
			{
				FBnative.SetActive (true);
				
				if (PlayerPrefs.GetInt ("Rated") == 1) {
					
					Rate.SetActive (false);
					
				} 
				
				else {
					
					
					Rate.SetActive (true);
					
				}
				
				fullscreenAdicon.SetActive (false);
				
			}
			
		}
		
      else
		
		{
			// With no image saver instance, it falls back to the native object.
			FBnative.SetActive (true);
			
			
			if (PlayerPrefs.GetInt ("Rated") == 1) {
				
				Rate.SetActive (false);
				
			} 				
			else {
				
				
				Rate.SetActive (true);
			
			}
			fullscreenAdicon.SetActive (false);	
			
		}
		
			
			

	}

}
