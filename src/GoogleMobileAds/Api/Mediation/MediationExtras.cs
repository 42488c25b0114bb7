using System.Collections.Generic;
namespace GoogleMobileAds.Api.Mediation
{
    public abstract class MediationExtras
    {
        /// <summary>
        /// Gets the class name of the Android.
        /// </summary>
        /// <value>The Java mediation extra builder class name android.</value>
        public abstract string AndroidMediationExtraBuilderClassName { get; }

        /// <summary>
        /// Gets the class name of the IOS.
        /// </summary>
        /// <value>The IOS mediation extra class name iOS.</value>
        public abstract string IOSMediationExtraBuilderClassName { get; }

        /// <summary>
        /// Gets or sets the extras.
        /// </summary>
        /// <value>The extras.</value>
        public System.Collections.Generic.Dictionary<string, string> Extras { get; protected set; }
    }
}
