/*
 * Rewrites parameter declarations while the context is inside a nested procedure or function.
 * Cursor types (SYS_REFCURSOR or a ref cursor custom type) become Variant, a type attribute access
 * with the REFERENCE keyword becomes an object type, and any other type is kept. NOCOPY parameters
 * also get an EWI decoration. Separately, every parameter node entered increments the context's
 * out-parameter count when its mode is OUT or IN OUT, nested or not.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Replaces parameters of NESTED procedures/functions
/// Replaces <see cref="OraPlParameterDescription"/> Nodes.
/// Converts cursor params to Variant
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraNestedProceduresParameterDescriptionReplacer : OraSingleReplaceAstDelegate<
    OraPlParameterDescription,
    OraPlParameterDescription,
    OraToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Highest;

    protected override void EnterNode(OraPlParameterDescription node, OraToSnowContext ctx)
    {
        switch (node.Mode)
        {
            case ParameterModeKind.InOut:
            case ParameterModeKind.Out:
                // The count is taken before the applicability check, so it also covers parameters
                // that are not replaced.
                ctx.OutParameterInfo.OutParameterCount++;
                break;
            default:
                break;
        }

        // The base call keeps the normal enter processing that follows the count.
        base.EnterNode(node, ctx);
    }

    protected override bool IsApplicable(OraPlParameterDescription node, OraToSnowContext context)
        => context.IsNestedProcedure;

    protected override OraPlParameterDescription NewNode(OraPlParameterDescription node, OraToSnowContext ctx)
    {
        // Only the data type is passed to the new description.
        var replace = Ora.PlParameterDescription(
            dataType: GetType(node.DataType, ctx));

        // NOCOPY has no target counterpart, so a marker is placed to the left of the new node.
        if (node.Nocopy.HasValue)
            EwiProcessor.AddEwiDecoration(
                replace,
                ctx,
                Issues.IssueName.NotNeccesaryKeyword,
                CommentPos.Left);

        return replace;
    }

    private static SqlTypeAttribute GetType(SqlTypeAttribute type, OraToSnowContext ctx)
    {
        var strType = type.GetTypeName();

        // The cursor check comes first, so a cursor type never reaches the REFERENCE branch.
        if (IsSysRefCursor(strType) || IsCursorCustomType(strType, ctx))
        {
            return Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Variant)));
        }

        if (type is OraPlTypeAttributeAccess access &&
            access.Keyword is { } keyword &&
            keyword.Kind == Miberia.Ora.Sql.Ast.Keyword.Reference)
        {
            return Sql.DataTypeAttribute(Sf.ObjectType());
        }

        // Non-cursor types without REFERENCE are returned as the same instance.
        return type;
    }

    private static bool IsSysRefCursor(string type)
        => type.Contains("SYS_REFCURSOR", StringComparison.OrdinalIgnoreCase);

    private static bool IsCursorCustomType(string type, OraToSnowContext context)
    {
        var symbol = context.SymbolResolver.GetSymbol<SqlEmbeddedCustomTypeSymbol>(type);
        // A name that resolves to no symbol gives false.
        return symbol?.Kind is IOraRefCursorTypeSymbol;
    }
}
