/*
 * Promotion tags: none, most popular or best value; NONE is default.
 */
namespace com.quavovel.bball.util
{
	public enum PromotionTagType
	{
		NONE, MOST_POPULAR, BEST_VALUE
	}
}
