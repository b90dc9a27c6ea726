// Added: ReferenceCollector (ReferenceCollector.cs) holds the steps of recording a reference (the name,
// the CTE and trigger-table checks, the DDL lookup, AddReference) but not the Visit that runs them;
// written from those steps and their comments.
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;

namespace SelveDor.Lineage
{
    public abstract partial class ReferenceCollector<TNode>
    {
        /// <summary>
        /// Records the object the node names as a reference of the current caller: a name that is a
        /// replacement placeholder, a CTE of an enclosing WITH (only a MERGE target is redirected to the
        /// CTE's base table), a trigger's conceptual table or a routine-local declaration is no object; otherwise the DDL symbol found
        /// for it is the reference, or, when none is found, the name is recorded as a missing object.
        /// </summary>
        protected override void Visit(TNode node, LineageContext ctx)
        {
            var nodeName = GetName(node, ctx);
            if (nodeName is null || IsSqlReplacement(nodeName))
            {
                return;
            }

            var nodeNameStr = nodeName.GetName(NameFormat.SimpleQualified);
            if (string.IsNullOrEmpty(nodeNameStr))
            {
                return;
            }

            if (IsCommonTableExpressionReference(node, nodeNameStr, ctx))
            {
                AddMergeTargetCteBaseReference(node, nodeName, nodeNameStr, ctx);
                return;
            }

            if (IsContextConceptualTable(nodeNameStr, ctx))
            {
                return;
            }

            // A name no DDL symbol answers but that resolves to a declaration local to the open routine
            // (a variable, cursor or local type) is no object either.
            var ddl = GetDdl(node, nodeName, nodeNameStr, ctx);
            if (ddl is null && Get<ISymbol>(nodeName, nodeNameStr, ctx) is ILocalScopeSymbol or ISqlCursorDeclareSymbol or IEmbeddedCustomTypeSymbol)
            {
                return;
            }

            AddReference(ddl, node, nodeName, nodeNameStr, ctx);
        }
    }
}
