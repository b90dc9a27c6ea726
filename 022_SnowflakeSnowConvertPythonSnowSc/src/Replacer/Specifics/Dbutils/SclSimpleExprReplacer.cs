/*
 * Removes calls that resolve to dbutils.notebook.exit(scala.String) when Jupyter conversion is
 * switched on. The whole simple expression is replaced with the shared node taken from
 * SclNullNodeUtils.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Configuration;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Specifics.Dbutils
{
    [Export("Spark->Snowpark", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class SclSimpleExprReplacer : SclReplacer<SclSimpleExpr, SclSimpleExpr>
    {
        private const string Dbutilexit = "dbutils.notebook.exit(scala.String)";

        public override int Priority => 6;

        protected override bool ShouldTransform(SclSimpleExpr node, IPySclReplacerContext context)
        {
            var symbol = context.SclSymbolResolver.GetSymbol(node);
            if (symbol == null)
            {
                return false;
            }

            // The signature must match exactly, including the scala.String parameter. The global
            // EnableJupyterConversionManager flag is checked on every call, so the same input is
            // left untouched while that flag is off.
            return symbol.FullName.Equals(Dbutilexit) && EnableJupyterConversionManager.IsActive;
        }

        protected override bool Transform(
            SclSimpleExpr node,
            IPySclReplacerContext context,
            SclSimpleExpr originalNode,
            out SclSimpleExpr result)
        {
            result = SclNullNodeUtils.SimpleExprNode;
            return true;
        }
    }
}
