/*
 * Empties the wrapped list on Dispose, so a using block clears it at exit.
 */
using System.Collections.Generic;
using System;

namespace SoftMasking
{
    internal struct ClearListAtExit<T> : IDisposable
    {
        private List<T> _list;

        public ClearListAtExit(List<T> list)
        {
            _list = list;
        }

        public void Dispose()
        {
            _list.Clear();
        }
    }
}
