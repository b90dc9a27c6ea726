/*
 * Rewrites single-name expressions whose simple-qualified text contains characters that
 * CommonUtils flags as unsupported by Snowflake, using the name that the context's GetNewName
 * produces. Names already wrapped in double quotes are kept as they are, so only unquoted names
 * are replaced.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.AnsiToSnow
{
    [Export("Ansi->Snow", typeof(IExtensibleAstDelegate))]
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
    
    public class SqlDatabaseSchemaSingleNameExprReplacer : SingleReplaceAstDelegate<SqlSingleNameExpr, SqlSingleNameExpr, ToSnowContext>
    {
        protected override bool IsApplicable(SqlSingleNameExpr node, ToSnowContext context)
        {
            return CommonUtils.ContainsSnowflakeUnsupportedCharacters(node.GetName(NameFormat.SimpleQualified));
        }

        protected override SqlSingleNameExpr NewNode(SqlSingleNameExpr node, ToSnowContext ctx)
        {
            var nameToUse = node.GetName(NameFormat.SimpleQualified);
            // A name such as "my col", with a leading and a trailing double quote, is returned
            // unchanged; my col without quotes falls through to the rewrite.
            if (nameToUse.StartsWith(@"""") && nameToUse.EndsWith(@""""))
            {
                return node;
            }
            // Only the text of the new name is reused, wrapped in a fresh single-name expression
            // built with Sql.SingleNameExpr.
            return Sql.SingleNameExpr(ctx.GetNewName(node).GetName(NameFormat.SimpleQualified));
        }
    }
}
