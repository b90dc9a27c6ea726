/*
 * Represents an XML aggregate call made of a keyword, an opening parenthesis, a value expression,
 * optional ORDER BY and RETURNING clauses, and a closing parenthesis. The checked constructors
 * reject null for the four required parts, while the two clauses arrive as Option values and are
 * never checked. GetSlot, WriteChildren and CreateObject all walk the six children in the same
 * fixed order, so any change to the member list must be made in all three. Copy and Replace create
 * new nodes through TdEmit.Instance.CreateXmlAgg. The nested Builder keeps only the expression and
 * the two clauses, and produces the node either by copying an origin or by calling
 * TdEmit.Instance.XmlAgg.
 */
using System.ComponentModel.Composition;
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdXmlAgg : TdXmlFunction
    {
        public readonly TdKeyword XmlAgg;
        public readonly SqlPunctuator Lpar;
        public readonly SqlExpr XmlValueExpr;
        /// <summary>
        /// Optional clause held as an Option, so the constructors do not null-check it; its
        /// HasValue tells whether the clause is present.
        /// </summary>
        public readonly Option<SqlOrderBy> OrderBy;
        public readonly Option<SqlReturning> Returning;
        public readonly SqlPunctuator Rpar;

        /// <summary>
        /// Fixed at Atomic for every instance, including error nodes.
        /// </summary>
        protected override Precedence Precedence => Precedence.Atomic;
        public new const string NodeName = "XmlAgg";

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        private const long uniqueKey = 639276723623656826L;
        /// <summary>
        /// MemberValidation either throws or returns true, so the null branch is never taken; the
        /// conditional only lets the check run inside the constructor initializer before the fields
        /// are stored.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdXmlAgg(TdKeyword xmlAgg, SqlPunctuator lpar, SqlExpr xmlValueExpr, Option<SqlOrderBy> orderBy, Option<SqlReturning> returning, SqlPunctuator rpar)
          : this(MemberValidation(xmlAgg, lpar, xmlValueExpr, rpar) ? xmlAgg : null, lpar, xmlValueExpr, orderBy, returning, rpar, 0)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword xmlAgg, SqlPunctuator lpar, SqlExpr xmlValueExpr, SqlPunctuator rpar)
        {
            // Reports only the first null in the order keyword, Lpar, XmlValueExpr, Rpar, and a
            // null keyword is reported under NodeName, whose value matches the member name. For
            // example, with both lpar and rpar null, the exception names Lpar only.
            var name1 = xmlAgg is null ? NodeName : lpar is null ? "Lpar" : xmlValueExpr is null ? "XmlValueExpr" : rpar is null ? "Rpar" : null;
            if (name1 is not null)
                throw new ArgumentNullException(name1, "TdXmlAgg must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores all six values without checks; the unused int only tells this overload apart, and
        /// the Serializer uses it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdXmlAgg(TdKeyword xmlAgg, SqlPunctuator lpar, SqlExpr xmlValueExpr, Option<SqlOrderBy> orderBy, Option<SqlReturning> returning, SqlPunctuator rpar, int __filler)
        : base(0)
        {
            XmlAgg = xmlAgg;
            Lpar = lpar;
            XmlValueExpr = xmlValueExpr;
            OrderBy = orderBy;
            Returning = returning;
            Rpar = rpar;
        }

        /// <summary>
        /// Runs the same required-member check, then keeps the source location through the base
        /// call with isError false.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdXmlAgg(TdKeyword xmlAgg, SqlPunctuator lpar, SqlExpr xmlValueExpr, Option<SqlOrderBy> orderBy, Option<SqlReturning> returning, SqlPunctuator rpar, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(xmlAgg, lpar, xmlValueExpr, rpar) ? xmlAgg : null, lpar, xmlValueExpr, orderBy, returning, rpar)
        {
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdXmlAgg(ref LocationInfo locationInfo, TdKeyword xmlAgg, SqlPunctuator lpar, SqlExpr xmlValueExpr, Option<SqlOrderBy> orderBy, Option<SqlReturning> returning, SqlPunctuator rpar)
        : base(ref locationInfo, false)
        {
            XmlAgg = xmlAgg;
            Lpar = lpar;
            XmlValueExpr = xmlValueExpr;
            OrderBy = orderBy;
            Returning = returning;
            Rpar = rpar;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdXmlAgg(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdXmlAgg(Sequence<PlainAtom> text)
        : base(text)
        {
        }
        /// <summary>
        /// Error node: stores no children and marks the base as an error with isError true.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdXmlAgg(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdXmlAgg(PlainAtom node)
        : base(node)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.XmlAgg;
            }
        }

        /// <summary>
        /// Slots 0 to 5 follow the field order. The two optional clauses fill their slot through
        /// their Option's own Fill rather than slot.Fill. Any index outside 0 to 5 throws.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
              case 0:
                return slot.Fill(XmlAgg);
              case 1:
                return slot.Fill(Lpar);
              case 2:
                return slot.Fill(XmlValueExpr);
              case 3:
                return OrderBy.Fill(ref slot);
              case 4:
                return Returning.Fill(ref slot);
              case 5:
                return slot.Fill(Rpar);
              default:
                throw new ArgumentException("Index out of bounds");
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 6;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdXmlAgg, Builder> Factory
        {
            get
            {
                if (factory == null)
                    factory = new NodeFactory();
                return factory;
            }
        }

        /// <summary>
        /// A null xmlValueExpr keeps the current expression. The nullable Option parameters keep
        /// the current clause when null, while any supplied Option, including an empty one,
        /// replaces it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdXmlAgg Copy(SqlExpr xmlValueExpr = null, Option<SqlOrderBy>? orderBy = null, Option<SqlReturning>? returning = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The keyword and parentheses always come from this node. For example, Copy(orderBy:
            // x) keeps XmlValueExpr and Returning and swaps only the ORDER BY Option.
            TdXmlAgg instance = TdEmit.Instance.CreateXmlAgg(XmlAgg, Lpar, xmlValueExpr ?? XmlValueExpr, orderBy.HasValue ? orderBy.Value : OrderBy, returning.HasValue ? returning.Value : Returning, Rpar);
            TrackCopy(instance, trackerTokenSource);
            return instance;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, the optional ones included, goes through the replacer context, and the
            // results reach CreateXmlAgg in slot order.
            return TdEmit.Instance.CreateXmlAgg(ctx.Apply(XmlAgg), ctx.Apply(Lpar), ctx.Apply(XmlValueExpr), ctx.Apply(OrderBy), ctx.Apply(Returning), ctx.Apply(Rpar));
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdXmlAgg, Builder>
        {
            protected override TdXmlAgg CreateErrorNode(ref LocationInfo location)
            {
                return new TdXmlAgg(ref location);
            }

            protected override TdXmlAgg CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdXmlAgg(text);
            }

            public override Builder CreateBuilder(TdXmlAgg node)
            {
                return new Builder(node);
            }
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdXmlAgg>
        {
            public override long Key
            {
                get
                {
                    return TdXmlAgg.uniqueKey;
                }
            }

            /// <summary>
            /// The Options write through their own Serialize, and Option&lt;T&gt;.Read reads them
            /// back in CreateObject; these six writes must stay in the order CreateObject reads.
            /// </summary>
            protected override void WriteChildren(TdXmlAgg node, SerializerContext ctx)
            {
                ctx.Write(node.XmlAgg);
                ctx.Write(node.Lpar);
                ctx.Write(node.XmlValueExpr);
                node.OrderBy.Serialize(ctx);
                node.Returning.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override TdXmlAgg CreateObject(SerializerContext ctx)
            {
                // Reads the children in write order and uses the unchecked constructor, so
                // required members are not null-checked on this path.
                return new TdXmlAgg((TdKeyword) ctx.Read(), (SqlPunctuator) ctx.Read(), (SqlExpr) ctx.Read(), Option<SqlOrderBy>.Read(ctx), Option<SqlReturning>.Read(ctx), (SqlPunctuator) ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Holds only the value expression and the two optional clauses. The keyword and
        /// parentheses are not held here; when copying, they come from the origin.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdXmlAgg>
        {
            /// <summary>
            /// Each member can carry either a finished node or a nested builder set through the
            /// matching Set...Builder method.
            /// </summary>
            private Member<SqlExpr> xmlValueExpr;
            private Member<SqlOrderBy> orderBy;
            private Member<SqlReturning> returning;
            /// <summary>
            /// Seeds the members from the origin; an absent clause leaves its member unset rather
            /// than storing null in it.
            /// </summary>
            public Builder(TdXmlAgg origin = null)
              : base(origin)
            {
                if (origin != null)
                {
                    xmlValueExpr.Value = origin.XmlValueExpr;
                    if (origin.OrderBy.HasValue)
                        orderBy.Value = origin.OrderBy.Value;
                    if (origin.Returning.HasValue)
                        returning.Value = origin.Returning.Value;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TdConstants.XmlAgg;
                }
            }

            public SqlExpr XmlValueExpr
            {
                get
                {
                    return xmlValueExpr.Value;
                }
                set
                {
                    // Null is rejected here because the expression is required, whereas the
                    // OrderBy and Returning setters accept null.
                    xmlValueExpr.SetValue(value ?? throw new ArgumentNullException("value", "XmlValueExpr value can't be null."), this);
                }
            }
            public TBuilder GetXmlValueExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref xmlValueExpr);
            }

            public void SetXmlValueExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                xmlValueExpr.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetXmlValueExprSlot()
            {
                // The lambda returns the field by reference, so the proxy acts on this builder's
                // own member.
                return CreateMemberProxy(this, builder => ref builder.xmlValueExpr);
            }

            public SqlOrderBy OrderBy
            {
                get
                {
                    return orderBy.Value;
                }
                set
                {
                    orderBy.SetValue(value, this);
                }
            }
            public TBuilder GetOrderByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlOrderBy where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref orderBy);
            }

            /// <summary>
            /// Shortcut that passes SqlOrderBy.Factory as the builder factory.
            /// </summary>
            public SqlOrderBy.Builder GetOrderByBuilder()
            {
                return GetOrderByBuilder<SqlOrderBy, SqlOrderBy.Builder>(SqlOrderBy.Factory);
            }

            public void SetOrderByBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOrderBy
            {
                orderBy.SetBuilder(builder, this);
            }

            public MemberProxy<SqlOrderBy> GetOrderBySlot()
            {
                return CreateMemberProxy(this, builder => ref builder.orderBy);
            }

            public SqlReturning Returning
            {
                get
                {
                    return returning.Value;
                }
                set
                {
                    returning.SetValue(value, this);
                }
            }
            public TBuilder GetReturningBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlReturning where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref returning);
            }

            public void SetReturningBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlReturning
            {
                returning.SetBuilder(builder, this);
            }

            public MemberProxy<SqlReturning> GetReturningSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.returning);
            }

            /// <summary>
            /// On both paths, a nested builder, when set, is built and wins over a stored value; a
            /// null reaches Option.New or TdEmit only when neither exists.
            /// </summary>
            protected override TdXmlAgg BuildImpl()
            {
                // Copy path: if the expression member yields null, Copy falls back to the origin's
                // expression, while the clause Options are always passed and so always replace the
                // origin's.
                if (Origin != null)
                    return Origin.Copy(xmlValueExpr.GetValue(), Option.New<SqlOrderBy>(orderBy.Builder?.Build() ?? orderBy.Value), Option.New<SqlReturning>(returning.Builder?.Build() ?? returning.Value), CopyTrackerToken);
                try
                {
                    // Fresh path: TdEmit receives only the expression, the clauses and Comments,
                    // and an ArgumentNullException from it is rethrown as the exception
                    // GetMissingMemberException gives.
                    return TdEmit.Instance.XmlAgg(xmlValueExpr.GetValue(), orderBy.Builder?.Build() ?? orderBy.Value, returning.Builder?.Build() ?? returning.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
