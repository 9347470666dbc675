/*
 * Checks that a plug-in's actions report property changes to advised sinks over COM connection
 * points. The first test advises an ActionSink on every action and then runs UpdateState. It
 * records each notification as "key property value" and compares the sorted list. The second test
 * walks the COM enumerators by hand and checks the return codes of Next and the fetched count it
 * writes. Next returns 0 while it fills every requested slot and 1 once it returns fewer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using OBKServer;
using CONNECTDATA = System.Runtime.InteropServices.ComTypes.CONNECTDATA;
using SceHost;
using Xunit;

namespace Enterprise.Tests
{
    public class SceHostTests
    {
        [Fact]
        public void AnAdvisedSinkReceivesPropertyChangedFromThePluginsActionsWhenUpdateStateRuns()
        {
            var plugin = new dorviMex.Plugin();
            plugin.Initialize(new SceApplication());
            var received = new List<string>();
            // Actions is enumerated through the non-generic IEnumerable, so each element is cast
            // to IAction as the loop takes it.
            foreach (IAction action in (IEnumerable)plugin.Actions)
            {
                // Advise connects a new sink to the action and returns it, so the handler is
                // attached to the sink that the action will call.
                ActionSink.Advise(action).Changed += (key, prop, value) => received.Add(key + " " + prop + " " + value);
            }

            plugin.Actions.UpdateState();

            // Sorting makes the assertion independent of the order in which the actions raise
            // their notifications.
            received.Sort();
            Assert.Equal(new[]
            {
                "plugin::torrilix::header::show ActionPropKeyVisible True",
                "plugin::torrilix::help::show ActionPropKeyVisible True"
            }, received);
        }

        [Fact]
        public void AHostEnumeratesAnActionsConnectionPointsAndSinksUntilNextReportsFewerFetched()
        {
            var plugin = new dorviMex.Plugin();
            plugin.Initialize(new SceApplication());
            IAction action = plugin.GetAction("plugin::torrilix::header::show");
            ActionSink.Advise(action);
            // Next writes its fetched count through a pointer, so an int-sized unmanaged block is
            // allocated here and freed in the finally block.
            IntPtr fetched = Marshal.AllocHGlobal(sizeof(int));
            try
            {
                IEnumConnectionPoints points;
                ((IConnectionPointContainer)action).EnumConnectionPoints(out points);
                var point = new IConnectionPoint[1];
                // One point was asked for and one came back, so Next returns 0 and writes 1 as the
                // fetched count.
                Assert.Equal(0, points.Next(1, point, fetched));
                Assert.Equal(1, Marshal.ReadInt32(fetched));
                // The second call finds nothing left, so it returns 1 with a fetched count of 0,
                // which shows the action has exactly one connection point.
                Assert.Equal(1, points.Next(1, new IConnectionPoint[1], fetched));
                Assert.Equal(0, Marshal.ReadInt32(fetched));

                IEnumConnections connections;
                point[0].EnumConnections(out connections);
                var sinks = new List<object>();
                var data = new CONNECTDATA[1];
                // The loop ends on the first call that returns non-zero; that call leaves the
                // fetched count at 0, which is checked below.
                while (connections.Next(1, data, fetched) == 0)
                {
                    sinks.Add(data[0].pUnk);
                }
                // Single fails unless exactly one connection exists: the sink advised above.
                Assert.IsType<ActionSink>(Assert.Single(sinks));
                Assert.Equal(0, Marshal.ReadInt32(fetched));
            }
            finally
            {
                Marshal.FreeHGlobal(fetched);
            }
        }
    }
}
