/*
 * Defines two immutable ALTER TABLE action nodes for a T-SQL syntax tree. The first holds an
 * enable/disable keyword, a change-tracking keyword and an optional track-columns clause. The
 * second holds an optional WITH CHECK/NOCHECK part, a check/nocheck keyword, a constraint keyword
 * and a choice between a keyword and a name sequence. Each node checks its required members in its
 * validating constructors, exposes its children by slot index, and is never changed in place:
 * Copy, Replace and the nested Builder produce new nodes through TSqlEmit.Instance. A nested
 * serializer writes the children in slot order and reads them back in that order through the
 * unchecked constructor.
 */
namespace Miberia.Transact.Sql.Ast;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

/// <summary>
/// Node with three slots in fixed order: EnableDisable, Change_Tracking, then the optional
/// TrackColumnsClause; only the first two are required.
/// </summary>
public class TSqlAlterTableEnableDisableTracking : SqlAlterTableAction
{
    #region Structure
    public readonly SqlEnableDisableKeyword EnableDisable;
    public readonly SqlKeyword Change_Tracking;
    /// <summary>
    /// May be empty; no constructor rejects an empty option, unlike the two keyword fields above.
    /// </summary>
    public readonly Option<TSqlWithTrackColumnsClause> TrackColumnsClause;
    #endregion Structure

    public const string NodeName = "AlterTableEnableDisableTracking";
    /// <summary>
    /// Assigned in the explicit static constructor, which the language runs before any instance is
    /// created or any static member is used; every instance constructor reads it into a discard.
    /// </summary>
    private static readonly Nil InitToken;
    /// <summary>
    /// Created on the first read of Factory and reused afterwards.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Returned by Serializer.Key; each node type in this file has its own constant.
    /// </summary>
    private const long uniqueKey = 639276723842060707L;

    /// <summary>
    /// Validates inside the constructor initializer, so a missing member throws before base(0)
    /// runs; the ternary always yields enableDisable because MemberValidation either returns true
    /// or throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlAlterTableEnableDisableTracking(SqlEnableDisableKeyword enableDisable, SqlKeyword change_Tracking, Option<TSqlWithTrackColumnsClause> trackColumnsClause)
        : this(MemberValidation(enableDisable, change_Tracking) ? enableDisable : null, change_Tracking, trackColumnsClause, 0)
    {
    }

    /// <summary>
    /// Reports only the first missing member, checked in declaration order: if both arguments are
    /// null the exception names "EnableDisable", not "Change_Tracking".
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlEnableDisableKeyword enableDisable, SqlKeyword change_Tracking)
    {
        string missing = enableDisable is null ? "EnableDisable" : change_Tracking is null ? "Change_Tracking" : null;
        if (missing != null)
        {
            throw new ArgumentNullException(missing, "TSqlAlterTableEnableDisableTracking must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Unchecked constructor; the unused int only tells this overload apart from the validating
    /// one. Both the validating constructor and Serializer.CreateObject end here, so deserialized
    /// members are not re-checked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlAlterTableEnableDisableTracking(SqlEnableDisableKeyword enableDisable, SqlKeyword change_Tracking, Option<TSqlWithTrackColumnsClause> trackColumnsClause, int __filler)
        : base(0)
    {
        _ = InitToken;
        EnableDisable = enableDisable;
        Change_Tracking = change_Tracking;
        TrackColumnsClause = trackColumnsClause;
    }

    /// <summary>
    /// Same check as the constructor above, but keeps a source location and forwards to the
    /// location-first overload with isError set to false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlAlterTableEnableDisableTracking(SqlEnableDisableKeyword enableDisable, SqlKeyword change_Tracking, Option<TSqlWithTrackColumnsClause> trackColumnsClause, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(enableDisable, change_Tracking) ? enableDisable : null, change_Tracking, trackColumnsClause)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TSqlAlterTableEnableDisableTracking(ref LocationInfo locationInfo, SqlEnableDisableKeyword enableDisable, SqlKeyword change_Tracking, Option<TSqlWithTrackColumnsClause> trackColumnsClause)
        : base(ref locationInfo, false)
    {
        _ = InitToken;
        EnableDisable = enableDisable;
        Change_Tracking = change_Tracking;
        TrackColumnsClause = trackColumnsClause;
    }

    /// <summary>
    /// Sets only the location and error flag; all three members keep their default values.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlAlterTableEnableDisableTracking(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Used by NodeFactory to make an error node from raw text; members stay unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlAlterTableEnableDisableTracking(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Always marks the node as an error (isError true); NodeFactory uses it for location-based
    /// error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlAlterTableEnableDisableTracking(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Wraps an existing PlainAtom; members stay unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlAlterTableEnableDisableTracking(PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TSqlConstants.AlterTableEnableDisableTracking;

    /// <summary>
    /// Slot order must match SlotCount and the serializer's write order. An empty
    /// TrackColumnsClause fills slot 2 through Option.Fill, and any index outside 0 to 2 throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill(EnableDisable);
            case 1:
                return slot.Fill(Change_Tracking);
            case 2:
                return TrackColumnsClause.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    /// <summary>
    /// Entry point for error nodes and builders; CreateBuilder returns a builder whose origin is
    /// the given node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlAlterTableEnableDisableTracking, Builder> Factory => factory ??= new NodeFactory();

    /// <summary>
    /// A null argument keeps the current value, so Copy can never clear EnableDisable. For the
    /// clause, null keeps it, while an Option without a value replaces it with an empty one.
    /// Change_Tracking cannot be changed here, and the new node is registered through TrackCopy
    /// with the given token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlAlterTableEnableDisableTracking Copy(SqlEnableDisableKeyword enableDisable = null, Option<TSqlWithTrackColumnsClause>? trackColumnsClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        TSqlAlterTableEnableDisableTracking copy = TSqlEmit.Instance.CreateAlterTableEnableDisableTracking(enableDisable ?? EnableDisable, Change_Tracking, trackColumnsClause ?? TrackColumnsClause);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Each member goes through ctx.Apply, and the results are assembled into a new node, so the
    /// receiver stays unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return TSqlEmit.Instance.CreateAlterTableEnableDisableTracking(ctx.Apply<SqlEnableDisableKeyword>(EnableDisable), ctx.Apply<SqlKeyword>(Change_Tracking), ctx.Apply<TSqlWithTrackColumnsClause>(TrackColumnsClause));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => TSqlLanguageServices.Instance;

    static TSqlAlterTableEnableDisableTracking()
    {
        InitToken = TSqlLanguageServices.InitToken;
    }

    /// <summary>
    /// Error nodes come from the unchecked constructors above, so their members stay unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlAlterTableEnableDisableTracking, Builder>
    {
        protected override TSqlAlterTableEnableDisableTracking CreateErrorNode(ref LocationInfo location)
        {
            return new TSqlAlterTableEnableDisableTracking(ref location);
        }

        protected override TSqlAlterTableEnableDisableTracking CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TSqlAlterTableEnableDisableTracking(text);
        }

        public override Builder CreateBuilder(TSqlAlterTableEnableDisableTracking node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Exported as ISerializerDelegate through System.ComponentModel.Composition. WriteChildren and
    /// CreateObject must keep the same member order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TSqlAlterTableEnableDisableTracking>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(TSqlAlterTableEnableDisableTracking node, SerializerContext ctx)
        {
            ctx.Write<SqlEnableDisableKeyword>(node.EnableDisable);
            ctx.Write<SqlKeyword>(node.Change_Tracking);
            node.TrackColumnsClause.Serialize(ctx);
        }

        protected override TSqlAlterTableEnableDisableTracking CreateObject(SerializerContext ctx)
        {
            // Arguments are evaluated left to right, so the two ctx.Read calls return
            // EnableDisable and then Change_Tracking, matching the write order.
            return new TSqlAlterTableEnableDisableTracking((SqlEnableDisableKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<TSqlWithTrackColumnsClause>.Read(ctx), 0);
        }
    }

    /// <summary>
    /// Holds no Change_Tracking field, so that keyword can't be set here: a copy keeps the origin's
    /// keyword, and a new node gets whatever TSqlEmit supplies.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlAlterTableEnableDisableTracking>
    {
        private SqlEnableDisableKeyword enableDisable;
        /// <summary>
        /// Holds either a finished clause or a nested builder for it; BuildImpl gives the nested
        /// builder precedence.
        /// </summary>
        private BaseBuilder.Member<TSqlWithTrackColumnsClause> trackColumnsClause;

        /// <summary>
        /// With an origin, the clause is copied only when the origin's option has a value, so an
        /// empty option leaves the member unset.
        /// </summary>
        public Builder(TSqlAlterTableEnableDisableTracking origin = null)
            : base(origin)
        {
            if (origin is not null)
            {
                enableDisable = origin.EnableDisable;
                if (origin.TrackColumnsClause.HasValue)
                {
                    trackColumnsClause.Value = origin.TrackColumnsClause.Value;
                }
            }
        }

        public override int TypeId => TSqlConstants.AlterTableEnableDisableTracking;

        public SqlEnableDisableKeyword EnableDisable
        {
            get => enableDisable;
            // Null is accepted only when an origin exists, because Copy then reads null as "keep
            // the origin's value"; a builder from an origin that is given null still builds with
            // the origin's keyword.
            set
            {
                if (Origin is null && value is null)
                {
                    throw new ArgumentNullException(nameof(value), "EnableDisable value can't be null.");
                }
                enableDisable = value;
                SetModified();
            }
        }

        public TSqlWithTrackColumnsClause TrackColumnsClause
        {
            get => trackColumnsClause.Value;
            set => trackColumnsClause.SetValue(value, this);
        }

        /// <summary>
        /// Returns a nested builder from the given factory, stored in the trackColumnsClause
        /// member; BuildImpl later builds it in place of any stored value.
        /// </summary>
        public TBuilder GetTrackColumnsClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TSqlWithTrackColumnsClause
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TSqlWithTrackColumnsClause, TNode, TBuilder>(factory, ref trackColumnsClause);
        }

        public void SetTrackColumnsClauseBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TSqlWithTrackColumnsClause
        {
            trackColumnsClause.SetBuilder((IAstBuilder<TSqlWithTrackColumnsClause>)builder, this);
        }

        /// <summary>
        /// The lambda returns the field by reference, so the proxy reads and writes this builder's
        /// own member.
        /// </summary>
        public MemberProxy<TSqlWithTrackColumnsClause> GetTrackColumnsClauseSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, TSqlWithTrackColumnsClause>(this, builder => ref builder.trackColumnsClause);
        }

        /// <summary>
        /// With an origin the result is a Copy that carries CopyTrackerToken. Without one, TSqlEmit
        /// builds the node with the collected Comments, and an ArgumentNullException from a missing
        /// member is rethrown as the base class's missing-member exception.
        /// </summary>
        protected override TSqlAlterTableEnableDisableTracking BuildImpl()
        {
            // A nested builder, if one was set, is built and wins over the stored value.
            TSqlWithTrackColumnsClause builtTrackColumnsClause = ((IBuilder<TSqlWithTrackColumnsClause>)trackColumnsClause.Builder)?.Build() ?? trackColumnsClause.Value;
            if (Origin is not null)
            {
                return Origin.Copy(enableDisable, Option.New<TSqlWithTrackColumnsClause>(builtTrackColumnsClause), CopyTrackerToken);
            }

            try
            {
                return TSqlEmit.Instance.AlterTableEnableDisableTracking(enableDisable, builtTrackColumnsClause, Comments);
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}

/// <summary>
/// Node with four slots in fixed order: optional WithCheckNoCheck, CheckNoCheck, Constraint and
/// AllOrNames; the last three are required.
/// </summary>
public class TSqlCheckConstraintAction : SqlAlterTableAction
{
    #region Structure
    public readonly Option<TSqlWithCheckNoCheck> WithCheckNoCheck;
    public readonly TSqlCheckNoCheckKeyword CheckNoCheck;
    public readonly SqlKeyword Constraint;
    /// <summary>
    /// Holds either a keyword or a name sequence; a choice whose Value is null counts as missing.
    /// </summary>
    public readonly Choice<SqlKeyword, TSqlNameSequence> AllOrNames;
    #endregion Structure

    public const string NodeName = "CheckConstraintAction";
    private static readonly Nil InitToken;
    private static NodeFactory factory;
    private const long uniqueKey = 639276723842062049L;

    /// <summary>
    /// Checks in the order CheckNoCheck, Constraint, AllOrNames and names only the first null, so a
    /// null keyword together with an empty choice reports "CheckNoCheck".
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TSqlCheckNoCheckKeyword checkNoCheck, SqlKeyword constraint, Choice<SqlKeyword, TSqlNameSequence> allOrNames)
    {
        string missing = checkNoCheck is null ? "CheckNoCheck" : constraint is null ? "Constraint" : allOrNames.Value is null ? "AllOrNames" : null;
        if (missing != null)
        {
            throw new ArgumentNullException(missing, "TSqlCheckConstraintAction must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Validates before chaining; WithCheckNoCheck is optional and not checked, and the default
    /// branch of the ternary is never reached because validation throws instead.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlCheckConstraintAction(Option<TSqlWithCheckNoCheck> withCheckNoCheck, TSqlCheckNoCheckKeyword checkNoCheck, SqlKeyword constraint, Choice<SqlKeyword, TSqlNameSequence> allOrNames) : this(MemberValidation(checkNoCheck, constraint, allOrNames) ? withCheckNoCheck : default, checkNoCheck, constraint, allOrNames, 0) { }

    /// <summary>
    /// Validating overload that also keeps a source location and forwards with isError set to
    /// false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlCheckConstraintAction(Option<TSqlWithCheckNoCheck> withCheckNoCheck, TSqlCheckNoCheckKeyword checkNoCheck, SqlKeyword constraint, Choice<SqlKeyword, TSqlNameSequence> allOrNames, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(checkNoCheck, constraint, allOrNames) ? withCheckNoCheck : default, checkNoCheck, constraint, allOrNames) { }

    /// <summary>
    /// Unchecked constructor; the int parameter only selects this overload. The serializer uses it
    /// directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlCheckConstraintAction(Option<TSqlWithCheckNoCheck> withCheckNoCheck, TSqlCheckNoCheckKeyword checkNoCheck, SqlKeyword constraint, Choice<SqlKeyword, TSqlNameSequence> allOrNames, int __filler)
        : base(0)
    {
        _ = InitToken;
        WithCheckNoCheck = withCheckNoCheck;
        CheckNoCheck = checkNoCheck;
        Constraint = constraint;
        AllOrNames = allOrNames;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlCheckConstraintAction(ref LocationInfo locationInfo, Option<TSqlWithCheckNoCheck> withCheckNoCheck, TSqlCheckNoCheckKeyword checkNoCheck, SqlKeyword constraint, Choice<SqlKeyword, TSqlNameSequence> allOrNames)
        : base(ref locationInfo, false)
    {
        _ = InitToken;
        WithCheckNoCheck = withCheckNoCheck;
        CheckNoCheck = checkNoCheck;
        Constraint = constraint;
        AllOrNames = allOrNames;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlCheckConstraintAction(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlCheckConstraintAction(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlCheckConstraintAction(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlCheckConstraintAction(PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TSqlConstants.CheckConstraintAction;

    /// <summary>
    /// Slot order must match SlotCount and the serializer's write order; optional and choice
    /// members fill their own slot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return WithCheckNoCheck.Fill(ref slot);
            case 1:
                return slot.Fill(CheckNoCheck);
            case 2:
                return slot.Fill(Constraint);
            case 3:
                return AllOrNames.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 4;

    [ExcludeFromCodeCoverage]
    public static Factory<TSqlCheckConstraintAction, Builder> Factory => factory ??= new NodeFactory();

    /// <summary>
    /// A null option or keyword keeps the current value, and an allOrNames whose Kind is 0 keeps
    /// the current AllOrNames. Constraint cannot be changed through Copy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlCheckConstraintAction Copy(Option<TSqlWithCheckNoCheck>? withCheckNoCheck = null, TSqlCheckNoCheckKeyword checkNoCheck = null, Choice<SqlKeyword, TSqlNameSequence> allOrNames = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        TSqlCheckConstraintAction copy = TSqlEmit.Instance.CreateCheckConstraintAction(withCheckNoCheck ?? WithCheckNoCheck, checkNoCheck ?? CheckNoCheck, Constraint, allOrNames.Kind == 0 ? AllOrNames : allOrNames);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each member is passed through ctx.Apply, the choice with both alternative types, and a
        // new node is returned.
        return TSqlEmit.Instance.CreateCheckConstraintAction(ctx.Apply<TSqlWithCheckNoCheck>(WithCheckNoCheck), ctx.Apply<TSqlCheckNoCheckKeyword>(CheckNoCheck), ctx.Apply<SqlKeyword>(Constraint), ctx.Apply<SqlKeyword, TSqlNameSequence>(AllOrNames));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => TSqlLanguageServices.Instance;

    static TSqlCheckConstraintAction()
    {
        InitToken = TSqlLanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlCheckConstraintAction, Builder>
    {
        protected override TSqlCheckConstraintAction CreateErrorNode(ref LocationInfo location)
        {
            return new TSqlCheckConstraintAction(ref location);
        }

        protected override TSqlCheckConstraintAction CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TSqlCheckConstraintAction(text);
        }

        public override Builder CreateBuilder(TSqlCheckConstraintAction node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TSqlCheckConstraintAction>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// The order written here is the order CreateObject reads back.
        /// </summary>
        protected override void WriteChildren(TSqlCheckConstraintAction node, SerializerContext ctx)
        {
            node.WithCheckNoCheck.Serialize(ctx);
            ctx.Write<TSqlCheckNoCheckKeyword>(node.CheckNoCheck);
            ctx.Write<SqlKeyword>(node.Constraint);
            node.AllOrNames.Serialize(ctx);
        }

        protected override TSqlCheckConstraintAction CreateObject(SerializerContext ctx)
        {
            // Reads happen left to right in the same order as WriteChildren and skip validation.
            return new TSqlCheckConstraintAction(Option<TSqlWithCheckNoCheck>.Read(ctx), (TSqlCheckNoCheckKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Choice<SqlKeyword, TSqlNameSequence>.Read(ctx), 0);
        }
    }

    /// <summary>
    /// Has no Constraint field, so copies keep the origin's constraint keyword, and new nodes get
    /// whatever TSqlEmit supplies.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlCheckConstraintAction>
    {
        private BaseBuilder.Member<TSqlWithCheckNoCheck> withCheckNoCheck;
        private TSqlCheckNoCheckKeyword checkNoCheck;
        private Choice<SqlKeyword, TSqlNameSequence> allOrNames;
        /// <summary>
        /// Created lazily from the current allOrNames and used by BuildAllOrNames; cleared whenever
        /// AllOrNames is assigned.
        /// </summary>
        private ChoiceBuilder<SqlKeyword, TSqlNameSequence> allOrNamesBuilder;

        public Builder(TSqlCheckConstraintAction origin = null)
            : base(origin)
        {
            if (origin is not null)
            {
                if (origin.WithCheckNoCheck.HasValue)
                {
                    withCheckNoCheck.Value = origin.WithCheckNoCheck.Value;
                }
                // Both values are copied directly; unlike the optional WithCheckNoCheck they need
                // no HasValue check.
                checkNoCheck = origin.CheckNoCheck;
                allOrNames = origin.AllOrNames;
            }
        }

        public override int TypeId => TSqlConstants.CheckConstraintAction;

        public TSqlWithCheckNoCheck WithCheckNoCheck
        {
            get => withCheckNoCheck.Value;
            set => withCheckNoCheck.SetValue(value, this);
        }

        public TBuilder GetWithCheckNoCheckBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TSqlWithCheckNoCheck
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TSqlWithCheckNoCheck, TNode, TBuilder>(factory, ref withCheckNoCheck);
        }

        public void SetWithCheckNoCheckBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TSqlWithCheckNoCheck
        {
            withCheckNoCheck.SetBuilder((IAstBuilder<TSqlWithCheckNoCheck>)builder, this);
        }

        public MemberProxy<TSqlWithCheckNoCheck> GetWithCheckNoCheckSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, TSqlWithCheckNoCheck>(this, builder => ref builder.withCheckNoCheck);
        }

        public TSqlCheckNoCheckKeyword CheckNoCheck
        {
            get => checkNoCheck;
            // Null is rejected only without an origin; with an origin, Copy treats null as "keep
            // the origin's keyword".
            set
            {
                if (Origin is null && value is null)
                {
                    throw new ArgumentNullException(nameof(value), "CheckNoCheck value can't be null.");
                }
                checkNoCheck = value;
                SetModified();
            }
        }

        /// <summary>
        /// Created on first access from the choice held at that moment; later builds use this
        /// builder's result instead of the field.
        /// </summary>
        public ChoiceBuilder<SqlKeyword, TSqlNameSequence> AllOrNamesBuilder =>
            allOrNamesBuilder ??= CreateChoiceBuilder<SqlKeyword, TSqlNameSequence>(allOrNames);

        public Choice<SqlKeyword, TSqlNameSequence> AllOrNames
        {
            get => allOrNames;
            // Resets the choice builder, because BuildAllOrNames would otherwise overwrite this
            // new value with the older builder's result.
            set
            {
                if (Origin is null && value.Value is null)
                {
                    throw new ArgumentNullException(nameof(value), "AllOrNames value can't be null.");
                }
                allOrNames = value;
                SetModified();
                allOrNamesBuilder = null;
            }
        }

        /// <summary>
        /// The optional member is built in each branch: a nested builder wins over the stored
        /// value. The origin branch copies the origin, while the other branch calls TSqlEmit with
        /// the keyword, the choice, the optional part and Comments, in that order.
        /// </summary>
        protected override TSqlCheckConstraintAction BuildImpl()
        {
            if (Origin is not null)
            {
                Option<TSqlWithCheckNoCheck> builtWithCheckNoCheck = Option.New<TSqlWithCheckNoCheck>(((IBuilder<TSqlWithCheckNoCheck>)withCheckNoCheck.Builder)?.Build() ?? withCheckNoCheck.Value);
                return Origin.Copy(builtWithCheckNoCheck, checkNoCheck, BuildAllOrNames(), CopyTrackerToken);
            }

            try
            {
                TSqlCheckNoCheckKeyword currentCheckNoCheck = checkNoCheck;
                Choice<SqlKeyword, TSqlNameSequence> builtAllOrNames = BuildAllOrNames();
                // An ArgumentNullException from TSqlEmit, for a missing keyword or choice, is
                // converted in the catch below.
                return TSqlEmit.Instance.CheckConstraintAction(currentCheckNoCheck, builtAllOrNames, ((IBuilder<TSqlWithCheckNoCheck>)withCheckNoCheck.Builder)?.Build() ?? withCheckNoCheck.Value, Comments);
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }

        /// <summary>
        /// Writes the builder's result back into allOrNames, so the AllOrNames getter then returns
        /// the built choice; the builder is kept and is built again on the next call.
        /// </summary>
        private Choice<SqlKeyword, TSqlNameSequence> BuildAllOrNames()
        {
            if (allOrNamesBuilder is not null)
            {
                allOrNames = allOrNamesBuilder.Build();
            }
            return allOrNames;
        }
    }
}
