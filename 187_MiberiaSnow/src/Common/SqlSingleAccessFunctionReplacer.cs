using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Interfaces;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common {
    /// <summary>
    ///     Rule for migrating access to system variables $user and $current
    ///     to FUNC() format.
    /// </summary>
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    public class SqlSingleAccessFunctionReplacer : SingleReplaceAstDelegate<SqlSingleNameExpr, SqlExpr, ToSnowContext> {
        /// <summary>
        /// These include functions are deterministics.
        /// These functions return a unique value for each row. 
        /// We need to execute them before transform to select.
        /// </summary>
        public override PriorityLevel SCPriority {
            get {
                // This fixed priority sets where the rule runs relative to other rules in the same
                // pass.
                return PriorityLevel.VeryHigh;
            }
        }
    
        /// <summary>
        /// Each rule instance gets its own mapper, and subclasses may swap it out through this
        /// protected field.
        /// </summary>
        protected SqlSingleAccessFunctionMapper SingleAccessFunctionMapper = new SqlSingleAccessFunctionMapper();

        /// <summary>
        ///     Transform a SqlSingleNameExpr into a SqlFunctionExpr with the equivalent function name.
        /// </summary>
        protected SqlExpr CreateEquivalentFunction(SqlSingleNameExpr node) {
            string sourceFunction = node.Name.Text;
            string targetFunction = this.SingleAccessFunctionMapper.GetEquivalentFunctionName(sourceFunction);

            SqlArgumentList argList = Sql.ArgumentList();
            // The new call always takes an empty argument list, so the bare name becomes NAME().
            return Sql.FunctionExpr(node.Copy(targetFunction), argList);
        }

        protected override Boolean IsApplicable(SqlSingleNameExpr node, ToSnowContext context) {
            var functionName = node.Name.Text;
            Compound parent = context.Parent;

            // Names that are already a function's callee, part of a qualified name, or a column in
            // an INSERT list stay as they are. Converting them there would produce invalid calls.
            return parent is not SqlFunctionExpr &&
                   parent is not SqlQualifiedNameExpr &&
                   parent is not SqlInsertColumnList &&
                   this.SingleAccessFunctionMapper.IsValidSingleAccessFunction(functionName);
        }

        protected override void BeforeChildren(SqlSingleNameExpr node, ToSnowContext ctx) {
            // Names found in SpecialKeywordsFunctions have their children skipped. The skip is set
            // before base.BeforeChildren runs.
            ctx.Visitor.SkipChildren(ctx.SpecialKeywordsFunctions.Contains(node.Name.Text));
            base.BeforeChildren(node, ctx);
        }

        protected override SqlExpr NewNode(SqlSingleNameExpr node, ToSnowContext ctx) {
            return CreateEquivalentFunction(node);
        }
    }
}
