// Written for this build from its caller (DsxJobParameterResolver); the first commit does not hold it.
using System.Collections;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;

public static class ListExtensions
{
    /// <summary>A collection that starts with the given items and can only grow at its end.</summary>
    public sealed class AppendOnlyCollection<T>(params T[] items) : IEnumerable<T>
    {
        private readonly List<T> list = [.. items];

        public IEnumerator<T> GetEnumerator() => list.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
