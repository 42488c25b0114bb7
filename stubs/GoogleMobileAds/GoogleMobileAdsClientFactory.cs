// Stand-in for the Google Mobile Ads Unity plugin's client factory: MobileAdsInstance() returns the one client, which keeps the app id it is initialised with.
using GoogleMobileAds.Common;

namespace GoogleMobileAds {

	public class GoogleMobileAdsClientFactory {

		static readonly MobileAdsClient client = new MobileAdsClient();

		public static IMobileAdsClient MobileAdsInstance () {
			return client;
		}
	}

	public class MobileAdsClient : IMobileAdsClient {

		public string AppId { get; private set; }

		public void Initialize (string appId) {
			AppId = appId;
		}
	}
}
