/*
 * Interleaves per-channel sequences into one pooled array, so that sample i of channel c sits at
 * index i * channelCount + c. Callers store each channel first. They then read the interleaved
 * whole through the span methods, or read one channel back out. ReduceLength shrinks the visible
 * length without touching the array. The array is rented from the shared ArrayPool and goes back
 * on Dispose, so the instance must not be used after that.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Linq;

namespace Zensatro.Shared.BelmeRel
{
    public class TransposeBuffer<T> : IDisposable
    {
        private readonly int _channelCount;
        private int _dataLength;
        private T[] _transposedBuffer;

        public TransposeBuffer(int channelCount,int dataLength)
        {
            _channelCount = channelCount;
            _dataLength = dataLength;

            AllocateBuffer();
        }
        
        private void AllocateBuffer()
        {
            var bufferSize = _channelCount * _dataLength;
            // Rent may return a larger array than requested, so every view below is limited to
            // channelCount * dataLength.
            _transposedBuffer = ArrayPool<T>.Shared.Rent(bufferSize);
        }

        public void Dispose()
        {
            if(_transposedBuffer != null)
            {
                ArrayPool<T>.Shared.Return(_transposedBuffer);
                _transposedBuffer = null;
            }
        }

        public void StoreData(int channel, ReadOnlySpan<T> data)
        {
            // Example: with 3 channels, channel 1's values go to indices 1, 4, 7 and so on.
            int bufferIndex = channel;
            foreach (var d in data)
            {
                _transposedBuffer[bufferIndex] = d;
                bufferIndex += _channelCount;
            }
        }

        public void StoreData(int channel, IEnumerable<T> data, int dataLength)
        {
            int bufferIndex = channel;
            foreach (var d in data)
            {
                _transposedBuffer[bufferIndex] = d;
                bufferIndex += _channelCount;
            }
        }

        public ReadOnlySpan<T> GetAllTransposedData()
        {
            var bufferSize = _channelCount * _dataLength;
            return new ReadOnlySpan<T>(_transposedBuffer, 0, bufferSize);
        }

        public Span<T> TransposedDataBuffer()
        {
            var bufferSize = _channelCount * _dataLength;
            return new Span<T>(_transposedBuffer, 0, bufferSize);
        }

        public bool ReduceLength(int dataLength)
        {
            // Only shrinking or keeping the length is accepted, because the array was rented for
            // the constructor's length; a larger value leaves the length unchanged and returns
            // false.
            if(dataLength <= _dataLength)
            {
                _dataLength = dataLength;
                return true;
            }

            return false;
        }

        public IEnumerable<T> EnumerateData(int channel, int sourceOffset)
        {
            var bufferSize = _channelCount * _dataLength;
            // Example: with a length of 4 and an offset of 1, samples 1 to 3 of the channel are
            // yielded; the where clause keeps indices inside the current view.
            var length = _dataLength - sourceOffset;
            return (from i in Enumerable.Range(sourceOffset, length)
                let bufferIndex = i* _channelCount + channel
                where bufferIndex < bufferSize
                select _transposedBuffer[bufferIndex]);
        }

        public int GetData(int channel, int sourceOffset, Span<T> data)
        {
            // Copies at most data.Length values and returns how many were written.
            return EnumerateData(channel, sourceOffset).CopyToSpan(data);
        }
    }
}
