/*
 * While inside a cursor, gives each name that resolves to a refcursor local variable a rename
 * decoration. The new name joins the name, the _Resultset_ suffix and the context's
 * RefCursorUsageCount, so cur with count 1 becomes cur_Resultset_1.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class RSRefcursorVariablePreProcess : BaseSearchAstDelegate<SqlName, RSToSnowPreProcessContext>
{
    private const string ResultsetPosfix = "_Resultset_";

    /// <summary>
    /// Visits each sql name inside a cursor and decorates all those which are
    /// of type refcursor with a new name
    /// </summary>
    protected override void Visit(SqlName node, RSToSnowPreProcessContext ctx)
    {
        // RSProcedureVisitor sets this flag to false at the start of each procedure.
        if (!ctx.IsInsideCursor)
        {
            return;
        }

        var localVariableSymbol = ctx.SymbolResolver.GetSymbol<ILocalVariableSymbol>(node.GetName(NameFormat.SimpleQualified));
        if (localVariableSymbol == null)
        {
            return;
        }

        // Non-refcursor variables keep their names.
        if (localVariableSymbol.Type != (SqlType)Miberia.Pg.Sql.Ast.PgType.Refcursor)
        {
            return;
        }

        var newName = node.GetName(NameFormat.SimpleQualified) + ResultsetPosfix + ctx.RefCursorUsageCount;
        RSDecorations.SetDecorationRenameRefCursor(node, ctx.ItemInstance, newName);
    }
}
