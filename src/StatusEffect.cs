using System;
using UnityEngine;

/// <summary>
/// Lives as a child of the affected object. Most steps read transform.parent, and messages go up to
/// it through SendMessageUpwards.
/// </summary>
[Serializable]
public class StatusEffect  : MonoBehaviour {
	
	public string statusName;
	
	//damage over time
	public bool bDOT;
	public bool bHOT;
	
	public float DOT_tick;
	public float HOT_tick;
	
	public float DOT_AMT_perTick;
	public float HOT_AMT_perTick;
	
	
	
	public float DOT_AMT_total;
	public float HOT_AMT_total;
	
	
	//visual fx
	public GameObject FX_tick;
	public GameObject FX_constant;
	public GameObject FX_death;
	
	
	public bool bMovementSpeedChange;
	public float MovementSpeedChange_AMT;
	public float Lifetime;
	
	public String DamageType;
	
	public bool bStatChange;
	public int StatChange_strength;
	public int StatChange_stamina;
	public int StatChange_intelligence;
	public int StatChange_dexterity;
	public int StatChange_spirit;
	public int StatChange_charisma;
	public int StatChange_wisdom;
	
	
	float DOT_time_lastTick;
	float HOT_time_lastTick;
	float Time_start;
	
	//might be nessecary when spells work differently
	public GameObject SpellCreatedFrom;
	
	
	public bool bPlayerOwned;
	
	public bool Activated;

	public bool bHarmfulEffect;
	
	
	public virtual void Start ()
	{
		Time_start = Time.time;
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	
		
		// One-time setup on the first Update. If Activated is already true when the effect starts,
		// these steps are skipped.
		if(!Activated)
		{
	
			//all the things we want to happen just once
		
			if(FX_constant) // spawn visual fx thats connected to damage over time and attach if parent any
			{
				var newFx = (GameObject)Instantiate(FX_constant,this.transform.parent.position,transform.rotation);
				newFx.transform.parent = this.transform.parent;
				Destroy(newFx,Lifetime);	
			}
	
			if(this.bMovementSpeedChange) 
			{
			
				// Speed changes reach only Player or Enemy parents. Expire checks the same tags so
				// the change is undone.
				if(this.transform.parent.tag == "Player" || this.transform.parent.tag == "Enemy")
				{
			 		this.SendMessageUpwards("ChangeSpeed",(int)MovementSpeedChange_AMT);
			 	}
			}
			
			// Stats change only for player-owned effects, through the parent's Controls component.
			if(bStatChange && bPlayerOwned)
			{
					//prevent applying zero points of stat but wasting computational power
					if(StatChange_strength!= 0)((Controls)(this.transform.parent.GetComponent(typeof(Controls)))).ChangeStats("strength",StatChange_strength);
					if(StatChange_stamina != 0)((Controls)(this.transform.parent.GetComponent(typeof(Controls)))).ChangeStats("stamina",StatChange_stamina);
					if(StatChange_intelligence!= 0)((Controls)(this.transform.parent.GetComponent(typeof(Controls)))).ChangeStats("intelligence",StatChange_intelligence);
					if(StatChange_dexterity!= 0)((Controls)(this.transform.parent.GetComponent(typeof(Controls)))).ChangeStats("dexterity",StatChange_dexterity);
					if(StatChange_spirit!= 0)((Controls)(this.transform.parent.GetComponent(typeof(Controls)))).ChangeStats("spirit",StatChange_spirit);
					if(StatChange_charisma!= 0)((Controls)(this.transform.parent.GetComponent(typeof(Controls)))).ChangeStats("charisma",StatChange_charisma);
					if(StatChange_wisdom!= 0)((Controls)(this.transform.parent.GetComponent(typeof(Controls)))).ChangeStats("wisdom",StatChange_wisdom);
			}
	
			Activated = true;
		}
	
		//do damage at specific intervals
		if(bDOT && Time.time > DOT_time_lastTick+DOT_tick)
		{
			
			this.SendMessageUpwards("ApplyDamage",this.transform.parent.tag == "Player" ? (object)DOT_AMT_perTick : (object)(int)DOT_AMT_perTick);
		
			if(FX_tick) // spawn visual fx thats connected to damage ove rtime
			{
				var newFxTick = (GameObject)Instantiate(FX_tick,this.transform.position,transform.rotation);
				// The tick effect lasts one tick interval, so effects do not pile up.
				Destroy(newFxTick,DOT_tick);	
			}
			
			// Timing restarts from the frame that ticked, so intervals drift by up to a frame
			// each.
			DOT_time_lastTick = Time.time;
		}
	
	
		//heal at specific intervals
		if(bHOT && Time.time > HOT_time_lastTick+HOT_tick)
		{
		this.SendMessageUpwards("HealDamage",HOT_AMT_perTick);
	
			if(FX_tick) // spawn visual fx thats connected to damage over time
			{
				var newFxTick = (GameObject)Instantiate(FX_tick,this.transform.parent.position,this.transform.parent.rotation);
				
				newFxTick.transform.parent = this.transform.parent;
				
				Destroy(newFxTick,HOT_tick);	
			}
			
			HOT_time_lastTick = Time.time;
		}
	
		
		//destroy this status effect when time reaches lifetime
		if(Time.time > Time_start+this.Lifetime)
		{
			Expire();
		}
	}
	
	/// <summary>
	/// Undoes the start-time speed change by sending the negated amount, then removes the effect
	/// object.
	/// </summary>
	public virtual void Expire(){
	
			if(this.bMovementSpeedChange) 
			{
				if(this.transform.parent.tag == "Player" || this.transform.parent.tag == "Enemy")
				{
			 		this.SendMessageUpwards("ChangeSpeed",-(int)MovementSpeedChange_AMT);
			 	}
			}
	
			
			if(FX_death) // spawn visual fx thats connected to damage ove rtime
			{
				var newFxDeath = (GameObject)Instantiate(FX_death,this.transform.position,transform.rotation);
				Destroy(newFxDeath,3);	
			}
			
				
			
			
			if(bStatChange && bPlayerOwned)
			{
					//prevent applying zero points of stat but wasting computational power
					if(StatChange_strength != 0)((Controls)(this.transform.parent.GetComponent(typeof(Controls)))).ChangeStats("strength",-StatChange_strength);
					if(StatChange_stamina != 0)((Controls)(this.transform.parent.GetComponent(typeof(Controls)))).ChangeStats("stamina",-StatChange_stamina);
					if(StatChange_intelligence != 0)((Controls)(this.transform.parent.GetComponent(typeof(Controls)))).ChangeStats("intelligence",-StatChange_intelligence);
					if(StatChange_dexterity != 0)((Controls)(this.transform.parent.GetComponent(typeof(Controls)))).ChangeStats("dexterity",-StatChange_dexterity);
					if(StatChange_spirit != 0)((Controls)(this.transform.parent.GetComponent(typeof(Controls)))).ChangeStats("spirit",-StatChange_spirit);
					if(StatChange_charisma != 0)((Controls)(this.transform.parent.GetComponent(typeof(Controls)))).ChangeStats("charisma",-StatChange_charisma);
						if(StatChange_wisdom != 0)((Controls)(this.transform.parent.GetComponent(typeof(Controls)))).ChangeStats("wisdom",-StatChange_wisdom);
			}
			
			
		// Destroying the object ends all ticking.
		Destroy(this.gameObject);	
	}
}
