// Stand-in for mcp2221_dll_m, the managed library of the MCP2221 USB-to-I2C bridges that carry the
// unit's touch panel and battery (006 BatteryAccess). Only the members BatteryAccess calls.
// A small simulated device set: bridge 0 answers the touch panel (I2C 0x48), bridge 1 the battery
// (SMBus 0x14 system state, 0x16 battery registers). GPIO settings and the touch panel registers
// read back what was written; speed and interrupt settings are taken and not kept (nothing reads
// them). Error codes below are this stand-in's own.
using System;
using System.Collections.Generic;

namespace mcp2221_dll_m
{
    public static class MCP2221
    {
        public const int M_E_NO_ERR = 0;
        public const byte M_FLASH_SETTINGS = 0;
        public const byte M_RUNTIME_SETTINGS = 1;
        public const byte M_INTERRUPT_NEGATIVE_EDGE = 2;

        private const int ErrorInvalidHandle = -1;     // not opened, or closed
        private const int ErrorNoAcknowledge = -2;     // no device at that address on this bridge

        private const byte TouchPanelAddress = 0x48;
        private const byte BatteryManagerAddress = 0x14;
        private const byte BatteryAddress = 0x16;

        private class Bridge
        {
            public bool IsOpen;
            public byte TouchRegister;
            public readonly Dictionary<byte, byte[]> TouchRegisters = new Dictionary<byte, byte[]>();
            public readonly byte[][][] Gpio = new byte[2][][];     // [flash/runtime][dir/val/mode]
        }

        // The battery's registers (SMBus commands): present and charging, 80 %, 25.0 degC, ...
        private static readonly Dictionary<byte, ushort> BatteryRegisters = new Dictionary<byte, ushort>
        {
            { 0x08, 2980 },     // temperature [0.1 K]
            { 0x0A, 500 },      // current [mA]
            { 0x0C, 1 },        // max error [%]
            { 0x0D, 80 },       // relative state of charge [%]
            { 0x10, 5000 },     // full charge capacity [mAh]
            { 0x16, 0x0000 },   // battery status (alarm bits in the high byte)
            { 0x17, 10 },       // cycle count
        };
        private const ushort BatterySystemState = 0x0011;   // bit 0: battery 1 present, bit 4: charging

        private static readonly Bridge[] Bridges = { new Bridge(), new Bridge() };
        private static readonly object Lock = new object();

        /// <summary>
        /// A fixed text; it does not report the version of any installed library.
        /// </summary>
        public static string M_Mcp2221_GetLibraryVersion() => "stand-in 1.0";

        /// <summary>
        /// This ignores vid and pid and always reports the two simulated bridges, whereas the real
        /// library counts only the attached devices that match the given VID and PID.
        /// </summary>
        public static int M_Mcp2221_GetConnectedDevices(uint vid, uint pid, ref uint noOfDevs)
        {
            noOfDevs = (uint)Bridges.Length;
            return M_E_NO_ERR;
        }

        public static IntPtr M_Mcp2221_OpenByIndex(uint vid, uint pid, uint index)
        {
            if (index >= Bridges.Length)
            {
                return IntPtr.Zero;
            }
            lock (Lock)
            {
                Bridges[index].IsOpen = true;
            }
            return new IntPtr(index + 1);
        }

        public static int M_Mcp2221_Close(IntPtr handle)
        {
            lock (Lock)
            {
                Bridge bridge = Get(handle);
                if (bridge == null)
                {
                    return ErrorInvalidHandle;
                }
                bridge.IsOpen = false;
                return M_E_NO_ERR;
            }
        }

        public static string M_Mcp2221_GetManufacturerDescriptor(IntPtr handle) => Get(handle) == null ? string.Empty : "MCP2221 stand-in";
        public static string M_Mcp2221_GetProductDescriptor(IntPtr handle) => Get(handle) == null ? string.Empty : "MCP2221 USB-I2C bridge";
        public static string M_Mcp2221_GetFactorySerialNumber(IntPtr handle) => Get(handle) == null ? string.Empty : ((long)handle).ToString("0000000000");
        public static string M_Mcp2221_GetHardwareRevision(IntPtr handle) => Get(handle) == null ? string.Empty : "A.6";
        public static string M_Mcp2221_GetSerialNumberDescriptor(IntPtr handle) => M_Mcp2221_GetFactorySerialNumber(handle);

        /// <summary>
        /// Any speed is accepted and none of it is kept. The real call sets the I2C bus speed of
        /// the bridge.
        /// </summary>
        public static int M_Mcp2221_SetSpeed(IntPtr handle, uint speed) => Get(handle) == null ? ErrorInvalidHandle : M_E_NO_ERR;

        public static int M_Mcp2221_I2cCancelCurrentTransfer(IntPtr handle) => Get(handle) == null ? ErrorInvalidHandle : M_E_NO_ERR;

        /// <summary>Touch panel: the first byte selects a register, the rest is written to it.</summary>
        public static int M_Mcp2221_I2cWrite(IntPtr handle, uint bytesToWrite, byte slaveAddress, byte use7bitAddress, byte[] i2cTxData)
        {
            lock (Lock)
            {
                Bridge bridge = Get(handle);
                if (bridge == null)
                {
                    return ErrorInvalidHandle;
                }
                if (bridge != Bridges[0] || slaveAddress != TouchPanelAddress || bytesToWrite == 0)
                {
                    return ErrorNoAcknowledge;
                }
                bridge.TouchRegister = i2cTxData[0];
                if (bytesToWrite > 1)
                {
                    byte[] value = new byte[bytesToWrite - 1];
                    Array.Copy(i2cTxData, 1, value, 0, value.Length);
                    bridge.TouchRegisters[bridge.TouchRegister] = value;
                }
                return M_E_NO_ERR;
            }
        }

        /// <summary>Touch panel: reads the selected register (zeros until written).</summary>
        public static int M_Mcp2221_I2cRead(IntPtr handle, uint bytesToRead, byte slaveAddress, byte use7bitAddress, byte[] i2cRxData)
        {
            lock (Lock)
            {
                Bridge bridge = Get(handle);
                if (bridge == null)
                {
                    return ErrorInvalidHandle;
                }
                if (bridge != Bridges[0] || slaveAddress != TouchPanelAddress)
                {
                    return ErrorNoAcknowledge;
                }
                bridge.TouchRegisters.TryGetValue(bridge.TouchRegister, out byte[] value);
                for (int i = 0; i < bytesToRead; i++)
                {
                    i2cRxData[i] = value != null && i < value.Length ? value[i] : (byte)0;
                }
                return M_E_NO_ERR;
            }
        }

        /// <summary>Battery: one 16-bit register, little endian.</summary>
        public static int M_Mcp2221_SmbusReadWord(IntPtr handle, byte slaveAddress, byte use7bitAddress, byte usePec, byte command, byte[] readData)
        {
            // This ignores usePec and use7bitAddress and takes no lock, whereas the real library
            // applies both flags to the transfer on the bus.
            Bridge bridge = Get(handle);
            if (bridge == null)
            {
                return ErrorInvalidHandle;
            }
            if (bridge != Bridges[1])
            {
                return ErrorNoAcknowledge;
            }
            ushort value;
            if (slaveAddress == BatteryManagerAddress)
            {
                value = BatterySystemState;
            }
            else if (slaveAddress != BatteryAddress || !BatteryRegisters.TryGetValue(command, out value))
            {
                return ErrorNoAcknowledge;
            }
            readData[0] = (byte)(value & 0xFF);
            readData[1] = (byte)(value >> 8);
            return M_E_NO_ERR;
        }

        public static int M_Mcp2221_GetGpioSettings(IntPtr handle, byte whichToGet, byte[] pinDirections, byte[] outputValues, byte[] pinFunctions)
        {
            lock (Lock)
            {
                Bridge bridge = Get(handle);
                if (bridge == null || whichToGet > M_RUNTIME_SETTINGS)
                {
                    return ErrorInvalidHandle;
                }
                byte[][] stored = bridge.Gpio[whichToGet] ?? new[] { new byte[4], new byte[4], new byte[4] };
                Array.Copy(stored[0], pinDirections, 4);
                Array.Copy(stored[1], outputValues, 4);
                Array.Copy(stored[2], pinFunctions, 4);
                return M_E_NO_ERR;
            }
        }

        public static int M_Mcp2221_SetGpioSettings(IntPtr handle, byte whichToSet, byte[] pinDirections, byte[] outputValues, byte[] pinFunctions)
        {
            lock (Lock)
            {
                Bridge bridge = Get(handle);
                if (bridge == null || whichToSet > M_RUNTIME_SETTINGS)
                {
                    return ErrorInvalidHandle;
                }
                bridge.Gpio[whichToSet] = new[] { (byte[])pinDirections.Clone(), (byte[])outputValues.Clone(), (byte[])pinFunctions.Clone() };
                return M_E_NO_ERR;
            }
        }

        public static int M_Mcp2221_SetInterruptEdgeSetting(IntPtr handle, byte whichToSet, byte interruptPinMode) =>
            Get(handle) == null || whichToSet > M_RUNTIME_SETTINGS ? ErrorInvalidHandle : M_E_NO_ERR;

        private static Bridge Get(IntPtr handle)
        {
            long index = (long)handle - 1;
            return index >= 0 && index < Bridges.Length && Bridges[index].IsOpen ? Bridges[index] : null;
        }
    }
}
