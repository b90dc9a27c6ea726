/*
 * Defines two syntax tree node types for SQL column definitions. One is a DEFAULT column
 * constraint, made of an optional constraint name and a required default clause. The other is an
 * IDENTITY column option, made of a required keyword and an optional parenthesized expression.
 * Each node checks its required member in its internal constructors and exposes its children
 * through two numbered slots. Copies and replacements are created through SqlEmit.Instance, and
 * the serializer writes children in the same order that CreateObject reads them back. Each type
 * has a Builder that either copies an origin node or asks SqlEmit for a new node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Column constraint whose own child is a default clause; the optional constraint name is
    /// passed to the base class and read back as NameDefinition.
    /// </summary>
    [Category("DDL Content", true, false)]
    [GrammarElement("DEFAULT COLUMN", true, false)]
    public class SqlDefaultColumnConstraint : SqlColumnConstraint, ISqlConstraintNameDefinition, ISqlCompound, ICompound, IAst, Zenletia.Common.Visitor.IVisitable<IAst>, ILocatable, ISql
    {
        /// <summary>
        /// Required for nodes built through the validating constructors; the error-node
        /// constructors never assign it, so it stays null there.
        /// </summary>
        public readonly SqlDefaultClause DefaultClause;
        public const string NodeName = "DefaultColumnConstraint";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723485272353L;

        /// <summary>
        /// Throws ArgumentNullException naming "DefaultClause" when the clause is null, and returns
        /// true otherwise. It returns a bool so it can be called inside a constructor-chain
        /// expression, before the base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlDefaultClause defaultClause)
        {
            if (defaultClause == null)
            {
                throw new ArgumentNullException("DefaultClause", "SqlDefaultColumnConstraint must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The ternary only forces validation to run. If validation passes, nameDefinition goes
        /// through unchanged; if it fails, the throw ends the chain, so the default branch is never
        /// taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDefaultColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, SqlDefaultClause defaultClause) : this(MemberValidation(defaultClause) ? nameDefinition : default, defaultClause, 0) { }

        [ExcludeFromCodeCoverage]
        internal SqlDefaultColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, SqlDefaultClause defaultClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(defaultClause) ? nameDefinition : default, defaultClause) { }

        /// <summary>
        /// The unused int only sets this overload apart from the validating one.
        /// Serializer.CreateObject and the validating constructor reach the fields through it
        /// without a null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDefaultColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, SqlDefaultClause defaultClause, int __filler)
            : base(nameDefinition, 0)
        {
            DefaultClause = defaultClause;
        }

        /// <summary>
        /// Location-carrying counterpart of the filler constructor. The internal overload with ref
        /// LocationInfo reaches it after validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDefaultColumnConstraint(ref LocationInfo locationInfo, Option<SqlConstraintNameDefinition> nameDefinition, SqlDefaultClause defaultClause)
            : base(ref locationInfo, nameDefinition)
        {
            DefaultClause = defaultClause;
        }

        /// <summary>
        /// Error-node constructors set no children, so DefaultClause stays null on the nodes they
        /// create.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDefaultColumnConstraint(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlDefaultColumnConstraint(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Passes isError as true; NodeFactory uses it to build an error node at a source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDefaultColumnConstraint(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDefaultColumnConstraint(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.DefaultColumnConstraint; }
        }

        /// <summary>
        /// Slot 0 is the constraint name and slot 1 is the default clause, which matches SlotCount
        /// of 2. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                // The name is an Option, so its own Fill handles the case where no name is
                // present.
                return NameDefinition.Fill(ref slot);
            }
            if (index == 1)
            {
                return slot.Fill(DefaultClause);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlDefaultColumnConstraint, Builder> Factory
        {
            // The factory is created on first access and cached in the static field after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Override of the base-class copy hook. Passing null for the clause makes Copy keep the
        /// current DefaultClause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlColumnConstraint CopyColumnConstraint(Option<SqlConstraintNameDefinition>? nameDefinition, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(nameDefinition, null, trackerTokenSource);
        }

        /// <summary>
        /// A null argument means "keep the current value". For the name this is the nullable
        /// wrapper, so passing an Option with no value clears the name, while leaving the argument
        /// out keeps it. For example, Copy(defaultClause: c) gives a node with the same name and
        /// clause c. TrackCopy then records the new node against the tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlDefaultColumnConstraint Copy(Option<SqlConstraintNameDefinition>? nameDefinition = default, SqlDefaultClause defaultClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlDefaultColumnConstraint copy = SqlEmit.Instance.CreateDefaultColumnConstraint(nameDefinition ?? NameDefinition, defaultClause ?? DefaultClause);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Runs each child through the replacer context and builds a new node from the results, so
        /// the original node is left as it was.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateDefaultColumnConstraint(ctx.Apply<SqlConstraintNameDefinition>(NameDefinition), ctx.Apply<SqlDefaultClause>(DefaultClause));
        }

        /// <summary>
        /// Supplies the public Factory with error nodes, from a location or from raw text, and with
        /// builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDefaultColumnConstraint, SqlDefaultColumnConstraint.Builder>
        {
            protected override SqlDefaultColumnConstraint CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDefaultColumnConstraint(ref location);
            }

            protected override SqlDefaultColumnConstraint CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDefaultColumnConstraint(text);
            }

            public override SqlDefaultColumnConstraint.Builder CreateBuilder(SqlDefaultColumnConstraint node)
            {
                return new SqlDefaultColumnConstraint.Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate through MEF, so a composition container can find it
        /// without explicit registration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlDefaultColumnConstraint>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the name option first and then the default clause. CreateObject reads them in
            /// this same order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(SqlDefaultColumnConstraint node, SerializerContext ctx)
            {
                node.NameDefinition.Serialize(ctx);
                ctx.Write<SqlDefaultClause>(node.DefaultClause);
            }

            protected override SqlDefaultColumnConstraint CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized nodes skip MemberValidation and
                // carry no location info.
                return new SqlDefaultColumnConstraint(Option<SqlConstraintNameDefinition>.Read(ctx), (SqlDefaultClause)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Mutable builder for the constraint. Each member can hold either a finished node or a
        /// nested builder, and BuildImpl settles which one to use.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlDefaultColumnConstraint>
        {
            private BaseBuilder.Member<SqlConstraintNameDefinition> nameDefinition;
            private BaseBuilder.Member<SqlDefaultClause> defaultClause;

            public Builder(SqlDefaultColumnConstraint origin = null)
                : base(origin)
            {
                // With an origin, the builder starts from its values. The name is copied only when
                // the origin has one, so an absent name leaves the member empty.
                if (origin != null)
                {
                    if (origin.NameDefinition.HasValue)
                    {
                        nameDefinition.Value = origin.NameDefinition.Value;
                    }
                    defaultClause.Value = origin.DefaultClause;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.DefaultColumnConstraint; }
            }

            public SqlConstraintNameDefinition NameDefinition
            {
                get { return nameDefinition.Value; }
                set { nameDefinition.SetValue(value, this); }
            }

            public TBuilder GetNameDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlConstraintNameDefinition
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlConstraintNameDefinition, TNode, TBuilder>(factory, ref nameDefinition);
            }

            public void SetNameDefinitionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlConstraintNameDefinition
            {
                nameDefinition.SetBuilder((IAstBuilder<SqlConstraintNameDefinition>)builder, this);
            }

            public MemberProxy<SqlConstraintNameDefinition> GetNameDefinitionSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlConstraintNameDefinition>(this, builder => ref builder.nameDefinition);
            }

            public SqlDefaultClause DefaultClause
            {
                get { return defaultClause.Value; }
                // Null is rejected here, so a missing clause can only come from the value never
                // having been set.
                set { defaultClause.SetValue(value ?? throw new ArgumentNullException("value", "DefaultClause value can't be null."), this); }
            }

            public TBuilder GetDefaultClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDefaultClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDefaultClause, TNode, TBuilder>(factory, ref defaultClause);
            }

            public void SetDefaultClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlDefaultClause
            {
                defaultClause.SetBuilder((IAstBuilder<SqlDefaultClause>)builder, this);
            }

            /// <summary>
            /// Returns a proxy bound to the defaultClause member by ref, so writes through the
            /// proxy reach this builder's member directly.
            /// </summary>
            public MemberProxy<SqlDefaultClause> GetDefaultClauseSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlDefaultClause>(this, builder => ref builder.defaultClause);
            }

            /// <summary>
            /// For each member, a nested builder's Build result wins over the stored value. With an
            /// origin, the node is made through Origin.Copy, which keeps the origin's tracking.
            /// Without one, SqlEmit builds a new node.
            /// </summary>
            protected override SqlDefaultColumnConstraint BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        Option.New<SqlConstraintNameDefinition>(((IBuilder<SqlConstraintNameDefinition>)nameDefinition.Builder)?.Build() ?? nameDefinition.Value),
                        ((IBuilder<SqlDefaultClause>)defaultClause.Builder)?.Build() ?? defaultClause.Value,
                        CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.DefaultColumnConstraint(
                        ((IBuilder<SqlConstraintNameDefinition>)nameDefinition.Builder)?.Build() ?? nameDefinition.Value,
                        ((IBuilder<SqlDefaultClause>)defaultClause.Builder)?.Build() ?? defaultClause.Value);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }

    /// <summary>
    /// Column definition option for IDENTITY. It holds the keyword node and an optional
    /// parenthesized expression.
    /// </summary>
    [Category("DDL", true, false)]
    [GrammarElement("CREATE TABLE IDENTITY (Property)", true, false)]
    public class SqlIdentityColumnOption : SqlCompound, ISqlColumnDefinitionOption, ISqlCompound, ICompound, IAst, Zenletia.Common.Visitor.IVisitable<IAst>, ILocatable, ISql, ISqlOrderSensitiveOption, ISqlIdentityColumnOption
    {
        /// <summary>
        /// Required for nodes built through the validating constructors; error nodes leave it null.
        /// </summary>
        public readonly SqlKeyword Identity;
        /// <summary>
        /// Optional; an Option with no value means IDENTITY was written without a parenthesized
        /// expression.
        /// </summary>
        public readonly Option<SqlParenthesizedExpr> Expr;
        public const string NodeName = "IdentityColumnOption";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723485374897L;

        /// <summary>
        /// Validation runs inside the ternary; when it passes, identity itself is passed on, and
        /// the null branch is never taken because a null keyword throws first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlIdentityColumnOption(SqlKeyword identity, Option<SqlParenthesizedExpr> expr)
            : this(MemberValidation(identity) ? identity : null, expr, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword identity)
        {
            if (identity == null)
            {
                throw new ArgumentNullException("Identity", "SqlIdentityColumnOption must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The filler overload skips validation. Serializer.CreateObject and the validating
        /// constructor use it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlIdentityColumnOption(SqlKeyword identity, Option<SqlParenthesizedExpr> expr, int __filler)
            : base(0)
        {
            Identity = identity;
            Expr = expr;
        }

        [ExcludeFromCodeCoverage]
        internal SqlIdentityColumnOption(SqlKeyword identity, Option<SqlParenthesizedExpr> expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(identity) ? identity : null, expr)
        {
        }

        /// <summary>
        /// Passes isError as false, which marks this as a normal node rather than an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlIdentityColumnOption(ref LocationInfo locationInfo, SqlKeyword identity, Option<SqlParenthesizedExpr> expr)
            : base(ref locationInfo, false)
        {
            Identity = identity;
            Expr = expr;
        }

        [ExcludeFromCodeCoverage]
        protected SqlIdentityColumnOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlIdentityColumnOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlIdentityColumnOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlIdentityColumnOption(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.IdentityColumnOption; }
        }

        /// <summary>
        /// Slot 0 is the keyword and slot 1 is the optional expression, filled through the Option's
        /// own Fill. Any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(Identity);
            }
            if (index == 1)
            {
                return Expr.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlIdentityColumnOption, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Only the expression can be changed; the copy always reuses this node's Identity keyword.
        /// A null expr keeps the current Expr.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlIdentityColumnOption Copy(Option<SqlParenthesizedExpr>? expr = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlIdentityColumnOption copy = SqlEmit.Instance.CreateIdentityColumnOption(Identity, expr ?? Expr);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer to both the keyword and the expression, so unlike Copy it can also
        /// swap the keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateIdentityColumnOption(ctx.Apply<SqlKeyword>(Identity), ctx.Apply<SqlParenthesizedExpr>(Expr));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlIdentityColumnOption, SqlIdentityColumnOption.Builder>
        {
            protected override SqlIdentityColumnOption CreateErrorNode(ref LocationInfo location)
            {
                return new SqlIdentityColumnOption(ref location);
            }

            protected override SqlIdentityColumnOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlIdentityColumnOption(text);
            }

            public override SqlIdentityColumnOption.Builder CreateBuilder(SqlIdentityColumnOption node)
            {
                return new SqlIdentityColumnOption.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlIdentityColumnOption>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the keyword first and then the expression option. CreateObject reads them in
            /// this same order.
            /// </summary>
            protected override void WriteChildren(SqlIdentityColumnOption node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Identity);
                node.Expr.Serialize(ctx);
            }

            protected override SqlIdentityColumnOption CreateObject(SerializerContext ctx)
            {
                return new SqlIdentityColumnOption((SqlKeyword)ctx.Read(), Option<SqlParenthesizedExpr>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// The builder stores only the expression. The keyword is taken from the origin through
        /// Copy, or left to SqlEmit when there is no origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlIdentityColumnOption>
        {
            private BaseBuilder.Member<SqlParenthesizedExpr> expr;

            public Builder(SqlIdentityColumnOption origin = null)
                : base(origin)
            {
                // The expression is copied only when the origin has one.
                if (origin != null)
                {
                    if (origin.Expr.HasValue)
                    {
                        expr.Value = origin.Expr.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.IdentityColumnOption; }
            }

            public SqlParenthesizedExpr Expr
            {
                get { return expr.Value; }
                set { expr.SetValue(value, this); }
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlParenthesizedExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlParenthesizedExpr, TNode, TBuilder>(factory, ref expr);
            }

            /// <summary>
            /// Shortcut that gets a nested builder for the expression, using SqlParenthesizedExpr's
            /// own factory.
            /// </summary>
            public SqlParenthesizedExpr.Builder GetExprBuilder()
            {
                return GetExprBuilder<SqlParenthesizedExpr, SqlParenthesizedExpr.Builder>(SqlParenthesizedExpr.Factory);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlParenthesizedExpr
            {
                expr.SetBuilder((IAstBuilder<SqlParenthesizedExpr>)builder, this);
            }

            public MemberProxy<SqlParenthesizedExpr> GetExprSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlParenthesizedExpr>(this, builder => ref builder.expr);
            }

            /// <summary>
            /// A nested expression builder's result wins over the stored value. With an origin, the
            /// result comes from Origin.Copy, which keeps the origin's keyword.
            /// </summary>
            protected override SqlIdentityColumnOption BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        Option.New<SqlParenthesizedExpr>(((IBuilder<SqlParenthesizedExpr>)expr.Builder)?.Build() ?? expr.Value),
                        CopyTrackerToken);
                }
                try
                {
                    // Without an origin, only the expression and the builder's Comments are passed
                    // to SqlEmit; no keyword is given from here.
                    return SqlEmit.Instance.IdentityColumnOption(((IBuilder<SqlParenthesizedExpr>)expr.Builder)?.Build() ?? expr.Value, Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // An ArgumentNullException from SqlEmit is turned into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
