/*
 * Contract for the stack-based tracker that records which caller object is current and which
 * references it collects. The reference lists exposed here are the ones on top of the tracker's
 * stacks.
 */
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;

namespace SelveDor.Lineage
{
    public interface ILineageTracker
    {
        IList<ReferenceInfo> ObjectReferences { get; }

        IList<ReferenceInfo> SnowUdfReferences { get; }

        IList<ReferenceInfo> MissingObjects { get; }

        IEnumerable<ReferenceInfo> ObjectDependencies { get; }

        ElementKind? CurrentCallerObjectType { get; }
        internal ElementKind? ClosestCaller { get; }

        string CurrentCallerObjectDatabase { get; }

        string CurrentCallerObjectSchema { get; }

        string CurrentCallerObjectName { get; }

        string CurrentCallerObjectFullName { get; }

        RelationKind RelationType { get; }

        /// <summary>
        /// Returns the write relation of the top frame when the reference names that frame's write
        /// target, and otherwise RelationType.
        /// </summary>
        RelationKind GetRelationType(ISqlNamedElement reference);

        internal void SetRelation<TAst, TContext>(TAst node, TContext ctx);
        internal void RemoveRelation<TAst, TContext>(TAst node, TContext ctx);

        /// <summary>
        /// The names list is read as database, schema and object name at indexes 0, 1 and 2.
        /// </summary>
        internal void Setup(IList<string> names, CallerElement currentCaller, bool ignoreEmbeddednessLevel = true, char? enclosedQualifiedNameCharacter = null);

        /// <summary>
        /// Undoes the most recent Setup.
        /// </summary>
        internal void Reset(bool resetReferences = false);

        internal bool IsCurrentAtTop();

        internal bool IsCurrentEmbeddedAtTop();

        /// <summary>
        /// Checks if one of the ancestors of the current element is of the provided type.
        /// </summary>
        internal bool IsInside(ISet<ElementKind?> objectTypes);
    }
}
