/*
 * Rewrites Oracle EXTRACT calls whose first argument is a bare part name found in one of three
 * case-insensitive sets. IsApplicable accepts a call whose part is in any of the sets. NewNode
 * then either decorates the call with an issue, rebuilds it through TransformAnsiExtractField, or
 * returns it as is. Each rebuild takes the source after FROM, wraps it in TO_TIMESTAMP_TZ, and
 * emits a new EXTRACT that keeps the original function name and pre-arguments. For DAYOFWEEK, the
 * original call is added to ABS of a TIMEZONE_HOUR extraction built the same way.
 */
namespace Miberia.Snow.OraToSnow.Functions
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using Miberia.AnsiSql.AST;
    using Miberia.Snow.Assessment;
    using Miberia.Snow.Assessment.Decorations;
    using Miberia.Snow.Common;
    using Miberia.Snow.Issues;
    using Miberia.Ora.Sql.Ast;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Composition;
    using Keyword = Miberia.AnsiSql.AST.Keyword;

    /// <summary>
    /// Replaces EXTRACT function name invocations.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraExtractFunctionReplacer :
        OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
    {
        private const string TimezoneHour = "TIMEZONE_HOUR";
        private const string Abs = "ABS";
        private const string ToTimestampTZ = "TO_TIMESTAMP_TZ";
        private const string Extract = "EXTRACT";

        /// <summary>
        /// Parts that NewNode passes to TransformAnsiExtractField. DAY is in this set but matches
        /// none of its branches, so it comes back unchanged.
        /// </summary>
        private static HashSet<string> ExtractPartsToConvert { get; } = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase) {
            Keyword.Day.ToText(), "DAYOFWEEK",
            Keyword.Timezone_Hour.ToText(), Keyword.Timezone_Minute.ToText()
        };
        /// <summary>
        /// Parts that are left in place but get a prefix FunctionTransformed issue whose parameters
        /// are the function name and the part.
        /// </summary>
        private static HashSet<string> ExtractPartsForStub { get; } = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase) {
            Miberia.Ora.Sql.Ast.Keyword.Timezone_abbr.ToText(), Miberia.Ora.Sql.Ast.Keyword.Timezone_region.ToText()
        };
        /// <summary>
        /// These parts pass IsApplicable, but NewNode matches neither of its branches for them and
        /// returns the node untouched.
        /// </summary>
        private static HashSet<string> ExtractPartsFunctionallyEquivalent { get; } = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase) {
            "DIV",
            Keyword.Year.ToText(), Keyword.Hour.ToText(), Keyword.Minute.ToText()
        };

        public override PriorityLevel SCPriority => PriorityLevel.High;
        protected override object SelectionKey => Extract;

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            // The null-conditional chain gives a null name when there is no first argument or when
            // it is not a single name, and then the call is rejected.
            var parameter = node.GetArgumentAt(0)?.GetExpression();
            var name = (parameter as SqlSingleNameExpr)?.GetName(NameFormat.UPPER);
            return name is not null && (
                ExtractPartsToConvert.Contains(name) ||
                ExtractPartsForStub.Contains(name) ||
                ExtractPartsFunctionallyEquivalent.Contains(name));
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            var parameter = node.GetArgumentAt(0)?.GetExpression();
            var name = (parameter as SqlSingleNameExpr)?.GetName(NameFormat.UPPER);

            // Same guard as IsApplicable, so a node that reaches here without a usable part name
            // is returned unchanged.
            if (name is null)
            {
                return node;
            }

            var compoundNode = node as ICompound; 
            SqlExpr result = node;

            // The stub branch only decorates. The result still points at the original node.
            if (ExtractPartsForStub.Contains(name))
            {
                var parameters = new [] { node.GetNodeName(), name };
                ctx.EwiProcessor.AddEwiDecoration(compoundNode!, ctx, IssueName.FunctionTransformed, CommentPos.Prefix, parameters);
            }
            else if (ExtractPartsToConvert.Contains(name))
            {
                result = TransformAnsiExtractField(node, name);
            }

            return result;
        }

        private SqlExpr TransformAnsiExtractField(SqlFunctionExpr node, string fieldName)
        {
            // TIMEZONE_HOUR and TIMEZONE_MINUTE keep their own part name and only get the source
            // wrapped, e.g. EXTRACT(TIMEZONE_MINUTE FROM x) becomes EXTRACT(TIMEZONE_MINUTE FROM
            // TO_TIMESTAMP_TZ(x)).
            if (fieldName.Equals(Keyword.Timezone_Hour.ToText(), StringComparison.OrdinalIgnoreCase))
            {
                return TransformExtractSourceToTimestampTZ(node, fieldName);
            }
            else if (fieldName.Equals(Keyword.Timezone_Minute.ToText(), StringComparison.OrdinalIgnoreCase))
            {
                return TransformExtractSourceToTimestampTZ(node, fieldName);
            }
            else if (fieldName.Equals("DAYOFWEEK", StringComparison.OrdinalIgnoreCase))
            {
                // EXTRACT(DAYOFWEEK FROM x) becomes EXTRACT(DAYOFWEEK FROM x) +
                // ABS(EXTRACT(TIMEZONE_HOUR FROM TO_TIMESTAMP_TZ(x))). The left operand is the
                // original node itself.
                var dayOfWeekRangesAdjust = Sql.FunctionExpr(
                    Sql.SingleNameExpr(Sql.Ident(Abs)),
                    CreateFunctionArgument(
                        Sql.Argument(
                            TransformExtractSourceToTimestampTZ(node, TimezoneHour))));

                return Sql.Plus(node, dayOfWeekRangesAdjust);
            }

            return node;
        }

        private SqlArgumentList CreateFunctionArgument(SqlArgumentBase argument) {
            
            // Wraps a single argument in a sequence with no separating comma, which gives a
            // one-argument list for ABS or TO_TIMESTAMP_TZ.
            var sqlArgument = Sequence.Create(
                new List<SqlArgumentBase> { 
                    argument 
                },
                (SqlComma)null, 
                false);

                                
                return Sql.ArgumentList(sqlArgument);
        }

        private SqlExpr TransformExtractSourceToTimestampTZ(SqlFunctionExpr node, String extractPart)
        {
            // Expects the first argument to be a composite "part FROM source" argument and takes
            // its first FROM post-argument as the source.
            var argument = node.GetArgumentAt<SqlCompositeArgument>(0);
            var source = argument.GetFirstPostArgumentOfType<SqlFromExprPostArgument>().Expr;
            // Strips prefix comments from the source before it is nested inside TO_TIMESTAMP_TZ.
            // The ref parameter lets the call replace the source node.
            NodeCommentsNatives.Instance.CutCommentsAtPositionWithPrune<SqlExpr>(ref source, CommentPos.Prefix);
            
            var timestampTZArgument = Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident(ToTimestampTZ)), CreateFunctionArgument(Sql.Argument(source)));

            List<ISqlPostArgument> postArguments = new List<ISqlPostArgument> { Sql.FromExprPostArgument(timestampTZArgument) };

            // A null or empty part reuses the original field argument. Every caller in this class
            // passes a non-empty name.
            var fieldArgument = String.IsNullOrEmpty(extractPart) 
                ? argument.Argument.Value
                : Sql.Argument(Sql.SingleNameExpr(extractPart));

            // Only the single new FROM post-argument is kept, so any other post-arguments of the
            // original composite argument do not carry over.
            var timestampTZExtractedPartArgumentList = new List<SqlArgumentBase>
            {
                Sql.CompositeArgument(argument.PreArguments, fieldArgument, postArguments.ToSeq()) 
            };

            var argumentList = Sql.ArgumentList(timestampTZExtractedPartArgumentList.ToSeq<SqlArgumentBase, SqlComma>());

            // Reuses the original name node, so the rebuilt call is still EXTRACT as written.
            return Sql.FunctionExpr(node.Name, argumentList);
        }
    }
}
