using System;

namespace SDK.Api{
	/// <summary>
	/// What an ad event hands its handlers: param is the placement that was loaded or shown.
	/// </summary>
	public class AdListenerEventAgr : EventArgs
	{
		public String param;
	}
}
