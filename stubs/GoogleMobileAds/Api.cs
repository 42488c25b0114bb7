// Stand-in for the Google Mobile Ads Unity plugin's API types that src/GoogleMobileAds names (AdRequest, AdSize, AdPosition, CustomNativeTemplateAd): empty.
namespace GoogleMobileAds.Api {

	public class AdRequest {
	}

	public class AdSize {
	}

	public enum AdPosition {
	}

	public class CustomNativeTemplateAd {
	}
}
