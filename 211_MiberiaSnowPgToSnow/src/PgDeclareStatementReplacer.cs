/*
 * Replaces a DECLARE statement whose declaration item list is empty with a newly built DECLARE
 * that also holds an empty item list. This applies to Pg, GP and Nz sources.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow;

[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
public class PgDeclareStatementReplacer : SingleReplaceAstDelegate<SqlDeclareStatement, SqlDeclareStatement, PgToSnowContext>
{
    protected override bool IsApplicable(SqlDeclareStatement node, PgToSnowContext context)
    {
        // Statements whose value is not an item list, or whose list has items, are not touched by
        // this delegate.
        return node.Value.Value is SqlDeclarationItemList item && item.List.IsEmpty;
    }
    protected override SqlDeclareStatement NewNode(SqlDeclareStatement node, PgToSnowContext ctx)
    {
        // Unlike the other replacers here, no trackerTokenSource is passed when building the node.
        return Sql.DeclareStatement(false, value: Sql.DeclarationItemList());
    }
}
