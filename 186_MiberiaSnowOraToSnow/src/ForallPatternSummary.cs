/*
 * Gathers the FORALL patterns found in one routine, together with the declarations and counts the
 * conversion needs. AddPattern builds each ForAllPattern from the caller's ForAllInfo and
 * CursorInfo and appends it to the list. Set records the declarations and the supported and
 * unsupported totals. IsDefaultPattern reports whether the routine holds exactly one pattern of
 * the Default kind. The nested serializer persists the pattern list, the declaration items and
 * StatementsBelow in a fixed order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Snow.OraToSnow
{
    public class ForAllPatternSummary
    {
        public ForAllPatternSummary(IList<ForAllPattern> identifiedPatterns, IEnumerable<SqlDeclarationItemWithSemiColon> declarationItems)
        {
            IdentifiedPatterns = identifiedPatterns;
            DeclarationItems = declarationItems;
        }

        /// <summary>
        /// Used by deserialization. It starts with empty lists, so HasPatterns returns false.
        /// </summary>
        public ForAllPatternSummary()
        {
            IdentifiedPatterns = new List<ForAllPattern>();
            DeclarationItems = new List<SqlDeclarationItemWithSemiColon>();
        }

        public IList<ForAllPattern> IdentifiedPatterns { get; set; }

        public IEnumerable<SqlDeclarationItemWithSemiColon> DeclarationItems { get; set; }

        public IEnumerable<ISqlStatement> StatementsBelow { get; set; }

        public int SupportedForallCount { get; set; }

        public int UnsupportedForallCount { get; set; }

        public bool AddPattern(ForAllTransformation forAllTransformation, ref ForAllInfo forAllInfo, ref CursorInfo cursorInfo, IDecorable decorable, bool isFirstInLoop = false)
        {
            // Every added pattern is stored with the transformation passed in.
            var pattern = new ForAllPattern(forAllTransformation, ref forAllInfo, ref cursorInfo, isFirstInLoop);
            // Runs on the same ref CursorInfo, so the cleared fetch-bulk flag reaches the caller
            // and a second pattern from that cursor is not decorated again.
            pattern.PreserveDynamicSqlDecoration(decorable, ref cursorInfo);
            // With a null pattern list the new pattern is discarded, yet the method still returns
            // true.
            IdentifiedPatterns?.Add(pattern);

            return true;
        }

        public bool HasPatterns()
        {
            return IdentifiedPatterns != null && IdentifiedPatterns.Any();
        }

        /// <summary>
        /// Replaces the declaration items and both counts; always returns true.
        /// </summary>
        public bool Set(IList<SqlDeclarationItemWithSemiColon> declarationStatements, int supportedForallCount, int unsupportedForallCount)
        {
            DeclarationItems = declarationStatements;
            SupportedForallCount = supportedForallCount;
            UnsupportedForallCount = unsupportedForallCount;
            return true;
        }

        /// <summary>
        /// True only for exactly one pattern whose transformation is Default. Zero patterns,
        /// several patterns or a null entry give false.
        /// </summary>
        public bool IsDefaultPattern()
        {
            return IdentifiedPatterns?.Count == 1 && IdentifiedPatterns[0]?.ForAllTransformation == ForAllTransformation.Default;
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class ForAllPatternSummarySerializer : SerializerDelegate<ForAllPatternSummary>
        {
            public override long Key
            {
                get
                {
                    return 278166616894792365L;
                }
            }

            protected override ForAllPatternSummary CreateObject(SerializerContext ctx)
            {
                return new ForAllPatternSummary();
            }

            protected override void Deserialize(ForAllPatternSummary node, SerializerContext ctx)
            {
                // Reads in the same order that Serialize writes.
                node.IdentifiedPatterns = (IList<ForAllPattern>)ctx.Read();
                node.DeclarationItems = (IList<SqlDeclarationItemWithSemiColon>)ctx.Read();
                node.StatementsBelow = (IList<ISqlStatement>)ctx.Read();
            }

            protected override void Serialize(ForAllPatternSummary node, SerializerContext ctx)
            {
                ctx.Write(node.IdentifiedPatterns);
                ctx.Write(node.DeclarationItems);
                ctx.Write(node.StatementsBelow);
            }
        }
    }
}
