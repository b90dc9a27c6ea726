/*
 * Holds an immutable aggregate argument-list node with four child slots, plus the code around it:
 * constructors that check required children, slot access for tree walking, copy and replace
 * operations that rebuild through PgEmit, a serializer, and a mutable Builder. The internal
 * constructors run MemberValidation before any field is stored. The protected constructors store
 * whatever they receive, and the serializer and error-node paths use them. The Builder edits only
 * the argument sequence and the ORDER BY member, and when copying, the parentheses are taken from
 * the origin node.
 */
namespace Miberia.Pg.Sql.Ast 
{
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using SF = System.Linq.Enumerable;
    ///<grammar>
    ///	PgAggregateArgumentListClause = lpar:SqlPunctuator argument:PgAggregateArgument+ SqlComma orderBy:PgAggregateOrderBy? rpar:SqlPunctuator
    ///</grammar> 
    public class PgAggregateArgumentListClause : PgCompound
    {
		public readonly SqlPunctuator Lpar;
		public readonly Sequence<PgAggregateArgument, SqlComma> Argument;
		public readonly Option<PgAggregateOrderBy> OrderBy;
		public readonly SqlPunctuator Rpar;

        public const string NodeName = "AggregateArgumentListClause";

        private const long uniqueKey = 639276723731652609L;

        /// <summary>
        /// MemberValidation runs inside the chained call, so a null Lpar, Argument or Rpar throws
        /// before any field is assigned. The ternary always passes lpar through, because
        /// MemberValidation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAggregateArgumentListClause(SqlPunctuator lpar, Sequence<PgAggregateArgument, SqlComma> argument, Option<PgAggregateOrderBy> orderBy, SqlPunctuator rpar) : this(
            MemberValidation(lpar, argument, rpar) ? lpar : null, argument, orderBy, rpar, 0)
        {
        }

        /// <summary>
        /// Checks Lpar, then Argument, then Rpar, and reports only the first null one as the
        /// exception's parameter name. OrderBy is an Option and is not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, Sequence<PgAggregateArgument, SqlComma> argument, SqlPunctuator rpar)
        {
            string _tmp0;
            if ((_tmp0 = (lpar == null ? "Lpar" : argument == null ? "Argument" : rpar == null ? "Rpar" : null)) != null) throw new System.ArgumentNullException(_tmp0, "PgAggregateArgumentListClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only tells this overload apart from the validating one. Values are
        /// stored unchecked, which is what lets CreateObject rebuild a node straight from the
        /// serialized stream.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAggregateArgumentListClause(SqlPunctuator lpar, Sequence<PgAggregateArgument, SqlComma> argument, Option<PgAggregateOrderBy> orderBy, SqlPunctuator rpar, int __filler) : base(0)
        {
            this.Lpar = lpar;
            this.Argument = argument;
            this.OrderBy = orderBy;
            this.Rpar = rpar;

        }

        /// <summary>
        /// Performs the same null checks as the location-free overload, then keeps the source
        /// location by passing it to the base with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAggregateArgumentListClause(SqlPunctuator lpar, Sequence<PgAggregateArgument, SqlComma> argument, Option<PgAggregateOrderBy> orderBy, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(
            ref locationInfo, MemberValidation(lpar, argument, rpar) ? lpar : null, argument, orderBy, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgAggregateArgumentListClause(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<PgAggregateArgument, SqlComma> argument, Option<PgAggregateOrderBy> orderBy, SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            this.Lpar = lpar;
            this.Argument = argument;
            this.OrderBy = orderBy;
            this.Rpar = rpar;

        }

        [ExcludeFromCodeCoverage]
        protected PgAggregateArgumentListClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
			
        }

        /// <summary>
        /// Builds a node from raw text atoms and sets no child fields. NodeFactory uses it for the
        /// text-based error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal protected PgAggregateArgumentListClause(Sequence<PlainAtom> text) : base(text)
        {
            
        }

        /// <summary>
        /// Passes isError true to the base and leaves every child field null. NodeFactory uses it
        /// for the location-based error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal protected PgAggregateArgumentListClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected PgAggregateArgumentListClause(PlainAtom node) : base(node)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected sealed override int AstType => PgConstants.AggregateArgumentListClause;

        /// <summary>
        /// Index order 0 to 3 matches SlotCount and the serializer's write order. Argument and
        /// OrderBy fill the slot through their own Fill, while the punctuators are handed to
        /// slot.Fill. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected sealed override int GetSlot(int index, ref Slot slot)
        {
            return index switch
            {
				0 => slot.Fill(this.Lpar),
				1 => this.Argument.Fill(ref slot),
				2 => this.OrderBy.Fill(ref slot),
				3 => slot.Fill(this.Rpar),
                _ => throw new System.ArgumentException("Index out of bounds")
            };
        }

        [ExcludeFromCodeCoverage]
        protected sealed override int SlotCount => 4;

        /// <summary>
        /// The factory is created on first access and cached in the property's backing field.
        /// </summary>
        [field: AllowNull, MaybeNull]
        [ExcludeFromCodeCoverage]
        public static Factory<PgAggregateArgumentListClause, PgAggregateArgumentListClause.Builder> Factory => field ??= new NodeFactory();
        /// <summary>
        /// A null argument keeps the current sequence. Because orderBy is a nullable Option, null
        /// keeps the current ORDER BY, while passing an empty Option removes it. Lpar and Rpar are
        /// always reused from this node. TrackCopy then links the new node to this one through the
        /// token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAggregateArgumentListClause Copy(Sequence<PgAggregateArgument, SqlComma> argument = null, Option<PgAggregateOrderBy>? orderBy = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = PgEmit.Instance.CreateAggregateArgumentListClause(this.Lpar, argument ?? this.Argument, orderBy.GetValueOrDefault(this.OrderBy), this.Rpar);
            base.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Applies the replacer to every child in slot order and builds a fresh node from the
        /// results. The results are passed to CreateAggregateArgumentListClause, the same call Copy
        /// uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected sealed override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateAggregateArgumentListClause(ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<PgAggregateArgument, SqlComma>(this.Argument), ctx.Apply<PgAggregateOrderBy>(this.OrderBy), ctx.Apply<SqlPunctuator>(this.Rpar));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgAggregateArgumentListClause, PgAggregateArgumentListClause.Builder>
        {
            protected sealed override PgAggregateArgumentListClause CreateErrorNode(ref LocationInfo location)
            {
                return new PgAggregateArgumentListClause(ref location);
            }

            protected override PgAggregateArgumentListClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgAggregateArgumentListClause(text);
            }

            public override PgAggregateArgumentListClause.Builder CreateBuilder(PgAggregateArgumentListClause node)
            {
                return new PgAggregateArgumentListClause.Builder(node);
            }
        }

        /// <summary>
        /// Key identifies this node type in the serialized stream. WriteChildren and CreateObject
        /// must keep the same order, Lpar, Argument, OrderBy, Rpar, or reading will cast the wrong
        /// child. CreateObject uses the unvalidated constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        /// <exclude/>
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgAggregateArgumentListClause>
        {
            public sealed override long Key => PgAggregateArgumentListClause.uniqueKey;

            protected sealed override void WriteChildren(PgAggregateArgumentListClause node, SerializerContext ctx)
            {
                ctx.Write<SqlPunctuator>(node.Lpar);
                node.Argument.Serialize<PgAggregateArgument, SqlComma>(ctx);
                node.OrderBy.Serialize(ctx);
                ctx.Write<SqlPunctuator>(node.Rpar);
            }

            protected sealed override PgAggregateArgumentListClause CreateObject(SerializerContext ctx)
            {
                return new PgAggregateArgumentListClause((SqlPunctuator)ctx.Read(), Sequence<PgAggregateArgument, SqlComma>.Read(ctx), Option<PgAggregateOrderBy>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }
            
        /// <summary>
        /// Keeps either a whole Argument sequence or a sequence builder created on demand. When
        /// building, a present builder wins over the stored sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgAggregateArgumentListClause>
        {
            private Sequence<PgAggregateArgument, SqlComma> argument;
            private SequenceBuilder<PgAggregateArgument, SqlComma> argumentBuilder;
            private Member<PgAggregateOrderBy> orderBy;
        
            /// <summary>
            /// Copies Argument from the origin, and OrderBy only when the origin has one. The
            /// parentheses are not held, because BuildImpl reuses them through the origin's Copy.
            /// </summary>
            public Builder(PgAggregateArgumentListClause origin = null) : base(origin)
            {
              if (origin != null)
              {
					this.argument = origin.Argument;
					if (origin.OrderBy.HasValue)
					{
						this.orderBy.Value = origin.OrderBy.Value;
					}
              }
            }
    
			public override int TypeId => PgConstants.AggregateArgumentListClause;
            /// <summary>
            /// On first access the sequence builder starts from the current Argument value. Setting
            /// Argument later discards it, so an older builder cannot override the new sequence.
            /// </summary>
            public SequenceBuilder<PgAggregateArgument, SqlComma> ArgumentBuilder => this.argumentBuilder ??= base.CreateSequenceBuilder(this.argument);
            public Sequence<PgAggregateArgument, SqlComma> Argument
            {
                get
                {
                    return this.argument;
                }
        
                set
                {
                    this.argument = value;
                    this.SetModified();
                    this.argumentBuilder = null;
                }
            }

            public PgAggregateOrderBy OrderBy
            {
                get
                {
                    return this.orderBy.Value;
                }
                set
                {
                    this.orderBy.SetValue(value, this);
                }
            }
    
            /// <summary>
            /// Hands the orderBy member to the base builder machinery, which creates a child
            /// builder with the given factory. BuildImpl then prefers that builder's output over
            /// orderBy.Value.
            /// </summary>
            public TBuilder GetOrderByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PgAggregateOrderBy where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.orderBy);
            }
    
            public PgAggregateOrderBy.Builder GetOrderByBuilder()
            {
                return this.GetOrderByBuilder(PgAggregateOrderBy.Factory);
            }
    
            public void SetOrderByBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgAggregateOrderBy
            {
                this.orderBy.SetBuilder(builder, this);
            }
    
            /// <summary>
            /// Returns a proxy that reads and writes the orderBy member by reference through the
            /// static accessor.
            /// </summary>
            public MemberProxy<PgAggregateOrderBy> GetOrderBySlot() 
            {
                return CreateMemberProxy<PgAggregateArgumentListClause.Builder, PgAggregateOrderBy>(this, static _ => ref _.orderBy);
            }
            /// <summary>
            /// For each member, a child builder's Build result is used when one exists, and the
            /// stored value otherwise. With an origin, the result goes through Copy, so the
            /// origin's parentheses are kept. Without an origin, PgEmit builds the node from the
            /// arguments, ORDER BY and the builder's comments. A missing required member there
            /// surfaces as ArgumentNullException, which is rethrown as the builder's missing-member
            /// exception.
            /// </summary>
            protected override PgAggregateArgumentListClause BuildImpl()
            {
              if (this.Origin != null)
              {
                  return this.Origin.Copy(this.argumentBuilder?.Build()??this.argument, this.orderBy.Builder?.Build()??this.orderBy.Value, this.CopyTrackerToken);
              }
              else
              {
                  try
                  {
                      return PgEmit.Instance.AggregateArgumentListClause(this.argumentBuilder?.Build()??this.argument, this.orderBy.Builder?.Build()??this.orderBy.Value, this.Comments);
                  }
                  catch (System.ArgumentNullException __ex__)
                  {
                      throw this.GetMissingMemberException(__ex__);
                  }
              }
            }
        }
    }
}
