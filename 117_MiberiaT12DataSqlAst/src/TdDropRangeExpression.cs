/*
 * Defines a syntax-tree node with three readonly members: a DROP keyword, a required range
 * expression and an optional add-range expression. It also provides the code to visit, serialize,
 * copy and rebuild that node. The internal constructors null-check the required members and then
 * chain to protected constructors that only assign fields. The serializer and the error paths use
 * those protected constructors directly and skip the check. GetSlot, the serializer and Replace
 * all handle the children in one fixed order. Copy and Builder never mutate a node; they produce a
 * new one through TdEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.Compound;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdDropRangeExpression : SqlCompound
    {
		public readonly Miberia.AnsiSql.AST.SqlKeyword Drop;
		
		public readonly TdRangeExpression RangeExpression;
		
		public readonly Option<TdAddRangeExpression> AddRangeExpression;
		
		public const string NodeName = "DropRangeExpression";
		
		/// <summary>
		/// The static constructor assigns this once from TdLanguageServices.InitToken, which forces
		/// that type's static initialisation before any node here is built. Each instance
		/// constructor then reads it into __check.
		/// </summary>
		private static readonly Nil InitToken;
		
        static TdDropRangeExpression()
        {
            InitToken = TdLanguageServices.InitToken;
        }
		
        /// <summary>
        /// MemberValidation runs inside the chained argument list, so a null check happens before
        /// any field is assigned. It either throws or returns true, so drop passes through
        /// unchanged. AddRangeExpression is not checked, because absence is carried by the Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDropRangeExpression(Miberia.AnsiSql.AST.SqlKeyword  drop, TdRangeExpression  rangeExpression, Option<TdAddRangeExpression>  addRangeExpression) : this(MemberValidation(drop, rangeExpression) ? drop : null, rangeExpression, addRangeExpression, 0)
        {
        }
		
		/// <summary>
		/// Only the first null found is reported, with Drop checked before RangeExpression. If both
		/// are null, the exception names "Drop".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword drop, TdRangeExpression rangeExpression)
		{
			string __nullParameter = 
				drop == null ? "Drop" :
				rangeExpression == null ? "RangeExpression" :
				null;
			if (__nullParameter != null)
				throw new ArgumentNullException(__nullParameter, "TdDropRangeExpression must not contain null members.");
			return true;
		}

        /// <summary>
        /// The trailing int exists only to give this overload a signature distinct from the
        /// internal three-argument constructor, and its value is ignored. No null check happens
        /// here, so CreateObject can restore whatever it reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDropRangeExpression(Miberia.AnsiSql.AST.SqlKeyword  drop, TdRangeExpression  rangeExpression, Option<TdAddRangeExpression>  addRangeExpression, int __filler) : base(0)
        {
            var __check = InitToken;
			Drop = drop;
			RangeExpression = rangeExpression;
			AddRangeExpression = addRangeExpression;
        }
		
        [ExcludeFromCodeCoverage]
        internal TdDropRangeExpression(Miberia.AnsiSql.AST.SqlKeyword  drop, TdRangeExpression  rangeExpression, Option<TdAddRangeExpression>  addRangeExpression, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(drop, rangeExpression) ? drop : null, rangeExpression, addRangeExpression)
        {
        }

        /// <summary>
        /// This constructor passes false for isError. The location-only constructor below passes
        /// true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDropRangeExpression(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword  drop, TdRangeExpression  rangeExpression, Option<TdAddRangeExpression>  addRangeExpression) : base(ref locationInfo, false)
        {
            var __check = InitToken;
			Drop = drop;
			RangeExpression = rangeExpression;
			AddRangeExpression = addRangeExpression;
        }

        /// <summary>
        /// None of the four constructors from here on assign Drop, RangeExpression or
        /// AddRangeExpression, so those fields keep their default values.
        /// NodeFactory.CreateErrorNode uses the text and location-only forms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDropRangeExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
        {
            var __check = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal TdDropRangeExpression(Sequence<PlainAtom> text) : base(text) 
        {
            var __check = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal TdDropRangeExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true) 
        {
            var __check = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected TdDropRangeExpression(PlainAtom node) : base(node) 
        {
            var __check = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.DropRangeExpression; } }
		
        /// <summary>
        /// Index 0 is Drop, 1 is RangeExpression and 2 is the optional AddRangeExpression, which
        /// the Option fills itself. SlotCount must stay 3 to match, and any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Drop);
                case 1: return slot.Fill(RangeExpression);
                case 2: return AddRangeExpression.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
		
        /// <summary>
        /// The factory is created on first access and cached in the static factory field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdDropRangeExpression, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdDropRangeExpression, Builder>
        {
            protected override TdDropRangeExpression CreateErrorNode(ref LocationInfo location)
            {
                return new TdDropRangeExpression(ref location);
            }
            protected override TdDropRangeExpression CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdDropRangeExpression(text);
            }
            public override Builder CreateBuilder(TdDropRangeExpression node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// The serializer is exported through MEF as an ISerializerDelegate so it can be discovered
        /// at composition time. Its Key is the uniqueKey constant below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdDropRangeExpression>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Children are written in slot order, and CreateObject casts each ctx.Read result in
            /// that same sequence, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(TdDropRangeExpression node, SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.RangeExpression);
                node.AddRangeExpression.Serialize(ctx);
            }
            protected override TdDropRangeExpression CreateObject(SerializerContext ctx)
			{ 
				return new TdDropRangeExpression(
                       (Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(), 
                       (TdRangeExpression) ctx.Read(), 
                       Option<TdAddRangeExpression>.Read(ctx), 
                       0); 
			}

        }
		
        /// <summary>
        /// Drop cannot be replaced. A null rangeExpression keeps the current one. For
        /// addRangeExpression, null keeps the current Option, while any supplied Option replaces
        /// it, even one holding no node. TrackCopy then links the new node to trackerTokenSource.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdDropRangeExpression Copy(
               TdRangeExpression  rangeExpression = null,
               Zenletia.Common.AST.Option<TdAddRangeExpression>? addRangeExpression = null,
               Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
               )
        {
            var node = TdEmit.Instance.CreateDropRangeExpression( 
                                 Drop, 
                                 rangeExpression ?? RangeExpression, 
                                 addRangeExpression.HasValue ? addRangeExpression.Value : AddRangeExpression
                                 );
            TrackCopy(node, trackerTokenSource);
            return node;
        }
		
        /// <summary>
        /// Replace passes every member, including the Option, through ctx.Apply and builds a fresh
        /// node from the results. This node is left as it was.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateDropRangeExpression(
				ctx.Apply(Drop),
				ctx.Apply(RangeExpression),
ctx.Apply(AddRangeExpression)
				);
        }
		
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
        /// <summary>
        /// The builder stores only the two expression members and never holds Drop.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdDropRangeExpression>
        {
			private Zenletia.Common.AST.BaseBuilder.Member<TdRangeExpression> rangeExpression;
			private Zenletia.Common.AST.BaseBuilder.Member<TdAddRangeExpression> addRangeExpression;
			
            public Builder(TdDropRangeExpression origin = null) : base(origin)
            {
                if (origin != null)
                {
					rangeExpression.Value = origin.RangeExpression;
					if (origin.AddRangeExpression.HasValue)
					{
						addRangeExpression.Value = origin.AddRangeExpression.Value;
					}
                }
            }
            public override int TypeId { get { return TdConstants.DropRangeExpression; } }
			
			public TdRangeExpression RangeExpression
			{
			    get { return rangeExpression.Value; }
			    // RangeExpression rejects null because it is required. The AddRangeExpression
			    // setter below accepts null.
			    set { rangeExpression.SetValue(value ?? throw new ArgumentNullException("value", "RangeExpression value can't be null."), this); }
			}
			
			public TBuilder GetRangeExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdRangeExpression where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
			    return GetBuilder(factory, ref rangeExpression);
			}
			public void SetRangeExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdRangeExpression
			{
			    rangeExpression.SetBuilder(builder, this);
			}
			
			public MemberProxy<TdRangeExpression> GetRangeExpressionSlot()
			{
			    // The lambda hands back the rangeExpression field by reference, so the proxy works
			    // on this builder's own stored member rather than a copy.
			    return CreateMemberProxy(this, (builder) => ref builder.rangeExpression);
			}
			public TdAddRangeExpression AddRangeExpression
			{
			    get { return addRangeExpression.Value; }
			    set { addRangeExpression.SetValue(value, this); }
			}
			
			public TBuilder GetAddRangeExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdAddRangeExpression where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
			    return GetBuilder(factory, ref addRangeExpression);
			}
			public void SetAddRangeExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdAddRangeExpression
			{
			    addRangeExpression.SetBuilder(builder, this);
			}
			
			public MemberProxy<TdAddRangeExpression> GetAddRangeExpressionSlot()
			{
			    return CreateMemberProxy(this, (builder) => ref builder.addRangeExpression);
			}
            /// <summary>
            /// In both branches, a nested builder for the add-range member takes precedence: its
            /// Build() result is used when one is set, otherwise the stored Value. In the origin
            /// branch that result is wrapped by Option.New into a non-null nullable, so Copy always
            /// replaces the origin's AddRangeExpression with the builder's.
            /// </summary>
            protected override TdDropRangeExpression BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy( 
                        rangeExpression.GetValue(), 
                        Option.New(addRangeExpression.Builder?.Build() ?? addRangeExpression.Value), 
                        CopyTrackerToken);
                }
                else
                {
                    // Without an origin, a missing required member shows up as an
                    // ArgumentNullException from TdEmit, which GetMissingMemberException converts
                    // before rethrowing.
                    try {
                        return TdEmit.Instance.DropRangeExpression(rangeExpression.GetValue(), addRangeExpression.Builder?.Build() ?? addRangeExpression.Value, Comments);
                    }
                    catch (ArgumentNullException e) 
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
        private static NodeFactory factory;
        private const long uniqueKey = 639276723623388940L;
    }
}
