/*
 * Turns a Redshift COLLATE attribute outside CREATE DATABASE into an ANSI COLLATE node, mapping
 * case-insensitive to 'en-ci' and case-sensitive to 'en-cs'.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow;

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSCollateColumnReplacer : SingleReplaceAstDelegate<RSCollateAttribute, SqlCollate, RSToSnowContext>
{
    protected override bool IsApplicable(RSCollateAttribute node, RSToSnowContext context)
    {
        return context.Parent is not PgCreateDatabase;
    }

    protected override SqlCollate NewNode(RSCollateAttribute node, RSToSnowContext ctx)
    {
        SqlSimpleName? simpleName = null;
        switch (node.CasesensitiveOrInsensetive.Kind)
        {
            case (Miberia.RS.Sql.Ast.Keyword)RSSensitiveOrInsensitiveKeywords.Case_insensitive:
                // The single quotes are kept inside the name text itself.
                simpleName = Sql.SimpleName("'en-ci'");
                break;
            case (Miberia.RS.Sql.Ast.Keyword)RSSensitiveOrInsensitiveKeywords.Case_sensitive:
                simpleName = Sql.SimpleName("'en-cs'");
                break;
            // Any other keyword leaves simpleName null, and that null is passed to Sql.Collate as
            // it is.
            default:
                break;
        }

        return Sql.Collate(simpleName);
    }
}
