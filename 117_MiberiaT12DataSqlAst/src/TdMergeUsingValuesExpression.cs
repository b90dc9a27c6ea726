/*
 * Models a MERGE USING source as an immutable syntax-tree node with four members: an optional
 * VALUES keyword, a required expression, an optional AS correlation name and an optional
 * column-name expression. The public constructors check that Expression is non-null before storing
 * anything. GetSlot exposes the members in a fixed order of four slots. Copy and Replace produce
 * new nodes through TdEmit, and the Serializer writes and reads the same four members in matching
 * order. The nested Builder gathers plain values or nested builders and produces a node, either as
 * a Copy of an origin node or through TdEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdMergeUsingValuesExpression : SqlMergeUsing, IT12DataAst
    {
        /// <summary>
        /// Holds the VALUES keyword when present; Copy and the Builder treat it as a flag, where
        /// true yields Keyword.Values and false leaves it empty.
        /// </summary>
        public readonly Option<SqlKeyword> Values;

        /// <summary>
        /// Required member; constructors that go through MemberValidation reject null, and when it
        /// implements ISqlName it serves as the using table.
        /// </summary>
        public readonly SqlExpr Expression;

        public readonly Option<SqlAsCorrelationName> AsName;

        public readonly Option<SqlExpr> ColumNames;

        public const string NodeName = "MergeUsingValuesExpression";

        /// <summary>
        /// Every constructor reads this field, which forces the class's static initializers to run,
        /// including the read of TdLanguageServices.InitToken.
        /// </summary>
        private static readonly Nil InitToken = TdLanguageServices.InitToken;

        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723624133689L;

        /// <summary>
        /// Lineage skips the children only when Expression is itself a name; any other expression
        /// is walked.
        /// </summary>
        public bool SkipChildrenOnLineage => Expression is ISqlName;

        public ISqlName GetName() => GetUsingTable();

        /// <summary>
        /// Uses `as`, so it returns null for any expression that is not an ISqlName, and GetName
        /// passes that null on.
        /// </summary>
        public ISqlName GetUsingTable() => Expression as ISqlName;

        /// <summary>
        /// Returns null unless AsName is present and its CorrelationName is present as well, so an
        /// AS clause without a name also gives null.
        /// </summary>
        public ISqlName GetUsingAlias() => AsName.HasValue && AsName.Value.CorrelationName.HasValue
                                            ? AsName.Value.CorrelationName.Value
                                            : null;

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr expression)
        {
            // Throws ArgumentNullException with parameter name "Expression"; otherwise it returns
            // true so it can sit inside the constructor-chaining conditional.
            string missing = expression == null ? "Expression" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TdMergeUsingValuesExpression must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The validation runs inside the ternary before chaining. Because MemberValidation either
        /// returns true or throws, `default` is never passed on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdMergeUsingValuesExpression(Option<SqlKeyword> values, SqlExpr expression, Option<SqlAsCorrelationName> asName, Option<SqlExpr> columNames) : this(MemberValidation(expression) ? values : default, expression, asName, columNames, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdMergeUsingValuesExpression(Option<SqlKeyword> values, SqlExpr expression, Option<SqlAsCorrelationName> asName, Option<SqlExpr> columNames, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(expression) ? values : default, expression, asName, columNames) { }

        /// <summary>
        /// Skips MemberValidation and stores the members as given. The __filler argument only
        /// selects this overload, and the Serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdMergeUsingValuesExpression(Option<SqlKeyword> values, SqlExpr expression, Option<SqlAsCorrelationName> asName, Option<SqlExpr> columNames, int __filler)
            : base(0)
        {
            _ = InitToken;
            Values = values;
            Expression = expression;
            AsName = asName;
            ColumNames = columNames;
        }

        /// <summary>
        /// Stores the members with a source location and passes false as the error flag to the
        /// base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdMergeUsingValuesExpression(ref LocationInfo locationInfo, Option<SqlKeyword> values, SqlExpr expression, Option<SqlAsCorrelationName> asName, Option<SqlExpr> columNames)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Values = values;
            Expression = expression;
            AsName = asName;
            ColumNames = columNames;
        }

        /// <summary>
        /// Leaves every member at its default, so Expression is null and the Options are empty; the
        /// caller decides whether the node counts as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdMergeUsingValuesExpression(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node from raw text for NodeFactory; none of the members are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdMergeUsingValuesExpression(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node at a location, passing true as the error flag; none of the members
        /// are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdMergeUsingValuesExpression(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdMergeUsingValuesExpression(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.MergeUsingValuesExpression;

        /// <summary>
        /// Maps index 0 to Values, 1 to Expression, 2 to AsName and 3 to ColumNames, matching
        /// SlotCount of 4. Option members fill the slot even when empty, Expression is cast to
        /// ICompound, and index 4 or above throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return Values.Fill(ref slot);
                case 1:
                    return slot.Fill((ICompound)Expression);
                case 2:
                    return AsName.Fill(ref slot);
                case 3:
                    return ColumNames.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// Creates the NodeFactory on first access and then reuses the instance cached in the
        /// static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdMergeUsingValuesExpression, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps the current member and a value replaces it. For example,
        /// Copy(values: false) yields a node with empty Values and the same Expression, AsName and
        /// ColumNames. Expression cannot be cleared, since null means keep.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdMergeUsingValuesExpression Copy(bool? values = default, SqlExpr expression = null, Option<SqlAsCorrelationName>? asName = default, Option<SqlExpr>? columNames = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Option<SqlKeyword> newValues;
            if (values.HasValue)
            {
                newValues = values.Value
                    ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Values
                    : (Option<SqlKeyword>)Option.Empty;
            }
            else
            {
                newValues = Values;
            }

            TdMergeUsingValuesExpression copy = TdEmit.Instance.CreateMergeUsingValuesExpression(
                newValues,
                expression ?? Expression,
                asName.HasValue ? asName.Value : AsName,
                columNames.HasValue ? columNames.Value : ColumNames);
            // Registers the new node as a copy of this one with the given tracker token source.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer context over each member in slot order and builds the result
            // through TdEmit.
            return TdEmit.Instance.CreateMergeUsingValuesExpression(
                ctx.Apply<SqlKeyword>(Values),
                ctx.Apply<SqlExpr>(Expression),
                ctx.Apply<SqlAsCorrelationName>(AsName),
                ctx.Apply<SqlExpr>(ColumNames));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdMergeUsingValuesExpression, Builder>
        {
            protected override TdMergeUsingValuesExpression CreateErrorNode(ref LocationInfo location)
            {
                return new TdMergeUsingValuesExpression(ref location);
            }

            protected override TdMergeUsingValuesExpression CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdMergeUsingValuesExpression(text);
            }

            public override Builder CreateBuilder(TdMergeUsingValuesExpression node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdMergeUsingValuesExpression>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order Values, Expression, AsName, ColumNames must match the read order in
            /// CreateObject; reordering either side misreads every later member.
            /// </summary>
            protected override void WriteChildren(TdMergeUsingValuesExpression node, SerializerContext ctx)
            {
                node.Values.Serialize(ctx);
                ctx.Write<SqlExpr>(node.Expression);
                node.AsName.Serialize(ctx);
                node.ColumNames.Serialize(ctx);
            }

            protected override TdMergeUsingValuesExpression CreateObject(SerializerContext ctx)
            {
                // Reads the members in the order WriteChildren wrote them and uses the constructor
                // that skips MemberValidation.
                return new TdMergeUsingValuesExpression(
                    Option<SqlKeyword>.Read(ctx),
                    (SqlExpr)ctx.Read(),
                    Option<SqlAsCorrelationName>.Read(ctx),
                    Option<SqlExpr>.Read(ctx),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdMergeUsingValuesExpression>
        {
            /// <summary>
            /// These accessors are static and created lazily on the first Get...Slot call, then
            /// shared by every Builder instance.
            /// </summary>
            private static BaseBuilder.MemberAccessor<SqlExpr, Builder> expressionAccessor;

            private static BaseBuilder.MemberAccessor<SqlAsCorrelationName, Builder> asNameAccessor;

            private static BaseBuilder.MemberAccessor<SqlExpr, Builder> columNamesAccessor;

            /// <summary>
            /// Null means unset, which BuildImpl hands to Copy as keep-current; true or false sets
            /// or clears the keyword.
            /// </summary>
            private bool? values;

            private BaseBuilder.Member<SqlExpr> expression;

            private BaseBuilder.Member<SqlAsCorrelationName> asName;

            private BaseBuilder.Member<SqlExpr> columNames;

            public Builder(TdMergeUsingValuesExpression origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Sets values to true only when the origin has the keyword. Otherwise it stays
                    // null, so Copy keeps the origin's empty Values.
                    if (origin.Values.HasValue)
                    {
                        values = origin.Values.HasValue;
                    }
                    expression.Value = origin.Expression;
                    if (origin.AsName.HasValue)
                    {
                        asName.Value = origin.AsName.Value;
                    }
                    if (origin.ColumNames.HasValue)
                    {
                        columNames.Value = origin.ColumNames.Value;
                    }
                }
            }

            public override int TypeId => TdConstants.MergeUsingValuesExpression;

            public bool? Values
            {
                get => values;
                set
                {
                    // Marks the builder modified on every assignment, even when the value is
                    // unchanged.
                    values = value;
                    SetModified();
                }
            }

            public SqlExpr Expression
            {
                get => expression.Value;
                // Rejects null, while the AsName and ColumNames setters accept it.
                set => expression.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expression value can't be null."), this);
            }

            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Obtains through the base builder a nested builder for Expression, made with the
                // given factory and tied to the expression member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expression);
            }

            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                expression.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            public MemberProxy<SqlExpr> GetExpressionSlot()
            {
                // Wraps the expression member in a proxy through the cached static accessor.
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(
                    this,
                    expressionAccessor ?? (expressionAccessor = new BaseBuilder.MemberAccessor<SqlExpr, Builder>(b => ref b.expression)));
            }

            public SqlAsCorrelationName AsName
            {
                get => asName.Value;
                set => asName.SetValue(value, this);
            }

            public TBuilder GetAsNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlAsCorrelationName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlAsCorrelationName, TNode, TBuilder>(factory, ref asName);
            }

            public void SetAsNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlAsCorrelationName
            {
                asName.SetBuilder((IAstBuilder<SqlAsCorrelationName>)builder, this);
            }

            public MemberProxy<SqlAsCorrelationName> GetAsNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlAsCorrelationName>(
                    this,
                    asNameAccessor ?? (asNameAccessor = new BaseBuilder.MemberAccessor<SqlAsCorrelationName, Builder>(b => ref b.asName)));
            }

            public SqlExpr ColumNames
            {
                get => columNames.Value;
                set => columNames.SetValue(value, this);
            }

            public TBuilder GetColumNamesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref columNames);
            }

            public void SetColumNamesBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                columNames.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            public MemberProxy<SqlExpr> GetColumNamesSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(
                    this,
                    columNamesAccessor ?? (columNamesAccessor = new BaseBuilder.MemberAccessor<SqlExpr, Builder>(b => ref b.columNames)));
            }

            protected override TdMergeUsingValuesExpression BuildImpl()
            {
                // A nested builder takes precedence over the plain value; without one, the stored
                // value is used, which may be null.
                SqlAsCorrelationName builtAsName = ((IBuilder<SqlAsCorrelationName>)asName.Builder)?.Build() ?? asName.Value;
                SqlExpr builtColumNames = ((IBuilder<SqlExpr>)columNames.Builder)?.Build() ?? columNames.Value;

                // With an origin, the result is a Copy of it tracked by CopyTrackerToken; a null
                // values keeps the origin's keyword.
                if (Origin != null)
                {
                    return Origin.Copy(
                        values,
                        expression.GetValue(),
                        Option.New<SqlAsCorrelationName>(builtAsName),
                        Option.New<SqlExpr>(builtColumNames),
                        CopyTrackerToken);
                }

                // Without an origin, TdEmit creates a new node that carries the builder's
                // Comments. An ArgumentNullException from it is rethrown as the builder's
                // missing-member exception.
                try
                {
                    return TdEmit.Instance.MergeUsingValuesExpression(expression.GetValue(), values, builtAsName, builtColumNames, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
