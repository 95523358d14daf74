/*
 * Applies an action to every item in a list, with a wait flag.
 */
using System.Collections.Generic;

public interface IThreadProcessor<T>
{
	void Process(List<T> items, System.Action<T> action, bool wait);
}
