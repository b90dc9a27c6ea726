using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;
using System.Linq;
using System;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// This delegate handles <see cref="OraPlProcedureCall"/> nodes that call a member of a built-in package,
    /// replacing the call with its correspondent snowflake syntax or marking it as unsupported.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSBuiltInPackageAsProcedureCallReplacer : OraToSSSingleReplaceAstDelegate<OraPlProcedureCall, SqlStat, OraToSnowContext>
    {
        private readonly IOraBuiltInPackageUtils OraBuiltInPackageUtils = null;
        private readonly IOraBuiltInPackageTransformationUtils OraBuiltInPackageTransformationUtils = null;
        private readonly IOraDynamicSqlUsagesHelper OraDynamicSqlUsagesHelper = null;
        private readonly IOraDbmsOutputWriteCallRecognizer dbmsOutputWriteCallRecognizer = null;

        [ImportingConstructor]
        public OraToSSBuiltInPackageAsProcedureCallReplacer(IOraBuiltInPackageUtils oraBuiltInPackageUtils,
            IOraBuiltInPackageTransformationUtils oraBuiltInPackageTransformationUtils,
            IOraDynamicSqlUsagesHelper oraDynamicSqlUsagesHelper,
            IOraDbmsOutputWriteCallRecognizer dbmsOutputWriteCallRecognizer)
        {
            this.OraBuiltInPackageUtils = oraBuiltInPackageUtils;
            this.OraBuiltInPackageTransformationUtils = oraBuiltInPackageTransformationUtils;
            this.OraDynamicSqlUsagesHelper = oraDynamicSqlUsagesHelper;
            this.dbmsOutputWriteCallRecognizer = dbmsOutputWriteCallRecognizer;
        }

        /// <summary>
        /// DBMS_SQL-rewritten calls, non-built-in packages, hoisted calls, DBMS_OUTPUT writes
        /// already commented out inside a UDF, and supported UTL_FILE FGETATTR or GET_LINE calls
        /// are all left for the code that handles them.
        /// </summary>
        protected override bool CustomIsApplicable(OraPlProcedureCall node, OraToSnowContext context)
        {
            if (OraDecorations.GetDbmsSqlRewrite(node, context.ItemInstance) != null)
            {
                return false;
            }

            var packageName = OraBuiltInPackageUtils.GetPackageName(node.GetName());
            if (!OraBuiltInPackageUtils.IsBuiltInPkg(packageName, context))
            {
                return false;
            }

            // The null check on the name comes after GetName is already used for the package
            // lookup, so it guards only the later direct Name accesses.
            if (node.Name == null)
            {
                return false;
            }

            if (context.Parent is OraStat && OraBuiltInPackageCallArgumentHoistUtils.IsHoistedCall(node, context, OraBuiltInPackageUtils))
            {
                return false;
            }

            if (context.Parent is OraStat && dbmsOutputWriteCallRecognizer.IsCommentedOutInSsUdf(node, context))
            {
                return false;
            }

            var functionName = this.OraBuiltInPackageUtils.FormatBuiltInPackageName(node.Name.GetName());
            // FGETATTR and GET_LINE are only excluded when a UDF manager exists, because their
            // replacement relies on it.
            var isGetAttrCall = context.UdfManager != null &&
                functionName.Equals("UTL_FILE.FGETATTR", StringComparison.OrdinalIgnoreCase) &&
                OraUtlFileFGetAttrArguments.TryCreate(node, out _);
            var isGetLineCall = context.UdfManager != null &&
                OraUtlFileGetLineUtils.IsSupportedCall(node, OraBuiltInPackageUtils);
            return !isGetAttrCall && !isGetLineCall;
        }

        protected override SqlStat NewNode(OraPlProcedureCall node, OraToSnowContext ctx)
        {
            var functionName = node.Name.GetName();

            SqlStat replacement = node;
            // Supported call sites are transformed; anything else keeps the original node and is
            // only marked unsupported. The original call is preferred so the check sees the source
            // shape.
            if (OraBuiltInPackageCallArgumentHoistUtils.IsSupportedCallSite(ctx.OriginalNode as OraPlProcedureCall ?? node, ctx, OraBuiltInPackageUtils))
            {
                replacement = this.OraBuiltInPackageTransformationUtils
                    .TransformBuiltInPackageProcedureCall(node, functionName, ctx);
            }
            else
            {
                this.OraBuiltInPackageTransformationUtils
                    .AddUnsupportedBuiltInPackageEwi(replacement, functionName, ctx);
            }

            // The dynamic-SQL warning is added whichever branch ran.
            this.OraDynamicSqlUsagesHelper.AddWarning(node, ctx);
            return replacement;
        }
    }

    /// <summary>
    /// Rewrites supported package procedure-call statements whose arguments can contain function calls into
    /// a preliminary value-assignment statement followed by the original call with substituted arguments.
    /// </summary>
    public class OraToSSBuiltInPackageCallArgumentHoistReplacer
    {
        /// <summary>
        /// Helper class that carries out the argument-hoist rewrite; it is not exported and its
        /// callers supply the dependencies.
        /// </summary>
        private static readonly SfEmit Sf = SfEmit.Instance;

        private readonly IOraBuiltInPackageUtils oraBuiltInPackageUtils;
        private readonly IOraBuiltInPackageTransformationUtils oraBuiltInPackageTransformationUtils;

        public OraToSSBuiltInPackageCallArgumentHoistReplacer(IOraBuiltInPackageUtils oraBuiltInPackageUtils,
            IOraBuiltInPackageTransformationUtils oraBuiltInPackageTransformationUtils)
        {
            this.oraBuiltInPackageUtils = oraBuiltInPackageUtils;
            this.oraBuiltInPackageTransformationUtils = oraBuiltInPackageTransformationUtils;
        }

        /// <summary>
        /// Returns <c>true</c> when the given original call is in the supported scope for the
        /// argument-hoist transformation.
        /// </summary>
        /// <param name="originalCall">The Ora call node from the source AST.</param>
        /// <param name="context">The current transformation context.</param>
        public bool IsSupportedCall(OraPlProcedureCall originalCall, OraToSnowContext context)
        {
            return OraBuiltInPackageCallArgumentHoistUtils.IsHoistedCall(originalCall, context, oraBuiltInPackageUtils);
        }

        /// <summary>
        /// Builds the replacement statement array: hoisted value-assignment statements
        /// followed by the transformed original call with substituted arguments.
        /// </summary>
        /// <param name="originalCall">The original Ora call node from the source AST.</param>
        /// <param name="call">The call node whose <see cref="OraPlProcedureCall.Name"/> is qualified.</param>
        /// <param name="context">The current transformation context.</param>
        public SqlStat[] BuildStatements(OraPlProcedureCall originalCall, OraPlProcedureCall call, OraToSnowContext context)
        {
            var callName = call.Name;
            if (callName == null)
            {
                // Without a name nothing is produced, so the caller receives an empty array rather
                // than the call.
                return Array.Empty<SqlStat>();
            }

            var functionName = callName.GetName();
            var formattedFunctionName = oraBuiltInPackageUtils.FormatBuiltInPackageName(functionName);
            // Arguments holding function calls are moved into assignments before the call; the
            // hoist utility fills preStatements with them.
            var hoistedCall = OraBuiltInPackageCallArgumentHoistUtils.HoistArguments(originalCall, call, formattedFunctionName, context, out var preStatements);
            var transformedCall = oraBuiltInPackageTransformationUtils.TransformBuiltInPackageProcedureCall(hoistedCall, functionName, context);

            // The transformed call is appended last so every hoisted value is assigned before it
            // runs.
            preStatements.Add(Sf.Stat(transformedCall, true));
            return preStatements.ToArray();
        }
    }
}
