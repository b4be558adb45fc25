/*
 * Runs DS5000Controller with no licence granted and no unit connected. It checks which result
 * codes connection and setting calls return, and the ranges the setters accept. It also covers the
 * static export wrappers, the licence feature and product names, and one cycle of the
 * worker-thread base class. The static constructor places native libraries beside the controller's
 * assembly before any test. Each test disposes its controller in a finally block.
 */
using System.Threading;
using DS5000Control;
using Xunit;
using Zensatro.DS5000Control;
using Zensatro.Licenses.Common;

namespace DS5000.Tests
{
    // The licence dongle stand-in (Lcskpsahs64.dll) refuses every login, so each controller here
    // runs behind a failed licence check and without a unit.
    public class DS5000ControllerTests
    {
        /// <summary>
        /// This runs once, before the class is first used, so the libraries are in place before any
        /// controller loads them.
        /// </summary>
        static DS5000ControllerTests()
        {
            NativeStubs.CopyBeside(typeof(DS5000Controller), "Lcskpsahs64.dll", "Zensatro.Library.DigitalFilter.dll");
        }

        [Fact]
        public void ConnectWithoutLicenceAnswersLicenseErrorAndStaysStopped()
        {
            var controller = new DS5000Controller();
            try
            {
                // The failed licence check comes back as LicenseError rather than an exception.
                Assert.Equal(MeasurementControlResult.LicenseError, controller.ConnectHardware());
                MeasState state = MeasState.None;
                // The state is still Stop after the refused connection.
                controller.GetMeasState(ref state);
                Assert.Equal(MeasState.Stop, state);
                // Settings that go to the unit need a connection.
                Assert.Equal(MeasurementControlResult.HardwareAccessError, controller.SetInputCoupling(0, CouplingKind.Ac));
                // UpdateCondition is refused with its own code, different from the hardware error
                // above.
                Assert.Equal(MeasurementControlResult.SettingChangeDisabledState, controller.UpdateCondition());
            }
            finally
            {
                controller.Dispose();
            }
        }

        [Fact]
        public void ExportCallAnswersTheSameCodeAsTheInstance()
        {
            var controller = DS5000ControllerExport.Create();
            try
            {
                // The export wrapper must return the same code, cast to int, as the instance
                // method.
                Assert.Equal((int)controller.ConnectHardware(), DS5000ControllerExport.ConnectHardware(controller));
            }
            finally
            {
                DS5000ControllerExport.Dispose(controller);
            }
        }

        [Fact]
        public void ConnectFrameCountIsOneOrTwo()
        {
            var controller = new DS5000Controller();
            try
            {
                // Only 1 and 2 are accepted. Both 0 and 3 are rejected.
                Assert.Equal(MeasurementControlResult.InvalidArgument, controller.SetConnectFrameCount(0));
                Assert.Equal(MeasurementControlResult.Success, controller.SetConnectFrameCount(1));
                Assert.Equal(MeasurementControlResult.Success, controller.SetConnectFrameCount(2));
                Assert.Equal(MeasurementControlResult.InvalidArgument, controller.SetConnectFrameCount(3));
            }
            finally
            {
                controller.Dispose();
            }
        }

        [Fact]
        public void TriggerSettersCheckTheirRanges()
        {
            var controller = new DS5000Controller();
            try
            {
                Assert.Equal(MeasurementControlResult.Success, controller.SetInternalTrigSlope(SlopeKind.Plus));
                Assert.Equal(MeasurementControlResult.Success, controller.SetInternalTrigSlope(SlopeKind.Minus));
                // Casting 2 to the enum gives a value outside its named members, and the setter
                // rejects it.
                Assert.Equal(MeasurementControlResult.InvalidArgument, controller.SetInternalTrigSlope((SlopeKind)2));
                Assert.Equal(MeasurementControlResult.Success, controller.SetTriggerSource(TriggerSourceKind.Internal));
                Assert.Equal(MeasurementControlResult.Success, controller.SetTriggerSource(TriggerSourceKind.External));
                Assert.Equal(MeasurementControlResult.InvalidArgument, controller.SetTriggerSource((TriggerSourceKind)2));
                Assert.Equal(MeasurementControlResult.Success, controller.SetInternalTrigLevelPercent(-99));
                // -99 is accepted but 99.5 is not.
                Assert.Equal(MeasurementControlResult.InvalidArgument, controller.SetInternalTrigLevelPercent(99.5));
                Assert.Equal(MeasurementControlResult.Success, controller.SetInternalTrigPosition(-16383));
                // -16383 is accepted but 16384 is not.
                Assert.Equal(MeasurementControlResult.InvalidArgument, controller.SetInternalTrigPosition(16384));
                // Without a unit the external channel count is the maximum, 10.
                Assert.Equal(MeasurementControlResult.Success, controller.SetExternalTrigCh(9));
                // With 10 channels, valid numbers are 0 through 9.
                Assert.Equal(MeasurementControlResult.InvalidArgument, controller.SetExternalTrigCh(10));
            }
            finally
            {
                controller.Dispose();
            }
        }

        [Fact]
        public void MeasurementLengthSettersCheckTheirRanges()
        {
            var controller = new DS5000Controller();
            try
            {
                Assert.Equal(MeasurementControlResult.Success, controller.SetMeasurementTime(1000));
                // A negative time is rejected.
                Assert.Equal(MeasurementControlResult.InvalidArgument, controller.SetMeasurementTime(-0.5));
                Assert.Equal(MeasurementControlResult.Success, controller.SetMeasurementCount(51200000));
                // A count of zero is rejected, while 51200000 is accepted.
                Assert.Equal(MeasurementControlResult.InvalidArgument, controller.SetMeasurementCount(0));
                Assert.Equal(MeasurementControlResult.Success, controller.SetMeasurementMode(MeasMode.Unlimited));
                // Casting 3 to MeasMode gives a value outside the accepted modes.
                Assert.Equal(MeasurementControlResult.InvalidArgument, controller.SetMeasurementMode((MeasMode)3));
            }
            finally
            {
                controller.Dispose();
            }
        }

        [Fact]
        public void LicenceFeatureAndProductNamesComeFromTheResources()
        {
            Assert.Equal("GN-0220", Feature.GN0220.GetName());
            Assert.Equal("EX-4100", Feature.EX4100.GetName());
            // Product names may be Japanese text from the resources.
            Assert.Equal("ギアノイズシリーズ", Product.GearNoise.GetName());
            Assert.Equal("EXAngle", Product.ExAngle.GetName());
        }

        [Fact]
        public void RecordTransmitterThreadRunsItsCycleOnResume()
        {
            using (var sender = new RecordSender())
            {
                // A new worker starts out Suspended.
                Assert.Equal(ThreadProcessingState.Suspended, sender.State);
                sender.Run();
                // The check waits up to 5 seconds for exactly one cycle and a return to Suspended.
                Assert.True(SpinWait.SpinUntil(() => sender.Calls == 1 && sender.State == ThreadProcessingState.Suspended, 5000));
            }
        }

        private sealed class RecordSender : ThreadProcessingBase
        {
            /// <summary>
            /// The worker thread writes this and the test thread polls it, so it is volatile.
            /// </summary>
            public volatile int Calls;

            public RecordSender() : base(ProcessingType.RecordTransmitter) { }

            public void Run() => Resume();

            /// <summary>
            /// The cycle reports not busy and done, and returns 1.
            /// </summary>
            protected override int ThreadCyclicProcessForTransmitter(out bool isBusy, out bool hasDone)
            {
                isBusy = false;
                hasDone = true;
                Calls++;
                return 1;
            }
        }
    }
}
