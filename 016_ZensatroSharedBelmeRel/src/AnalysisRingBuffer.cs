/*
 * Stores multichannel sample streams in a fixed-size circular buffer addressed by a running sample
 * address. The delay base channel, rev, over and address data, and the trigger when it is not
 * delayed, are written delaySample slots ahead of the other channels. A read at one address
 * therefore gets that data as it was delaySample samples earlier than the other channels. Write
 * advances the end, and the readable window opens only once delaySample samples have arrived after
 * Clear, which sets the address of its first sample. Read, SearchTrigger and SearchAddress turn an
 * absolute address into a ring position and split each run at the wrap point, all under a lock on
 * the instance.
 */
using System;
using System.Collections;

namespace Zensatro.Shared.BelmeRel {
	public class AnalysisRingBuffer : RingBufferBase {

		/// <summary>
		/// Write checks ChannelEnabled at this index whenever realBuf or imagBuf is non-null, so it
		/// must be below the channel count.
		/// </summary>
		private int _delayBaseChIndex;		//!< 遅延基準チャンネル
		private int _delaySample;			//!< 遅延サンプル数
		/// <summary>
		/// False writes the trigger at the delayed position with the base channel; true writes it
		/// at the undelayed position with the other channels.
		/// </summary>
		private bool _needsTriggerDelay;	//!< トリガー情報遅延の有無
		/// <summary>
		/// Counts samples written since Clear until it reaches delaySample; it is not updated after
		/// initialization.
		/// </summary>
		private uint _initCounter;
		/// <summary>
		/// Address given to Clear; it becomes StartAddress when the readable window opens.
		/// </summary>
		private ulong _initAddress;
		private bool _isInitialized;

		public AnalysisRingBuffer(
			int inputChCount,
			int revChCount,
			int overDataCount,
			BitArray chennelEnabled,
			uint ringBufferSize,
			int delayBaseChIndex,
			int delaySample,
			bool needsTriggerDelay,
			InputChannelBufferKind inputChBufKind = InputChannelBufferKind.DoubleComplex
		) : base(ringBufferSize) {

			// Fixed layout of exactly one trigger stream and one address stream, which the Search
			// methods read as index 0, and no opt or sigout data.
			var cond = new InputCondition {
				ChannelCount = inputChCount,
				RevChannelCount = revChCount,
				TrigDataCount = 1,
				OptDataCount = 0,
				OverDataCount = overDataCount,
				SigoutDataCount = 0,
				AddrDataCount = 1,
				ChannelEnabled = chennelEnabled,
				ChannelBufferKind = inputChBufKind
			};

			this._delayBaseChIndex = delayBaseChIndex;
			this._delaySample = delaySample;
			this._needsTriggerDelay = needsTriggerDelay;

			_initCounter = 0;
			_initAddress = 0;
			_isInitialized = false;
			
			CreateBuffer(cond,inputChBufKind);

		}

		/// <summary>
		/// リングバッファを初期化
		/// </summary>
		public override void Clear(ulong startAddress) {
			// Reopens the pre-fill phase, so nothing written after this is readable until
			// delaySample more samples arrive.
			base.Clear(startAddress);
			_initCounter = 0;
			_initAddress = startAddress;
			_isInitialized = false;
		}

		/// <summary>
		/// リングバッファから読み出し
		/// </summary>
		public int Read(
			ref double[][] realBuf,
			ref double[][] imagBuf,
			ref float[] revBuf,
			ref int[] trigBuf,
			ref ulong[][] overBuf,
			ref ulong[] addrBuf,
			ulong address,
			int length,
			ref bool isOverrun
		) {

			int result = 0;

			lock (this) {
				// Offset from the oldest readable sample; an address below StartAddress gives a
				// negative value, meaning that data has already been dropped.
				int startIndex = (int)(address - StartAddress);

				if (startIndex < 0) {
					// Only ever set to true here and never cleared, so the caller must reset it;
					// the result stays 0.
					isOverrun = true;
				}
				else if (startIndex < DataSize) {
					int validLength = (int)(DataSize - startIndex);

					result = Math.Min(length, validLength);

					if (result > 0) {
						// Physical slot of the requested address, counted from StartPosition
						// modulo the ring size.
						uint pos = (StartPosition + (uint)startIndex) % RingBufferSize;
						int length1 = result;
						int length2 = 0;
						// Split at the wrap: with size 1000, pos 980 and result 50, 20 samples
						// come from slots 980 to 999 and 30 from slots 0 to 29.
						if ((pos + result) > RingBufferSize) {
							length1 = (int)(RingBufferSize - pos);
							length2 = result - length1;
						}


						// Real, imaginary and over data go into per-channel arrays from index 0;
						// channels disabled in ChannelEnabled are skipped.
						if (realBuf != null) {
							for (int ch = 0;ch < InputCondition.ChannelCount;ch++) {
								if (InputCondition.ChannelEnabled[ch] == false) continue;
								ReadDoubleRealBuffer(ch,(int)pos,length1,length2,ref realBuf[ch],0);
							}
						}

						if (imagBuf != null) {
							// Imaginary data exists only for the DoubleComplex buffer kind;
							// otherwise imagBuf is not filled.
							if (InputCondition.ChannelBufferKind == InputChannelBufferKind.DoubleComplex) {
								for (int ch = 0;ch < InputCondition.ChannelCount;ch++) {
									if (InputCondition.ChannelEnabled[ch] == false) continue;
									ReadDoubleImagBuffer(ch,(int)pos,length1,length2,ref imagBuf[ch],0);
								}
							}
						}

						if (revBuf != null) {
							for (int i = 0;i < InputCondition.RevChannelCount;i++) {
								// Rev, trigger and address output are flat arrays, with stream i
								// occupying result samples from offset result * i.
								int bufOffset = result * i;
								ReadRevBuffer(i,(int)pos,length1,length2,ref revBuf,bufOffset);
							}
						}

						if (trigBuf != null) {
							for (int i = 0;i < InputCondition.TrigDataCount;i++) {
								int bufOffset = result * i;
								ReadTrigBuffer(i,(int)pos,length1,length2,ref trigBuf,bufOffset);
							}
						}

						if (overBuf != null) {
							for (int i = 0;i < InputCondition.OverDataCount;i++) {
								ReadOverBuffer(i,(int)pos,length1,length2,ref overBuf[i],0);
							}
						}

						if (addrBuf != null) {
							for (int i = 0;i < InputCondition.AddrDataCount;i++) {
								int bufOffset = result * i;
								ReadAddrBuffer(i,(int)pos,length1,length2,ref addrBuf,bufOffset);
							}
						}

					}
				}
			}
			return result;

		}


		/// <summary>
		/// 指定アドレスからのトリガ情報を取得
		/// </summary>
		public int SearchTrigger(ref int posLen,ref ulong addrVal,ulong address,int length,ref bool isOverrun) {
			int result = 0;

			lock (this) {
				int startIndex = (int)(address - StartAddress);

				if (startIndex < 0) {
					isOverrun = true;
				}
				else if (startIndex < DataSize) {
					int validLength = (int)(DataSize - startIndex);

					result = Math.Min(length,validLength);

					if (result > 0) {
						uint pos = (StartPosition + (uint)startIndex) % RingBufferSize;
						int length1 = result;
						int length2 = 0;
						if ((pos + result) > RingBufferSize) {
							length1 = (int)(RingBufferSize - pos);
							length2 = result - length1;
						}

						// Scans trigger stream 0 for the first sample equal to 1. posLen gets its
						// 1-based count from address, and addrVal gets the address stored in the
						// same slot. For example, a hit in the 4th wrapped slot after 10 unwrapped
						// slots gives 14. With no hit, both are left unchanged, and the return
						// value is still the number of samples scanned.
						if (InputCondition.TrigDataCount > 0) {
							for (int i = 0;i < length1;i++) {
								if (TrigDataBuffer[0][i + pos] == 1) {
									posLen = i + 1;
									if (InputCondition.AddrDataCount > 0) {
										addrVal = AddrDataBuffer[0][i + pos];
									}
									// Skips the wrapped segment once a hit is found.
									length2 = 0;
									break;
								}

							}

							if (length2 > 0) {
								for (int i = 0;i < length2;i++) {
									if (TrigDataBuffer[0][i] == 1) {
										posLen = length1 + (i + 1);
										if (InputCondition.AddrDataCount > 0) {
											addrVal = AddrDataBuffer[0][i];
										}
										break;
									}
								}
							}

						}
					}
				}
			}

			return result;
		}


		/// <summary>
		/// 指定アドレスからの直接アドレス情報を取得
		/// </summary>
		public int SearchAddress(ref int posLen,ulong addrVal,ulong address,int length,ref bool isOverrun) {
			int result = 0;

			lock (this) {
				int startIndex = (int)(address - StartAddress);

				if (startIndex < 0) {
					isOverrun = true;
				}
				else if (startIndex < DataSize) {
					int validLength = (int)(DataSize - startIndex);

					result = Math.Min(length,validLength);

					if (result > 0) {
						uint pos = (StartPosition + (uint)startIndex) % RingBufferSize;
						int length1 = result;
						int length2 = 0;
						if ((pos + result) > RingBufferSize) {
							length1 = (int)(RingBufferSize - pos);
							length2 = result - length1;
						}

						// Finds the first sample whose stored address is at least addrVal and
						// reports its 1-based position in posLen, counted as in SearchTrigger.
						// posLen is untouched when no sample qualifies, and the scanned count is
						// returned.
						if (InputCondition.AddrDataCount > 0) {
							for (int i = 0;i < length1;i++) {
								if (AddrDataBuffer[0][i + pos] >= addrVal) {
									posLen = i + 1;
									length2 = 0;
									break;
								}

							}

							if (length2 > 0) {
								for (int i = 0;i < length2;i++) {
									if (AddrDataBuffer[0][i] >= addrVal) {
										posLen = length1 + (i + 1);
										break;
									}
								}
							}

						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// リングバッファに書き込み
		/// </summary>
		public int Write(
			double[][] realBuf,
			double[][] imagBuf,
			float[] revBuf,
			int[] trigBuf,
			ulong[][] overBuf,
			ulong[] addrBuf,
			int datLen,
			int length
		) {
			lock (this) {
				// Position for delayed data, wrapped by a single subtraction: size 1000, end 950
				// and delay 100 give 1050, then 50. Because of that single subtraction,
				// delaySample must not exceed the ring size.
				uint pos0 = EndPosition + (uint)this._delaySample;
				if (pos0 >= RingBufferSize) pos0 = (uint)this._delaySample - (RingBufferSize - EndPosition);
				int length1_0 = length;
				int length2_0 = 0;
				if ((pos0 + length) > RingBufferSize) {
					length1_0 = (int)(RingBufferSize - pos0);
					length2_0 = length - length1_0;
				}

				// Only the base channel's real and imaginary data go to the delayed position; the
				// loops below write every other enabled channel undelayed.
				if (realBuf != null) {
					if (InputCondition.ChannelEnabled[this._delayBaseChIndex]) {
						WriteDoubleRealBuffer(this._delayBaseChIndex,(int)pos0,length1_0,length2_0,realBuf[this._delayBaseChIndex],0);
					}
				}

				if (imagBuf != null) {
					if (InputCondition.ChannelEnabled[this._delayBaseChIndex]) {
						if (InputCondition.ChannelBufferKind == InputChannelBufferKind.DoubleComplex) {
							WriteDoubleImagBuffer(this._delayBaseChIndex,(int)pos0,length1_0,length2_0,imagBuf[this._delayBaseChIndex],0);
						}
					}
				}

				// Flat rev input uses a stride of length per channel, while trigger and address
				// input use a stride of datLen.
				if (revBuf != null) {
					for (int ch = 0;ch < InputCondition.RevChannelCount;ch++) {
						int bufOffset = length * ch;
						WriteRevBuffer(ch,(int)pos0,length1_0,length2_0,revBuf,bufOffset);
					}
				}

				if (trigBuf != null && _needsTriggerDelay == false) {
					for (int i = 0;i < InputCondition.TrigDataCount;i++) {
						int bufOffset = datLen * i;
						WriteTrigBuffer(i,(int)pos0,length1_0,length2_0,trigBuf,bufOffset);
					}
				}

				if (overBuf != null) {
					for (int i = 0;i < InputCondition.OverDataCount;i++) {
						WriteOverBuffer(i,(int)pos0,length1_0,length2_0,overBuf[i],0);
					}
				}

				if (addrBuf != null) {
					for (int i = 0;i < InputCondition.AddrDataCount;i++) {
						int bufOffset = datLen * i;
						WriteAddrBuffer(i,(int)pos0,length1_0,length2_0,addrBuf,bufOffset);
					}
				}

				// Undelayed position for the other channels, split at the wrap the same way.
				uint pos = EndPosition;
				int length1 = length;
				int length2 = 0;
				if ((pos + length) > RingBufferSize) {
					length1 = (int)(RingBufferSize - pos);
					length2 = length - length1;
				}

				if (realBuf != null) {
					for (int ch = 0;ch < InputCondition.ChannelCount;ch++) {
						if (InputCondition.ChannelEnabled[ch] == false) continue;
						if (ch == this._delayBaseChIndex) continue;
						WriteDoubleRealBuffer(ch,(int)pos,length1,length2,realBuf[ch],0);
					}
				}

				if (imagBuf != null) {
					if (InputCondition.ChannelBufferKind == InputChannelBufferKind.DoubleComplex) {
						for (int ch = 0;ch < InputCondition.ChannelCount;ch++) {
							if (InputCondition.ChannelEnabled[ch] == false) continue;
							if (ch == this._delayBaseChIndex) continue;
							WriteDoubleImagBuffer(ch,(int)pos,length1,length2,imagBuf[ch],0);
						}
					}
				}

				if (trigBuf != null && _needsTriggerDelay == true) {
					for (int i = 0;i < InputCondition.TrigDataCount;i++) {
						int bufOffset = datLen * i;
						WriteTrigBuffer(i,(int)pos,length1,length2,trigBuf,bufOffset);
					}
				}



				// Pre-fill phase, while the first delaySample slots hold no base data yet. With
				// delay 100 and writes of 64, the second write brings the counter to 128. That
				// opens a 28-sample window with StartPosition 100 and StartAddress at the Clear
				// address.
				if (_isInitialized == false) {
					_initCounter += (uint)length;
					if (_initCounter >= (uint)this._delaySample) {
						DataSize = (uint)(_initCounter - _delaySample);
						StartPosition = (uint)this._delaySample;
						StartAddress = _initAddress;
						EndAddress = _initAddress + DataSize;
						_isInitialized = true;
					}
					EndPosition = (uint)((EndPosition + length) % RingBufferSize);
				}
				else {

					EndPosition = (uint)((EndPosition + length) % RingBufferSize);
					EndAddress += (uint)length;
					DataSize += (uint)length;

					// Drops the oldest samples: the delaySample slots ahead of the end already hold
					// the next base channel data, so at most size - delaySample are readable.
					// DataSize 880 plus 50 with size 1000 and delay 100 advances the start by 30.
					uint readableSize = RingBufferSize - (uint)this._delaySample;
					if (DataSize > readableSize) {
						uint spaceLength = DataSize - readableSize;
						StartPosition = (StartPosition + spaceLength) % RingBufferSize;
						StartAddress += spaceLength;
						DataSize = readableSize;
					}
				}

				// Reports the whole length as written, since old data is overwritten rather than
				// the write being refused.
				return length;
			}
		}
	}
}
