/*
 * Immutable syntax-tree node for a Snowflake clause of the form IF ( EXISTS ( select ) ) THEN
 * call, holding nine children in a fixed order. The internal constructors run MemberValidation
 * inside the constructor-chaining expression, so a null child throws before the base constructor
 * runs. The protected constructors only assign fields, and the error-node constructors leave every
 * child null. The same child order is used by GetSlot, Replace and the serializer's write and
 * read. Copy and Replace rebuild the node through SfEmit.Instance. The nested Builder edits only
 * Query and Call and takes the keyword and punctuator tokens from its origin node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{

    /// <summary>
    /// DcmIfAction : Compound
    ///    If (PlainAtom)
    ///    Lpar (PlainAtom)
    ///    Exists (PlainAtom)
    ///    Lpar (PlainAtom)
    ///    Query (SfDcmSelect)
    ///    Rpar (PlainAtom)
    ///    Rpar (PlainAtom)
    ///    Then (PlainAtom)
    ///    Call (SqlCall)
    /// </summary>
    public class SfDcmIfAction : SfDcmClause
    {
        /// <summary>
        /// If
        /// </summary>
        public readonly SqlKeyword If;

        /// <summary>
        /// Lpar
        /// </summary>
        public readonly SqlPunctuator Lpar;

        /// <summary>
        /// Exists
        /// </summary>
        public readonly SqlKeyword Exists;

        /// <summary>
        /// Lpar2
        /// </summary>
        public readonly SqlPunctuator Lpar2;

        /// <summary>
        /// Query
        /// </summary>
        public readonly SfDcmSelect Query;

        /// <summary>
        /// Rpar
        /// </summary>
        public readonly SqlPunctuator Rpar;

        /// <summary>
        /// Rpar2
        /// </summary>
        public readonly SqlPunctuator Rpar2;

        /// <summary>
        /// Then
        /// </summary>
        public readonly SqlKeyword Then;

        /// <summary>
        /// Call
        /// </summary>
        public readonly SqlCall Call;

        /// <summary>
        /// Name of the tree
        /// </summary>
        public const string NodeName = "DcmIfAction";

        internal SfDcmIfAction(
            SqlKeyword @if,
            SqlPunctuator lpar,
            SqlKeyword exists,
            SqlPunctuator lpar2,
            SfDcmSelect query,
            SqlPunctuator rpar,
            SqlPunctuator rpar2,
            SqlKeyword then,
            SqlCall call)
            :
            this(MemberValidation(
                @if,
                lpar,
                exists,
                lpar2,
                query,
                rpar,
                rpar2,
                then,
                call) ? @if : null,
                lpar,
                exists,
                lpar2,
                query,
                rpar,
                rpar2,
                then,
                call,
            0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword @if,
            SqlPunctuator lpar,
            SqlKeyword exists,
            SqlPunctuator lpar2,
            SfDcmSelect query,
            SqlPunctuator rpar,
            SqlPunctuator rpar2,
            SqlKeyword then,
            SqlCall call)
        {
            // The checks run in field order, so the first null wins: with both lpar and query
            // null, paramName is "Lpar".
            var paramName =
                @if == null ? nameof(If)
                : lpar == null ? nameof(Lpar)
                : exists == null ? nameof(Exists)
                : lpar2 == null ? nameof(Lpar2)
                : query == null ? nameof(Query)
                : rpar == null ? nameof(Rpar)
                : rpar2 == null ? nameof(Rpar2)
                : then == null ? nameof(Then)
                : call == null ? nameof(Call)
                : null;
            if (paramName != null)
            {
                // ParamName is the field name, such as "Query", not the lower-case constructor
                // parameter name.
                throw new ArgumentNullException(paramName, "SfDcmIfAction must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Assigns the children without any null check. Serializer.CreateObject reaches this
        /// overload directly with filler 0, so deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDcmIfAction(
            SqlKeyword @if,
            SqlPunctuator lpar,
            SqlKeyword exists,
            SqlPunctuator lpar2,
            SfDcmSelect query,
            SqlPunctuator rpar,
            SqlPunctuator rpar2,
            SqlKeyword then,
            SqlCall call,
            int __filler)
            : base(0)
        {
            this.If = @if;
            this.Lpar = lpar;
            this.Exists = exists;
            this.Lpar2 = lpar2;
            this.Query = query;
            this.Rpar = rpar;
            this.Rpar2 = rpar2;
            this.Then = then;
            this.Call = call;
        }
        /// <summary>
        /// Same validation as the location-free constructor, but it keeps the source location by
        /// passing locationInfo through by ref.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDcmIfAction(SqlKeyword @if, SqlPunctuator lpar, SqlKeyword exists, SqlPunctuator lpar2, SfDcmSelect query, SqlPunctuator rpar, SqlPunctuator rpar2, SqlKeyword then, SqlCall call, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@if, lpar, exists, lpar2, query, rpar, rpar2, then, call) ? @if : null, lpar, exists, lpar2, query, rpar, rpar2, then, call)
        { }

        /// <summary>
        /// Passes false to the base, so a node built here is not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDcmIfAction(ref LocationInfo locationInfo, SqlKeyword @if, SqlPunctuator lpar, SqlKeyword exists, SqlPunctuator lpar2, SfDcmSelect query, SqlPunctuator rpar, SqlPunctuator rpar2, SqlKeyword then, SqlCall call)
            : base(ref locationInfo, false)
        {
            this.If = @if;
            this.Lpar = lpar;
            this.Exists = exists;
            this.Lpar2 = lpar2;
            this.Query = query;
            this.Rpar = rpar;
            this.Rpar2 = rpar2;
            this.Then = then;
            this.Call = call;
        }

        /// <summary>
        /// Lets a derived type choose the error flag, and leaves all nine children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDcmIfAction(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// NodeFactory uses this to build an error node from raw text; all children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDcmIfAction(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error node at a location: isError is true and all children stay null, so GetSlot returns
        /// null-filled slots.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDcmIfAction(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SfDcmIfAction(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.DcmIfAction;

        /// <summary>
        /// Indexes 0 to 8 follow field order and must match SlotCount and the serializer's order.
        /// Any other index throws ArgumentException, for example index 9 with SlotCount 9.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(If);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(Exists);
                case 3: return slot.Fill(Lpar2);
                case 4: return slot.Fill(Query);
                case 5: return slot.Fill(Rpar);
                case 6: return slot.Fill(Rpar2);
                case 7: return slot.Fill(Then);
                case 8: return slot.Fill(Call);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 9;

        /// <summary>
        /// Created on first access to Factory and cached in this static field afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<SfDcmIfAction, SfDcmIfAction.Builder> Factory =>
            factory ?? (factory = new NodeFactory());
        /// <summary>
        /// Supplies error nodes through the constructors that set no children, and builders that
        /// start from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfDcmIfAction, SfDcmIfAction.Builder>
        {
            protected override SfDcmIfAction CreateErrorNode(ref LocationInfo location)
            {
                return new SfDcmIfAction(ref location);
            }

            protected override SfDcmIfAction CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfDcmIfAction(text);
            }

            public override SfDcmIfAction.Builder CreateBuilder(SfDcmIfAction node)
            {
                return new SfDcmIfAction.Builder(node);
            }
        }
        /// <summary>
        /// A null argument keeps the current child, so Copy can swap Query or Call but never clear
        /// them. The If, Lpar, Exists, Lpar2, Rpar, Rpar2 and Then tokens are always reused from
        /// this node. TrackCopy then links the copy to this node through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDcmIfAction Copy(SfDcmSelect query = null, SqlCall call = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SfEmit.Instance.CreateDcmIfAction(
                If,
                Lpar,
                Exists,
                Lpar2,
                query ?? Query,
                Rpar,
                Rpar2,
                Then,
                call ?? Call);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, tokens included, goes through ctx.Apply, and the result is rebuilt in
            // the same nine-child order.
            return SfEmit.Instance.CreateDcmIfAction(
                ctx.Apply(If),
                ctx.Apply(Lpar),
                ctx.Apply(Exists),
                ctx.Apply(Lpar2),
                ctx.Apply(Query),
                ctx.Apply(Rpar),
                ctx.Apply(Rpar2),
                ctx.Apply(Then),
                ctx.Apply(Call));
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, and identified by the constant Key.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfDcmIfAction>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SfDcmIfAction node, SerializerContext ctx)
            {
                // The write order must equal the read order in CreateObject; swapping two lines
                // would misassign or miscast children on reading.
                ctx.Write(node.If);
                ctx.Write(node.Lpar);
                ctx.Write(node.Exists);
                ctx.Write(node.Lpar2);
                ctx.Write(node.Query);
                ctx.Write(node.Rpar);
                ctx.Write(node.Rpar2);
                ctx.Write(node.Then);
                ctx.Write(node.Call);
            }

            protected override SfDcmIfAction CreateObject(SerializerContext ctx)
            {
                // Reads nine values in write order and casts each one, so a stream holding a
                // different node type at a position fails with InvalidCastException.
                return new SfDcmIfAction(
                    (SqlKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    (SfDcmSelect)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlCall)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Serializer.Key returns this value, so it identifies this node type to the serialization
        /// layer.
        /// </summary>
        private const long uniqueKey = 639300328274200805L;
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfDcmIfAction>
        {

            /// <summary>
            /// Only Query and Call are seeded from origin. The tokens are not held by the builder
            /// and come from origin in BuildImpl.
            /// </summary>
            public Builder(SfDcmIfAction origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.query.Value = origin.Query;
                    this.call.Value = origin.Call;
                }
            }

            public override int TypeId => SfConstants.DcmIfAction;


            private Member<SfDcmSelect> query;
            public SfDcmSelect Query
            {
                get => this.query.Value;
                // Null is rejected here, so a builder value is cleared only by never setting it.
                set => this.query.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Query value can't be null."), this);
            }

            /// <summary>
            /// GetBuilder works on the member by ref, so the builder it creates or returns is
            /// stored in this builder's query member.
            /// </summary>
            public TBuilder GetQueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SfDcmSelect
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref this.query);
            /// <summary>
            /// Uses SfDcmSelect.Factory as the default builder factory for the query.
            /// </summary>
            public SfDcmSelect.Builder GetQueryBuilder()
                => GetQueryBuilder(SfDcmSelect.Factory);
            public void SetQueryBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SfDcmSelect
            {
                this.query.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static ref-returning lambda hands the proxy direct access to the query member
            /// without capturing this builder.
            /// </summary>
            public MemberProxy<SfDcmSelect> GetQuerySlot() => CreateMemberProxy(this, static (Builder x) => ref x.query);
            private Member<SqlCall> call;
            public SqlCall Call
            {
                get => this.call.Value;
                set => this.call.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Call value can't be null."), this);
            }

            public TBuilder GetCallBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlCall
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref this.call);

            public void SetCallBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlCall
            {
                this.call.SetBuilder(builder, this);
            }

            public MemberProxy<SqlCall> GetCallSlot() => CreateMemberProxy(this, static (Builder x) => ref x.call);

            protected override SfDcmIfAction BuildImpl()
            {
                // With an origin, a nested query builder's Build result takes precedence over the
                // stored Query value. Copy then treats a null value as keeping the origin's child.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.query.Builder?.Build() ?? this.query.Value,
                        this.call.GetValue(),
                        this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, SfEmit.Instance.DcmIfAction receives the call first and
                    // the query second, plus the builder's comments, so no token values come from
                    // the builder.
                    return SfEmit.Instance.DcmIfAction(
                    this.call.GetValue(),
                    this.query.Builder?.Build() ?? this.query.Value,
                    this.Comments);
                }
                catch (ArgumentNullException x)
                {
                    // A null member surfacing as ArgumentNullException is rethrown as the
                    // builder's missing-member exception.
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}
