/*
 * Holds groups of object-state sequences in the order a builder added them.
 */
namespace Snowflake.SnowConvert.Testbed.Init;

using Snowflake.SnowConvert.Testbed.State;

internal sealed class FingerprintContext
{
    public FingerprintContext(IReadOnlyList<IEnumerable<ITestbedObjectState>> groups)
    {
        Groups = groups;
    }

    internal IReadOnlyList<IEnumerable<ITestbedObjectState>> Groups { get; }
}

internal sealed class FingerprintContextBuilder
{
    private readonly List<IEnumerable<ITestbedObjectState>> _groups = new();

    public FingerprintContextBuilder Add(IEnumerable<ITestbedObjectState> objects)
    {
        _groups.Add(objects);
        return this;
    }

    public FingerprintContext Build()
    {
        // Copies the list, so later Add calls don't change a built context; each group sequence is
        // kept as given, not enumerated.
        return new(_groups.ToArray());
    }
}
