/*
 * Compares against, or returns, the IP address Unity's legacy networking reports for this machine.
 */
using UnityEngine;
using Svelto.IoC;

public static class NetworkIpInfo
{
	public static bool IsMe(string ip)
	{
		var myIp = Network.player.ipAddress; 
		
		return string.Compare(myIp, ip) == 0;
	}
	
	public static string GetMyIp()
	{
		var myIp = Network.player.ipAddress;
		return myIp;
	}
}
