/*
 * Rewrites two-argument LTRIM or RTRIM calls on a collated column into the node built by the
 * imported trim helper, and tags the result with a string-function issue comment placed to its
 * left. The helper both decides whether the characters argument counts as empty or whitespace and
 * builds the replacement node, so both steps depend on it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow.Utilities;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdLtrimRtrimWithCollateReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Early;

        private readonly ITrimWithCollationGenerationHelper TrimWithCollationGenerationHelper;

        [ImportingConstructor]
        public TdLtrimRtrimWithCollateReplacer(
            [Import(AllowDefault = true)] ITrimWithCollationGenerationHelper trimWithCollationGenerationHelper
            )
        {
            TrimWithCollationGenerationHelper = trimWithCollationGenerationHelper;
        }

        protected override object[] GetSelectionKeys()
        {
            return ["LTRIM", "RTRIM"];
        }

        protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
        {
            var functionArgumentList = node.ArgumentList.Arguments;
            var firstFunctionArg = (functionArgumentList.First as SqlArgument)?.Expr;
            var numOfArguments = functionArgumentList.Count;
            // All three must hold: exactly two arguments, a characters argument the helper does
            // not treat as empty or whitespace, and a first argument that is a collated column. An
            // argument that is not a regular SqlArgument reaches these checks as null.
            return numOfArguments == 2
                && !TrimWithCollationGenerationHelper.CharactersArgumentIsEmptyOrWhiteSpace((functionArgumentList.Last as SqlArgument)?.Expr)
                && CollationUtils.IsCollateColumn(firstFunctionArg, context);
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            var functionArgumentList = node.ArgumentList.Arguments;
            // Upper-casing hands ltrim and LTRIM to the helper under the same name.
            var funcName = node.GetFunctionName(NameFormat.Plain).ToUpper();
            var funcNode = TrimWithCollationGenerationHelper.CreateTrimWithCollate(functionArgumentList.First, functionArgumentList.Last, funcName);
            EwiProcessor.AddEwiDecoration(funcNode, ctx, IssueName.T12ToSfEwi_StringFunction, CommentPos.Left);

            return funcNode;
        }
    }
}
