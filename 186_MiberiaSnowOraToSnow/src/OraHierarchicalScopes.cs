/*
 * Declares value records that the hierarchical replacers read: one holds per-node scope flags, and
 * the other pairs a LEVEL reference with its flags.
 */
namespace Miberia.Snow.OraToSnow
{
    using AnsiSql.AST;
    using Common;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Immutable;
    using Ora.Sql.Ast;
    /// <summary>
    /// Per-node scope flags consulted by the hierarchical replacers.
    /// </summary>
    public readonly record struct OraHierarchicalNodeScope(
        bool InProjection,
        bool InRowCollapsingAggregate,
        bool InWindowedExpression,
        bool InConnectByCondition,
        bool InBound,
        bool HasAdditiveSafeParent,
        bool HasAdditiveOperandParent);

    /// <summary>
    /// Pairs a single-name LEVEL reference with its flags; record equality compares both members.
    /// </summary>
    public readonly record struct OraHierarchicalLevelInfo(SqlSingleNameExpr Node, OraHierarchicalLevelFlags Flags);
}
