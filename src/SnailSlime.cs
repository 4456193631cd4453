/*
 * Drops short-lived slime copies at this object's position while its EnemyAI is not dead.
 */
using UnityEngine;

[System.Serializable]
public class SnailSlime : MonoBehaviour {
public GameObject SlimeObject;
public float LastSlimeTime;
public float SlimeTick;
public EnemyAI MyAI;
public virtual  void Start (){
}

public virtual  void Update (){
if(MyAI.bDead)
return;
// Spawns a copy once SlimeTick plus a fresh random 0–1 seconds has passed. Each copy grows by up
// to 0.5 per axis and is destroyed after 3 seconds.
if(!(Time.time-LastSlimeTime<(SlimeTick+Random.value)))
{
GameObject slimeclone=((Instantiate(SlimeObject, transform.position, SlimeObject.transform.rotation) as GameObject));//make
slimeclone.transform.localScale=slimeclone.transform.localScale+(new Vector3(Random.value/2,Random.value/2,Random.value/2));
Destroy(slimeclone,3);
LastSlimeTime=Time.time;
}
}

public virtual  void Main (){
}
}
