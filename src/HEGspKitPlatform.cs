/*
 * The contract each payment/analytics back end fulfils, so HEGspKit can forward without knowing
 * the platform.
 */
internal abstract class HEGspKitPlatform
{
	public abstract void RegisterGspModel();

	public abstract void DC5(int step);

	public abstract void DCStepOfTutorial(int step);

	public abstract void DC101(string category, string subCategory, string attachStatus);

	public abstract void ShowPayment(string validSkuListStrings);

	public abstract void RequestPayment(string validSkuID);

	public abstract void RestoreIAP();

	public abstract void OnApplicationPause(bool paused);
}
