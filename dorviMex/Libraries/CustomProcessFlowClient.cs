/*
 * Builds a ServiceClient whose binding, address and channels all come from a
 * CustomChannelFactory<IService> created for the given configuration file path.
 */
using dorviMex.ProcessFlowServer;
using System.ServiceModel;
using Torrilix.Utilities.WCF;


namespace dorviMex.Libraries
{
    public class CustomProcessFlowClient : ServiceClient 
    {
        private string configurationFilePath;

        public CustomProcessFlowClient(string configurationFilePath)
            : base(new CustomChannelFactory<IService>("*", configurationFilePath).Endpoint.Binding, new CustomChannelFactory<IService>("*", configurationFilePath).Endpoint.Address)
        {
            this.configurationFilePath = configurationFilePath;
        }

        protected override IService CreateChannel()
        {
            // A new factory is built here from the stored path, because the two factories made in
            // the constructor are not kept.
            CustomChannelFactory<IService> factory = new CustomChannelFactory<IService>("*", configurationFilePath);
            return factory.CreateChannel();
        }
    }
}
