using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlExprAlias : Miberia.AnsiSql.AST.SqlExprAliasBase, ITSqlCompound
    {
        [Compound.First]
        public readonly Miberia.AnsiSql.AST.SqlName Alias;

        [Compound.After("Alias")]
        public readonly Miberia.AnsiSql.AST.SqlOperator Equal;


        /// <summary>
        /// The name of this node type.
        /// </summary>
        public new const string NodeName = "ExprAlias";
        private static readonly Nil InitToken;
        private static NodeFactory factory;

        protected override Miberia.AnsiSql.AST.Precedence Precedence
        {
            get
            {
                // Unary precedence is what the base class uses when deciding whether the aliased
                // form needs grouping.
                return Miberia.AnsiSql.AST.Precedence.Unary;
            }
        }

        public override string GetAliasName()
        {
            // A string-literal alias such as 'total' = expr is read through GetIdentifierText;
            // every other alias form falls back to the name's own GetName.
            if (this.Alias is Miberia.AnsiSql.AST.SqlSimpleName sqlSimpleName && sqlSimpleName.Name is TSqlStringLiteralAliasIdent tsqlStringLiteralAliasIdent)
            {
                return tsqlStringLiteralAliasIdent.GetIdentifierText();
            }
            return this.Alias.GetName(Miberia.AnsiSql.AST.NameFormat.Simple);
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="TSqlExprAlias"/> class with the specified initial properties.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlExprAlias(
            Miberia.AnsiSql.AST.SqlName alias,
            Miberia.AnsiSql.AST.SqlOperator equal,
            Miberia.AnsiSql.AST.SqlExpr expr)
            : this(
                (MemberValidation(alias, equal, expr)) ? (alias) : (null),
                equal,
                (expr)
                , 0)
        {
        }

        /// <summary>
        /// Validates that no input to the constructor for <see cref="TSqlExprAlias"/> is <see langword="null"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            Miberia.AnsiSql.AST.SqlName alias,
            Miberia.AnsiSql.AST.SqlOperator equal,
            Miberia.AnsiSql.AST.SqlExpr expr)
        {
            // Members are checked in declaration order, so when several are null the exception
            // names the first one: Alias, then Equal, then Expr.
            string paramName =
                (alias == null) ? "Alias" :
                (equal == null) ? "Equal" :
                (expr == null) ? "Expr" : null;
            if (paramName != null)
                throw new System.ArgumentNullException(
                    paramName,
                    nameof(TSqlExprAlias) + " must not contain null members.");
            // Returning true lets the check sit inside the ternary in the constructor chain; the
            // false branch can never be reached because failure throws.
            return true;
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="TSqlExprAlias"/> class with the specified initial properties.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlExprAlias(
            Miberia.AnsiSql.AST.SqlName alias,
            Miberia.AnsiSql.AST.SqlOperator equal,
            Miberia.AnsiSql.AST.SqlExpr expr,
            int __filler)
            : base(expr, 0)
        {
            // Reading InitToken forces the static constructor to run before any instance field is
            // set, so the language services are initialised by the time a node of this type
            // exists.
            _ = InitToken;
            this.Alias = (alias);
            this.Equal = (equal);
        }

        /// <summary>
        /// Constructs a new instance of the <b>TSqlExprAlias</b> Node under a specified <b>LocationInfo</b> with the specified initial properties.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlExprAlias(
            Miberia.AnsiSql.AST.SqlName alias,
            Miberia.AnsiSql.AST.SqlOperator equal,
            Miberia.AnsiSql.AST.SqlExpr expr,
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                (MemberValidation(alias, equal, expr)) ? (alias) : (null),
                equal,
                (expr)
             )
        {
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="TSqlExprAlias"/> class with the specified initial properties.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlExprAlias(
            ref LocationInfo locationInfo,
            Miberia.AnsiSql.AST.SqlName alias,
            Miberia.AnsiSql.AST.SqlOperator equal,
            Miberia.AnsiSql.AST.SqlExpr expr)
            : base(ref locationInfo, expr)
        {
            _ = InitToken;
            this.Alias = (alias);
            this.Equal = (equal);
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="TSqlExprAlias"/> class under a specified <see cref="LocationInfo"/> and an
        /// indication of whether such node should represent an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlExprAlias(
            ref LocationInfo locationInfo,
            bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Constructs an error node with a sequence of <see cref="PlainAtom"/> nodes.
        /// </summary>
        /// <remarks>The location of the error node is under the first node of <paramref name="text"/> if available.</remarks>
        /// <param name="text">A sequence of plain atoms.</param>
        [ExcludeFromCodeCoverage]
        protected internal TSqlExprAlias(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Constructs an error node at a given location.
        /// </summary>
        /// <param name="locationInfo">Location of the error node.</param>
        [ExcludeFromCodeCoverage]
        protected internal TSqlExprAlias(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds a node from a single plain atom, passed on to the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlExprAlias(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        static TSqlExprAlias()
        {
            // Every constructor touches this field, so the type cannot be used before the T-SQL
            // language services have produced their token.
            InitToken = TSqlLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TSqlConstants.ExprAlias; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is Alias, Equal, Expr, matching the Compound.First and Compound.After
            // ordering and the order in WriteChildren; keep the three in step.
            switch (index)
            {
                case 0:
                    return slot.Fill((Alias));
                case 1:
                    return slot.Fill((Equal));
                case 2:
                    return slot.Fill((Expr));
                default:
                    // Valid indices are 0 to 2, as given by SlotCount.
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of cases handled in GetSlot.
                return 3;
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlExprAlias, Builder>
        {
            protected override TSqlExprAlias CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TSqlExprAlias(ref location);
            }

            protected override TSqlExprAlias CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlExprAlias(text);
            }

            public override Builder CreateBuilder(TSqlExprAlias node)
            {
                return new Builder(node);
            }

        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlExprAlias>
        {

            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Children are written in the same order CreateObject reads them back; changing one
            /// order without the other swaps the members on restore.
            /// </summary>
            protected override void WriteChildren(TSqlExprAlias node, SerializerContext ctx)
            {
                ctx.Write(node.Alias);
                ctx.Write(node.Equal);
                ctx.Write(node.Expr);
            }

            protected override TSqlExprAlias CreateObject(SerializerContext ctx)
            {
                // The constructor ending in the int argument skips null validation, so restoring a
                // node with a null member does not throw here.
                return new TSqlExprAlias((Miberia.AnsiSql.AST.SqlName)ctx.Read(), (Miberia.AnsiSql.AST.SqlOperator)ctx.Read(), (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(),
                        0
                    );
            }
        }

        [ExcludeFromCodeCoverage]
        protected override Miberia.AnsiSql.AST.SqlExprAliasBase CopyExprAliasBase(Miberia.AnsiSql.AST.SqlExpr expr, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Only the expression is replaced; the alias and the equals operator are kept from
            // this node.
            return Copy(expr: expr, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// Copies the current instance of <see cref="TSqlExprAlias"/> with the specified replacements as arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlExprAlias Copy(
            Miberia.AnsiSql.AST.SqlName alias = null,
            Miberia.AnsiSql.AST.SqlExpr expr = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means keep the current member, so a member cannot be cleared through
            // Copy; Equal is always carried over unchanged.
            var copy = TSqlEmit.Instance.CreateExprAlias(
                alias: alias ?? this.Alias,
                equal: this.Equal,
                expr: expr ?? this.Expr);
            // The copy is linked to this node through the tracker token source, which may be null.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context, including Equal, which Copy never
            // replaces.
            return (TSqlEmit.Instance.CreateExprAlias(
                ctx.Apply(this.Alias),
                ctx.Apply(this.Equal),
                ctx.Apply(this.Expr)
               ));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return TSqlLanguageServices.Instance;
            }
        }

        /// <summary>
        /// The serializer's Key comes from this value; it has to stay fixed for nodes written
        /// earlier to be restored as this type.
        /// </summary>
        private const long uniqueKey = 639276723842310539L;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlExprAlias, Builder> Factory
        {
            get
            {
                // Lazily created; two threads racing here may each build a NodeFactory, and one of
                // them is kept.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A builder for <see cref="TSqlExprAlias"/> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlExprAlias>
        {

            private Member<Miberia.AnsiSql.AST.SqlName> alias;
            private Member<Miberia.AnsiSql.AST.SqlExpr> expr;

            public Builder(TSqlExprAlias origin = null)
                : base(origin)
            {
                // A builder made from an existing node starts with its alias and expression; Equal
                // is not held by the builder and comes from the origin when built.
                if (origin != null)
                {
                    this.alias.Value = (origin.Alias);
                    this.expr.Value = (origin.Expr);
                }
            }

            public override int TypeId
            {
                get { return TSqlConstants.ExprAlias; }
            }

            /// <summary>
            /// Gets or sets the <see cref="Miberia.AnsiSql.AST.SqlName"/> that is the value for the <see cref="TSqlExprAlias.Alias"/> of the future node.
            /// </summary>
            /// <exception cref="System.ArgumentNullException">The value is <see langword="null"/>.</exception>
            public Miberia.AnsiSql.AST.SqlName Alias
            {
                get
                {
                    return alias.Value;
                }
                set
                {
                    // Null is refused here so the missing member surfaces at assignment instead of
                    // at build time.
                    alias.SetValue((value ?? throw new System.ArgumentNullException(nameof(value), "Alias value can't be null.")), this);
                }
            }

            /// <summary>
            /// Gets or sets a builder for the value that will become <see cref="TSqlExprAlias.Alias"/>.
            /// </summary>
            public TBuilder GetAliasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.alias);
            }

            /// <summary>
            /// Gets or sets a builder for the value that will become <see cref="TSqlExprAlias.Alias"/>.
            /// </summary>
            /// <exception cref="System.ArgumentNullException">The value is <see langword="null"/>.</exception>
            public void SetAliasBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
            {
                this.alias.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetAliasSlot()
            {
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, new Zenletia.Common.AST.BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlName, Builder>(builder => ref builder.alias));
            }

            /// <summary>
            /// Gets or sets the <see cref="Miberia.AnsiSql.AST.SqlExpr"/> that is the value for the <see cref="TSqlExprAlias.Expr"/> of the future node.
            /// </summary>
            /// <exception cref="System.ArgumentNullException">The value is <see langword="null"/>.</exception>
            public Miberia.AnsiSql.AST.SqlExpr Expr
            {
                get
                {
                    return expr.Value;
                }
                set
                {
                    // Same rule as Alias: a null expression is refused at assignment.
                    expr.SetValue((value ?? throw new System.ArgumentNullException(nameof(value), "Expr value can't be null.")), this);
                }
            }

            /// <summary>
            /// Gets or sets a builder for the value that will become <see cref="TSqlExprAlias.Expr"/>.
            /// </summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.expr);
            }

            /// <summary>
            /// Gets or sets a builder for the value that will become <see cref="TSqlExprAlias.Expr"/>.
            /// </summary>
            /// <exception cref="System.ArgumentNullException">The value is <see langword="null"/>.</exception>
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
            {
                this.expr.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetExprSlot()
            {
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this, new Zenletia.Common.AST.BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlExpr, Builder>(builder => ref builder.expr));
            }

            protected override TSqlExprAlias BuildImpl()
            {
                // With an origin, building is a Copy, so members left unset fall back to the
                // origin's values and the origin's Equal is reused.
                if (Origin != null)
                {
                    return Origin.Copy(
                        alias: alias.GetValue(),
                        expr: expr.GetValue(),
                        trackerTokenSource: CopyTrackerToken
                        );
                }
                try
                {
                    // Without an origin there is no Equal to reuse, and the node is emitted from
                    // alias, expression and comments alone.
                    return TSqlEmit.Instance.ExprAlias(alias.GetValue(), expr.GetValue(), Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // A null member from an unset slot is reported as a missing-member error
                    // rather than a raw ArgumentNullException.
                    throw GetMissingMemberException(ex);
                }
            }
        }

    }
}
