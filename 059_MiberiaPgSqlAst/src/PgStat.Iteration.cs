/*
 * Represents a labelled loop statement as an immutable syntax-tree node: an optional label, a
 * keyword, a target name, an optional slice clause, two keywords, an iterated expression and a
 * loop body. Its children are exposed through eight ordered slots, serialized in that same order
 * and rebuilt through PgEmit when the node is copied or replaced. Serializer.WriteChildren,
 * Serializer.CreateObject, GetSlot and Replace all walk the members in declaration order, so
 * reordering one of them means reordering all. The nested Builder offers a mutable form whose
 * BuildImpl either copies an origin node or builds a fresh one through PgEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    public class PgForeach : SqlStat, ISqlLoopStatement
    {
        /// <summary>
        /// Optional leading label; it is not checked by MemberValidation, so an empty Option is
        /// valid.
        /// </summary>
        public readonly Option<SqlName> FirstLabel;
        public readonly PgKeyword Foreach;
        public readonly SqlName Target;
        public readonly Option<PgSliceClause> SliceClause;
        public readonly SqlKeyword In;
        public readonly SqlKeyword Array;
        public readonly SqlExpr Expression;
        public readonly SqlLoop Loop;
        /// <summary>
        /// Assigned by the static constructor from PgLanguageServices.InitToken and read by every
        /// constructor, so creating any node first runs that static initialization.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Filled on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Also used as the parameter name when the Foreach keyword is null, so that error reports
        /// "Foreach" rather than a member name.
        /// </summary>
        public const string NodeName = "Foreach";

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgKeyword @foreach, SqlName target, SqlKeyword @in, SqlKeyword array, SqlExpr expression, SqlLoop loop)
        {
            // The chained conditional reports only the first null required member, in declaration
            // order; for example, if both target and loop are null, the exception names "Target".
            // The optional FirstLabel and SliceClause are never checked.
            string paramName = @foreach == null ? NodeName : target == null ? "Target" : @in == null ? "In" : array == null ? "Array" : expression == null ? "Expression" : loop == null ? "Loop" : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "PgForeach must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// MemberValidation runs inside the constructor-chain argument, so the null check happens
        /// before the base constructor; it either throws or returns true, so firstLabel is always
        /// passed through unchanged. The trailing 0 selects the __filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgForeach(Option<SqlName> firstLabel, PgKeyword @foreach, SqlName target, Option<PgSliceClause> sliceClause, SqlKeyword @in, SqlKeyword array, SqlExpr expression, SqlLoop loop) : this(MemberValidation(@foreach, target, @in, array, expression, loop) ? firstLabel : default, @foreach, target, sliceClause, @in, array, expression, loop, 0) { }

        /// <summary>
        /// Same validation as above, but it chains to the overload that records source location,
        /// which takes the location first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgForeach(Option<SqlName> firstLabel, PgKeyword @foreach, SqlName target, Option<PgSliceClause> sliceClause, SqlKeyword @in, SqlKeyword array, SqlExpr expression, SqlLoop loop, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@foreach, target, @in, array, expression, loop) ? firstLabel : default, @foreach, target, sliceClause, @in, array, expression, loop) { }

        /// <summary>
        /// The int parameter exists only to give this overload a distinct signature; it does no
        /// null checking, so callers that reach it directly, such as Serializer.CreateObject,
        /// bypass MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgForeach(Option<SqlName> firstLabel, PgKeyword @foreach, SqlName target, Option<PgSliceClause> sliceClause, SqlKeyword @in, SqlKeyword array, SqlExpr expression, SqlLoop loop, int __filler) : base(0)
        {
            _ = InitToken;
            this.FirstLabel = firstLabel;
            this.Foreach = @foreach;
            this.Target = target;
            this.SliceClause = sliceClause;
            this.In = @in;
            this.Array = array;
            this.Expression = expression;
            this.Loop = loop;
        }

        /// <summary>
        /// Stores the members together with source location and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgForeach(ref LocationInfo locationInfo, Option<SqlName> firstLabel, PgKeyword @foreach, SqlName target, Option<PgSliceClause> sliceClause, SqlKeyword @in, SqlKeyword array, SqlExpr expression, SqlLoop loop) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.FirstLabel = firstLabel;
            this.Foreach = @foreach;
            this.Target = target;
            this.SliceClause = sliceClause;
            this.In = @in;
            this.Array = array;
            this.Expression = expression;
            this.Loop = loop;
        }

        /// <summary>
        /// Leaves every member field at its default (null or empty Option), so error nodes have no
        /// children set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgForeach(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Used by NodeFactory to create an error node from raw text; member fields stay at their
        /// defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgForeach(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always marks the node as an error; NodeFactory uses it for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgForeach(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgForeach(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        #region AST specific
        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.Foreach;

        /// <summary>
        /// Index-to-member mapping must match the serializer's write order. Optional members fill
        /// through their Option, and any index outside 0 to 7 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return FirstLabel.Fill(ref slot);
                case 1: return slot.Fill(Foreach);
                case 2: return slot.Fill(Target);
                case 3: return SliceClause.Fill(ref slot);
                case 4: return slot.Fill(In);
                case 5: return slot.Fill(Array);
                case 6: return slot.Fill(Expression);
                case 7: return slot.Fill(Loop);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 8;

        /// <summary>
        /// Hides the base class's static Factory so callers get a factory typed to PgForeach and
        /// its Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Zenletia.Common.AST.Factory<PgForeach, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<PgForeach, Builder>
        {
            protected override PgForeach CreateErrorNode(ref LocationInfo location)
            {
                return new PgForeach(ref location);
            }

            protected override PgForeach CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgForeach(text);
            }

            public override Builder CreateBuilder(PgForeach node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so it can be discovered by composition; Key ties it
        /// to uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgForeach>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Write order here must equal the read order in CreateObject, or deserialization will
            /// cast the wrong child.
            /// </summary>
            protected override void WriteChildren(PgForeach node, SerializerContext ctx)
            {
                node.FirstLabel.Serialize(ctx);
                ctx.Write(node.Foreach);
                ctx.Write(node.Target);
                node.SliceClause.Serialize(ctx);
                ctx.Write(node.In);
                ctx.Write(node.Array);
                ctx.Write(node.Expression);
                ctx.Write(node.Loop);
            }

            protected override PgForeach CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the reads happen in the same order
                // WriteChildren wrote them. The final default binds to the int __filler overload,
                // so restored nodes skip null validation.
                return new PgForeach(Option<SqlName>.Read(ctx), (PgKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<PgSliceClause>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), (SqlLoop)ctx.Read(), default);
            }
        }
        #endregion
        /// <summary>
        /// Returned as the serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723731853239L;

        /// <summary>
        /// Any argument left null or default keeps this node's current value, so a null Target
        /// cannot clear it. To drop an optional member, pass an empty Option rather than default.
        /// The three keywords are always reused from this node. The copy is built through
        /// PgEmit.Instance.CreateForeach and then registered with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new PgForeach Copy(Option<SqlName>? firstLabel = default, SqlName target = null, Option<PgSliceClause>? sliceClause = default, SqlExpr expression = null, SqlLoop loop = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PgEmit.Instance.CreateForeach(firstLabel ?? this.FirstLabel, this.Foreach, target ?? this.Target, sliceClause ?? this.SliceClause, this.In, this.Array, expression ?? this.Expression, loop ?? this.Loop);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes each of the eight children through the replacer context, in slot order, and
        /// builds a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateForeach(ctx.Apply(FirstLabel), ctx.Apply(Foreach), ctx.Apply(Target), ctx.Apply(SliceClause), ctx.Apply(In), ctx.Apply(Array), ctx.Apply(Expression), ctx.Apply(Loop));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        /// <summary>
        /// Having an explicit static constructor means it runs before the first instance is created
        /// or a static member is accessed.
        /// </summary>
        static PgForeach()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        /// <summary>
        /// Only the label, target, slice clause, expression and loop are editable; the keywords
        /// come either from the origin node or from PgEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgForeach>
        {
            Member<SqlName> firstLabel, target;
            Member<PgSliceClause> sliceClause;
            Member<SqlExpr> expression;
            Member<SqlLoop> loop;

            /// <summary>
            /// Optional members are copied only when the origin has a value, so an absent label or
            /// slice clause stays unset in the builder.
            /// </summary>
            public Builder(PgForeach origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.FirstLabel.HasValue) this.firstLabel.Value = origin.FirstLabel.Value;
                    this.target.Value = origin.Target;
                    if (origin.SliceClause.HasValue) this.sliceClause.Value = origin.SliceClause.Value;
                    this.expression.Value = origin.Expression;
                    this.loop.Value = origin.Loop;
                }
            }
            public override int TypeId => PgConstants.Foreach;

            /// <summary>
            /// Unlike Target, Expression and Loop, this setter accepts null because the label is
            /// optional.
            /// </summary>
            public SqlName FirstLabel { get => this.firstLabel.Value; set => this.firstLabel.SetValue((value), this); }
            public TBuilder GetFirstLabelBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref firstLabel);
            public void SetFirstLabelBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => this.firstLabel.SetBuilder(builder, this);
            public MemberProxy<SqlName> GetFirstLabelSlot() => CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.firstLabel);
            public SqlName Target { get => this.target.Value; set => this.target.SetValue((value ?? throw new ArgumentNullException(nameof(value), "Target value can't be null.")), this); }
            public TBuilder GetTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref target);
            public void SetTargetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => this.target.SetBuilder(builder, this);
            public MemberProxy<SqlName> GetTargetSlot() => CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.target);
            /// <summary>
            /// Accepts null for the same reason as FirstLabel: the slice clause is optional.
            /// </summary>
            public PgSliceClause SliceClause { get => this.sliceClause.Value; set => this.sliceClause.SetValue((value), this); }
            public TBuilder GetSliceClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PgSliceClause where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref sliceClause);
            public void SetSliceClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgSliceClause => this.sliceClause.SetBuilder(builder, this);
            public MemberProxy<PgSliceClause> GetSliceClauseSlot() => CreateMemberProxy<Builder, PgSliceClause>(this, static builder => ref builder.sliceClause);
            public SqlExpr Expression { get => this.expression.Value; set => this.expression.SetValue((value ?? throw new ArgumentNullException(nameof(value), "Expression value can't be null.")), this); }
            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref expression);
            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr => this.expression.SetBuilder(builder, this);
            public MemberProxy<SqlExpr> GetExpressionSlot() => CreateMemberProxy<Builder, SqlExpr>(this, static builder => ref builder.expression);
            public SqlLoop Loop { get => this.loop.Value; set => this.loop.SetValue((value ?? throw new ArgumentNullException(nameof(value), "Loop value can't be null.")), this); }
            public TBuilder GetLoopBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLoop where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref loop);
            /// <summary>
            /// Shortcut that uses SqlLoop.Factory; it hides a base-class member of the same name.
            /// </summary>
            public new SqlLoop.Builder GetLoopBuilder() => this.GetLoopBuilder<SqlLoop, SqlLoop.Builder>(SqlLoop.Factory);
            public void SetLoopBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLoop => this.loop.SetBuilder(builder, this);
            public MemberProxy<SqlLoop> GetLoopSlot() => CreateMemberProxy<Builder, SqlLoop>(this, static builder => ref builder.loop);

            /// <summary>
            /// For the label, slice clause and loop, a pending child builder is built and takes
            /// precedence over the stored value.
            /// </summary>
            protected override PgForeach BuildImpl()
            {
                // With an origin, the node is rebuilt through Copy, so the origin's keywords are
                // kept and the copy is tracked with this builder's token.
                if (Origin != null)
                {
                    var copy = this.Origin.Copy(firstLabel: Option.New(this.firstLabel.Builder?.Build() ?? this.firstLabel.Value), target: this.target.GetValue(), sliceClause: Option.New(this.sliceClause.Builder?.Build() ?? this.sliceClause.Value), expression: this.expression.GetValue(), loop: this.loop.Builder?.Build() ?? this.loop.Value, trackerTokenSource: this.CopyTrackerToken);
                    return copy;
                }
                try
                {
                    // Without an origin, PgEmit creates the keywords itself, and the builder's
                    // comments are attached.
                    return PgEmit.Instance.Foreach(this.target.GetValue(), this.expression.GetValue(), this.firstLabel.Builder?.Build() ?? this.firstLabel.Value, sliceClause: this.sliceClause.Builder?.Build() ?? this.sliceClause.Value, loop: this.loop.Builder?.Build() ?? this.loop.Value, comments: this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null required member surfaces here as ArgumentNullException, which is
                    // converted into the builder's missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
