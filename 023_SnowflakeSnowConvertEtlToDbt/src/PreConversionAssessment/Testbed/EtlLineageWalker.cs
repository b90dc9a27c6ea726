using System.Collections.Generic;
using Snowflake.Etl.AST.Mining;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed
{
    /// <summary>
    /// Walks the dataflow graph upstream from component ports along their links.
    /// </summary>
    public static class EtlLineageWalker
    {
        /// <summary>
        /// Walks upstream (<see cref="EtlDataFlowGraph.TryGetLink"/>) from the feed into
        /// <paramref name="consumer"/>'s <paramref name="column"/> to the first link whose <see cref="EtlMiningLink.SourceKind"/>
        /// intersects <paramref name="terminals"/>. Null when a key has no link or the walk revisits a key. Cycle-safe.
        /// </summary>
        public static EtlMiningLink? Trace(EtlDataFlowGraph graph, IEtlMiningLineageComponent consumer, string column,
            EtlMiningSourceKind terminals)
        {
            var key = consumer.GetMiningFeedKey(column);
            // Guards against cycles: a key seen twice ends the walk with null instead of looping.
            var visited = NewVisitedSet();
            while (key != null && visited.Add(key))
            {
                if (!graph.TryGetLink(key, out var link))
                {
                    return null;
                }

                // Bit test: any overlap between the link's flags and terminals stops the walk.
                if ((link.SourceKind & terminals) != 0)
                {
                    return link;
                }

                key = link.NextKey;
            }

            return null;
        }

        /// <summary>
        /// The upstream port keys starting at <paramref name="key"/>, in chain order, stopped at a port with no link,
        /// an empty next key, or a revisited key.
        /// </summary>
        public static IEnumerable<string> UpstreamKeys(EtlDataFlowGraph graph, string key)
        {
            var visited = NewVisitedSet();
            // Empty and null keys end the chain as well; the first key is yielded even when it has
            // no link.
            while (key != null && key.Length > 0 && visited.Add(key))
            {
                yield return key;
                if (!graph.TryGetLink(key, out var link))
                {
                    yield break;
                }

                key = link.NextKey;
            }
        }

        static HashSet<string> NewVisitedSet() =>
            new HashSet<string>(EtlDataFlowGraph.KeyComparer);
    }
}
