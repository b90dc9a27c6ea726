/*
 * Holds an ordered list of labels for each try block, and a nested serializer writes and reads it.
 * The serializer is exported as an ISerializerDelegate. Reading starts from the empty set made by
 * CreateObject and appends each list it reads to TryLists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Decoration value for T-SQL TRY...END TRY bodies: holds, per try block, the
/// ordered list of block labels. A nested serializer persists it.
/// </summary>
public sealed class TSqlTryExitLabelCandidateSet
{
    public List<List<string>> TryLists { get; private set; } = new List<List<string>>();

    public TSqlTryExitLabelCandidateSet()
    {
    }

    public TSqlTryExitLabelCandidateSet(List<List<string>> tryLists)
    {
        TryLists = tryLists;
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    private class TSqlTryExitLabelCandidateSetSerializer : SerializerDelegate<TSqlTryExitLabelCandidateSet>
    {
        /// <summary>Do not change: it is the persisted-index key.</summary>
        public override long Key => 639675000000000002L;

        protected override TSqlTryExitLabelCandidateSet CreateObject(SerializerContext ctx)
            => new TSqlTryExitLabelCandidateSet();

        protected override void Serialize(TSqlTryExitLabelCandidateSet node, SerializerContext ctx)
        {
            // Layout is the count of lists, then for each list its label count followed by its
            // labels; for example [[a, b], [c]] writes 2, 2, a, b, 1, c.
            ctx.Write(node.TryLists.Count);
            foreach (List<string> labels in node.TryLists)
            {
                ctx.Write(labels.Count);
                foreach (string label in labels)
                {
                    ctx.Write(label);
                }
            }
        }

        protected override void Deserialize(TSqlTryExitLabelCandidateSet node, SerializerContext ctx)
        {
            // Reading stops at the first count that is not an int, and the lists already appended
            // are kept.
            if (!(ctx.Read() is int setCount)) return;
            for (int i = 0; i < setCount; i++)
            {
                if (!(ctx.Read() is int count)) return;
                List<string> labels = new List<string>(count);
                for (int j = 0; j < count; j++)
                {
                    // A value that is not a string is skipped, so a list can come back shorter
                    // than its count.
                    if (ctx.Read() is string label) labels.Add(label);
                }
                node.TryLists.Add(labels);
            }
        }
    }
}
