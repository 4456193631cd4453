/// <summary>
/// Shows the end-game credits and a Restart button. Each OnGUI pass applies the skin and starts
/// DrawMenu as a coroutine, which draws the label and the button. Clicking Restart plays the roar
/// clip through the attached AudioSource, waits two seconds and then loads scene 0.
/// </summary>
[System.Serializable]
public class EndGameScreen : UnityEngine.MonoBehaviour
{
    public UnityEngine.GUISkin Skin;
    UnityEngine.Rect CreditsRect;
    public string Credits;
    UnityEngine.Rect newGameButtonRect;
    UnityEngine.Rect newGameButtonHoverRect;
    bool bButtonHover;
    public UnityEngine.AudioClip sound_buttonHover;
    public UnityEngine.AudioClip soundFX_roar;
    
    public EndGameScreen()
    {
    }
    
    public virtual void Start()
    {
        this.CreditsRect = new UnityEngine.Rect(32, 32, 512, 512);
        // A 64×32 button, centered horizontally, whose top sits 32 pixels above the screen's
        // middle; on an 800×600 screen it starts at (368, 268).
        this.newGameButtonHoverRect = new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 32, UnityEngine.Screen.height / 2 - 32, 64, 32);
        this.newGameButtonRect = new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 32, UnityEngine.Screen.height / 2 - 32, 64, 32);
    }
    
    public virtual void OnGUI()
    {
        UnityEngine.GUI.skin = this.Skin;
        StartCoroutine(DrawMenu());
    }
    
    public virtual System.Collections.IEnumerator DrawMenu()
    {
        UnityEngine.GUI.Label(this.CreditsRect, this.Credits);
        if(UnityEngine.GUI.Button(this.newGameButtonRect, "Restart"))
        {
            this.audio.clip = this.soundFX_roar;
            this.audio.Play();
            yield return new UnityEngine.WaitForSeconds(2);
            // Loads the first scene in the build list.
            UnityEngine.Application.LoadLevel(0);
        }
    }
    
    public virtual void Update()
    {
    }
    
    public virtual void Main()
    {
    }
}
