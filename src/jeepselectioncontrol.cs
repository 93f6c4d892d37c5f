/*
 * Steps the Player's first child texture through maintexture with arrow buttons, saving the chosen
 * index as TextureValue before loading LevelSelection.
 */
using UnityEngine;

using UnityEngine.UI;

public class jeepselectioncontrol : MonoBehaviour
{
	public static int counter=0;
	public Texture[] maintexture;
    // Use this for initialization
    void Start()
    {
	     counter=0;
    }
  public void forwardArrow() {

       // Lets counter reach 3, so maintexture needs at least four entries; for example, counter 2
       // passes the check and becomes 3.
       if(counter <= 2){
		
		++counter;
               GameObject.Find("Player").transform.GetChild (0).transform.renderer.material.mainTexture=maintexture[counter];
			
			}



     
    
	}
	
	public void backwardArrow() 
	{
		if(counter > 0 ){
			
			--counter;
			
      GameObject.Find("Player").transform.GetChild (0).transform.renderer.material.mainTexture=maintexture[counter];
			}



	
		
		}
	
	public void selectButton()
	{
		PlayerPrefs.SetInt("TextureValue",counter);
		Application.LoadLevel("LevelSelection");
	}
	public void backButton()
	{
		Application.LoadLevel("MainMenu");
		}
}
