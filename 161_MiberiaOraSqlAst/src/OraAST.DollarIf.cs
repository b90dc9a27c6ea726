/*
 * Represents an Oracle $IF … $THEN … $ELSIF … $ELSE … $END control-flow statement as an immutable
 * node with seven ordered children. The internal constructors run MemberValidation before storing
 * members, while the serializer and the error, text and node constructors skip it. The same child
 * order runs through GetSlot, Replace, serialization and construction, so a member change has to
 * be made in each of them. Builder collects edits and produces a new node, either through Copy of
 * its origin or through OraEmit when it has none.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using Miberia.AnsiSql.AST;

    [Category("Statement", true)]
    [GrammarElement("IF")]
    public class OraDollarIfStatement : Miberia.AnsiSql.AST.SqlStat, Miberia.AnsiSql.AST.ISqlControlOfFlowStatement
    {
        /// <summary>
        /// Keyword members are never swapped by Copy or Builder; only Replace can change them.
        /// </summary>
        public readonly OraKeyword DollarIf;
        public readonly SqlExpr ConditionalExpression;
        public readonly OraKeyword DollarThen;
        public readonly Sequence<ISqlStatement> Statements;
        /// <summary>
        /// ElsIf may be an empty sequence, but the validating constructors reject null.
        /// </summary>
        public readonly Sequence<OraDollarElsif> ElsIf;
        /// <summary>
        /// The only member that is allowed to be absent; it is an Option rather than being checked
        /// for null.
        /// </summary>
        public readonly Option<OraDollarElse> Else;
        public readonly OraKeyword DollarEnd;

        public const string NodeName = "DollarIfStatement";
        /// <summary>
        /// Reading this static field in each constructor makes the runtime run this type's static
        /// initializer, and with it the read of OraLanguageServices.InitToken, before any instance
        /// exists.
        /// </summary>
        static readonly Nil InitToken = OraLanguageServices.InitToken;

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes
        /// dollarIf on; it only makes the check run before the chained constructor stores anything.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDollarIfStatement(OraKeyword dollarIf, SqlExpr conditionalExpression, OraKeyword dollarThen, Sequence<ISqlStatement> statements, Sequence<OraDollarElsif> elsIf, Option<OraDollarElse> @else, OraKeyword dollarEnd)
            : this(MemberValidation(dollarIf, conditionalExpression, dollarThen, statements, elsIf, dollarEnd)
                    ?   dollarIf : null, conditionalExpression, dollarThen, statements, elsIf, @else, dollarEnd, 0)
        {
        }

        /// <summary>
        /// Else is not passed in because it is the only member that may be missing.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(OraKeyword dollarIf, SqlExpr conditionalExpression, OraKeyword dollarThen, Sequence<ISqlStatement> statements, Sequence<OraDollarElsif> elsIf, OraKeyword dollarEnd)
        {
            // Checks run in declaration order, so the exception names the first null member; for
            // example, with both dollarThen and dollarEnd null it reports "DollarThen".
            var name = 
                dollarIf == null ? "DollarIf" :
                conditionalExpression == null ? "ConditionalExpression" :
                dollarThen == null ? "DollarThen" :
                statements == null ? "Statements" :
                elsIf == null ? "ElsIf" :
                dollarEnd == null ? "DollarEnd" :
                null;

            if (name != null)
                throw new ArgumentNullException(name, $"{nameof(OraDollarIfStatement)} must not contain null members.");

            return true;
        }

        /// <summary>
        /// The int parameter only sets this overload apart from the public-shaped one; it stores
        /// members without validation and is the path the serializer uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDollarIfStatement(OraKeyword dollarIf, SqlExpr conditionalExpression, OraKeyword dollarThen, Sequence<ISqlStatement> statements, Sequence<OraDollarElsif> elsIf, Option<OraDollarElse> @else, OraKeyword dollarEnd, int __filler)
            : base(0)
        {
            _ = InitToken;

            this.DollarIf = dollarIf;
            this.ConditionalExpression = conditionalExpression;
            this.DollarThen = dollarThen;
            this.Statements = statements;
            this.ElsIf = elsIf;
            this.Else = @else;
            this.DollarEnd = dollarEnd;
        }

        /// <summary>
        /// Same validation path as the first constructor, but keeps the given source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDollarIfStatement(OraKeyword dollarIf, SqlExpr conditionalExpression, OraKeyword dollarThen, Sequence<ISqlStatement> statements, Sequence<OraDollarElsif> elsIf, Option<OraDollarElse> @else, OraKeyword dollarEnd, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(dollarIf, conditionalExpression, dollarThen, statements, elsIf, dollarEnd)
                                     ?   dollarIf : null, conditionalExpression, dollarThen, statements, elsIf, @else, dollarEnd)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraDollarIfStatement(ref LocationInfo locationInfo, OraKeyword dollarIf, SqlExpr conditionalExpression, OraKeyword dollarThen, Sequence<ISqlStatement> statements, Sequence<OraDollarElsif> elsIf, Option<OraDollarElse> @else, OraKeyword dollarEnd)
            : base(ref locationInfo, false)
        {
            _ = InitToken;

            this.DollarIf = dollarIf;
            this.ConditionalExpression = conditionalExpression;
            this.DollarThen = dollarThen;
            this.Statements = statements;
            this.ElsIf = elsIf;
            this.Else = @else;
            this.DollarEnd = dollarEnd;
        }

        /// <summary>
        /// The error, text, location and node constructors leave every member null, so code reading
        /// members has to allow for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDollarIfStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraDollarIfStatement(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraDollarIfStatement(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraDollarIfStatement(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Maps this node to OraConstants.DollarIfStatement; Builder.TypeId returns the same value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.DollarIfStatement; }
        }

        /// <summary>
        /// Index order matches field order, so index 3 is Statements; the sequence and option
        /// members fill the slot themselves.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(DollarIf);
                case 1:
                    return slot.Fill(ConditionalExpression);
                case 2:
                    return slot.Fill(DollarThen);
                case 3:
                    return this.Statements.Fill(ref slot);
                case 4:
                    return this.ElsIf.Fill(ref slot);
                case 5:
                    return this.Else.Fill(ref slot);
                case 6:
                    return slot.Fill(DollarEnd);
                // Any index outside 0..6, the range set by SlotCount, throws.
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Has to equal the number of cases GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 7; }
        }

        /// <summary>
        /// Created on first access and cached in the static factory field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraDollarIfStatement, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null argument keeps the current member, while the keywords always come from this node.
        /// For example, Copy(statements: s) returns a node equal to this one except that its
        /// Statements are s; TrackCopy then links the new node to the tracker token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraDollarIfStatement Copy(SqlExpr? conditionalExpression = default, Sequence<ISqlStatement>? statements = default, Sequence<OraDollarElsif>? elsIf = default, Option<OraDollarElse>? @else = default, ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var newObj = OraEmit.Instance.CreateDollarIfStatement(this.DollarIf, conditionalExpression ?? this.ConditionalExpression, this.DollarThen, statements ?? this.Statements, elsIf ?? this.ElsIf, @else.HasValue ? @else.Value : this.Else, this.DollarEnd);
            TrackCopy(newObj, trackerTokenSource);
            return newObj;
        }

        /// <summary>
        /// Passes every member through ctx.Apply in slot order and builds a fresh node from the
        /// results, so keywords can be replaced here too.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateDollarIfStatement(ctx.Apply(this.DollarIf), ctx.Apply(this.ConditionalExpression), ctx.Apply(this.DollarThen), ctx.Apply(this.Statements), ctx.Apply(this.ElsIf), ctx.Apply(this.Else), ctx.Apply(this.DollarEnd));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return OraLanguageServices.Instance; }
        }

        static Factory<OraDollarIfStatement, Builder>? factory;

        /// <summary>
        /// Error nodes are made through the location or text constructors, which mark the node as
        /// an error or keep only text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraDollarIfStatement, Builder>
        {
            protected override OraDollarIfStatement CreateErrorNode(ref LocationInfo location) => new OraDollarIfStatement(ref location);
            protected override OraDollarIfStatement CreateErrorNode(Sequence<PlainAtom> text) => new OraDollarIfStatement(text);
            public override Builder CreateBuilder(OraDollarIfStatement node) => new Builder(node);
        }

        private const long uniqueKey = 639276723778437450L;
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraDollarIfStatement>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Write order has to match the read order in CreateObject: three single nodes, two
            /// sequences, the option, then DollarEnd.
            /// </summary>
            protected override void WriteChildren(OraDollarIfStatement node, SerializerContext ctx)
            {
                ctx.Write(node.DollarIf);
                ctx.Write(node.ConditionalExpression);
                ctx.Write(node.DollarThen);
                node.Statements.Serialize(ctx);
                node.ElsIf.Serialize(ctx);
                node.Else.Serialize(ctx);
                ctx.Write(node.DollarEnd);
            }

            /// <summary>
            /// Uses the filler constructor, so a deserialized node skips MemberValidation and its
            /// null checks.
            /// </summary>
            protected override OraDollarIfStatement CreateObject(SerializerContext ctx)
            {
                return new OraDollarIfStatement(
                    (OraKeyword)ctx.Read(),
                    (SqlExpr)ctx.Read(),
                    (OraKeyword)ctx.Read(),
                    Sequence<Miberia.AnsiSql.AST.ISqlStatement>.Read(ctx),
                    Sequence<OraDollarElsif>.Read(ctx),
                    Option<OraDollarElse>.Read(ctx),
                    (OraKeyword)ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraDollarIfStatement>
        {
            /// <summary>
            /// Copies only the editable members; keywords are not held here because BuildImpl gets
            /// them through Origin.Copy.
            /// </summary>
            public Builder(OraDollarIfStatement? origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.conditionalExpression.Value = origin.ConditionalExpression;
                    this.statements = origin.Statements;
                    this.elsIf = origin.ElsIf;
                    if (origin.Else.HasValue)
                        this.@else.Value = origin.Else.Value;
                }
            }

            public override int TypeId => OraConstants.DollarIfStatement;

            Member<SqlExpr> conditionalExpression;
            public SqlExpr ConditionalExpression
            {
                get { return conditionalExpression.Value; }
                // Null is rejected at once, not at build time.
                set { conditionalExpression.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(ConditionalExpression)} value can't be null."), this); }
            }
            public TBuilder GetConditionalExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.conditionalExpression);
            }

            public void SetConditionalExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.conditionalExpression.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetConditionalExpressionSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, static c => ref c.conditionalExpression);
            }

            Sequence<Miberia.AnsiSql.AST.ISqlStatement> statements;
            SequenceBuilder<Miberia.AnsiSql.AST.ISqlStatement>? statementsBuilder;
            public SequenceBuilder<Miberia.AnsiSql.AST.ISqlStatement> StatementsBuilder
            {
                // Made on first access from the current statements; once made, BuildImpl builds
                // from it instead of the plain field.
                get { return this.statementsBuilder ?? (this.statementsBuilder = CreateSequenceBuilder(this.statements)); }
            }

            public Sequence<Miberia.AnsiSql.AST.ISqlStatement> Statements
            {
                get { return statements; }
                // Dropping the builder stops a stale sequence builder from overriding the value
                // just assigned.
                set { statements = value; this.SetModified(); this.statementsBuilder = null; }
            }

            Sequence<OraDollarElsif> elsIf;
            SequenceBuilder<OraDollarElsif>? elsIfBuilder;
            public SequenceBuilder<OraDollarElsif> ElsIfBuilder
            {
                get { return this.elsIfBuilder ?? (this.elsIfBuilder = CreateSequenceBuilder(this.elsIf)); }
            }

            public Sequence<OraDollarElsif> ElsIf
            {
                get { return elsIf; }
                set { elsIf = value; this.SetModified(); this.elsIfBuilder = null; }
            }

            /// <summary>
            /// Unlike ConditionalExpression, this may hold null, which becomes an absent Else.
            /// </summary>
            Member<OraDollarElse> @else;
            public OraDollarElse? Else
            {
                get { return @else.Value; }
                set { @else.SetValue(value, this); }
            }
            public TBuilder GetElseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraDollarElse where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.@else);
            }
            /// <summary>
            /// Shortcut that uses the default OraDollarElse factory.
            /// </summary>
            public OraDollarElse.Builder GetElseBuilder()
            {
                return GetElseBuilder(OraDollarElse.Factory);
            }

            public void SetElseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraDollarElse
            {
                this.@else.SetBuilder(builder, this);
            }

            public MemberProxy<OraDollarElse> GetElseSlot()
            {
                return CreateMemberProxy<Builder, OraDollarElse>(this, static c => ref c.@else);
            }

            /// <summary>
            /// With an origin, Copy keeps the origin's keywords and takes each member from its
            /// builder if one exists, else from the stored value. Without an origin, OraEmit builds
            /// the node along with Comments; if ConditionalExpression was never set, the resulting
            /// ArgumentNullException becomes a missing-member exception.
            /// </summary>
            protected override OraDollarIfStatement BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(this.conditionalExpression.GetValue(), this.statementsBuilder?.Build() ?? this.statements, this.elsIfBuilder?.Build() ?? this.elsIf, Zenletia.Common.AST.Option.New(this.@else.Builder?.Build() ?? this.@else.Value), this.CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.DollarIfStatement(this.conditionalExpression.GetValue(), this.statementsBuilder?.Build() ?? this.statements, this.elsIfBuilder?.Build() ?? this.elsIf, this.@else.Builder?.Build() ?? this.@else.Value, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

}
