/*
 * Keeps a symbol resolver's open scopes in step with an AST walk. When the visitor starts a
 * compound node that the scope metadata marks as opening a scope, one or more resolver scopes are
 * opened and the count is recorded on that node. When the visitor ends the same node, that count
 * is read back and the same number of scopes is closed. The per-node count, stored as an AST
 * decoration, is the only state the start and end handlers share. The handlers must be attached
 * through SetupVisitor before visiting begins.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;
using Snowflake.Common.SymbolTable.Interfaces;

namespace Snowflake.Common.SymbolTable
{
    public class ScopeAwareContext : SearchContext
    {
        private readonly ISymbolResolver symbolResolver;
        private readonly ScopeMetadata scopeMetadata;

        public ScopeAwareContext(AstSourceBuilder astInstance,
                                 ISymbolResolver symbolResolver,
                                 ExceptionHandler exceptionHandler) : base(exceptionHandler)
        {
            scopeMetadata = new ScopeMetadata(astInstance);
            this.symbolResolver = symbolResolver;
        }

        private void OpenScopeEvent<IAst, ScopeHandledContext>(IAst node, ScopeHandledContext context)
        {
            // Nodes with a scope key open one scope per level of that key. Other nodes move the
            // resolver on to the next child scope of its current scope.
            if (node is ICompound compound && scopeMetadata.ShouldOpenScope(compound))
            {
                var openTimes = scopeMetadata.GetScopeKey(compound) is ISymbolKey key ? OpenScope(key) : OpenScope();
                // The count holds only the opens that succeeded. The end handler therefore pops
                // exactly what was pushed, and a stored zero leads to no closes.
                scopeMetadata.MarkScopeStatus(compound, openTimes);
            }
        }

        private void CloseScopeEvent<IAst, ScopeHandledContext>(IAst node, ScopeHandledContext context)
        {
            if (node is ICompound compound && scopeMetadata.ShouldCloseScope(compound, out int closeTimes))
            {
                for (int i = 0; i < closeTimes; i++)
                    symbolResolver.CloseScope();
            }
        }

        protected override void SetupVisitor(IDelegatorVisitor<IAst> visitor)
        {
            ((IDelegatorVisitorWithEvents<IAst, ScopeAwareContext>)visitor).StartVisitEvent += OpenScopeEvent;
            ((IDelegatorVisitorWithEvents<IAst, ScopeAwareContext>)visitor).EndVisitEvent += CloseScopeEvent;
            base.SetupVisitor(visitor);
        }

        protected override void UnsetVisitor(IDelegatorVisitor<IAst> visitor)
        {
            ((IDelegatorVisitorWithEvents<IAst, ScopeAwareContext>)visitor).StartVisitEvent -= OpenScopeEvent;
            ((IDelegatorVisitorWithEvents<IAst, ScopeAwareContext>)visitor).EndVisitEvent -= CloseScopeEvent;
            base.UnsetVisitor(visitor);
        }

        /// <summary>
        /// Open a scope for each level of the symbolKey if it is 
        /// ISymbolKey qualified
        /// </summary>
        /// <param name="key">The symbol key to open the scope</param>
        /// <returns>
        /// The amount of scopes opened to eventually close them 
        /// </returns>
        private int OpenScope(ISymbolKey key)
        {
            int openTimes = 0;
            // Each pass opens the parent key and then continues with the pruned remainder. The
            // last, unqualified key is opened after the loop. A level the resolver cannot open is
            // not counted, because the resolver pushes only when it returns true.
            while (key is IQualifiedSymbolKey qualifiedSymbol)
            {
                if (symbolResolver.OpenScope(qualifiedSymbol.ParentKey))
                    openTimes++;
                key = qualifiedSymbol.PruneParent();
            }
            if (symbolResolver.OpenScope(key))
                openTimes++;
            return openTimes;
        }

        /// <summary>
        /// This is the keyless fallback: it counts 1 only when the resolver actually pushed its
        /// next child scope.
        /// </summary>
        private int OpenScope() =>
            symbolResolver.OpenScope() ? 1 : 0;
    }
}
