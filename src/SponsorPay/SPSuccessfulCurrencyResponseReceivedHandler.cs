using System;

namespace SponsorPay {
	/// <summary>
	/// <para>
	/// The callback that is called when the success callback is called.
	/// The user should insert code here to correctly react e.g. give out virtual goods to the player.
	/// </para>
	/// <para>
	/// This type inherits System.Delegate, and represents a named void method, which takes a
	/// SuccessfulCurrencyResponse as its only parameter.
	/// </para>
	/// </summary>
	/// <param name="response">The response object.</param>
	public delegate void SuccessfulCurrencyResponseReceivedHandler (SuccessfulCurrencyResponse response);
}
