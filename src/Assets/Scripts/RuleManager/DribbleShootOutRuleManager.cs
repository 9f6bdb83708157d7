using UnityEngine;

/*
 The rule manager slot ChallengeManager keeps for the dribble shoot-out mode; no Challenge
 selects it, so it adds nothing to BRuleManager.
 */
public class DribbleShootOutRuleManager : BRuleManager
{
}
