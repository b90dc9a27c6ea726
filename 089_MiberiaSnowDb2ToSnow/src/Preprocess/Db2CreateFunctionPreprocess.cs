namespace Miberia.Snow.Db2ToSnow.Preprocess
{
    using Zenletia.Common.AST;
    using global::Miberia.AnsiSql.AST;
    using global::Miberia.Snow.Common;
    using global::Miberia.Snow.Db2ToSnow;
    using Miberia.Snow.Common;
    using System.ComponentModel.Composition;

    /// <summary>
    /// Db2 delegate to prepare the context and prepare for function transformation
    /// </summary>
    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class Db2CreateFunctionPreprocess : BaseSearchAstDelegate<SqlCreateFunction, Db2ToSnowPreProcessContext>
    {
        protected override void Visit(SqlCreateFunction node, Db2ToSnowPreProcessContext ctx)
        {
            ctx.FunctionTargetTransformation = DetermineTargetTransformation(node, ctx);
        }

        private FunctionTargetTransformation DetermineTargetTransformation(SqlCreateFunction node, Db2ToSnowPreProcessContext ctx)
        {
            // This value is set earlier by the routine body preprocess when the body is a direct
            // RETURN, and it takes priority over the other choices.
            if (ctx.FunctionTargetTransformation == FunctionTargetTransformation.SingleAccessQueryUdtf)
            {
                // Multiple return udtf
                return FunctionTargetTransformation.SingleAccessQueryUdtf;
            }
            else if (ctx.ToSnowScriptUdf)
            {
                // Otherwise the script setting decides; if neither applies, the single value case
                // below is used.
                return FunctionTargetTransformation.SnowScriptUDF;
            }

            // Scalar function only returning one object (usually a select). THis is an assumption to avoid deep analysis.
            return FunctionTargetTransformation.SingleValueUdf;
        }
    }
}
