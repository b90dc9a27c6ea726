/*
 * Rewrites LEAVE-style flow interruptions for Snowflake SQL output. When the statement is
 * decorated with a compound leave flag and the context targets Snowflake Scripting, the flag is
 * declared at the outermost level as a BOOLEAN defaulting to FALSE. The LEAVE then becomes an
 * assignment setting the flag to TRUE, followed by BREAK when the decoration asks for one.
 * Otherwise the base replacer handles it.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Zenletia.Common.AST;
using Miberia.SnowFlake.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow.Procedure
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdToSSLeaveStatementReplacer : SqlLeaveStatementReplacer
    {
        /// <summary>
        /// A null label yields an empty string; otherwise the name keeps its delimiters and is
        /// uppercased and trimmed, so my_block gives MY_BLOCK.
        /// </summary>
        protected override string GetNameFromLabel(SqlName label)
        {
            if (label == null)
            {
                return string.Empty;
            }
            return label.GetName(NameFormat.WithDelimiters).ToUpper().Trim();
        }
        protected override SqlStat NewNode(SqlFlowInterruptionStatement node, ToSnowContext ctx)
        {
            // Decorations and the label are read from the original node when the context holds one
            // of this type.
            var source = ctx.OriginalNode as SqlFlowInterruptionStatement ?? node;
            var flagName = TdDecorations.GetCompoundLeaveFlagName(source, ctx.ItemInstance);
            if (!string.IsNullOrEmpty(flagName) && ctx is T12ToSnowReplacerContext t12Ctx && t12Ctx.ShouldMigrateToSnowScript)
            {
                t12Ctx.AddOutermostDeclarationItem(CreateFlagDeclaration(flagName));
                var trueLiteral = Sql.LiteralExpr(Sql.Literal("TRUE", LiteralKind.Boolean));
                SfAssignStat assignment = Sf.AssignStat(Sql.SimpleName(flagName), trueLiteral);
                // Without the break decoration the bare assignment is returned; with it, the
                // assignment and BREAK are wrapped in one compound statement.
                if (!TdDecorations.GetCompoundLeaveNeedsBreak(source, ctx.ItemInstance))
                {
                    return assignment;
                }
                var assignmentStat = Sf.Stat(assignment, true);
                var breakStat = Sf.Stat(Sql.FlowInterruptionStatement(FlowInterruptionAction.Break), true);
                return Sql.CompoundStat(new List<ISqlStatement> { assignmentStat, breakStat });
            }
            if (IsProcedureBodyLeave(source, ctx))
            {
                return base.NewNode(source, ctx);
            }
            return base.NewNode(node, ctx);
        }
        /// <summary>
        /// Requires both a non-empty label and a body label; the match ignores case, but delimiters
        /// kept by GetNameFromLabel still count.
        /// </summary>
        private bool IsProcedureBodyLeave(SqlFlowInterruptionStatement source, ToSnowContext ctx)
        {
            var labelName = GetNameFromLabel(source.LabelName.Value);
            return !string.IsNullOrEmpty(labelName)
                && !string.IsNullOrEmpty(ctx.ProcedureBodyCompoundLabel)
                && labelName.Equals(ctx.ProcedureBodyCompoundLabel, StringComparison.OrdinalIgnoreCase);
        }
        private SqlLocalVariableDeclare CreateFlagDeclaration(string flagName)
        {
            var flagNames = new List<SqlName> { Sql.SimpleName(flagName) };
            return Sql.LocalVariableDeclare(
                Sql.NameList(flagNames),
                Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Boolean))),
                Sql.LocalVariableAssignExpression(
                    Sql.AssignDefault(),
                    Sql.LiteralExpr(Sql.Literal("FALSE", LiteralKind.Boolean))));
        }
    }
}
