/*
 * Zombie behaviour and reward settings: a detection radius of 10 and a view angle of 150 by
 * default, attack damage and rate, and experience, score and coin rewards on death. Attacking
 * sound names are supplied as one semicolon-separated string and exposed as an array.
 */
using UnityEngine;
using System;

namespace Lanbenex.Models
{
	[Serializable]
	public class Zombie
	{
		string[] attackingSounds;

		float detectRadius = 10f;
		
		float fieldOfViewAngle = 150f;
		
		// Damage for player per sec.
		float attackDamage = 1f;
		
		// Attack times per sec.
		float attackFrequency = 2f;

		/// <summary>
		/// Each death reward is 1 until it is set from data.
		/// </summary>
		int deathRewardExp = 1;
		int deathRewardScore = 1;
		int deathRewardCoins = 1;

		public float DetectRadius
		{
			get { return  detectRadius; }
			set { detectRadius = value; }
		}
		
		public float FieldOfViewAngle
		{
			get { return fieldOfViewAngle; }
			set { fieldOfViewAngle = value; }
		}
		
		public float AttackDamage
		{
			get { return attackDamage; }
			set { attackDamage = value; }
		}
		
		public float AttackFrequency
		{
			get { return attackFrequency; }
			set { attackFrequency = value; }
		}
		
		public int DeathRewardExp
		{
			get { return deathRewardExp; }
			set { deathRewardExp = value; }
		}
		
		public int DeathRewardScore
		{
			get { return deathRewardScore; }
			set { deathRewardScore = value; }
		}
		
		public int DeathRewardCoins
		{
			get { return deathRewardCoins; }
			set { deathRewardCoins = value; }
		}

		public string[] AttackingSoundsArray
		{
			get { return attackingSounds; }
		}

		public string AttackingSounds
		{
			set{
				// Example: "a;b" gives ["a","b"]; null or empty keeps the previous array, which
				// starts as null.
				if (!String.IsNullOrEmpty (value)) {
					string[] list = value.Split(new char[]{';'});
					attackingSounds = list;
				}
			}
		}
	
	}
}
