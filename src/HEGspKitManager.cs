/*
 * The payment kit's callback object "(singleton) HEGspKitManager": the Android side sends the
 * payment result here ("sku,Status") and it is raised as HEGspKit.PaymentComplete.
 */
class HEGspKitManager : HESingleton<HEGspKitManager>
{
	public void OnPaymentResult (string message)
	{
		if (HEGspKit.PaymentComplete != null) {
			HEGspKit.PaymentComplete (this, new HEGameLibEventArgs (message));
		}
	}
}
