/*
 * Static front of the payment kit: requests go to an HEGspKitAndroid made once; results come back
 * through HEGspKitManager.OnPaymentResult and are raised as PaymentComplete ("sku,Status").
 */
using System;

public static class HEGspKit
{
	public static EventHandler<HEGameLibEventArgs> PaymentComplete;

	private static HEGspKitPlatform m_Impl;

	public static void RequestPayment (string skuId)
	{
		// the callback object the Java side answers to must exist
		HEGspKitManager manager = HEGspKitManager.Instance;
		if (m_Impl == null) {
			m_Impl = new HEGspKitAndroid ();
		}
		m_Impl.RequestPayment (skuId);
	}
}
