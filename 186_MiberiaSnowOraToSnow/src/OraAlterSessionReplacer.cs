/*
 * Converts Oracle ALTER SESSION statements for Snowflake. A single assignment to an NLS date or
 * time format parameter becomes a pair of assignments to the matching Snowflake input and output
 * format parameters. NLS_NUMERIC_CHARACTERS is commented out with its own issue. Every other form
 * is commented out, flagged with an EWI and marked as an invalid top-level object.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export(ConversionDirectionName.Ora2Snow, typeof(IExtensibleAstDelegate))]
    public class OraAlterSessionReplacer : OraTopLevelQueryReplaceAstDelegate<OraAlterSessionStatement, OraAlterSessionStatement>
    {
        private const string NlsDateFormat = "NLS_DATE_FORMAT";
        private const string NlsTimestampFormat = "NLS_TIMESTAMP_FORMAT";
        private const string NlsTimestampTzFormat = "NLS_TIMESTAMP_TZ_FORMAT";
        private const string NlsTimeFormat = "NLS_TIME_FORMAT";
        private const string DateInputFormat = "DATE_INPUT_FORMAT";
        private const string DateOutputFormat = "DATE_OUTPUT_FORMAT";
        private const string TimestampInputFormat = "TIMESTAMP_INPUT_FORMAT";
        private const string TimestampOutputFormat = "TIMESTAMP_OUTPUT_FORMAT";
        private const string TimestampTzOutputFormat = "TIMESTAMP_TZ_OUTPUT_FORMAT";
        private const string TimeInputFormat = "TIME_INPUT_FORMAT";
        private const string TimeOutputFormat = "TIME_OUTPUT_FORMAT";
        private const string NlsNumericCharacters = "NLS_NUMERIC_CHARACTERS";
        /// <summary>
        /// Matches parameter names case-insensitively. NLS_TIMESTAMP_FORMAT and
        /// NLS_TIMESTAMP_TZ_FORMAT both map to the same timestamp input parameter, but each has its
        /// own output parameter.
        /// </summary>
        private static readonly Dictionary<string, (string InputFormat, string OutputFormat)> NlsFormatParameterMap = new(StringComparer.OrdinalIgnoreCase)
        {
            [NlsDateFormat] = (DateInputFormat, DateOutputFormat),
            [NlsTimestampFormat] = (TimestampInputFormat, TimestampOutputFormat),
            [NlsTimestampTzFormat] = (TimestampInputFormat, TimestampTzOutputFormat),
            [NlsTimeFormat] = (TimeInputFormat, TimeOutputFormat),
        };

        protected override bool ReplaceTopLevel(OraAlterSessionStatement node, OraToSnowContext ctx, out OraAlterSessionStatement result)
        {
            // The SET clause shape is tested on the original node from the context, while the
            // commenting-out paths act on the node that was passed in.
            if (((OraAlterSessionStatement)ctx.OriginalNode).SessionOption is OraAlterSessionSetClause setClause &&
                setClause.SetOption is OraParameterAssignOption originalAssignOption &&
                TryTransformAlterSession(node, originalAssignOption, ctx, out var transformed))
            {
                result = transformed;
                return true;
            }

            // Fallback for anything the transform rejects. It still returns true, so the statement
            // is replaced by its commented-out, invalid-marked form rather than left untouched.
            result = node;
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.CommandCommentedOut);
            Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter.CommentOut(ctx.ItemInstance, result);
            Decorations.SetInvalidTopLevelObject(ctx.ItemInstance, result);
            return true;
        }

        private bool TryTransformAlterSession(
            OraAlterSessionStatement node,
            OraParameterAssignOption originalAssignOption,
            OraToSnowContext ctx,
            out OraAlterSessionStatement result)
        {
            // Only one assignment of the form name = value is handled, so a list with two
            // parameters falls through to the generic comment-out path.
            if (originalAssignOption.SetClauseList.Count == 1 &&
                originalAssignOption.SetClauseList.First is SqlEql originalVariableAssignment)
            {
                // A left side that is not a plain name yields an empty string. That string matches
                // neither the map nor NLS_NUMERIC_CHARACTERS, so the method returns false.
                var parameter = originalVariableAssignment.Left is SqlExprName variableName
                    ? variableName.GetName(NameFormat.AllNames)
                    : string.Empty;

                if (NlsFormatParameterMap.TryGetValue(parameter, out var formatSessionParameters))
                {
                    result = TransformAlterSessionWithFormatSessionParameter(
                        originalVariableAssignment,
                        formatSessionParameters.InputFormat,
                        formatSessionParameters.OutputFormat);
                    return true;
                }

                if (parameter.Equals(NlsNumericCharacters, StringComparison.OrdinalIgnoreCase))
                {
                    // Unlike the fallback, this path comments the statement out without marking it
                    // as an invalid top-level object.
                    result = node;
                    Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter.CommentOut(ctx.ItemInstance, node);
                    EwiProcessor.AddEwiDecoration(result, ctx, IssueName.OraAlterSessionParameterCommentedOut);
                    return true;
                }
            }

            result = null;
            return false;
        }

        private static OraAlterSessionStatement TransformAlterSessionWithFormatSessionParameter(
            SqlEql originalVariableAssignment,
            string inputFormatParameter,
            string outputFormatParameter)
        {
            SqlExpr value = originalVariableAssignment.Right;
            // The input-format assignment gets the value with its right-side comments cleared,
            // while the output-format assignment keeps the original value. If clearing does not
            // produce an SqlExpr, the original value is used in both assignments.
            SqlExpr clearedValue = value as ICompound is ICompound valueCompound &&
                Common.NodeCommentsNatives.Instance
                    .ClearCommentsAtPosition(valueCompound, CommentPos.Right) is SqlExpr copyCommentsCopy
                ? copyCommentsCopy
                : value;

            // For example, NLS_DATE_FORMAT = 'YYYY-MM-DD' becomes DATE_INPUT_FORMAT =
            // 'YYYY-MM-DD', DATE_OUTPUT_FORMAT = 'YYYY-MM-DD', with input first and output second.
            var bulilOptionsList = new List<SqlExpr>
            {
                BaseReplaceAstDelegate<OraAlterSessionStatement, OraAlterSessionStatement, OraToSnowContext>.Sql
                    .Eql(Sql.SingleNameExpr(inputFormatParameter), clearedValue),
                BaseReplaceAstDelegate<OraAlterSessionStatement, OraAlterSessionStatement, OraToSnowContext>.Sql
                    .Eql(Sql.SingleNameExpr(outputFormatParameter), value),
            };

            var parameterAssign = Ora.ParameterAssignOption(bulilOptionsList);
            var setClause = Ora.AlterSessionSetClause(parameterAssign);

            return Ora.AlterSessionStatement(setClause);
        }
    }
}
