/*
 * Holds a test of the form expression IS [NOT] keyword as a node with four children: the tested
 * expression, the IS keyword, an optional NOT keyword and a BQPredicateKeyword. GetGrammarElement
 * renders only the operator part as text, built from the NOT flag and the kind of the keyword.
 * Construction, slot access, serialization and Replace use the same four-child order. Copy and the
 * Builder handle NOT as a nullable bool, which Copy turns back into an optional keyword.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System;
using Zenletia.Common.Serialization;

namespace Miberia.BQ.Sql.Ast
{
    [Category("Operator", true, false)]
    public class BQPredicate : SqlPredicate, IDynamicGrammarElement
    {
        public const string NodeName = "Predicate";
        public readonly SqlExpr Predicative;
        public readonly SqlKeyword Is;
        /// <summary>
        /// The Option has a value only when NOT is present.
        /// </summary>
        public readonly Option<SqlKeyword> Not;
        public readonly BQPredicateKeyword Predicate;

        private static readonly Nil InitToken;

        static BQPredicate()
        {
            InitToken = BQLanguageServices.InitToken;
        }
        
       // Precedence
       protected override Precedence Precedence => Precedence.RelationalAndTypeTesting;
       
       /// <summary>
       /// The result is built from the operator only, never the operand. For example, with Not
       /// present and kind Null the result is "IS" + " NOT" + " NULL" = "IS NOT NULL". With Not
       /// absent and an unmapped kind it is just "IS".
       /// </summary>
       public string GetGrammarElement(IElementsContext elementsContext)
       {
           var notText = Not.HasValue ? " NOT" : string.Empty;
           var predicateText = GetGrammarElementSuffix(elementsContext);
           // A leading space is added only when there is a suffix, so an empty suffix leaves no
           // trailing space.
           predicateText = (string.IsNullOrEmpty(predicateText)) ? predicateText : " " + predicateText;
           return "IS" + notText + predicateText;
       }
       /// <summary>
       /// Because the method is virtual, a derived class can override it; the base version maps the
       /// True, False, Null and Unknown kinds and returns an empty string for any other kind.
       /// </summary>
       protected virtual string GetGrammarElementSuffix(IElementsContext elementsContext)
       {
           switch (Predicate.Kind)
           {
               case (Keyword)BQPredicates.True:
                   return "TRUE";
               case (Keyword)BQPredicates.False:
                   return "FALSE";
               case (Keyword)BQPredicates.Null:
                   return "NULL";
               case (Keyword)BQPredicates.Unknown:
                   return "UNKNOWN";
               default:
                   return string.Empty;
           }
       }


        /// <summary>
        /// NOT is not checked because an empty Option is valid; the other three members must be
        /// non-null, or ArgumentNullException is thrown before the base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQPredicate(
            SqlExpr predicative,
            SqlKeyword @is,
            Option<SqlKeyword> not,
            BQPredicateKeyword predicate)
            : this(MemberValidation(predicative, @is, predicate) ? predicative : null, @is, not, predicate, 0)
        {

        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlExpr predicative,
            SqlKeyword @is,
            BQPredicateKeyword predicate)
        {
            // Only the first null member is reported. A null predicate keyword is reported under
            // NodeName, which holds "Predicate", so it reads like the other member names.
            var missingMember = predicative == null ? "Predicative" :
                                @is == null         ? "Is" :
                                predicate == null   ? BQPredicate.NodeName : null;

            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "BQPredicate must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// This constructor skips validation and is told apart from the validated one only by
        /// __filler; the serializer and the validated constructor both use it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQPredicate(
            SqlExpr predicative,
            SqlKeyword @is,
            Option<SqlKeyword> not,
            BQPredicateKeyword predicate,
            int __filler) : base(0)
        {
            _ = InitToken;
            this.Predicative = predicative;
            this.Is = @is;
            this.Not = not;
            this.Predicate = predicate; 
        }

        [ExcludeFromCodeCoverage]
        internal BQPredicate(
            SqlExpr predicative,
            SqlKeyword @is,
            Option<SqlKeyword> not,
            BQPredicateKeyword predicate,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(predicative, @is, predicate) ? predicative : null, @is, not, predicate)
        {

        }

        /// <summary>
        /// This is the location-aware form used after validation; it always passes isError: false
        /// to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQPredicate(
            ref LocationInfo locationInfo,
            SqlExpr predicative,
            SqlKeyword @is,
            Option<SqlKeyword> not,
            BQPredicateKeyword predicate) : base(ref locationInfo, isError: false)
        {
            _ = InitToken;
            this.Predicative = predicative;
            this.Is = @is;
            this.Not = not;
            this.Predicate = predicate;
        }
        
        /// <summary>
        /// Error-node constructors such as this one leave all four fields unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQPredicate(
            ref LocationInfo locationInfo,
            bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal BQPredicate(Sequence<PlainAtom> text):
            base(text) 
        {
            _ = InitToken;
        }
      
        /// <summary>
        /// This always marks the node as an error; NodeFactory.CreateErrorNode(ref LocationInfo)
        /// uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQPredicate(ref LocationInfo locationInfo) :
            base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }
      
        [ExcludeFromCodeCoverage]
        protected BQPredicate(PlainAtom node) : 
            base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => BQConstants.Predicate;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The slot numbers match the serializer's order: 0 Predicative, 1 Is, 2 Not, 3
            // Predicate; any other index throws. Not is an Option and fills the slot itself.
            switch (index)
            {
                case 0: return slot.Fill(this.Predicative);
                case 1: return slot.Fill(this.Is);
                case 2: return Not.Fill(ref slot);
                case 3: return slot.Fill(this.Predicate);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<BQPredicate, BQPredicate.Builder>
        {
            protected override BQPredicate CreateErrorNode(ref LocationInfo location)
            {
                return new BQPredicate(ref location);
            }

            protected override BQPredicate CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new BQPredicate(text);
            }

            public override BQPredicate.Builder CreateBuilder(BQPredicate node)
            {
                return new BQPredicate.Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<BQPredicate, BQPredicate.Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public BQPredicate Copy(
            SqlExpr predicative = null,
            bool? not = null,
            BQPredicateKeyword predicate = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = BQEmit.Instance.CreatePredicate(
                predicative ?? this.Predicative,
                this.Is,
                not.HasValue ? not.Value ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Not) : Option.Empty : this.Not,
                predicate ?? this.Predicate);

            TrackCopy(copy, trackerTokenSource);
            
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // The replacer context is applied to each child in slot order, and a new node is
            // emitted from the results.
            return BQEmit.Instance.CreatePredicate(
                ctx.Apply(this.Predicative), 
                ctx.Apply(this.Is), 
                ctx.Apply(this.Not), 
                ctx.Apply(this.Predicate));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => BQLanguageServices.Instance;

        #region Serialization

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<BQPredicate>
        {
            /// <summary>
            /// Key returns uniqueKey, the constant that identifies this serializer.
            /// </summary>
            public override long Key => uniqueKey;
            protected override void WriteChildren(BQPredicate node, SerializerContext ctx)
            {
                ctx.Write(node.Predicative);
                ctx.Write(node.Is);
                node.Not.Serialize(ctx);
                ctx.Write(node.Predicate);
            }

            protected override BQPredicate CreateObject(SerializerContext ctx)
            {
                // Children are read in exactly the order WriteChildren wrote them, and the
                // constructor used is the one that skips validation.
                return new BQPredicate(
                    (SqlExpr)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    Option<SqlKeyword>.Read(ctx),
                    (BQPredicateKeyword)ctx.Read(),
                    __filler: 0);
            }
        }

        private const long uniqueKey = 639276723730179986L;

        #endregion

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<BQPredicate>
        {
            /// <summary>
            /// predicative may hold either a value or a nested builder; not and predicate are plain
            /// fields, and null means "not set".
            /// </summary>
            private BaseBuilder.Member<SqlExpr> predicative;
            private bool? not;
            private BQPredicateKeyword predicate;
            
            /// <summary>
            /// Seeding from an origin copies the expression and the keyword. not becomes true only
            /// when the origin has NOT; otherwise it stays null, so BuildImpl's Copy keeps the
            /// origin's empty Not.
            /// </summary>
            public Builder(BQPredicate origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.predicative.Value = origin.Predicative;
                    if (origin.Not.HasValue)
                    {
                        this.not = origin.Not.HasValue;
                    }
                    this.predicate = origin.Predicate;
                }
            }
            
            public override int TypeId => BQConstants.Predicate;
            
            #region Properties
            
      
            
            /// <summary>
            /// Gets or sets a <see cref="SqlExpr"/> node, assigned to 0 (Predicative) slot.
            /// By getting this property you may receive null if it has not been previously built 
            /// </summary>
            /// <value>A <see cref="SqlExpr"/>.</value>
            public SqlExpr Predicative
            {
                get => this.predicative.Value;
                // A null expression is rejected at once, with or without an origin.
                set => this.predicative.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Predicative value can't be null."), this);  
            }

            /// <summary>
            /// Gets a Builder for <see cref="Predicative"/>
            /// </summary>
            public TBuilder GetPredicativeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref predicative);

            /// <summary>
            /// Sets a Builder for <see cref="Predicative"/>
            /// </summary>
            public void SetPredicativeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
                => this.predicative.SetBuilder(builder, this);

            /// <summary>
            /// Gets a proxy object to set a member on <see cref="Predicative"/>
            /// <para>Accessing the member may also get the proxy out of sync. This must be prevented.</para>
            /// </summary>
            public MemberProxy<SqlExpr> GetPredicativeSlot()
                => CreateMemberProxy(this, b => ref b.predicative);


            /// <summary>
            /// Gets or sets whether the NOT keyword, assigned to 2 (Not) slot, is present.
            /// </summary>
            /// <value>A nullable <see cref="bool"/>.</value>
            public bool? Not
            {
                get => this.not;
                // Setting null means "no change requested": with an origin, Copy then keeps the
                // origin's NOT. Setting false removes NOT, and setting true adds a new NOT
                // keyword.
                set
                {
                    this.not = value;
                    SetModified();
                }
            }


            /// <summary>
            /// Gets or sets the <see cref="BQPredicateKeyword"/> Predicate.
            /// </summary>
            /// <value>A <see cref="BQPredicateKeyword"/>.</value>
            public BQPredicateKeyword Predicate
            {
                get
                {
                    return predicate;
                }
                set
                {
                    // Null is accepted only when there is an origin, because Copy then takes null
                    // as "keep the origin's keyword". Without an origin the keyword is required.
                    if (Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException(nameof(value), "Predicate value can't be null.");
                    }
                    predicate = value;
                    SetModified();
                }
            }
            #endregion

            protected override BQPredicate BuildImpl()
            {
                // With an origin, the current fields go to Copy, and any null value keeps the
                // origin's member. Without an origin, the call passes the expression, the keyword,
                // the not flag and Comments, in that order; the IS keyword is not passed.
                if (Origin != null)
                {
                    return Origin.Copy(
                        predicative.GetValue(),
                        not,
                        predicate,
                        CopyTrackerToken
                        );
                }
                else
                {
                    try
                    {
                        return BQEmit.Instance.Predicate(
                            predicative.GetValue(),
                            predicate,
                            not,
                            Comments
                            );
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        // This turns an ArgumentNullException from a missing member into the
                        // builder's own missing-member exception.
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
        #endregion
    }
}
