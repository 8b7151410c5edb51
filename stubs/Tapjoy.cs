// Stand-in for the Tapjoy SDK (an ad service): the event types TapjoyAds implements and receives; there is no ad network here, so no event is ever sent.
public interface ITapjoyEvent
{
	void SendEventSucceeded(TapjoyEvent tapjoyEvent, bool contentIsAvailable);
	void ContentIsReady(TapjoyEvent tapjoyEvent, int status);
	void SendEventFailed(TapjoyEvent tapjoyEvent, string error);
	void ContentDidAppear(TapjoyEvent tapjoyEvent);
	void ContentDidDisappear(TapjoyEvent tapjoyEvent);
	void DidRequestAction(TapjoyEvent tapjoyEvent, TapjoyEventRequest request);
}

public class TapjoyEvent
{
	string eventName;
	public TapjoyEvent(string eventName, ITapjoyEvent callback) { this.eventName = eventName; }
	public string GetName() => eventName;
}

public class TapjoyEventRequest { }

public enum TapjoyViewType { FullScreenAd, DailyRewardAd, OfferWall }
