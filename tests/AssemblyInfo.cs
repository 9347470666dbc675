using Xunit;

// The mediator and the plug-in keep static state, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
