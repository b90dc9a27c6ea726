/*
 * Rewrites references to local variables in the ReplaceLocalVariables pass. IsApplicable looks the
 * name up in the context's LocalVariablesNames and, on a match, records the matched key and its
 * quoting flag in a LocalSingleAccessContextStruct. ReplaceNode then receives that struct by
 * reference and builds a new name wrapped in the context's start and end markers.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.Linq;
using Zenletia.Common.Tools.Transform;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Carries the match from IsApplicable to ReplaceNode: VariableName holds the matched key and
    /// RequiresQuote the boolean stored with it.
    /// </summary>
    public struct LocalSingleAccessContextStruct
    {
        public string VariableName { get; set; }
        public bool RequiresQuote { get; set; }
    }

    [Export("ReplaceLocalVariables", typeof(IExtensibleAstDelegate))]
    public class TdLocalSingleAccessReplacer : TdSingleReplaceAstDelegate<SqlSingleNameExpr, SqlSingleNameExpr, 
                                                                           LocalVariablesReplacerContext, LocalSingleAccessContextStruct>
    {
        public override PriorityLevel SCPriority
        {
            get { return PriorityLevel.GetCompilationError; }
        }

        protected override bool IsApplicable(SqlSingleNameExpr node, LocalVariablesReplacerContext context, 
                                             out LocalSingleAccessContextStruct localCtx)
        {
            localCtx = new LocalSingleAccessContextStruct();
            // Match is a case-insensitive comparison of the key against the name text; the
            // first matching key wins.
            var item = context.LocalVariablesNames.FirstOrDefault((x) => x.Key.Equals(node.Name.Text, System.StringComparison.OrdinalIgnoreCase));
            // A null Key marks that no entry matched, and the node is left alone.
            if(item.Key != null)
            {
                localCtx.VariableName = item.Key;
                localCtx.RequiresQuote = item.Value;
                return true;
            }
            return false;
        }

        protected override bool ReplaceNode(SqlSingleNameExpr node, LocalVariablesReplacerContext ctx, ref LocalSingleAccessContextStruct localCtx, out SqlSingleNameExpr result)
        {
            // The new name keeps the node's own text rather than the matched key and wraps it in
            // either the quoted or the plain markers. With start S and end E, the name x becomes
            // SxE.
            result = new SqlSingleNameExpr.Builder(node)
            {
                Name = localCtx.RequiresQuote 
                    ? SqlEmit.Instance.Ident(ctx.LocalVariableStartQuoted + node.Name.Text + ctx.LocalVariableEndQuoted) 
                    : SqlEmit.Instance.Ident(ctx.LocalVariableStart + node.Name.Text + ctx.LocalVariableEnd)
            }.Build();
            return result != null;
        }
    }
}
