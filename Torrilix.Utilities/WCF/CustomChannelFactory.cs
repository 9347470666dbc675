using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Threading;

namespace Torrilix.Utilities.WCF
{
    /// <summary>
    /// A channel factory whose endpoint (address and binding) comes from the given configuration
    /// file instead of the process's own configuration, so a plug-in can ship its endpoint in a
    /// "&lt;assembly&gt;.dll.config" beside itself.
    /// </summary>
    /// <remarks>
    /// The file holds an ordinary &lt;system.serviceModel&gt; section: a &lt;client&gt; endpoint whose
    /// <c>contract</c> is the contract's ConfigurationName and whose <c>binding</c> /
    /// <c>bindingConfiguration</c> name an entry under &lt;bindings&gt;. The endpoint's
    /// behaviorConfiguration is not applied.
    /// </remarks>
    public class CustomChannelFactory<T> : ChannelFactory<T>
    {
        /// <param name="endpointConfigurationName">
        /// "*": the file's one endpoint of this contract is taken.
        /// </param>
        /// <param name="configurationFilePath">The configuration file to read.</param>
        public CustomChannelFactory(string endpointConfigurationName, string configurationFilePath)
            : base(LoadEndpoint(endpointConfigurationName, configurationFilePath))
        {
            Endpoint.Behaviors.Add(new WithoutSynchronizationContext());
        }

        private static ServiceEndpoint LoadEndpoint(string endpointConfigurationName, string configurationFilePath)
        {
            if (endpointConfigurationName == null) throw new ArgumentNullException("endpointConfigurationName");
            if (configurationFilePath == null) throw new ArgumentNullException("configurationFilePath");
            if (!File.Exists(configurationFilePath))
            {
                throw new FileNotFoundException("WCF configuration file not found: " + configurationFilePath, configurationFilePath);
            }

            ContractDescription contract = ContractDescription.GetContract(typeof(T));

            ExeConfigurationFileMap map = new ExeConfigurationFileMap { ExeConfigFilename = configurationFilePath };
            System.Configuration.Configuration configuration =
                ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
            ServiceModelSectionGroup serviceModel = ServiceModelSectionGroup.GetSectionGroup(configuration);
            if (serviceModel == null || serviceModel.Client == null)
            {
                throw new InvalidOperationException("No system.serviceModel client section in " + configurationFilePath);
            }

            List<ChannelEndpointElement> matches = new List<ChannelEndpointElement>();
            foreach (ChannelEndpointElement candidate in serviceModel.Client.Endpoints)
            {
                if (candidate.Contract == contract.ConfigurationName)
                {
                    matches.Add(candidate);
                }
            }
            if (matches.Count != 1)
            {
                throw new InvalidOperationException(string.Format(
                    "{0} client endpoints with contract '{1}' in {2}; exactly one is needed.",
                    matches.Count, contract.ConfigurationName, configurationFilePath));
            }
            ChannelEndpointElement endpoint = matches[0];

            return new ServiceEndpoint(contract, CreateBinding(serviceModel, endpoint, configurationFilePath), new EndpointAddress(endpoint.Address));
        }

        private static Binding CreateBinding(ServiceModelSectionGroup serviceModel, ChannelEndpointElement endpoint, string configurationFilePath)
        {
            BindingCollectionElement bindings = serviceModel.Bindings[endpoint.Binding];
            if (bindings == null)
            {
                throw new InvalidOperationException("Unknown binding '" + endpoint.Binding + "' in " + configurationFilePath);
            }

            Binding binding = (Binding)Activator.CreateInstance(bindings.BindingType);
            if (!string.IsNullOrEmpty(endpoint.BindingConfiguration))
            {
                IBindingConfigurationElement settings = null;
                foreach (IBindingConfigurationElement candidate in bindings.ConfiguredBindings)
                {
                    if (candidate.Name == endpoint.BindingConfiguration)
                    {
                        settings = candidate;
                    }
                }
                if (settings == null)
                {
                    throw new InvalidOperationException("Binding configuration '" + endpoint.BindingConfiguration
                        + "' not found under " + endpoint.Binding + " in " + configurationFilePath);
                }
                settings.ApplyConfiguration(binding);
            }
            return binding;
        }
    }

    /// <summary>
    /// Runs each call of a channel without the caller's synchronization context. Mono's HTTP
    /// client resumes parts of a request on the context it was started on, so a call made from
    /// a WinForms UI thread, which is blocked until the reply is in, can wait on itself until it
    /// times out.
    /// </summary>
    internal class WithoutSynchronizationContext : IEndpointBehavior, IClientMessageInspector
    {
        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            clientRuntime.MessageInspectors.Add(this);
        }

        /// <summary>
        /// Takes the caller's context away for the request; the reply hands it back.
        /// </summary>
        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            return context;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            SynchronizationContext.SetSynchronizationContext((SynchronizationContext)correlationState);
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }
    }
}
