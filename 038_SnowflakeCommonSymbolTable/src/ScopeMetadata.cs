/*
 * Reads and writes scope facts that are kept as AST decorations, each kind under its own fixed
 * key. The facts are whether a compound node opens a scope, which symbol key names that scope, and
 * how many scopes were opened for it. A missing decoration, or a node with no entry, reads as the
 * default value, so an undecorated node neither opens nor closes scopes.
 */
using Zenletia.Common.AST;
using Snowflake.Common.SymbolTable.Interfaces;

namespace Snowflake.Common.SymbolTable
{
    public class ScopeMetadata
    {
        private const long ScopeSymbolKey = 638260390367452189L;
        private const long OpenedScopeKey = 739201560207532789L;
        private const long ScopeKey = 638260397257532189L;
        private readonly AstSourceBuilder astInstance;
        
        public ScopeMetadata(AstSourceBuilder astInstance)
        {
            this.astInstance = astInstance;
        }

        public ISymbolKey? GetScopeKey(ICompound node)
        {
            // Returns null when the node has no key entry, which sends the caller to the keyless
            // open.
            return GetScopeDecoration<ISymbolKey>(node, ScopeSymbolKey)!;
        }
        
        public void MarkScopeStatus(ICompound node, int openTimes)
        {
            var decoration = astInstance.GetDecoration<int>(OpenedScopeKey)!;
            decoration.Save(node, openTimes);
        }

        public bool ShouldOpenScope(ICompound node)
        {
            return GetScopeDecoration<bool>(node, ScopeKey);
        }

        public bool ShouldCloseScope(ICompound node, out int closeTimes)
        {
            closeTimes = GetScopeDecoration<int>(node, OpenedScopeKey);
            // Only a positive recorded count asks for closes, so nodes that opened nothing are
            // skipped at the end of their visit.
            return closeTimes > 0;
        }
        
        private T? GetScopeDecoration<T>(ICompound node, long decorationKey, T? defaultValue = default)
        {
            var decoration = astInstance.GetDecoration<T>(decorationKey);
            // The default value is returned both when the decoration kind is absent and when this
            // node is not in it.
            return decoration != null && decoration.TryGetValue(node, out var valueType) ? valueType : defaultValue;
        }
    }
}
