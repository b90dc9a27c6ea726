using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.Enums;

namespace Snowflake.SnowConvert.EtlToDbt.Models
{
    /// <summary>
    /// Key queues order join keys by integer priority, so keys dequeue in key order rather than
    /// insertion order.
    /// </summary>
    public class SsisJoinerTransformation : JoinerTransformation
    {
        public int NumberOfKeyColumns { get; init; }
        public bool TreatNullAsEqual { get; init; }
        public bool HasValidConfiguration { get; init; } = true;

        public PriorityQueue<string, int> LeftInputKeys { get; } = new();
        public PriorityQueue<string, int> RightInputKeys { get; } = new();

        public Dictionary<string, string> OutputColumnsByTransformationId { get; } = new();
        public Dictionary<string, string> OutputToInputColumnMapping { get; } = new();

        /// <summary>
        /// Runs the base left/right remap first, then rewrites output-column owners that point at
        /// the old upstream.
        /// </summary>
        public override void RemapUpstreamReference(string oldUpstreamId, string newUpstreamId)
        {
            base.RemapUpstreamReference(oldUpstreamId, newUpstreamId);

            // Keys are copied with ToList before the loop because assigning into the dictionary
            // while enumerating it would throw.
            foreach (var p in OutputColumnsByTransformationId
                         .Where(kv => kv.Value == oldUpstreamId)
                         .Select(kv => kv.Key)
                         .ToList())
            {
                OutputColumnsByTransformationId[p] = newUpstreamId;
            }
        }
    }

    /// <summary>
    /// Downstream references are named by which Lookup output the edge starts from: no-match,
    /// error, or the matched output.
    /// </summary>
    public class SsisLookupTransformation : LookupTransformation
    {
        /// <summary>
        /// Suffix appended to the lookup's Name for references through the
        /// no_match output.</summary>
        public const string NoMatchSuffix = "_no_match";

        public const string ErrorOutputGroup = "Lookup Error Output";

        public string? SqlOverrideParam { get; set; }
        public string? NoMatchOutputRefId { get; set; }
        public string? MatchOutputRefId { get; set; }

        /// <summary>
        /// <c>refId</c> of the Lookup&apos;s «Lookup Error Output», or
        /// <c>null</c> when not connected.</summary>
        public string? ErrorOutputRefId { get; set; }
        public SsisLookupNoMatchBehavior NoMatchBehavior { get; set; }
        public SsisLookupCacheType CacheType { get; set; }

        /// <summary>
        /// Connection type declared on the Lookup component, or null when unknown.
        /// </summary>
        public SsisLookupConnectionType? ConnectionType { get; set; }

        /// <summary>
        /// Value of the Lookup&apos;s <c>TreatDuplicateKeysAsError</c> property,
        /// or <c>null</c> when the component didn&apos;t declare it.
        /// </summary>
        public bool? TreatDuplicateKeysAsError { get; set; }

        /// <summary>
        /// Database of the lookup source, when known.
        /// </summary>
        public string? DatabaseName { get; internal set; }

        public string? ConnectionManagerId { get; set; }
        /// <summary>
        /// No-match is tested first, so if the no-match and error refIds are equal the edge
        /// resolves as no-match.
        /// </summary>
        public override string? ResolveReference(Dag.DagEdge<Transformation> edge)
        {
            var sourceNode = edge.From;
            if (edge.TryGetMetadata("SSIS_PATH_START", out var startPath)
                && startPath == NoMatchOutputRefId)
            {
                // For example a lookup named LKP_Cust yields "LKP_Cust_no_match".
                return this.Name + NoMatchSuffix;
            }

            // Error-output path references the «Lookup Error Output» refId.
            if (this.ErrorOutputRefId != null
                && startPath == this.ErrorOutputRefId)
            {
                // For example a lookup named LKP_Cust yields "LKP_Cust_error_output".
                return this.Name + "_error_output";
            }

            // Any other edge, including one without path metadata, resolves to the formatted
            // upstream name.
            return SsisNameUtilities.GetFormattedSsisIdentifier(sourceNode.Element.Name);
        }

        public List<string> JoinToReferenceNames { get; set; } = new();
    }
}
