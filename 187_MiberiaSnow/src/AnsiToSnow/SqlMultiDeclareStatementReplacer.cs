/*
 * Merges a run of DECLARE statements into one DECLARE for Snowflake output. Each matched statement
 * appends its declaration items to the context's shared DeclareStatements list and yields null.
 * This continues until the statement whose original node hash code is in LastDeclareStatementId
 * arrives. That statement emits one DECLARE holding every accumulated item, then clears the list
 * and removes its id. For example, three DECLAREs of one variable each give nothing, nothing, and
 * then a single DECLARE of all three variables.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.AnsiToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class SqlMultiDeclareStatementReplacer : SingleReplaceAstDelegate<ISqlStatementWithTermination, ISqlStatementWithTermination, ToSnowContext>
    {
        protected override bool IsApplicable(ISqlStatementWithTermination node, ToSnowContext context)
        {
            return node.GetStatement() is SqlDeclareStatement;
        }

        protected override ISqlStatementWithTermination? NewNode(ISqlStatementWithTermination node, ToSnowContext ctx)
        {
            var sqlDeclareStatement = node.GetStatement() as SqlDeclareStatement;
            ISqlStatementWithTermination? result = null;
            // The hash code of the context's original node is the key that identifies the closing
            // declaration.
            var nodeCode = ctx.OriginalNode.GetHashCode();
            var body = sqlDeclareStatement?.Value;
            if (body is { HasValue: true, Value: SqlDeclarationItemList declarationItemList })
            {
                ctx.DeclareStatements.AddRange(declarationItemList.List);
            }
            // An empty accumulated list produces nothing, even at the closing declaration.
            if( ctx.LastDeclareStatementId.Contains(nodeCode) && ctx.DeclareStatements.Count > 0) 
            {
                var sqlDeclarationItemList = Sql.DeclarationItemList(ctx.DeclareStatements);
                // Liveness is checked before ClearDeclareStatements because HasLiveDeclaration
                // reads the accumulated items.
                bool hasLiveDeclaration = HasLiveDeclaration(ctx);
                ctx.ClearDeclareStatements();
                ctx.LastDeclareStatementId.Remove(nodeCode);

                var newDeclaration = Sql.DeclareStatement(true, sqlDeclarationItemList);
                // If no accumulated item is live, the merged declaration is still emitted, but
                // commented out.
                if (!hasLiveDeclaration)
                    PrettyPrinter.CommentOut(ctx.ItemInstance, newDeclaration);
                result = Sf.Stat(newDeclaration);
            }
            else
            {
                result = null;
            }
            return result;
        }

        private static bool HasLiveDeclaration(ToSnowContext ctx)
        {
            // One live item is enough to keep the merged declaration; false is returned only after
            // every item fails the check.
            foreach (var statement in ctx.DeclareStatements)
            {
                if (IsLive(statement, ctx.ItemInstance))
                {
                    // Declaration with variable name only have no item selfterminatedsqlnode
                    // But will have the decoration in selfterminatedsqlnode so need to check both of them.
                    if (statement.Item is null || IsLive(statement.Item, ctx.ItemInstance))
                        return true;
                }
            }
            return false;
        }

        private static bool IsLive(ICompound node, IDecorable instance)
        {
            // A node is live only when it is not marked for removal, has no comment-out marker,
            // and is not already commented.
            return !Decorations.GetShouldNodeBeRemoved(node, instance)
                && !Decorations.HasCommentOutMarker(node, instance)
                && !Decorations.IsCommented(node, instance);
        }

    }
}
