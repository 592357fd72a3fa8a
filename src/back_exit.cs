/*
 * Counts Escape presses and shows the hidden exit panel on the second one. yes() quits the
 * application, and no() hides the panel and resets the count.
 */
using UnityEngine;

public class back_exit : MonoBehaviour
{
	public GameObject exit;
	int num;
    void Start()
    {
		exit.SetActive(false);

     }

	 void Update()
    {	
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				num++;
				if(num==2){
				 exit.SetActive(true);
				 
				}
				 
			}
			
		
			 
			
	}

		public void yes() {
			
			 Application.Quit();

	        
	    }

	     public void no() {
			   exit.SetActive(false);
			   num=0;
	        
	    }
}
