/*
 * Rewrites an Oracle PL parameter description as one typed Variant when it carries an OUT keyword
 * and its type is a cursor: the type name contains SYS_REFCURSOR, or it resolves to a custom type
 * whose kind is a ref cursor. Before its children are visited, the parameter's type name is handed
 * to an optional out-cursor collector.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Replaces OUT cursor type parameters with Variant
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraCursorOutParameterReplacer : OraSingleReplaceAstDelegate<
    OraPlParameterDescription,
    OraPlParameterDescription,
    OraToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.VeryLow;

    private readonly IOutCursorTypeCollector CursorTypeCollector;

    [ImportingConstructor]
    public OraCursorOutParameterReplacer(
        [Import(AllowDefault = true)] IOutCursorTypeCollector cursorTypeCollector)
    {
        CursorTypeCollector = cursorTypeCollector;
    }

    protected override bool IsApplicable(OraPlParameterDescription node, OraToSnowContext context)
    {
        string type = node.DataType.GetTypeName();
        bool supported = IsSysRefCursor(type) || IsCursorCustomType(type, context);
        // The cursor-type check runs first, but a cursor parameter without an OUT keyword is still
        // left alone.
        return node.Out.HasValue && supported;
    }

    protected override void BeforeChildren(OraPlParameterDescription node, OraToSnowContext ctx)
    {
        // The import allows a default, so the collector may be null and is then skipped.
        CursorTypeCollector?.AddCursor(node.DataType.GetTypeName());
    }

    protected override OraPlParameterDescription NewNode(OraPlParameterDescription node, OraToSnowContext ctx)
        => Ora.PlParameterDescription(Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Variant))));

    private bool IsSysRefCursor(string type)
        => type.Contains("SYS_REFCURSOR", StringComparison.OrdinalIgnoreCase);

    private bool IsCursorCustomType(string type, OraToSnowContext context)
    {
        var symbol = context.SymbolResolver.GetSymbol<SqlEmbeddedCustomTypeSymbol>(type);
        // An unresolved type name yields a null symbol and so false.
        return symbol?.Kind is IOraRefCursorTypeSymbol;
    }
}
