/*
 * Defines the contract each platform back end fulfils, so HEPlatformManager can forward
 * notifications, sharing and app opening without knowing the platform.
 */
using System;

internal abstract class HEPlatformPlatform 
{
	public abstract void CleanNotification();

	public abstract void NotificationMessage(string message, DateTime newDate, bool isRepeatDay);

	public abstract void Share(string textToShare, string imagePath, string urlToShare);

	public abstract void OpenAppWithIdentifier(string appId, bool isInAppOpen);

	public abstract void RegistNotificationSettings();
}
