/*
 * Wraps a Queue<T> so several threads can share it. Every member, reads included, takes the
 * ReaderWriterLockSlim's write lock, so all operations run one at a time. Bulk operations hold the
 * lock for their whole loop, so no other call can interleave with them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading;

public class ThreadSafeQueue<T>
{
    //---------------------------------------------------------------------
	// Constructors
	//---------------------------------------------------------------------

    public ThreadSafeQueue()
    {
        _queue = new Queue<T>();
    }

    public ThreadSafeQueue(int capacity)
    {
        _queue = new Queue<T>(capacity);
    }

    public ThreadSafeQueue(IEnumerable<T> collection)
    {
        _queue = new Queue<T>(collection);
    }

    //---------------------------------------------------------------------
	// Public API methods
	//---------------------------------------------------------------------

    public IEnumerator<T> GetEnumerator()
    {
        // The queue is copied under the lock and items are yielded from the copy outside it, so
        // enumeration sees the contents as they were when it started and does not block other
        // threads while it runs. Because this is an iterator, the copy is taken on the first
        // MoveNext rather than at the call.
        Queue<T> snapshot;
        _rwLock.EnterWriteLock(); 
        try
        {
            snapshot = new Queue<T>(_queue);
        }
        finally
        {
            _rwLock.ExitWriteLock();
        }
        foreach (T item in snapshot)
        {
            yield return item;
        }
    }

    public void Enqueue(T item)
    {
        _rwLock.EnterWriteLock();  
        try
        {
            _queue.Enqueue(item);
        }
        finally
        {
            _rwLock.ExitWriteLock();
        }
    }

    /// <summary>
    /// On an empty queue, Queue&lt;T&gt;.Dequeue throws InvalidOperationException, and the finally
    /// block still releases the lock; TryDequeue is the non-throwing form.
    /// </summary>
    public T Dequeue()
    {
        _rwLock.EnterWriteLock();
        try
        {
            return _queue.Dequeue();
        }
        finally
        {
            _rwLock.ExitWriteLock();
        }
    }

    public void EnqueueAll(IEnumerable<T> ItemsToQueue)
    {
        _rwLock.EnterWriteLock();
        try
        {
            foreach (T a in ItemsToQueue)
            {
                _queue.Enqueue(a);
            }
        }
        finally
        {
            _rwLock.ExitWriteLock();
        }
    }

    /// <summary>
    /// Drains the queue in order into a new list; an empty queue gives an empty list.
    /// </summary>
    public List<T> DequeueAll()
    {
        _rwLock.EnterWriteLock();
        try
        {
            List<T> toReturn = new List<T>();
            while (_queue.Count > 0)
            {
                toReturn.Add(_queue.Dequeue());
            }
            return toReturn;
        }
        finally
        {
            _rwLock.ExitWriteLock();
        }
    }

    /// <summary>
    /// Returns default(T) when the queue is empty, which cannot be told apart from a stored default
    /// value.
    /// </summary>
    public T Peek()
    {
        _rwLock.EnterWriteLock();
        try
        {
            if (_queue.Count > 0)
            {
                return _queue.Peek();
            }
            return default(T);
        }
        finally
        {
            _rwLock.ExitWriteLock();
        }
    }

    public bool TryDequeue(out T item)
    {
        _rwLock.EnterWriteLock();
        
        try
        {
            if (_queue.Count > 0)
            {
                item = _queue.Dequeue();
                return true;
            }
            item = default(T);
            return false;
        }
        finally
        {
            _rwLock.ExitWriteLock();
        }
    }

    //---------------------------------------------------------------------
	// Public API Properties
	//---------------------------------------------------------------------

    public int Count
    {
        // The count can change as soon as the lock is released.
        get
        {
            _rwLock.EnterWriteLock();
            try
            {
                return _queue.Count;
            }
            finally
            {
                _rwLock.ExitWriteLock();
            }
        }
    }

    //---------------------------------------------------------------------
	// Private fields
	//---------------------------------------------------------------------

    readonly Queue<T> _queue;
    readonly ReaderWriterLockSlim _rwLock = new ReaderWriterLockSlim();
}
