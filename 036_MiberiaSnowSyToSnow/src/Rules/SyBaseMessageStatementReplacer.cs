/*
 * Sybase-to-Snowflake AST rewrite rules, each exported under the "Sy->Snow" contract as an
 * IExtensibleAstDelegate so a composition container can gather them. Each replacer handles one
 * node type. Some build a Snowflake construct in place of the Sybase node: CURRENT_* names, an
 * identity column option, a TOP 1 clause, a CURRENT_USER default, a TO_TIMESTAMP_NTZ conversion.
 * Others return the node unchanged and attach an issue decoration through EwiProcessor, some with
 * SkipChildren so nested nodes are not rewritten. The variable replacer passes its result through
 * the shared context: it appends each Snowflake declaration to ctx.SnowScriptProcedureDeclarations
 * and leaves the visited node as it was. The delete replacer runs the inherited delete logic first
 * and only then fills in a Sybase alias.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Tsql = Miberia.Transact.Sql.Ast.TSqlEmit;
using Miberia.Sybase.Sql.Ast;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.SyToSnow.Rules
{
    /// <summary>
    /// Base replacer for the Sybase message statement.
    /// </summary>
    public abstract class SyBaseMessageStatementReplacer<TResult> : BaseTopLevelReplaceAstDelegate<SyMessageStatement, TResult, SyToSnowContext>
        where TResult : class, ICompound
    {
        /// <summary>
        /// Gets the message arguments.
        /// </summary>
        /// <param name="expressions">The expressions.</param>
        /// <returns>Miberia.AnsiSql.AST.SqlArgumentList.</returns>
        protected static SqlArgumentList GetMessageArguments(IList<SqlExpr> expressions)
        {
            // A single expression becomes the sole argument as it is, with no CONCAT around it; an
            // empty list does not match here and falls through to a CONCAT call with no arguments.
            if (expressions.Count == 1)
            {
                return Sql.ArgumentList(
                    new List<SqlArgumentBase>
                    {
                        Sql.Argument(expressions[0])
                    });
            }

            // Each expression becomes one argument of a CONCAT call in the same order; for
            // example, expressions 'Total: ' and @n give an argument list holding the single
            // argument CONCAT('Total: ', @n).
            var args = new List<SqlArgumentBase>();
            args.AddRange(expressions.Select(expr => Sql.Argument(expr)));
            var argList = Sql.ArgumentList(args);
            // CONCAT is built as a plain function name over the collected arguments, so every
            // message piece is joined into one string value.
            var concatFunc = Sql.FunctionExpr(Sql.SingleNameExpr("CONCAT"), argList);

            var concatArgList = new List<SqlArgumentBase>
            {
                Sql.Argument(concatFunc)
            };
            // Both branches return a list with exactly one argument, so callers can rely on a
            // single message value.
            return Sql.ArgumentList(concatArgList);
        }
    }
    #region CAST
    /// <summary>
    /// Class SyCastSpecificationDateReplacer.
    /// Implements the <see cref="Miberia.Snow.TSqlToSnow.TSqlCastSpecificationDateReplacer" />
    /// </summary>
    /// <seealso cref="Miberia.Snow.TSqlToSnow.TSqlCastSpecificationDateReplacer" />
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SyCastSpecificationDateReplacer : TSqlCastSpecificationDateReplacer
    {

        /// <summary>
        /// New function conversion.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="ctx">The ctx.</param>
        /// <returns>SqlExpr.</returns>
        protected override SqlExpr NewDateConversion(SqlCastSpecification node, TSqlToSnowContext ctx)
        {
            // Date casts are emitted as a TO_TIMESTAMP_NTZ call built from the cast node, in place
            // of the conversion the inherited replacer would produce.
            return NewConversionCall(node, "TO_TIMESTAMP_NTZ");
        }
    }
    #endregion
    /// <summary>
    /// Export replacer for CONTAINS expression (`CONTAINS(col, 'text')`).
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SyContainsReplacer : SingleReplaceAstDelegate<SyContainsExpression, SyContainsExpression, SyToSnowContext>
    {
        protected override void EnterNode(SyContainsExpression node, SyToSnowContext ctx)
        {
            // Children are skipped before the base entry logic runs, so nodes inside the CONTAINS
            // expression are not rewritten by other rules and the expression is kept exactly as
            // written.
            ctx.Visitor.SkipChildren();
            base.EnterNode(node, ctx);
        }
        protected override SyContainsExpression NewNode(SyContainsExpression node, SyToSnowContext ctx)
        {
            // The expression is kept unchanged; only the issue decoration marks it in the output.
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.SNOW_SYBASE10504);
            return node;
        }
    }
    /// <summary>
    /// Class SyCreateVariableReplacer.
    /// Implements the <see cref="Miberia.Snow.Common.SingleReplaceAstDelegate{SyCreateVariable, SyCreateVariable, SyToSnowContext}" />
    /// </summary>
    /// <seealso cref="Miberia.Snow.Common.SingleReplaceAstDelegate{SyCreateVariable, SyCreateVariable, SyToSnowContext}" />
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SyCreateVariableReplacer :
        SingleReplaceAstDelegate<SyCreateVariable, SyCreateVariable, SyToSnowContext>
    {

        /// <summary>
        /// Gets the sc priority.
        /// </summary>
        /// <value>The sc priority.</value>
        public override PriorityLevel SCPriority => PriorityLevel.HigherThanSC;
        /// <summary>
        /// Determines whether the specified node is applicable.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="ctx">The ctx.</param>
        /// <returns>System.Boolean.</returns>
        protected override bool IsApplicable(SyCreateVariable node, SyToSnowContext ctx)
        {
            // The rule fires only inside a procedural object, because its result goes to the
            // procedure-level declaration list; outside one the node is left to other rules.
            return ctx.IsInsideProceduralObject;
        }
        /// <summary>
        /// News the node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="ctx">The ctx.</param>
        /// <returns>SyCreateVariable.</returns>
        protected override SyCreateVariable NewNode(SyCreateVariable node, SyToSnowContext ctx)
        {
            // The declaration is built from the variable's single name and data type, with an
            // optional default added below.
            var nameList = new List<SqlName> { node.VariableName };
            SqlDataTypeAttribute dataType = Sql.DataTypeAttribute(node.DataType);
            SqlLocalVariableAssignExpression defaultClause = null;
            // A default is emitted only when the optional value is present and not null; in any
            // other case the declaration carries no default clause.
            if (node.DefaultValue.HasValue && node.DefaultValue.Value != null)
            {
                // The declared default is emitted through an assign-equal wrapping the emitted
                // assignment operator, which prints as Snowflake Scripting's :=.
                var assignOperator = Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal));
                defaultClause = Sql.LocalVariableAssignExpression(assignOperator, node.DefaultValue.Value);
            }
            var localVariableDeclare = Sql.LocalVariableDeclare(Sql.NameList(nameList), dataType, defaultClause);
            var result = Sql.DeclarationItemWithSemiColon(localVariableDeclare);

            // The shared list is created on first use, and each call appends to it, so
            // declarations keep the order in which the variables were visited.
            ctx.SnowScriptProcedureDeclarations ??= new List<SqlDeclarationItemWithSemiColon>();
            ctx.SnowScriptProcedureDeclarations.Add(result);

            // The visited node is returned unchanged; the Snowflake declaration travels only
            // through the context list.
            return node;
        }
    }
    /// <summary>
    /// Class SyCurrentDefaultReplacer.
    /// Implements the <see cref="Miberia.Snow.Common.SingleReplaceAstDelegate{SyCurrent, SqlExpr}" />
    /// </summary>
    /// <seealso cref="Miberia.Snow.Common.SingleReplaceAstDelegate{SyCurrent, SqlExpr}" />
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SyCurrentDefaultReplacer : SingleReplaceAstDelegate<SyCurrent, SqlExpr, SyToSnowContext>
    {

        /// <summary>
        /// News the node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="ctx">The CTX.</param>
        /// <returns>SqlExpr.</returns>
        protected override SqlExpr NewNode(SyCurrent node, SyToSnowContext ctx)
        {
            // DATE, DATABASE, TIME and USER map to CURRENT_DATE, CURRENT_DATABASE, CURRENT_TIME
            // and CURRENT_USER, and each returns a new name expression in place of the node.
            switch (node.Keyword.Kind)
            {
                case Miberia.Sybase.Sql.Ast.Keyword.Date:
                    return Sql.SingleNameExpr((SqlIdent)"CURRENT_DATE");
                case Miberia.Sybase.Sql.Ast.Keyword.Database:
                    return Sql.SingleNameExpr((SqlIdent)"CURRENT_DATABASE");
                case Miberia.Sybase.Sql.Ast.Keyword.Time:
                    return Sql.SingleNameExpr((SqlIdent)"CURRENT_TIME");
                case Miberia.Sybase.Sql.Ast.Keyword.User:
                    return Sql.SingleNameExpr((SqlIdent)"CURRENT_USER");
                default:
                    // Any other keyword keeps the original node, and the decoration text is
                    // "CURRENT " followed by the keyword text in upper case, so a keyword written
                    // in lower case is still reported in capitals.
                    EwiProcessor.AddEwiDecoration(node, ctx, IssueName.SNOW_SYBASE10501, CommentPos.Above, $"CURRENT {node.Keyword.Text.ToUpper()}");
                    return node;
            }
        }
    }
    /// <summary>
    /// Class SyCurrentRemoteUserReplacer.
    /// Implements the <see cref="Miberia.Snow.Common.SingleReplaceAstDelegate{SyCurrentRemoteUser, SyCurrentRemoteUser}" />
    /// </summary>
    /// <seealso cref="Miberia.Snow.Common.SingleReplaceAstDelegate{SyCurrentRemoteUser, SyCurrentRemoteUser}" />
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SyCurrentRemoteUserReplacer : SingleReplaceAstDelegate<SyCurrentRemoteUser, SyCurrentRemoteUser, SyToSnowContext>
    {

        /// <summary>
        /// News the node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="ctx">The CTX.</param>
        /// <returns>SyCurrentRemoteUser.</returns>
        protected override SyCurrentRemoteUser NewNode(SyCurrentRemoteUser node, SyToSnowContext ctx)
        {
            // The node is never converted; it is kept and decorated with the same issue as
            // unmapped CURRENT keywords, using fixed text.
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.SNOW_SYBASE10501, CommentPos.Above, "CURRENT REMOTE USER");
            return node;
        }
    }
    /// <summary>
    /// Class SyCurrentTimestampReplacer.
    /// Implements the <see cref="Miberia.Snow.Common.SingleReplaceAstDelegate{SyCurrentTimestamp, SqlExpr}" />
    /// </summary>
    /// <seealso cref="Miberia.Snow.Common.SingleReplaceAstDelegate{SyCurrentTimestamp, SqlExpr}" />
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SyCurrentTimestampReplacer : SingleReplaceAstDelegate<SyCurrentTimestamp, SqlExpr, SyToSnowContext>
    {
        /// <summary>
        /// News the node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="ctx">The CTX.</param>
        /// <returns>SqlExpr.</returns>
        protected override SqlExpr NewNode(SyCurrentTimestamp node, SyToSnowContext ctx)
        {
            // The replacement is a bare name, with no parentheses or arguments.
            return Sql.SingleNameExpr((SqlIdent)"CURRENT_TIMESTAMP");
        }
    }
    /// <summary>
    /// Class SyDefaultAutoIncrementReplacer.
    /// Implements the <see cref="SingleReplaceAstDelegate{SqlDefaultColumnConstraint, SfIdentityColumnOption, SyToSnowContext}" />
    /// </summary>
    /// <seealso cref="SingleReplaceAstDelegate{SqlDefaultColumnConstraint, SfIdentityColumnOption, SyToSnowContext}" />
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SyDefaultAutoIncrementReplacer : SingleReplaceAstDelegate<SqlDefaultColumnConstraint, SfIdentityColumnOption, SyToSnowContext>
    {

        /// <summary>
        /// Determines whether the specified node is applicable.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="context">The context.</param>
        /// <returns><c>true</c> if the specified node is applicable; otherwise, <c>false</c>.</returns>
        protected override bool IsApplicable(SqlDefaultColumnConstraint node, SyToSnowContext context)
        {
            // Every link of the chain must be non-null and the default must be a bare single name:
            // DEFAULT autoincrement matches whatever its case, while a quoted literal or any other
            // expression returns false.
            if (node != null
                && node.DefaultClause != null
                && node.DefaultClause.DefaultOption.Value is SqlDefaultOptionExpression exp
                && exp.ValueExpression is TSqlSingleNameExpr singleNameExpr)
            {
                return singleNameExpr.Name.Text.Equals("AUTOINCREMENT", System.StringComparison.OrdinalIgnoreCase);
            }

            return false;
        }

        /// <summary>
        /// News the node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="ctx">The CTX.</param>
        /// <returns>SfIdentityColumnOption.</returns>
        protected override SfIdentityColumnOption NewNode(SqlDefaultColumnConstraint node, SyToSnowContext ctx)
        {
            // The whole default constraint is replaced by an identity column option with a null
            // first argument and an ORDER clause.
            return Sf.IdentityColumnOption(null, Sql.Order());
        }
    }
    /// <summary>
    /// Class SyDefaultUserReplacer.
    /// Implements the <see cref="SingleReplaceAstDelegate{SqlDefaultColumnConstraint, SqlDefaultColumnConstraint, SyToSnowContext}" />
    /// </summary>
    /// <seealso cref="SingleReplaceAstDelegate{SqlDefaultColumnConstraint, SqlDefaultColumnConstraint, SyToSnowContext}" />
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]

    public class SyDefaultUserReplacer : SingleReplaceAstDelegate<SqlDefaultColumnConstraint, SqlDefaultColumnConstraint, SyToSnowContext>
    {
        /// <summary>
        /// Determines whether the specified node is applicable.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="context">The context.</param>
        /// <returns><c>true</c> if the specified node is applicable; otherwise, <c>false</c>.</returns>
        protected override bool IsApplicable(SqlDefaultColumnConstraint node, SyToSnowContext context)
        {
            // The check matches the one in the autoincrement replacer, except that here the single
            // name must equal USER, compared without regard to case.
            if (node != null
              && node.DefaultClause != null
              && node.DefaultClause.DefaultOption.Value is SqlDefaultOptionExpression exp
              && exp.ValueExpression is TSqlSingleNameExpr singleNameExpr)
            {
                return singleNameExpr.Name.Text.Equals("USER", System.StringComparison.OrdinalIgnoreCase);
            }

            return false;
        }

        /// <summary>
        /// News the node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="ctx">The context.</param>
        /// <returns>SqlDefaultColumnConstraint.</returns>
        protected override SqlDefaultColumnConstraint NewNode(SqlDefaultColumnConstraint node, SyToSnowContext ctx)
        {
            // A new default constraint is built with a null first argument and a CURRENT_USER
            // default expression; nothing from the original constraint is carried over.
            return Sql.DefaultColumnConstraint(null,
                        Sql.DefaultClause(
                            Sql.DefaultOptionExpression(
                                Sql.SingleNameExpr((SqlIdent)"CURRENT_USER"))));
        }
    }

    #region DELETE

    /// <summary>
    /// Sybase delete replacer: it reuses the T-SQL delete rewrite and adds the alias that only a
    /// Sybase delete node carries.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SyDeleteStatementReplacer : TSqlDeleteReplacer
    {
        /// <summary>
        /// The composition container supplies the shared delete statement replacer, which is passed
        /// straight to the base constructor.
        /// </summary>
        [ImportingConstructor]
        public SyDeleteStatementReplacer(DeleteStatementReplacer deleteStatementReplacer) : base(deleteStatementReplacer) { }

        protected override void AfterChildren(TSqlDelete node, TSqlToSnowContext ctx, ref Miberia.Snow.Common.Replacers.DeleteContextStruct localCtx)
        {
            // The base step runs first, so any alias it sets wins; the Sybase alias is used only
            // when the base left the target alias null or empty.
            base.AfterChildren(node, ctx, ref localCtx);
            if (node is SyDelete syNode)
            {
                if (string.IsNullOrEmpty(localCtx.TargetTableAlias?.GetName()) &&
                    syNode.Alias.HasValue)
                {
                    // Both the correlation name and whether the alias was written with AS are
                    // copied, so the emitted alias keeps its original form.
                    localCtx.TargetTableAlias = syNode.Alias.Value.CorrelationName.Value;
                    localCtx.TargetTableAliasHasAs = syNode.Alias.Value.Aas.HasValue;
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// SyDmlTableFactorReplacer
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SyDmlTableFactorReplacer : SingleReplaceAstDelegate<SyDmlTableFactor, SyDmlTableFactor, SyToSnowContext>
    {
        /// <summary>
        /// Children are skipped before the base entry logic, so the table factor reaches the output
        /// untouched apart from the decoration added below.
        /// </summary>
        protected override void EnterNode(SyDmlTableFactor node, SyToSnowContext ctx)
        {
            ctx.Visitor.SkipChildren();
            base.EnterNode(node, ctx);
        }

        protected override SyDmlTableFactor NewNode(SyDmlTableFactor node, SyToSnowContext ctx)
        {
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.SNOW_SYBASE10503);
            return node;
        }
    }

    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SyFirstClauseReplacer : SingleReplaceAstDelegate<SyFirstClause, ISqlSelectBodyStartOption, SyToSnowContext>
    {
        protected override ISqlSelectBodyStartOption NewNode(SyFirstClause node, SyToSnowContext ctx)
        {
            // A FIRST clause becomes a T-SQL style TOP clause with the literal 1, since FIRST
            // returns a single row.
            return Tsql.Instance.TopClause(Sql.LiteralExpr(1));
        }
    }

    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SyForceIndexReplacer : BaseCommentOutEwiReplacer<SyForceIndex, SyToSnowContext>
    {
        /// <summary>
        /// This rule is given the HigherThanSC priority, the same level the variable replacer uses.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.HigherThanSC;
        protected override Miberia.Snow.Issues.IssueName IssueToApply(SyForceIndex node, SyToSnowContext ctx)
        {
            // Every FORCE INDEX node receives the same issue, whatever its contents.
            return IssueName.SNOW_SYBASE10505;
        }
    }

    /// <summary>
    /// No members are added, so this rule's behavior is entirely the base remove-node replacer's,
    /// applied to SyInDbSpace nodes.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SyInDbSpaceReplacer : Miberia.Snow.Common.BaseRemoveNodeReplacer<SyInDbSpace, SyToSnowContext>
    {
    }

    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SyIqUniqueReplacer : Miberia.Snow.Common.SingleReplaceAstDelegate<SyIqUniqueConstraint, SyIqUniqueConstraint, SyToSnowContext>
    {
        protected override SyIqUniqueConstraint NewNode(SyIqUniqueConstraint node, SyToSnowContext ctx)
        {
            // The IQ unique constraint is kept as written and decorated with the same issue that
            // the DML table factor rule uses.
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.SNOW_SYBASE10503);
            return node;
        }
    }
}
