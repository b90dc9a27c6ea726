/*
 * Immutable node that extends PgAggregateOption with a SqlDataType, holding the keyword, the
 * optional equal operator and the type in slots 0 to 2. Internal constructors throw when the
 * keyword or type is null, then chain to base constructors that store the inherited members. The
 * CopyAggregateOption override forwards base Copy calls to this type's own Copy, so the type is
 * kept. Copy and Replace build new nodes through PgEmit, leaving this node unchanged.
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

	public partial class PgAggregateTypeOption : PgAggregateOption
	{
		public const string NodeName = "AggregateTypeOption";

		public readonly Miberia.AnsiSql.AST.SqlDataType Type;
        private static NodeFactory factory;
        private const long uniqueKey = 639276723731665660L;

        [ExcludeFromCodeCoverage]
        internal PgAggregateTypeOption(
            PgAggregateOptionKeyword keyword, 
            Option<PgOperator> equal, 
            Miberia.AnsiSql.AST.SqlDataType type)
			:this(MemberValidation(keyword, type)? keyword : null, equal, type, 0)
		{
		}
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgAggregateOptionKeyword keyword, Miberia.AnsiSql.AST.SqlDataType type)
        {
            // Keyword is tested before Type, so a node with both null reports Keyword.
            var nullMember = keyword is null ? "Keyword" : type is null ? "Type" : null;
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "PgAggregateTypeOption must not contain null members.");
            }
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected PgAggregateTypeOption(PgAggregateOptionKeyword keyword, Option<PgOperator> equal, Miberia.AnsiSql.AST.SqlDataType type, int __filler)
            : base(keyword, equal, 0)
        {
            this.Type = type;
		}

        [ExcludeFromCodeCoverage]
        internal PgAggregateTypeOption(
            PgAggregateOptionKeyword keyword, 
            Option<PgOperator> equal, 
            Miberia.AnsiSql.AST.SqlDataType type,
            ref LocationInfo locationInfo)
			:this(ref locationInfo, MemberValidation(keyword, type)? keyword : null, equal, type)
		{
		}
        [ExcludeFromCodeCoverage]
        protected PgAggregateTypeOption(
			ref LocationInfo locationInfo,
            PgAggregateOptionKeyword keyword, 
            Option<PgOperator> equal, 
            Miberia.AnsiSql.AST.SqlDataType type)
			:base(ref locationInfo, keyword, equal)
		{
            this.Type = type;
		}

        /// <summary>
        /// Forwards the caller's isError flag, whereas the location-only constructor below always
        /// passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAggregateTypeOption(ref LocationInfo locationInfo, bool isError)
            :base(ref locationInfo, isError)
		{
		}

        [ExcludeFromCodeCoverage]
        protected internal PgAggregateTypeOption(Sequence<PlainAtom> text)
            :base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PgAggregateTypeOption(ref LocationInfo locationInfo)
            :base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgAggregateTypeOption(Zenletia.Common.AST.PlainAtom node) 
            : base(node) { }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.AggregateTypeOption; } }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) 
		{
            // Slots 0 and 1 match the base class's order; slot 2 holds the data type.
            switch (index)
            {
            case 0: return slot.Fill(this.Keyword);
            case 1: return this.Equal.Fill(ref slot);
            case 2: return slot.Fill(this.Type);
            }
 
            // Any index outside 0 to 2 throws.
            throw new ArgumentException("Index out of bounds");
		}
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        [ExcludeFromCodeCoverage]
        public static Factory<PgAggregateTypeOption, PgAggregateTypeOption.Builder> Factory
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
        protected override PgAggregateOption CopyAggregateOption(PgAggregateOptionKeyword keyword, bool? equal, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Passing null for type makes Copy keep this.Type, so a copy made through the base
            // Copy remains a PgAggregateTypeOption with the same type.
            return this.Copy(keyword, equal, null, trackerTokenSource);
        }
        [ExcludeFromCodeCoverage]
        public PgAggregateTypeOption Copy(PgAggregateOptionKeyword keyword = null, bool? equal = default(bool?), Miberia.AnsiSql.AST.SqlDataType type = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
            // Each null argument falls back to this node's value. For example, Copy(equal: false)
            // gives Option.Empty with the current keyword and type, while equal left null keeps
            // this.Equal.
            var copyResult = PgEmit.Instance.CreateAggregateTypeOption(
                keyword ?? this.Keyword,
                equal.HasValue ? equal.Value ? Operator.Equal : Option.Empty : this.Equal,
                type ?? this.Type);
            
            // TrackCopy runs on every copy before it is returned, whichever Copy path was taken.
            TrackCopy(copyResult, trackerTokenSource);
            return copyResult;
		}

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
		{    
        	// Each member is mapped through the replacer in slot order, and a new node is built
        	// from the results.
        	return PgEmit.Instance.CreateAggregateTypeOption(
         		ctx.Apply<PgAggregateOptionKeyword>(this.Keyword),
         		ctx.Apply<PgOperator>(this.Equal),
         		ctx.Apply<Miberia.AnsiSql.AST.SqlDataType>(this.Type));
        }
	}
}
