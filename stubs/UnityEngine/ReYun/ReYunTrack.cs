// Stand-in for the ReYun analytics SDK's ReYunTrack: records each call in ReYunTrack.calls and logs it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class ReYunTrack {
	private static ReYunTrack instance;

	public static List<string> calls = new List<string>();

	static ReYunTrack() {
		Engine.AddResetHook(calls.Clear);
	}

	public static ReYunTrack Instance {
		get {
			if (instance == null) {
				instance = new ReYunTrack();
			}
			return instance;
		}
	}

	public void Track_Init(string appId, string channelId) {
		Record("Track_Init", appId, channelId);
	}

	public void Track_Register(string account) {
		Record("Track_Register", account);
	}

	public void Track_Login(string account) {
		Record("Track_Login", account);
	}

	public void Track_SetEvent(string eventName) {
		Record("Track_SetEvent", eventName);
	}

	public void Track_SetPaymentStart(string transactionId, string paymentType, string currencyType, float currencyAmount) {
		Record("Track_SetPaymentStart", transactionId, paymentType, currencyType, currencyAmount.ToString(CultureInfo.InvariantCulture));
	}

	public void Track_SetPayment(string transactionId, string paymentType, string currencyType, float currencyAmount) {
		Record("Track_SetPayment", transactionId, paymentType, currencyType, currencyAmount.ToString(CultureInfo.InvariantCulture));
	}

	// Stable for a device: derived from its persistent data path.
	public string Track_getDeviceId() {
		Record("Track_getDeviceId");
		byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(Application.persistentDataPath ?? string.Empty));
		return "reyun-" + Convert.ToHexString(hash, 0, 8).ToLowerInvariant();
	}

	private static void Record(string method, params string[] args) {
		string call = method + "(" + string.Join(", ", args) + ")";
		calls.Add(call);
		Debug.Log("ReYunTrack: " + call);
	}
}
