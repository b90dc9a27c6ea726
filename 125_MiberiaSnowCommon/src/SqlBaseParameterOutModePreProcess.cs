using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common
{
    /// <summary>
    /// This preprocess checks every usage of an OUT or INOUT parameter mode inside a function and decorates the parent function
    /// to indicate that it contains unsupported elements for scripting UDF and SQL expression UDF..
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]    
    public class SqlBaseParameterOutModePreProcess : BaseSearchAstDelegate<SqlBaseParameterMode, PreProcessContext>
    {
        protected override bool IsApplicable(SqlBaseParameterMode node, PreProcessContext ctx)
        {
            // Only OUT and INOUT qualify; IN parameters do not force a procedure.
            var isOutOrInOut = node.Mode is ParameterModeKind.Out or ParameterModeKind.InOut;
            // Acts only while the target is still Undefined, so an earlier decision is not
            // overwritten.
            return isOutOrInOut && ctx is { IsInsideFunction: true, FunctionTargetTransformation: FunctionTargetTransformation.Undefined };
        }

        protected override void EnterNodeLogic(SqlBaseParameterMode node, PreProcessContext ctx)
        {
            ctx.UnsupportedSsUdfElements.Add(outParameterModeText);
            ctx.ToSnowScriptUdf = false;
            ctx.ToSqlExpressionUdf = false;
            // A function with output parameters cannot be either kind of UDF, so it is converted
            // to a stored procedure.
            ctx.FunctionTargetTransformation = FunctionTargetTransformation.ToSsProcedure;
        }

        private static string outParameterModeText = "OUT/INOUT PARAMETER";
    }
}
