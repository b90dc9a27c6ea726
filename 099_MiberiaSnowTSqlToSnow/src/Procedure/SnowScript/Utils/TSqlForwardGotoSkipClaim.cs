/*
 * Holds case-insensitive sets of label names that sort forward GOTO targets into kinds (region
 * tail, if/else section, exit section, fall-through section), plus a set of region tails marked
 * rewritten. Each lookup first strips one pair of surrounding double quotes from the queried name,
 * and null or empty names never match. The nested serializer writes the five label sets in a fixed
 * order and reads them back in that order. It reads into a fresh empty claim from None.
 */
using Zenletia.Common.Serialization;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils
{
    public class TSqlForwardGotoSkipClaim
    {
        /// <summary>
        /// Starts the if/else and exit section sets empty. Later callers can fill them because the
        /// sets are mutable.
        /// </summary>
        public TSqlForwardGotoSkipClaim(HashSet<string> labels, HashSet<string> regionTailLabels)
            : this(labels, regionTailLabels, NewSet(), NewSet())
        {
        }

        /// <summary>
        /// Not a constructor argument, so a copy or deserialized claim must set or fill it
        /// explicitly.
        /// </summary>
        public HashSet<string> FallThroughSectionLabels { get; init; } = NewSet();

        public IReadOnlyList<TSqlLocalVariableDeclare> JumpedDeclarations { get; init; } =
            Array.Empty<TSqlLocalVariableDeclare>();

        public HashSet<string> RewrittenRegionTailGuards { get; } = NewSet();

        public TSqlForwardGotoSkipClaim(
            HashSet<string> labels,
            HashSet<string> regionTailLabels,
            HashSet<string> ifElseSectionLabels,
            HashSet<string> exitSectionLabels)
        {
            // The caller's sets are stored by reference, not copied, so changes made outside show
            // up in this claim.
            Labels = labels;
            RegionTailLabels = regionTailLabels;
            IfElseSectionLabels = ifElseSectionLabels;
            ExitSectionLabels = exitSectionLabels;
        }

        /// <summary>A new empty claim on each access.</summary>
        public static TSqlForwardGotoSkipClaim None => new TSqlForwardGotoSkipClaim(NewSet(), NewSet());

        public HashSet<string> Labels { get; }

        public HashSet<string> RegionTailLabels { get; }

        public HashSet<string> IfElseSectionLabels { get; }

        public HashSet<string> ExitSectionLabels { get; }

        /// <summary>
        /// Only the main label set counts; a claim with kind sets filled but no labels is still
        /// empty.
        /// </summary>
        public bool IsEmpty => Labels.Count == 0;

        /// <summary>
        /// Builds independent set copies. RewrittenRegionTailGuards starts empty in the copy and
        /// JumpedDeclarations falls back to the empty array.
        /// </summary>
        public TSqlForwardGotoSkipClaim CopyLabels()
        {
            return new TSqlForwardGotoSkipClaim(
                CopySet(Labels),
                CopySet(RegionTailLabels),
                CopySet(IfElseSectionLabels),
                CopySet(ExitSectionLabels))
            { FallThroughSectionLabels = CopySet(FallThroughSectionLabels) };
        }

        public bool ContainsLabel(string name)
        {
            return Contains(Labels, name);
        }

        public bool IsRegionTail(string name)
        {
            return Contains(RegionTailLabels, name);
        }

        public bool IsIfElseSection(string name)
        {
            return Contains(IfElseSectionLabels, name);
        }

        public bool IsExitSection(string name)
        {
            return Contains(ExitSectionLabels, name);
        }

        public bool IsFallThroughSection(string name)
        {
            return Contains(FallThroughSectionLabels, name);
        }

        public void MarkRegionTailRewritten(string name)
        {
            // Stores the unquoted spelling, so marking "\"Tail\"" makes
            // IsRegionTailRewritten("tail") true.
            var comparableName = ComparableLabel(name);
            if (comparableName is null || comparableName.Length == 0) { return; }
            RewrittenRegionTailGuards.Add(comparableName);
        }

        public bool IsRegionTailRewritten(string name)
        {
            return Contains(RewrittenRegionTailGuards, name);
        }

        public static bool SameSpelling(string left, string right)
        {
            var leftName = ComparableLabel(left);
            var rightName = ComparableLabel(right);
            // Empty names never match each other. For example, SameSpelling("\"A\"", "a") is true,
            // while SameSpelling("", "") is false.
            return leftName.Length > 0 &&
                   string.Equals(leftName, rightName, StringComparison.OrdinalIgnoreCase);
        }

        public static HashSet<string> NewSet()
        {
            return new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        }

        private static HashSet<string> CopySet(IEnumerable<string> set)
        {
            return new HashSet<string>(set, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The queried name is unquoted, but stored entries are compared exactly as they were
        /// added, ignoring case.
        /// </summary>
        private static bool Contains(HashSet<string> set, string name)
        {
            var comparableName = ComparableLabel(name);
            return comparableName is not null
                   && comparableName.Length > 0
                   && set.Contains(comparableName);
        }

        private static string ComparableLabel(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return string.Empty;
            }

            // A lone quote character (length 1) is kept as is. An input of two quotes becomes the
            // empty string, which Contains then rejects.
            if (name.Length >= 2 && name.StartsWith('"') && name.EndsWith('"'))
            {
                return name.Substring(1, name.Length - 2);
            }

            return name;
        }

        [ExportAttribute(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        class TSqlForwardGotoSkipClaimSerializer : SerializerDelegate<TSqlForwardGotoSkipClaim>
        {
            public override long Key => 639439493500000002;

            protected override TSqlForwardGotoSkipClaim CreateObject(SerializerContext ctx)
            {
                // Each read gets its own empty instance because None builds a new claim on every
                // access.
                return None;
            }

            protected override void Serialize(TSqlForwardGotoSkipClaim node, SerializerContext ctx)
            {
                // The write order must match the read order in Deserialize, since values are read
                // back by position.
                ctx.Write(node.Labels);
                ctx.Write(node.RegionTailLabels);
                ctx.Write(node.IfElseSectionLabels);
                ctx.Write(node.ExitSectionLabels);
                ctx.Write(node.FallThroughSectionLabels);
            }

            protected override void Deserialize(TSqlForwardGotoSkipClaim node, SerializerContext ctx)
            {
                // UnionWith fills the target set, so it keeps its case-insensitive comparer
                // whatever comparer the read set carries.
                node.Labels.UnionWith((HashSet<string>)ctx.Read());
                node.RegionTailLabels.UnionWith((HashSet<string>)ctx.Read());
                node.IfElseSectionLabels.UnionWith((HashSet<string>)ctx.Read());
                node.ExitSectionLabels.UnionWith((HashSet<string>)ctx.Read());
                node.FallThroughSectionLabels.UnionWith((HashSet<string>)ctx.Read());
            }
        }
    }
}
