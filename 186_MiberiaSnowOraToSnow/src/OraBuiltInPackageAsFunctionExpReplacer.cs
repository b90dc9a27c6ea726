/*
 * Rewrites function-call expressions that belong to a built-in package, as a composition-exported
 * Ora->Snow delegate at medium priority. IsApplicable asks the package utilities whether the call
 * comes from a built-in package. NewNode then hands the call and its source-format name to the
 * transformation utilities.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraBuiltInPackageAsFunctionExpReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
    {
        private readonly IOraBuiltInPackageUtils OraBuiltInPackageUtils;
        private readonly IOraBuiltInPackageTransformationUtils OraBuiltInPackageTransformationUtils;

        public override PriorityLevel SCPriority => PriorityLevel.Medium;


        /// <summary>
        /// Both dependencies are imported with AllowDefault, so composition can supply null for
        /// either one.
        /// </summary>
        [ImportingConstructor]
        public OraBuiltInPackageAsFunctionExpReplacer(
            [Import(AllowDefault = true)] IOraBuiltInPackageUtils oraBuiltInPackageUtils,
            [Import(AllowDefault = true)] IOraBuiltInPackageTransformationUtils oraBuiltInPackageTransformationUtils)
        {
            OraBuiltInPackageUtils = oraBuiltInPackageUtils;
            OraBuiltInPackageTransformationUtils = oraBuiltInPackageTransformationUtils;
        }

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            return OraBuiltInPackageUtils.IsFunctionFromBuiltInPkg(node, context);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            var newNode = (SqlExpr)node;

            // When the context marks the built-in package use as an assignment, the original node
            // is returned unchanged.
            if (!ctx.IsBuiltInPackageAsAssignment)
            {
                // A call whose name is not a SqlExprName is also returned as it came in.
                if (node.Name is SqlExprName functionName)
                {
                    var name = functionName.GetName(NameFormat.Source);
                    newNode = OraBuiltInPackageTransformationUtils.TransformBuiltInPackageSqlExpr(node, name, ctx);
                }
            }
            return newNode;
        }
    }
}
