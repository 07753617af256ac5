/*
 * Declares callback signatures for offer request responses and errors, coin-delta responses with a
 * transaction id, interstitial close and error statuses, native exceptions and result messages;
 * most take a single string, while the offer-availability callbacks take a bool.
 */
namespace SponsorPay
{
	public delegate void BrandEngageRequestErrorReceivedHandler(string message);
	public delegate void BrandEngageRequestResponseReceivedHandler(bool offersAvailable);
	public delegate void BrandEngageResultHandler(string message);
	public delegate void DeltaOfCoinsResponseReceivedHandler(double deltaOfCoins, string transactionId);
	public delegate void ErrorHandler(RequestError error);
	public delegate void InterstitialRequestErrorReceivedHandler(string message);
	public delegate void InterstitialRequestResponseReceivedHandler(bool offersAvailable);
	public delegate void InterstitialStatusCloseHandler(string closeReason);
	public delegate void InterstitialStatusErrorHandler(string message);
	public delegate void NativeExceptionHandler(string message);
	public delegate void OfferWallResultHandler(string message);
}
