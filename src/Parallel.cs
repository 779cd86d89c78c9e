/*
 * Runs an action over a sequence on several asynchronous delegate calls and blocks until all of
 * them finish. Each worker, up to the given number, starts with one item and then pulls further
 * items from one shared enumerator under a lock until it runs out, so faster workers take more
 * items. The caller waits on every worker and then rethrows the first failure found.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace OnlineInstaller
{
    public class Parallel
    {
        /// <summary>
        /// Shared by all callers; each ForEach call overwrites it with its own limit.
        /// </summary>
        public static int NumberOfParallelTasks;
        static Parallel()
        {
            NumberOfParallelTasks = Environment.ProcessorCount;
        }

        public static void ForEach<T>(IEnumerable<T> enumerable, Action<T> action)
        {
            ForEach(enumerable, Environment.ProcessorCount, action);
        }
        /// <summary>
        /// With a limit of 0 no worker starts and action never runs. Example: 10 items with 4
        /// workers seed items 0 to 3, and the remaining 6 go to whichever worker finishes first.
        /// </summary>
        public static void ForEach<T>(IEnumerable<T> enumerable, int maxParallelismLevel, Action<T> action)
        {
            NumberOfParallelTasks = maxParallelismLevel;
            
            object syncRoot = new object();
            if (enumerable == null)
                return;

            IEnumerator<T> enumerator = enumerable.GetEnumerator();
            InvokeAsync<T> del = new InvokeAsync<T>(InvokeAction);
            T[] items = new T[NumberOfParallelTasks];
            List<IAsyncResult> asyncResults = new List<IAsyncResult>(NumberOfParallelTasks);
            for (int i = 0; i < NumberOfParallelTasks; i++)
            {
                bool moveRes;
                lock (syncRoot)
                {
                    moveRes = enumerator.MoveNext();

                    if (moveRes)
                        items[i] = enumerator.Current;
                }
                // With fewer items than workers, the spare slots start nothing.
                if (moveRes)
                {
                    IAsyncResult res = del.BeginInvoke(enumerator, action, items[i], syncRoot, i, null, null);
                    asyncResults.Add(res);
                }
            }
            // Every worker is awaited before the first failure is rethrown.
            Exception error = null;
            foreach (IAsyncResult res in asyncResults)
            {
                try
                {
                    del.EndInvoke(res);
                }
                catch (Exception ex)
                {
                    error = error ?? ex;
                }
                // Closing the wait handle after EndInvoke releases it right away.
                res.AsyncWaitHandle.Close();
            }
            // Disposed only after every worker has ended, since workers read it until then.
            enumerator.Dispose();
            if (error != null)
                throw error;
        }

        private delegate void InvokeAsync<T>(IEnumerator<T> enumerator, Action<T> action, T item, object syncRoot, int i);

        private static void InvokeAction<T>(IEnumerator<T> enumerator, Action<T> action, T item, object syncRoot, int i)
        {
            // A pooled thread may still carry a name from an earlier call, and a thread's name can
            // be set only once.
            if (string.IsNullOrEmpty(Thread.CurrentThread.Name))
                Thread.CurrentThread.Name = string.Format("Parallel.ForEach Worker Thread No:{0}", i);

            bool moveRes = true;
            while (moveRes)
            {
                // If action throws, this worker stops pulling items while the others go on;
                // EndInvoke then rethrows the exception to the caller.
                action(item);

                lock (syncRoot)
                {
                    moveRes = enumerator.MoveNext();
                    if (moveRes)
                        item = enumerator.Current;
                }
            }
        }
    }
}
