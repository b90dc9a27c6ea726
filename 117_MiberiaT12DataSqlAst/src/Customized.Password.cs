/*
 * Represents a password option in the syntax tree as an immutable node with four children: a
 * keyword, an optional attributes keyword, an operator and an expression. The public constructors
 * check that the three required children are non-null before the chained constructor stores them.
 * The filler constructor and the error-node constructors skip that check. GetSlot, the serializer
 * and Replace all visit the children in the same order. Changes go through the nested Builder,
 * which makes a node either by copying an origin or by calling TdEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class TdPassword : TdOption
    {
        /// <summary>
        /// Each of these four fields is assigned once in a constructor and read positionally as
        /// slots 0 to 3 by GetSlot.
        /// </summary>
        public readonly TdKeyword Password;
        public readonly Option<SqlKeyword> Attributes;
        public readonly SqlOperator Equal;
        public readonly SqlExpr Expression;

        public const string NodeName = @"Password";

        /// <summary>
        /// Returned as the Key of the nested Serializer for this node type.
        /// </summary>
        private const long uniqueKey = 639276723624431657L;
        
        #region Constructors

        /// <summary>
        /// The validation call sits in the constructor initializer so it runs before the chained
        /// constructor stores anything. It either throws or yields true, so password is always
        /// passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdPassword(TdKeyword password, Option<SqlKeyword> attributes, SqlOperator equal, SqlExpr expression)
            : this(MemberValidation(password, equal, expression) ? password : null, attributes, equal, expression, 0)
        { 
        } 

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword password, SqlOperator equal, SqlExpr expression)
        {
            // Checks run in the order Password, Equal, Expression, and only the first null one is
            // named. With both Equal and Expression null, the exception names Equal. Attributes is
            // never checked.
            var v__fld = password == null ? @"Password" : equal == null ? "Equal" : expression == null ? "Expression" : null;
            if (v__fld != null)
                throw new ArgumentNullException(v__fld, @"TdPassword must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only separates this signature from the validating one. It stores the
        /// members with no null check, and the serializer's CreateObject calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdPassword(TdKeyword password, Option<SqlKeyword> attributes, SqlOperator equal, SqlExpr expression, int __filler)
            : base(0)
        {
            this.Password = password;
            this.Attributes = attributes;
            this.Equal = equal;
            this.Expression = expression;
        }

        /// <summary>
        /// Same validation as the first internal constructor, but also records the given source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdPassword(TdKeyword password, Option<SqlKeyword> attributes, SqlOperator equal, SqlExpr expression, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(password, equal, expression) ? password : null, attributes, equal, expression)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdPassword(ref LocationInfo locationInfo, TdKeyword password, Option<SqlKeyword> attributes, SqlOperator equal, SqlExpr expression)
            : base(ref locationInfo, false)
        {
            this.Password = password;
            this.Attributes = attributes;
            this.Equal = equal;
            this.Expression = expression;
        }

        [ExcludeFromCodeCoverage]
        protected TdPassword(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory to make an error node from raw text. No children are assigned here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdPassword(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Builds an error node by passing true as isError. Password, Equal and Expression stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdPassword(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdPassword(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.Password; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The order here must agree with SlotCount and with the serializer's write order.
            // Index 1 lets the Option fill the slot itself instead of going through slot.Fill. Any
            // index outside 0 to 3 throws ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(Password);
                case 1: return Attributes.Fill(ref slot);
                case 2: return slot.Fill(Equal);
                case 3: return slot.Fill(Expression);
                default: throw new ArgumentException(@"Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }


        #region AstFactory

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdPassword, Builder>
        {
            protected override TdPassword CreateErrorNode(ref LocationInfo location)
            {
                return new TdPassword(ref location);
            }

            protected override TdPassword CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdPassword(text);
            }

            public override Builder CreateBuilder(TdPassword node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdPassword, Builder> Factory
        {
            // Created on first access and then reused for later calls.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #endregion

        #region Copy

        /// <summary>
        /// Only Attributes and Expression can be replaced, while Password and Equal are always
        /// carried over. For attributes, null keeps the current value, true substitutes
        /// Keyword.Attributes and false gives an empty Option. A null expression keeps the current
        /// one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdPassword Copy(Boolean? attributes = null, SqlExpr expression = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = TdEmit.Instance.CreatePassword(Password, attributes.HasValue ? (attributes.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Attributes : (Option<SqlKeyword>)Option.Empty) : Attributes, Equal, expression ?? Expression);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the context to every child, including the optional Attributes, and creates a
            // new node from the results.
            return TdEmit.Instance.CreatePassword(ctx.Apply(Password), ctx.Apply(Attributes), ctx.Apply(Equal), ctx.Apply(Expression));
        }

        #endregion

        #region Serializer

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdPassword>
        {
            public override Int64 Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdPassword node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Children are written as Password, Attributes, Equal, Expression, which is
                // exactly the order CreateObject reads them back.
                ctx.Write(node.Password);
                node.Attributes.Serialize(ctx);
                ctx.Write(node.Equal);
                ctx.Write(node.Expression);
            }

            protected override TdPassword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Goes through the filler constructor, so a deserialized node is not null-checked.
                return new TdPassword((TdKeyword)ctx.Read(), Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx), (SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        #endregion

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdPassword>
        {
            /// <summary>
            /// Null means no explicit choice. When an origin exists, Copy then keeps the origin's
            /// Attributes.
            /// </summary>
            private Boolean? attributes;
            private Member<SqlExpr> expression;

            public Builder(TdPassword origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Only a present Attributes is recorded, as true. An absent one leaves the
                    // field null, which Copy treats as keeping the origin's empty Option, so both
                    // cases round-trip.
                    if (origin.Attributes.HasValue)
                    {
                        this.attributes = origin.Attributes.HasValue;
                    }
                    this.expression.Value = origin.Expression;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TdConstants.Password;
                }
            }

            public Boolean? Attributes
            {
                get { return attributes; }
                set
                {
                    attributes = value;
                    // Marks the builder modified on every assignment, including null.
                    SetModified();
                }
            }

            public SqlExpr Expression
            {
                get { return expression.Value; }
                set
                {
                    // Null throws at once. Otherwise the value is stored through SetValue with
                    // this builder, rather than by the direct Value assignment the constructor
                    // uses.
                    expression.SetValue((value ?? throw new ArgumentNullException("value", "Expression value can't be null.")),
                        this);
                }
            }

            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expression);
            }

            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                expression.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetExpressionSlot()
            {
                return CreateMemberProxy(this, b => ref b.expression);
            }
            
            /// <summary>
            /// With an origin, the node is copied, so Password and Equal come from the origin.
            /// Without one, TdEmit.Password receives only the expression, the attributes flag and
            /// the comments.
            /// </summary>
            protected override TdPassword BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(attributes, expression.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return TdEmit.Instance.Password(expression.GetValue(), attributes, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from building without an origin is turned into the
                    // builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
