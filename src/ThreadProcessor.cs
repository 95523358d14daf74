/*
 * Runs an action over a list in parallel by cutting it into contiguous slices, one thread each.
 * The thread count is the processor count, capped at the item count, and the last slice takes the
 * remainder. For example, 10 items on 4 threads start at 0, 2, 4 and 6 with 2, 2, 2 and 4 items.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public class ThreadProcessor<T> : IThreadProcessor<T> where T : class
{
	/// <summary>
	/// Use multi-thread to process list of items.
	/// </summary>
	/// <param name="items">Items.</param>
	/// <param name="action">Action.</param>
	public void Process (List<T> items, System.Action<T> action, bool wait)
	{
		// An empty list returns here, before the division by threadsCount.
		if (items.Count == 0)
		{
			return;
		}
		
		List<Thread> threads = new List<Thread>();
		int threadsCount = System.Environment.ProcessorCount;
		if (threadsCount < 1)
		{
			threadsCount = 1;
		}
		
		if (threadsCount > items.Count)
		{
			threadsCount = items.Count;
		}
		
		int itemsPerThread = items.Count / threadsCount;
		int toProcess = itemsPerThread;

		for (int t = 0; t < threadsCount; t++)
		{
			if (t == threadsCount - 1)
			{
				toProcess = items.Count - t * itemsPerThread;
			}

			// The lambda needs its own copies because t and toProcess change on later passes of
			// the loop.
			int slice = t;
			int limit = toProcess;
			Thread thread = new Thread( new ThreadStart(() => ThreadProcessor<T>.ProcessSlice(items, slice * itemsPerThread, limit, action)));
			
			threads.Add(thread);
			thread.Start();
		}
		
		// With wait false, the method returns while the threads are still running.
		if ( wait )
		{
			foreach (Thread thread in threads)
			{
				thread.Join();
			}
		}
	}
	
	static void ProcessSlice (List<T> items, int start, int limit, System.Action<T> action)
	{
		for( int i = start; i < start + limit; ++i)
		{
			T item = items[i];
			// Null items are skipped, and an exception is logged so the rest of the slice still
			// runs.
			try
			{
				if (item != null)
					action(item);
			}
			catch( Exception ex )
			{
				Debug.Log( ex );
			}

			Thread.Sleep( 1 ); // wait one millesecond ?
		}
	}
}
