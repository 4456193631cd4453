/*
 * Runs a merchant screen. When the player's avatar is in this trigger and presses Activate, OnGUI
 * opens a full-screen window. Its DrawVendorStock shows the vendor's Stock on the left and the
 * player's Controls.Inventory on the right. Clicking a stock icon buys an instantiated copy,
 * moving coins into VendorGold, and clicking a sellable inventory stack sells one stack for gold
 * taken from VendorGold. Start fills Stock from Resources folders, and the trigger callbacks set
 * player, which OnGUI and DrawVendorStock read, so player has to be assigned before bActivated
 * turns on.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[Serializable]
public class Vendor : MonoBehaviour
{
	private Texture2D ToolTipIcon;

	public bool bHasEverything;

	public int VendorGold;

	public Rect windowRect;

	public Rect VendorStockRect;

	public Rect PlayerInventoryRect;

	/// <summary>
	/// Holds prefabs: a purchase instantiates a copy, so an entry is never used up and stays on
	/// sale.
	/// </summary>
	public GameObject[] Stock;

	public bool bActivated;

	public Vector2 VendorInventoryScrollPosition;

	public Vector2 InventoryScrollPosition;

	public GUISkin mySkin;

	public GameObject player;

	public string myName;

	public string myMerchantType;

	public string myGreeting;

	public GameObject itemInstance;

	public Texture2D MyPortrait;

	public string StockFolder;

	public Vendor()
	{
		VendorGold = 20000;
	}

	/// <summary>
	/// Draws the vendor half on the left and the player half on the right as grids of 64-pixel icon
	/// buttons, then the shared tooltip box and the Close button.
	/// </summary>
	public virtual void DrawVendorStock()
	{
		Controls controls = (Controls)player.GetComponent(typeof(Controls));
		GUI.DrawTexture(new Rect(24, 24, 128, 128), MyPortrait);
		GUI.Label(new Rect(160, 16, 256, 256), RuntimeServices.op_Addition(RuntimeServices.op_Addition(myName, " the "), myMerchantType));
		GUI.Label(new Rect(160, 32, 512, 128), myGreeting, GUI.skin.customStyles[0]);
		GUI.Label(new Rect(160, 128, 256, 256), RuntimeServices.op_Addition(VendorGold, "GP"));
		VendorInventoryScrollPosition = GUI.BeginScrollView(new Rect(16, 160, Screen.width / 2 - 128, Screen.height - 256), VendorInventoryScrollPosition, new Rect(16, 16, 368, Stock.Length * 80 + 16));
		GUI.skin.box.wordWrap = true;

		// For example, a screen width of 1280 gives (640 - 128) / 64 - 1 = 7 columns per row.
		int columns = (Screen.width / 2 - 128) / 64 - 1;
		int row = 0;
		int column = 0;
		GameObject[] stock = Stock;
		// Only non-null entries advance the column, so null stock entries leave no gap in the
		// grid.
		for (int i = 0; i < stock.Length; i++)
		{
			if (stock[i] != null)
			{
				Item item = (Item)stock[i].GetComponent(typeof(Item));
				string tooltip = item.itemName + "\n" + "x" + item.Amount + "\n\n " + item.ArmorAmount + " AR\n " + item.Attack + " ATK\n " + item.bowAttack + " BOW\n " + item.stat_attackSpeed + " SPD\n " + item.stat_bowSpeed + " BOW SPD\n " + item.stat_attackSpeed_inc + " ATK SPD INC\n " + item.stat_bowSpeed_inc + " BOW SPD INC\n " + item.stat_intelligence + " INT\n " + item.stat_spirituality + " SPI\n " + item.stat_charisma + " CHA\n " + item.stat_wisdom + " WIS\n " + item.stat_dexterity + " DEX\n " + item.stat_stamina + " STA\n " + item.GoldValue + "G\n" + item.itemDescription + "\n\n\n";
				if (GUI.Button(new Rect(16 + 64 * column, row * 64 + 16, 64, 64), new GUIContent(string.Empty, tooltip)))
				{
					// The bartering discount is skill/200 of the value: value 100 with skill 40
					// costs 100 - 0.2 * 100 = 80. The buy goes ahead only if coins are at least
					// the price, and the int casts below drop any fraction.
					float price = item.GoldValue - controls.skill_bartering / 200 * item.GoldValue;
					if (!(controls.coins < price))
					{
						itemInstance = (GameObject)Object.Instantiate(stock[i]);
						VendorGold = (int)(VendorGold + price);
						myGreeting = RuntimeServices.op_Addition(RuntimeServices.op_Addition("I can go as low as ", price), "...");
						// Each purchase raises bartering skill by a thousandth of the price paid,
						// which lowers later prices.
						controls.skill_bartering = controls.skill_bartering + 0.001f * price;
						controls.coins = (int)(controls.coins - price);
						controls.InventoryAdd(itemInstance);
						player.audio.clip = controls.soundFX_Menu_Negative;
						player.audio.Play();
					}
				}
				GUI.DrawTexture(new Rect(16 + 64 * column, row * 64 + 16, 64, 64), item.Icon);
				column++;
				if (column >= columns)
				{
					column = 0;
					row++;
				}
			}
		}
		GUI.EndScrollView();

		GUI.DrawTexture(new Rect(Screen.width - 184, 24, 128, 128), controls.PlayerPortrait);
		GUI.Label(new Rect(Screen.width - 256, 16, 256, 256), controls.playerName);
		GUI.Label(new Rect(Screen.width - 256, 32, 256, 256), RuntimeServices.op_Addition(controls.coins, "GP"));
		InventoryScrollPosition = GUI.BeginScrollView(new Rect(Screen.width / 2 + 64, 160, Screen.width / 2 - 128, Screen.height - 256), InventoryScrollPosition, new Rect(16, 16, 368, controls.Inventory.Length * 80 + 16));

		int inventoryColumns = (Screen.width / 2 - 128) / 64 - 1;
		int inventoryRow = 0;
		int inventoryColumn = 0;
		GameObject[] inventory = controls.Inventory;
		// Unlike the stock grid, the column advances for null slots too, so each inventory slot
		// keeps its own cell and empty slots show as gaps.
		for (int i = 0; i < inventory.Length; i++)
		{
			if (inventory[i] != null)
			{
				Item item = (Item)inventory[i].GetComponent(typeof(Item));
				string tooltip = item.itemName + "\n" + "x" + item.Amount + "\n\n " + item.ArmorAmount + " AR\n " + item.Attack + " ATK\n " + item.bowAttack + " BOW\n " + item.stat_attackSpeed + " SPD\n " + item.stat_bowSpeed + " BOW SPD\n " + item.stat_attackSpeed_inc + " ATK SPD INC\n " + item.stat_bowSpeed_inc + " BOW SPD INC\n " + item.stat_intelligence + " INT\n " + item.stat_spirituality + " SPI\n " + item.stat_charisma + " CHA\n " + item.stat_wisdom + " WIS\n " + item.stat_dexterity + " DEX\n " + item.stat_stamina + " STA\n " + item.GoldValue + "G\n" + item.itemDescription + "\n\n\n";
				// The button is first in the condition so it is drawn on every frame. A sale needs
				// a stackable item holding at least one full stack, or any amount when StackAmount
				// is 1, and each click sells exactly one stack.
				if (GUI.Button(new Rect(16 + 64 * inventoryColumn, inventoryRow * 64 + 16, 64, 64), new GUIContent(string.Empty, tooltip)) && item.bStackable && ((item.Amount >= item.StackAmount && item.StackAmount > 1) || (item.Amount > 0 && item.StackAmount == 1)))
				{
					// The offer is half of the full value plus a random bonus of up to skill/400 of
					// it, e.g. value 100 with skill 40 offers between 50 and 55.
					float offer = (item.GoldValue + Random.value * controls.skill_bartering / 400 * item.GoldValue) / 2;
					if (!(VendorGold < offer))
					{
						// Amount drops by a whole stack, and only an amount of exactly zero frees
						// the inventory slot.
						item.Amount = item.Amount - item.StackAmount;
						if (item.Amount == 0)
						{
							controls.Inventory[i] = null;
						}
						VendorGold = (int)(VendorGold - offer);
						myGreeting = RuntimeServices.op_Addition(RuntimeServices.op_Addition("I can give you as much as ", offer), "...");
						controls.coins = (int)(controls.coins + offer);
						player.audio.clip = controls.soundFX_Menu_Negative;
						player.audio.Play();
					}
					else
					{
						myGreeting = "I'm sorry I can't afford that right now, try again later.";
					}
				}
				// Checked again because the sale above may have just emptied this slot.
				if (inventory[i] != null)
				{
					GUI.DrawTexture(new Rect(16 + 64 * inventoryColumn, inventoryRow * 64 + 16, 64, 64), item.Icon);
					GUI.Label(new Rect(16 + 64 * inventoryColumn, inventoryRow * 64 + 16, 64, 64), RuntimeServices.op_Addition(item.GoldValue, "G"));
					GUI.Label(new Rect(16 + 64 * inventoryColumn, inventoryRow * 64 + 64, 64, 64), RuntimeServices.op_Addition("x", item.Amount));
				}
			}
			inventoryColumn++;
			if (inventoryColumn >= inventoryColumns)
			{
				inventoryColumn = 0;
				inventoryRow++;
			}
		}
		GUI.EndScrollView();

		if (GUI.Button(new Rect(16, Screen.height - 96, 96, 32), "Close"))
		{
			player.audio.clip = controls.soundFX_Menu_Negative;
			player.audio.Play();
			bActivated = false;
			controls.bPausedGame = false;
		}
		// Drawn after both grids so the box sits on top of them.
		if (!string.IsNullOrEmpty(GUI.tooltip))
		{
			// Input.mousePosition counts y from the bottom while GUI counts from the top, hence
			// the flip. The box is then pushed left or up so its full 256x512 size stays on
			// screen.
			float tooltipX = Input.mousePosition.x + 48;
			float tooltipY = Screen.height - Input.mousePosition.y;
			if (!(tooltipX + 256 <= Screen.width))
			{
				tooltipX = Screen.width - 256;
			}
			if (!(tooltipY + 512 <= Screen.height))
			{
				tooltipY = Screen.height - 512;
			}
			GUI.Box(new Rect(tooltipX, tooltipY, 256, 512), string.Empty);
			GUI.Label(new Rect(tooltipX + 16, tooltipY + 16, 224, 464), GUI.tooltip);
		}
	}

	public virtual void OnGUI()
	{
		if (bActivated)
		{
			((Controls)player.GetComponent(typeof(Controls))).bBlockAttack = true;
			GUI.skin = mySkin;
			// Window 0 starts as the full-screen rect set in Start, and the rect returned by
			// GUI.Window is stored back for the next pass.
			VendorStockRect = GUI.Window(0, VendorStockRect, new GUI.WindowFunction(id => DrawVendorStock()), "Merchant Stock");
			((Controls)player.GetComponent(typeof(Controls))).bPausedGame = true;
		}
	}

	public virtual void Start()
	{
		VendorStockRect = new Rect(0, 0, Screen.width, Screen.height);
		PlayerInventoryRect = new Rect(478, 16, 464, 512);
		if (bHasEverything)
		{
			// Objects are appended one at a time; anything that is not a GameObject becomes a null
			// entry, which the stock grid skips. Both this and StockFolder can apply, so an item
			// can be listed twice.
			object[] items = Resources.LoadAll("Items");
			for (int i = 0; i < items.Length; i++)
			{
				Stock = (GameObject[])RuntimeServices.AddArrays(typeof(GameObject), Stock, new GameObject[1] { items[i] as GameObject });
			}
		}
		if (!string.IsNullOrEmpty(StockFolder))
		{
			object[] folderItems = Resources.LoadAll(StockFolder);
			for (int i = 0; i < folderItems.Length; i++)
			{
				Stock = (GameObject[])RuntimeServices.AddArrays(typeof(GameObject), Stock, new GameObject[1] { folderItems[i] as GameObject });
			}
		}
	}

	public virtual void ToggleActivate()
	{
		// Flips the window without setting player, so player must already be assigned.
		bActivated = !bActivated;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		// GetButtonDown is true only in the frame the button goes down, so this opens only when
		// the press and the entry coincide; OnTriggerStay handles a held button.
		if (other.tag == "Player" && other.name == "AvatarContainer" && Input.GetButtonDown("Activate"))
		{
			player = other.gameObject;
			bActivated = true;
		}
	}

	public virtual void OnTriggerStay(Collider other)
	{
		if (other.tag == "Player")
		{
			if (other.name == "AvatarContainer" && Input.GetButton("Activate"))
			{
				player = other.gameObject;
				bActivated = true;
			}
			// Sent on every call while the player stays inside, which keeps the talk prompt
			// showing; OnTriggerExit clears it with an empty string.
			other.SendMessage("Notify_ActivateButton", RuntimeServices.op_Addition("Press 'E' to TALK to ", myName));
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player")
		{
			if (other.name == "AvatarContainer")
			{
				// Walking out of the trigger closes the merchant window.
				bActivated = false;
			}
			other.SendMessage("Notify_ActivateButton", string.Empty);
		}
	}

	public virtual void Update()
	{
	}
}
