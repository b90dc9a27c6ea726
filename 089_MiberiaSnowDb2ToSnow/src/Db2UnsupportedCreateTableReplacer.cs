/*
 * Marks CREATE TABLE statements whose body is an OF type name or a staging-table definition as
 * unsupported. The statement is kept as is, tagged with a matching issue and registered as an
 * invalid top-level object. IsApplicable picks the two body kinds, and InitTopLevelDependencies
 * stops the visitor from descending into the statement. ReplaceTopLevel then adds the decoration,
 * with GetEwi choosing the issue from the body's type.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2UnsupportedCreateTableReplacer : Db2TopLevelObjectReplaceAstDelegate<SqlCreateTable, SqlCreateTable>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Highest;

        protected override bool IsApplicable(SqlCreateTable node, Db2ToSnowContext context)
        {
            ISqlTableContentsSource tableBody = node.TableContentsSource.Value;
            return tableBody is Db2OfTypeName ||
                    tableBody is Db2StagingTableDefinition;
        }

        protected override void InitTopLevelDependencies(SqlCreateTable node, Db2ToSnowContext ctx)
        {
            // Here we did not visit the child because the node we are getting is the one assigned
            // to TableContentsSource which had some problems while visiting it in the
            // Db2TopLevelObjectReplaceAstDelegate
            ctx.Visitor.SkipChildren();
        }

        protected override bool ReplaceTopLevel(SqlCreateTable node, Db2ToSnowContext ctx, out SqlCreateTable result)
        {
            // The same node is returned, so only the decoration and the invalid mark change the
            // output.
            result = node;
            EwiProcessor.AddEwiDecoration(result, ctx, GetEwi(node.TableContentsSource.Value));
            Common.Decorations.SetInvalidTopLevelObject(ctx.ItemInstance, result);
            // Returning true reports that the top-level replacement happened, with result set to
            // the original node.
            return true;
        }

        private static IssueName GetEwi(ISqlTableContentsSource tableBody)
        {
            // Example: an OF type-name body gives DB2_CREATE_TABLE_OF_TYPE_NAME. The two arms
            // match the kinds admitted by IsApplicable, and any other body type throws
            // NotImplementedException.
            return tableBody switch
            {
                Db2OfTypeName _ => IssueName.DB2_CREATE_TABLE_OF_TYPE_NAME,
                Db2StagingTableDefinition _ => IssueName.DB2_CREATE_STAGING_TABLE,
                _ => throw new NotImplementedException("Missing Case"),
            };
        }
    }
}
