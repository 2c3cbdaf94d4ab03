/*
 * Event data of the kits' callbacks: the message the native side sent.
 */
using System;

public class HEGameLibEventArgs : EventArgs
{
	public string Message { get; private set; }

	public HEGameLibEventArgs (string message)
	{
		Message = message;
	}
}
