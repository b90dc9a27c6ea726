/*
 * Decides which SQL names in a tree are bindings, meaning references to procedure parameters or
 * local variables, and records each decision as a decoration on the node, keyed by an item
 * instance. A name counts as a variable when the resolver finds a local variable or parameter
 * symbol under "parent.name", where the parent is the top of the context's
 * ParametrizableObjectName stack. IgnoreBindings reduces select columns to single names and marks
 * those that must not bind. MarkCastOperantAsBindingIfApply flags cast operands whose variable is
 * typed Date or Datetime. The Is/Must query methods read these decorations back later.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using ISymbol = Miberia.Common.SymbolTable.Interfaces.ISymbol;

namespace Miberia.Snow.Common;

/// <summary>
/// Subclasses must implement IsUdfFunction; the lookups are virtual, and by default qualified names
/// are never treated as variables.
/// </summary>
public abstract class BindingManager
{
    public abstract bool IsUdfFunction(SqlFunctionExpr node, PreProcessContext ctx);

    /// <summary>
    /// Builds the resolver key that IsSingleAccessAColumnInTable looks up; derived classes may
    /// replace it.
    /// </summary>
    protected virtual SqlSymbolKeyFactory KeyFactory { get; } = SqlSymbolKeyFactory.Instance;

    public void MarkCastOperantAsBindingIfApply<TContext>(SqlCastSpecification node, TContext ctx)
        where TContext : ToSnowContext, ISymbolResolverContext
    {
        // All three conditions must hold: the cast is inside a procedural block, its operand is a
        // bare single name, and that name resolves to a Date or Datetime variable;
        // IsCastExpressionBinding later reads the resulting mark.
        if (ctx.IsEmbeddedInProceduralBlock &&
            node.CastOperand.Operand.Value is SqlSingleNameExpr sqlSingleNameExpr &&
            ShoulAddDateKeyword(sqlSingleNameExpr, ctx))
        {
            MarkCastExpressionAsBinding(sqlSingleNameExpr, ctx.ItemInstance);
        }
    }

    public bool HasMissingDependencies(ICompound node, IDecorable instance)
    {
        return Decorations.GetDecorationHasMissingDependencies(node, instance);
    }

    public bool IsCastExpressionBinding(SqlExpr node, IDecorable instance)
    {
        return Decorations.GetDecorationForBindingInCast(node, instance);
    }

    public bool IsBinding(ICompound node, IDecorable instance)
    {
        return Decorations.GetDecorationIsBinding(node, instance);
    }

    public bool MustNotBeBinded(ICompound node, IDecorable instance)
    {
        return Decorations.GetDecorationDontBind(node, instance);
    }

    /// <summary>
    /// Sets the don't-bind decoration that MustNotBeBinded reads back.
    /// </summary>
    public void IgnoreSingleAccessBinding(ICompound node, IDecorable instance)
    {
        Decorations.SetDecorationDontBind(node, instance);
    }

    public virtual SqlSingleNameExpr? GetSingleNameExpression(SqlExpr node)
    {
        // Unwraps host parameters, set-function arguments and aliases down to a single name; for
        // example, an alias over "x" yields the "x" node, while a qualified name or literal yields
        // null.
        return node switch
        {
            SqlSingleNameExpr sqlSingleNameExpr => sqlSingleNameExpr,
            SqlHostParameterName sqlHostParameterName => GetSingleNameExpression(sqlHostParameterName
                .Identifier),
            SqlGeneralSetFunctionAnsi sqlGeneralSetFunctionAnsi => GetSingleNameExpression(
                sqlGeneralSetFunctionAnsi.ValueExpression),
            SqlExprAlias sqlExprAlias => GetSingleNameExpression(sqlExprAlias.Expr),
            _ => null
        };
    }

    public virtual bool IsLocalVariableOrParameter(ICompound node, PreProcessContext ctx)
    {
        // A host parameter recurses into its identifier, any other ISqlName goes to the symbol
        // lookup, and non-name nodes are false.
        return node switch
        {
            SqlHostParameterName sqlHostParameterName => IsLocalVariableOrParameter(
                sqlHostParameterName.Identifier, ctx),
            ISqlName sqlName => IsParameterOrLocalVariable(sqlName, ctx),
            _ => false
        };
    }

    public void MarkAsBinding(ICompound node, IDecorable itemInstance)
    {
        Decorations.SetDecorationIsBinding(node, itemInstance, true);
    }

    public virtual bool IsParameterOrLocalVariable(string parentName, string symbolName, PreProcessContext ctx)
    {
        // An empty parent means no enclosing parametrizable object, so the lookup is skipped; with
        // parent "P1" and name "x", the key looked up is "P1.x".
        if (string.IsNullOrEmpty(parentName))
        {
            return false;
        }
        var symbol = ctx.SymbolResolver.GetSymbol<ISqlSymbol>(parentName + "." + symbolName);
        return symbol is ILocalVariableSymbol || symbol is IParameterSymbol;
    }

    internal void MarkScopeParentNotFound(ICompound node, IDecorable itemInstance)
    {
        Decorations.SetDecorationHasMissingDependencies(node, itemInstance);
    }

    protected internal virtual bool IsSingleAccessAColumnInTable(ISqlName name, IAnsiSymbolResolver resolver)
    {
        var key = KeyFactory.CreateKey(name.GetName(NameFormat.SimpleQualified));
        // True only when the resolved symbol is a column; an unresolved name gives false.
        return resolver.GetSymbol(key) is IColumnSymbol;
    }

    protected internal virtual bool ShouldBeMarkedAsBinding(ISqlName node, PreProcessContext ctx)
    {
        // Qualified and member-access names go to IsQualifiedParameterOrLocalVariable, which
        // returns false unless it is overridden.
        return node switch
        {
            SqlSingleNameExpr => IsLocalVariableOrParameter(node, ctx),
            SqlQualifiedNameExpr => IsQualifiedParameterOrLocalVariable(node, ctx),
            SqlMemberAccessExpr => IsQualifiedParameterOrLocalVariable(node, ctx),
            _ => false,
        };
    }

    internal bool IsParameterOrLocalVariable(Type symbolType)
    {
        // Compares exact runtime types, so types derived from these symbols do not match.
        return symbolType == typeof(ParameterSymbol) || symbolType == typeof(LocalVariableSymbol);
    }

    /// <summary>
    /// When a select id from table  --> id should not be a binding
    /// only when a single access expression (identifier.identifier --> ignore.
    /// </summary>
    internal void IgnoreBindings(IEnumerable<SqlExpr> columns, PreProcessContext ctx,
        Action<SqlSingleNameExpr>? action = null)
    {
        foreach (var column in columns)
        {
            var name = GetSingleNameExpression(column);
            // Columns that do not reduce to a single name are skipped, and names that must bind
            // keep their current state.
            if (name != null && !IsNameThatShouldBeBinded(name, ctx))
            {
                IgnoreSingleAccessBinding(name, ctx.ItemInstance);
                if (action != null)
                {
                    action(name);
                }
            }
        }
    }

    protected internal virtual bool IsNameThatShouldBeBinded(ISqlName name, PreProcessContext ctx)
    {
        // Both the migrate-to-script flag and a variable or parameter hit are required; otherwise
        // the name is treated as an ordinary column.
        return ctx.ShouldMigrateToSnowScript && IsLocalVariableOrParameter(name, ctx);
    }

    protected internal virtual bool IsQualifiedParameterOrLocalVariable(ISqlName node, PreProcessContext ctx)
    {
        return false;
    }

    protected virtual bool IsParameterOrLocalVariable(ISqlName node, PreProcessContext ctx)
    {
        // Uses the innermost object on the stack; an empty stack gives an empty parent, which
        // makes the overload return false.
        var parentName = ctx.ParametrizableObjectName.Count > 0
            ? ctx.ParametrizableObjectName.Peek()
            : string.Empty;
        var symbolName = node.GetName(NameFormat.SimpleQualified);
        return IsParameterOrLocalVariable(parentName, symbolName, ctx);
    }

    private void MarkCastExpressionAsBinding(SqlSingleNameExpr node, IDecorable instance)
    {
        Decorations.SetDecorationForBindingInCast(node, instance);
    }

    /// <summary>
    /// Only parameter or local variable symbols contribute their type; anything else stays
    /// UnknownType and yields false.
    /// </summary>
    private bool ShoulAddDateKeyword(SqlSingleNameExpr node, ISymbolResolverContext ctx)
    {
        var symbol = ctx.GetSymbol<ISymbol>(node.GetName(NameFormat.SimpleQualified));
        var type = SqlType.UnknownType;
        if (symbol is ISqlTypeSymbol sqlTypeSymbol && sqlTypeSymbol is ParameterSymbol or LocalVariableSymbol)
        {
            type = sqlTypeSymbol.Type!.Value;
        }
        return type switch
        {
            SqlType.Date => true,
            SqlType.Datetime => true,
            _ => false
        };
    }
}
