/*
 * Classifies a function from its Db2 routine body while its transformation is still Unknown. A
 * body whose statement is a RETURN statement sets SingleAccessQueryUdtf, and
 * Db2CreateFunctionPreprocess keeps that value when it finds it already set.
 */
namespace Miberia.Snow.Db2ToSnow.Preprocess
{
    using global::Miberia.AnsiSql.AST;
    using global::Miberia.DB2.Sql.Ast;
    using global::Miberia.Snow.Common;
    using Miberia.Snow.Common;
    using System.ComponentModel.Composition;

    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class Db2RoutineBodyInsideFunctionPreProcess : BaseSearchAstDelegate<Db2ProcedureBody, PreProcessContext>
    {
        protected override bool IsApplicable(Db2ProcedureBody node, PreProcessContext ctx)
        {
            // Once the transformation is anything other than Unknown, this delegate no longer
            // applies, so a value it set is not overwritten here.
            return ctx != null &&
                ctx.IsInsideFunction &&
                ctx.FunctionTargetTransformation == FunctionTargetTransformation.Unknown;
        }

        protected override void EnterNodeLogic(Db2ProcedureBody node, PreProcessContext ctx)
        {
            if (node.Stat is SqlReturnStatement)
            {
                // Multiple return udtf
                ctx.FunctionTargetTransformation = FunctionTargetTransformation.SingleAccessQueryUdtf;
            }
        }
    }
}
