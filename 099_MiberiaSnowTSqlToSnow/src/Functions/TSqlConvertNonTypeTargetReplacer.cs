using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// Replacer for <c>Convert(alias, value)</c> functions where alias does not represent a type.
    /// In these cases replaces with simple function only.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlConvertNonTypeTargetReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, Compound, TSqlToSnowContext>
    {
        private const int FunctionArgCount = 2;
        private readonly IDefaultTransformationHelper defaultTransformationHelper;

        #region Configuration

        [ImportingConstructor]
        public TSqlConvertNonTypeTargetReplacer(IDefaultTransformationHelper defaultTransformationHelper)
        {
            this.defaultTransformationHelper = defaultTransformationHelper;
        }

        /// <summary>
        /// Absolute priority lets this run before other CONVERT replacers, which assume the first
        /// argument is a real type.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Absolute;

        /// <summary>
        /// Comment preservation is off because the default transformation builds the replacement
        /// node itself.
        /// </summary>
        public override bool AutoPreserveComments => false;

        protected override object SelectionKey => "CONVERT";
        #endregion

        #region Algorithm

        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            // Calls with fewer than two arguments, or whose first argument names a target type,
            // are left to the other CONVERT replacers.
            return node.ArgumentList.Arguments.Count >= FunctionArgCount &&
                   !TSqlConvertFunctionReplacer.IsTargetType(node.ArgumentList.Arguments[0]);
        }

        protected override void BeforeChildren(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // Convert fixer should visit the children
            // Reasons to skip the children:
            // - Mitigate errors that may appear if the target names collide with snow names. Example convert(rtrim, Field)
            // - Fix invalid commands on the conversion side. Example DATEPART(dd, Convert(Date, Start_DT)) -> DATEDIFF(DAY, TO_DATE(Start_DT))
            // - Because the functionality supported by the default transformation is only the rename
            ctx.Visitor.SkipChildren();
        }

        protected override Compound NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // The default transformation only renames the call; its arguments stay as written
            // since their children were skipped.
            return defaultTransformationHelper.ReplaceNode(node, ctx);
        }
        #endregion
    }
}
