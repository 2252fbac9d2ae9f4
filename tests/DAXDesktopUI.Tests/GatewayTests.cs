/*
 * Checks the gateway's static track state, and checks that setters on its DAXMgr object reach
 * handlers on its DAXEvents object. Both test classes share the "DAX service" xUnit collection, so
 * their tests run one at a time against the same singleton.
 */
using System.Collections.Generic;
using DAXDesktopUI.APIManager;
using Xunit;

namespace DAXDesktopUI.Tests
{
    [Collection("DAX service")]
    public class GatewayTests
    {
        [Fact]
        public void TrackState_StartsUndecided_ThenKeepsAcceptAndDecline()
        {
            // The expected -1 holds only if no earlier test in the process has stored a track
            // state.
            Assert.Equal(-1, FentetiaGateway.GetTrackState());

            FentetiaGateway.SetTrackState(1);
            Assert.Equal(1, FentetiaGateway.GetTrackState());

            FentetiaGateway.SetTrackState(0);
            Assert.Equal(0, FentetiaGateway.GetTrackState());
        }

        [Fact]
        public void ChangeMadeThroughDAXMgr_ReachesDAXEventsListeners()
        {
            var gateway = FentetiaGateway.Instance;
            var enables = new List<bool>();
            int[] levels = null;
            System.Action<bool> onEnable = v => enables.Add(v);
            System.Action<int[]> onLevels = v => levels = v;
            // The handlers are removed in finally because the singleton outlives this test, and
            // stale handlers would keep writing to these locals.
            gateway.DAXEvents.FentetiaEnableChanged += onEnable;
            gateway.DAXEvents.GEQLevelsChanged += onLevels;
            try
            {
                gateway.DAXMgr.FentetiaEnable = true;
                gateway.DAXMgr.FentetiaEnable = false;
                var sent = new int[20];
                sent[0] = 96;
                sent[19] = -192;
                gateway.DAXMgr.GEQLevels = sent;

                Assert.Equal(new[] { true, false }, enables);
                // Assert.Equal compares arrays element by element, so this passes whether the
                // listener gets the same array or a copy.
                Assert.Equal(sent, levels);
            }
            finally
            {
                gateway.DAXEvents.FentetiaEnableChanged -= onEnable;
                gateway.DAXEvents.GEQLevelsChanged -= onLevels;
            }
        }
    }
}
