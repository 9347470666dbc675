/*
 * Builds a service client whose binding and address come from the given configuration file through
 * CustomChannelFactory, and whose channels are made by a new factory over that same file.
 */
using Torrilix.Utilities.WCF;

using RalveVio.ProcessFlow.UI.ProcessFlowServer;

namespace RalveVio.ProcessFlow.UI.Libs
{
    public class CustomProcessFlowClient : RalveVio.ProcessFlow.UI.ProcessFlowServer.ServiceClient
    {
        /// <summary>
        /// Kept so CreateChannel can read the same file again.
        /// </summary>
        private string configurationFilePath;

        /// <summary>
        /// The endpoint is read from the given file, not from the application's config.
        /// </summary>
        public CustomProcessFlowClient(string configurationFilePath)
            : base(new CustomChannelFactory<IService>("*", configurationFilePath).Endpoint.Binding, new CustomChannelFactory<IService>("*", configurationFilePath).Endpoint.Address)
        {
            this.configurationFilePath = configurationFilePath;
        }

        protected override IService CreateChannel()
        {
            CustomChannelFactory<IService> factory = new CustomChannelFactory<IService>("*", configurationFilePath);
            return factory.CreateChannel();
        }
    }
}
