// Added: ReferenceCollector (ReferenceCollector.cs) holds the steps of recording a reference (the name,
// the CTE and trigger-table checks, the DDL lookup, AddReference) but not the Visit that runs them;
// written from those steps and their comments.
using Miberia.AnsiSql.AST;

namespace SelveDor.Lineage
{
    public abstract partial class ReferenceCollector<TNode>
    {
        /// <summary>
        /// Records the object the node names as a reference of the current caller: a name that is a
        /// replacement placeholder, a CTE of an enclosing WITH (only a MERGE target is redirected to the
        /// CTE's base table) or a trigger's conceptual table is no object; otherwise the DDL symbol found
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

            AddReference(GetDdl(node, nodeName, nodeNameStr, ctx), node, nodeName, nodeNameStr, ctx);
        }
    }
}
