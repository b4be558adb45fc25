/*
 * Finds an MCP2221 device that answers an SMBus read, configures its GPIO and interrupt edge, and
 * then polls battery registers into a MainModel. The constructor runs OpenBatteryIC, which tries
 * matching devices in index order and stops on the first one whose read at address 0x14 succeeds,
 * leaving _ptr on it. Only then does the constructor run Initialize. GetBatteryInfo refuses to
 * read unless that scan set _isOpen. Every register read goes through
 * M_Mcp2221_SmbusReadWord_Wrapper, which retries on the shared _ptr and resets the I2C transfer
 * between attempts. Failed reads are counted, not thrown, and that count decides GetBatteryInfo's
 * result.
 */
using System;
using System.Threading;

using mcp2221_dll_m;


namespace DS5000Main
{
    public class BatteryAccess : IDisposable
    {
        /// <summary>
        /// Vendor and product IDs passed to every enumeration and open call in OpenBatteryIC; only
        /// devices reporting this pair are counted or opened.
        /// </summary>
        public const UInt16 VID = 0x04d8;
        public const UInt16 PID = 0x00dd;

        /// <summary>
        /// Set once by the constructor from OpenBatteryIC, and checked by GetBatteryInfo before it
        /// touches _ptr; being a public field, outside code can also change it.
        /// </summary>
        public bool _isOpen = false;
        /// <summary>
        /// Used twice: as the number of power samples averaged in GetBatteryInfo and as the attempt
        /// limit in the SMBus read wrapper, so changing it changes both.
        /// </summary>
        private const int _averageCount = 5;

        /// <summary>
        /// Device handle shared by every call in this class; OpenBatteryIC reassigns it for each
        /// device index it tries, so after the scan it holds the last device opened.
        /// </summary>
        private IntPtr _ptr = IntPtr.Zero;
        /// <summary>
        /// Its writes are dropped while its path is empty, which is the case until PrepareLogFile
        /// runs on this instance.
        /// </summary>
        private LogfileAccess _logfileAccess = new LogfileAccess();

        // ---- BATTERY INFO BIT ----
        private readonly int _LOW_PRESENT_BAT1 = 0x0001;//(1 << 0);
        /// <summary>
        /// Bit 4 of the low byte of the battery-state word, tested in GetBatteryInfo to set
        /// IsChargeBattery; _LOW_PRESENT_BAT1 above is bit 0 and sets ExistBattery.
        /// </summary>
        private readonly int _LOW_CHARGE_BAT1 = 0x0010;//(1 << 4);

        /// <summary>
        /// Opening and initializing happen here, so construction blocks on USB enumeration and read
        /// retries; when no device answers, _isOpen stays false, Initialize is skipped and
        /// GetBatteryInfo returns false.
        /// </summary>
        public BatteryAccess()
        {
            _isOpen = OpenBatteryIC();
            if (_isOpen)
            {
                Initialize();
            }
        }

        /// <summary>
        /// Closes whatever handle _ptr holds, whether or not _isOpen is set, and only logs the
        /// result.
        /// </summary>
        public void Dispose()
        {
            // Close MCP2221
            int result = MCP2221.M_Mcp2221_Close(_ptr);
            _logfileAccess.WriteLineWithDataTime(string.Format("M_Mcp2221_Close,,{0}", result));
        }

        /// <summary>
        /// Returns true only when some device index answers the battery-state read; tcNum and
        /// batNum record matching indexes but feed only the log lines.
        /// </summary>
        private bool OpenBatteryIC()
        {
            bool ret = false;

            // Find MCP2221 Device
            int result = 0;
            // Two-byte buffer shared by the I2C probe read and the SMBus read in each loop pass.
            byte[] devReply = { 0x01, 0x01 };
            string libVersion = MCP2221.M_Mcp2221_GetLibraryVersion();
            _logfileAccess.WriteLineWithDataTime("M_Mcp2221_GetLibraryVersion,," + libVersion);
            UInt32 devCount = 0;
            // devCount bounds the loop below; if it stays 0, no device is opened and the method
            // returns false.
            result = MCP2221.M_Mcp2221_GetConnectedDevices(VID, PID, ref devCount);
            _logfileAccess.WriteLineWithDataTime(string.Format("M_Mcp2221_GetConnectedDevices,{0},{1}", result, devCount));

            Int16 tcNum = 0;
            Int16 batNum = 0;

            // Open MCP2221
            for (UInt32 i = 0; i < devCount; i++)
            {
                // Each index is opened in turn into _ptr; the descriptor reads that follow only
                // feed the log.
                _ptr = MCP2221.M_Mcp2221_OpenByIndex(VID, PID, i);
                _logfileAccess.WriteLineWithDataTime(string.Format("M_Mcp2221_OpenByIndex,,{0}", _ptr));

                // Get descriptor stings
                string dspStr = MCP2221.M_Mcp2221_GetManufacturerDescriptor(_ptr);
                _logfileAccess.WriteLineWithDataTime("M_Mcp2221_GetManufacturerDescriptor,," + dspStr);
                dspStr = MCP2221.M_Mcp2221_GetProductDescriptor(_ptr);
                _logfileAccess.WriteLineWithDataTime("M_Mcp2221_GetProductDescriptor,," + dspStr);
                dspStr = MCP2221.M_Mcp2221_GetFactorySerialNumber(_ptr);
                _logfileAccess.WriteLineWithDataTime("M_Mcp2221_GetFactorySerialNumber,," + dspStr);
                dspStr = MCP2221.M_Mcp2221_GetHardwareRevision(_ptr);
                _logfileAccess.WriteLineWithDataTime("M_Mcp2221_GetHardwareRevision,," + dspStr);
                dspStr = MCP2221.M_Mcp2221_GetSerialNumberDescriptor(_ptr);
                _logfileAccess.WriteLineWithDataTime("M_Mcp2221_GetSerialNumberDescriptor,," + dspStr);

                // Set I2C speed
                result = MCP2221.M_Mcp2221_SetSpeed(_ptr, 100000);
                _logfileAccess.WriteLineWithDataTime(string.Format("M_Mcp2221_SetSpeed,{0},", result));
                // For either of these two SetSpeed error codes, the pending transfer is cancelled
                // and the speed is applied once more; other results fall straight through to the
                // probe.
                if (result == -402 || result == -408)
                {
                    // Cancel current transfer
                    result = MCP2221.M_Mcp2221_I2cCancelCurrentTransfer(_ptr);
                    _logfileAccess.WriteLineWithDataTime(string.Format("M_Mcp2221_I2cCancelCurrentTransfer,{0},", result));
                    result = MCP2221.M_Mcp2221_SetSpeed(_ptr, 100000);
                    _logfileAccess.WriteLineWithDataTime(string.Format("M_Mcp2221_SetSpeed,{0},", result));
                }

                // MCP2221 I2C Read
                result = MCP2221.M_Mcp2221_I2cWrite(_ptr, 1, (byte)(0x48), (byte)(0x01), new byte[] { 0x43 });
                _logfileAccess.WriteLineWithDataTime(string.Format("M_Mcp2221_I2cWrite_Status,0x43,{0},", result));

                // The write above sends the single byte 0x43 to address 0x48, and this reads two
                // bytes back; success here marks the touch-panel device, not the battery.
                result = MCP2221.M_Mcp2221_I2cRead(_ptr, 2, (byte)(0x48), (byte)(0x01), devReply);
                _logfileAccess.WriteLineWithDataTime(string.Format("M_Mcp2221_I2cRead_Status,,{0},{1}", result, BitConverter.ToString(devReply)));

                // Found Touch Panel Target Device
                if (result == MCP2221.M_E_NO_ERR)
                {
                    tcNum = (Int16)i;
                    _logfileAccess.WriteLineWithDataTime(string.Format("Find TouchPanel:{0}", tcNum));
                    MCP2221.M_Mcp2221_Close(_ptr);
                }

                // Get Battery System State (0x14) ---*--*---
                _logfileAccess.WriteLineWithDataTime("M_Mcp2221_SmbusReadWord_BatterySystemState");

                // A successful word read at address 0x14, command 0x01 ends the scan with _ptr
                // left on this device; CancellationToken.None means no cancel can cut the wrapper
                // short, so up to _averageCount attempts run per device.
                result = M_Mcp2221_SmbusReadWord_Wrapper(0x14, 0x00, 0x00, 0x01, devReply, CancellationToken.None);
                if (result == MCP2221.M_E_NO_ERR)
                {
                    batNum = (Int16)i;
                    _logfileAccess.WriteLineWithDataTime(string.Format("Find Battery:{0}", batNum));
                    ret = true;
                    break;
                }
            }

            return ret;
		}

        /// <summary>
        /// Reads the flash GPIO settings, replaces only the four direction bytes and writes the
        /// result to both flash and runtime settings, then sets negative-edge interrupts in both;
        /// no result changes ret, so it returns true in every case.
        /// </summary>
        private bool Initialize()
        {
            bool ret = true;

            // ---- MCP2221 GPIO(TouchPanel) SETTING ----
            int result = 0;
            byte[] gpioDir = new byte[4];  // 0:output 1:input
            byte[] gpioVal = new byte[4];
            byte[] gpioMode = new byte[4];
            result = MCP2221.M_Mcp2221_GetGpioSettings(_ptr, MCP2221.M_FLASH_SETTINGS, gpioDir, gpioVal, gpioMode);
            _logfileAccess.WriteLineWithDataTime(string.Format("M_Mcp2221_GetGpioValues,{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11},{12}",
                result, gpioDir[0], gpioDir[1], gpioDir[2], gpioDir[3], gpioVal[0], gpioVal[1], gpioVal[2], gpioVal[3], gpioMode[0], gpioMode[1], gpioMode[2], gpioMode[3]));

            // Fixed direction values written over what flash returned; gpioVal and gpioMode pass
            // through unchanged from the read.
            gpioDir[0] = 0x02;
            gpioDir[1] = 0x04;
            gpioDir[2] = 0x01;
            gpioDir[3] = 0x01;


            // Flash is written first and runtime second; the flash result is overwritten, so only
            // the runtime result is logged.
            result = MCP2221.M_Mcp2221_SetGpioSettings(_ptr, MCP2221.M_FLASH_SETTINGS, gpioDir, gpioVal, gpioMode);
            result = MCP2221.M_Mcp2221_SetGpioSettings(_ptr, MCP2221.M_RUNTIME_SETTINGS, gpioDir, gpioVal, gpioMode);
            _logfileAccess.WriteLineWithDataTime(string.Format("M_Mcp2221_SetGpioSettings,{0},", result));

            // As with the GPIO settings, only the runtime call's result reaches the log.
            result = MCP2221.M_Mcp2221_SetInterruptEdgeSetting(_ptr, MCP2221.M_FLASH_SETTINGS, MCP2221.M_INTERRUPT_NEGATIVE_EDGE);
            result = MCP2221.M_Mcp2221_SetInterruptEdgeSetting(_ptr, MCP2221.M_RUNTIME_SETTINGS, MCP2221.M_INTERRUPT_NEGATIVE_EDGE);
            _logfileAccess.WriteLineWithDataTime(string.Format("M_Mcp2221_SetInterruptEdgeSetting,{0},", result));

            return ret;
        }

        /// <summary>
        /// Fills model with battery state, alarms, averaged power, temperature, current, expected
        /// margin, cycle count and full-charge capacity, in that order, from one reused two-byte
        /// reply buffer. Each failed wrapper call adds one to isError, which is stored in
        /// model.ErrorCount. When the device is not open it returns false with batteryPower 0 and
        /// leaves model untouched.
        /// </summary>
        public bool GetBatteryInfo(MainModel model, CancellationToken token, out int batteryPower)
        {
            bool ret = true;
            if (!_isOpen)
            {
                ret = false;
                batteryPower = 0;
                return ret;
            }
            // Read Battery system state
            byte[] reply = new byte[2];

            Int32 isError = 0;

            // -- Battery state --
            _logfileAccess.WriteLineWithDataTime("M_Mcp2221_SmbusReadWord_BatterySystemState");

            // Cancellation only ends a wrapper's retry loop early; this method has no cancel check
            // of its own and goes on to the next register.
            if (M_Mcp2221_SmbusReadWord_Wrapper(0x14, 0x00, 0x00, 0x01, reply, token) != MCP2221.M_E_NO_ERR)
            {
                isError++;
            }

            // The flags are taken from the low byte even when the read failed, so they reflect
            // whatever the buffer then holds. Example: low byte 0x11 sets both flags, and 0x10
            // sets only IsChargeBattery.
            model.ExistBattery = ((reply[0] & _LOW_PRESENT_BAT1) == 1);
            model.IsChargeBattery = ((reply[0] & _LOW_CHARGE_BAT1) == _LOW_CHARGE_BAT1);

            if (model.ExistBattery)
            {
                // -- Alarm/Warning --
                _logfileAccess.WriteLineWithDataTime("M_Mcp2221_SmbusReadWord_AlarmWarning");

                if (M_Mcp2221_SmbusReadWord_Wrapper(0x16, 0x00, 0x00, 0x16, reply, token) != MCP2221.M_E_NO_ERR)
                {
                    isError++;
                }

                // Alarm bits sit in the high byte, and each of 0x10, 0x20, 0x40 and 0x80 maps to
                // one 0/1 field; a high byte of 0xC0 sets TerminateChargeAlarm and
                // OverChargedAlarm to 1.
                model.OverTempAlarm = ((reply[1] & 0x10) == 0x10) ? 1 : 0;
                model.TerminateChargeReserved = ((reply[1] & 0x20) == 0x20) ? 1 : 0;
                model.TerminateChargeAlarm = ((reply[1] & 0x40) == 0x40) ? 1 : 0;
                model.OverChargedAlarm = ((reply[1] & 0x80) == 0x80) ? 1 : 0;
            }
            else
            {
                model.OverTempAlarm = 0;
                model.TerminateChargeReserved = 0;
                model.TerminateChargeAlarm = 0;
                model.OverChargedAlarm = 0;
            }

            // -- Battery power --
            int batteryPowerSum = 0;
            int cnt = 0;
            // A sample counts only if its unsigned value is within 0..100, whatever its read
            // status, and read failures are counted separately. Example: samples 80, 82, 300, 81,
            // 79 give sum 322 over cnt 4, and integer division yields 80.
            for (int i = 0; i < _averageCount; i++)
            {
                _logfileAccess.WriteLineWithDataTime("M_Mcp2221_SmbusReadWord_BatteryPower");

                int ret2 = M_Mcp2221_SmbusReadWord_Wrapper(0x16, 0x00, 0x00, 0x0D, reply, token);
                // BitConverter uses the host byte order, so on a little-endian host the bytes
                // {0x32, 0x00} become 50.
                int result = BitConverter.ToUInt16(reply);

                if(result >=0 && result <= 100)
                {
                    batteryPowerSum += result;
                    cnt++;
                }

                if (ret2 != MCP2221.M_E_NO_ERR)
                {
                    isError++;
                }
            }

            // If no sample fell in range, power is reported as 0 instead of dividing by zero.
            if (cnt > 0)
            {
                batteryPower = batteryPowerSum / cnt;
            }
            else
            {
                batteryPower = 0;
            }

            // -- Battery temperature --
            _logfileAccess.WriteLineWithDataTime("M_Mcp2221_SmbusReadWord_BatteryTemp");

            int ret3 = M_Mcp2221_SmbusReadWord_Wrapper(0x16, 0x00, 0x00, 0x08, reply, token);
            model.BatteryTemp = ConvertByteToTemperature(reply);
            if (ret3 != MCP2221.M_E_NO_ERR)
            {
                isError++;
            }

            // -- Battery current --
            _logfileAccess.WriteLineWithDataTime("M_Mcp2221_SmbusReadWord_Current");

            int ret4 = M_Mcp2221_SmbusReadWord_Wrapper(0x16, 0x00, 0x00, 0x0A, reply, token);
            // Read as signed, so on a little-endian host the bytes {0x18, 0xFC} give -1000; the
            // margin, cycle and capacity words below are read unsigned.
            model.ChargingCurrent = BitConverter.ToInt16(reply, 0);
            if (ret4 != MCP2221.M_E_NO_ERR)
            {
                isError++;
            }

            // -- Battery expected margin --
            _logfileAccess.WriteLineWithDataTime("M_Mcp2221_SmbusReadWord_ExpectedMargin");

            int ret5 = M_Mcp2221_SmbusReadWord_Wrapper(0x16, 0x00, 0x00, 0x0C, reply, token);
            model.ExpectedMargin = BitConverter.ToUInt16(reply, 0);
            if (ret5 != MCP2221.M_E_NO_ERR)
            {
                isError++;
            }

            // -- Battery cycle count --
            _logfileAccess.WriteLineWithDataTime("M_Mcp2221_SmbusReadWord_CycleCount");

            int ret6 = M_Mcp2221_SmbusReadWord_Wrapper(0x16, 0x00, 0x00, 0x17, reply, token);
            model.CycleCount = BitConverter.ToUInt16(reply, 0);
            if (ret6 != MCP2221.M_E_NO_ERR)
            {
                isError++;
            }

            // --- Battery Full Charge Capacity ---
            _logfileAccess.WriteLineWithDataTime("M_Mcp2221_SmbusReadWord_FullChargeCapacity");

            int ret7 = M_Mcp2221_SmbusReadWord_Wrapper(0x16, 0x00, 0x00, 0x10, reply, token);
            model.FullChargeCapacity = BitConverter.ToUInt16(reply, 0);
            if (ret7 != MCP2221.M_E_NO_ERR)
            {
                isError++;
            }

            // With a battery present 12 reads can fail, and without one 11, so a false result
            // needs nearly every read to fail.
            if (isError > 10)
            {
                ret = false;
            }

            model.ErrorCount = isError;
            return ret;
        }
        /// <summary>
        /// M_Mcp2221_SmbusReadWordのラッパー
        /// 失敗した場合は、なんとかしてでも通信できるようトライする
        /// </summary>
        private int M_Mcp2221_SmbusReadWord_Wrapper(byte slaveAddress, byte use7bitAddress, byte usePec, byte command, byte[] readData, CancellationToken token)
        {
            int ret = 0;
            // The loop stops on the first success or on a cancel request; if every attempt fails,
            // the last attempt's error code is returned.
            for (Int32 i = 0; i < _averageCount; i++)
            {
                // A cancel request seen before the first attempt returns ret's initial value 0
                // without reading.
                if (token != CancellationToken.None && token.IsCancellationRequested)
                {
                    break;
                }

                ret = MCP2221.M_Mcp2221_SmbusReadWord(_ptr, slaveAddress, use7bitAddress, usePec, command, readData);
                _logfileAccess.WriteLineWithDataTime(string.Format("{0},{1}", ret, BitConverter.ToString(readData)));

                if (ret == MCP2221.M_E_NO_ERR)
                {
                    break;
                }

                // フリーズしてたら回復を試みる
                Int32 retryRet = 0;
                // Between failed attempts the pending I2C transfer is cancelled and the speed is
                // set back to 100000, the same recovery OpenBatteryIC uses after a SetSpeed error;
                // the results are only logged.
                retryRet = MCP2221.M_Mcp2221_I2cCancelCurrentTransfer(_ptr);
                _logfileAccess.WriteLineWithDataTime(string.Format("M_Mcp2221_I2cCancelCurrentTransfer,{0},", retryRet));
                retryRet = MCP2221.M_Mcp2221_SetSpeed(_ptr, 100000);
                _logfileAccess.WriteLineWithDataTime(string.Format("M_Mcp2221_SetSpeed,{0},", retryRet));
                readData.Initialize();
            }
            return ret;
        }

        /// <summary>
        /// Takes the first two bytes as a signed 16-bit value, subtracts 2730 and divides by 10 in
        /// floating point: raw 2980 gives (2980 - 2730) / 10 = 25.0, and raw 2700 gives -3.0.
        /// </summary>
        private double ConvertByteToTemperature(byte[] readData)
        {
            return (double)(BitConverter.ToInt16(readData) - 2730) / 10;
        }
    }
}
