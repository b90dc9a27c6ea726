/*
 * Models a syntax node made of three keywords followed by a parenthesized, comma-separated pair of
 * names: the start and end columns of a system-time period. It extends the ANSI period node. The
 * three keywords live in the base class, and this class adds the punctuators and columns and
 * exposes all eight children to generic tree walking through GetSlot in fixed source order. New
 * nodes come from TSqlEmit, either directly, through Copy and Replace, or through the nested
 * Builder, which lets only the two column names change. The nested Serializer writes the eight
 * children and reads them back in that same order.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast;

#nullable restore
/// <summary>
/// The five children declared here are readonly fields set once in a constructor, so changing a
/// node means producing a new one through Copy, Replace or Builder.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public class TSqlPeriodSystemTime : SqlPeriodSystemTime, ITSqlAst
{
    /// <summary>
    /// Hides the base key. The Serializer reports this value as its Key, so it identifies this
    /// type's serialized form.
    /// </summary>
    new const long uniqueKey = 639276723842232873L;

    /// <summary>
    /// Supplies error nodes and builders for this type to the generic AST machinery. Both
    /// CreateErrorNode overloads map straight onto the matching constructors below.
    /// </summary>
    new class NodeFactory : Zenletia.Common.AST.Factory<TSqlPeriodSystemTime, TSqlPeriodSystemTime.Builder>
    {
        protected override TSqlPeriodSystemTime CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
        {
            return new TSqlPeriodSystemTime(ref location);
        }

        protected override TSqlPeriodSystemTime CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        {
            return new TSqlPeriodSystemTime(text);
        }

        public override TSqlPeriodSystemTime.Builder CreateBuilder(TSqlPeriodSystemTime node)
        {
            return new TSqlPeriodSystemTime.Builder(node);
        }

    }

    /// <summary>
    /// Created by the Factory property on first access and reused afterwards.
    /// </summary>
    new static NodeFactory factory;
    /// <summary>
    /// Reading TSqlLanguageServices.InitToken in this static initializer makes that class
    /// initialize before this type is used.
    /// </summary>
    new static readonly Nil InitToken = TSqlLanguageServices.InitToken;

    public readonly SqlPunctuator Lpar;
    public readonly SqlName SystemStartTimeColumn;
    public readonly SqlPunctuator Comma;
    public readonly SqlName SystemEndTimeColumn;
    public readonly SqlPunctuator Rpar;

    public new const string NodeName = "PeriodSystemTime";

    /// <summary>
    /// MemberValidation throws ArgumentNullException naming the first null member, otherwise it
    /// returns true so period passes through unchanged. The trailing 0 selects the protected
    /// overload, which does no checks of its own.
    /// </summary>
    internal TSqlPeriodSystemTime(SqlKeyword period, SqlKeyword @for, SqlKeyword systemTime, SqlPunctuator lpar, SqlName systemStartTimeColumn, SqlPunctuator comma, SqlName systemEndTimeColumn, SqlPunctuator rpar)
        : this(MemberValidation(period, @for, systemTime, lpar, systemStartTimeColumn, comma, systemEndTimeColumn, rpar)? period : null, @for, systemTime, lpar, systemStartTimeColumn, comma, systemEndTimeColumn, rpar, 0)
    { }

    /// <summary>
    /// Checks members in source order and reports only the first null one. For example, with both
    /// columns null the exception names SystemStartTimeColumn. It returns true only so it can sit
    /// inside a constructor-chaining expression.
    /// </summary>
    static bool MemberValidation(SqlKeyword period, SqlKeyword @for, SqlKeyword systemTime, SqlPunctuator lpar, SqlName systemStartTimeColumn, SqlPunctuator comma, SqlName systemEndTimeColumn, SqlPunctuator rpar)
    {
        var name =
            period == null? "Period" :
            @for == null? "For" :
            systemTime == null? "SystemTime" :
            lpar == null? "Lpar" :
            systemStartTimeColumn == null? "SystemStartTimeColumn" :
            comma == null? "Comma" :
            systemEndTimeColumn == null? "SystemEndTimeColumn" :
            rpar == null? "Rpar" : null;
        if (name != null){ throw new System.ArgumentNullException(name, "TSqlPeriodSystemTime must not contain null members."); }
        return true;
    }

    /// <summary>
    /// Does no null checks. The __filler argument gives this overload a signature distinct from the
    /// internal one above, and the Serializer calls it directly.
    /// </summary>
    protected TSqlPeriodSystemTime(SqlKeyword period, SqlKeyword @for, SqlKeyword systemTime, SqlPunctuator lpar, SqlName systemStartTimeColumn, SqlPunctuator comma, SqlName systemEndTimeColumn, SqlPunctuator rpar, int __filler)
        : base(period, @for, systemTime, 0)
    {
        // Touching InitToken makes sure this type's static initializer, and so
        // TSqlLanguageServices', has run before any node exists. Every constructor does this,
        // directly or by chaining.
        _ = InitToken;
        this.Lpar = lpar;
        this.SystemStartTimeColumn = systemStartTimeColumn;
        this.Comma = comma;
        this.SystemEndTimeColumn = systemEndTimeColumn;
        this.Rpar = rpar;
    }

    /// <summary>
    /// Same validation as the first constructor, but it also passes location information to the
    /// base.
    /// </summary>
    internal TSqlPeriodSystemTime(SqlKeyword period, SqlKeyword @for, SqlKeyword systemTime, SqlPunctuator lpar, SqlName systemStartTimeColumn, SqlPunctuator comma, SqlName systemEndTimeColumn, SqlPunctuator rpar, ref Zenletia.Common.AST.LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(period, @for, systemTime, lpar, systemStartTimeColumn, comma, systemEndTimeColumn, rpar)? period : null, @for, systemTime, lpar, systemStartTimeColumn, comma, systemEndTimeColumn, rpar)
    { }

    protected TSqlPeriodSystemTime(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword period, SqlKeyword @for, SqlKeyword systemTime, SqlPunctuator lpar, SqlName systemStartTimeColumn, SqlPunctuator comma, SqlName systemEndTimeColumn, SqlPunctuator rpar)
        : base(ref locationInfo, period, @for, systemTime)
    {
        _ = InitToken;
        this.Lpar = lpar;
        this.SystemStartTimeColumn = systemStartTimeColumn;
        this.Comma = comma;
        this.SystemEndTimeColumn = systemEndTimeColumn;
        this.Rpar = rpar;
    }

    /// <summary>
    /// Forwards isError to the base so a caller can build a node with a location and choose whether
    /// it is an error.
    /// </summary>
    protected TSqlPeriodSystemTime(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    /// <summary>
    /// NodeFactory uses this for error nodes built from raw text. The five fields declared here
    /// stay null.
    /// </summary>
    protected internal TSqlPeriodSystemTime(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Always passes true as the error flag. NodeFactory uses it for error nodes with a known
    /// location, and the five children stay null.
    /// </summary>
    protected internal TSqlPeriodSystemTime(ref Zenletia.Common.AST.LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    protected TSqlPeriodSystemTime(Zenletia.Common.AST.PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Same id the Builder returns from TypeId, both TSqlConstants.PeriodSystemTime.
    /// </summary>
    protected override int AstType{ get{ return TSqlConstants.PeriodSystemTime; } }

    /// <summary>
    /// Order mirrors the source text: 0–2 are the inherited keywords, 3 the opening parenthesis, 4
    /// the start column, 5 the comma, 6 the end column and 7 the closing parenthesis. Any other
    /// index throws, matching SlotCount.
    /// </summary>
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(this.Period);
            case 1: return slot.Fill(this.For);
            case 2: return slot.Fill(this.SystemTime);
            case 3: return slot.Fill(this.Lpar);
            case 4: return slot.Fill(this.SystemStartTimeColumn);
            case 5: return slot.Fill(this.Comma);
            case 6: return slot.Fill(this.SystemEndTimeColumn);
            case 7: return slot.Fill(this.Rpar);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    /// Must equal the number of cases GetSlot handles. Adding a child means updating this together
    /// with GetSlot, Replace, Copy and the Serializer.
    /// </summary>
    protected override int SlotCount{ get { return 8; } }

    /// <summary>
    /// Builds the NodeFactory on first access and returns the cached instance afterwards.
    /// </summary>
    public new static Zenletia.Common.AST.Factory<TSqlPeriodSystemTime, TSqlPeriodSystemTime.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    /// <summary>
    /// Lets code holding the base type copy this node. With no column overrides, the copy has the
    /// same children.
    /// </summary>
    protected override SqlPeriodSpecification CopyPeriodSpecification(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
    {
        return this.Copy(trackerTokenSource: trackerTokenSource);
    }

    /// <summary>
    /// A null argument means keep the current value, so a column can't be cleared this way. For
    /// example, Copy(systemEndTimeColumn: x) keeps the start column and swaps only the end. The
    /// keywords and punctuators are always reused from this node.
    /// </summary>
    public TSqlPeriodSystemTime Copy(SqlName systemStartTimeColumn = null, SqlName systemEndTimeColumn = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = TSqlEmit.Instance.CreatePeriodSystemTime(this.Period, this.For, this.SystemTime, this.Lpar, systemStartTimeColumn ?? this.SystemStartTimeColumn, this.Comma, systemEndTimeColumn ?? this.SystemEndTimeColumn, this.Rpar);
        base.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Rebuilds from all eight children after ctx.Apply, not only the two that Copy and Builder can
    /// change.
    /// </summary>
    protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
    {
        return TSqlEmit.Instance.CreatePeriodSystemTime(ctx.Apply(this.Period), ctx.Apply(this.For), ctx.Apply(this.SystemTime), ctx.Apply(this.Lpar), ctx.Apply(this.SystemStartTimeColumn), ctx.Apply(this.Comma), ctx.Apply(this.SystemEndTimeColumn), ctx.Apply(this.Rpar));
    }

    public override Zenletia.Common.AST.LanguageServices Services{ get{ return TSqlLanguageServices.Instance; } }

    /// <summary>
    /// The MEF export makes this serializer discoverable as an ISerializerDelegate through
    /// composition.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer: Compound.CompoundSerializer<TSqlPeriodSystemTime>
    {
        public override long Key{ get{ return TSqlPeriodSystemTime.uniqueKey; } }

        // Added: the first commit's serializer lacks WriteChildren; it writes the members in slot
        // order, as CreateObject reads them back.
        protected override void WriteChildren(TSqlPeriodSystemTime node, SerializerContext ctx)
        {
            ctx.Write(node.Period);
            ctx.Write(node.For);
            ctx.Write(node.SystemTime);
            ctx.Write(node.Lpar);
            ctx.Write(node.SystemStartTimeColumn);
            ctx.Write(node.Comma);
            ctx.Write(node.SystemEndTimeColumn);
            ctx.Write(node.Rpar);
        }

        protected override TSqlPeriodSystemTime CreateObject(SerializerContext ctx)
        {
            // Reads the children in the order WriteChildren wrote them, so the casts must follow
            // that order. The 0 argument picks the protected constructor, so MemberValidation is
            // not applied here.
            return new TSqlPeriodSystemTime((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
        }
    }    

    /// <summary>
    /// Tracks only the two column names. The keywords and punctuators come from Origin when
    /// copying, or from TSqlEmit when building from scratch.
    /// </summary>
    public new class Builder: Zenletia.Common.AST.CompoundBuilder<TSqlPeriodSystemTime>
    {
        Zenletia.Common.AST.BaseBuilder.Member<SqlName> systemStartTimeColumn;
        Zenletia.Common.AST.BaseBuilder.Member<SqlName> systemEndTimeColumn;

        /// <summary>
        /// With an origin, both members are seeded from it so unchanged columns carry over. Without
        /// one, they are left at their defaults.
        /// </summary>
        public Builder(TSqlPeriodSystemTime origin = null) : base(origin)
        {
            if (origin != null)
            {
                this.systemStartTimeColumn.Value = origin.SystemStartTimeColumn;
                this.systemEndTimeColumn.Value = origin.SystemEndTimeColumn;
            }
        }

        public override int TypeId{ get{ return TSqlConstants.PeriodSystemTime; } }

        public SqlName SystemStartTimeColumn
        {
            get { return this.systemStartTimeColumn.Value; }
            // Null is rejected here, so a member can stay unset only by never being assigned.
            set { this.systemStartTimeColumn.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "SystemStartTimeColumn value can't be null."), this); }
        }

        /// <summary>
        /// Hands the member by reference to GetBuilder, so the builder obtained through factory is
        /// tied to this slot.
        /// </summary>
        public TBuilder GetSystemStartTimeColumnBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TNode: SqlName
            where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.systemStartTimeColumn);
        }

        public void SetSystemStartTimeColumnBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
            where TNode: SqlName
        {
            this.systemStartTimeColumn.SetBuilder(builder, this);
        }

        public Zenletia.Common.AST.MemberProxy<SqlName> GetSystemStartTimeColumnSlot()
        {
            // The ref-returning lambda lets the proxy reach the systemStartTimeColumn field itself
            // rather than a copy of it.
            return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<TSqlPeriodSystemTime.Builder, SqlName>(this, stateMembers => ref stateMembers.systemStartTimeColumn);
        }

        /// <summary>
        /// Mirrors the start column accessors above for the end column.
        /// </summary>
        public SqlName SystemEndTimeColumn
        {
            get { return this.systemEndTimeColumn.Value; }
            set { this.systemEndTimeColumn.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "SystemEndTimeColumn value can't be null."), this); }
        }

        public TBuilder GetSystemEndTimeColumnBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TNode: SqlName
            where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.systemEndTimeColumn);
        }

        public void SetSystemEndTimeColumnBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
            where TNode: SqlName
        {
            this.systemEndTimeColumn.SetBuilder(builder, this);
        }

        public Zenletia.Common.AST.MemberProxy<SqlName> GetSystemEndTimeColumnSlot()
        {
            return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<TSqlPeriodSystemTime.Builder, SqlName>(this, stateMembers => ref stateMembers.systemEndTimeColumn);
        }

        /// <summary>
        /// With an Origin the result is a Copy, and since Copy treats a null column as keep the
        /// original, an unset member keeps the origin's value. Otherwise TSqlEmit builds the whole
        /// node from the two columns and the collected comments. Any ArgumentNullException is
        /// turned into a missing-member error through GetMissingMemberException.
        /// </summary>
        protected override TSqlPeriodSystemTime BuildImpl()
        {
            TSqlPeriodSystemTime result;
            if(base.Origin != null)
            {
                result = base.Origin.Copy(this.systemStartTimeColumn.GetValue(), this.systemEndTimeColumn.GetValue(), this.CopyTrackerToken);
            }
            else
            {
                try
                {
                    result = TSqlEmit.Instance.PeriodSystemTime(this.systemStartTimeColumn.GetValue(), this.systemEndTimeColumn.GetValue(), this.Comments);
                }
                catch(System.ArgumentNullException exception)
                {
                    throw this.GetMissingMemberException(exception);
                }
            }

            return result;
        }
    }
}
