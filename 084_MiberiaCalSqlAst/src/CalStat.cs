/*
 * Represents a SQL statement followed by its terminating semicolon as a compound node with two
 * slots. Normal construction checks that both children are present. Separate constructors make
 * error nodes from a location, from raw text, or from a plain atom. Copy and Replace rebuild the
 * node through CalEmit. For lineage, the node reports itself as a SQL statement and hands out the
 * inner statement.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Cal.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

#pragma warning disable 1591

namespace Miberia.Cal.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public partial class CalStat : SqlStat, ISqlStatementWithTermination, IScriptLineageRelation
    {
        /// <summary>
        /// Only read in the constructors so the static field counts as used.
        /// </summary>
        private static readonly Nil InitToken = CalLanguageServices.InitToken;
        /// <summary>
        /// Created the first time Factory is read.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// The serializer returns this as its Key.
        /// </summary>
        private const long uniqueKey = 639276723716864025;

        public RelationKind RelationKind
        {
            get
            {
                return RelationKind.SqlStatement;
            }
        }

        /// <summary>
        /// Returns the wrapped statement, not this node with its semicolon.
        /// </summary>
        public ISqlStatement GetStatement()
        {
			return this.Stat;
        }

        #region Factory & Construction

        /// <summary>
        /// Also used as the parameter name when stat is null.
        /// </summary>
        public const string NodeName = "Stat";
        public readonly ISqlStatement Stat;
        public readonly SqlPunctuator Semicolon;
        /// <summary>
        /// MemberValidation either throws or returns true, so this always passes stat through
        /// unchanged.
        /// </summary>
        internal CalStat(ISqlStatement stat, SqlPunctuator semicolon)
          : this(MemberValidation(stat, semicolon) ? stat : default, semicolon, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(ISqlStatement stat, SqlPunctuator semicolon)
        {
            // A null stat reports NodeName as the parameter name. A null semicolon reports
            // Semicolon.
            if (stat == null)
                throw new ArgumentNullException(NodeName, nameof(CalStat) + " must not contain null members.");
            if (semicolon == null)
                throw new ArgumentNullException(nameof(Semicolon), nameof(CalStat) + " must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only tells this overload apart from the validating one. Both children are
        /// stored without checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected CalStat(ISqlStatement stat, SqlPunctuator semicolon, int __filler)
          : base(0)
        {
            // Initialization to avoid unused fields warnings.
            _ = InitToken;
            this.Stat = stat;
            this.Semicolon = semicolon;
        }

        /// <summary>
        /// Validates the children like the constructor above, then keeps the given source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal CalStat(ISqlStatement stat, SqlPunctuator semicolon, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(stat, semicolon) ? stat : default, semicolon)
        {
        }

        [ExcludeFromCodeCoverage]
        protected CalStat(ref LocationInfo locationInfo, ISqlStatement stat, SqlPunctuator semicolon)
          : base(ref locationInfo, false)
        {
            // Initialization to avoid unused fields warnings.
            _ = InitToken;

            this.Stat = stat;
            this.Semicolon = semicolon;
        }

        /// <summary>
        /// Keeps only location and error state. Stat and Semicolon stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected CalStat(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
            // Initialization to avoid unused fields warnings.
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from plain text atoms, used by the factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal CalStat(Sequence<PlainAtom> text)
          : base(text)
        {
            // Initialization to avoid unused fields warnings.
            _ = InitToken;
        }

        /// <summary>
        /// Always passes isError true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal CalStat(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
            // Initialization to avoid unused fields warnings.
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected CalStat(PlainAtom node)
          : base(node)
        {
            // Initialization to avoid unused fields warnings.
            _ = InitToken;
        }

        #endregion

        #region Compound Overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType => CalConstants.Stat;

        /// <summary>
        /// Index 0 is Stat and index 1 is Semicolon. Any other index throws, which keeps slot
        /// access consistent with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Stat);
                case 1: return slot.Fill(Semicolon);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<CalStat, CalStat.Builder> Factory => factory ?? (factory = new NodeFactory());

        #endregion

        #region Copy

        /// <summary>
        /// A null stat keeps the current statement, and the semicolon is always reused. For
        /// example, Copy() produces a new node with the same two children and records the copy with
        /// the tracker.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public CalStat Copy(ISqlStatement stat = default(ISqlStatement), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            var result = CalEmit.Instance.CreateStat(stat ?? this.Stat, this.Semicolon);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Both children pass through the replacer. CreateStat then throws if either result is
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return CalEmit.Instance.CreateStat(ctx.Apply(this.Stat), ctx.Apply(this.Semicolon));
        }
        #endregion

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => CalLanguageServices.Instance;
    }
}

#pragma warning restore 1591
