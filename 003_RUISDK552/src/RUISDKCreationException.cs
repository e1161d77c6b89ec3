/*
 * Serializable exception that only passes its message to the base Exception.
 */
using System;

namespace RUISDK_5_5_2
{
	[Serializable]
	public class RUISDKCreationException : Exception
	{
		public RUISDKCreationException(String message) : base(message) {}
	}
}
