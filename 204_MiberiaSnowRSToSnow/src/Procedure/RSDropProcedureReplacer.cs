/*
 * Turns a PgDropProcedure node into a drop built by Sf.DropProcedure, passing each argument's
 * column type through the injected data type mapper. The node's children are skipped, and the
 * replacement applies only when there is at least one procedure name and every argument has a
 * column type.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.RSToSnow.Procedure;

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSDropProcedureReplacer : RSTopLevelObjectReplaceAstDelegate<PgDropProcedure, SqlDropProcedure>
{
    private readonly ISqlDataTypeMapper dataTypeMapper;

    [ImportingConstructor]
    public RSDropProcedureReplacer(ISqlDataTypeMapper dataTypeMapper)
    {
        this.dataTypeMapper = dataTypeMapper;
    }

    protected override void BeforeChildren(PgDropProcedure node, RSToSnowContext ctx)
    {
        ctx.Visitor.SkipChildren();
        base.BeforeChildren(node, ctx);
    }

    /// <summary>
    /// The argument check keeps a null ColumnType from ever reaching Transform in NewNode; an empty
    /// argument list passes All.
    /// </summary>
    protected override bool IsApplicable(PgDropProcedure node, RSToSnowContext context)
        => node.ProcedureNames.Any()
            && node.Arguments.All(argument => argument.ColumnType != null);

    protected override SqlDropProcedure NewNode(PgDropProcedure node, RSToSnowContext ctx)
    {
        var dataTypes = node.Arguments
            .Select(argument => this.dataTypeMapper.Transform(argument.ColumnType, ctx))
            .ToList();

        // With no arguments this stays null rather than becoming an empty sequence: two arguments
        // give a two-type list, none gives null.
        Sequence<SqlDataType, SqlComma>? argumentTypes = null;
        if (dataTypes.Count > 0)
        {
            argumentTypes = Sequence.Create<SqlDataType, SqlComma>(dataTypes, null, false);
        }

        return Sf.DropProcedure(
            Sql.DropProcedureStart(),
            Sql.IfNotExists(false),
            node.ProcedureNames,
            argumentTypes);
    }
}
