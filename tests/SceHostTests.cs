using System.Collections;
using System.Collections.Generic;
using OBKServer;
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
            foreach (IAction action in (IEnumerable)plugin.Actions)
            {
                ActionSink.Advise(action).Changed += (key, prop, value) => received.Add(key + " " + prop + " " + value);
            }

            plugin.Actions.UpdateState();

            received.Sort();
            Assert.Equal(new[]
            {
                "plugin::torrilix::header::show ActionPropKeyVisible True",
                "plugin::torrilix::help::show ActionPropKeyVisible True"
            }, received);
        }
    }
}
