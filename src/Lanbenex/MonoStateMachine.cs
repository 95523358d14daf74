using System;
using System.Collections.Generic;

namespace Lanbenex
{
	/// <summary>
	/// Keeps one state instance per concrete type and looks states up by type. Registering a second
	/// state of the same class replaces the first.
	/// </summary>
	public sealed class MonoStateMachine<T> 
	{
		public event Action onStateChanged;

		public MonoState<T> currentState
		{
			get
			{
				return _currentState;
			}
		}

		protected T _context;

		MonoState<T> _currentState;

		List<object> _activedState = new List<object>();
		public List<object> activedState
		{
			get
			{
				return _activedState;
			}
		}

		Dictionary<Type, MonoState<T>> _states = new Dictionary<Type, MonoState<T>>();


		/// <summary>
		/// Initializes a new instance of the <see cref="Lanbenex.MonoStateMachine`1"/> class. The context
		/// is used to pass in a usable reference like a Character instance or your Entity (whatever is using this
		/// MonoStateMachine). The state that is passed in is the initial State for the machine.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="initialState">The initial state.</param>
		public MonoStateMachine(T context, MonoState<T> initialState)
		{
			_context = context;

			// The initial state is wired and begun at construction, so currentState is never null
			// afterwards.
			initialState.setMachineAndContext( this, context );
			_states[initialState.GetType()] = initialState;

			_currentState = initialState;
			_currentState.begin();
		}

		public void addState(MonoState<T> state)
		{
			_states[state.GetType()] = state;
			state.setMachineAndContext( this, _context );
		}

		public void update(float deltaTime)
		{
			// reason runs first. If it changes state, update in the same tick already runs on the
			// new state.
			_currentState.reason();
			_currentState.update(deltaTime);
		}

		public R changeState<R>(bool endPrevious=true) where R : MonoState<T>
		{
			var type = typeof(R);

			// avoid changing to the same state
			if( _currentState.GetType() == type )
			{
				return _currentState as R;
			}

			// should we call end on the current state?
			if( endPrevious && _currentState != null )
			{
				_currentState.end(); 

				// A previous state left active by endPrevious=false is ended as well, so at most
				// two states stay active.
				if( _currentState.previousState != null && _currentState.previousState.isActived )
				{
					_currentState.previousState.end();
				}
			}

			// swap states and call begin
			_states[type].previousState = _currentState;
			// Throws KeyNotFoundException if R was never added with addState.
			_currentState = _states[type];
			_currentState.begin();

			if( onStateChanged != null )
			{
				onStateChanged();
			}

			return _currentState as R;
		}


		public MonoState<T> changeToPreviousState()
		{
			// swap states and call begin/end
			if( _currentState != null && _currentState.previousState != null )
			{
				_currentState.end();
				_currentState = _currentState.previousState;
				// A previous state that was never ended is not begun a second time.
				if( !_currentState.isActived )
				{
					_currentState.begin();
				}

				if( onStateChanged != null )
				{
					onStateChanged();
				}
			}

			return _currentState;
		}
		
	}
}
