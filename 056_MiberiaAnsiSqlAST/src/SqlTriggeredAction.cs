/*
 * Represents a trigger's action: an optional FOR EACH part, an optional WHEN condition and a
 * required triggered statement, exposed in that order as slots 0 to 2. The internal constructors
 * null-check only the triggered statement. The serializer writes the two options and then the
 * statement, and reads them back in the same order into the unchecked constructor. Builder holds
 * one member per child, seeded from an origin node, and BuildImpl either copies that origin or
 * asks SqlEmit.Instance for a new node.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;

namespace Miberia.AnsiSql.AST;

public class SqlTriggeredAction : SqlCompound, ISqlTriggerClause
{
    /// <summary>
    /// Returns true or throws, so it can sit in a conditional expression inside a constructor
    /// initializer. Only triggeredStatement is checked; the two Option members may be empty.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlTriggeredStatement triggeredStatement)
    {
        var message = "SqlTriggeredAction must not contain null members.";
        if (triggeredStatement is null) throw new System.ArgumentNullException("TriggeredStatement", message);
        return true;
    }

    /// <summary>
    /// The conditional always yields forEach, because MemberValidation returns true or throws. It
    /// makes the check run before chaining to the storing constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlTriggeredAction(Option<SqlForEachTriggeredAction> forEach, Option<SqlTriggeredWhen> whenClause, SqlTriggeredStatement triggeredStatement) : this(MemberValidation(triggeredStatement) ? forEach : default, whenClause, triggeredStatement, 0) { }

    [ExcludeFromCodeCoverage]
    internal SqlTriggeredAction(Option<SqlForEachTriggeredAction> forEach, Option<SqlTriggeredWhen> whenClause, SqlTriggeredStatement triggeredStatement, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(triggeredStatement) ? forEach : default, whenClause, triggeredStatement) { }

    /// <summary>
    /// Stores all three members without checks. The serializer's CreateObject uses this overload,
    /// and the trailing int only selects it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlTriggeredAction(Option<SqlForEachTriggeredAction> forEach, Option<SqlTriggeredWhen> whenClause, SqlTriggeredStatement triggeredStatement, int __filler) : base(0)
    {
        this.ForEach = forEach;
        this.WhenClause = whenClause;
        this.TriggeredStatement = triggeredStatement;
    }
    /// <summary>
    /// Same storage as the int overload, but with a source location and isError false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlTriggeredAction(ref LocationInfo locationInfo, Option<SqlForEachTriggeredAction> forEach, Option<SqlTriggeredWhen> whenClause, SqlTriggeredStatement triggeredStatement) : base(ref locationInfo, false)
    {
        this.ForEach = forEach;
        this.WhenClause = whenClause;
        this.TriggeredStatement = triggeredStatement;
    }
    /// <summary>
    /// The error-node constructors leave TriggeredStatement null and both Option fields at their
    /// default.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlTriggeredAction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    [ExcludeFromCodeCoverage]
    protected internal SqlTriggeredAction(Sequence<PlainAtom> text) : base(text) { }
    [ExcludeFromCodeCoverage]
    protected internal SqlTriggeredAction(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage]
    protected SqlTriggeredAction(PlainAtom node) : base(node) { }
    /// <summary>
    /// The option for an SQL ForEach statement with the supported types:<br/>
    /// - <see cref="SqlForEachTriggeredAction"/>
    /// </summary>
    public readonly Option<SqlForEachTriggeredAction> ForEach;
    /// <summary>
    /// The WhenClause object, with the following supported types:<br/>
    /// - <see cref="SqlTriggeredWhen"/>
    /// </summary>
    public readonly Option<SqlTriggeredWhen> WhenClause;
    /// <summary>
    /// The Triggered Statement that support one of this type:<br/>
    /// - <see cref="SqlInsertTriggeredStatement"/>
    /// - <see cref="SqlUpdateTriggeredStatement"/>
    /// - <see cref="SqlDeleteTriggeredStatement"/>
    /// - <see cref="SqlProcedureTriggeredStatement"/>
    /// </summary>
    public readonly SqlTriggeredStatement TriggeredStatement;
    public const string NodeName = "TriggeredAction";
    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.TriggeredAction;
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Each Option fills the slot itself through Fill(ref slot), while the required statement
        // goes through slot.Fill. Any index outside 0 to 2 throws ArgumentException.
        switch (index)
        {
            case 0: return ForEach.Fill(ref slot);
            case 1: return WhenClause.Fill(ref slot);
            case 2: return slot.Fill(TriggeredStatement);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    /// <summary>
    /// Filled on the first read of Factory and reused afterwards.
    /// </summary>
    static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<SqlTriggeredAction, Builder> Factory => factory ?? (factory = new NodeFactory());
    /// <summary>
    /// The parameters are nullable, so null means keep this node's member and a supplied value
    /// replaces it. The three values go to CreateTriggeredAction in constructor order, and
    /// TrackCopy then associates the result with the token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlTriggeredAction Copy(Option<SqlForEachTriggeredAction>? forEach = default, Option<SqlTriggeredWhen>? whenClause = default, SqlTriggeredStatement? triggeredStatement = default, ICopyTrackerTokenSource? trackerTokenSource = default)
    {
        var result = SqlEmit.Instance.CreateTriggeredAction(
            forEach ?? ForEach,
            whenClause ?? WhenClause,
            triggeredStatement ?? TriggeredStatement);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Applies the context's replacement to each child in slot order and builds a new node from the
    /// results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) =>
        SqlEmit.Instance.CreateTriggeredAction(
            ctx.Apply(ForEach),
            ctx.Apply(WhenClause),
            ctx.Apply(TriggeredStatement));

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlTriggeredAction, Builder>
    {
        protected override SqlTriggeredAction CreateErrorNode(ref LocationInfo location)
        {
            return new SqlTriggeredAction(ref location);
        }

        protected override SqlTriggeredAction CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlTriggeredAction(text);
        }

        public override Builder CreateBuilder(SqlTriggeredAction node) =>
            new Builder(node);
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlTriggeredAction>
    {
        /// <summary>
        /// Returned as Key by this serializer, which is exported to MEF as an ISerializerDelegate.
        /// </summary>
        private const long uniqueKey = 639276723486514462;

        public override long Key
        {
            get { return uniqueKey; }
        }

        /// <summary>
        /// This order defines the stream layout: ForEach, then WhenClause, then the statement.
        /// CreateObject reads in the same order.
        /// </summary>
        protected override void WriteChildren(SqlTriggeredAction node, SerializerContext ctx)
        {
            node.ForEach.Serialize(ctx);
            node.WhenClause.Serialize(ctx);
            ctx.Write((SqlTriggeredStatement)node.TriggeredStatement);
        }

        /// <summary>
        /// Builds through the non-validating constructor, so a null statement read from the stream
        /// is not rejected.
        /// </summary>
        protected override SqlTriggeredAction CreateObject(SerializerContext ctx)
        {
            var child0 =  Option<SqlForEachTriggeredAction>.Read(ctx);
            var child1 =  Option<SqlTriggeredWhen>.Read(ctx);
            var child2 =  (SqlTriggeredStatement)ctx.Read();
            return new SqlTriggeredAction(child0, child1, child2, 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlTriggeredAction>
    {
        /// <summary>
        /// Each member can hold either a finished node or a nested builder attached through the
        /// matching Set...Builder method.
        /// </summary>
        private BaseBuilder.Member<SqlForEachTriggeredAction> forEach;
        private BaseBuilder.Member<SqlTriggeredWhen> whenClause;
        private BaseBuilder.Member<SqlTriggeredStatement> triggeredStatement;

        /// <summary>
        /// Copies each option only when it has a value, leaving the matching member unset
        /// otherwise. The statement is always copied.
        /// </summary>
        public Builder(SqlTriggeredAction origin = default(SqlTriggeredAction)) : base(origin)
        {
            if (origin is not null)
            {
                if (origin.ForEach.HasValue)
                {
                    this.forEach.Value = origin.ForEach.Value;
                }

                if (origin.WhenClause.HasValue)
                {
                    this.whenClause.Value = origin.WhenClause.Value;
                }
                this.triggeredStatement.Value = origin.TriggeredStatement;
            }
        }

        public override int TypeId => SqlConstants.TriggeredAction;

        /// <summary>
        /// Unlike TriggeredStatement, the optional members accept null in their setters.
        /// </summary>
        public SqlForEachTriggeredAction ForEach
        {
            get => this.forEach.Value;
            set => this.forEach.SetValue(value, this);
        }
        /// <summary>
        /// For each child, Get...Builder obtains a builder for that member from the given factory
        /// through GetBuilder. Set...Builder attaches an existing builder. Get...Slot wraps the
        /// member, by ref, in a MemberProxy.
        /// </summary>
        public TBuilder GetForEachBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlForEachTriggeredAction where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.forEach);
        public void SetForEachBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlForEachTriggeredAction => this.forEach.SetBuilder(builder, this);

        public MemberProxy<SqlForEachTriggeredAction> GetForEachSlot()
        {
            return CreateMemberProxy<Builder, SqlForEachTriggeredAction>(this, builder => ref builder.forEach);
        }
        public SqlTriggeredWhen WhenClause
        {
            get => this.whenClause.Value;
            set => this.whenClause.SetValue(value, this);
        }
        public TBuilder GetWhenClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlTriggeredWhen where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.whenClause);
        public void SetWhenClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlTriggeredWhen => this.whenClause.SetBuilder(builder, this);

        public MemberProxy<SqlTriggeredWhen> GetWhenClauseSlot()
        {
            return CreateMemberProxy<Builder, SqlTriggeredWhen>(this, builder => ref builder.whenClause);
        }
        public SqlTriggeredStatement TriggeredStatement
        {
            get => this.triggeredStatement.Value;
            set => this.triggeredStatement.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "TriggeredStatement value can't be null."), this);
        }
        public TBuilder GetTriggeredStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlTriggeredStatement where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.triggeredStatement);
        public void SetTriggeredStatementBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlTriggeredStatement => this.triggeredStatement.SetBuilder(builder, this);

        public MemberProxy<SqlTriggeredStatement> GetTriggeredStatementSlot()
        {
            return CreateMemberProxy<Builder, SqlTriggeredStatement>(this, builder => ref builder.triggeredStatement);
        }
        /// <summary>
        /// With an origin, each option is rebuilt from its member: a nested builder's result takes
        /// precedence over the stored value, and the result is wrapped with Option.New and passed
        /// to Copy, so the origin's options are not reused through Copy's null fallback. Without an
        /// origin, SqlEmit.Instance.TriggeredAction takes the statement first and the two optional
        /// parts after it. Any ArgumentNullException is rethrown as the exception from
        /// GetMissingMemberException.
        /// </summary>
        protected override SqlTriggeredAction BuildImpl()
        {
            if (Origin is not null)
            {
                return Origin.Copy(
                    Option.New(forEach.Builder?.Build() ?? forEach.Value),
                    Option.New(whenClause.Builder?.Build() ?? whenClause.Value),
                    triggeredStatement.GetValue(),
                    CopyTrackerToken);
            }

            try
            {
                return SqlEmit.Instance.TriggeredAction(
                    triggeredStatement.GetValue(),
                    forEach.Builder?.Build() ?? forEach.Value,
                    whenClause.Builder?.Build() ?? whenClause.Value);
            }
            catch (System.ArgumentNullException ouch)
            {
                throw GetMissingMemberException(ouch);
            }
        }
    }
}
