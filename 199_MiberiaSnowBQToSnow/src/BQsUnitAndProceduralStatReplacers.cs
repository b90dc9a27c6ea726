/*
 * Holds two script-level replacers. BQsUnitReplacer clears ScriptContainsNamedParameters before a
 * script's children are processed and reads it afterwards. If anything set the flag during that
 * pass, one warning is attached to the whole script, which is returned as it is.
 * BQProceduralStatToCompoundStatReplacer handles the control-flow statements IF, WHILE, LOOP, FOR,
 * REPEAT, RAISE, CASE and RETURN when they have no compound statement among their ancestors. Each
 * such statement is wrapped, with a terminating semicolon, as the single member of a new compound
 * statement.
 */
namespace Miberia.Snow.BQToSnow
{
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.Snow.AnsiToSnow;
    using Miberia.Snow.Common;
    using Miberia.Snow.Common.Replacers;
    using Miberia.Snow.Issues;
    using Miberia.BQ.Script.Ast;
    using Miberia.SnowFlake.Sql.Ast;

    [ExtensibleAstDelegateExport("BQ->Snow")]
    public class BQsUnitReplacer : ScopeReplaceAstDelegate<BQsUnit, BQsUnit, BQToSnowContext>
    {
        /// <summary>
        /// The reset at script start keeps a flag set by an earlier script from leaking into this
        /// one.
        /// </summary>
        protected override void BeforeChildren(BQsUnit node, BQToSnowContext ctx)
        {
            // Script Start
            ctx.ScriptContainsNamedParameters = false;
        }

        /// <summary>
        /// Always reports the scope as replaced, with the original node as the result.
        /// </summary>
        protected override bool ReplaceScope(BQsUnit node, BQToSnowContext ctx, out BQsUnit result)
        {
            result = node;

            // Named script parameters are reported as not supported.
            if (ctx.ScriptContainsNamedParameters)
            {
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.NamedScriptParametersNotSupported);
            }

            return true;
        }
    }

    [ExtensibleAstDelegateExport("BQ->Snow")]
    public class BQProceduralStatToCompoundStatReplacer : SingleReplaceAstDelegate<BQsStatWithTermination, BQsStatWithTermination, BQToSnowContext>
    {
        protected override bool IsApplicable(BQsStatWithTermination node, BQToSnowContext context)
        {
            // Statements already nested in a compound statement are left alone, so a block is not
            // wrapped again inside itself.
            return IsApplicableChild(node) && !context.GetParents().HasOfType<SqlCompoundStat>(context);
        }

        protected override BQsStatWithTermination NewNode(BQsStatWithTermination node, BQToSnowContext ctx)
        {
            SfStat newStatNode = Sf.Stat(node.Stat as ISqlStatement, semicolon: true);
            SqlCompoundStat newStat = Sql.CompoundStat(new List<ISqlStatement> { newStatNode });
            // The copy keeps the outer termination node and swaps in the compound statement.
            return node.Copy(newStat);
        }

        private bool IsApplicableChild(BQsStatWithTermination node)
        {
            return node.Stat is SqlIfStatement ||
                node.Stat is SqlWhile ||
                node.Stat is SqlLoop ||
                node.Stat is SqlForStatement ||
                node.Stat is SqlRepeat ||
                node.Stat is SqlRaise ||
                node.Stat is SqlCaseStatement ||
                node.Stat is SqlReturnStatement;
        }
    }
}
