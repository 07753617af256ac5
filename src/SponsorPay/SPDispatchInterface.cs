namespace SponsorPay
{
	/// <summary>
	/// Network or radio access technology of the user's device.
	/// </summary>
	public enum SPUserConnection
	{
		/// <summary>
		/// Only two connection kinds are defined. Any other kind, including none, has no member.
		/// </summary>
		wifi,       // WiFi connection
		three_g,    // UMTS or other 3G technology
	}

	/// <summary>
	/// Gender of the user.
	/// </summary>
	public enum SPUserGender
	{
		/// <summary>
		/// The zero value, and so the default, is male, not other.
		/// </summary>
		male,     // Male
		female,   // Female
		other     // Other or unknown
	}

	/// <summary>
	/// Marital status of the user.
	/// </summary>
	public enum SPUserMaritalStatus
	{
		/// <summary>
		/// The default value is single.
		/// </summary>
		single,         // Not married
		relationship,   // In a relationship
		married,        // Married
		divorced,       // Divorced
		engaged         // Engaged
	}

	/// <summary>
	/// Ethnicity of the user.
	/// </summary>
	public enum SPUserEthnicity
	{
		/// <summary>
		/// other is the last entry, so the default value is asian rather than unknown.
		/// </summary>
		asian,            // Asian
		black,            // Black african
		hispanic,         // Hispanic
		indian,           // Indian
		middle_eastern,   // Middle Eastern
		native_american,  // Native American
		pacific_islander, // Pacific islander
		white,            // White Caucasian
		other             // Other or unknown
	}

	/// <summary>
	/// Highest educational level achieved by the user.
	/// </summary>
	public enum SPUserEducation
	{
		/// <summary>
		/// other is 0 and therefore the default. The remaining levels are in ascending order.
		/// </summary>
		other,         // Other or unknown
		none,          // Low education levels
		high_school,   // Pupil in a High School
		in_college,    // Pupil in a College
		some_college,  // Pupil having some college experience
		associates,    // Associate's degree
		bachelors,     // Bachelor's degree
		masters,       // Master's degree
		doctorate      // Doctoral degree
	}

	/// <summary>
	/// Sexual orientation of the user.
	/// </summary>
	public enum SPUserSexualOrientation
	{
		/// <summary>
		/// unknown is last, so the default value is straight.
		/// </summary>
		straight,   // Straight
		bisexual,   // Bisexual
		gay,        // Gay
		unknown,    // Other or unknown
	}
}
