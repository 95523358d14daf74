/*
 * Base component for states driven by a MonoStateMachine of the same context type. The machine
 * hands each state itself and the shared context, then calls reason and update every tick on the
 * current state only. begin and end keep the machine's shared activedState list and the isActived
 * flag in step.
 */
using System;
using System.Collections.Generic;
using UnityEngine; 

namespace Lanbenex
{
	public abstract class MonoState<T> : MonoBehaviour 
	{
		protected int _mecanimStateHash;

		public bool isActived
		{
			get;
			protected set;
		}

		protected MonoStateMachine<T> _machine;
		protected T _context;


		[HideInInspector]
		public MonoState<T> previousState;

		public abstract void update(float deltaTime);

		protected MonoState() {}

		/// <summary>
		/// The name is hashed with Animator.StringToHash and stored through the int constructor.
		/// </summary>
		protected MonoState(string mecanimStateName) : this( Animator.StringToHash( mecanimStateName ) ) {}

		protected MonoState(int mecanimStateHash) 
		{
			_mecanimStateHash = mecanimStateHash;
		}

		/// <summary>
		/// Called by the machine's constructor and addState; onInitialized runs only after both
		/// fields are set.
		/// </summary>
		internal void setMachineAndContext(MonoStateMachine<T> machine, T context)
		{
			_machine = machine;
			_context = context;
			onInitialized();
		}


		#region API

		/// <summary>
		/// onInitialized is called after the context and machine have been set. This is the ideal place
		/// for state setup instead of the constructor.
		/// </summary>
		public virtual void onInitialized()
		{}
			
		public virtual void begin()
		{
			if( _machine != null )
			{
				// A state without a machine only sets the flag.
				_machine.activedState.Add ( this );
			}
			isActived = true;
		}

		public virtual void reason () {}

		public virtual void end()
		{
			// The Contains check lets end be called twice without effect.
			if( _machine != null && _machine.activedState.Contains( this ) )
			{
				_machine.activedState.Remove( this );
			}
			isActived = false;
		}

		#endregion
	}
}
