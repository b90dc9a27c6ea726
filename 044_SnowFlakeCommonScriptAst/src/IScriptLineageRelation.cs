/*
 * Gives an AST compound a relation kind and a set of preceding kinds, empty unless overridden.
 */
using Zenletia.Common.AST;
using System.Collections.Immutable;

namespace SnowFlake.Common.Script.Ast;

public interface IScriptLineageRelation : ICompound
{
    RelationKind RelationKind { get; }

    public ImmutableHashSet<RelationKind> PrecededBy => [];
    
    public bool IsPrecededBy(RelationKind relation) => PrecededBy.Contains(relation);
}
