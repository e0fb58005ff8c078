/*
 * Checks that TrayIconMenuActivation reports its current state to each new subscriber, turns off
 * while a Deactivate handle is alive, and turns back on once it is disposed.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace DeepL.Views.TrayIcon.Tests
{
    public class TrayIconMenuActivationTests
    {
        [Fact]
        public void MenuIsEnabledUntilDeactivatedAndAgainWhenTheHandleIsDisposed()
        {
            var activation = new TrayIconMenuActivation();
            var states = new List<bool>();
            // Subscribing records the current state at once, before any deactivation.
            activation.ObserveActivation.Subscribe(states.Add);
            Assert.Equal(new[] { true }, states);

            var handle = activation.Deactivate();
            Assert.Equal(new[] { true, false }, states);

            handle.Dispose();
            Assert.Equal(new[] { true, false, true }, states);
        }

        [Fact]
        public void LateSubscriberGetsTheCurrentStateAtOnce()
        {
            var activation = new TrayIconMenuActivation();
            // Subscribing inside the using block shows that a late subscriber gets false, not the
            // initial true.
            using (activation.Deactivate())
            {
                var states = new List<bool>();
                activation.ObserveActivation.Subscribe(states.Add);
                Assert.Equal(new[] { false }, states);
            }
        }
    }
}
