// Stand-in for the SponsorPay (Fyber) SDK's C# side, an ad service: the types the game's SDK
// fragments in src/SponsorPay build on. Nothing is sent anywhere.
namespace SponsorPay
{
	public abstract class SPUser
	{
		protected abstract void NativePut(string json);
		protected abstract string GetJsonMessage(string key);
	}

	public static class SPUtils
	{
		public static void printWarningMessage() { UnityEngine.Debug.LogWarning("SponsorPay: unsupported platform"); }
	}

	public class SponsorPayPlugin { }
	public class RequestError { }
	public class SuccessfulCurrencyResponse { }
}
