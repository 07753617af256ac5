/*
 * Implements SPUser for platforms without native support: each call prints a warning, and reads
 * return a failure JSON that names the key.
 */
namespace SponsorPay
{
	public class UnsupportedPlatformSPUser : SPUser {
		protected override void NativePut(string json) 
		{
			SPUtils.printWarningMessage();
		}
		
		protected override string GetJsonMessage(string key) 
		{
			SPUtils.printWarningMessage();
			return "{\"success\":false,\"error\":\"Unsupported platform\",\"key\":\""
				+ key + "\"}";
		}
	}
}
