// Stand-in for Prime31's StateKit: SKStateMachine<T> keeps one state per type, begins the initial
// state, and on changeState ends the current state, begins the new one and fires onStateChanged.
using System;
using System.Collections.Generic;

namespace Prime31.StateKit
{
	public abstract class SKState<T>
	{
		protected SKStateMachine<T> _machine;
		protected T _context;

		internal void setMachineAndContext(SKStateMachine<T> machine, T context)
		{
			_machine = machine;
			_context = context;
			onInitialized();
		}

		public virtual void onInitialized() { }
		public virtual void begin() { }
		public virtual void reason() { }
		public abstract void update(float deltaTime);
		public virtual void end() { }
	}

	public sealed class SKStateMachine<T>
	{
		public event Action onStateChanged;

		T _context;
		SKState<T> _currentState;
		Dictionary<Type, SKState<T>> _states = new Dictionary<Type, SKState<T>>();

		public SKState<T> currentState { get { return _currentState; } }
		public SKState<T> previousState { get; private set; }

		public SKStateMachine(T context, SKState<T> initialState)
		{
			_context = context;
			addState(initialState);
			_currentState = initialState;
			_currentState.begin();
		}

		public void addState(SKState<T> state)
		{
			_states[state.GetType()] = state;
			state.setMachineAndContext(this, _context);
		}

		/// <summary>
		/// No count of the time spent in the current state is kept here, unlike StateKit's machine,
		/// which adds deltaTime to its elapsedTimeInState.
		/// </summary>
		public void update(float deltaTime)
		{
			_currentState.reason();
			_currentState.update(deltaTime);
		}

		public R changeState<R>() where R : SKState<T>
		{
			if (_currentState.GetType() == typeof(R))
				return _currentState as R;

			_currentState.end();
			previousState = _currentState;
			_currentState = _states[typeof(R)];
			_currentState.begin();

			if (onStateChanged != null)
				onStateChanged();

			return _currentState as R;
		}
	}
}
