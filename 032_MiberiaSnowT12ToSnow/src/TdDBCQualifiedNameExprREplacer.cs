using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Maps references to DBC catalog objects onto their target equivalents, or keeps them and reports
/// a warning when no mapping exists.
/// </summary>
[Export(ExportConstants.ToSqlSnowContractName, typeof(IExtensibleAstDelegate))]
public class TdDbcQualifiedNameExprReplacer : TdSingleReplaceAstDelegate<SqlQualifiedNameExpr, SqlExpr, T12ToSnowReplacerContext>
{
    #region Overridden methods
    /// <summary>
    /// Only the outermost qualified name is handled, so a name nested inside another name is not
    /// rewritten twice.
    /// </summary>
    protected override bool IsApplicable(SqlQualifiedNameExpr node, T12ToSnowReplacerContext context)
    {
        // skip DBC qualified names that are part of a qualified name 
        // since Ast.Parent can be any node of Ast.SqlQualifiedName we symply check that
        // is not and SqlQualifiedName  
        return context.Parent is not SqlExprName && T12DbcInventory.IsDbcReference(node, context);
    }

    protected override SqlExpr NewNode(SqlQualifiedNameExpr node, T12ToSnowReplacerContext ctx)
    {
        SqlExpr result;
        var resultName = new List<string>();

        var fullName = node.GetName();
        var parts = fullName.Split('.');

        bool allPartsMapped = true;
        //Capture original unqualified catalog tablename for EWI if present in name
        var tableName = string.Empty;
        bool reportDbcReference = false;
        //Name reported in the EWI for references that are kept unchanged
        var dbcRefName = fullName;

        // Special names in the last part, such as DATABASE, are replaced by a whole expression and
        // bypass the part-by-part mapping.
        if (T12ReservedWordsMapping.DbcSpecialMappingsDictionary.TryGetValue(parts[^1], out var exprSelector))
        {
            // Reserved names mapping and taking into account the DBC case considerations(  Databse databasename => CURRENT_DATABASE()  )
            return exprSelector();
        }

        // Each part must map for the name to be rewritten; the first part that cannot be mapped
        // stops the loop and leaves the node as it was.
        for (int index = 0; index < parts.Length; index++)
        {
            var part = parts[index];
            // True only for the last part of a name with at least two parts, so parts[index - 1]
            // is always a valid qualifier wherever it is read.
            bool isQualifiedLastPart = index == parts.Length - 1 && index > 0;

            if (isQualifiedLastPart && TdColumnsCatalogFieldMapping.TryMapQualified(part, parts[index - 1], ctx, out var columnName))
            {
                resultName.Add(columnName);
                // Recorded so a column mapped from a catalog table gets the DBC_003 warning and
                // keeps its source spelling below.
                tableName = part;
            }
            else if (isQualifiedLastPart && TdDatabasesCatalogFieldMapping.TryMapQualified(part, parts[index - 1], ctx, out var databaseFieldName))
            {
                resultName.Add(databaseFieldName);
            }
            else if (isQualifiedLastPart && TdDatabasesCatalogFieldMapping.IsDatabasesCatalogQualifier(parts[index - 1], ctx))
            {
                allPartsMapped = false;
                reportDbcReference = true;
                break;
            }
            else if (isQualifiedLastPart && T12DbcInventory.IsQualifierOfPreservedDbcObject(parts[index - 1], ctx))
            {
                /*Dbc tables or Views  qualified by another Dbc table or view fully preserved in Snowflake*/
                allPartsMapped = false;
                break;
            }
            else if (T12ReservedWordsMapping.DbcWordsDictionary.TryGetValue(part, out var dbcWord))
            {
                resultName.Add(dbcWord);
            }
            else if (ctx.IsWithinQueryWithContext() && ctx.GetQueryContext().DbcReferenceNames.Contains(part))
            {
                resultName.Add(part);
            }
            else if (isQualifiedLastPart && TdColumnsCatalogFieldMapping.TryGetBuiltInReferenceName(part, parts[index - 1], ctx, out var builtInName))
            {
                allPartsMapped = false;
                reportDbcReference = true;
                dbcRefName = builtInName;
                break;
            }
            else
            {
                allPartsMapped = false;
                break;
            }
        }

        // Rebuilds the mapped parts left to right, so parts A, B, C become ((A).B).C.
        if (allPartsMapped)
        {
            // Comments are cut from the source node first and then attached to the new name, so
            // they are neither lost nor duplicated.
            var copyComments = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);
            SqlExprName sqlExprNames = null;

            foreach (var name in resultName)
            {
                if (sqlExprNames is null)
                {
                    sqlExprNames = Sql.SingleNameExpr(name);
                }
                else
                {
                    sqlExprNames = Sql.QualifiedNameExpr(sqlExprNames, Sql.SingleNameExpr(name));
                }
            }
            result = NodeCommentsUtils.AddOriginalComments(sqlExprNames, copyComments);

            if (tableName.Length > 0)
            {
                /*Tables from DBC are tranalted to appropiate columns on information schema tables with
                 qualified names that are of diferent structure thnat DBC naming schema.
                 */
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.WarningDBCColumnsV, CommentPos.Leading);
                result = TdColumnsCatalogSelectItemName.KeepSourceSpelling(result, tableName, node, ctx);
            }
        }
        else if (reportDbcReference)
        {
            // The warning names the built-in reference when one was found; otherwise it names the
            // full source name.
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.BuiltInDbcReferenceIsNotSupported,  CommentPos.Leading, [dbcRefName]);
            result = node;
        }
        else
        {
            result = node;
        }

        return result;
    }

    #endregion
}
