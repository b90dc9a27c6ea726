/*
 * Five AST delegates, exported under one T12-to-Snow contract name, each turn one comparison node
 * into its Sql counterpart. Each passes the node's left operand, right operand and alias value to
 * the matching Sql factory. TdNe, TdNotEq and SqlLegacyDifferent all become SqlDifferent, while
 * TdLt and TdLtEq map to SqlLt and SqlLtEq. None of them reads ctx.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.T12ToSnow.Utilities.TdSessionModeHelpers;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Enums;
using Miberia.Snow.Constants;
using Miberia.T12Data.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export(WellKnown.AstDelegate.T12_sqlSnow, typeof(IExtensibleAstDelegate))]
    public class TdNeReplacer : TdSingleReplaceAstDelegate<TdNe, SqlDifferent, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// Only this replacer overrides SCPriority; the other four keep the base class value.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.GenericConstruct;

        protected override SqlDifferent NewNode(TdNe node, T12ToSnowReplacerContext ctx)
        {
            // The operands are reused without rewriting, so only the node type changes.
            return Sql.Different(node.Left, node.Right, node.Alias.Value);
        }
    }

    [Export(WellKnown.AstDelegate.T12_sqlSnow, typeof(IExtensibleAstDelegate))]
    public class TdNotEqReplacer: TdSingleReplaceAstDelegate<TdNotEq, SqlDifferent, T12ToSnowReplacerContext>
    {
        protected override SqlDifferent NewNode(TdNotEq node, T12ToSnowReplacerContext ctx)
        {
            return Sql.Different(node.Left, node.Right, node.Alias.Value);
        }
    }

    [Export(WellKnown.AstDelegate.T12_sqlSnow, typeof(IExtensibleAstDelegate))]
    public class TdLtReplacer : TdSingleReplaceAstDelegate<TdLt, SqlLt, T12ToSnowReplacerContext>
    {
        protected override SqlLt NewNode(TdLt node, T12ToSnowReplacerContext ctx)
        {
            return Sql.Lt(node.Left, node.Right, node.Alias.Value);
        }
    }

    [Export(WellKnown.AstDelegate.T12_sqlSnow, typeof(IExtensibleAstDelegate))]
    public class TdLtEqReplacer : TdSingleReplaceAstDelegate<TdLtEq, SqlLtEq, T12ToSnowReplacerContext>
    {
        protected override SqlLtEq NewNode(TdLtEq node, T12ToSnowReplacerContext ctx)
        {
            return Sql.LtEq(node.Left, node.Right, node.Alias.Value);
        }
    }

    [Export(WellKnown.AstDelegate.T12_sqlSnow, typeof(IExtensibleAstDelegate))]
    public class TdLegacyDifferentReplacer: TdSingleReplaceAstDelegate<SqlLegacyDifferent, SqlDifferent, T12ToSnowReplacerContext>
    {
        protected override SqlDifferent NewNode(SqlLegacyDifferent node, T12ToSnowReplacerContext ctx)
        {
            // The legacy form is already a Sql node, but it is still replaced, so all three
            // not-equal spellings end up as SqlDifferent.
            return Sql.Different(node.Left, node.Right, node.Alias.Value);
        }
    }
}
