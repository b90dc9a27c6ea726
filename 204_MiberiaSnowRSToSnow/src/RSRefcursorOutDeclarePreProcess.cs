/*
 * Inside a procedure, records each local declaration whose first name resolves to the refcursor
 * type, keyed by its simple qualified name. RSProcedureVisitor uses this map to decorate
 * declarations that are also passed as refcursor-out arguments.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.SymbolTable;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Pre-pass: for each PgLocalVariableDeclare inside a stored procedure, records
/// declarations whose type is refcursor so the RSProcedureVisitor can decorate them.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class RSRefcursorOutDeclarePreProcess : BaseSearchAstDelegate<PgLocalVariableDeclare, RSToSnowPreProcessContext>
{
    protected override void Visit(PgLocalVariableDeclare node, RSToSnowPreProcessContext ctx)
    {
        // Declarations outside procedures or without a data type are ignored.
        if (!ctx.IsInsideProcedure || node.DataType is not { HasValue: true })
            return;

        var declareType = PgTypeSolver.Instance.GetTypeByName(
            node.VariablesNames.Names.First,
            key => ctx.SymbolResolver.GetSymbol(key));

        if (declareType != (Miberia.AnsiSql.AST.SqlType)Miberia.Pg.Sql.Ast.PgType.Refcursor)
            return;

        var varName = node.VariablesNames.Names.First.GetName(NameFormat.SimpleQualified);
        // TryAdd keeps the first declaration recorded for a name.
        ctx.RefcursorDeclareNodes.TryAdd(varName, node);
    }
}
