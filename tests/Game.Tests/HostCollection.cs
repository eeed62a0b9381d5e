using Xunit;

// The engine stand-in is static, so tests that play scenes run one after another.
[CollectionDefinition("Host", DisableParallelization = true)]
public class HostCollection { }
