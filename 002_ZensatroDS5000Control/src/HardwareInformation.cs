using System.Linq;

namespace Zensatro.DS5000Control
{
    /// <summary>
    /// 接続中ハードウェアの情報
    /// </summary>
    internal class HardwareInformation
    {
        public HardwareInformation(HardwareKind kind, bool isConnected, double samplingFrequency,
            HardwareChannelInformation channelInformation, DS50FrameInformation[] frames)
        {
            ChannelInformation = channelInformation;
            Frames = frames;
        }

        public HardwareChannelInformation ChannelInformation { get; }

        public DS50FrameInformation[] Frames { get; }

        /// <summary>
        /// The slowest frame limits the sampling frequency of the whole chain (range × 2.56).
        /// </summary>
        public double LimitSamplingFrequency
        {
            get { return Frames.Length > 0 ? DS5000ControlMethods.ToSampleFrequency(Frames.Min(frame => frame.MaxFrequencyRange)) : 0.0; }
        }

        /// <summary>
        /// A chain whose frequency range goes above 40 kHz is the 100 kHz system.
        /// </summary>
        public HardwareSystemKind HardwareSystemKind
        {
            get
            {
                if (Frames.Length == 0)
                {
                    return HardwareSystemKind.None;
                }
                return Frames.Min(frame => frame.MaxFrequencyRange) > 40000 ? HardwareSystemKind.System100kHz : HardwareSystemKind.System40kHz;
            }
        }
    }

    /// <summary>
    /// 接続中ハードウェアのチャンネル情報(全フレーム通し番号)
    /// </summary>
    internal class HardwareChannelInformation
    {
        public HardwareChannelInformation(int inputChannelCount, HardwareInputSetting inputSetting,
            int externalChannelCount, HardwareExternalSetting externalSetting, int mountedExternalChannelCount)
        {
            // Before the first SetInputCondition there is no stored input setting; every channel
            // then has the default of a new channel setting, which is enabled.
            InputChannels = new InputChannel[inputChannelCount];
            for (int i = 0; i < inputChannelCount; i++)
            {
                InputChannels[i] = new InputChannel { Enabled = inputSetting == null || inputSetting.Channels[i].Enabled == OnOff.On };
            }

            ExternalChannels = new ExternalChannel[externalChannelCount];
            for (int i = 0; i < externalChannelCount; i++)
            {
                ExternalChannels[i] = new ExternalChannel { Type = externalSetting.Channels[i].Type };
            }
        }

        public InputChannel[] InputChannels { get; }

        public ExternalChannel[] ExternalChannels { get; }

        public int EnabledInputChannelCount
        {
            get { return InputChannels.Count(channel => channel.Enabled); }
        }

        public int EnabledRevolutionChannelCount
        {
            get { return ExternalChannels.Count(channel => channel.Type == ExternalChannelType.Revolution); }
        }

        internal class InputChannel
        {
            public bool Enabled { get; set; }
        }

        internal class ExternalChannel
        {
            public ExternalChannelType Type { get; set; }
        }
    }
}
