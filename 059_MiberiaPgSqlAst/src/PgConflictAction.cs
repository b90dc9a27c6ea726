/*
 * Immutable node for the action of a conflict clause: a DO keyword followed by either a keyword or
 * an UPDATE statement, held as a Choice. Nodes come from the validating constructors, from the
 * nested serializer, or from Builder, which keeps the choice either as a value or as a lazily made
 * ChoiceBuilder. Children are exposed in the order Do, Action, and the serializer writes and reads
 * them in that same order. The remaining constructors produce error nodes.
 */
#nullable enable
#pragma warning disable SA1649 // FileNameMustMatchTypeName

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System;

namespace Miberia.Pg.Sql.Ast;

[SuppressMessage(
    "StyleCop.CSharp.MaintainabilityRules",
    "SA1402:Prevent the file to have more than one type",
    Justification = "The version number is equals to the number of nodes that the library has. it will always increase and you cannot avoid this."
)]
public class PgConflictAction : PgCompound
{
    public readonly SqlKeyword Do;
    /// <summary>
    /// Holds exactly one of the two alternatives; validation rejects a Choice whose Value is null.
    /// </summary>
    public readonly Choice<PgKeyword, SqlUpdateStatement> Action;

    public const string NodeName = "ConflictAction";

    private static NodeFactory? factory;

    private const long uniqueKey = 639276723732026337L;

    /// <summary>
    /// MemberValidation throws first when either member is missing, so the ternary never yields
    /// null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgConflictAction(
        SqlKeyword @do,
        Choice<PgKeyword, SqlUpdateStatement> action
    ) : this(
        MemberValidation(@do, action) ? @do : null,
        action,
        0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        SqlKeyword @do,
        Choice<PgKeyword, SqlUpdateStatement> action)
    {
        {
            // Do is checked before Action, so when both are missing the exception names Do.
            var error = @do is null ? nameof(Do) :
                        action.Value is null ? nameof(Action) : default;
            if (error is not default(string))
            {
                throw new ArgumentNullException(error, "PgConflictAction must not contain null members.");
            }
        }
        return true;
    }

    /// <summary>
    /// Stores the members without validation; the serializer reaches this overload by passing
    /// default for the int.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgConflictAction(
        SqlKeyword @do,
        Choice<PgKeyword, SqlUpdateStatement> action,

        int __filler
    )
        : base(0)
    {
        Do = @do;
        Action = action;
    }

    [ExcludeFromCodeCoverage]
    internal PgConflictAction(
        SqlKeyword @do,
        Choice<PgKeyword, SqlUpdateStatement> action,

        ref LocationInfo locationInfo
    ) : this(
        ref locationInfo,
        MemberValidation(@do, action) ? @do : null,
        action)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PgConflictAction(
        ref LocationInfo locationInfo,
        SqlKeyword @do,
        Choice<PgKeyword, SqlUpdateStatement> action
    )
        : base(ref locationInfo, isError: false)
    {
        Do = @do;
        Action = action;
    }

    [ExcludeFromCodeCoverage]
    protected PgConflictAction(
            ref LocationInfo locationInfo,
            bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PgConflictAction(
            Sequence<PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PgConflictAction(
            ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PgConflictAction(
            PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => PgConstants.ConflictAction;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
        case 0:
            return slot.Fill(Do);
        case 1:
            return Action.Fill(ref slot);
        }
            throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    public static Factory<PgConflictAction, PgConflictAction.Builder> Factory => factory ??= new NodeFactory();

    [ExcludeFromCodeCoverage]
    public PgConflictAction Copy(
        Choice<PgKeyword, SqlUpdateStatement> action = default,
        ICopyTrackerTokenSource? trackerTokenSource = default
    )
    {
        // A Choice whose Kind is default is treated as not supplied, so the current Action is
        // kept.
        var newNode = PgEmit.Instance.CreateConflictAction(
            Do,
            action.Kind == default ? Action : action);
        TrackCopy(newNode, trackerTokenSource);
        return newNode;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
        => PgEmit.Instance.CreateConflictAction(

            ctx.Apply(Do),
            ctx.Apply(Action)

        );

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PgConflictAction, Builder>
    {
        protected override PgConflictAction CreateErrorNode(ref LocationInfo location)
        => new PgConflictAction(ref location);

        protected override PgConflictAction CreateErrorNode(Sequence<PlainAtom> text)
            => new PgConflictAction(text);

        public override Builder CreateBuilder(PgConflictAction node)
            => new Builder(node);
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PgConflictAction>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(
            PgConflictAction node,
            SerializerContext ctx)
        {
            // Writes Do before Action; CreateObject reads them back in the same order.
            ctx.Write(node.Do);
            node.Action.Serialize(ctx);
        }

        protected override PgConflictAction CreateObject(
            SerializerContext ctx)
            => new PgConflictAction(

                (SqlKeyword)ctx.Read(),
                Choice<PgKeyword, SqlUpdateStatement>.Read(ctx),

                default);
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PgConflictAction>
    {
        public Builder(PgConflictAction? origin = default)
            : base(origin)
        {
            if (origin is not null)
            {

                // Only the action is copied from the origin; this builder holds no Do member.
                action = origin.Action;
            }
        }

        public override int TypeId => PgConstants.ConflictAction;

        /// <summary>
        /// The plain value and the choice builder are two sources for the action: a value assigned
        /// later discards the builder, and building from the builder stores the result back into
        /// this value.
        /// </summary>
        private Choice<PgKeyword, SqlUpdateStatement> action;
        private ChoiceBuilder<PgKeyword, SqlUpdateStatement>? actionBuilder;
        public ChoiceBuilder<PgKeyword, SqlUpdateStatement> ActionBuilder
        {
            // Created from the current action on first access and cached until Action is set
            // again.
            get => actionBuilder ??= CreateChoiceBuilder(action);
        }
        public Zenletia.Common.AST.Choice<Miberia.Pg.Sql.Ast.PgKeyword, Miberia.AnsiSql.AST.SqlUpdateStatement> Action
        {
            get => action;
            set
            {
                // The null check applies only to builders without an origin.
                if (this.Origin == null)
                {
                    if (value.Value == null)
                        throw new System.ArgumentNullException(nameof(value), "Action value can't be null.");
                }
                this.action = value;
                this.SetModified();
                // Discards any choice builder so that it cannot overwrite the value just assigned.
                actionBuilder = default;
            }
        }

        protected override PgConflictAction BuildImpl()
        {
            if (this.Origin != null)
            {
                var newNode = this.Origin;
                // If a choice builder exists, its result becomes the new action value and is then
                // passed to Copy.
                var value0 = (object?)this.actionBuilder != null ? this.action = this.actionBuilder.Build() : this.action;
                return newNode.Copy(
                    value0,
                    CopyTrackerToken
                );
            }

            try
            {
                var md = PgEmit.Instance;
                var value3 = (object?)this.actionBuilder != null ? this.action = this.actionBuilder.Build() : this.action;
                // Without an origin, PgEmit builds the node from the action and the builder's
                // Comments.
                return md.ConflictAction(
                    value3,
                    Comments
                );
            }
            catch (System.ArgumentNullException e)
            {
                // Converts the null-argument error into the builder's missing-member exception.
                throw GetMissingMemberException(e);
            }
        }
    }
}
