/*
 * Holds four public static strings, one for each LeadBolt ad kind, readable from anywhere without
 * an instance.
 */
using System;

public class LeadBolt
{
	public static String adInterstitial = "YOUR_LEADBOLT_INTERSTITIAL_ID";
	public static String adAlert = "YOUR_LEADBOLT_ALERT_ID";
	public static String adAppWall = "YOUR_LEADBOLT_APPWALL_ID";
    public static String adAudio = "YOUR_LEADBOLT_AUDIO_ID";
}
