using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Common.SymbolTable
{
    /// <summary>
    /// Replace symbolic key with resolved key scope and identifier values
    /// </summary>
    public class ReplaceScopeAwareContext : ReplaceContext
    {
        private readonly ISymbolResolver symbolResolver;
        private readonly ScopeMetadata scopeMetadata;

        /// <summary>
        /// Initializes the instance of the class <see cref="ReplaceScopeAwareContext"/>.
        /// </summary>
        /// <param name="astInstance">AST Instance to modify</param>
        /// <param name="symbolResolver">Symbol Resolver Object to access the semantic information</param>
        /// <param name="exceptionHandler">Exception handler */</param>
        public ReplaceScopeAwareContext(AstSourceBuilder astInstance, ISymbolResolver symbolResolver, ExceptionHandler exceptionHandler)
            : base(exceptionHandler)
        {
            // Per-tree record of which compound nodes opened scopes and how many.
            this.scopeMetadata = new ScopeMetadata(astInstance);
            this.symbolResolver = symbolResolver;
        }

        protected override void SetupVisitor(IDelegatorVisitor<IAst> visitor)
        {
            ((IDelegatorVisitorWithEvents<IAst, ReplaceScopeAwareContext>)visitor).StartVisitEvent += OpenScopeEvent;
            ((IDelegatorVisitorWithEvents<IAst, ReplaceScopeAwareContext>)visitor).EndVisitEvent += CloseScopeEvent;
            // Handlers are attached before base setup, and detached symmetrically in UnsetVisitor,
            // so events never fire on a visitor this context no longer serves.
            base.SetupVisitor(visitor);
        }

        protected override void UnsetVisitor(IDelegatorVisitor<IAst> visitor)
        {
            ((IDelegatorVisitorWithEvents<IAst, ReplaceScopeAwareContext>)visitor).StartVisitEvent -= OpenScopeEvent;
            ((IDelegatorVisitorWithEvents<IAst, ReplaceScopeAwareContext>)visitor).EndVisitEvent -= CloseScopeEvent;
            base.UnsetVisitor(visitor);
        }

        /// <summary>
        /// Open a new scope based on a symbolic key
        /// </summary>
        /// <param name="node">Ast node being visited</param>
        /// <param name="context">Context for the visitor</param>
        private void OpenScopeEvent(IAst node, ReplaceScopeAwareContext context)
        {
            var compoundNode = node as ICompound;
            // Only compound nodes can open or close scopes.
            if (compoundNode == null) { return; }

            if (!this.scopeMetadata.ShouldOpenScope(compoundNode)) { return; }

            var key = this.scopeMetadata.GetScopeKey(compoundNode);
            // A key may open several nested scopes. The count actually opened is recorded so the
            // matching close can undo exactly that many.
            var stepCount = key != null ? this.OpenScope(key) : this.OpenScope();
            this.scopeMetadata.MarkScopeStatus(compoundNode, stepCount);
        }

        /// <summary>
        /// Close the current scope from the symbol table
        /// </summary>
        /// <param name="node">Ast node being visited</param>
        /// <param name="context">Context for the visitor</param>
        private void CloseScopeEvent(IAst node, ReplaceScopeAwareContext context)
        {
            var compoundNode = node as ICompound;
            if (compoundNode == null) { return; }

            int stepCount;
            // Only nodes that recorded a scope count on open are closed here, so open and close
            // calls stay balanced.
            if (!this.scopeMetadata.ShouldCloseScope(compoundNode, out stepCount)) { return; }

            // Closes one scope per opened step. A count of 0 closes nothing.
            for (var i = 0; i < stepCount; i++)
            {
                this.symbolResolver.CloseScope();
            }
        }

        /// <summary>
        /// Open a new scope based on the symbolic key
        /// </summary>
        /// <param name="key">Symbolic key containing potential step (key) for a new scope</param>
        /// <returns>Total amount of scopes added</returns>
        private int OpenScope(ISymbolKey key)
        {
            var result = 0;
            // Opens one scope per part, outermost first. For "A.B.C" it opens A, then B, then
            // finally C after the loop.
            while (key is IQualifiedSymbolKey)
            {
                var qKey = (IQualifiedSymbolKey) key;
                if (this.symbolResolver.OpenScope(qKey.ParentKey))
                {
                    // Only scopes the resolver reports as opened are counted, so a failed step is
                    // not closed later.
                    result++;
                }
                // Returns a plain key once one part is left, which ends the loop.
                key = qKey.PruneParent();
            }

            if (this.symbolResolver.OpenScope(key))
            {
                result++;
            }

            return result;
        }

        /// <summary>
        /// Open a new scope based on the existence of the closest scope key.
        /// </summary>
        /// <returns>Total amount of scopes added</returns>
        private int OpenScope()
        {
            return (this.symbolResolver.OpenScope() ? 1 : 0);
        }
    }
}
