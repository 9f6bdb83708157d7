namespace com.quavovel.util
{
	// Analytics event categories.
	public enum TrackingCategory
	{
		Home,
		SelectAvatarFace,
		ShootOut
	}
}
