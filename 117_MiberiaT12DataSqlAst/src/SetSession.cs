/*
 * Defines two immutable syntax-tree nodes for session-setting statements. One holds a set-session
 * prefix, a keyword, an assignment operator and a calendar value. The other holds a prefix, a
 * keyword and a collation value. Each node null-checks its members in its internal constructors,
 * exposes them by index through GetSlot and SlotCount, and produces changed versions through
 * TdEmit in Copy and Replace rather than mutating itself. A nested Builder tracks edits to the
 * replaceable members and, in BuildImpl, either copies its origin node with those edits or asks
 * TdEmit for a fresh node. A nested Serializer writes the members in slot order and reads them
 * back in that same order, and NodeFactory supplies error nodes and builders.
 */
namespace Miberia.T12Data.Sql.Ast;

/// <summary>
/// Node for a calendar assignment with four read-only members in a fixed order; Copy can swap only
/// SetSession and CalendarName, while Replace can substitute all four.
/// </summary>
public class TdSetSessionCalendar : Miberia.AnsiSql.AST.SqlStat, Miberia.AnsiSql.AST.ISqlTopLevelStatement, Miberia.AnsiSql.AST.ISqlStatement, Zenletia.Common.AST.IStatement, Zenletia.Common.AST.IAst, Zenletia.Common.AST.ILocatable, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Miberia.AnsiSql.AST.ISqlCompound, Zenletia.Common.AST.ICompound, Miberia.AnsiSql.AST.ISql, SnowFlake.Common.Script.Ast.IScriptTopLevelElement, IT12DataAst
{
    /// <summary>
    /// The declaration order of these four fields is the order used by GetSlot indices 0 to 3, by
    /// the serializer, and by every constructor argument list.
    /// </summary>
    public readonly Miberia.AnsiSql.AST.SqlSetSessionAbstract SetSession;
    public readonly TdKeyword Calendar;
    public readonly Miberia.AnsiSql.AST.SqlOperator Assign;
    public readonly TdCalendarValueKeyword CalendarName;
    public const string NodeName = "SetSessionCalendar";
    /// <summary>
    /// Stays null until the Factory property is first read.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Returned by Serializer.Key; the collation node below returns a different constant.
    /// </summary>
    private const long uniqueKey = 639276723623880179L;

    /// <summary>
    /// MemberValidation runs inside the this(...) argument list, so a null member throws before any
    /// field is assigned. Validation either returns true or throws, so the conditional always
    /// passes setSession through unchanged, and the trailing 0 selects the overload that does no
    /// checking.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdSetSessionCalendar(global::Miberia.AnsiSql.AST.SqlSetSessionAbstract setSession, TdKeyword calendar, global::Miberia.AnsiSql.AST.SqlOperator assign, TdCalendarValueKeyword calendarName)
        : this(MemberValidation(setSession, calendar, assign, calendarName) ? setSession : null, calendar, assign, calendarName, 0)
    {
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlSetSessionAbstract setSession, TdKeyword calendar, global::Miberia.AnsiSql.AST.SqlOperator assign, TdCalendarValueKeyword calendarName)
    {
        // Only the first null in declaration order is reported: with both calendar and
        // calendarName null, the exception names Calendar.
        var pName = setSession is null ? "SetSession" : calendar is null ? "Calendar" : assign is null ? "Assign" : calendarName is null ? "CalendarName" : null;
        if (pName is not null)
        {
            throw new global::System.ArgumentNullException(pName, "TdSetSessionCalendar must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The unused __filler argument is what distinguishes this overload from the validating one.
    /// Serializer.CreateObject calls it directly, so members read back from a stream are not
    /// null-checked.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdSetSessionCalendar(global::Miberia.AnsiSql.AST.SqlSetSessionAbstract setSession, TdKeyword calendar, global::Miberia.AnsiSql.AST.SqlOperator assign, TdCalendarValueKeyword calendarName, int __filler) : base(0)
    {
        // Reading InitToken makes sure the static initializer, which pulls
        // TdLanguageServices.InitToken, has run before the instance is used; the value itself is
        // discarded.
        _ = InitToken;

        this.SetSession = setSession;
        this.Calendar = calendar;
        this.Assign = assign;
        this.CalendarName = calendarName;
    }

    /// <summary>
    /// Validates like the first internal constructor, then forwards locationInfo by reference to
    /// the located overload. That overload takes locationInfo as its first parameter, which is what
    /// keeps the two signatures apart.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdSetSessionCalendar(global::Miberia.AnsiSql.AST.SqlSetSessionAbstract setSession, TdKeyword calendar, global::Miberia.AnsiSql.AST.SqlOperator assign, TdCalendarValueKeyword calendarName, ref global::Zenletia.Common.AST.LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(setSession, calendar, assign, calendarName) ? setSession : null, calendar, assign, calendarName)
    {
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdSetSessionCalendar(ref global::Zenletia.Common.AST.LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlSetSessionAbstract setSession, TdKeyword calendar, global::Miberia.AnsiSql.AST.SqlOperator assign, TdCalendarValueKeyword calendarName)
        : base(ref locationInfo, false)
    {
        _ = InitToken;

        this.SetSession = setSession;
        this.Calendar = calendar;
        this.Assign = assign;
        this.CalendarName = calendarName;
    }

    /// <summary>
    /// Lets a derived type choose the error flag itself; no members are assigned, so all four
    /// fields stay null.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdSetSessionCalendar(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        _ = InitToken;

    }

    /// <summary>
    /// Error-node constructor from raw text atoms, used by NodeFactory; members stay null, so code
    /// reading them on such a node must expect null.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdSetSessionCalendar(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text)
    {
        _ = InitToken;

    }

    /// <summary>
    /// Error-node constructor used by NodeFactory: it passes true as the error flag and leaves
    /// every member null.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdSetSessionCalendar(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        _ = InitToken;

    }

    /// <summary>
    /// Wraps a single atom and, like the other constructors without member arguments, leaves all
    /// four fields null.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdSetSessionCalendar(global::Zenletia.Common.AST.PlainAtom node) : base(node)
    {
        _ = InitToken;

    }

    /// <summary>
    /// The same TdConstants value is returned by Builder.TypeId.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return global::Miberia.T12Data.Sql.Ast.TdConstants.SetSessionCalendar; } }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
    {
        // Index 0 is SetSession through index 3, which is CalendarName; SlotCount must stay 4 to
        // match, and any other index throws ArgumentException.
        switch (index)
        {
            case 0: return slot.Fill(this.SetSession);
            case 1: return slot.Fill(this.Calendar);
            case 2: return slot.Fill(this.Assign);
            case 3: return slot.Fill(this.CalendarName);
            default: throw new global::System.ArgumentException("Index out of bounds");
        }
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 4; } }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static global::Zenletia.Common.AST.Factory<TdSetSessionCalendar, Builder> Factory
    {
        get
        {
            // The ??= assignment creates the NodeFactory on the first read and returns the stored
            // instance after that.
            return factory ??= new NodeFactory();
        }
    }

    /// <summary>
    /// Null arguments mean "keep the current value", so Copy cannot clear a member, and Calendar
    /// and Assign always come from this node. For example, Copy(calendarName: x) yields a node with
    /// this SetSession, Calendar and Assign plus x.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdSetSessionCalendar Copy(global::Miberia.AnsiSql.AST.SqlSetSessionAbstract setSession = null, TdCalendarValueKeyword calendarName = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.CreateSetSessionCalendar(setSession ?? SetSession, this.Calendar, this.Assign, calendarName ?? CalendarName);
        // Records the new node against this one; Builder.BuildImpl passes its CopyTrackerToken
        // here, and other callers may pass null.
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // Runs ctx.Apply over every member in slot order and builds a new node from the results
        // through TdEmit.
        return TdEmit.Instance.CreateSetSessionCalendar(ctx.Apply(this.SetSession), ctx.Apply(this.Calendar), ctx.Apply(this.Assign), ctx.Apply(this.CalendarName));
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override global::Zenletia.Common.AST.LanguageServices Services { get { return TdLanguageServices.Instance; } }

    /// <summary>
    /// Initialized from TdLanguageServices.InitToken along with the type's other static fields;
    /// constructors only read it.
    /// </summary>
    private static readonly global::Zenletia.Common.Nil InitToken = Miberia.T12Data.Sql.Ast.TdLanguageServices.InitToken;

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : global::Zenletia.Common.AST.Factory<TdSetSessionCalendar, Builder>
    {
        protected override TdSetSessionCalendar CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
        {
            return new TdSetSessionCalendar(ref location);
        }
        protected override TdSetSessionCalendar CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
        {
            return new TdSetSessionCalendar(text);
        }

        public override Builder CreateBuilder(TdSetSessionCalendar node)
        {
            return new Builder(node);
        }
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.ComponentModel.Composition.ExportAttribute(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<TdSetSessionCalendar>
    {
        public override long Key
        {
            get { return TdSetSessionCalendar.uniqueKey; }
        }
        protected override void WriteChildren(TdSetSessionCalendar node, global::Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // The write order must match the read order in CreateObject: SetSession, Calendar,
            // Assign, CalendarName.
            ctx.Write<global::Miberia.AnsiSql.AST.SqlSetSessionAbstract>(node.SetSession);
            ctx.Write<TdKeyword>(node.Calendar);
            ctx.Write<global::Miberia.AnsiSql.AST.SqlOperator>(node.Assign);
            ctx.Write<TdCalendarValueKeyword>(node.CalendarName);
        }

        protected override TdSetSessionCalendar CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Each Read is cast to the type written at the same position, then passed to the
            // constructor that performs no null check.
            return new TdSetSessionCalendar((global::Miberia.AnsiSql.AST.SqlSetSessionAbstract)ctx.Read(), (TdKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlOperator)ctx.Read(), (TdCalendarValueKeyword)ctx.Read(), 0);
        }
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new class Builder : global::Zenletia.Common.AST.CompoundBuilder<TdSetSessionCalendar>
    {
        /// <summary>
        /// Holds either a node set directly or a builder attached through SetSetSessionBuilder or
        /// GetSetSessionBuilder; BuildImpl reads it with GetValue.
        /// </summary>
        private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlSetSessionAbstract> setSession;
        private TdCalendarValueKeyword calendarName;

        public Builder(TdSetSessionCalendar origin = null)
            : base(origin)
        {
            // Seeding from the origin means untouched members pass the origin's own values back
            // into Copy.
            if (origin is not null)
            {
                this.setSession.Value = origin.SetSession;
                this.calendarName = origin.CalendarName;
            }
        }
        public override int TypeId { get { return TdConstants.SetSessionCalendar; } }

        public global::Miberia.AnsiSql.AST.SqlSetSessionAbstract SetSession
        {
            get { return this.setSession.Value; }
            set
            {
                // Null is rejected even when the builder has an origin, unlike the CalendarName
                // setter.
                this.setSession.SetValue(value ?? throw new global::System.ArgumentNullException(nameof(value), $"{nameof(this.SetSession)} value can't be null."), this);
            }
        }

        public TBuilder GetSetSessionBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlSetSessionAbstract where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
        {
            // The member is passed by ref so the base helper can store the builder it produces in
            // this builder's setSession field.
            return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<global::Miberia.AnsiSql.AST.SqlSetSessionAbstract, TNode, TBuilder>(factory, ref this.setSession);
        }
        public void SetSetSessionBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlSetSessionAbstract
        {
            this.setSession.SetBuilder(builder, this);
        }

        public global::Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlSetSessionAbstract> GetSetSessionSlot()
        {
            // The static lambda returns the field by reference, letting the proxy reach this
            // builder's setSession member without capturing any state.
            return global::Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, static builder => ref builder.setSession);
        }
        public TdCalendarValueKeyword CalendarName
        {
            get
            {
                return this.calendarName;
            }
            set
            {
                // Null is accepted only when there is an origin: BuildImpl then passes null to
                // Copy, which keeps the origin's CalendarName. Without an origin, null throws at
                // once.
                if (this.Origin is null && value is null) throw new global::System.ArgumentNullException(nameof(value), $"{nameof(this.CalendarName)} value can't be null.");
                this.calendarName = value;
                // Marks the builder as modified on every assignment, even when the value is
                // unchanged.
                this.SetModified();
            }
        }

        protected override TdSetSessionCalendar BuildImpl()
        {
            // With an origin, the result is a tracked copy of it in which any null member falls
            // back to the origin's value.
            if (this.Origin is not null)
            {
                return Origin.Copy(setSession.GetValue(), calendarName, CopyTrackerToken);
            }
            try
            {
                // Without an origin, TdEmit builds the node from scratch with the builder's
                // Comments. A member that was never set surfaces as ArgumentNullException, which
                // is rethrown as the exception from GetMissingMemberException.
                return global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.SetSessionCalendar(setSession.GetValue(), calendarName, Comments);
            }
            catch (global::System.ArgumentNullException e)
            {
                throw this.GetMissingMemberException(e);
            }
        }
    }
}

/// <summary>
/// Three-member counterpart of the calendar node: SetSession, the Collation keyword and the
/// CollationSequence value, with no assignment operator between them.
/// </summary>
public class TdSetSessionCollation : Miberia.AnsiSql.AST.SqlStat, Miberia.AnsiSql.AST.ISqlTopLevelStatement, Miberia.AnsiSql.AST.ISqlStatement, Zenletia.Common.AST.IStatement, Zenletia.Common.AST.IAst, Zenletia.Common.AST.ILocatable, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Miberia.AnsiSql.AST.ISqlCompound, Zenletia.Common.AST.ICompound, Miberia.AnsiSql.AST.ISql, SnowFlake.Common.Script.Ast.IScriptTopLevelElement, IT12DataAst
{
    public readonly Miberia.AnsiSql.AST.SqlSetSessionAbstract SetSession;
    public readonly Miberia.AnsiSql.AST.SqlKeyword Collation;
    public readonly TdCollationValueKeyword CollationSequence;
    public const string NodeName = "SetSessionCollation";
    private static NodeFactory factory;
    /// <summary>
    /// Returned by this type's Serializer.Key; it differs from the calendar node's constant.
    /// </summary>
    private const long uniqueKey = 639276723623881373L;

    /// <summary>
    /// As with the calendar node, validation throws before any field is set, and the trailing 0
    /// picks the overload that does no checking.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdSetSessionCollation(global::Miberia.AnsiSql.AST.SqlSetSessionAbstract setSession, global::Miberia.AnsiSql.AST.SqlKeyword collation, TdCollationValueKeyword collationSequence)
        : this(MemberValidation(setSession, collation, collationSequence) ? setSession : null, collation, collationSequence, 0)
    {
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlSetSessionAbstract setSession, global::Miberia.AnsiSql.AST.SqlKeyword collation, TdCollationValueKeyword collationSequence)
    {
        // Reports only the first null in order: with both collation and collationSequence null,
        // the exception names Collation.
        var pName = setSession is null ? "SetSession" : collation is null ? "Collation" : collationSequence is null ? "CollationSequence" : null;
        if (pName is not null)
        {
            throw new global::System.ArgumentNullException(pName, "TdSetSessionCollation must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Called directly by Serializer.CreateObject, so nodes read back here are not null-checked.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdSetSessionCollation(global::Miberia.AnsiSql.AST.SqlSetSessionAbstract setSession, global::Miberia.AnsiSql.AST.SqlKeyword collation, TdCollationValueKeyword collationSequence, int __filler) : base(0)
    {
        _ = InitToken;

        this.SetSession = setSession;
        this.Collation = collation;
        this.CollationSequence = collationSequence;
    }

    /// <summary>
    /// Validates, then forwards to the located overload, whose locationInfo-first signature keeps
    /// it distinct from this one.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdSetSessionCollation(global::Miberia.AnsiSql.AST.SqlSetSessionAbstract setSession, global::Miberia.AnsiSql.AST.SqlKeyword collation, TdCollationValueKeyword collationSequence, ref global::Zenletia.Common.AST.LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(setSession, collation, collationSequence) ? setSession : null, collation, collationSequence)
    {
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdSetSessionCollation(ref global::Zenletia.Common.AST.LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlSetSessionAbstract setSession, global::Miberia.AnsiSql.AST.SqlKeyword collation, TdCollationValueKeyword collationSequence)
        : base(ref locationInfo, false)
    {
        _ = InitToken;

        this.SetSession = setSession;
        this.Collation = collation;
        this.CollationSequence = collationSequence;
    }

    /// <summary>
    /// Members are left null in this and the following member-less constructors; only the error
    /// flag and location or text differ.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdSetSessionCollation(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        _ = InitToken;

    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdSetSessionCollation(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text)
    {
        _ = InitToken;

    }

    /// <summary>
    /// Error-node constructor used by NodeFactory, passing true as the error flag.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdSetSessionCollation(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        _ = InitToken;

    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdSetSessionCollation(global::Zenletia.Common.AST.PlainAtom node) : base(node)
    {
        _ = InitToken;

    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return global::Miberia.T12Data.Sql.Ast.TdConstants.SetSessionCollation; } }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
    {
        // Index 0 is SetSession, 1 Collation and 2 CollationSequence; SlotCount must stay 3, and
        // other indices throw ArgumentException.
        switch (index)
        {
            case 0: return slot.Fill(this.SetSession);
            case 1: return slot.Fill(this.Collation);
            case 2: return slot.Fill(this.CollationSequence);
            default: throw new global::System.ArgumentException("Index out of bounds");
        }
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static global::Zenletia.Common.AST.Factory<TdSetSessionCollation, Builder> Factory
    {
        get
        {
            // Creates the factory on the first read and reuses it afterwards.
            return factory ??= new NodeFactory();
        }
    }

    /// <summary>
    /// Only SetSession and CollationSequence can be swapped, and null keeps the current value;
    /// Collation always comes from this node.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdSetSessionCollation Copy(global::Miberia.AnsiSql.AST.SqlSetSessionAbstract setSession = null, TdCollationValueKeyword collationSequence = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.CreateSetSessionCollation(setSession ?? SetSession, this.Collation, collationSequence ?? CollationSequence);
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // Unlike Copy, all three members, including the Collation keyword, go through ctx.Apply
        // and may be substituted.
        return TdEmit.Instance.CreateSetSessionCollation(ctx.Apply(this.SetSession), ctx.Apply(this.Collation), ctx.Apply(this.CollationSequence));
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override global::Zenletia.Common.AST.LanguageServices Services { get { return TdLanguageServices.Instance; } }

    private static readonly global::Zenletia.Common.Nil InitToken = Miberia.T12Data.Sql.Ast.TdLanguageServices.InitToken;

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : global::Zenletia.Common.AST.Factory<TdSetSessionCollation, Builder>
    {
        protected override TdSetSessionCollation CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
        {
            return new TdSetSessionCollation(ref location);
        }
        protected override TdSetSessionCollation CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
        {
            return new TdSetSessionCollation(text);
        }

        public override Builder CreateBuilder(TdSetSessionCollation node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Found through MEF like the calendar serializer, and keyed by this type's own constant.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.ComponentModel.Composition.ExportAttribute(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<TdSetSessionCollation>
    {
        public override long Key
        {
            get { return TdSetSessionCollation.uniqueKey; }
        }
        protected override void WriteChildren(TdSetSessionCollation node, global::Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Must stay in step with CreateObject: SetSession, Collation, CollationSequence.
            ctx.Write<global::Miberia.AnsiSql.AST.SqlSetSessionAbstract>(node.SetSession);
            ctx.Write<global::Miberia.AnsiSql.AST.SqlKeyword>(node.Collation);
            ctx.Write<TdCollationValueKeyword>(node.CollationSequence);
        }

        protected override TdSetSessionCollation CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Reads the three members back in write order and uses the unchecked constructor.
            return new TdSetSessionCollation((global::Miberia.AnsiSql.AST.SqlSetSessionAbstract)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (TdCollationValueKeyword)ctx.Read(), 0);
        }
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new class Builder : global::Zenletia.Common.AST.CompoundBuilder<TdSetSessionCollation>
    {
        private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlSetSessionAbstract> setSession;
        private TdCollationValueKeyword collationSequence;

        public Builder(TdSetSessionCollation origin = null)
            : base(origin)
        {
            // Seeds the editable members from the origin so unchanged values flow back through
            // Copy.
            if (origin is not null)
            {
                this.setSession.Value = origin.SetSession;
                this.collationSequence = origin.CollationSequence;
            }
        }
        public override int TypeId { get { return TdConstants.SetSessionCollation; } }

        public global::Miberia.AnsiSql.AST.SqlSetSessionAbstract SetSession
        {
            get { return this.setSession.Value; }
            set
            {
                // SetSession never accepts null, with or without an origin.
                this.setSession.SetValue(value ?? throw new global::System.ArgumentNullException(nameof(value), $"{nameof(this.SetSession)} value can't be null."), this);
            }
        }

        public TBuilder GetSetSessionBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlSetSessionAbstract where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<global::Miberia.AnsiSql.AST.SqlSetSessionAbstract, TNode, TBuilder>(factory, ref this.setSession);
        }
        public void SetSetSessionBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlSetSessionAbstract
        {
            this.setSession.SetBuilder(builder, this);
        }

        public global::Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlSetSessionAbstract> GetSetSessionSlot()
        {
            return global::Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, static builder => ref builder.setSession);
        }
        public TdCollationValueKeyword CollationSequence
        {
            get
            {
                return this.collationSequence;
            }
            set
            {
                // Null passes only when an origin exists, where it means "keep the origin's
                // CollationSequence" once Copy runs; with no origin it throws.
                if (this.Origin is null && value is null) throw new global::System.ArgumentNullException(nameof(value), $"{nameof(this.CollationSequence)} value can't be null.");
                this.collationSequence = value;
                this.SetModified();
            }
        }

        protected override TdSetSessionCollation BuildImpl()
        {
            if (this.Origin is not null)
            {
                // Copies the origin, falling back to its values for null members, and tracks the
                // copy with CopyTrackerToken.
                return Origin.Copy(setSession.GetValue(), collationSequence, CopyTrackerToken);
            }
            try
            {
                // Builds a fresh node with the builder's Comments; an unset member is turned into
                // the builder's missing-member exception.
                return global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.SetSessionCollation(setSession.GetValue(), collationSequence, Comments);
            }
            catch (global::System.ArgumentNullException e)
            {
                throw this.GetMissingMemberException(e);
            }
        }
    }
}
