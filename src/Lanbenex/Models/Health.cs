/*
 * Health settings for a character: maximum health, 100 by default, and death and damage sound
 * names. Each sound list is supplied as one semicolon-separated string and read back as an array.
 */
using UnityEngine;
using System;

namespace Lanbenex.Models
{
	public class Health
	{
		[SerializeField]
		string[] deathSound;
		
		[SerializeField]
		string[] damageSound;
		
		[SerializeField]
		float maxHealth = 100f;
	
		public float MaxHealth
		{
			get { return  maxHealth; }
			set { maxHealth = value; }
		}

		public string[] DeathSoundArray
		{
			get { return deathSound;}
		}

		public string DeathSound
		{
			set {
				// Null or empty input keeps the previous array; "a;b" gives ["a","b"], and "a;;b"
				// keeps an empty middle entry.
				if (!String.IsNullOrEmpty (value)) {
					string[] list = value.Split(new char[]{';'});
					deathSound = list;
				}
			}
		}
		
		public string[] DamageSoundArray
		{
			get { return damageSound;}
		}
		
		public string DamageSound
		{
			set {
				if (!String.IsNullOrEmpty (value)) {
					string[] list = value.Split(new char[]{';'});
					damageSound = list;
				}
			}
		}
	}
}
