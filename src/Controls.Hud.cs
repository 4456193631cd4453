/*
 * Draws the player's heads-up display on every GUI pass with Unity's immediate-mode GUI. It covers
 * the health, mana and stamina bars, the last-attacked enemy's bar, seven quick-spell slots, the
 * potion and ammo slots, the weapon panel, a row of menu buttons, the map camera cycle, the open
 * windows, a console log and a tooltip box. Buttons act in the same call that draws them: a click
 * on a menu button sets a window-open flag that the window section later in the same method reads,
 * and a spell slot click sets QuickSpell, which the weapon panel shows. Elements drawn later
 * appear over earlier ones, so the order of calls sets the layering.
 */
using UnityEngine;

public partial class Controls : MonoBehaviour
{

/// <summary>
/// Unity calls this several times per frame, once per GUI event, so every value here is recomputed
/// on each pass. When bShowHud is false it returns at once and nothing is drawn, not even open
/// windows.
/// </summary>
public virtual  void  OnGUI (){
if(!bShowHud)return;
// Each bar is scaled to a 180-pixel full width. For example, 45 health out of 90 gives a 90-pixel
// bar. The value feeds the rect width at the bar drawing calls further down.
var health_aspect= 180 * health / healthMax ;
var mana_aspect= 180 * mana / manaMax ;
var stat_stamina_aspect= 180 * stat_stamina_current / stat_stamina ;
// The skin is set before anything is drawn, so every control below uses InventorySkin, and
// customStyles[0] later comes from it.
GUI.skin = InventorySkin ;
DrawBuffs ();
// The target bar shows only within 5 seconds of the last attack and while the reference still
// tests true, which fails for a null or destroyed object. Its width scales to 128 pixels: 30 of 60
// health gives 64.
if(LastMonsterAttacked_Time > Time.time - 5 && LastMonsterAttacked ){
var monster_health_aspect= 128 * LastMonsterAttacked. GetComponent<EnemyAI>().health / LastMonsterAttacked. GetComponent<EnemyAI>().healthMax ;
GUI.Box( new Rect(Screen.width/2 - 72, Screen.height - 72, 144, 24), "");
GUI.Label( new Rect(Screen.width / 2 - 64, Screen.height - 80, 96, 32), LastMonsterAttacked. GetComponent<EnemyAI>().enemyName);
GUI.DrawTexture( new Rect(Screen.width / 2 - 64, Screen.height - 64, monster_health_aspect, 8), img_healthBar);
}
// The seven slots sit at x 256 to 640 in steps of 64. Each draws the empty frame first and then,
// if a spell is assigned, its icon over it and a button labelled with the slot digit.
var buttonFr= new Rect(256, 4, 64, 64);
var buttonFrCast= new Rect(256, 4, 64, 64);
GUI.DrawTexture(buttonFr, Icon_null);
if(QuickSpell1 ){
GUI.DrawTexture(buttonFrCast, QuickSpell1. GetComponent<Spell>().Icon);
// The second GUIContent argument is tooltip text, which Unity places in GUI.tooltip while the
// mouse is over the button; the box at the end of this method shows it. Clicking makes this slot's
// spell the current QuickSpell.
if( GUI.Button (buttonFrCast, new GUIContent("1", QuickSpell1. GetComponent<Spell>().SpellName+"\n"+"\n" + QuickSpell1. GetComponent<Spell>().SpellDescription +"\n"+"\n" + QuickSpell1. GetComponent<Spell>().Damage +" Damage"+"\n"+"\n" + QuickSpell1. GetComponent<Spell>().CastSpeed +" Cast Speed"+"\n"+"\n" + QuickSpell1. GetComponent<Spell>().ManaCost +" Mana cost"+"\n"+"\n" + QuickSpell1. GetComponent<Spell>().HealAmount +" Heal Amount"+"\n") , hudStyle2b ))
QuickSpell = QuickSpell1 ;
}
buttonFr= new Rect(320, 4, 64, 64);
buttonFrCast= new Rect(320, 4, 64, 64);
GUI.DrawTexture(buttonFr, Icon_null);
if(QuickSpell2 ){
GUI.DrawTexture(buttonFrCast, QuickSpell2. GetComponent<Spell>().Icon);
if( GUI.Button (buttonFrCast, new GUIContent("2", QuickSpell2. GetComponent<Spell>().SpellName+"\n"+"\n" + QuickSpell2. GetComponent<Spell>().SpellDescription +"\n"+"\n" + QuickSpell2. GetComponent<Spell>().Damage +" Damage"+"\n"+"\n" + QuickSpell2. GetComponent<Spell>().CastSpeed +" Cast Speed"+"\n"+"\n" + QuickSpell2. GetComponent<Spell>().ManaCost +" Mana cost"+"\n"+"\n" + QuickSpell2. GetComponent<Spell>().HealAmount +" Heal Amount"+"\n") , hudStyle2b ))
QuickSpell = QuickSpell2 ;
}
buttonFr= new Rect(384, 4, 64, 64);
buttonFrCast= new Rect(384, 4, 64, 64);
GUI.DrawTexture(buttonFr, Icon_null);
if(QuickSpell3 ){
GUI.DrawTexture(buttonFrCast, QuickSpell3. GetComponent<Spell>().Icon);
if( GUI.Button (buttonFrCast, new GUIContent("3", QuickSpell3. GetComponent<Spell>().SpellName+"\n"+"\n" + QuickSpell3. GetComponent<Spell>().SpellDescription +"\n"+"\n" + QuickSpell3. GetComponent<Spell>().Damage +" Damage"+"\n"+"\n" + QuickSpell3. GetComponent<Spell>().CastSpeed +" Cast Speed"+"\n"+"\n" + QuickSpell3. GetComponent<Spell>().ManaCost +" Mana cost"+"\n"+"\n" + QuickSpell3. GetComponent<Spell>().HealAmount +" Heal Amount"+"\n") , hudStyle2b ))
QuickSpell = QuickSpell3 ;
}
buttonFr= new Rect(448, 4, 64, 64);
buttonFrCast= new Rect(448, 4, 64, 64);
GUI.DrawTexture(buttonFr, Icon_null);
if(QuickSpell4 ){
GUI.DrawTexture(buttonFrCast, QuickSpell4. GetComponent<Spell>().Icon);
if( GUI.Button (buttonFrCast, new GUIContent("4", QuickSpell4. GetComponent<Spell>().SpellName+"\n"+"\n" + QuickSpell4. GetComponent<Spell>().SpellDescription +"\n"+"\n" + QuickSpell4. GetComponent<Spell>().Damage +" Damage"+"\n"+"\n" + QuickSpell4. GetComponent<Spell>().CastSpeed +" Cast Speed"+"\n"+"\n" + QuickSpell4. GetComponent<Spell>().ManaCost +" Mana cost"+"\n"+"\n" + QuickSpell4. GetComponent<Spell>().HealAmount +" Heal Amount"+"\n") , hudStyle2b ))
QuickSpell = QuickSpell4 ;
}
buttonFr= new Rect(512, 4, 64, 64);
buttonFrCast= new Rect(512, 4, 64, 64);
GUI.DrawTexture(buttonFr, Icon_null);
if(QuickSpell5 ){
GUI.DrawTexture(buttonFrCast, QuickSpell5. GetComponent<Spell>().Icon);
if( GUI.Button (buttonFrCast, new GUIContent("5", QuickSpell5. GetComponent<Spell>().SpellName+"\n"+"\n" + QuickSpell5. GetComponent<Spell>().SpellDescription +"\n"+"\n" + QuickSpell5. GetComponent<Spell>().Damage +" Damage"+"\n"+"\n" + QuickSpell5. GetComponent<Spell>().CastSpeed +" Cast Speed"+"\n"+"\n" + QuickSpell5. GetComponent<Spell>().ManaCost +" Mana cost"+"\n"+"\n" + QuickSpell5. GetComponent<Spell>().HealAmount +" Heal Amount"+"\n") , hudStyle2b ))
QuickSpell = QuickSpell5 ;
}
buttonFr= new Rect(576, 4, 64, 64);
buttonFrCast= new Rect(576, 4, 64, 64);
GUI.DrawTexture(buttonFr, Icon_null);
if(QuickSpell6 ){
GUI.DrawTexture(buttonFrCast, QuickSpell6. GetComponent<Spell>().Icon);
if( GUI.Button (buttonFrCast, new GUIContent("6", QuickSpell6. GetComponent<Spell>().SpellName+"\n"+"\n" + QuickSpell6. GetComponent<Spell>().SpellDescription +"\n"+"\n" + QuickSpell6. GetComponent<Spell>().Damage +" Damage"+"\n"+"\n" + QuickSpell6. GetComponent<Spell>().CastSpeed +" Cast Speed"+"\n"+"\n" + QuickSpell6. GetComponent<Spell>().ManaCost +" Mana cost"+"\n"+"\n" + QuickSpell6. GetComponent<Spell>().HealAmount +" Heal Amount"+"\n") , hudStyle2b ))
QuickSpell = QuickSpell6 ;
}
buttonFr= new Rect(640, 4, 64, 64);
buttonFrCast= new Rect(640, 4, 64, 64);
GUI.DrawTexture(buttonFr, Icon_null);
if(QuickSpell7 ){
GUI.DrawTexture(buttonFrCast, QuickSpell7. GetComponent<Spell>().Icon);
if( GUI.Button (buttonFrCast, new GUIContent("7", QuickSpell7. GetComponent<Spell>().SpellName+"\n"+"\n" + QuickSpell7. GetComponent<Spell>().SpellDescription +"\n"+"\n" + QuickSpell7. GetComponent<Spell>().Damage +" Damage"+"\n"+"\n" + QuickSpell7. GetComponent<Spell>().CastSpeed +" Cast Speed"+"\n"+"\n" + QuickSpell7. GetComponent<Spell>().ManaCost +" Mana cost"+"\n"+"\n" + QuickSpell7. GetComponent<Spell>().HealAmount +" Heal Amount"+"\n") , hudStyle2b ))
QuickSpell = QuickSpell7 ;
}
// Potion slots sit at y 96 and 160. The count label is drawn twice at the same rect, first with
// hudStyle2 and then with hudStyle2b over it.
GUI.DrawTexture( new Rect(4, 96, 64, 64), Icon_null);
if(Inventory_HealthPotion ){
GUI.DrawTexture (new Rect(4, 96, 64, 64), Inventory_HealthPotion. GetComponent<Item>().Icon);
GUI.Label( new Rect(4, 144, 64, 64), "x" + Inventory_HealthPotion. GetComponent<Item>().Amount, hudStyle2 );
GUI.Label( new Rect(4, 144, 64, 64), "x" + Inventory_HealthPotion. GetComponent<Item>().Amount, hudStyle2b );
}
// GUI.Button is evaluated before the null test, so the F1 button is drawn and clickable even with
// an empty slot. Consume is called only when a potion is present.
if( GUI.Button (new Rect(4, 96, 64, 64),"F1", hudStyle2b )&& Inventory_HealthPotion )
Inventory_HealthPotion. GetComponent<Item>().Consume();
GUI.DrawTexture( new Rect(4, 160, 64, 64), Icon_null);
if(Inventory_ManaPotion ){
GUI.DrawTexture (new Rect(4, 160, 64, 64), Inventory_ManaPotion. GetComponent<Item>().Icon);
GUI.Label( new Rect(4, 208, 64, 64), "x" + Inventory_ManaPotion. GetComponent<Item>().Amount, hudStyle2 );
GUI.Label( new Rect(4, 208, 64, 64), "x" + Inventory_ManaPotion. GetComponent<Item>().Amount, hudStyle2b );
}
if( GUI.Button (new Rect(4, 160, 64, 64),"F2", hudStyle2b ) && Inventory_ManaPotion )
Inventory_ManaPotion. GetComponent<Item>().Consume();
// The weapon slot sits at the bottom right. A second slot stacked 70 pixels above appears only
// when the weapon's bCanCast is set, and it shows whichever spell was last picked from the quick
// slots.
GUI.DrawTexture( new Rect(Screen.width - (64 + 8), Screen.height - 70, 64, 64), Icon_null);
if(Inventory_Weapon ){
GUI.DrawTexture (new Rect(Screen.width - (64 + 8), Screen.height - 70, 64, 64), Inventory_Weapon. GetComponent<Item>().Icon);
GUI.Label( new Rect(Screen.width - (64 + 32), Screen.height - 70, 64, 64), "Left Mouse", hudStyle2b );
if(Inventory_Weapon. GetComponent<Item>().bCanCast){
GUI.DrawTexture (new Rect(Screen.width - (64 + 8), Screen.height - (70) - 70, 64, 64), Icon_null);
if(QuickSpell ){
GUI.DrawTexture (new Rect(Screen.width - (64 + 8), Screen.height - (70) - 70, 64, 64), QuickSpell. GetComponent<Spell>().Icon);
GUI.Label( new Rect(Screen.width - (64 + 32), Screen.height - (70) - 70, 64, 64), "Left Mouse", hudStyle2b );
}
}
}
// The ammo slot at x 704 starts right after the seventh spell slot, which ends at 640 + 64.
GUI.Label( new Rect(704, 4, 64, 64), "Ammo", hudStyle2b );
if(Inventory_Ammo ){
GUI.DrawTexture (new Rect(704, 4, 64, 64), Inventory_Ammo. GetComponent<Item>().Icon);
GUI.Label( new Rect(704, 48, 64, 64), "x" + Inventory_Ammo. GetComponent<Item>().Amount, hudStyle2b );
}
// The menu buttons run leftward from width - 288 to width - 480, 32 pixels apart. Each one only
// sets its window flag to true.
GUI.DrawTexture (new Rect(Screen.width - 288, Screen.height - 48, 32, 32), Icon_Skills);
GUI.Label( new Rect(Screen.width - 288, Screen.height - 32, 32, 32), " " );
if( GUI.Button (new Rect(Screen.width - 288, Screen.height - 48, 32, 32), "", hudStyle2b ))
Recipebook_windowOpen = true;
GUI.DrawTexture (new Rect(Screen.width - 320, Screen.height - 48, 32, 32), Icon_Spellbook);
GUI.Label( new Rect(Screen.width - 320, Screen.height - 32, 32, 32), "B" );
if( GUI.Button (new Rect(Screen.width - 320, Screen.height - 48, 32, 32), "", hudStyle2b ))
Spellbook_windowOpen = true;
GUI.DrawTexture (new Rect(Screen.width - 352, Screen.height - 48, 32, 32), Icon_Skills);
GUI.Label( new Rect(Screen.width - 352, Screen.height - 32, 32, 32), "K" );
if( GUI.Button (new Rect(Screen.width - 352, Screen.height - 48, 32, 32), "", hudStyle2b ))
Skills_windowOpen = true;
GUI.DrawTexture (new Rect(Screen.width - 384, Screen.height - 48, 32, 32), Icon_Inventory);
GUI.Label( new Rect(Screen.width - 384, Screen.height - 32, 32, 32), "I" );
if( GUI.Button (new Rect(Screen.width - 384, Screen.height - 48, 32, 32), "", hudStyle2b ))
Inventory_WindowOpen = true;
GUI.DrawTexture (new Rect(Screen.width - 416, Screen.height - 48, 32, 32), Icon_Options);
GUI.Label( new Rect(Screen.width - 416, Screen.height - 32, 32, 32), "O" );
if( GUI.Button (new Rect(Screen.width - 416, Screen.height - 48, 32, 32), "", hudStyle2b ))
Options_WindowOpen = true;
GUI.DrawTexture (new Rect(Screen.width - 448, Screen.height - 48, 32, 32), Icon_Help);
GUI.Label( new Rect(Screen.width - 448, Screen.height - 32, 32, 32), "H" );
if( GUI.Button (new Rect(Screen.width - 448, Screen.height - 48, 32, 32), "", hudStyle2b ))
Help_windowOpen = true;
GUI.DrawTexture (new Rect(Screen.width - 480, Screen.height - 48, 32, 32), Icon_Map);
GUI.Label( new Rect(Screen.width - 480, Screen.height - 32, 32, 32), "M" );
// Each click advances a three-step cycle. At count 1 the map camera fills the screen. At count 2
// it shrinks to a 20 percent viewport at the top right, since viewport origins are bottom-left. At
// count 3 it is hidden and the count resets to 0.
if( GUI.Button (new Rect(Screen.width - 480, Screen.height - 48, 32, 32), "", hudStyle2b )){
MapToggleCount++;
if (MapToggleCount==1){
MapCam.camera.rect = new Rect(0, 0, 1, 1);
MapCam.SetActive ( true);
}
if (MapToggleCount==2){
MapCam.SetActive ( true);
MapCam.camera.rect = new Rect(.8f, .8f, .2f, .2f);
}
if (MapToggleCount==3){
MapCam.SetActive ( false);
MapToggleCount=0;
}
}
// The XP bar spans the full screen width. For example, 250 of 1000 experience on a 1280-wide
// screen gives 320 pixels.
var experience_aspect= Screen.width * (experience/ExperienceNextLevel) ;
GUI.DrawTexture( new Rect(0, Screen.height - 8, experience_aspect, 6), img_xpBar);
// The bars sit at y 4, 37 and 70, below the frame that is drawn after them. The stamina bar reuses
// the XP texture.
GUI.DrawTexture( new Rect(64, 4, health_aspect, 23), img_healthBar);
GUI.DrawTexture( new Rect(64, 37, mana_aspect, 23), img_manaBar);
GUI.DrawTexture( new Rect(64, 70, stat_stamina_aspect, 23), img_xpBar);
// The frame texture is chosen by health fraction: 75 percent or more uses the first frame, 50 to
// 75 uses frame2, 25 to 50 uses frame3, and below 25 uses frame4. For example, 40 of 100 health
// fails the first two tests and passes the third, giving frame3.
if( !(0.75f * healthMax > health ))
GUI.DrawTexture(new Rect(0, 0, 256, 96), img_hpMpBarFrame);
else if( !(0.5f * healthMax > health ) && !(health >= 0.75f * healthMax) )
GUI.DrawTexture(new Rect(0, 0, 256, 96), img_hpMpBarFrame2);
else if( !(0.25f * healthMax > health ) && !(health >= 0.5f * healthMax ) )
GUI.DrawTexture(new Rect(0, 0, 256, 96), img_hpMpBarFrame3);
else if( !( health >= 0.25f * healthMax ) )
GUI.DrawTexture(new Rect(0, 0, 256, 96), img_hpMpBarFrame4);
// The level label is drawn twice, 2 pixels apart, with two styles.
GUI.DrawTexture (new Rect(0, 0, 64, 64), PlayerPortrait);
GUI.Label ( new Rect(0, 70, 64, 64), "L" + level , hudStyle2);
GUI.Label ( new Rect(2, 70, 64, 64), "L" + level , hudStyle2b);
// Only the first of each label pair carries a tooltip, with current and maximum values plus a
// related stat. The copy offset by 2,1 pixels repeats the short text alone.
GUI.Label( new Rect(36, 10, 256, 23), new GUIContent("HP " + Mathf.RoundToInt(health).ToString(),"Health "+ Mathf.RoundToInt(health).ToString()+"/ "+healthMax +"\n" + "Armor: "+armorAmount), hudStyle2 );
GUI.Label( new Rect(38, 11, 256, 23), "HP " + Mathf.RoundToInt(health).ToString(), hudStyle2b );
GUI.Label( new Rect(36, 42, 256, 23), new GUIContent("MP " + Mathf.RoundToInt(mana).ToString(),"Mana "+ Mathf.RoundToInt(mana).ToString()+"/ "+manaMax +"\n" + "Intelligence: "+stat_intelligence), hudStyle2 );
GUI.Label( new Rect(38, 43, 256, 23), "MP " + Mathf.RoundToInt(mana).ToString(), hudStyle2b );
GUI.Label( new Rect(36, 72, 256, 23), new GUIContent("SP " + Mathf.RoundToInt(stat_stamina_current).ToString(),"Energy "+ Mathf.RoundToInt(stat_stamina_current).ToString()+"/ "+stat_stamina +"\n" + "Athletics: "+Mathf.RoundToInt(skill_athletics)), hudStyle2 );
GUI.Label( new Rect(38, 73, 256, 23), "SP " + Mathf.RoundToInt(stat_stamina_current).ToString(), hudStyle2b );
// Input.mousePosition counts y from the bottom while GUI rects count from the top, hence the flip
// to place the cursor image.
GUI.DrawTexture (new Rect(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 64, 64), img_Cursor);
// Each message box appears only while its string is non-empty.
if( centerScreenMessage != "")
GUI.Box( new Rect(256,Screen.height/4 - 64,Screen.width - 512,64),centerScreenMessage, GUI.skin.customStyles[0]);
if(NotifyActivate_ScreenMessage != "")
GUI.Box( new Rect(Screen.width/2 - 256,Screen.height - 128,512,64),NotifyActivate_ScreenMessage, GUI.skin.customStyles[0]);
// Each window uses its own id. GUI.Window returns the rect after any dragging, and storing it back
// keeps the window where it was moved.
if(bDead)
deathAnswerRect = GUI.Window (1, deathAnswerRect, DeathAnswerWindow, "You have died.");
drawNearbyEnemy();
drawNearbyNames();
drawDamageTaken();
// The heal text stays up for 2 seconds after LastHealTextDisplayTime.
if(LastHealTextDisplayTime + 2 > Time.time)
drawHealingText((int)LastHealAmount);
if(LevelUp_WindowOpen)
LevelUpRect = GUI.Window (3, LevelUpRect, LevelUpWindow, "Level Up");
if(Inventory_WindowOpen)
InventoryWindowRect = GUI.Window (8, InventoryWindowRect, InventoryWindow, "Inventory");
if(Help_windowOpen)
HelpRect = GUI.Window (6, HelpRect, HelpWindow, "Help");
if(Skills_windowOpen)
SkillsRect = GUI.Window (9, SkillsRect, SkillsWindow, "Skills");
// These lambdas drop the window id so that methods taking no parameters can serve as window
// functions.
if (bReading)
bookRect = GUI.Window (5, bookRect, windowID => Read(), "Book");
if(Options_WindowOpen)
OptionsWindowRect = GUI.Window (10, OptionsWindowRect, windowID => OptionsWindow(), "Options");
if(Journal_WindowOpen)
JournalWindowRect = GUI.Window (11, JournalWindowRect, windowID => JournalWindow(), "Journal");
if(Spellbook_windowOpen)
SpellBookRect = GUI.Window (12, SpellBookRect, SpellBookWindow, "Spells");
if(Recipebook_windowOpen)
RecipebookRect = GUI.Window(7, RecipebookRect, RecipebookWindow, "Recipe List");
// The toggle's returned state is stored back, so the console stays open across passes until it is
// unticked.
bConsoleActive = GUI.Toggle (new Rect(4, Screen.height - 32, 128, 16), bConsoleActive, "Console");
if (bConsoleActive == true){
// The view is a quarter of the screen high minus 48, scrolling over 100000-pixel-tall content that
// holds the whole log.
ConsoleScrollPosition = GUI.BeginScrollView (new Rect(4, Screen.height - (Screen.height / 4), 348, (Screen.height / 4) - 48),
ConsoleScrollPosition,new Rect(16, 16, 256, 100000));
// This changes the box style of the shared InventorySkin, so it persists for every later box drawn
// with that skin.
GUI.skin.box.wordWrap=true;
GUI.Label (new Rect(16 , 16, 256, 100000), CenterScreenLog);
GUI.EndScrollView ();
}
if(!string.IsNullOrEmpty(GUI.tooltip))
{
var tt_x= Input.mousePosition.x + 48;
// The y value is flipped from mouse space into GUI space, while x is pushed 48 pixels right of the
// pointer.
var tt_y= Screen.height - Input.mousePosition.y;
// Clamps the 256-pixel box to the screen; at a 1280-wide screen with the mouse at x 1100, tt_x is
// 1148 and is pulled back to 1024.
if (!(tt_x + 256 <= Screen.width))
tt_x = Screen.width - 256;
// The same clamp applies vertically. On a 720-high screen with tt_y at 600, the box is lifted to
// 464.
if (!(tt_y + 256 <= Screen.height))
tt_y = Screen.height - 256;
GUI.Box(new Rect(tt_x, tt_y, 256, 256), "");
// The text is inset 16 pixels inside the 256 box, leaving a 224-pixel square.
GUI.Label(new Rect(tt_x + 16, tt_y + 16, 224, 224), GUI.tooltip);
}
}
}
