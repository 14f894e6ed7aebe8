// Stand-in for the SkyNet SDK's SkyNetSDKController: the object through which the SDK answers the
// game (purchase and redeem events) and which hands out the parts of the local save's key. Answers
// are delivered on the next frame, as the SDK's callbacks arrive after its own dialog.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkyNetSDKController : MonoBehaviour
{
	/// <summary>The two parts of the save key (LocalData joins them: 8 characters, one DES key).</summary>
	public static readonly string g1 = "Sky4";
	public static readonly string g2 = "Nt27";

	public static event Action<string> PurchaseSuccessEvent;
	public static event Action<string> PurchaseFailedEvent;
	// Never raised here: no coupon code can be redeemed without the SDK's server.
	public static event Action<string> RedeemSuccessEvent;
	public static event Action<string> RedeemFailedEvent;

	static SkyNetSDKController s_instance;

	public static SkyNetSDKController SharedInstance()
	{
		if (s_instance == null)
		{
			GameObject go = new GameObject("SkyNetSDKController");
			DontDestroyOnLoad(go);
			s_instance = go.AddComponent<SkyNetSDKController>();
		}
		return s_instance;
	}

	readonly Queue<Action> m_answers = new Queue<Action>();

	internal void AnswerPurchase(string productId, bool paid)
	{
		m_answers.Enqueue(() => Raise(paid ? PurchaseSuccessEvent : PurchaseFailedEvent, productId));
	}

	internal void AnswerRedeemFailed(string featureId)
	{
		m_answers.Enqueue(() => Raise(RedeemFailedEvent, featureId));
	}

	static void Raise(Action<string> handlers, string id)
	{
		if (handlers != null)
			handlers(id);
	}

	void Update()
	{
		while (m_answers.Count > 0)
			m_answers.Dequeue()();
	}
}
