/*
 * Binds an alias name to another symbol, found by a key, and forwards lookups through it. Each
 * read resolves ReferenceKey again through the base scope resolution, so nothing is cached. When
 * the resolved symbol is root-aware, it is given the context's root scope, or the stored root when
 * the context has none. ResolveSymbol first records the context root, then queries the referenced
 * scope. Cloning copies the key, alias name, reference key and root. Serialization writes only the
 * first three.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable;

public class AliasSymbol : SqlScope, IAliasSymbol
{
    /// <summary>
    /// Fallback root handed to root-aware references when the resolution context carries no root
    /// scope. It is set only through SetRoot or by cloning.
    /// </summary>
    private IScope root;

    internal AliasSymbol( ISymbolKey key, string aliasName, ISymbolKey reference) : base(aliasName)
    {
        Key = key;
        AliasName = aliasName;
        ReferenceKey = reference;
    }

    private AliasSymbol() { 
    }

    public string AliasName { get; private set;}

    public ISymbolKey ReferenceKey { get; private set; }

    public ISymbolKey Key { get; private set; }

    public Scope TableReference
    {
        get
        {
            // Unwraps one level: a referenced table reference symbol yields its own
            // TableReference, any other scope is returned as is, and null comes back when the key
            // does not resolve to a Scope.
            var reference = GetReference<Scope>();
            return reference is ITableReferenceSymbol tableReference ? tableReference.TableReference : reference;
        }
    }

    /// <summary>
    /// Members come from the referenced scope, so the alias shows an empty sequence while the
    /// reference is unresolved or is not a scope symbol.
    /// </summary>
    public override IEnumerable<ISymbol> Symbols => GetReference<IScopeSymbol>()?.Symbols ?? [];

    public void SetRoot(IScope root)
    {
        // A null root is ignored, so a later lookup whose context has no root scope keeps the root
        // stored earlier.
        if (root != null) { this.root = root; }
    }

    /// <summary>
    /// Returns the actual symbol the alias is bound to.
    /// </summary>
    public T GetReference<T>(
        SymbolResolutionContext context = null,
        ExceptionHandler exceptionHandler = null,
        CancellationToken cancellationToken = default) where T : class
    {
        // Calls the base resolution rather than the override below. The override itself calls
        // GetReference, so going through it would recurse without end.
        var reference = base.ResolveSymbol(ReferenceKey, context, exceptionHandler, cancellationToken);
        if (reference is IRootAwareScope rootAware)
        {
            rootAware.SetRoot(context?.RootScope ?? root);
        }
        return reference as T;
    }

    protected override ISymbol ResolveSymbol(ISymbolKey symbolKey,
        SymbolResolutionContext context,
        ExceptionHandler exceptionHandler,
        CancellationToken cancellationToken)
    {
        SetRoot(context?.RootScope);
        var querySymbol = GetReference<IScopeSymbol>(context, exceptionHandler, cancellationToken);
        // The alias is being asked for the very key it stands for. The checks run in order: a
        // column the referenced scope returns for that key, then a lazy scope's resolved
        // reference, then the referenced scope itself.
        if (ReferenceKey.Equals(symbolKey))
        {
            //Looks for the column but the underline table should be provided
            if (querySymbol?.GetSymbol(symbolKey, context) is IColumnSymbol column)
            {
                return column;
            }

            if (querySymbol is ISqlLazyScope lazyScope)
            {
                return lazyScope.GetSymbolReference(context, exceptionHandler, cancellationToken);
            }
            return querySymbol;
        }

        // Any other key is looked up in the referenced scope. The result is null when the
        // reference cannot be resolved.
        return querySymbol?.GetSymbol(symbolKey, context);
    }

    protected override Scope CreateClone()
    {
        return new AliasSymbol()
        {
            Key = Key,
            AliasName = AliasName,
            ReferenceKey = ReferenceKey,
            root = root
        };
    }

    #region Serialization

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class AliasSymbolSerializer : ScopeItemSerializer<AliasSymbol>
    {
        public override long Key => 636955964140878989L;

        protected override AliasSymbol CreateObject(SerializerContext ctx)
        {
            return new AliasSymbol();
        }

        protected override void DeserializeScope(AliasSymbol node, SerializerContext ctx)
        {
            node.Key = (ISymbolKey)ctx.Read();
            node.AliasName = (string)ctx.Read();
            node.ReferenceKey = (ISymbolKey)ctx.Read();
        }

        protected override void SerializeScope(AliasSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
            ctx.Write(node.AliasName);
            ctx.Write(node.ReferenceKey);
        }
    }

    #endregion
}
