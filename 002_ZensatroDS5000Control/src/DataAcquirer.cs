/*
 * Reads blocks of samples from a hardware controller for each frame on a worker thread, derives
 * live status from them, and appends them to per-frame ring buffers. Initialize (or
 * UpdateDataBuffer) sizes the per-frame work arrays, SetFixCondition loads the measurement
 * condition and locates the trigger channel, and Start rebuilds the filters and resumes the cyclic
 * loop. Each cycle fills the peak, over-range, disconnection, revolution speed and trigger data
 * for a frame under a lock on this object. The public getters take the same lock, so callers on
 * other threads see one frame's updates all together. A non-success read result suspends the loop
 * and is recorded in RecentError.
 */
using Brarolix;
using System;
using System.Collections;
using System.IO;

namespace Zensatro.DS5000Control
{
    internal class DataAcquirer : ThreadProcessingBase
    {
        /// <summary>
        /// Largest number of samples requested per frame in one read; the per-frame work arrays are
        /// sized as this times the channel count.
        /// </summary>
        private const int ACQUIRER_TRANSFER_LIMIT = 4096;
        private const double ACQUIRER_ZERORPM_WAITTIME = 3.0;
        private const double ACQUIRER_ZERORPM_VALUE = 0.0;

        /// <summary>
        /// Source of raw blocks; ReadData fills the per-frame arrays below by reference.
        /// </summary>
        private HardwareController _dataSourceAccess;
        private MeasurementRingBuffer[] _dataBuffers;
        /// <summary>
        /// Per frame, one entry per external connector; each entry holds two sub-channels
        /// (External1, External2), which is why the separator and speed arrays are twice its
        /// length.
        /// </summary>
        private ExternalChannelInformation[][] _externalChannelInformations;
        /// <summary>
        /// Per frame, one tacho filter per external sub-channel, rebuilt by PrepareDigitalFilter on
        /// each Start.
        /// </summary>
        private DigitalFilterAccess[][] _revolutionSeparators;
        private DigitalFilterAccess _triggerProcessingFilter = new DigitalFilterAccess();
        /// <summary>
        /// Local copy filled by SetFixCondition; the worker thread reads it while holding the lock.
        /// </summary>
        private Condition _fixCondition = new Condition();

        private int _transferLimit;
        private MeasurementControlResult[] _resultCodeArray;
        private short[] _dataCountArray;
        private short[] _channelCountArray;
        /// <summary>
        /// After a read, samples are packed channel by channel for enabled channels only, with a
        /// stride equal to the returned sample count rather than the transfer limit.
        /// </summary>
        private int[][] _adBuffer;
        private float[][] _extChBuffer;
        private float[][] _revBuffer;
        private int[][] _trigBuffer;
        /// <summary>
        /// One word per sample; bit n is set when input channel n went over range on that sample.
        /// </summary>
        private ulong[][] _adOverBuffer;
        private ulong[][] _disconnectBuffer;
        private uint[][] _sigoutBuffer;
        private double[][] _instInputDataBuffer;
        private bool[][] _instADOverFlag;
        private bool[][] _holdADOverFlag;
        private double[][] _holdPeakVoltage;
        /// <summary>
        /// Latest positive speed per external sub-channel, with _instRevSpeedAddress holding the
        /// sample address where it was seen.
        /// </summary>
        private double[][] _instRevSpeedBuffer;
        private ulong[][] _instRevSpeedAddress;
        private bool[][] _disconnectionStatuses;
        /// <summary>
        /// Seconds per sample, used to time how long a revolution channel has stayed at zero; set
        /// to 0 when the sampling frequency is not positive.
        /// </summary>
        private double _deltaTime;
        /// <summary>
        /// Frame and sub-channel of the external trigger, resolved by SetFixCondition; -1 means not
        /// resolved.
        /// </summary>
        private int _extTrigFrameNo = -1;
        private int _extTrigFrameCh = -1;
        /// <summary>
        /// Frame and input channel within that frame of the internal trigger, resolved by
        /// SetFixCondition.
        /// </summary>
        private int _internalTrigFrameNo = -1;
        private int _internalTrigFrameCh = -1;

        private bool _disposedValue = false;

        public bool IsHardwareErrorOccurred { get; private set; } = false;

        public MeasurementControlResult RecentError { get; set; } = MeasurementControlResult.Success;


        public DataAcquirer() : base(ProcessingType.DataAcquirer)
        {
        }

        /// <summary>
        /// Must run before the worker thread processes data. It clears the error state and both
        /// trigger locations, so SetFixCondition has to run again afterwards.
        /// </summary>
        public void Initialize(HardwareController dataSourceAccess, MeasurementRingBuffer[] dataBuffers, ExternalChannelInformation[][] externalChannelInformations)
        {
            _dataSourceAccess = dataSourceAccess;
            _transferLimit = ACQUIRER_TRANSFER_LIMIT;
            IsHardwareErrorOccurred = false;
            RecentError = MeasurementControlResult.Success;
            UpdateDataBuffer(dataBuffers, externalChannelInformations);
            _extTrigFrameNo = -1;
            _extTrigFrameCh = -1;
            _internalTrigFrameNo = -1;
            _internalTrigFrameCh = -1;
        }

        /// <summary>
        /// Array.Resize creates an array when the reference is null and keeps the existing elements
        /// when the length changes. Calling this again with new buffers therefore reuses the arrays
        /// already allocated. All outer arrays get one slot per frame in dataBuffers.
        /// </summary>
        public void UpdateDataBuffer(MeasurementRingBuffer[] dataBuffers, ExternalChannelInformation[][] externalChannelInformations)
        {
            _dataBuffers = dataBuffers;
            _externalChannelInformations = externalChannelInformations;
            Array.Resize<MeasurementControlResult>(ref _resultCodeArray, _dataBuffers.Length);
            Array.Resize<short>(ref _dataCountArray, _dataBuffers.Length);
            Array.Resize<short>(ref _channelCountArray, _dataBuffers.Length);
            Array.Resize(ref _adBuffer, _dataBuffers.Length);
            Array.Resize(ref _extChBuffer, _dataBuffers.Length);
            Array.Resize(ref _revBuffer, _dataBuffers.Length);
            Array.Resize(ref _trigBuffer, _dataBuffers.Length);
            Array.Resize(ref _adOverBuffer, _dataBuffers.Length);
            Array.Resize(ref _disconnectBuffer, _dataBuffers.Length);
            Array.Resize(ref _sigoutBuffer, _dataBuffers.Length);
            Array.Resize(ref _instInputDataBuffer, _dataBuffers.Length);
            Array.Resize(ref _instADOverFlag, _dataBuffers.Length);
            Array.Resize(ref _holdADOverFlag, _dataBuffers.Length);
            Array.Resize(ref _holdPeakVoltage, _dataBuffers.Length);
            Array.Resize(ref _instRevSpeedBuffer, _dataBuffers.Length);
            Array.Resize(ref _instRevSpeedAddress, _dataBuffers.Length);
            Array.Resize(ref _revolutionSeparators, _dataBuffers.Length);
            Array.Resize(ref _disconnectionStatuses, _dataBuffers.Length);
            for (int i6 = 0; i6 < _dataBuffers.Length; i6++)
            {
                // Example: a frame with 8 input channels gets 4096 × 8 = 32768 AD slots, enough
                // for a full read of every channel.
                Array.Resize(ref _adBuffer[i6], _transferLimit * _dataBuffers[i6].InputChannelCount);
                Array.Resize(ref _extChBuffer[i6], _transferLimit * _externalChannelInformations[i6].Length);
                Array.Resize(ref _revBuffer[i6], _transferLimit * _dataBuffers[i6].RevolutionChannelCount);
                Array.Resize(ref _trigBuffer[i6], _transferLimit * _dataBuffers[i6].TriggerChannelCount);
                Array.Resize(ref _adOverBuffer[i6], _transferLimit);
                Array.Resize(ref _disconnectBuffer[i6], _transferLimit);
                Array.Resize(ref _sigoutBuffer[i6], _transferLimit);
                Array.Resize(ref _instInputDataBuffer[i6], _dataBuffers[i6].InputChannelCount);
                Array.Resize(ref _instADOverFlag[i6], _dataBuffers[i6].InputChannelCount);
                Array.Resize(ref _holdADOverFlag[i6], _dataBuffers[i6].InputChannelCount);
                Array.Resize(ref _holdPeakVoltage[i6], _dataBuffers[i6].InputChannelCount);
                // Two slots per external connector, one for each of its sub-channels.
                Array.Resize(ref _instRevSpeedBuffer[i6], _externalChannelInformations[i6].Length * 2);
                Array.Resize(ref _instRevSpeedAddress[i6], _externalChannelInformations[i6].Length * 2);
                Array.Resize(ref _revolutionSeparators[i6], _externalChannelInformations[i6].Length * 2);
                Array.Resize(ref _disconnectionStatuses[i6], _dataBuffers[i6].InputChannelCount);
            }
        }

        /// <summary>
        /// The base class is disposed first. The _disposedValue flag makes repeated calls dispose
        /// the trigger filter only once.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (!_disposedValue)
            {
                _triggerProcessingFilter?.Dispose();
                _disposedValue = true;
            }
        }

        /// <summary>
        /// Copying under the lock keeps the worker thread from reading a half-updated condition.
        /// </summary>
        public void SetFixCondition(Condition fixCondition)
        {
            lock (this)
            {
                _fixCondition.CopyFrom(fixCondition);

                PrepareTriggerFilter();

                // The external trigger channel is a global sub-channel number across all frames;
                // subtracting each frame's sub-channel count walks to the owning frame. Example:
                // frames with 4 and 6 sub-channels and ExternalTrigCh 5 give frame 1, sub-channel
                // 1. If the number is past the last frame, the earlier values are kept.
                int num = _fixCondition.CommonCondition.ExternalTrigCh;
                for (int i = 0; i < _revolutionSeparators.Length; i++)
                {
                    if (num < _revolutionSeparators[i].Length)
                    {
                        _extTrigFrameNo = i;
                        _extTrigFrameCh = num;
                        break;
                    }
                    num -= _revolutionSeparators[i].Length;
                }
                // The internal trigger channel is mapped the same way, using each frame's input
                // channel count.
                int num2 = _fixCondition.CommonCondition.TrigCh;
                for (int j = 0; j < _dataBuffers.Length; j++)
                {
                    if (num2 < _dataBuffers[j].InputChannelCount)
                    {
                        _internalTrigFrameNo = j;
                        _internalTrigFrameCh = num2;
                        break;
                    }
                    num2 -= _dataBuffers[j].InputChannelCount;
                }

            }
        }

        /// <summary>
        /// Rebuilds the tacho filters for the given frequency and the trigger filter from the
        /// stored condition. It also clears every remembered speed and address, so no stale speed
        /// survives a restart, and only then resumes the loop.
        /// </summary>
        public void Start(double samplingFrequency)
        {
            PrepareDigitalFilter(samplingFrequency);
            PrepareTriggerFilter();

            for (int j = 0; j < _instRevSpeedBuffer.Length; j++)
            {
                for (int k = 0; k < _instRevSpeedBuffer[j].Length; k++)
                {
                    _instRevSpeedBuffer[j][k] = 0.0;
                    _instRevSpeedAddress[j][k] = 0UL;
                }
            }
            // Example: 10000 Hz gives 0.0001 s per sample. With 0, the zero-speed timeout in
            // SeparateRevolutionData can never expire.
            _deltaTime = ((samplingFrequency > 0.0) ? (1.0 / samplingFrequency) : 0.0);

            Resume();
        }

        public void Stop()
        {
            Suspend();
        }

        /// <summary>
        /// Read-and-clear: the held flag is reset once reported. The channel number is global
        /// across frames, and an out-of-range number leaves 'over' unchanged.
        /// </summary>
        public void GetHoldADOver(int ch, ref bool over)
        {
            lock (this)
            {
                int num = ch;
                for (int i = 0; i < _holdADOverFlag.Length; i++)
                {
                    if (num < _holdADOverFlag[i].Length)
                    {
                        over = _holdADOverFlag[i][num];
                        _holdADOverFlag[i][num] = false;
                        break;
                    }
                    num -= _holdADOverFlag[i].Length;
                }
            }
        }

        /// <summary>
        /// Read-and-clear like GetHoldADOver; the flag is set again only by a later block that
        /// reports the disconnection bit.
        /// </summary>
        public void GetDisconnection(int ch, ref bool disconnection)
        {
            lock (this)
            {
                int num = ch;
                for (int i = 0; i < _disconnectionStatuses.Length; i++)
                {
                    if (num < _disconnectionStatuses[i].Length)
                    {
                        disconnection = _disconnectionStatuses[i][num];
                        _disconnectionStatuses[i][num] = false;
                        break;
                    }
                    num -= _disconnectionStatuses[i].Length;
                }
            }
        }

        /// <summary>
        /// Clears both the per-block and the held over-range flags on every channel of every frame.
        /// </summary>
        public void ClearADOver()
        {
            lock (this)
            {
                for (int i = 0; i < _instADOverFlag.Length; i++)
                {
                    for (int j = 0; j < _instADOverFlag[i].Length; j++)
                    {
                        _instADOverFlag[i][j] = false;
                        _holdADOverFlag[i][j] = false;
                    }
                }
            }
        }

        public void ClearDisconnection()
        {
            lock (this)
            {
                for (int i = 0; i < _disconnectionStatuses.Length; i++)
                {
                    for (int j = 0; j < _disconnectionStatuses[i].Length; j++)
                    {
                        _disconnectionStatuses[i][j] = false;
                    }
                }
            }
        }

        /// <summary>
        /// extCh counts external sub-channels across frames, two per connector. A sub-channel not
        /// typed as Revolution reports 0 instead of its stored value.
        /// </summary>
        public void GetRevolutionChannelInstantValue(int extCh, ref double revolutionData)
        {
            lock (this)
            {
                int num = extCh;
                for (int i = 0; i < _instRevSpeedBuffer.Length; i++)
                {
                    if (num < _instRevSpeedBuffer[i].Length)
                    {
                        if (IsRevolutionChannel(i, num))
                        {
                            revolutionData = _instRevSpeedBuffer[i][num];
                        }
                        else
                        {
                            revolutionData = 0.0;
                        }
                        break;
                    }
                    num -= _instRevSpeedBuffer[i].Length;
                }
            }
        }

        /// <summary>
        /// Runs once per loop cycle. Each frame is read, then processed under the lock so the
        /// getters never see a half-processed block. The ring buffer is written after the lock is
        /// released.
        /// </summary>
        protected override void ThreadCyclicProcessForDataAcquirer(ref bool isFull)
        {
            int frameCount = _dataBuffers.Length;
            for (int i = 0; i < frameCount; i++)
            {
                _resultCodeArray[i] = _dataSourceAccess.ReadData(i, _transferLimit, ref _dataCountArray[i], ref _channelCountArray[i], ref _adBuffer[i], ref _extChBuffer[i], ref _adOverBuffer[i], ref _disconnectBuffer[i], ref _sigoutBuffer[i]);
                if (_dataCountArray[i] > 0)
                {
                    lock (this)
                    {
                        UpdateInstantaneousValue(_adBuffer[i], _dataCountArray[i], _instInputDataBuffer[i], _dataBuffers[i].ChannelEnabled, _holdPeakVoltage[i]);
                        UpdateADOverFlag(_adOverBuffer[i], _dataCountArray[i], _instADOverFlag[i], _holdADOverFlag[i], _dataBuffers[i].ChannelEnabled);
                        // This must run before DoTriggerFilter: in external trigger mode it writes
                        // the trigger buffer, and DoTriggerFilter then leaves it alone.
                        SeparateRevolutionData(_extChBuffer[i], _dataBuffers[i].EndAddress, _dataCountArray[i], _deltaTime, _revolutionSeparators[i], _externalChannelInformations[i], _revBuffer[i], _trigBuffer[i], _instRevSpeedBuffer[i], _instRevSpeedAddress[i], i);
                        DetectDisconnection(_disconnectBuffer[i], _dataCountArray[i], _disconnectionStatuses[i], _dataBuffers[i].ChannelEnabled);
                        DoTriggerFilter(_adBuffer[i], _dataCountArray[i], _dataBuffers[i].ChannelEnabled, _trigBuffer[i], i);
                    }
                    // Revolution and trigger buffers are passed whole; only the first dataCount
                    // samples per channel were filled in this cycle.
                    _dataBuffers[i].Write(_adBuffer[i], _revBuffer[i], _trigBuffer[i], _extChBuffer[i], _adOverBuffer[i], _sigoutBuffer[i], (int)_dataCountArray[i], 0);
                }
            }
            MeasurementControlResult measurementControlResult = MeasurementControlResult.Success;
            for (int i = 0; i < frameCount; i++)
            {
                // A frame returning a full transfer limit sets isFull, so the caller may read
                // again without waiting.
                if (_dataCountArray[i] >= _transferLimit)
                {
                    isFull = true;
                }
                // Keeps the lowest result code of all frames, using the enum's numeric order.
                if (i == 0 || measurementControlResult > _resultCodeArray[i])
                {
                    measurementControlResult = _resultCodeArray[i];
                }
            }

            // Any failure stops the loop from inside the thread and leaves the code in RecentError
            // for the owner to poll.
            if (measurementControlResult != MeasurementControlResult.Success)
            {
                RequestSuspendInThreadLoop();
                IsHardwareErrorOccurred = true;
                RecentError = measurementControlResult;
            }
        }

        /// <summary>
        /// Even sub-channel indexes map to External1 of connector index/2, odd ones to External2;
        /// for example, index 5 is External2 of connector 2.
        /// </summary>
        private bool IsRevolutionChannel(int frameIndex, int channelIndex)
        {
            ExternalChannelInformation externalChannelInformation = _externalChannelInformations[frameIndex][channelIndex / 2];
            if (channelIndex % 2 == 0)
            {
                return externalChannelInformation.External1 == ExternalChannelType.Revolution;
            }
            return externalChannelInformation.External2 == ExternalChannelType.Revolution;
        }

        /// <summary>
        /// Packed index nCh walks only enabled channels, while i walks every channel position. Each
        /// enabled channel's value is the largest absolute converted sample in the block, scaled by
        /// 100. A disabled channel gets 0. The peak array only rises, keeping the highest value
        /// seen.
        /// </summary>
        private void UpdateInstantaneousValue(int[] source, int length, double[] instData, BitArray channelEnabled, double[] peakData)
        {
            double eUperV = 1.0;
            double range = 1.0;
            double poly = 0.0;
            double multiplo = 1.0;
            int nCh = 0;
            for (int i = 0; i < channelEnabled.Length; i++)
            {
                double maxValue = 0.0;
                if (channelEnabled[i])
                {
                    for (int j = 0; j < length; j++)
                    {
                        // Unit factors (1, 1, 0, 1) leave the value in the conversion's default
                        // scale, without engineering-unit scaling.
                        maxValue = Math.Max(Math.Abs(DS5000ControlMethods.ConvertIntADDataToDoublePhysicalValue(source[nCh * length + j], eUperV, range, poly, multiplo, 1.0)), maxValue);
                    }
                    nCh++;
                }
                instData[i] = maxValue * 100.0;
                if (instData[i] > peakData[i])
                {
                    peakData[i] = instData[i];
                }
            }
        }

        /// <summary>
        /// The per-block flags are cleared on the first sample only, so they describe this block
        /// alone, while the held flags accumulate until cleared or read. Disabled channels are
        /// cleared but never set.
        /// </summary>
        private void UpdateADOverFlag(ulong[] source, int length, bool[] inst, bool[] hold, BitArray channelEnabled)
        {
            for (int i = 0; i < length; i++)
            {
                ulong num = source[i];
                for (int j = 0; j < channelEnabled.Length; j++)
                {
                    if (i == 0)
                    {
                        inst[j] = false;
                    }
                    if (channelEnabled[j])
                    {
                        // Example: a word of 0b0100 sets the flag for channel 2 only.
                        bool flag = (num >> j & 1) == 1;
                        inst[j] |= flag;
                        hold[j] |= flag;
                    }
                }
            }
        }

        /// <summary>
        /// Existing filters are disposed first so that repeated Starts do not leave filter objects
        /// undisposed. Then a fresh filter is built per sub-channel: even slots use the Tacho2P1
        /// type and odd slots Tacho2P2, matching External1 and External2.
        /// </summary>
        private void PrepareDigitalFilter(double samplingFrequency)
        {
            TypeUtility.ForEachExt<DigitalFilterAccess[]>(_revolutionSeparators, delegate (DigitalFilterAccess[] frame)
            {
                if (frame != null)
                {
                    TypeUtility.ForEachExt<DigitalFilterAccess>(frame, delegate (DigitalFilterAccess channel)
                    {
                        channel?.Dispose();
                    });
                }
            });
            for (int i = 0; i < _revolutionSeparators.Length; i++)
            {
                for (int j = 0; j < _revolutionSeparators[i].Length; j++)
                {
                    DigitalFilterAccess digitalFilterAccess = new DigitalFilterAccess();
                    if (j % 2 == 0)
                    {
                        digitalFilterAccess.SetTachoDsextin(samplingFrequency, DexType.Tacho2P1);
                    }
                    else
                    {
                        digitalFilterAccess.SetTachoDsextin(samplingFrequency, DexType.Tacho2P2);
                    }
                    digitalFilterAccess.Reset();
                    _revolutionSeparators[i][j] = digitalFilterAccess;
                }
            }
        }

        /// <summary>
        /// For each connector, its block of raw samples is filtered once per sub-channel.
        /// Revolution sub-channels are packed into revBuf and update the live speed. The other
        /// sub-channels are candidates for the external trigger. num2 counts revolution outputs and
        /// num3 the others, so num2 + num3 equals the current sub-channel index.
        /// </summary>
        private void SeparateRevolutionData(float[] extChBuf, ulong address, int length, double deltaT, DigitalFilterAccess[] separator, ExternalChannelInformation[] info, float[] revBuf, int[] trigBuf, double[] instBuf, ulong[] instAddr, int frameNo)
        {
            int num = info.Length;
            int num2 = 0;
            int num3 = 0;
            bool flag = false;
            float[] array = new float[length];
            for (int i = 0; i < num; i++)
            {
                // The raw data is packed per connector with stride 'length'; both sub-channels of
                // a connector filter the same raw block.
                Array.Copy(extChBuf, i * length, array, 0, length);
                for (int j = 0; j < 2; j++)
                {
                    float[] array2 = new float[length];
                    ExternalChannelType externalChannelType;
                    int num4;
                    if (j == 0)
                    {
                        num4 = i * 2;
                        externalChannelType = info[i].External1;
                    }
                    else
                    {
                        num4 = i * 2 + 1;
                        externalChannelType = info[i].External2;
                    }
                    separator[num4].DoFilterFloatFloat(array2, length, array, length, null);
                    if (externalChannelType == ExternalChannelType.Revolution)
                    {
                        double revAD = 0.0;
                        // Address one past the last sample of this block; used to measure how long
                        // ago the last positive speed was seen.
                        ulong num5 = address + (ulong)(uint)array2.Length;
                        for (int k = 0; k < array2.Length; k++)
                        {
                            // After the loop revAD holds the block's last filtered value, and the
                            // stored speed keeps the last positive sample.
                            revAD = (double)array2[k];
                            if (revAD > 0.0)
                            {
                                instBuf[num4] = revAD;
                                instAddr[num4] = address + (ulong)k;
                            }
                        }
                        Array.Copy(array2, 0, revBuf, num2 * length, length);
                        // The stored speed is dropped to zero only when the block ends at zero and
                        // more than 3 s have passed since the last positive sample. Example: at 1
                        // ms per sample, last positive at address 1000, block ending at 4000:
                        // (4000 + 1 − 1000) × 0.001 = 3.001 s, so the speed resets.
                        if (revAD == 0.0)
                        {
                            double num7 = instBuf[num4];
                            ulong num8 = instAddr[num4];
                            double num9 = (double)(num5 + 1uL - num8) * deltaT;
                            if (num7 > 0.0 && num9 > 3.0)
                            {
                                instBuf[num4] = 0.0;
                            }
                        }
                        num2++;
                    }
                    else
                    {
                        // Only the sub-channel chosen by SetFixCondition in the matching frame
                        // drives the trigger buffer; a positive filtered value marks a detection,
                        // otherwise 0.
                        if (_fixCondition.CommonCondition.TriggerSource == TriggerSourceKind.External && frameNo == _extTrigFrameNo && _extTrigFrameCh == num2 + num3)
                        {
                            for (int l = 0; l < array2.Length; l++)
                            {
                                if (array2[l] > 0f)
                                {
                                    trigBuf[l] = DigitalFilterAccess.TRIGGER_POSITIVE_DITECTION;
                                }
                                else
                                {
                                    trigBuf[l] = 0;
                                }
                            }
                            flag = true;
                        }
                        num3++;
                    }
                }
            }
            // In external mode, a frame that does not hold the trigger sub-channel gets an
            // all-zero trigger buffer for this block.
            if (_fixCondition.CommonCondition.TriggerSource == TriggerSourceKind.External && !flag)
            {
                for (int m = 0; m < length; m++)
                {
                    trigBuf[m] = 0;
                }
            }
        }

        /// <summary>
        /// Sets a sticky flag per enabled channel if any sample in the block has that channel's bit
        /// set. Flags are only ever set here and cleared by the getters or ClearDisconnection.
        /// </summary>
        private void DetectDisconnection(ulong[] disconnectionInfos, int length, bool[] disconnectionStatus, BitArray channelEnabled)
        {
            for (int i = 0; i < channelEnabled.Length; i++)
            {
                if (channelEnabled[i])
                {
                    for (int j = 0; j < length; j++)
                    {
                        bool flag = (disconnectionInfos[j] >> i & 1) == 1;
                        disconnectionStatus[i] |= flag;
                    }
                }
            }
        }

        /// <summary>
        /// The trigger filter is configured from the stored condition, including its own sampling
        /// frequency. The engineering-unit scale comes from the trigger channel's range converted
        /// to volts, times its gain and units per volt. TrigCh is used here as a global index into
        /// the channel condition list.
        /// </summary>
        private void PrepareTriggerFilter()
        {
            int trigCh = _fixCondition.CommonCondition.TrigCh;
            TrigSlope trigSlope = (TrigSlope)_fixCondition.CommonCondition.TrigSlope;
            double samplingFrequency = _fixCondition.CommonCondition.SamplingFreq;
            double level = _fixCondition.CommonCondition.TrigLevelPercent;
            double levelTmp = 0.0;
            double eUperV = DS5000ControlMethods.ConvertDecibelVrmsToVolts(_fixCondition.ChannelConditionList[trigCh].AnalogRange) * _fixCondition.ChannelConditionList[trigCh].Gain * _fixCondition.ChannelConditionList[trigCh].EUPerVolt;
            _triggerProcessingFilter.SetTriggerPulse(samplingFrequency, trigSlope, level, levelTmp, eUperV);
            _triggerProcessingFilter.Reset();
        }

        /// <summary>
        /// Only acts in internal trigger mode; in external mode, SeparateRevolutionData has already
        /// filled the trigger buffer. In the trigger frame with the trigger channel enabled, that
        /// channel's samples are converted and passed through the trigger filter. In any other
        /// frame, or with the channel disabled, the buffer is zeroed.
        /// </summary>
        private void DoTriggerFilter(int[] source, int length, BitArray channelEnabled, int[] filterTrigBuf, int frameNo)
        {
            if (_fixCondition.CommonCondition.TriggerSource == TriggerSourceKind.Internal)
            {
                int trigCh = _fixCondition.CommonCondition.TrigCh;
                if (frameNo == _internalTrigFrameNo && channelEnabled[_internalTrigFrameCh])
                {
                    double eUperV = 1.0;
                    double poly = 0.0;
                    double multiplo = 1.0;
                    double dBvrms = DS5000ControlMethods.ConvertDecibelVrmsToVolts(_fixCondition.ChannelConditionList[trigCh].AnalogRange);
                    // Finds the packed position of the trigger channel among enabled channels.
                    // Example: with channels 0, 2 and 3 enabled and trigger channel 3, num ends at
                    // 2.
                    int num = -1;
                    for (int i = 0; i <= _internalTrigFrameCh; i++)
                    {
                        if (channelEnabled[i])
                        {
                            num++;
                        }
                    }
                    double[] array = new double[length];
                    for (int j = 0; j < length; j++)
                    {
                        int srcData = source[num * length + j];
                        array[j] = DS5000ControlMethods.ConvertIntADDataToDoublePhysicalValue(srcData, dBvrms, eUperV, poly, multiplo, 1.0);
                    }

                    // These two branches only log, and only when a marker file named outputlog.txt
                    // exists in the working directory. Each appends a timestamped line to a log
                    // file named by the day; the trigger buffer is left as it is.
                    if (filterTrigBuf == null)
                    {
                        if (File.Exists(Path.Combine(Directory.GetCurrentDirectory(), "outputlog.txt")))
                        {
                            string logFileName = "HCLlog_" + DateTime.Now.ToString("yyyyMMdd") + ".txt";
                            File.AppendAllText(Path.Combine(Directory.GetCurrentDirectory(), logFileName), DateTime.Now.ToString("yyyyMMddHHmmss") + ",filterTrigBuf == null\r\n");
                        }
                    }
                    else if (_triggerProcessingFilter == null)
                    {
                        if (File.Exists(Path.Combine(Directory.GetCurrentDirectory(), "outputlog.txt")))
                        {
                            string logFileName = "HCLlog_" + DateTime.Now.ToString("yyyyMMdd") + ".txt";
                            File.AppendAllText(Path.Combine(Directory.GetCurrentDirectory(), logFileName), DateTime.Now.ToString("yyyyMMddHHmmss") + ",_triggerProcessingFilter == null\r\n");
                        }
                    }
                    else
                    {
                        // The filter writes into the whole trigger buffer, sized for the transfer
                        // limit, from this block's converted samples.
                        _triggerProcessingFilter?.DoFilterDoubleLong(filterTrigBuf, filterTrigBuf.Length, array, array.Length, null);
                    }
                }
                else
                {
                    for (int j = 0; j < filterTrigBuf.Length; j++)
                    {
                        filterTrigBuf[j] = 0;
                    }
                }
            }
        }
    }
}
