/*
 * Abstract base for trigger ON clauses that holds the shared ON keyword and exposes a public Copy,
 * which hands the work to each subclass's CopyBaseTriggerOnClause. Every constructor forwards to
 * SqlCompound. Only the two that take a keyword set On, so text-based and error nodes leave it
 * null.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Base trigger on clause.
    /// </summary>
    public abstract class SqlBaseTriggerOnClause : SqlCompound, ISqlTriggerClause
    {
        public readonly SqlKeyword On;

        [ExcludeFromCodeCoverage]
        protected SqlBaseTriggerOnClause(SqlKeyword on, int __filler) : base(0)
        {
            this.On = on;
        }

        [ExcludeFromCodeCoverage]
        protected SqlBaseTriggerOnClause(ref LocationInfo locationInfo, SqlKeyword on) : base(ref locationInfo, false)
        {
            this.On = on;
        }
        [ExcludeFromCodeCoverage]
        protected SqlBaseTriggerOnClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        [ExcludeFromCodeCoverage]
        protected SqlBaseTriggerOnClause(Sequence<PlainAtom> text) : base(text) {}

        /// <summary>
        /// The location-only form passes isError true to the base, so it yields an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlBaseTriggerOnClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected SqlBaseTriggerOnClause(PlainAtom node) : base(node) {}

        /// <summary>
        /// BaseTriggerOnClause based on node name
        /// </summary>
        public const string NodeName = "BaseTriggerOnClause";

        [ExcludeFromCodeCoverage]
        protected abstract SqlBaseTriggerOnClause CopyBaseTriggerOnClause(ICopyTrackerTokenSource trackerTokenSource);

        [ExcludeFromCodeCoverage]
        public SqlBaseTriggerOnClause Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        { 
            // Each subclass decides how copying and copy tracking are done; a null token source is
            // passed through as given.
            return this.CopyBaseTriggerOnClause(trackerTokenSource);
        }
    }
}
