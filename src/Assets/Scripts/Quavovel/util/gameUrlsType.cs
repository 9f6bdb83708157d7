/*
 * URL keys: terms, privacy, support and contact mail, more games, and three rate-us entries.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
	public enum gameUrlsType
	{
        termsAndConditions,
        privacyPolicy,
        supportMail,
        contactMail,
        moreGames,
        rateUsCaptivate,
        rateUsCollegeUS,
        rateUsCollegeBb
    }
}
