/*
 * Represents an XMLQUERY call of this SQL dialect as a syntax-tree node: the keyword, parentheses,
 * a required XQuery expression and optional passing, returning and on-empty clauses. It extends
 * the ANSI node with the OnEmpty member and exposes all seven children through GetSlot in source
 * order. Copy and Replace rebuild nodes through TdEmit. The nested Builder holds mutable members
 * and either copies an origin node or emits a fresh one. NodeFactory makes error nodes and
 * builders, and Serializer writes the children in slot order and reads them back in that same
 * order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Grammar:
    /// XmlQuery:
    ///      "XMLQUERY" 
    ///      "(" XQueryExpression (XmlPassingClause)? (Returning)? (OnEmptyClause)? ")"
    ///   ;
    /// </summary>
    public class TdXmlQuery : SqlXmlQuery, IT12DataAst
    {
        /// <summary>
        /// Optional member, placed after Returning; it holds slot 5 in GetSlot and the same
        /// position in the serializer and the grammar.
        /// </summary>
        [After("Returning")]
        public readonly Option<TdOnEmpty> OnEmpty;
        /// <summary>
        /// Also used as the parameter name reported when the keyword token is null.
        /// </summary>
        public const string NodeName = "XmlQuery";

        /// <summary>
        /// Primary precedence fits a node that is closed by its own parentheses.
        /// </summary>
        protected override Precedence Precedence => Precedence.Primary;

        /// <exception cref="ArgumentNullException">When "<paramref name="xmlQuery"/>", "<paramref name="lpar"/>", "<paramref name="xQueryExpression"/>" or "<paramref name="rpar"/>" is <code>null</code></exception>
        [ExcludeFromCodeCoverage]
        internal TdXmlQuery(SqlKeyword xmlQuery, SqlPunctuator lpar, SqlExpr xQueryExpression, Option<SqlXmlPassingClause> passingClause, Option<SqlReturning> returning, Option<TdOnEmpty> onEmpty, SqlPunctuator rpar) : this(MemberValidation(xmlQuery, lpar, xQueryExpression, rpar) ? xmlQuery : null, lpar, xQueryExpression, passingClause, returning, onEmpty, rpar, 0) { }

        /// <summary>
        /// Called inside the constructor's argument list, so the check runs before the base
        /// constructor is reached. It either throws or returns true, and the caller's ternary then
        /// passes xmlQuery through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword xmlQuery, SqlPunctuator lpar, SqlExpr xQueryExpression, SqlPunctuator rpar)
        {
            // Only the first null member in grammar order is reported. For example, with both lpar
            // and rpar null the name is "Lpar", and a null keyword is reported as "XmlQuery".
            string param = xmlQuery == null ? NodeName : lpar == null ? "Lpar" : xQueryExpression == null ? "XQueryExpression" : rpar == null ? "Rpar" : null;
            if (param != null) { throw new ArgumentNullException(param, $"{nameof(TdXmlQuery)} must not contain null members."); }
            return true;
        }

        /// <summary>
        /// The extra int only sets this overload apart from the validating one, so this path skips
        /// the null check; the serializer's CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdXmlQuery(SqlKeyword xmlQuery, SqlPunctuator lpar, SqlExpr xQueryExpression, Option<SqlXmlPassingClause> passingClause, Option<SqlReturning> returning, Option<TdOnEmpty> onEmpty, SqlPunctuator rpar, int __filler) : base(xmlQuery, lpar, xQueryExpression, passingClause, returning, rpar, 0)
        {
            // Reads the static InitToken, which the static constructor sets, and discards the
            // value.
            _ = InitToken;
            OnEmpty = onEmpty;
        }

        /// <summary>
        /// Same validation as the first constructor, but it also records the source location passed
        /// by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdXmlQuery(SqlKeyword xmlQuery, SqlPunctuator lpar, SqlExpr xQueryExpression, Option<SqlXmlPassingClause> passingClause, Option<SqlReturning> returning, Option<TdOnEmpty> onEmpty, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(xmlQuery, lpar, xQueryExpression, rpar) ? xmlQuery : null, lpar, xQueryExpression, passingClause, returning, onEmpty, rpar) { }

        [ExcludeFromCodeCoverage]
        protected TdXmlQuery(ref LocationInfo locationInfo, SqlKeyword xmlQuery, SqlPunctuator lpar, SqlExpr xQueryExpression, Option<SqlXmlPassingClause> passingClause, Option<SqlReturning> returning, Option<TdOnEmpty> onEmpty, SqlPunctuator rpar) : base(ref locationInfo, xmlQuery, lpar, xQueryExpression, passingClause, returning, rpar)
        {
            _ = InitToken;
            this.OnEmpty = onEmpty;
        }
        /// <summary>
        /// Builds a node flagged as an error when isError is true, with no members set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdXmlQuery(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }

        /// <summary>
        /// Error node built from raw text atoms; NodeFactory uses it for unparsable text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdXmlQuery(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }

        /// <summary>
        /// Always passes true for isError, so every node made here is an error node; NodeFactory's
        /// location-based path comes here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdXmlQuery(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected TdXmlQuery(PlainAtom node) : base(node){ _ = InitToken; }

        /// <summary>
        /// The same type id is returned by Builder.TypeId, tying the builder to this node kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.XmlQuery;

        /// <summary>
        /// Maps indexes 0 to 6 onto the children in source order. Optional members fill the slot
        /// through their Option, which handles an absent clause, and any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.XmlQuery);
                case 1: return slot.Fill(this.Lpar);
                case 2: return slot.Fill(this.XQueryExpression);
                case 3: return this.PassingClause.Fill(ref slot);
                case 4: return this.Returning.Fill(ref slot);
                case 5: return this.OnEmpty.Fill(ref slot);
                case 6: return slot.Fill(this.Rpar);
            }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 7;
        /// <summary>
        /// Created on first access and then cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdXmlQuery, Builder> Factory => factory ??= new NodeFactory();

        /// <summary>
        /// A null argument keeps the current value. For the optional clauses the nullable wrapper
        /// separates "not given" (null, keep) from an explicit empty Option, which drops the
        /// clause. The keyword and parentheses are always taken from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdXmlQuery Copy(SqlExpr xQueryExpression = null, Option<SqlXmlPassingClause>? passingClause = null, Option<SqlReturning>? returning = null, Option<TdOnEmpty>? onEmpty = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = TdEmit.Instance.CreateXmlQuery(this.XmlQuery, this.Lpar, xQueryExpression ?? this.XQueryExpression, passingClause ?? this.PassingClause, returning ?? this.Returning, onEmpty ?? this.OnEmpty, this.Rpar);
            // Links the new node to this one using the optional tracker token source.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Runs every child, in slot order, through the replacer context and emits a new node from
        /// the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => TdEmit.Instance.CreateXmlQuery(ctx.Apply(this.XmlQuery), ctx.Apply(this.Lpar), ctx.Apply(this.XQueryExpression), ctx.Apply(this.PassingClause), ctx.Apply(this.Returning), ctx.Apply(this.OnEmpty), ctx.Apply(this.Rpar));

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        /// <summary>
        /// Mutable counterpart of the node, used to change members and then build an immutable
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdXmlQuery>
        {
            public override int TypeId => TdConstants.XmlQuery;

            /// <summary>
            /// Required member; BuildImpl reports it as missing when it was never set.
            /// </summary>
            private Member<SqlExpr> xQueryExpression;
            /// <exception cref="ArgumentNullException">When attempting to assign <code>null</code></exception>
            public SqlExpr XQueryExpression
            {
                get => this.xQueryExpression.Value;
                // The expression is mandatory, so null is rejected here instead of at build time.
                set => this.xQueryExpression.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(XQueryExpression)} value can't be null."), this);
            }
            /// <exception cref="ArgumentNullException">When the argument is <c>null</c></exception>
            public TBuilder GetXQueryExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.xQueryExpression);
            /// <exception cref="ArgumentNullException">When the argument is <c>null</c></exception>
            public void SetXQueryExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr => this.xQueryExpression.SetBuilder(builder, this);
            /// <summary>
            /// Gives by-reference access to the member field through a proxy.
            /// </summary>
            public MemberProxy<SqlExpr> GetXQueryExpressionSlot() => CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.xQueryExpression);

            private Member<SqlXmlPassingClause> passingClause;
            public SqlXmlPassingClause PassingClause
            {
                get => this.passingClause.Value;
                // Optional member, so null is accepted and means the clause is absent.
                set => this.passingClause.SetValue(value, this);
            }
            /// <exception cref="ArgumentNullException">When the argument is <c>null</c></exception>
            public TBuilder GetPassingClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlXmlPassingClause where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.passingClause);
            /// <summary>
            /// Shortcut that uses the default SqlXmlPassingClause factory.
            /// </summary>
            public SqlXmlPassingClause.Builder GetPassingClauseBuilder() => this.GetPassingClauseBuilder<SqlXmlPassingClause, SqlXmlPassingClause.Builder>(SqlXmlPassingClause.Factory);
            /// <exception cref="ArgumentNullException">When the argument is <c>null</c></exception>
            public void SetPassingClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlXmlPassingClause => this.passingClause.SetBuilder(builder, this);
            public MemberProxy<SqlXmlPassingClause> GetPassingClauseSlot() => CreateMemberProxy<Builder, SqlXmlPassingClause>(this, builder => ref builder.passingClause);

            private Member<SqlReturning> returning;
            public SqlReturning Returning
            {
                get => this.returning.Value;
                set => this.returning.SetValue(value, this);
            }
            /// <exception cref="ArgumentNullException">When the argument is <c>null</c></exception>
            public TBuilder GetReturningBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlReturning where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.returning);
            /// <exception cref="ArgumentNullException">When the argument is <c>null</c></exception>
            public void SetReturningBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlReturning => this.returning.SetBuilder(builder, this);
            /// <summary>
            /// By-reference proxy onto the returning member.
            /// </summary>
            public MemberProxy<SqlReturning> GetReturningSlot() => CreateMemberProxy<Builder, SqlReturning>(this, builder => ref builder.returning);

            private Member<TdOnEmpty> onEmpty;
            public TdOnEmpty OnEmpty
            {
                get => this.onEmpty.Value;
                set => this.onEmpty.SetValue(value, this);
            }
            /// <exception cref="ArgumentNullException">When the argument is <c>null</c></exception>
            public TBuilder GetOnEmptyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdOnEmpty where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.onEmpty);
            /// <exception cref="ArgumentNullException">When the argument is <c>null</c></exception>
            public void SetOnEmptyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdOnEmpty => this.onEmpty.SetBuilder(builder, this);
            /// <summary>
            /// By-reference proxy onto the on-empty member.
            /// </summary>
            public MemberProxy<TdOnEmpty> GetOnEmptySlot() => CreateMemberProxy<Builder, TdOnEmpty>(this, builder => ref builder.onEmpty);

            /// <exception cref="MissingMemberException">When a required member is <c>null</c></exception>
            protected override TdXmlQuery BuildImpl()
            {
                // When the builder came from an existing node, Copy keeps that node's keyword and
                // parentheses. Each optional member takes its sub-builder's built node when one is
                // set, and otherwise its stored value.
                if (this.Origin != null) return this.Origin.Copy(xQueryExpression.GetValue(), Option.New(passingClause.Builder?.Build() ?? passingClause.Value), Option.New(returning.Builder?.Build() ?? returning.Value), Option.New(onEmpty.Builder?.Build() ?? onEmpty.Value), this.CopyTrackerToken);
                // With no origin a fresh node is emitted along with the builder's comments. An
                // ArgumentNullException from emission, such as for an unset expression, is
                // rethrown as a missing-member exception.
                try { return TdEmit.Instance.XmlQuery(xQueryExpression.GetValue(), passingClause.Builder?.Build() ?? passingClause.Value, returning.Builder?.Build() ?? returning.Value, onEmpty.Builder?.Build() ?? onEmpty.Value, Comments); }
                catch (ArgumentNullException e) { throw this.GetMissingMemberException(e); }
            }

            /// <summary>
            /// Seeds the members from the origin. Optional members are copied only when the origin
            /// has a value, so absent clauses stay unset.
            /// </summary>
            public Builder(TdXmlQuery origin = null) : base(origin) { if (origin != null) { this.xQueryExpression.Value = origin.XQueryExpression; if (origin.PassingClause.HasValue) this.passingClause.Value = origin.PassingClause.Value; if (origin.Returning.HasValue) this.returning.Value = origin.Returning.Value; if (origin.OnEmpty.HasValue) this.onEmpty.Value = origin.OnEmpty.Value; } }
        }

        /// <summary>
        /// Supplies error nodes from a location or from raw text, and creates builders from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdXmlQuery, Builder>
        {
            /// <summary>
            /// Goes through the constructor that always marks the node as an error.
            /// </summary>
            protected override TdXmlQuery CreateErrorNode(ref LocationInfo location) => new TdXmlQuery(ref location);
            protected override TdXmlQuery CreateErrorNode(Sequence<PlainAtom> text) => new TdXmlQuery(text);
            public override Builder CreateBuilder(TdXmlQuery node) => new Builder(node);
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so composition can discover this serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdXmlQuery>
        {
            /// <summary>
            /// Identifies this serializer; the value is a fixed constant defined below.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject, or children would be read
            /// into the wrong members.
            /// </summary>
            protected override void WriteChildren(TdXmlQuery node, SerializerContext ctx)
            {
                ctx.Write(node.XmlQuery);
                ctx.Write(node.Lpar);
                ctx.Write(node.XQueryExpression);
                node.PassingClause.Serialize(ctx);
                node.Returning.Serialize(ctx);
                // Optional members serialize through their Option, so an absent clause is also
                // written out.
                node.OnEmpty.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            /// Reads the seven children in the order WriteChildren wrote them.
            /// </summary>
            protected override TdXmlQuery CreateObject(SerializerContext ctx)
            {
                // Uses the constructor with the extra int, so deserialized members skip the null
                // check.
                return new TdXmlQuery((SqlKeyword) ctx.Read(), (SqlPunctuator) ctx.Read(), (SqlExpr) ctx.Read(), Option<SqlXmlPassingClause>.Read(ctx), Option<SqlReturning>.Read(ctx), Option<TdOnEmpty>.Read(ctx), (SqlPunctuator) ctx.Read(), 0);
            }

            private const long uniqueKey = 639276723623665467;
        }

        #region Static Factory

        /// <summary>
        /// Set once in the static constructor and read by each instance constructor.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Cache behind the Factory property, filled lazily.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Copies the language-wide init token when this type is first used.
        /// </summary>
        static TdXmlQuery() { InitToken = TdLanguageServices.InitToken; }

        #endregion
    }
}
