/*
 * During preprocessing, looks up each Spark USING clause's data source name in the context's file
 * type mappings. It stores the matched file type on the context as an int, or -1 when there is no
 * mapping.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Tasks;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SparkToSnow
{
    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class SparkUsingPreprocess : BaseSearchAstDelegate<Spark.Sql.Ast.SparkUsing, PreProcessContext>
    {
        protected override void Visit(Spark.Sql.Ast.SparkUsing node, PreProcessContext ctx)
        {
            var dataSourceName = node.DataSource.GetName(NameFormat.Default);
            // A later USING overwrites the value left by an earlier one. The -1 value is the same
            // sentinel SparkUsingReplacer tests against.
            ctx.ExternalTableFileType =
                ctx.FileTypeMappings.TryGetValue(dataSourceName, out SnowFlake.Sql.Ast.FileType fileType) ?
                (int)fileType : -1;
            base.Visit(node, ctx);
        }
    }
}
