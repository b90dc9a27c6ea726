/*
 * Immutable node that extends PgAggregateOption with a parallel keyword, carrying the keyword, the
 * optional equal operator and the parallel keyword in slots 0 to 2. Internal constructors check
 * that the keyword and parallel keyword are non-null, then chain to base constructors that store
 * the inherited members. Copying through the base Copy reaches the CopyAggregateOption override,
 * which forwards to this type's own Copy and so keeps the parallel keyword. Copy and Replace build
 * new nodes through PgEmit instead of changing this one.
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

	public partial class PgAggregateParallelOption : PgAggregateOption
	{
		public const string NodeName = "AggregateParallelOption";

		public readonly PgParallelKeyword OptionParallel;
        private static NodeFactory factory;
        private const long uniqueKey = 639276723731663689L;

        [ExcludeFromCodeCoverage]
        internal PgAggregateParallelOption(
            PgAggregateOptionKeyword keyword, 
            Option<PgOperator> equal, 
            PgParallelKeyword optionParallel)
			:this(MemberValidation(keyword, optionParallel)? keyword : null, equal, optionParallel, 0)
		{
		}
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgAggregateOptionKeyword keyword, PgParallelKeyword optionParallel)
        {
            // Keyword is tested first, so when both members are null the exception names Keyword.
            var nullMember = keyword is null ? "Keyword" : optionParallel is null ? "OptionParallel" : null;
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "PgAggregateParallelOption must not contain null members.");
            }
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected PgAggregateParallelOption(PgAggregateOptionKeyword keyword, Option<PgOperator> equal, PgParallelKeyword optionParallel, int __filler)
            : base(keyword, equal, 0)
        {
            this.OptionParallel = optionParallel;
		}

        [ExcludeFromCodeCoverage]
        internal PgAggregateParallelOption(
            PgAggregateOptionKeyword keyword, 
            Option<PgOperator> equal, 
            PgParallelKeyword optionParallel,
            ref LocationInfo locationInfo)
			:this(ref locationInfo, MemberValidation(keyword, optionParallel)? keyword : null, equal, optionParallel)
		{
		}
        [ExcludeFromCodeCoverage]
        protected PgAggregateParallelOption(
			ref LocationInfo locationInfo,
            PgAggregateOptionKeyword keyword, 
            Option<PgOperator> equal, 
            PgParallelKeyword optionParallel)
			:base(ref locationInfo, keyword, equal)
		{
            this.OptionParallel = optionParallel;
		}

        /// <summary>
        /// Forwards the caller's isError flag. The location-only constructor below always passes
        /// true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAggregateParallelOption(ref LocationInfo locationInfo, bool isError)
            :base(ref locationInfo, isError)
		{
		}

        [ExcludeFromCodeCoverage]
        protected internal PgAggregateParallelOption(Sequence<PlainAtom> text)
            :base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PgAggregateParallelOption(ref LocationInfo locationInfo)
            :base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgAggregateParallelOption(Zenletia.Common.AST.PlainAtom node) 
            : base(node) { }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.AggregateParallelOption; } }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) 
		{
            // Slots 0 and 1 keep the base class's order; slot 2 is the parallel keyword.
            switch (index)
            {
            case 0: return slot.Fill(this.Keyword);
            case 1: return this.Equal.Fill(ref slot);
            case 2: return slot.Fill(this.OptionParallel);
            }
 
            // Any index outside 0 to 2 throws.
            throw new ArgumentException("Index out of bounds");
		}
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        [ExcludeFromCodeCoverage]
        public static Factory<PgAggregateParallelOption, PgAggregateParallelOption.Builder> Factory
        {
            get
            {
                if (factory == null)
                { 
                    factory = new NodeFactory();
                }
                return factory;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override PgAggregateOption CopyAggregateOption(PgAggregateOptionKeyword keyword, bool? equal, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Passing null for optionParallel makes Copy fall back to this.OptionParallel, so a
            // copy made through the base Copy keeps it. The result is still typed as the subclass.
            return this.Copy(keyword, equal, null, trackerTokenSource);
        }
        [ExcludeFromCodeCoverage]
        public PgAggregateParallelOption Copy(PgAggregateOptionKeyword keyword = null, bool? equal = default(bool?), PgParallelKeyword optionParallel = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
            // Each null argument falls back to this node's value, and equal uses the same
            // true/false/null mapping as the base. For example, equal = true with optionParallel
            // null gives Operator.Equal with the current parallel keyword.
            var copyResult = PgEmit.Instance.CreateAggregateParallelOption(
                keyword ?? this.Keyword,
                equal.HasValue ? equal.Value ? Operator.Equal : Option.Empty : this.Equal,
                optionParallel ?? this.OptionParallel);
            
            // TrackCopy runs on every copy before it is returned, whether Copy was called directly
            // or through the base.
            TrackCopy(copyResult, trackerTokenSource);
            return copyResult;
		}

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
		{    
        	// All three members go through the replacer in slot order, and a new node is built
        	// from the results.
        	return PgEmit.Instance.CreateAggregateParallelOption(
         		ctx.Apply<PgAggregateOptionKeyword>(this.Keyword),
         		ctx.Apply<PgOperator>(this.Equal),
         		ctx.Apply<PgParallelKeyword>(this.OptionParallel));
        }
	}
}
