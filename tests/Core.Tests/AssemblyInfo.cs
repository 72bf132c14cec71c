using Xunit;

// Test classes run one after another: under Mono 6.8, test classes that first open a MySqlConnection
// at the same moment now and then fail in its type initializer (BadImageFormatException "Method has
// zero rva"), and they all share one database.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
