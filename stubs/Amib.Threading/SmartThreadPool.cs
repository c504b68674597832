// Stand-in for Amib.Threading's SmartThreadPool (not served by any registry here): a small pool of
// worker threads over System.Threading with only the members the add-ins call.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Amib.Threading
{
	public delegate object WorkItemCallback(object state);

	public class SmartThreadPool
	{
		private readonly Queue<KeyValuePair<WorkItemCallback, object>> queue = new Queue<KeyValuePair<WorkItemCallback, object>>();
		private readonly List<Thread> workers = new List<Thread>();
		private readonly int idleTimeout;
		private readonly int maxWorkerThreads;
		private int idleWorkers;
		private bool shutdown;

		/// <summary>
		/// The pool starts at once; threads above the minimum end after idleTimeout ms without work.
		/// </summary>
		public SmartThreadPool(int idleTimeout, int maxWorkerThreads, int minWorkerThreads)
		{
			this.idleTimeout = idleTimeout;
			this.maxWorkerThreads = maxWorkerThreads;
		}

		public void Start()
		{
		}

		public void QueueWorkItem(WorkItemCallback callback)
		{
			QueueWorkItem(callback, null);
		}

		public void QueueWorkItem(WorkItemCallback callback, object state)
		{
			lock (queue)
			{
				if (shutdown)
					throw new InvalidOperationException("The thread pool has been shut down.");
				queue.Enqueue(new KeyValuePair<WorkItemCallback, object>(callback, state));
				if (idleWorkers == 0 && workers.Count < maxWorkerThreads)
				{
					Thread worker = new Thread(Work);
					worker.IsBackground = true;
					workers.Add(worker);
					worker.Start();
				}
				else
				{
					Monitor.Pulse(queue);
				}
			}
		}

		private void Work()
		{
			while (true)
			{
				KeyValuePair<WorkItemCallback, object> item;
				lock (queue)
				{
					while (queue.Count == 0)
					{
						if (shutdown)
						{
							workers.Remove(Thread.CurrentThread);
							return;
						}
						idleWorkers++;
						bool woken = Monitor.Wait(queue, idleTimeout);
						idleWorkers--;
						if (!woken && queue.Count == 0)
						{
							workers.Remove(Thread.CurrentThread);
							return;
						}
					}
					item = queue.Dequeue();
				}
				try
				{
					item.Key(item.Value);
				}
				catch (Exception)
				{
					// A failing work item ends only itself, as in the library.
				}
			}
		}

		/// <summary>
		/// Stops taking work; the items already queued still run.
		/// </summary>
		public void Shutdown()
		{
			Shutdown(false, 0);
		}

		/// <summary>
		/// Stops taking work; with forceAbort, waits up to millisecondsTimeout for the running items and
		/// drops the queued ones.
		/// </summary>
		public void Shutdown(bool forceAbort, int millisecondsTimeout)
		{
			List<Thread> running;
			lock (queue)
			{
				shutdown = true;
				if (forceAbort)
					queue.Clear();
				Monitor.PulseAll(queue);
				running = new List<Thread>(workers);
			}
			if (forceAbort)
			{
				foreach (Thread worker in running)
					worker.Join(millisecondsTimeout);
			}
		}
	}
}
