/*
 * Carries boss text and sound, plus an optional expression and its duration, to handlers named
 * _MakeBossTalk. Fields that are not set keep their defaults: bossID -1, hasExpression false,
 * expressionDur -1.
 */
using UnityEngine;

public class MessageMakeBossTalk : Message
{
	public int bossID = -1;
	public bool hasExpression = false;
	public float expressionDur = -1;
	
	public MessageMakeBossTalk(BossText iBossText, BossSound iBossSound, BossExpression iBossExpression, float iExpressionDur)
	{
		bossText = iBossText;
		bossSound = iBossSound;
		hasExpression = true;
		bossExpression = iBossExpression;
		expressionDur = iExpressionDur;
		
		register("MSG_ATTACK_BOSS");
	}
	
	public MessageMakeBossTalk(BossText iBossText, BossSound iBossSound, BossExpression iBossExpression)
	{
		bossText = iBossText;
		bossSound = iBossSound;
		hasExpression = true;
		bossExpression = iBossExpression;
		
		// Only a silent line gets a duration, GHConst.BUBBLE_FADE_TIME; when there is a sound,
		// expressionDur stays -1.
		if (iBossSound.Equals(BossSound.None))
		{
			expressionDur = GHConst.BUBBLE_FADE_TIME;
		}
		
		register("MSG_ATTACK_BOSS");
	}
	
	
	public MessageMakeBossTalk(BossText iBossText, BossSound iBossSound)
	{
		bossText = iBossText;
		bossSound = iBossSound;
		register("MSG_ATTACK_BOSS");
	}
	
	public BossText bossText { get; private set; }
	public BossSound bossSound { get; private set; }
	public BossExpression bossExpression { get; private set; }
}
