public partial class Controls : global::UnityEngine.MonoBehaviour
{
    public virtual void drawSpellBook()
    {
        // i numbers every slot from 1 and sets each row's top as (i - 1) * 80 + 16, so the third
        // slot sits at y = 176. Empty slots still advance i, which leaves a blank row where they
        // are.
        int i = 1;
        // The visible area is 512 by 416 pixels, but the content height grows with the whole
        // array: Length * 80 + 16. For example, 10 slots give 816 pixels of content. Scrolling
        // only appears once there are more than five slots, because that is when the content
        // outgrows the 416-pixel view.
        InventoryScrollPosition = global::UnityEngine.GUI.BeginScrollView(new global::UnityEngine.Rect(16, 16, 512, 416), InventoryScrollPosition, new global::UnityEngine.Rect(16, 16, 512, ((this.SpellBook.Length * 80) + 16)));
        // This changes the box style of the current skin, not a copy. Any later GUI.Box drawn with
        // that skin, including the stat boxes in drawLevelUp, also word-wraps.
        global::UnityEngine.GUI.skin.box.wordWrap = true;
        foreach (global::UnityEngine.GameObject spell in this.SpellBook)
        {
            if (spell != null)
            {
                global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(96, (((i - 1) * 80) + 16), 128, 64), ((Spell)spell.GetComponent(typeof(Spell))).SpellName);
                global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(234, (((i - 1) * 80) + 16), 256, 64), ((Spell)spell.GetComponent(typeof(Spell))).SpellDescription);
                // The button has no text and sits under the icon drawn afterwards at the same
                // rectangle, so the icon works as the click target. A click only selects the
                // spell; it is not placed in a quick slot until one of the numbered buttons below
                // is pressed.
                if (global::UnityEngine.GUI.Button(new global::UnityEngine.Rect(16, (((i - 1) * 80) + 16), 64, 64), string.Empty))
                {
                    this.SpellBook_selectedSpell = spell;
                    this.audio.clip = this.soundFX_Menu_Equip;
                    this.audio.Play();
                }

                // The icon is drawn after the button so it appears on top of the button's
                // background.
                global::UnityEngine.GUI.DrawTexture(new global::UnityEngine.Rect(16, (((i - 1) * 80) + 16), 64, 64), ((Spell)spell.GetComponent(typeof(Spell))).Icon);
            }

            i++;
        }

        // Controls after this point use fixed window coordinates and do not scroll with the list.
        global::UnityEngine.GUI.EndScrollView();
        // A UnityEngine.Object tests false when null or destroyed. The seven assign buttons
        // therefore only appear while a spell is picked up.
        if (this.SpellBook_selectedSpell)
        {
            // The assign buttons are 64 pixels apart, matching the quick-slot rows at x = 532.
            // Each one is 96 wide and so overlaps its slot's icon. Every branch clears the
            // selection, so one pick fills one slot.
            if (global::UnityEngine.GUI.Button(new global::UnityEngine.Rect(500, 16, 96, 64), "1"))
            {
                // The slot stores the Spell component, not the GameObject. The drawing code below
                // reads Icon and SpellName back from it through GetComponent.
                this.QuickSpell1 = ((Spell)this.SpellBook_selectedSpell.GetComponent(typeof(Spell)));
                this.SpellBook_selectedSpell = null;
            }

            if (global::UnityEngine.GUI.Button(new global::UnityEngine.Rect(500, 80, 96, 64), "2"))
            {
                this.QuickSpell2 = ((Spell)this.SpellBook_selectedSpell.GetComponent(typeof(Spell)));
                this.SpellBook_selectedSpell = null;
            }

            if (global::UnityEngine.GUI.Button(new global::UnityEngine.Rect(500, 144, 96, 64), "3"))
            {
                this.QuickSpell3 = ((Spell)this.SpellBook_selectedSpell.GetComponent(typeof(Spell)));
                this.SpellBook_selectedSpell = null;
            }

            if (global::UnityEngine.GUI.Button(new global::UnityEngine.Rect(500, 208, 96, 64), "4"))
            {
                this.QuickSpell4 = ((Spell)this.SpellBook_selectedSpell.GetComponent(typeof(Spell)));
                this.SpellBook_selectedSpell = null;
            }

            if (global::UnityEngine.GUI.Button(new global::UnityEngine.Rect(500, 272, 96, 64), "5"))
            {
                this.QuickSpell5 = ((Spell)this.SpellBook_selectedSpell.GetComponent(typeof(Spell)));
                this.SpellBook_selectedSpell = null;
            }

            if (global::UnityEngine.GUI.Button(new global::UnityEngine.Rect(500, 336, 96, 64), "6"))
            {
                this.QuickSpell6 = ((Spell)this.SpellBook_selectedSpell.GetComponent(typeof(Spell)));
                this.SpellBook_selectedSpell = null;
            }

            if (global::UnityEngine.GUI.Button(new global::UnityEngine.Rect(500, 400, 96, 64), "7"))
            {
                this.QuickSpell7 = ((Spell)this.SpellBook_selectedSpell.GetComponent(typeof(Spell)));
                this.SpellBook_selectedSpell = null;
            }
        }

        // The empty-slot texture is drawn every time as a background. An assigned spell's icon is
        // then drawn over it at the same rectangle, so an unassigned slot shows only Icon_null.
        global::UnityEngine.GUI.DrawTexture(new global::UnityEngine.Rect(532, 16, 64, 64), this.Icon_null);
        if (this.QuickSpell1)
        {
            global::UnityEngine.GUI.DrawTexture(new global::UnityEngine.Rect(532, 16, 64, 64), ((Spell)this.QuickSpell1.GetComponent(typeof(Spell))).Icon);
            global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(600, 16, 304, 32), ((Spell)this.QuickSpell1.GetComponent(typeof(Spell))).SpellName);
        }

        global::UnityEngine.GUI.DrawTexture(new global::UnityEngine.Rect(532, 80, 64, 64), this.Icon_null);
        if (this.QuickSpell2)
        {
            global::UnityEngine.GUI.DrawTexture(new global::UnityEngine.Rect(532, 80, 64, 64), ((Spell)this.QuickSpell2.GetComponent(typeof(Spell))).Icon);
            global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(600, 80, 304, 32), ((Spell)this.QuickSpell2.GetComponent(typeof(Spell))).SpellName);
        }

        global::UnityEngine.GUI.DrawTexture(new global::UnityEngine.Rect(532, 144, 64, 64), this.Icon_null);
        if (this.QuickSpell3)
        {
            global::UnityEngine.GUI.DrawTexture(new global::UnityEngine.Rect(532, 144, 64, 64), ((Spell)this.QuickSpell3.GetComponent(typeof(Spell))).Icon);
            global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(600, 144, 304, 32), ((Spell)this.QuickSpell3.GetComponent(typeof(Spell))).SpellName);
        }

        global::UnityEngine.GUI.DrawTexture(new global::UnityEngine.Rect(532, 208, 64, 64), this.Icon_null);
        if (this.QuickSpell4)
        {
            global::UnityEngine.GUI.DrawTexture(new global::UnityEngine.Rect(532, 208, 64, 64), ((Spell)this.QuickSpell4.GetComponent(typeof(Spell))).Icon);
            global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(600, 208, 304, 32), ((Spell)this.QuickSpell4.GetComponent(typeof(Spell))).SpellName);
        }

        global::UnityEngine.GUI.DrawTexture(new global::UnityEngine.Rect(532, 272, 64, 64), this.Icon_null);
        if (this.QuickSpell5)
        {
            global::UnityEngine.GUI.DrawTexture(new global::UnityEngine.Rect(532, 272, 64, 64), ((Spell)this.QuickSpell5.GetComponent(typeof(Spell))).Icon);
            global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(600, 272, 304, 32), ((Spell)this.QuickSpell5.GetComponent(typeof(Spell))).SpellName);
        }

        global::UnityEngine.GUI.DrawTexture(new global::UnityEngine.Rect(532, 336, 64, 64), this.Icon_null);
        if (this.QuickSpell6)
        {
            global::UnityEngine.GUI.DrawTexture(new global::UnityEngine.Rect(532, 336, 64, 64), ((Spell)this.QuickSpell6.GetComponent(typeof(Spell))).Icon);
            global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(600, 336, 304, 32), ((Spell)this.QuickSpell6.GetComponent(typeof(Spell))).SpellName);
        }

        global::UnityEngine.GUI.DrawTexture(new global::UnityEngine.Rect(532, 400, 64, 64), this.Icon_null);
        if (this.QuickSpell7)
        {
            global::UnityEngine.GUI.DrawTexture(new global::UnityEngine.Rect(532, 400, 64, 64), ((Spell)this.QuickSpell7.GetComponent(typeof(Spell))).Icon);
            global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(600, 400, 304, 32), ((Spell)this.QuickSpell7.GetComponent(typeof(Spell))).SpellName);
        }

        // GUI.Button returns true only during the click event. The window flag is cleared either
        // way, but the game is unpaused only if the flag was set when Close was pressed.
        if (global::UnityEngine.GUI.Button(new global::UnityEngine.Rect(16, 464, 96, 32), "Close"))
        {
            if (this.Spellbook_windowOpen)
            {
                this.audio.clip = this.soundFX_Menu_Negative;
                this.audio.Play();
                this.bPausedGame = false;
            }

            this.Spellbook_windowOpen = false;
            this.audio.clip = this.soundFX_Menu_Negative;
            this.audio.Play();
        }

        // The slot numbers are drawn after the icons so the digits stay visible on top of them.
        global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(532, 16, 100, 50), "1");
        global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(532, 80, 100, 50), "2");
        global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(532, 144, 100, 50), "3");
        global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(532, 208, 100, 50), "4");
        global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(532, 272, 100, 50), "5");
        global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(532, 336, 100, 50), "6");
        global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(532, 400, 100, 50), "7");
        // The held spell's icon follows the cursor and is drawn last so it sits above everything
        // else. Input.mousePosition counts y from the bottom of the screen while GUI counts from
        // the top, hence Screen.height - y. For example, a height of 600 and a mouse y of 100 give
        // a GUI y of 500.
        if (this.SpellBook_selectedSpell)
        {
            global::UnityEngine.GUI.DrawTexture(new global::UnityEngine.Rect(global::UnityEngine.Input.mousePosition.x, global::UnityEngine.Screen.height - global::UnityEngine.Input.mousePosition.y, 64, 64), ((Spell)this.SpellBook_selectedSpell.GetComponent(typeof(Spell))).Icon);
        }
    }

    /// <summary>
    /// The six stat rows are 32 pixels apart starting at y = 32, each with a + button at x = 294.
    /// Spending a point moves it from StatPoints into that stat immediately. There is no undo, and
    /// Close does not require all points to be spent.
    /// </summary>
    public virtual void drawLevelUp()
    {
        global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(32, 256, 416, 64), (((((("Congratulations on Level " + this.level) + ". You have ") + this.StatPoints) + " Stat points left."))));
        global::UnityEngine.GUI.Box(new global::UnityEngine.Rect(166, 32, 128, 32), (((this.stat_strength + " Strength"))));
        // && evaluates left to right, so the button is always drawn and read first. When
        // StatPoints is 0 the click still registers but changes nothing.
        if (global::UnityEngine.GUI.Button(new global::UnityEngine.Rect(294, 32, 32, 32), "+") && this.StatPoints != 0)
        {
            this.StatPoints--;
            this.stat_strength++;
        }

        global::UnityEngine.GUI.Box(new global::UnityEngine.Rect(166, 64, 128, 32), (((this.stat_dexterity + " Dexterity"))));
        if (global::UnityEngine.GUI.Button(new global::UnityEngine.Rect(294, 64, 32, 32), "+") && this.StatPoints != 0)
        {
            this.StatPoints--;
            this.stat_dexterity++;
        }

        global::UnityEngine.GUI.Box(new global::UnityEngine.Rect(166, 96, 128, 32), (((this.stat_intelligence + " Intelligence"))));
        if (global::UnityEngine.GUI.Button(new global::UnityEngine.Rect(294, 96, 32, 32), "+") && this.StatPoints != 0)
        {
            this.StatPoints--;
            this.stat_intelligence++;
        }

        global::UnityEngine.GUI.Box(new global::UnityEngine.Rect(166, 128, 128, 32), (((this.stat_spirituality + " Spirituality"))));
        if (global::UnityEngine.GUI.Button(new global::UnityEngine.Rect(294, 128, 32, 32), "+") && this.StatPoints != 0)
        {
            this.StatPoints--;
            this.stat_spirituality++;
        }

        global::UnityEngine.GUI.Box(new global::UnityEngine.Rect(166, 160, 128, 32), (((this.stat_charisma + " Charisma"))));
        if (global::UnityEngine.GUI.Button(new global::UnityEngine.Rect(294, 160, 32, 32), "+") && this.StatPoints != 0)
        {
            this.StatPoints--;
            this.stat_charisma++;
        }

        global::UnityEngine.GUI.Box(new global::UnityEngine.Rect(166, 192, 128, 32), (((this.stat_wisdom + " Wisdom"))));
        if (global::UnityEngine.GUI.Button(new global::UnityEngine.Rect(294, 192, 32, 32), "+") && this.StatPoints != 0)
        {
            this.StatPoints--;
            this.stat_wisdom++;
        }

        // The button's y is taken from LevelUpRect.height, which keeps it 48 pixels above that
        // height if the rect is resized.
        if (global::UnityEngine.GUI.Button(new global::UnityEngine.Rect(16, LevelUpRect.height - 48, 128, 32), "Close"))
        {
            this.LevelUp_WindowOpen = false;
            this.bPausedGame = false;
        }
    }

    /// <summary>
    /// Shows one 32-pixel icon per live status effect in a row starting at x = 64, y = 96.
    /// </summary>
    public virtual void DrawBuffs()
    {
        // n counts only icons actually drawn, so skipped entries leave no gap. The third drawn
        // buff sits at x = 64 + 2 * 32 = 128.
        int n = 0;
        foreach (global::UnityEngine.GameObject buff in this.ActiveSpellBuffs)
        {
            // An entry is skipped if it is null, destroyed, or lacks a StatusEffect component.
            if (buff && buff.GetComponent(typeof(StatusEffect)))
            {
                // The icon comes from the spell that created the effect:
                // StatusEffect.SpellCreatedFrom, then its Spell component, then Icon.
                // SpellCreatedFrom itself is not checked before use.
                global::UnityEngine.GUI.DrawTexture(new global::UnityEngine.Rect((64 + (n * 32)), 96, 32, 32), ((Spell)((StatusEffect)buff.GetComponent(typeof(StatusEffect))).SpellCreatedFrom.GetComponent(typeof(Spell))).Icon);
                n++;
            }
        }
    }
}
