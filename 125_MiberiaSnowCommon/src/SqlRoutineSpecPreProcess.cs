using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common
{
    /// <summary>
    /// This preprocess checks the routine specification of a SQL function and decorates it as ToSqlExpressionUdf target 
    /// if it is not already decorated as such or any unsupported elements happened before the creation of a ToSqlExpressionUdf
    /// in the source language. 
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class SqlRoutineSpecPreProcess : BaseSearchAstDelegate<SqlRoutineSpec, PreProcessContext>
    {
        protected override bool IsApplicable(SqlRoutineSpec node, PreProcessContext ctx)
        {
            // The routine spec sets a default only when nothing earlier has chosen a target, so a
            // stricter decision made before it stands.
            return ctx is { IsInsideFunction: true, FunctionTargetTransformation: FunctionTargetTransformation.Undefined };
        }

        protected override void EnterNodeLogic(SqlRoutineSpec node, PreProcessContext ctx)
        {
            ctx.FunctionTargetTransformation = FunctionTargetTransformation.ToSqlInlineFunction;
        }
    }
}
