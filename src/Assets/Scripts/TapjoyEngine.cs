/*
 * Implements ITapjoyEvent to receive Tapjoy SDK callbacks for connection, tap points, full-screen
 * and video ads, views and events. Every handler body is empty except three that write one line to
 * the Unity console, so none of these callbacks changes game state.
 */
using UnityEngine;

//This script is provided for use with the Unity Tapjoy SDK.

public class TapjoyAds : MonoBehaviour , ITapjoyEvent{
	public static TapjoyAds tapJoyAds;
	/// <summary>
	/// There is one logging option key per platform, an iOS form and an Android form.
	/// </summary>
	private static string ENABLE_LOGGING_IOS = "TJC_OPTION_ENABLE_LOGGING";
	private static string ENABLE_LOGGING_ANDROID = "enable_logging";
	private string tapPointsLabel = string.Empty;
	private bool viewIsShowing = false;
	private bool shouldTransition = false;
	
	private TapjoyEvent diectPlayEvent;
	
	private TapjoyEvent sampleEvent;
	
	// Use this for initialization
	void Start () {
		
	}
	
	void Awake () {

	}
	
	void OnApplicationPause(bool pause) {
	}
	
	void OnDisable() {

	}
	
	
	public void HandleTapjoyConnectSuccess() {
		
	}
	
	public void HandleTapjoyConnectFailed() {
 
	}
	
	void HandleGetTapPointsSucceeded(int points) {
		
	}
	
	public void HandleGetTapPointsFailed() {
		
	}


	
	public void HandleSpendTapPointsSucceeded(int points) {

	}
	
	public void HandleSpendTapPointsFailed() {

	}
	
	public void HandleAwardTapPointsSucceeded() {
	
	}
	
	public void HandleAwardTapPointsFailed() {
		Debug.Log("C#: HandleAwardTapPointsFailed");

	}
	
	public void HandleTapPointsEarned(int points) {
	
	}
	
	public void HandleGetFullScreenAdSucceeded() {

	}
	
	public void HandleGetFullScreenAdFailed() {
		Debug.Log("C#: HandleGetFullScreenAdFailed");

	}
	
	public void HandleVideoAdStarted()
    {
    }

    public void HandleVideoAdFailed()
    {
    }

    public void HandleVideoAdCompleted()
    {
    }
	
     public void HandleViewOpened(TapjoyViewType viewType) {
 
    }
	
    public void HandleViewClosed(TapjoyViewType viewType) {
  
    }
	
	public void HandleShowOffersFailed() {

	}


	#region TapjoyEventDelegate implementation
	public void SendEventSucceeded (TapjoyEvent tapjoyEvent, bool contentIsAvailable)
	{
	}

	public void ContentIsReady (TapjoyEvent tapjoyEvent, int status)
	{
	}

	public void SendEventFailed (TapjoyEvent tapjoyEvent, string error)
	{
	}

	public void ContentDidAppear (TapjoyEvent tapjoyEvent)
	{
        // GetName supplies the event's name for the log line; a null tapjoyEvent throws here.
        Debug.Log("C#: ContentDidAppear for event: " + tapjoyEvent.GetName());
	}

	public void ContentDidDisappear (TapjoyEvent tapjoyEvent)
	{
	}

	public void DidRequestAction (TapjoyEvent tapjoyEvent, TapjoyEventRequest request)
	{

	}
	#endregion

	public void ResetTapPointsLabel() {

	}


	public void ShowOffer() {
	}
}
