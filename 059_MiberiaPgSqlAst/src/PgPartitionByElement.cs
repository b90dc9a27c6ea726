/*
 * Models a partition-by element as a tree node with a required expression, an optional collation
 * and an optional OpClass name, all held in readonly fields. Nodes come from three places: the
 * internal constructors, which reject a null expression; the protected constructors, used for
 * error nodes and deserialization; and the Builder, which either copies an origin node through
 * Copy or asks PgEmit for a new one. Generic traversal reaches the three children as slots 0 to 2.
 * The serializer writes and reads them in that same order, so slot order, write order and read
 * order must stay aligned.
 */
namespace Miberia.Pg.Sql.Ast
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    /// <summary>
    /// Pg conversion element of partition by (e.g. column name, expression, optional collation, and optional operator class)
    /// </summary>
    public class PgPartitionByElement : SqlCompound, ISqlPartitionByElement
    {
        public const string NodeName = "PartitionByElement";
        public readonly SqlExpr Expr;
        public readonly Option<SqlCollate> Collate;
        public readonly Option<SqlName> OpClass;
        /// <summary>
        /// Every constructor reads this field, which makes the static initializer, and with it
        /// PgLanguageServices.InitToken, be evaluated before any node exists.
        /// </summary>
        private static readonly Nil InitToken = PgLanguageServices.InitToken;
        /// <summary>
        /// Do not use directly. Use  the factory to create new instances
        /// </summary>
        /// <param name="expr"></param>
        /// <param name="collate"></param>
        /// <param name="opClass"></param>
        [ExcludeFromCodeCoverage]
        internal PgPartitionByElement(SqlExpr expr, Option<SqlCollate> collate, Option<SqlName> opClass) :
            this(MemberValidation(expr) ? expr : null, collate, opClass, 0)
        { }
        /// <summary>
        /// Returns true only so that the check can sit inside the constructor-chaining expression;
        /// a null expr throws ArgumentNullException with the parameter name "Expr" instead.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlExpr expr)
        {
            // Builds one entry per required member and takes the first non-null name; with a
            // single member the result is either "Expr" or null.
            var nullStr = new[] { ((expr == null) ? "Expr" : null) }.Where(s => s != null).FirstOrDefault();
            if (nullStr != null) { throw new ArgumentNullException(nullStr, typeof(PgPartitionByElement).Name + " must not contain null members."); }
            return true;
        }
        /// <summary>
        /// The unused int only separates this overload from the internal one with the same leading
        /// parameters; it does no null check of its own, so callers such as the serializer skip
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgPartitionByElement(SqlExpr expr, Option<SqlCollate> collate, Option<SqlName> opClass, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.Expr = expr;
            this.Collate = collate;
            this.OpClass = opClass;
        }

        /// <summary>
        /// Do not use directly. Use  the factory to create new instances
        /// </summary>
        /// <param name="expr"></param>
        /// <param name="collate"></param>
        /// <param name="opClass"></param>
        /// <param name="locationInfo"></param>
        [ExcludeFromCodeCoverage]
        internal PgPartitionByElement(SqlExpr expr, Option<SqlCollate> collate, Option<SqlName> opClass, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(expr) ? expr : null, collate, opClass)
        { }
        /// <summary>
        /// Located counterpart of the filler constructor: it records the location, passes false as
        /// the error flag, and also does no validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgPartitionByElement (ref LocationInfo locationInfo, SqlExpr expr, Option<SqlCollate> collate, Option<SqlName> opClass)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Expr = expr;
            this.Collate = collate;
            this.OpClass = opClass;
        }
        #pragma warning disable 672
        /// <summary>
        /// Error-node constructor; the three members keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgPartitionByElement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        #pragma warning restore 672

        /// <summary>
        /// Error node built from a text sequence; NodeFactory.CreateErrorNode(Sequence) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgPartitionByElement(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes true as the error flag; NodeFactory uses this overload for error nodes that have
        /// only a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgPartitionByElement(ref LocationInfo locationInfo): base(ref locationInfo,       true)
        { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected PgPartitionByElement(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.PartitionByElement; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is Expr, 1 is Collate and 2 is OpClass; the optional members fill the slot
            // through their Option, and any other index throws, so SlotCount must stay 3.
            switch(index)
            {
            case 0: return slot.Fill(Expr);
            case 1: return Collate.Fill(ref slot);
            case 2: return OpClass.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        [ExcludeFromCodeCoverage]
        public static Factory<PgPartitionByElement,Builder> Factory {
            // Created on first access and cached in the static field below, so later reads return
            // the same instance.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgPartitionByElement, Builder>
        {
            protected override PgPartitionByElement CreateErrorNode(ref LocationInfo location)
            {
                return new PgPartitionByElement(ref location);
            }
            protected override PgPartitionByElement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgPartitionByElement(text);
            }

            public override Builder CreateBuilder(PgPartitionByElement node)
            {
                return new Builder(node);
            }
        }
        private static Factory<PgPartitionByElement, Builder> factory;

        #region Copy creation methods

        /// <summary>
        /// Each omitted argument keeps this node's value. Collate and OpClass are nullable Options,
        /// so "not passed" differs from "passed without a value": passing an Option with no value
        /// clears the collation, while Copy() keeps it. Expr cannot be cleared this way, because
        /// null means keep.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgPartitionByElement Copy(
            SqlExpr expr = null,
            Option<SqlCollate>? collate = null,
            Option<SqlName>? opClass = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PgEmit.Instance.CreatePartitionByElement(
                expr: expr ?? this.Expr,
                collate: collate.HasValue ? collate.Value : this.Collate,
                opClass: opClass.HasValue ? opClass.Value : this.OpClass);
            // Records the copy against the optional token source; Replace does not do this.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node with the context applied to every child, the optional ones included.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreatePartitionByElement(
                expr: ctx.Apply(this.Expr),
                collate: ctx.Apply(this.Collate),
                opClass: ctx.Apply(this.OpClass));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return PgLanguageServices.Instance;
            }
        }

        #endregion

        #region NodeSerializer

        /// <summary>
        /// A serialization delegate that is used to save out instances of the <see cref="PgPartitionByElement"/> class and that save restore instances from storage.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgPartitionByElement>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Returned by Key to tag this node type in serialized data.
            /// </summary>
            const long uniqueKey = 639276723731738174L /* aka PgPartitionByElement */;

            /// <summary>
            /// The order is Expr, Collate, OpClass; CreateObject reads in exactly this order, so
            /// the two must change together.
            /// </summary>
            protected override void WriteChildren(PgPartitionByElement node, SerializerContext ctx)
            {
                ctx.Write(node.Expr);
                node.Collate.Serialize(ctx);
                node.OpClass.Serialize(ctx);
            }

            /// <summary>
            /// Uses the filler constructor, so a restored node does not pass through
            /// MemberValidation.
            /// </summary>
            protected override PgPartitionByElement CreateObject(SerializerContext ctx)
            {
                return new PgPartitionByElement(
                    expr: (SqlExpr)ctx.Read(),
                    collate: Option<SqlCollate>.Read(ctx),
                    opClass: Option<SqlName>.Read(ctx),
                    0);
            }
        }
        #endregion

        #region Builder

        /// <summary>
        /// A partial tree transformer that builds <see cref="PgPartitionByElement"/> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgPartitionByElement>
        {
            /// <summary>
            /// With an origin, each member is seeded from it.
            /// </summary>
            public Builder(PgPartitionByElement origin = null)
                : base(origin)
            {
                if(origin != null)
                {
                    this.expr.Value = origin.Expr;
                    // Optional members are copied only when the origin's Option has a value, so
                    // absent ones stay unset in the builder.
                    if(origin.Collate.HasValue) { this.collate.Value = origin.Collate.Value; }
                    if(origin.OpClass.HasValue) { this.opClass.Value = origin.OpClass.Value; }
                }
            }
            public override int TypeId
            {
                get { return PgConstants.PartitionByElement; }
            }

            Member<SqlExpr> expr;
            public SqlExpr Expr
            {
                get
                {
                    return this.expr.Value;
                }
                set
                {
                    // Expr is required, so null is rejected right here; the Collate and OpClass
                    // setters below accept null.
                    this.expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this);
                }
            }
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.expr);
            }
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.expr.SetBuilder(builder, this);
            }
            public MemberProxy<SqlExpr> GetExprSlot()
            {
                // The lambda returns the expr field by reference rather than its current value.
                return CreateMemberProxy(this, d => ref d.expr);
            }

            Member<SqlCollate> collate;
            public SqlCollate Collate
            {
                get
                {
                    return this.collate.Value;
                }
                set
                {
                    // Null is allowed here; BuildImpl wraps whatever is stored with Option.New.
                    this.collate.SetValue(value, this);
                }
            }
            public TBuilder GetCollateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlCollate
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.collate);
            }
            public void SetCollateBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlCollate
            {
                this.collate.SetBuilder(builder, this);
            }
            public MemberProxy<SqlCollate> GetCollateSlot()
            {
                return CreateMemberProxy(this, d => ref d.collate);
            }

            Member<SqlName> opClass;
            public SqlName OpClass
            {
                get
                {
                    return this.opClass.Value;
                }
                set
                {
                    this.opClass.SetValue(value, this);
                }
            }
            public TBuilder GetOpClassBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.opClass);
            }
            public void SetOpClassBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.opClass.SetBuilder(builder, this);
            }
            public MemberProxy<SqlName> GetOpClassSlot()
            {
                return CreateMemberProxy(this, d => ref d.opClass);
            }

            /// <summary>
            /// For each optional member, a child builder, if one is set, takes priority over the
            /// stored value.
            /// </summary>
            protected override PgPartitionByElement BuildImpl()
            {
                if(Origin != null)
                {
                    // Option.New yields a non-null Option?, so Copy always takes the builder's
                    // collate and opClass instead of the origin's; origin values reach the result
                    // only because the constructor seeded them. Expr still falls back to
                    // Origin.Expr if GetValue returns null.
                    return Origin.Copy(
                        this.expr.GetValue(), Option.New(((IBuilder<SqlCollate>)this.collate.Builder)?.Build() ?? this.collate.Value), Option.New(((IBuilder<SqlName>)this.opClass.Builder)?.Build() ?? this.opClass.Value),
                        CopyTrackerToken);
                }

                try
                {
                    // Without an origin, PgEmit creates the node directly from the builder's
                    // current members.
                    return PgEmit.Instance.PartitionByElement(
                        expr: this.expr.GetValue(),
                        collate: ((IBuilder<SqlCollate>)this.collate.Builder)?.Build() ?? this.collate.Value,
                        opClass: ((IBuilder<SqlName>)this.opClass.Builder)?.Build() ?? this.opClass.Value);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException raised while creating the node is turned into the
                    // base builder's missing-member exception, with the original exception passed
                    // in.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
