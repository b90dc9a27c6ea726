/*
 * Adds the object-tagging comment to a CREATE TABLE by rebuilding the node. The tag provider is
 * injected through the MEF importing constructor. If the provider is null, the table is rebuilt
 * without a tag.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.AnsiToSnow.Utils
{
    [Export(typeof(ISqlObjectTaggingUtils))]
    public class SqlObjectTaggingUtils : ISqlObjectTaggingUtils
    {
        private readonly IObjectTaggingProvider objectTaggingProvider;

        [ImportingConstructor]
        public SqlObjectTaggingUtils(IObjectTaggingProvider objectTaggingProvider)
        {
            this.objectTaggingProvider = objectTaggingProvider;
        }

        private static SfEmit Sf => SfEmit.Instance;

        private static SqlEmit Sql => SqlEmit.Instance;

        public void AddCommentClauseToTable(SqlCreateTable node, ToSnowContext ctx, out SqlCreateTable result)
        {
            var contentsSource = node.TableContentsSource.Value;
            var tableName = node.TableName;

            // For CREATE TABLE AS subquery, the tag goes into a new properties list and the
            // original options are kept.
            if (contentsSource is ISqlAsSubquery)
            {
                var properties = new List<ISqlCreateTableProperty>();
                objectTaggingProvider?.AddObjectTagCommentAsDdlOption(properties, ctx);

                result = Sql.CreateTable(node.TableStart, tableName, properties, contentsSource, node.CreateTableOptions);
            }
            else
            {
                // ToList copies the options, so the source node's option list is not changed.
                var options = node.CreateTableOptions.ToList();
                objectTaggingProvider?.AddObjectTagCommentAsDdlOption(options, ctx);

                // Tables without a subquery get the tag among their options and pass null for
                // properties.
                result = Sql.CreateTable(node.TableStart, tableName, null, contentsSource, options);
            }
        }
    }
}
