using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// A direct SQL Server <c>DIFFERENCE</c> call accepts <c>char</c>, <c>varchar</c>, <c>nchar</c>, and
/// <c>nvarchar</c> arguments. This pass marks a data type of one of these four character types when it
/// appears inside a direct <c>DIFFERENCE</c> call.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlDifferenceArgumentDataTypePreprocess : BaseSearchAstDelegate<SqlDataType, TSqlPreProcessContext>
{
    /// <summary>
    /// Only a data type nested somewhere inside a direct DIFFERENCE call is marked, at most once,
    /// whatever the nesting depth.
    /// </summary>
    protected override void Visit(SqlDataType node, TSqlPreProcessContext ctx)
    {
        if (!IsTargetEquivalentCharacterType(node))
            return;

        // The first enclosing DIFFERENCE found is enough, so the loop returns right after marking.
        foreach (var enclosingParentUntyped in ctx.GetParents())
        {
            if (enclosingParentUntyped is not SqlFunctionExpr function ||
                !TSqlDifferenceFunctionProof.HasDirectAsciiName(function))
                continue;

            TSqlDecorations.MarkDifferenceArgumentEquivalentDataType(node, ctx.ItemInstance);
            return;
        }
    }

    /// <summary>
    /// Other types, such as text or binary types, are never marked by this pass.
    /// </summary>
    private static bool IsTargetEquivalentCharacterType(SqlDataType node)
        => node.Value is SqlType.Char or SqlType.NChar or SqlType.NVarchar or SqlType.Varchar;
}
