/*
 * Releases the native handle at most once: the first call closes a nonzero handle through
 * DS5000AccessApi.Close and marks the object disposed.
 */
using System;

namespace DS5000Main
{
    /// <summary>
    /// DS5000AccessAccessorクラス (破棄)
    /// </summary>
    public partial class DS5000AccessAccessor
    {
        /// <summary>
        /// dispose: ネイティブハンドルを閉じる
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (_handle != IntPtr.Zero)
                {
                    DS5000AccessApi.Close(_handle);
                    // Zeroing the handle stops it from being closed twice.
                    _handle = IntPtr.Zero;
                }

                _disposedValue = true;
            }
        }
    }
}
