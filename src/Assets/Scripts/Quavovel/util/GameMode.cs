namespace com.quavovel.bball.util
{
	public enum GameMode
	{
		BUCKET_CHLNG, HEAD_TO_HEAD, PRACTICE,TUTORIAL,NONE   
	}
}
