/*
 * Decides which names and function calls inside Oracle embedded SQL count as bindings, by
 * extending the shared binding manager with Oracle symbol lookups made through the context's
 * symbol resolver. One lazily created instance is exposed. A single name is marked if the base
 * rules, the package-constant check or the Oracle built-in variable check accepts it. A member
 * access is marked through the base rules or the package-constant check. Any other name node is
 * not marked.
 */
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Binding;
using Miberia.Ora.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Manages a node's binding status for an Oracle statement.
/// </summary>
public class OraBindingManager : BindingManager
{
    /// <summary>
    /// Backing field for Instance, created on first access.
    /// </summary>
    private static OraBindingManager instance;

    /// <summary>
    /// Prevents a default instance of the <see cref="OraBindingManager" /> class from being created.
    /// </summary>
    private OraBindingManager()
    {
    }

    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <value>The instance.</value>
    public static OraBindingManager Instance => instance ?? (instance = new OraBindingManager());

    /// <inheritdoc />
    public override bool IsUdfFunction(SqlFunctionExpr node, PreProcessContext ctx)
    {
        var functionName = node.GetNodeName();
        // A call counts as a UDF when the resolver knows its name as a function.
        return ctx.SymbolResolver.IsFunction(functionName);
    }

    public override bool IsParameterOrLocalVariable(
        string parentName,
        string symbolName,
        PreProcessContext ctx)
    {
        // Without an owning name no qualified key can be formed, so the name is not treated as a
        // parameter or local variable.
        if (string.IsNullOrEmpty(parentName))
        {
            return false;
        }
        // The lookup key is qualified by the owning name, so cursor C with parameter P is looked
        // up as "C.P". A local variable, a parameter or an Oracle reference-type symbol qualifies.
        var symbol = ctx.SymbolResolver.GetSymbol<ISqlSymbol>($"{parentName}.{symbolName}");
        return symbol is ILocalVariableSymbol || symbol is IParameterSymbol || symbol is IOraReferenceTypeSymbol;
    }

    /// <inheritdoc/>
    protected override bool IsQualifiedParameterOrLocalVariable(ISqlName node, PreProcessContext ctx)
    {
        var name = node.Names.FirstOrDefault();
        // Only the first part of a qualified name is checked. For r.field, r is wrapped as a
        // single-name expression and tested for being a record or row-type variable.
        return OraRecordsUtils.IsExprRecordOrRowType(SqlEmit.Instance.SingleNameExpr(name), ctx.SymbolResolver, out _);
    }

    protected override bool ShouldBeMarkedAsBinding(ISqlName node, PreProcessContext ctx)
    {
        return node switch
        {
            SqlMemberAccessExpr => base.ShouldBeMarkedAsBinding(node, ctx) || IsPackageConstant(node, ctx),
            SqlSingleNameExpr => base.ShouldBeMarkedAsBinding(node, ctx) || IsPackageConstant(node, ctx) || IsNameThatShouldBeBinded(node, ctx),
            _ => false
        };
    }

    /// <inheritdoc />
    protected override bool IsNameThatShouldBeBinded(ISqlName name, PreProcessContext ctx) =>
        OraTypeSolver.Instance.IsSQLBuiltInVariable(name)
        || base.IsNameThatShouldBeBinded(name, ctx);

    protected override bool IsParameterOrLocalVariable(ISqlName node, PreProcessContext ctx)
    {
        var symbol = node.GetName();
        // The owning name is the parametrizable cursor name, and the cast requires the Oracle
        // preprocess context. When that name is null or empty, the qualified check returns false
        // and the base check decides.
        var parentName = ((OraPreprocessContext)ctx).ParametrizableCursorName;
        return IsParameterOrLocalVariable(parentName!, symbol, ctx) || base.IsParameterOrLocalVariable(node, ctx);
    }

    private bool IsPackageConstant(ISqlName node, PreProcessContext ctx)
    {
        var name = node.GetName();
        var symbolKey = SqlSymbolKeyFactory.Instance.CreateKey(name);
        // A name is a package constant when its symbol key resolves to an Oracle constant symbol.
        return ctx.SymbolResolver.GetSymbol(symbolKey) is IOraConstantSymbol;
    }
}
