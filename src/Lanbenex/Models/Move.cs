/*
 * Movement settings with defaults of speed 2, rotation speed 150 and damage stun 2. Moving sound
 * names are supplied as one semicolon-separated string and exposed as an array.
 */
using UnityEngine;
using System;

namespace Lanbenex.Models
{
	public class Move
	{
		string[] movingSound;
		
		[SerializeField]
		float moveSpeed = 2f;
		
		[SerializeField]
		float rotationSpeed = 150;
		
		[SerializeField]
		float damageStunDuration = 2f;

		public Move()
		{
		}

		public float MoveSpeed
		{
			get { return  moveSpeed; }
			set { moveSpeed = value; }
		}

		public float RotationSpeed
		{
			get { return  rotationSpeed; }
			set { rotationSpeed = value; }
		}

		public string[] MovingSoundArray
		{
			get { return movingSound; }
		}

		public string MovingSound
		{
			set{
				// Null or empty input leaves the array unchanged, so it stays null until a
				// non-empty list is set.
				if (!String.IsNullOrEmpty (value)) {
					string[] list = value.Split(new char[]{';'});
					movingSound = list;
				}
			}
		}
		
		public float DamageStunDuration
		{
			get { return damageStunDuration; }
			set { damageStunDuration = value; }
		}
	
		public override string ToString ()
		{
			return string.Format ("[Move: moveSpeed={0}, rotationSpeed={1}, damageStunDuration={2}, movingSound={3}]", moveSpeed, rotationSpeed, damageStunDuration, movingSound);
		}
	}
}
