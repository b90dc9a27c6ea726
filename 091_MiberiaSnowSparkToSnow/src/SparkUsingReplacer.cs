/*
 * Removes Spark USING nodes in Spark->Snow and Dbx->Snow conversion, but only when the context
 * holds a file type other than -1.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SparkToSnow
{
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class SparkUsingReplacer
        : BaseRemoveNodeReplacer<Spark.Sql.Ast.SparkUsing, ToSnowContext>
    {
        protected override bool IsApplicable(Spark.Sql.Ast.SparkUsing node, ToSnowContext ctx)
            => ctx.ExternalTableFileType != -1;
    }
}
