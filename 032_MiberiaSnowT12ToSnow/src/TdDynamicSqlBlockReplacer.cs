/*
 * Rewrites parameter markers inside dynamic SQL blocks of stored procedures when a marker names a
 * field of a FOR cursor record. BuildMarkerOperand accepts only a T12ToSnowReplacerContext. It
 * splits the marker with TrySplitRecordField and matches the record against the context's cursor
 * record names through SameIdentifier. The result is a qualified record.field reference, or a host
 * parameter carrying an EWI. Markers that do not qualify return null.
 */
using Miberia.Snow.Common;
using Miberia.Snow.Common.DynamicSql.Replacers;
using System.ComponentModel.Composition;
using Miberia.T12Data.Sql.Ast;
using System;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Script.Ast;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Issues;
using Miberia.Snow.Assessment;
using Zenletia.Common.AST;
using System.Text.RegularExpressions;
using System.Linq;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Class used to replace SqlDynamicSqlBlockExpr that are found inside a Stored Procedure.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdDynamicSqlBlockReplacer:
        DynamicSqlBlockReplacer
    {
        /// <summary>
        /// Both imports allow a default, so either argument can arrive as null; the constructor
        /// only hands them to the base class.
        /// </summary>
        [ImportingConstructor]
        public TdDynamicSqlBlockReplacer(
            [Import(typeof(IProcedureVariableTransformationProvider), AllowDefault = true)] IProcedureVariableTransformationProvider variableTransformationProvider,
            [Import(typeof(IEwiInformationService), AllowDefault = true)] IEwiInformationService ewiInformation)
            : base(variableTransformationProvider, ewiInformation)
        {
        }

        /// <summary>
        /// A marker of the form "record.field" whose record names a FOR cursor record
        /// becomes a qualified reference when the record encloses the block and the field
        /// is a plain identifier; otherwise it becomes a host parameter with an EWI.
        /// </summary>
        protected override SqlExpr BuildMarkerOperand(string markerName, ToSnowContext ctx)
        {
            // Any other context type yields null, so only T12 conversions get the record-field
            // treatment.
            if (ctx is not T12ToSnowReplacerContext tdCtx)
            {
                return null;
            }

            // Both tests must pass: the marker must split into exactly two parts, and the record
            // part must equal, by symbol key, one of the FOR cursor record names known to the
            // context.
            if (!TrySplitRecordField(markerName, out string recordName, out string fieldName) ||
                !tdCtx.ForCursorRecordNames.Exists(name => SameIdentifier(name, recordName)))
            {
                return null;
            }

            // A quoted field such as "\"amt\"" becomes amt here, so the plain-identifier test sees
            // the bare spelling.
            string fieldSpelling = PlainSpelling(fieldName);

            // Example: marker r.amt inside a FOR loop over record r gives the qualified name
            // r.amt, with quotes stripped from both parts; the same marker outside that loop falls
            // through to the host parameter.
            if (IsEnclosingRecord(tdCtx, recordName) && IsPlainIdentifier(fieldSpelling))
            {
                return Sql.QualifiedNameExpr(
                    Sql.SingleNameExpr((SqlIdent)PlainSpelling(recordName)),
                    Sql.SingleNameExpr((SqlIdent)fieldSpelling));
            }

            // The whole marker text, dot included, becomes the host parameter name, and the EWI
            // decoration is attached to that node.
            SqlHostParameterName host = Sql.HostParameterName(Sql.SingleNameExpr((SqlIdent)markerName));
            EwiProcessor.AddEwiDecoration(host, tdCtx, IssueName.Ss2dsFieldReferenceCommentAdded);
            return host;
        }

        private static bool IsEnclosingRecord(T12ToSnowReplacerContext ctx, string recordName)
        {
            foreach (string name in ctx.EnclosingForCursorRecordNames)
            {
                if (SameIdentifier(name, recordName))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Example: "a.b" matches "a" at 0 and "b" at 2, the separator at 1 is '.', and "b" ends at
        /// length 3, so the split succeeds. "a.b.c" gives three matches and "a..b" leaves a gap, so
        /// both fail with empty outputs.
        /// </summary>
        private static bool TrySplitRecordField(string markerName, out string recordName, out string fieldName)
        {
            recordName = string.Empty;
            fieldName = string.Empty;

            MatchCollection parts = RecordFieldParts.Matches(markerName);
            if (parts.Count != 2 || parts[0].Index != 0)
            {
                return false;
            }

            // The index just past the first part must hold the single '.' and be followed directly
            // by the second part.
            int separatorIndex = parts[0].Index + parts[0].Length;
            if (parts[1].Index != separatorIndex + 1
                || markerName[separatorIndex] != '.'
                || parts[1].Index + parts[1].Length != markerName.Length)
            {
                return false;
            }

            recordName = parts[0].Value;
            fieldName = parts[1].Value;
            return true;
        }

        /// <summary>
        /// Names are compared through keys from SqlSymbolKeyFactory, not as raw strings; a null key
        /// for the left name counts as no match.
        /// </summary>
        private static bool SameIdentifier(string left, string right)
        {
            var leftKey = SqlSymbolKeyFactory.Instance.CreateKey(left);
            var rightKey = SqlSymbolKeyFactory.Instance.CreateKey(right);
            return leftKey != null && leftKey.Equals(rightKey);
        }

        /// <summary>
        /// Removes the quotes of a quoted spelling.
        /// </summary>
        private static string PlainSpelling(string name)
        {
            // Only one outer pair of double quotes is removed; a lone quote character is shorter
            // than two and comes back unchanged.
            return name.Length >= 2 && name[0] == '"' && name[name.Length - 1] == '"'
                ? name.Substring(1, name.Length - 2)
                : name;
        }

        /// <summary>
        /// Example: "col_1" and "_x$" pass, while "1col", "a#b" and the empty string fail.
        /// </summary>
        private static bool IsPlainIdentifier(string name)
        {
            return name.Length > 0
                && (char.IsLetter(name[0]) || name[0] == IdentifierChar)
                && name.All(character => char.IsLetterOrDigit(character) || character == '$' || character == IdentifierChar);
        }

        /// <summary>
        /// The underscore allowed in plain identifiers.
        /// </summary>
        private const char IdentifierChar = '_';

        /// <summary>
        /// Matches the parts of a marker name, either unquoted or quoted.
        /// </summary>
        private static readonly Regex RecordFieldParts = new Regex("[\\w#${}:]+|(\"([^\"]+)\")+", RegexOptions.Compiled);
    }
}
