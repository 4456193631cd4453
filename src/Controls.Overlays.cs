/*
 * Draws the player's on-screen overlays with Unity's immediate-mode GUI and runs level-up
 * progression for the Controls component. Every text label is drawn five times: four copies in a
 * backing style, shifted slightly, then one centered copy in a "b" style on top, which gives an
 * outline. World positions are projected with cam.camera.WorldToScreenPoint. That call's y grows
 * upward while GUI rects grow downward, so y is flipped with Screen.height - screenPos.y. The draw
 * methods issue GUI calls and so belong in OnGUI, while CheckLevelUp and CenterScreenMessage are
 * coroutines that need StartCoroutine for their waits to pace anything.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public partial class Controls : MonoBehaviour
 {
	public virtual void  drawDamageTaken (){
		// The player's damage number shows for one second after lastDamageTime and drifts down the
		// screen, because elapsed time is added to y; half a second after a hit it sits 100 px
		// below where it started.
		if ((Time.time - lastDamageTime) < 1) {
			Vector3 screenPos = cam.camera.WorldToScreenPoint(transform.position);
			// The 198 and 202 multipliers make the upper and lower outline copies spread apart
			// over time (99 and 101 px at 0.5 s, around the center copy's 100). The left and right
			// copies use fixed 2 px shifts instead.
			GUI.Label(new Rect(screenPos.x-64, Screen.height-64-screenPos.y +198*(Time.time - lastDamageTime), 512, 32), "-" + lastDamage.ToString(), hudStyle3b);
			GUI.Label(new Rect(screenPos.x-64, Screen.height-64-screenPos.y +202*(Time.time - lastDamageTime), 512, 32), "-" + lastDamage.ToString(), hudStyle3b);
			GUI.Label(new Rect(screenPos.x-66, Screen.height-64-screenPos.y +200*(Time.time - lastDamageTime), 512, 32), "-" + lastDamage.ToString(), hudStyle3b);
			GUI.Label(new Rect(screenPos.x-62, Screen.height-64-screenPos.y +200*(Time.time - lastDamageTime), 512, 32), "-" + lastDamage.ToString(), hudStyle3b);
			GUI.Label(new Rect(screenPos.x-64, Screen.height-64-screenPos.y +200*(Time.time - lastDamageTime), 512, 32), "-" + lastDamage.ToString(), DamageDisplayGUIStyle);
		}
	}
	
	
	/// <summary>
	/// The position is fixed relative to the screen center and does not depend on where the player
	/// stands. There is no timing here, so how long the text stays up depends only on how often the
	/// caller invokes this.
	/// </summary>
	public virtual void  drawHealingText ( int healAmount  ){
		// The first four labels, nudged up, down, left and right, form a border; the last, in
		// HealDisplayGUIStyleb, draws on top of them.
		GUI.Label(new Rect(Screen.width/2-255, Screen.height/2-401, 512, 512), "+" + healAmount, HealDisplayGUIStyle);
		GUI.Label(new Rect(Screen.width/2-255, Screen.height/2-399, 512, 512), "+" + healAmount, HealDisplayGUIStyle);
		GUI.Label(new Rect(Screen.width/2-253, Screen.height/2-400, 512, 512), "+" + healAmount, HealDisplayGUIStyle);
		GUI.Label(new Rect(Screen.width/2-257, Screen.height/2-400, 512, 512), "+" + healAmount, HealDisplayGUIStyle);
		GUI.Label(new Rect(Screen.width/2-255, Screen.height/2-400, 512, 512), "+" + healAmount, HealDisplayGUIStyleb);
	}
	
	
	
	
	public virtual void  drawNearbyEnemy (){
 		// The tag search runs on every call, so enemies that spawn or are destroyed show up or
 		// vanish on the next GUI pass.
 		GameObject[] targets = GameObject.FindGameObjectsWithTag("Enemy");
 		float distance = 0.0f;
 		foreach (GameObject target in targets){
            // Each enemy within 100 units and in front of the camera is drawn, not only the closest.
            distance = Vector3.Distance(target.transform.position, transform.position);	
            Vector3 screenPos = cam.camera.WorldToScreenPoint(target.transform.position);

            // The z > 0 test drops objects behind the camera, whose projected x and y would
            // otherwise still land on screen.
            if(distance <= 100 && screenPos.z > 0){
				// Tagged enemies without an EnemyAI, or with bShowGUIPlacard false, get no
				// placard, damage number or bar.
				if(target.GetComponent(typeof(EnemyAI)) && ((EnemyAI)target.GetComponent(typeof(EnemyAI))).bShowGUIPlacard==true){	
					// draw enemy name and health bar
		     		float healthBarLength = (((EnemyAI)target.GetComponent(typeof(EnemyAI))).health/((EnemyAI)target.GetComponent(typeof(EnemyAI))).healthMax)*128;
		      		// The bar is 128 px wide at full health, scaled by health over healthMax. Zero
		      		// or negative health clamps it to 0, so the rect width never goes negative.
		      		if(((EnemyAI)target.GetComponent(typeof(EnemyAI))).health <=0)
		         		healthBarLength = 0;	
		        
					GUI.skin = InventorySkin;
					// A dead enemy shows its name with " corpse" and skips the level and HP line.
					if(((EnemyAI)target.GetComponent(typeof(EnemyAI))).health <=0){
				        GUI.Label(new Rect(screenPos.x-127, Screen.height-screenPos.y+32, 256, 32), ((EnemyAI)target.GetComponent(typeof(EnemyAI))).enemyName + " corpse", hudStyle2);
				        GUI.Label(new Rect(screenPos.x-129, Screen.height-screenPos.y+32, 256, 32), ((EnemyAI)target.GetComponent(typeof(EnemyAI))).enemyName + " corpse", hudStyle2);
				        GUI.Label(new Rect(screenPos.x-128, Screen.height-screenPos.y+33, 256, 32), ((EnemyAI)target.GetComponent(typeof(EnemyAI))).enemyName + " corpse", hudStyle2);
				        GUI.Label(new Rect(screenPos.x-128, Screen.height-screenPos.y+31, 256, 32), ((EnemyAI)target.GetComponent(typeof(EnemyAI))).enemyName + " corpse", hudStyle2);
				        GUI.Label(new Rect(screenPos.x-128, Screen.height-screenPos.y+32, 256, 32), ((EnemyAI)target.GetComponent(typeof(EnemyAI))).enemyName + " corpse", hudStyle2b);
					}
					else{
				        GUI.Label(new Rect(screenPos.x-127, Screen.height-screenPos.y+32, 256, 32), ((EnemyAI)target.GetComponent(typeof(EnemyAI))).enemyName, hudStyle2);
				        GUI.Label(new Rect(screenPos.x-129, Screen.height-screenPos.y+32, 256, 32), ((EnemyAI)target.GetComponent(typeof(EnemyAI))).enemyName, hudStyle2);
				        GUI.Label(new Rect(screenPos.x-128, Screen.height-screenPos.y+33, 256, 32), ((EnemyAI)target.GetComponent(typeof(EnemyAI))).enemyName, hudStyle2);
				        GUI.Label(new Rect(screenPos.x-128, Screen.height-screenPos.y+31, 256, 32), ((EnemyAI)target.GetComponent(typeof(EnemyAI))).enemyName, hudStyle2);
				        GUI.Label(new Rect(screenPos.x-128, Screen.height-screenPos.y+32, 256, 32), ((EnemyAI)target.GetComponent(typeof(EnemyAI))).enemyName, hudStyle2b);
				        // The second line sits 20 px below the name and shows AdjustedLevel and
				        // the raw health value.
				        GUI.Label(new Rect(screenPos.x-127, Screen.height-screenPos.y+52, 256, 32), "Lvl " + ((EnemyAI)target.GetComponent(typeof(EnemyAI))).AdjustedLevel + " " + ((EnemyAI)target.GetComponent(typeof(EnemyAI))).health + "HP", hudStyle2);
				        GUI.Label(new Rect(screenPos.x-129, Screen.height-screenPos.y+52, 256, 32), "Lvl " + ((EnemyAI)target.GetComponent(typeof(EnemyAI))).AdjustedLevel + " " + ((EnemyAI)target.GetComponent(typeof(EnemyAI))).health + "HP", hudStyle2);
				        GUI.Label(new Rect(screenPos.x-128, Screen.height-screenPos.y+53, 256, 32), "Lvl " + ((EnemyAI)target.GetComponent(typeof(EnemyAI))).AdjustedLevel + " " + ((EnemyAI)target.GetComponent(typeof(EnemyAI))).health + "HP", hudStyle2);
				        GUI.Label(new Rect(screenPos.x-128, Screen.height-screenPos.y+51, 256, 32), "Lvl " + ((EnemyAI)target.GetComponent(typeof(EnemyAI))).AdjustedLevel + " " + ((EnemyAI)target.GetComponent(typeof(EnemyAI))).health + "HP", hudStyle2);
				        GUI.Label(new Rect(screenPos.x-128, Screen.height-screenPos.y+52, 256, 32), "Lvl " + ((EnemyAI)target.GetComponent(typeof(EnemyAI))).AdjustedLevel + " " + ((EnemyAI)target.GetComponent(typeof(EnemyAI))).health + "HP", hudStyle2b);
   		      		}
   	
		         // At exactly full health the bar is hidden, so undamaged enemies show text only;
		         // the bar starts 64 px left of the projected point, below both text lines.
		         if(((EnemyAI)target.GetComponent(typeof(EnemyAI))).health != ((EnemyAI)target.GetComponent(typeof(EnemyAI))).healthMax)
		         	GUI.DrawTexture(new Rect(screenPos.x-64, Screen.height-screenPos.y+64, healthBarLength, 8), img_healthBar);
		         
		         // Enemy damage numbers rise instead of fall, because elapsed time is subtracted
		         // from y; 0.5 s after a hit the number is 100 px above its start.
		         if((Time.time - ((EnemyAI)target.GetComponent(typeof(EnemyAI))).lastDamageTime) < 1) {
		         	GUI.Label(new Rect(screenPos.x-64, Screen.height-64-screenPos.y-198*(Time.time - ((EnemyAI)target.GetComponent(typeof(EnemyAI))).lastDamageTime), 512, 32), "-" + ((EnemyAI)target.GetComponent(typeof(EnemyAI))).lastDamage.ToString(), hudStyle3);
		         	GUI.Label(new Rect(screenPos.x-64, Screen.height-64-screenPos.y-202*(Time.time - ((EnemyAI)target.GetComponent(typeof(EnemyAI))).lastDamageTime), 512, 32), "-" + ((EnemyAI)target.GetComponent(typeof(EnemyAI))).lastDamage.ToString(), hudStyle3);
		         	GUI.Label(new Rect(screenPos.x-66, Screen.height-64-screenPos.y-200*(Time.time - ((EnemyAI)target.GetComponent(typeof(EnemyAI))).lastDamageTime), 512, 32), "-" + ((EnemyAI)target.GetComponent(typeof(EnemyAI))).lastDamage.ToString(), hudStyle3);
		         	GUI.Label(new Rect(screenPos.x-62, Screen.height-64-screenPos.y-200*(Time.time - ((EnemyAI)target.GetComponent(typeof(EnemyAI))).lastDamageTime), 512, 32), "-" + ((EnemyAI)target.GetComponent(typeof(EnemyAI))).lastDamage.ToString(), hudStyle3);
		         	GUI.Label(new Rect(screenPos.x-64, Screen.height-64-screenPos.y-200*(Time.time - ((EnemyAI)target.GetComponent(typeof(EnemyAI))).lastDamageTime), 512, 32), "-" + ((EnemyAI)target.GetComponent(typeof(EnemyAI))).lastDamage.ToString(), hudStyle3b);
		         }
		      }
		    }
	    }
	 
	}
	
	
	 
	 
	public virtual void  drawNearbyNames (){
 		GameObject[] targets = GameObject.FindGameObjectsWithTag("NPC");
 		// NPC and Pickup objects are merged into one array so a single loop handles both, with a
 		// shorter 32-unit range than enemies.
 		targets = targets.Concat(GameObject.FindGameObjectsWithTag("Pickup")).ToArray();
 		float distance = 0.0f;
 		foreach (GameObject target in targets){
            distance = Vector3.Distance(target.transform.position, transform.position);	
            Vector3 screenPos = cam.camera.WorldToScreenPoint(target.transform.position);

            if(distance <= 32 && screenPos.z > 0){
	   	     // These three component checks are independent, so an object carrying several of them
	   	     // draws each label. NPC and Vendor names use the same rect and would overlap.
	   	     if(target.GetComponent(typeof(NPC))){
		        GUI.Label(new Rect(screenPos.x-127, Screen.height-screenPos.y+62, 256, 32), ((NPC)target.GetComponent(typeof(NPC))).myName, hudStyle2);
		        GUI.Label(new Rect(screenPos.x-129, Screen.height-screenPos.y+62, 256, 32), ((NPC)target.GetComponent(typeof(NPC))).myName, hudStyle2);
		        GUI.Label(new Rect(screenPos.x-128, Screen.height-screenPos.y+63, 256, 32), ((NPC)target.GetComponent(typeof(NPC))).myName, hudStyle2);
		        GUI.Label(new Rect(screenPos.x-128, Screen.height-screenPos.y+61, 256, 32), ((NPC)target.GetComponent(typeof(NPC))).myName, hudStyle2);
		        GUI.Label(new Rect(screenPos.x-128, Screen.height-screenPos.y+62, 256, 32), ((NPC)target.GetComponent(typeof(NPC))).myName, hudStyle2b);
		     }
		     
		     if(target.GetComponent(typeof(Vendor))){
		        GUI.Label(new Rect(screenPos.x-127, Screen.height-screenPos.y+62, 256, 32), ((Vendor)target.GetComponent(typeof(Vendor))).myName, hudStyle2);
		        GUI.Label(new Rect(screenPos.x-129, Screen.height-screenPos.y+62, 256, 32), ((Vendor)target.GetComponent(typeof(Vendor))).myName, hudStyle2);
		        GUI.Label(new Rect(screenPos.x-128, Screen.height-screenPos.y+63, 256, 32), ((Vendor)target.GetComponent(typeof(Vendor))).myName, hudStyle2);
		        GUI.Label(new Rect(screenPos.x-128, Screen.height-screenPos.y+61, 256, 32), ((Vendor)target.GetComponent(typeof(Vendor))).myName, hudStyle2);
		        GUI.Label(new Rect(screenPos.x-128, Screen.height-screenPos.y+62, 256, 32), ((Vendor)target.GetComponent(typeof(Vendor))).myName, hudStyle2b);
		     }

		     if(target.GetComponent(typeof(Item_pickup))){
    	        // The item name is read from the Item component on the pickup's myItem object and
    	        // drawn 30 px higher than NPC and vendor names.
    	        GUI.Label(new Rect(screenPos.x-127, Screen.height-screenPos.y+32, 256, 32), ((Item)((Item_pickup)target.GetComponent(typeof(Item_pickup))).myItem.GetComponent(typeof(Item))).itemName, hudStyle2);
    	        GUI.Label(new Rect(screenPos.x-129, Screen.height-screenPos.y+32, 256, 32), ((Item)((Item_pickup)target.GetComponent(typeof(Item_pickup))).myItem.GetComponent(typeof(Item))).itemName, hudStyle2);
    	        GUI.Label(new Rect(screenPos.x-128, Screen.height-screenPos.y+33, 256, 32), ((Item)((Item_pickup)target.GetComponent(typeof(Item_pickup))).myItem.GetComponent(typeof(Item))).itemName, hudStyle2);
    	        GUI.Label(new Rect(screenPos.x-128, Screen.height-screenPos.y+31, 256, 32), ((Item)((Item_pickup)target.GetComponent(typeof(Item_pickup))).myItem.GetComponent(typeof(Item))).itemName, hudStyle2);
    	        GUI.Label(new Rect(screenPos.x-128, Screen.height-screenPos.y+32, 256, 32), ((Item)((Item_pickup)target.GetComponent(typeof(Item_pickup))).myItem.GetComponent(typeof(Item))).itemName, hudStyle2b);
    	     }
    	    }
	    }
	}
	
	
	
	
	/// <summary>
	/// Whichever of several running copies finishes first clears the shared field. A message
	/// started 2 s after another is therefore cleared after only 1 s.
	/// </summary>
	public virtual IEnumerator  CenterScreenMessage ( string message  ){
		centerScreenMessage = message;
		// The log puts the newest entry first, each followed by a blank line.
		CenterScreenLog = " - " + message + "\n" + "\n" + CenterScreenLog;
		yield return new WaitForSeconds (3.0f);
		centerScreenMessage = "";
	}

	public virtual IEnumerator CheckLevelUp (){
		// The threshold is 0.01·L² + 16·L² + 1; at level 3 that is 145.09. Only one level is
		// granted per call, even if experience covers more.
		if (experience >= ((level*level)*0.01f)+(16*level*level)+1) {
			// Subtracting the threshold rather than zeroing keeps surplus experience for the next
			// level.
			experience =  experience - (((level*level)*0.01f)+(16*level*level)+1);
			level++;
			StatPoints += 5;
			// This is computed from the new level and truncated to int: at level 4, 257.16 becomes
			// 257.
			ExperienceNextLevel = (int)((level*level)*0.01f+16*level*level+1);
			StartCoroutine(CenterScreenMessage("Level Up! " + level));
			audio.clip = soundFX_levelUp;
			audio.Play();	
			// The effect is parented to the player so it follows them, shifted one unit in z and
			// y, and destroyed after 4 seconds.
			GameObject FX_lvl= (GameObject) Instantiate (FX_levelUp, transform.position, transform.rotation); 
			FX_lvl.transform.parent = transform;
			Vector3 fxPosition = FX_lvl.transform.position;
			fxPosition.z += 1;
			FX_lvl.transform.position = fxPosition;
			fxPosition = FX_lvl.transform.position;
			fxPosition.y += 1;
			FX_lvl.transform.position = fxPosition;
			Destroy(FX_lvl, 4 );


			// Health grows by the new level squared, one point per 0.05 s with a ding; at level 4
			// that is 16 points over 0.8 s.
			for (var i= 0; i < (level*level); i++) {
				healthMax++;
				health += 1;
				audio.clip = soundFX_Ding;
				audio.Play();	
				yield return new WaitForSeconds (0.05f);
			}	
			StartCoroutine(CenterScreenMessage("Health Up! " + healthMax));
			yield return new WaitForSeconds (1.0f);
			// Integer division makes levels 4 and 5 both give 5 mana; stamina below uses the same
			// count.
			for (var i= 0; i < (level/2)+3; i++) {
				manaMax++;
				mana += 1;
				audio.clip = soundFX_Ding;
				audio.Play();	
				yield return new WaitForSeconds (0.05f);
			}	
			for (var i= 0; i < (level/2)+3; i++) {
				stat_stamina += 1;
				stat_stamina_current += 1;
				audio.clip = soundFX_Ding;
				audio.Play();	
				yield return new WaitForSeconds (0.05f);
			}
			StartCoroutine(CenterScreenMessage("Mana Up! " + manaMax));
			// Speed rises by a flat 0.025 per level gained.
			speed += 0.025f;
			// The window opens only after every increment above has finished, about a second or
			// more after the level changes.
			LevelUp_WindowOpen = true;
		}
	}
	
	
	
	
	public virtual void  UpdateInputs (){
		// GetAxis returns smoothed values from -1 to 1, which are kept in fields for other methods
		// to read.
		xInput = Input.GetAxis("Horizontal");
		yInput = Input.GetAxis("Vertical");
	}
	
	
	public virtual void  SetClosestRespawnPoint (){
		// respawnPoint must already be set, since each comparison reads its position.
		GameObject[] targets = GameObject.FindGameObjectsWithTag("RessurectSpot");
 		float distance = 0.0f;
 		foreach (GameObject target in targets){
            
            distance = Vector3.Distance(target.transform.position, transform.position);
          	// Each comparison is against the current respawnPoint, which updates as closer spots
          	// are found, so the loop ends on the nearest one. A tie keeps the spot already held.
          	if(distance < Vector3.Distance(transform.position, respawnPoint.transform.position)) respawnPoint = target;
		}
	}
	
	// dyeable hair
	public virtual void LateUpdate()
	{
		// This runs every frame after Update and recolors HeadAttachment only while the head
		// item's Type is "hair", so other head items keep their own color.
		if(Inventory_Head) if(((Item)Inventory_Head.GetComponent(typeof(Item))).Type == "hair") ((MeshRenderer)HeadAttachment.GetComponent(typeof(MeshRenderer))).material.color = HairColor;
	}
	
}
