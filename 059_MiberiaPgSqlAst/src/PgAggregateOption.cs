/*
 * Immutable AST node for an aggregate option made of a keyword and an optional equal operator.
 * PgAggregateParallelOption and PgAggregateTypeOption derive from it, each adding one member.
 * Public Copy delegates to the virtual CopyAggregateOption so subclasses can return a copy of
 * their own type, and both copies and Replace results are created through PgEmit. Internal
 * constructors reject a null keyword before chaining to protected constructors that only assign
 * fields; other constructors build error nodes from a location or from raw text. GetSlot and
 * SlotCount expose the members by index to the base compound code.
 */
namespace Miberia.Pg.Sql.Ast
{
	using System;
    using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common;
	using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
	using Zenletia.Common.Serialization;
	using Miberia.AnsiSql.AST;

	public partial class PgAggregateOption : PgCompound, IPgAggregateOption
	{
		public const string NodeName = "AggregateOption";

		public readonly PgAggregateOptionKeyword Keyword;
        /// <summary>
        /// Empty when the option has no equal operator; builders and Copy map it to and from a
        /// bool? flag.
        /// </summary>
        public readonly Option<PgOperator> Equal;
        private static NodeFactory factory;
        private const long uniqueKey = 639276723731661645L;

		[ExcludeFromCodeCoverage]
		public PgAggregateOption Copy(PgAggregateOptionKeyword keyword = null, bool? equal = default(bool?), ICopyTrackerTokenSource trackerTokenSource = null)
		{
            // Routing through the virtual method means that calling Copy on a subclass instance
            // still returns that subclass, with its extra member kept.
            return CopyAggregateOption(keyword, equal, trackerTokenSource);
		}
        [ExcludeFromCodeCoverage]
        protected virtual PgAggregateOption CopyAggregateOption(PgAggregateOptionKeyword keyword, bool? equal, ICopyTrackerTokenSource trackerTokenSource)
        {
            // A null equal keeps this.Equal, true gives Operator.Equal and false gives
            // Option.Empty. For example, Copy(equal: false) on a node whose Equal has a value
            // drops the operator and keeps Keyword.
            var copyResult = PgEmit.Instance.CreateAggregateOption(
                keyword ?? this.Keyword,
                equal.HasValue ? equal.Value ? Operator.Equal : Option.Empty : this.Equal);
            
            // TrackCopy receives the new node along with the caller's token source, which is null
            // when Copy was called without one.
            TrackCopy(copyResult, trackerTokenSource);
            return copyResult;
		}

        [ExcludeFromCodeCoverage]
        internal PgAggregateOption(PgAggregateOptionKeyword keyword, Option<PgOperator> equal)
			:this(MemberValidation(keyword)? keyword : null, equal, 0)
		{
		}
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgAggregateOptionKeyword keyword)
        {
            // Only Keyword is checked, because Equal is an Option and may legitimately be empty.
            var nullMember = keyword is null ? "Keyword" : null;
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "PgAggregateOption must not contain null members.");
            }
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected PgAggregateOption(PgAggregateOptionKeyword keyword, Option<PgOperator> equal, int __filler)
            : base(0)
        {
            this.Keyword = keyword;
            this.Equal = equal;
		}

        [ExcludeFromCodeCoverage]
        internal PgAggregateOption(
            PgAggregateOptionKeyword keyword, 
            Option<PgOperator> equal,
            ref LocationInfo locationInfo)
			:this(ref locationInfo, MemberValidation(keyword)? keyword : null, equal)
		{
		}
        [ExcludeFromCodeCoverage]
        protected PgAggregateOption(
			ref LocationInfo locationInfo,
            PgAggregateOptionKeyword keyword, 
            Option<PgOperator> equal)
			:base(ref locationInfo, false)
		{
            this.Keyword = keyword;
            this.Equal = equal;
		}

        /// <summary>
        /// Forwards the caller's isError flag to the base. The constructor taking only a location
        /// below hard-wires isError to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAggregateOption(ref LocationInfo locationInfo, bool isError)
            :base(ref locationInfo, isError)
		{
		}

        [ExcludeFromCodeCoverage]
        protected internal PgAggregateOption(Sequence<PlainAtom> text)
            :base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PgAggregateOption(ref LocationInfo locationInfo)
            :base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgAggregateOption(Zenletia.Common.AST.PlainAtom node) 
            : base(node) { }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.AggregateOption; } }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) 
		{
            // Slot 0 is the keyword and slot 1 the optional operator. The subclasses keep this
            // order and append their own member at slot 2.
            if (index == 0)
            {
                return slot.Fill(this.Keyword);
            }
            if (index == 1)
            {
                return this.Equal.Fill(ref slot);
            }
 
            // Any other index, including a negative one, throws.
            throw new ArgumentException("Index out of bounds");
		}
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        public static Factory<PgAggregateOption, PgAggregateOption.Builder> Factory
        {
            get
            {
                // The factory is created on first access and reused afterwards.
                if (factory == null)
                { 
                    factory = new NodeFactory();
                }
                return factory;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
		{    
        	// Each member is passed through the replacer context and a new node is built from the
        	// results; this node is not changed.
        	return PgEmit.Instance.CreateAggregateOption(
         		ctx.Apply<PgAggregateOptionKeyword>(this.Keyword),
         		ctx.Apply<PgOperator>(this.Equal));
        }
	}
}
