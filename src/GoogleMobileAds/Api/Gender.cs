using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Describes the gender of the user.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, so a default Gender value means Unknown.
        /// </summary>
        Unknown = 0,
        Male = 1,
        Female = 2
    }
} // Namespace: GoogleMobileAds.Api
