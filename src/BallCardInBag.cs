/*
 * Pairs a card type with an integer count, for ball cards in a bag.
 */
using com.quavovel.bball.util;

public class BallCardInBag
{
    public CardType cardType;
    public int count;
}
