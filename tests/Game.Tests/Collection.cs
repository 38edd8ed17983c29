using Xunit;

// The engine and the game keep their state in statics: the tests run one at a time.
[CollectionDefinition("World", DisableParallelization = true)]
public class WorldCollection { }
