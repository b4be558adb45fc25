/*
 * Tests the update models of DS5000Update with no unit reachable. UpdateModel's status text is
 * checked after a successful and a failed result. MultiFrameMainModel.WaitUpdateResult should give
 * false on a zero timeout or an already cancelled token, and true for an empty list. An own
 * address that does not parse should leave every list empty.
 */
using System;
using System.Diagnostics;
using System.Threading;
using DS5000Update;
using Xunit;

namespace DS5000.Tests
{
    public class UpdateModelTests
    {
        [Fact]
        public void UpdateWindowShowsTheResultText()
        {
            // A new model starts in the updating state, and ShowUpdateResult clears it.
            var model = new UpdateModel(null);
            Assert.True(model.IsUpdating);
            model.ShowUpdateResult(new UpdateInformation[0], true);
            Assert.False(model.IsUpdating);
            Assert.Equal("アップデートに成功しました", model.UpdateStatus);
            // A second result replaces the status text, so one model can show either outcome.
            model.ShowUpdateResult(new UpdateInformation[0], false);
            Assert.Equal("アップデートに失敗しました", model.UpdateStatus);
        }

        [Fact]
        public void ResultWaitEndsFalseOnTimeoutOrCancel()
        {
            // No unit is open, so none ever reports the update done.
            var model = new MultiFrameMainModel(null, "not an address", null, null);
            var items = new[] { new UpdateInformation { IPAddress = "::1", IsDspEnabledUpdate = true } };
            // With a zero timeout and no unit answering, the wait gives false at once.
            Assert.False(model.WaitUpdateResult(items, TimeSpan.Zero, CancellationToken.None));

            var watch = Stopwatch.StartNew();
            // A token that is already cancelled should end the wait well inside the one-minute
            // timeout; the five-second bound checks that.
            Assert.False(model.WaitUpdateResult(items, TimeSpan.FromMinutes(1), new CancellationToken(true)));
            Assert.True(watch.Elapsed < TimeSpan.FromSeconds(5));
            // With nothing to wait for, the result is true even with a zero timeout.
            Assert.True(model.WaitUpdateResult(new UpdateInformation[0], TimeSpan.Zero, CancellationToken.None));
        }

        [Fact]
        public void ListIsEmptyWhenTheOwnAddressIsNotAnAddress()
        {
            var model = new MultiFrameMainModel(null, "not an address", null, null);
            // An own address that does not parse should leave no rows, no selection (-1) and no
            // details, rather than throwing.
            model.UpdateInformation();
            Assert.Empty(model.HardwareInfoItems);
            Assert.Equal(-1, model.SelectedIndex);
            Assert.Empty(model.DetailInfoItems);
        }
    }
}
