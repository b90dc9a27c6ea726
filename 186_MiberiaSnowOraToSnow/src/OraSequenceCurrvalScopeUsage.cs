/*
 * Groups sequence CURRVAL and NEXTVAL occurrences by sequence within one scope. Record turns the
 * sequence name into an identity key with OraSequenceCurrvalCaptureHelper. On the first sighting
 * of a key it creates an OraSequenceCurrvalUsage and appends the key to SequenceOrder, so
 * first-seen order survives next to the unordered dictionary. It then files the occurrence under
 * Nextvals or Currvals. The serializer writes the three collections in order and reads them back
 * into the existing instances.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    public class OraSequenceCurrvalScopeUsage
    {
        /// <summary>
        /// Ordinal comparer: keys differing only in case are separate entries, unlike the
        /// case-insensitive BaseNameUses.
        /// </summary>
        public Dictionary<string, OraSequenceCurrvalUsage> Sequences { get; } =
            new Dictionary<string, OraSequenceCurrvalUsage>(StringComparer.Ordinal);

        /// <summary>
        /// Each key is added once, only when it is new to Sequences, in the order sequences were
        /// first recorded.
        /// </summary>
        public List<string> SequenceOrder { get; } = new List<string>();

        public Dictionary<string, int> BaseNameUses { get; } =
            new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        public void Record(
            OraSeqCurrvalNextvalExpr expr,
            bool isNextval,
            IReadOnlyList<(ICompound Parent, int Index)> path,
            ICompound statement)
        {
            // Two expressions whose names yield the same key share one usage entry and accumulate
            // into its lists.
            string key = OraSequenceCurrvalCaptureHelper.BuildIdentityKey(expr.SequenceName);
            if (!Sequences.TryGetValue(key, out var usage))
            {
                usage = new OraSequenceCurrvalUsage(expr.SequenceName);
                Sequences[key] = usage;
                SequenceOrder.Add(key);
            }
            var occurrence = new OraSequenceCurrvalOccurrence(expr, path, statement);
            // NEXTVAL returns early, so an occurrence lands in exactly one of the two lists.
            if (isNextval)
            {
                usage.Nextvals.Add(occurrence);
                return;
            }
            usage.Currvals.Add(occurrence);
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class OraSequenceCurrvalScopeUsageSerializer : SerializerDelegate<OraSequenceCurrvalScopeUsage>
        {
            public override long Key => 639412233445566792L;

            protected override OraSequenceCurrvalScopeUsage CreateObject(SerializerContext ctx)
            {
                return new OraSequenceCurrvalScopeUsage();
            }

            protected override void Serialize(OraSequenceCurrvalScopeUsage node, SerializerContext ctx)
            {
                ctx.Write(node.Sequences);
                ctx.Write(node.SequenceOrder);
                ctx.Write(node.BaseNameUses);
            }

            protected override void Deserialize(OraSequenceCurrvalScopeUsage node, SerializerContext ctx)
            {
                // The collections are get-only, so entries are copied into the instances from the
                // field initializers, which keeps their comparers.
                var sequences = (IDictionary<string, OraSequenceCurrvalUsage>)ctx.Read();
                foreach (var pair in sequences)
                {
                    node.Sequences[pair.Key] = pair.Value;
                }
                node.SequenceOrder.AddRange((IList<string>)ctx.Read());
                var baseNameUses = (IDictionary<string, int>)ctx.Read();
                foreach (var pair in baseNameUses)
                {
                    node.BaseNameUses[pair.Key] = pair.Value;
                }
            }
        }
    }
}
