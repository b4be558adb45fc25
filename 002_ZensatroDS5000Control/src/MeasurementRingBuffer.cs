/*
 * A ring buffer of integer samples for each enabled input channel, with parallel revolution,
 * trigger, option, over and sigout streams that share the same positions. Write copies a block in
 * at EndPosition, wrapping to index 0 at the physical end. It then advances the addresses and
 * drops the oldest samples once the buffer is full. Read copies a run by absolute address into
 * caller arrays, one block per channel, and flags an overrun when that address has already been
 * dropped. Both lock the instance, so positions and contents change together for a reader on
 * another thread.
 */
using System;
using System.Collections;

namespace Zensatro.DS5000Control
{

    internal class MeasurementRingBuffer : RingBufferBase
    {
        /// <summary>
        /// These counts read through to the InputCondition that CreateBuffer stored.
        /// </summary>
        public int InputChannelCount
        {
            get => this.InputCondition.ChannelCount;
        }
public BitArray ChannelEnabled
{
    get => this.InputCondition.ChannelEnabled;
}
public int RevolutionChannelCount
{
    get => this.InputCondition.RevChannelCount;
}
public int TriggerChannelCount
{
    get => this.InputCondition.TrigDataCount;
}
public int OptDataCount
{
    get => this.InputCondition.OptDataCount;
}
public int OverDataCount
{
    get => this.InputCondition.OverDataCount;
}
public int SigoutDataCount
{
    get => this.InputCondition.SigoutDataCount;
}
public MeasurementRingBuffer(InputCondition inputCondition, uint ringBufferSize) :
 base(ringBufferSize)
{
    // The base constructor has already cleared the counters and set a default condition. This call
    // replaces that condition with inputCondition, allocates int storage for each enabled channel,
    // and allocates each side stream whose count is nonzero.
    CreateBuffer(inputCondition, InputChannelBufferKind.IntReal);
}

public int Read(ref int[] datBuf, ref float[] revBuf, ref int[] trigBuf, ref float[] optBuf,
ref ulong[] overBuf, ref uint[] sigoutBuf, ulong address, int length, ref bool isOverrun)
{
    int count = 0;
    lock(this)
    {
        // An address below StartAddress wraps in ulong and becomes negative after the int cast
        // when the gap fits in an int, and this is reported as an overrun. isOverrun is only ever
        // set to true, so the caller must reset it.
        int offset = (int) (address - this.StartAddress);
        if (offset < 0)
        {
            isOverrun = true;
        }
        else
        {
            // An address at or past the end of the stored data returns 0 and leaves the arrays
            // untouched.
            if (offset < this.DataSize)
            {
                int readableLength = (int) ((ulong) this.DataSize - (ulong) offset);
                // The request is clamped to what is stored from offset onward: DataSize 300,
                // offset 250 and length 100 give 50.
                count = Math.Min(length, readableLength);
                if (count > 0)
                {
                    uint readPosition = 0;
                    int linearReadCount = 0;
                    int fromStartReadCount = 0;
                    if (datBuf != null)
                    {
                        for (int ch = 0, count2 = 0; ch < this.InputCondition.ChannelCount; ch++)
                        {
                            if (this.InputCondition.ChannelEnabled[ch])
                            {
                                // Example: RingBufferSize 1000, StartPosition 900, offset 50 and
                                // count 100 give readPosition 950, then 50 samples up to the end
                                // and 50 more from index 0.
                                readPosition = (uint) ((int) this.StartPosition + offset) % this.RingBufferSize;
                                linearReadCount = count;
                                fromStartReadCount = 0;
                                if ((ulong) readPosition + (ulong) count > (ulong) this.RingBufferSize)
                                {
                                    linearReadCount = (int) (this.RingBufferSize - readPosition);
                                    fromStartReadCount = count - linearReadCount;
                                }

                                // Disabled channels are skipped and take no block, so the k-th
                                // enabled channel lands at count * k. datBuf must hold count times
                                // the number of enabled channels.
                                int bufIndex = count * count2;
                                ReadInt32Buffer(ch, (int) readPosition, linearReadCount, fromStartReadCount, ref datBuf, bufIndex);
                                count2++;
                            }
                        }
                    }

                    // The side streams are written in step with the channel data, so they use the
                    // same position and the same split.
                    readPosition = (uint) ((int) this.StartPosition + offset) % this.RingBufferSize;
                    linearReadCount = count;
                    fromStartReadCount = 0;
                    if ((ulong) readPosition + (ulong) count > (ulong) this.RingBufferSize)
                    {
                        linearReadCount = (int) (this.RingBufferSize - readPosition);
                        fromStartReadCount = count - linearReadCount;
                    }

                    if (revBuf != null)
                    {
                        // Each side stream has no enable mask: entry i goes to count * i for every
                        // index below its count.
                        for (int i = 0, revChCount = this.InputCondition.RevChannelCount; i < revChCount; i++)
                        {
                            int bufIndex = count * i;
                            ReadRevBuffer(i, (int) readPosition, linearReadCount, fromStartReadCount, ref revBuf, bufIndex);
                        }
                    }

                    if (trigBuf != null)
                    {
                        for (int i = 0, trigCount = this.InputCondition.TrigDataCount; i < trigCount; i++)
                        {
                            int bufIndex = count * i;
                            ReadTrigBuffer(i, (int) readPosition, linearReadCount, fromStartReadCount, ref trigBuf, bufIndex);
                        }
                    }

                    if (optBuf != null)
                    {
                        for (int i = 0, optCount = this.InputCondition.OptDataCount; i < optCount; i++)
                        {
                            int bufIndex = count * i;
                            ReadOptBuffer(i, (int) readPosition, linearReadCount, fromStartReadCount, ref optBuf, bufIndex);
                        }
                    }

                    if (overBuf != null)
                    {
                        for (int i = 0, overCount = this.InputCondition.OverDataCount; i < overCount; i++)
                        {
                            int bufIndex = count * i;
                            ReadOverBuffer(i, (int) readPosition, linearReadCount, fromStartReadCount, ref overBuf, bufIndex);
                        }
                    }

                    if (sigoutBuf != null)
                    {
                        for (int i = 0, sigoutCount = this.InputCondition.SigoutDataCount; i < sigoutCount; i++)
                        {
                            int bufIndex = count * i;
                            ReadSigoutBuffer(i, (int) readPosition, linearReadCount, fromStartReadCount, ref sigoutBuf, bufIndex);
                        }
                    }
                }
                else
                {
                    // This branch runs only when count is not positive, which means a non-positive
                    // length.
                    count = 0;
                }
            }
        }
    }

    return count;
}

    public int Write(int[] datBuf, float[] revBuf, int[] trigBuf, float[] optBuf,
    ulong[] overBuf, uint[] sigoutBuf, int length, int address)
    {
        lock (this)
        {
            // The block is split at the physical end of the ring. With RingBufferSize 1000,
            // EndPosition 950 and length 100, 50 samples go to 950..999 and 50 to 0..49. The block
            // is split at most once, so length is expected not to exceed RingBufferSize.
            uint endPos = this.EndPosition;
            int currentLength = length;
            int fromStartLength = 0;
            if ((ulong)endPos + (ulong)length > (ulong)RingBufferSize)
            {
                currentLength = (int)(RingBufferSize - endPos);
                fromStartLength = length - currentLength;
            }
            if (datBuf != null)
            {
                for (int ch = 0, count = 0; ch < InputCondition.ChannelCount; ch++)
                {
                    if (InputCondition.ChannelEnabled[ch])
                    {
                        // The source holds one block of length + address elements per enabled
                        // channel, with the samples starting address elements into each block. For
                        // example, length 100 and address 20 put the k-th enabled channel at 120 *
                        // k + 20. Here address is an index into the source array, not a ring
                        // address.
                        int index = (length + address) * count + address;
                        WriteInt32Buffer(
                            ch, (int)endPos, currentLength, fromStartLength, datBuf, index);
                        count++;
                    }
                }
            }
            if (revBuf != null)
            {
                // The side streams use the same block stride but index every stream below its
                // count, with no mask.
                for (int ch = 0; ch < InputCondition.RevChannelCount; ch++)
                {
                    int index = (length + address) * ch + address;
                    WriteRevBuffer(
                        ch, (int)endPos, currentLength, fromStartLength, revBuf, index);
                }
            }
            if (trigBuf != null)
            {
                for (int ch = 0; ch < InputCondition.TrigDataCount; ch++)
                {
                    int index = (length + address) * ch + address;
                    WriteTrigBuffer(
                        ch, (int)endPos, currentLength, fromStartLength, trigBuf, index);
                }
            }
            if (optBuf != null)
            {
                for (int ch = 0; ch < InputCondition.OptDataCount; ch++)
                {
                    int index = (length + address) * ch + address;
                    WriteOptBuffer(
                        ch, (int)endPos, currentLength, fromStartLength, optBuf, index);
                }
            }
            if (overBuf != null)
            {
                for (int ch = 0; ch < InputCondition.OverDataCount; ch++)
                {
                    int index = (length + address) * ch + address;
                    WriteOverBuffer(
                        ch, (int)endPos, currentLength, fromStartLength, overBuf, index);
                }
            }
            if (sigoutBuf != null)
            {
                for (int ch = 0; ch < InputCondition.SigoutDataCount; ch++)
                {
                    int index = (length + address) * ch + address;
                    WriteSigoutBuffer(
                        ch, (int)endPos, currentLength, fromStartLength, sigoutBuf, index);
                }
            }
            // The end position, end address and size move only after every stream has been copied,
            // all under the same lock, so a reader never sees a new end before its data.
            EndPosition = (uint)((int)EndPosition + length) % RingBufferSize;
            EndAddress += (uint)length;
            DataSize += (uint)length;
            // On overflow the start moves forward by the excess: DataSize 950 plus 100 gives 1050,
            // so StartPosition and StartAddress advance by 50 and DataSize is back to 1000.
            if (DataSize > RingBufferSize)
            {
                uint shift = DataSize - RingBufferSize;
                StartPosition = (StartPosition + shift) % RingBufferSize;
                StartAddress += shift;
                DataSize = RingBufferSize;
            }
        }
        // The full length is always returned, because a write never refuses data; it overwrites
        // the oldest samples instead.
        return length;
    }
}
}
