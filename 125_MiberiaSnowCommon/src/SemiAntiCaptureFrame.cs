using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.Common
{
    /// <summary>
    /// Per-ALL-ANY / per-IN/EXISTS-subquery work-item frame the
    /// <see cref="Miberia.Snow.Common.Transforms.SemiAntiShapeCapture"/> walker pushes while traversing
    /// a subquery whose polarity matches <see cref="Kind"/>. The walker collects:
    /// <list type="bullet">
    /// <item>the FROM table name (terminal <c>sqlName</c> walk, kind-agnostic, next-sibling-of-since-kinds
    /// take precedence)</item>
    /// <item>the terminal column reference inside the subquery's projection (kind constraint
    /// <see cref="CaptureColumns"/>)</item>
    /// </list>
    /// </summary>
    public sealed class SemiAntiCaptureFrame
    {
        /// <summary>
        /// "IN" or "EXISTS" — the cross-dialect semi-/anti-join kind label the consumer carries.
        /// </summary>
        public string Kind { get; }

        /// <summary>
        /// Whether this frame's subquery is a projecting-subquery (IN). When false, only the FROM table +
        /// the anti-side tail table are collected — the column side is OPTIONAL and any captured column on
        /// the parent BinaryExpression comes from the literal-side operand resolved directly.
        /// </summary>
        public bool CaptureColumns { get; }

        /// <summary>
        /// The subquery this frame captures. Terminal-column matching checks identity against this
        /// (rather than walking back up to the parent at symbol-resolution time, which races against subsequent rewrites).
        /// </summary>
        public SqlSubQuery Scope { get; }

        /// <summary>
        /// Whether the terminal <c>sqlName</c> currently being visited is INSIDE this frame's scope
        /// subquery or in a sibling branch (e.g. the literal LHS).
        /// Captures gate on this flag so non-subquery terminals never leak through.
        /// </summary>
        public bool InScope { get; private set; }

        /// <summary>
        /// FROM table captured for this frame; null until the walker finds one.
        /// </summary>
        public string Table { get; set; }

        /// <summary>
        /// Table found on the anti side of the subquery.
        /// </summary>
        public string InnerTable { get; set; }

        /// <summary>
        /// Canonical <see cref="ISqlName"/> of the first terminal column captured inside the
        /// scope frame's subquery.
        /// </summary>
        public ISqlName ProjectedName { get; set; }

        /// <summary>
        /// Column symbol resolved for ProjectedName; may stay null when symbol resolution fails.
        /// </summary>
        public IColumnSymbol ProjectedColumn { get; set; }

        /// <summary>
        /// Created empty with the frame and only ever appended to, never replaced.
        /// </summary>
        public List<string> Columns { get; } = new();

        public SemiAntiCaptureFrame(string kind, bool captureColumns, SqlSubQuery scope = null)
        {
            Kind = kind;
            CaptureColumns = captureColumns;
            Scope = scope;
            // A frame with no scope subquery counts as in scope from the start, so its captures
            // are not gated.
            InScope = scope == null;
        }

        /// <summary>
        /// Called from <c>EnterSqlSubQuery</c> to flip <see cref="InScope"/> on when the walker
        /// descends into this frame's captured subquery node.
        /// </summary>
        public void EnterScope(SqlSubQuery node)
        {
            // Matches by reference identity, so an equal-looking copy of the subquery never turns
            // the frame on.
            if (Scope != null && ReferenceEquals(node, Scope))
            {
                // Never reset to false here; once entered, the frame stays in scope.
                InScope = true;
            }
        }
    }
}
