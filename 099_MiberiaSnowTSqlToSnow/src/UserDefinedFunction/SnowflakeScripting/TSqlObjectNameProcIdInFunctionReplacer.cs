/*
 * Replaces OBJECT_NAME calls that TSqlProcIdSelfReference recognises as referring to the enclosing
 * function. Each such call becomes a string literal holding that function's name, as produced with
 * the injected name transformer, and the substitution is disclosed through EwiProcessor.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlObjectNameProcIdInFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
    {
        /// <summary>
        /// Supplied by MEF through the importing constructor and used only to derive the literal's
        /// function name.
        /// </summary>
        private readonly TSqlToSnowNameTransformer nameTransformer;

        [ImportingConstructor]
        public TSqlObjectNameProcIdInFunctionReplacer(
            TSqlToSnowNameTransformer nameTransformer)
        {
            this.nameTransformer = nameTransformer;
        }

        public override PriorityLevel SCPriority => PriorityLevel.Function1000;

        protected override object SelectionKey => "OBJECT_NAME";

        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
            => TSqlProcIdSelfReference.IsApplicableSelfReferenceCall(node, context);

        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            if (!TSqlProcIdSelfReference.TryGetEnclosingFunctionName(ctx, out var functionName))
            {
                // Without an enclosing function name the call is kept unchanged rather than
                // dropped.
                return node;
            }

            var result = Sql.LiteralExpr(TSqlProcIdSelfReference.GetFunctionObjectName(functionName, nameTransformer));
            // Disclose receives the new literal, so whatever it records attaches to the
            // replacement rather than the original call.
            TSqlProcIdSelfReference.Disclose(EwiProcessor, result, ctx);
            return result;
        }
    }
}
