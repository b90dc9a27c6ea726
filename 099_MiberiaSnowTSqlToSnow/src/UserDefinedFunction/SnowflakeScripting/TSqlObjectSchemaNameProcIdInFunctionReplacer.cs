/*
 * Handles OBJECT_SCHEMA_NAME in the same way as the OBJECT_NAME self-reference replacer. When
 * TSqlProcIdSelfReference recognises the call as referring to the enclosing function, the call
 * becomes the value GetFunctionSchemaValue derives from the context, the function name and the
 * injected name transformer, and the substitution is disclosed through EwiProcessor.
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
    public class TSqlObjectSchemaNameProcIdInFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
    {
        /// <summary>
        /// Injected through the MEF importing constructor and passed on to GetFunctionSchemaValue.
        /// </summary>
        private readonly TSqlToSnowNameTransformer nameTransformer;

        [ImportingConstructor]
        public TSqlObjectSchemaNameProcIdInFunctionReplacer(
            TSqlToSnowNameTransformer nameTransformer)
        {
            this.nameTransformer = nameTransformer;
        }

        public override PriorityLevel SCPriority => PriorityLevel.Function1000;

        protected override object SelectionKey => "OBJECT_SCHEMA_NAME";

        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
            => TSqlProcIdSelfReference.IsApplicableSelfReferenceCall(node, context);

        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            if (!TSqlProcIdSelfReference.TryGetEnclosingFunctionName(ctx, out var functionName))
            {
                // If no enclosing function name can be found, the original call is returned
                // untouched.
                return node;
            }

            var result = TSqlProcIdSelfReference.GetFunctionSchemaValue(ctx, functionName, nameTransformer);
            TSqlProcIdSelfReference.Disclose(EwiProcessor, result, ctx);
            return result;
        }
    }
}
