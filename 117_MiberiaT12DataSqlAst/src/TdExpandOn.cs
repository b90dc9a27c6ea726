/*
 * Builds the syntax-tree node for the EXPAND ON clause: the Expand and On keywords, the expanded
 * Expression, an optional AS keyword, a ColumnAlias and an optional TdExpandInterval. The internal
 * constructors reject null required children through MemberValidation. The protected constructors,
 * used for subclasses, error nodes and deserialization, store whatever they are given. Tree
 * walkers reach the six children through GetSlot and SlotCount, and Replace and Copy rebuild the
 * node through TdEmit. Serializer writes and reads the children in one fixed order, and Builder
 * collects edits and turns them into a node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Sql.Ast
{
    [Category("Query", true)]
    [GrammarElement("EXPAND ON", true)]
    public class TdExpandOn : SqlSelectBodyClause, IT12DataAst
    {
        /// <summary>
        /// Children in the order GetSlot, Serializer and Replace all use; Aas and Interval are
        /// optional and wrapped in Option, while the other four are the ones MemberValidation
        /// requires to be non-null.
        /// </summary>
        public readonly TdKeyword Expand;
        public readonly SqlKeyword On;
        public readonly SqlExpr Expression;
        public readonly Option<SqlKeyword> Aas;
        public readonly SqlExpr ColumnAlias;
        public readonly Option<Ast.TdExpandInterval> Interval;

        /// <summary>
        /// Read by every constructor, so the static constructor, which copies
        /// TdLanguageServices.InitToken, has run before any node of this type exists.
        /// </summary>
        static readonly Nil InitToken;

        /// <summary>
        /// The name of this node class.
        /// </summary>
        public const string NodeName = "ExpandOn";

        /// <summary>
        /// Created on the first read of the Factory property and reused after that.
        /// </summary>
        static T12Data.Sql.Ast.TdExpandOn.NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key, which tells this node's exported serializer apart from other
        /// ISerializerDelegate exports.
        /// </summary>
        const long uniqueKey = 639276723624039016L;

        static TdExpandOn()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// Use <see cref="Copy"/> instead
        /// </summary>
        internal TdExpandOn(TdKeyword expand, SqlKeyword on, SqlExpr expression, Option<SqlKeyword> aas, SqlExpr columnAlias, Option<Ast.TdExpandInterval> interval)
            : this(
            MemberValidation(expand, on, expression, columnAlias) ? expand : default(TdKeyword),
            on,
            expression,
            aas,
            columnAlias,
            interval,
        0)
        {
        }

        /// <summary>
        /// Runs inside the constructor-initializer argument list, so it throws before the chained
        /// constructor stores anything. It checks Expand, On, Expression, ColumnAlias in that order
        /// and names only the first null, e.g. with both on and columnAlias null the parameter name
        /// is "On". It returns true, so the conditional that calls it always passes expand through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword expand, SqlKeyword on, SqlExpr expression, SqlExpr columnAlias)
        {
            string missing = expand is null ? "Expand"
                : on is null ? "On"
                : expression is null ? "Expression"
                : columnAlias is null ? "ColumnAlias"
                : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TdExpandOn must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Used by generated subclasses.
        /// </summary>
        protected TdExpandOn(TdKeyword expand, SqlKeyword on, SqlExpr expression, Option<SqlKeyword> aas, SqlExpr columnAlias, Option<Ast.TdExpandInterval> interval, int __filler)
            : base(0)
        {
            // Assigns members without validation; callers that need null checks go through the
            // internal overloads.
            _ = InitToken;
            Expand = expand;
            On = on;
            Expression = expression;
            Aas = aas;
            ColumnAlias = columnAlias;
            Interval = interval;
        }

        /// <summary>
        /// Use <see cref="Copy"/> instead
        /// </summary>
        internal TdExpandOn(TdKeyword expand, SqlKeyword on, SqlExpr expression, Option<SqlKeyword> aas, SqlExpr columnAlias, Option<Ast.TdExpandInterval> interval, ref LocationInfo locationInfo)
            : this(
            ref locationInfo,
            MemberValidation(expand, on, expression, columnAlias) ? expand : default(TdKeyword),
            on,
            expression,
            aas,
            columnAlias,
            interval)
        {
        }

        /// <summary>
        /// Used by generated subclasses.
        /// </summary>
        protected TdExpandOn(ref LocationInfo locationInfo, TdKeyword expand, SqlKeyword on, SqlExpr expression, Option<SqlKeyword> aas, SqlExpr columnAlias, Option<Ast.TdExpandInterval> interval)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Expand = expand;
            On = on;
            Expression = expression;
            Aas = aas;
            ColumnAlias = columnAlias;
            Interval = interval;
        }

        /// <summary>
        /// Used by generated subclasses.
        /// </summary>
        protected TdExpandOn(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Used by generated subclasses.
        /// </summary>
        protected internal TdExpandOn(Sequence<PlainAtom> text)
            : base(text) { _ = InitToken; }

        /// <summary>
        /// Used by generated subclasses.
        /// </summary>
        protected internal TdExpandOn(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// (Internal use only.)
        /// </summary>
        protected TdExpandOn(PlainAtom node)
            : base(node) { _ = InitToken; }

        /// <summary>
        /// (Internal use only.)
        /// </summary>
        protected override int AstType { get { return TdConstants.ExpandOn; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Maps slot indexes to children in declaration order, and SlotCount must stay equal to
            // the number of cases here.
            switch (index)
            {
                case 0:
                    return slot.Fill(Expand);
                case 1:
                    return slot.Fill(On);
                case 2:
                    return slot.Fill(Expression);
                case 3:
                    // Optional children fill the slot through their Option, which lets an absent
                    // AS keyword or interval be reported without a null child.
                    return Aas.Fill(ref slot);
                case 4:
                    return slot.Fill(ColumnAlias);
                case 5:
                    return Interval.Fill(ref slot);
                default:
                    break;
            }

            // Any index outside 0 to 5 lands here, including negative ones.
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }

        /// <summary>
        /// Allows the creation of instances of this language element without
        /// direct dependency on this concrete class definition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<T12Data.Sql.Ast.TdExpandOn, T12Data.Sql.Ast.TdExpandOn.Builder> Factory { get { return factory ?? (factory = new T12Data.Sql.Ast.TdExpandOn.NodeFactory()); } }

        /// <summary>
        /// Expand and On are not parameters, so a copy always reuses this node's keywords and only
        /// the other four children can change.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public T12Data.Sql.Ast.TdExpandOn Copy(SqlExpr expression = null, bool? aas = default, SqlExpr columnAlias = null, Option<Ast.TdExpandInterval>? interval = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current child, and aas is tri-state: null keeps Aas as is,
            // true inserts the AS keyword, false drops it. For example, Copy(aas: false) on a node
            // with AS yields one without it, and Copy() keeps it.
            T12Data.Sql.Ast.TdExpandOn result = TdEmit.Instance.CreateExpandOn(expand: Expand, on: On, expression: expression ?? Expression, aas: (aas.HasValue) ? ((aas.Value) ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Aas : Option.Empty) : Aas, columnAlias: columnAlias ?? ColumnAlias, interval: interval.HasValue ? interval.Value : Interval);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Every child, optional ones included, passes through the replacer context, and a new node
        /// is created from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateExpandOn(expand: ctx.Apply(Expand), on: ctx.Apply(On), expression: ctx.Apply(Expression), aas: ctx.Apply(Aas), columnAlias: ctx.Apply(ColumnAlias), interval: ctx.Apply(Interval));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }

        /// <summary>
        /// Creates the factory for this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        sealed class NodeFactory : Factory<T12Data.Sql.Ast.TdExpandOn, T12Data.Sql.Ast.TdExpandOn.Builder>
        {

            protected override T12Data.Sql.Ast.TdExpandOn CreateErrorNode(ref LocationInfo location)
            {
                return new T12Data.Sql.Ast.TdExpandOn(ref location);
            }

            protected override T12Data.Sql.Ast.TdExpandOn CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new T12Data.Sql.Ast.TdExpandOn(text);
            }

            public override T12Data.Sql.Ast.TdExpandOn.Builder CreateBuilder(T12Data.Sql.Ast.TdExpandOn node)
            {
                return new T12Data.Sql.Ast.TdExpandOn.Builder(node);
            }
        }

        /// <summary>
        /// (Internal use only.)
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal sealed class Serializer : CompoundSerializer<T12Data.Sql.Ast.TdExpandOn>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The order here must match the Read calls in CreateObject, since the children are
            /// read back by position.
            /// </summary>
            protected override void WriteChildren(T12Data.Sql.Ast.TdExpandOn node, SerializerContext ctx)
            {
                ctx.Write(node.Expand);
                ctx.Write(node.On);
                ctx.Write(node.Expression);
                node.Aas.Serialize(ctx);
                ctx.Write(node.ColumnAlias);
                node.Interval.Serialize(ctx);
            }

            protected override T12Data.Sql.Ast.TdExpandOn CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized children are stored without
                // MemberValidation.
                return new T12Data.Sql.Ast.TdExpandOn((TdKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlExpr)ctx.Read(), Option<Ast.TdExpandInterval>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Represents an individual instance of the syntactic class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        new public class Builder : CompoundBuilder<T12Data.Sql.Ast.TdExpandOn>
        {
            /// <summary>
            /// Expand and On are absent here; when an origin exists they come from it through Copy.
            /// </summary>
            Member<SqlExpr> expression;
            /// <summary>
            /// Null means no request about AS; true or false is passed to Copy or TdEmit.ExpandOn
            /// as the presence of the keyword.
            /// </summary>
            bool? aas;
            Member<SqlExpr> columnAlias;
            Member<Ast.TdExpandInterval> interval;

            public Builder(T12Data.Sql.Ast.TdExpandOn origin = null) : base(origin)
            {
                if (origin is object)
                {
                    expression.Value = origin.Expression;
                    // Only a present AS sets aas, and then to true; an origin without AS leaves
                    // aas null, so Copy keeps its empty Aas.
                    if (origin.Aas.HasValue)
                    {
                        aas = origin.Aas.HasValue;
                    }

                    columnAlias.Value = origin.ColumnAlias;
                    // An absent origin interval leaves the member unset.
                    if (origin.Interval.HasValue)
                    {
                        interval.Value = origin.Interval.Value;
                    }
                }
            }

            public override int TypeId { get { return TdConstants.ExpandOn; } }
            public SqlExpr Expression
            {
                get { return expression.Value; }
                // Rejects null directly, so a required child cannot be cleared through the
                // builder.
                set { expression.SetValue(value ?? throw new ArgumentNullException("value", "Expression value can't be null."), this); }
            }

            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref expression);
            }

            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
            {
                expression.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetExpressionSlot()
            {
                // The proxy reaches the field by reference, so writes through it change this
                // builder's member and not a copy.
                return CreateMemberProxy(this, (builder) => ref builder.expression);
            }

            /// <summary>
            /// Gets or sets the value of <see cref="TdExpandOn.Aas"/>.
            /// This is a non-syntax manipulation.
            /// </summary>
            public bool? Aas
            {
                get { return aas; }
                set { aas = value; SetModified(); }
            }

            public SqlExpr ColumnAlias
            {
                get { return columnAlias.Value; }
                set { columnAlias.SetValue(value ?? throw new ArgumentNullException("value", "ColumnAlias value can't be null."), this); }
            }

            public TBuilder GetColumnAliasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref columnAlias);
            }

            public void SetColumnAliasBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
            {
                columnAlias.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetColumnAliasSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.columnAlias);
            }

            public TdExpandInterval Interval
            {
                get { return interval.Value; }
                // Unlike Expression and ColumnAlias, this setter accepts null, because the
                // interval is optional.
                set { interval.SetValue(value, this); }
            }

            public TBuilder GetIntervalBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : Ast.TdExpandInterval
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref interval);
            }

            public void SetIntervalBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : Ast.TdExpandInterval
            {
                interval.SetBuilder(builder, this);
            }

            public MemberProxy<Ast.TdExpandInterval> GetIntervalSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.interval);
            }

            /// <summary>
            /// With an origin, the node is rebuilt with Copy and keeps the origin's keywords.
            /// Without one, TdEmit.ExpandOn creates a fresh node and receives the builder's
            /// comments.
            /// </summary>
            protected override T12Data.Sql.Ast.TdExpandOn BuildImpl()
            {
                if (Origin is object)
                {
                    // A nested interval builder, when set, is built and takes precedence over the
                    // stored interval value.
                    return Origin.Copy(expression: expression.GetValue(), aas: aas, columnAlias: columnAlias.GetValue(), interval: Option.New((((IBuilder<Ast.TdExpandInterval>)interval.Builder)?.Build() ?? interval.Value)), trackerTokenSource: CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.ExpandOn(expression: expression.GetValue(), aas: aas, columnAlias: columnAlias.GetValue(), interval: (((IBuilder<Ast.TdExpandInterval>)interval.Builder)?.Build() ?? interval.Value), comments: Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        // Null arguments from TdEmit are rethrown as the builder's missing-member
                        // exception.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
