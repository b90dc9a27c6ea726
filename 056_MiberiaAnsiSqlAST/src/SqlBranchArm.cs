/*
 * Immutable branch description: its kind, predicate, operand expressions and location node. The
 * location node falls back to the predicate when none is given.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public readonly struct SqlBranchArm
    {
        public SqlBranchArm(
            SqlBranchKind kind,
            SqlExpr predicate,
            IReadOnlyList<SqlExpr> operands,
            ICompound locationAnchor = null)
        {
            Kind = kind;
            Predicate = predicate;
            Operands = operands;
            LocationAnchor = locationAnchor ?? predicate;
        }

        public SqlBranchKind Kind { get; }

        public SqlExpr Predicate { get; }

        public ICompound LocationAnchor { get; }

        public IReadOnlyList<SqlExpr> Operands { get; }
    }
}
