/*
 * Builds a random sky once when the object wakes: it finds the rainbow, sun, skybox and two cloud
 * objects by tag, switches their renderers on or off and tints the skybox material's "_Color".
 * Clouds are rolled first, and a few sky cases then override that roll. The scene needs an object
 * for each of the five tags before Awake runs.
 */
using UnityEngine;

public class Sky : MonoBehaviour
{
	private GameObject rainbow;
	private GameObject sun;
	private GameObject skybox;
	private GameObject cloud1;
	private GameObject cloud2;
	
	private Color colorLightGrey;
	
	
	private void Awake()
	{
		rainbow = GameObject.FindGameObjectWithTag("rainbow");
		sun = GameObject.FindGameObjectWithTag("sun");
		skybox = GameObject.FindGameObjectWithTag("skybox");
		cloud1 = GameObject.FindGameObjectWithTag("cloud1");
		cloud2 = GameObject.FindGameObjectWithTag("cloud2");
		
		// This light grey tints the skybox in cases 0 and 1.
		colorLightGrey = new Color(0.785f, 0.785f, 0.785f);
		
		// generate a random sky: random x in [0, 11)
		int randomSkyNumber = Random.Range(0, 11);
		
		// clouds
		float rand = Random.value; // random float in [0, 1)
		
		// rand splits into three bands: below 0.2 shows only cloud1, from 0.2 to 0.4 shows both,
		// and anything higher shows none, e.g. rand 0.3 shows both clouds.
		if(rand < 0.2f)
		{
			cloud1.renderer.enabled = true;
			cloud2.renderer.enabled = false;
		}
		else if(rand < 0.4f)
		{
			cloud1.renderer.enabled = true;
			cloud2.renderer.enabled = true;
		}
		else
		{
			cloud1.renderer.enabled = false;
			cloud2.renderer.enabled = false;
		}
		
		// make the appropriate sky with the random sky number generated above
		// where the cases are objects to enable/disable
		// and the colors to use for the skybox
		switch(randomSkyNumber)
		{
		// Random.Range with integer arguments excludes its upper bound, so cases 0 to 10 are
		// equally likely; cases that leave the clouds alone keep the roll made above.
		case 0:
			rainbow.renderer.enabled = false;
			sun.renderer.enabled = false;
			skybox.renderer.material.SetColor("_Color", colorLightGrey);
			break;
		case 1:
			rainbow.renderer.enabled = true;
			sun.renderer.enabled = true;
			skybox.renderer.material.SetColor("_Color", colorLightGrey);
			break;
		case 2:
			rainbow.renderer.enabled = false;
			sun.renderer.enabled = true;
			skybox.renderer.material.SetColor("_Color", Color.black);
			// The black sky always hides both clouds, whatever the earlier roll chose.
			cloud1.renderer.enabled = false;
			cloud2.renderer.enabled = false;
			break;
		case 3:
			rainbow.renderer.enabled = false;
			sun.renderer.enabled = false;
			// This case hides the skybox renderer itself instead of tinting it, along with every
			// other sky object.
			skybox.renderer.enabled = false;
			cloud1.renderer.enabled = false;
			cloud2.renderer.enabled = false;
			break;
		case 4:
			rainbow.renderer.enabled = false;
			sun.renderer.enabled = false;
			skybox.renderer.material.SetColor("_Color", Color.cyan);
			break;
		case 5:
			rainbow.renderer.enabled = true;
			sun.renderer.enabled = true;
			skybox.renderer.material.SetColor("_Color", Color.cyan);
			break;
		case 6:
			rainbow.renderer.enabled = false;
			sun.renderer.enabled = true;
			skybox.renderer.material.SetColor("_Color", Color.green);
			break;
		case 7:
			rainbow.renderer.enabled = false;
			sun.renderer.enabled = false;
			skybox.renderer.material.SetColor("_Color", Color.magenta);
			break;
		case 8:
			rainbow.renderer.enabled = true;
			sun.renderer.enabled = true;
			skybox.renderer.material.SetColor("_Color", Color.red);
			break;
		case 9:
			rainbow.renderer.enabled = true;
			sun.renderer.enabled = true;
			skybox.renderer.material.SetColor("_Color", Color.white);
			break;
		case 10:
			rainbow.renderer.enabled = false;
			sun.renderer.enabled = false;
			skybox.renderer.material.SetColor("_Color", Color.yellow);
			break;
		}
	}
}
