using Xunit;

// The program's parts are singletons (settings, storage, serial ports, the main form), so the
// tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
