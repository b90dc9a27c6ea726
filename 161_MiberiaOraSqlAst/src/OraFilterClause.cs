/*
 * Abstract base for filter clauses that hold a TO keyword and a predicate expression. The public
 * Copy forwards to CopyFilterClause, which each subclass implements, so the copy behaviour depends
 * on the concrete type. The storing constructors perform no null checks, and the error-node
 * constructors leave both members null.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public abstract class OraFilterClause : OraCompound
    {
        public readonly SqlKeyword To;
        public readonly SqlExpr Predicate;
        public const string NodeName = "FilterClause";
        /// <summary>
        /// Copy passes its arguments through unchanged, so each subclass decides how a null
        /// predicate or a null tracker source is treated.
        /// </summary>
        protected abstract OraFilterClause CopyFilterClause(SqlExpr predicate, ICopyTrackerTokenSource trackerTokenSource);

        protected OraFilterClause(SqlKeyword to, SqlExpr predicate, int __filler) : base(0)
        {
            this.To = to;
            this.Predicate = predicate;
        }

        protected OraFilterClause(ref LocationInfo locationInfo, SqlKeyword to, SqlExpr predicate): base(ref locationInfo, false)
        {
            this.To = to;
            this.Predicate = predicate;
        }

        protected OraFilterClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        protected OraFilterClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        protected OraFilterClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        protected OraFilterClause(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Both arguments default to null.
        /// </summary>
        public OraFilterClause Copy(SqlExpr predicate = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return this.CopyFilterClause(predicate, trackerTokenSource);
        }
    }
}
