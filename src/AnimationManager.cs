/*
 * Drives the game's menu, character and feedback animations by setting parameters and triggers on
 * several Animator references, most of them assigned in the inspector. The character Animator is
 * looked up by scene path in Awake instead. Other game code calls the Play methods as the game
 * state changes. PlayGame and PlayResults start a repeating push of CarInfo.Speed into the
 * character's CarSpeed float, and PlayPause and PlayGameOver cancel it. PlayCollectedGifts only
 * records a pending flag and sets the text; the gift attention animation fires on the next
 * PlayMainMenu call, which then clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimationManager : MonoBehaviour {
	private static AnimationManager _instance;
	public static AnimationManager instance{
		get{
			// The first access searches the scene for an AnimationManager and caches it; while
			// none is found, every access repeats the search and returns null.
			if(_instance == null){
				_instance = FindObjectOfType<AnimationManager>();
			}
			return _instance;
		}
	}

	public Animator animMenu;
	public Animator animAttention;
	public Animator animPlayerCharacter;
	public Animator animHitForce;
	public Animator animFeedbackLeft;
	public Animator animFeedbackCenter;
	public Animator animFeedbackRight;
	public Animator animSelfdestructionButton;
	public Animator animSelfdestruction;
	public Animator animEventStartTimer;
	/// <summary>
	/// Pending flag that PlayCollectedGifts sets and PlayMainMenu consumes, so the gifts attention
	/// animation plays once on the next return to the menu.
	/// </summary>
	bool CollectedGifts;

	void Awake()
	{
		// Replaces any Animator assigned in the inspector, so the object path must exist in the
		// scene when Awake runs.
		this.animPlayerCharacter = GameObject.Find ("Player Character/Animator").GetComponent<Animator> ();
	}

	public void PlayShowCharacter(bool option){
		this.animPlayerCharacter.SetBool ("Show",option);
	}

	public void PlayCharacterDriving()
	{
		// Invoked by name through InvokeRepeating, so renaming this method stops the speed updates
		// without a compile error.
		this.animPlayerCharacter.SetFloat ("CarSpeed", CarInfo.Speed);
	}

	public void PlayCharacterSettings(bool option)
	{
		this.animPlayerCharacter.SetBool ("Settings", option);
	}

	public void PlayCharacterCrying(bool option)
	{
		this.animPlayerCharacter.SetBool ("Crying", option);
	}

	public void PlayLoading(){
		this.PlayShowCharacter (false);
		this.animMenu.SetTrigger ("Loading");
	}

	public void PlayIntro(){
		this.animMenu.SetTrigger ("Intro");
	}
		
	public void PlayMainMenu(){
		// If the customization menu is open, clearing its bool is the way back; otherwise the menu
		// returns to start and the vehicle info panel is hidden.
		if (!this.animMenu.GetBool ("VehicleCustomization")) {
			this.animMenu.SetTrigger ("BackToStart");
			UIManagerGame.instance.VehicleInfoPanelActive = false;
		} else {
			this.PlayVehicleCustomization (false);
		}
		//Disable Noise Animation
		UIManagerGame.instance.VHSNoise.SetActive (false);

		if (this.CollectedGifts) {
			this.animAttention.SetTrigger ("Collected Gifts");
			this.CollectedGifts = false;
		}

		//Close the vehicle customization menu
		VehicleCustomization.instance.OnCloseButtonClick ();
	}

	public void PlayGame(){
		this.animMenu.SetTrigger ("Off");
		//Hide self destruction button
		if (GameEvents.instance.SelfDestructButton.activeInHierarchy) {
			this.PlaySelfdestructionButton (false);
		}
		//Disable Noise Animation
		UIManagerGame.instance.VHSNoise.SetActive (false);
		//Call Driving Animation
		this.InvokeRepeating ("PlayCharacterDriving", 0.1f, 0.3f);
	}

	public void PlayPause(){
		this.animMenu.SetTrigger ("Pause");
		//Enable Noise Animation
		UIManagerGame.instance.VHSNoise.SetActive (true);
		//Stop the Driving Animation
		this.CancelInvoke ("PlayCharacterDriving");
	}

	public void PlayGameOver(){
		this.animMenu.SetTrigger ("Gameover");
		this.animPlayerCharacter.SetBool ("Gameover", true);
		//Stop the Driving Animation
		this.CancelInvoke ("PlayCharacterDriving");
	}

	public void PlayResults(){
		this.animMenu.SetTrigger ("Results");
		//Clear the gameover flag
		this.animPlayerCharacter.SetBool ("Gameover", false);
		//Call Driving Animation
		this.InvokeRepeating ("PlayCharacterDriving", 0.1f, 0.3f);
	}

	public void PlayHighScore(){
		this.animMenu.SetTrigger ("Highscore");
	}

	public void PlayResultHighScore(){
		this.animMenu.SetTrigger ("ResultHighscore");
	}

	public void PlayEventResult(){
		this.animMenu.SetTrigger ("SpecialEventPacketResult");
		this.animMenu.SetBool ("Packets",true);
	}

	public void PlayLevelUP(){
		this.animAttention.SetTrigger ("Level UP");
	}

	public void PlayNewBestScore(){
		this.animAttention.SetTrigger ("New Best Score");
	}

	public void PlayUnlockEpisode(){
		this.animMenu.SetTrigger ("UnlockEpisode");
	}

	public void PlayUnlockVehicle(){
		this.animMenu.SetTrigger ("UnlockVehicle");
	}

	public void PlayVehicleInfo(){
		this.animMenu.SetTrigger ("VehicleInfo");
	}

	public void PlayVehicleCustomization(bool value){
		this.animMenu.SetBool ("VehicleCustomization",value);
	}

	public void PlayPackets(bool value){
		this.animMenu.SetBool ("Packets",value);
	}

	public void PlaySpecialEventGenerator(){
		this.animMenu.SetTrigger ("SpecialEvent");
	}

	public void PlayCollectedGifts(int value){
		// No animation plays here; a value of 3 shows "+3", and the trigger fires on the next
		// PlayMainMenu.
		AttentionPanel.instance.CollectedGiftsText.text = "+" + value;
		this.CollectedGifts = true;
	}

	public void PlayGetHit(int hitForce){
		this.animHitForce.SetTrigger ("getHit");
		this.animPlayerCharacter.SetTrigger ("getHit");
	}

	/// <summary>
	/// When off is true, only the "Flipbonus Off" bool is set. Otherwise that bool is cleared, the
	/// add trigger fires and "+value" is written into the child count text.
	/// </summary>
	public void PlayFeedbackFlip(int value, bool off){
		if(off){
			this.animFeedbackRight.SetBool ("Flipbonus Off",true);
		}else{
			this.animFeedbackRight.SetBool ("Flipbonus Off",false);
			this.animFeedbackRight.SetTrigger ("Flipbonus Add");
			this.animFeedbackRight.transform.FindChild ("Flipbonus Feedback/Content/Flipbonus Count Text").GetComponent<Text> ().text = "+" + value;
		}
	}

	public void PlaySelfdestructionButton(bool option){
		this.animSelfdestructionButton.SetBool ("Open",option);
	}

	public void PlaySelfdestructionText()
	{
		this.animSelfdestruction.SetTrigger ("play");
	}

	public void PlayEventStartTimer()
	{
		this.animEventStartTimer.SetTrigger ("play");
	}

	public void PlayFeedback(Enums.Feedback feedback){
		switch(feedback){
		case Enums.Feedback.Giftbox:
			// The count text is refreshed from PlayerProgression.PacketCount before the pickup
			// trigger fires, so the animation shows the current count.
			GameObject.Find("Feedbacks Panel/Left/Animator/Giftbox Feedback/Giftbox Count Text").GetComponent<Text>().text = PlayerProgression.PacketCount.ToString();
			this.animFeedbackLeft.SetTrigger ("Pick Up Giftbox");
            this.animPlayerCharacter.SetTrigger("Pick Up");
			break;
		case Enums.Feedback.Repair:
			this.animFeedbackLeft.SetTrigger ("Repair");
            this.animPlayerCharacter.SetTrigger("Pick Up");
                break;
		case Enums.Feedback.Medkit:
			this.animFeedbackLeft.SetTrigger ("Medkit");
                this.animPlayerCharacter.SetTrigger("Heal");
                break;
		// The Attention and Achievement cases deliberately set no animation.
		case Enums.Feedback.Attention:
			break;
		case Enums.Feedback.NewHighScore:
            this.animPlayerCharacter.SetTrigger("Boost");
            this.animFeedbackCenter.SetTrigger ("New Score");
			break;
		case Enums.Feedback.Boost:
			this.animFeedbackCenter.SetTrigger ("Boost1");
			this.animPlayerCharacter.SetTrigger ("Boost");
			break;
		case Enums.Feedback.Achievement:
			break;
		}
	}
}
