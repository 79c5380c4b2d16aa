/*
 * Keeps reusable objects so that the game makes no garbage while it runs. New hands out an object,
 * reusing one dropped earlier or making one past the starting capacity, and runs Initialize on it.
 * The objects below ValidCount are those handed out; a caller may mark one invalid, or call New,
 * in the middle of a pass, so passes skip invalid ones. CleanUp drops the invalid ones, running
 * Deinitialize, and keeps the rest in their order, which is the draw order.
 */
using System;
using System.Collections.Generic;

namespace FTD.Utility
{
    public sealed class Pool<T> where T : new()
    {
        readonly List<T> _items;
        readonly Func<T, bool> _isValid;
        int _validCount;

        public Action<T> Initialize;
        public Action<T> Deinitialize;

        public Pool(int capacity, Func<T, bool> isValid)
        {
            _items = new List<T>(capacity);
            for (int i = 0; i < capacity; i++)
                _items.Add(new T());
            _isValid = isValid;
        }

        public int ValidCount
        {
            get { return _validCount; }
        }

        public T this[int index]
        {
            get { return _items[index]; }
        }

        public T New()
        {
            if (_validCount == _items.Count)
                _items.Add(new T());
            T item = _items[_validCount++];
            if (Initialize != null)
                Initialize(item);
            return item;
        }

        /// <summary>
        /// Moves the invalid objects behind the valid ones, which keep their order.
        /// </summary>
        public void CleanUp()
        {
            int kept = 0;
            for (int i = 0; i < _validCount; i++)
            {
                T item = _items[i];
                if (_isValid(item))
                {
                    _items[i] = _items[kept];
                    _items[kept++] = item;
                }
                else if (Deinitialize != null)
                {
                    Deinitialize(item);
                }
            }
            _validCount = kept;
        }

        public void RemoveAll()
        {
            for (int i = 0; i < _validCount; i++)
            {
                if (Deinitialize != null)
                    Deinitialize(_items[i]);
            }
            _validCount = 0;
        }
    }
}
