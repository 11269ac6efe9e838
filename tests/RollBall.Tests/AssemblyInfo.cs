// The engine stand-in is one static world: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class TestAssemblyInit
{
    // AndroidJavaClass looks among loaded assemblies: load the SDK stand-in, which no test names directly.
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void LoadSdk() => System.Reflection.Assembly.Load("CloudSdk");
}
