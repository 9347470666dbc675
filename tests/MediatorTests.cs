/*
 * Checks the mediator that joins two colleagues. Messages sent by the header colleague come out on
 * the process-flow client's events, and messages sent by the client come out on the header's.
 * Nothing is delivered once one side is unregistered. Mediator.Instance is a shared singleton, so
 * each test first wires its own pair into it. xUnit builds a new class instance per test, so the
 * fields and the constructor run again for every test.
 */
using System.Collections.Generic;
using dorbeLio;
using Xunit;

namespace Enterprise.Tests
{
    public class MediatorTests
    {
        private readonly ColleagueHeader header = new ColleagueHeader(Mediator.Instance);
        private readonly ColleagueProcessFlowClient client = new ColleagueProcessFlowClient(Mediator.Instance);

        public MediatorTests()
        {
            // Replaces any pair that an earlier test left on the shared instance, so handlers
            // attached by other tests belong to colleagues that are no longer registered.
            Mediator.Instance.ColleagueHeader = header;
            Mediator.Instance.ColleagueProcessFlowClient = client;
        }

        [Fact]
        public void EachKindOfMessageReachesTheOtherSideInBothDirections()
        {
            var atClient = new List<object>();
            var atHeader = new List<object>();
            client.SendEvent += (s, m) => atClient.Add(m);
            client.SendCustomEvent += (s, m) => atClient.Add(m);
            // The client's typed handler records the "DocumentId" entry of the parameters, here 7,
            // while the header's records the message type, so each list shows which part arrived.
            client.SendTypeEvent += (s, t, p) => atClient.Add(p["DocumentId"]);
            header.SendEvent += (s, m) => atHeader.Add(m);
            header.SendCustomEvent += (s, m) => atHeader.Add(m);
            header.SendTypeEvent += (s, t, p) => atHeader.Add(t);

            header.Send(MediatorMessages.HEADER_HAS_CHANGES);
            header.SendCustom("from header");
            header.Send(MediatorMessageTypes.LoadNewDocument, new Dictionary<string, object> { { "DocumentId", 7 } });
            client.Send(MediatorMessages.GET_CONFIGS);
            client.SendCustom("1000000");
            client.Send(MediatorMessageTypes.CreateNewDocumentVersion, new Dictionary<string, object>());

            // Each list holds what the other colleague sent, in sending order, so the order of the
            // sends above matters.
            Assert.Equal(new object[] { MediatorMessages.HEADER_HAS_CHANGES, "from header", 7 }, atClient);
            Assert.Equal(new object[] { MediatorMessages.GET_CONFIGS, "1000000", MediatorMessageTypes.CreateNewDocumentVersion }, atHeader);
        }

        [Fact]
        public void NothingIsDeliveredWhileOnlyOneColleagueIsRegistered()
        {
            int delivered = 0;
            header.SendEvent += (s, m) => delivered++;
            header.SendCustomEvent += (s, m) => delivered++;
            header.SendTypeEvent += (s, t, p) => delivered++;
            client.SendCustomEvent += (s, m) => delivered++;
            // Only the header stays registered, while the client instance still sends. The
            // assertion expects every send, in either direction, to be dropped.
            Mediator.Instance.ColleagueProcessFlowClient = null;

            client.Send(MediatorMessages.GET_CONFIGS);
            client.SendCustom("1000000");
            client.Send(MediatorMessageTypes.LoadNewDocument, new Dictionary<string, object>());
            header.SendCustom("from header");

            Assert.Equal(0, delivered);
        }
    }
}
