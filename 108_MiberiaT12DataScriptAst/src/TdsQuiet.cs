/*
 * Represents a quiet statement as an immutable syntax-tree node with five children in source
 * order: an optional point operator, an optional set keyword, the required quiet keyword, an
 * optional on-or-off keyword and an optional all keyword. The validating constructors reject a
 * null quiet keyword, GetSlot exposes the children by index, and the nested serializer writes and
 * reads them in that same order. New instances come from TdsEmit, either through Copy, which takes
 * one nullable flag per optional member, through Replace, or through the Builder, whose flags are
 * passed to Copy when it wraps an existing node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Ast;

[ExcludeFromCodeCoverage]
public partial class TdsQuiet : TdsStatWithOnOrOFF, ITdsScriptTopLevelStatement
{
    /// <summary>
    /// Holds "Quiet", which MemberValidation reports as the missing parameter name.
    /// </summary>
    public const string NodeName = nameof(Quiet);
    /// <summary>
    /// Filled on the first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Returned as the Key of the nested serializer.
    /// </summary>
    private const long uniqueKey = 639276723738690091L;
    [Zenletia.Common.AST.Compound.After("Set")]
    public TdsKeyword Quiet; // Is never missing, so can never be error node
    [Last]
    public Option<TdsKeyword> All;

    /// <summary>
    /// Throws ArgumentNullException naming Quiet when the quiet keyword is null and otherwise
    /// returns true, so the constructors can call it inside a conditional expression that runs
    /// before the base constructor while passing point through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation
        (TdsKeyword quiet)
    {
        string missingParameterName = null;
        if (quiet is null) missingParameterName = $"{NodeName}";

        if (!(missingParameterName is null))
            throw new ArgumentNullException(missingParameterName,
                $"{nameof(TdsQuiet)} must not contain null members.");

        return true;
    }

    /// <summary>
    /// Validating entry point; when MemberValidation returns, the ternary yields point, and the
    /// trailing 0 selects the non-validating filler constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsQuiet(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword quiet, Option<TdsKeyword> onOrOff, Option<TdsKeyword> all) : this(MemberValidation(quiet) ? point : default, set, quiet, onOrOff, all, 0) { }

    [ExcludeFromCodeCoverage]
    internal TdsQuiet(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword quiet, Option<TdsKeyword> onOrOff, Option<TdsKeyword> all, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(quiet) ? point : default, set, quiet, onOrOff, all) { }

    /// <summary>
    /// Stores the members without validation; the unused int only tells this overload apart, and
    /// the serializer's CreateObject calls it directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsQuiet
    (Option<TdsOperator> point
        , Option<TdsKeyword> set
        , TdsKeyword quiet
        , Option<TdsKeyword> onOrOff
        , Option<TdsKeyword> all, int __filler)
        : base(point, set, onOrOff, 0)
    {
        this.Quiet = quiet;
        this.All = all;
    }

    /// <summary>
    /// Location-carrying variant that the validating internal overload reaches after
    /// MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsQuiet
    (ref LocationInfo locationInfo, Option<TdsOperator> point
        , Option<TdsKeyword> set
        , TdsKeyword quiet
        , Option<TdsKeyword> onOrOff
        , Option<TdsKeyword> all)
        : base(ref locationInfo, point
            , set
            , onOrOff)
    {
        this.Quiet = quiet;
        this.All = all;
    }

    [ExcludeFromCodeCoverage]
    protected TdsQuiet
    (ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// NodeFactory uses this to build an error node from raw text; no children are assigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdsQuiet(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Builds an error node at a location, always passing true for isError; NodeFactory uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdsQuiet(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }


    [ExcludeFromCodeCoverage]
    protected TdsQuiet(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return TdsConstants.Quiet; }
    }

    /// <summary>
    /// Maps indexes 0 to 4 onto Point, Set, Quiet, OnOrOff and All in source order; the optional
    /// members fill the slot through their own Fill and the required keyword goes in directly. Any
    /// other index throws, so SlotCount must stay 5.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return Point.Fill(ref slot);
            case 1: return Set.Fill(ref slot);
            case 2: return slot.Fill(Quiet);
            case 3: return OnOrOff.Fill(ref slot);
            case 4: return All.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 5;

    [ExcludeFromCodeCoverage]
    public static Factory<TdsQuiet, Builder> Factory => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdsQuiet, Builder>
    {
        protected override TdsQuiet CreateErrorNode(ref LocationInfo location)
        {
            return new TdsQuiet(ref location);
        }

        protected override TdsQuiet CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdsQuiet(text);
        }

        public override Builder CreateBuilder(TdsQuiet node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// The Export attribute lets MEF composition find this class as an ISerializerDelegate.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdsQuiet>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// The write order must match the read order in CreateObject: point, set, quiet, on-or-off,
        /// all.
        /// </summary>
        protected override void WriteChildren(TdsQuiet node, SerializerContext ctx)
        {
            node.Point.Serialize(ctx);
            node.Set.Serialize(ctx);

            ctx.Write(node.Quiet);

            node.OnOrOff.Serialize(ctx);
            node.All.Serialize(ctx);
        }

        protected override TdsQuiet CreateObject(SerializerContext ctx)
        {
            // Reads the five children in write order and uses the filler constructor, so
            // deserialized nodes skip MemberValidation.
            return new TdsQuiet(Option<TdsOperator>.Read(ctx), Option<TdsKeyword>.Read(ctx), (TdsKeyword)ctx.Read(), Option<TdsKeyword>.Read(ctx), Option<TdsKeyword>.Read(ctx), 0);
        }
    }

    /// <summary>
    /// These base-class copy hooks forward to Copy with null for every member the base type does
    /// not know, so those members keep their current values.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override TdsStatWithOnOrOFF CopyStatWithOnOrOFF
        (bool? point, bool? set, bool? onOrOff, ICopyTrackerTokenSource trackerTokenSource)
    {
        return Copy(point, set, onOrOff, null, trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    protected override TdsStatWithSet CopyStatWithSet
        (bool? point
            , bool? set, ICopyTrackerTokenSource trackerTokenSource)
    {
        return Copy
        (point
            , set, null,
            null
            , trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    protected override TdsStatWithPoint CopyStatWithPoint
        (bool? point, ICopyTrackerTokenSource trackerTokenSource)
    {
        return Copy
        (point, null,
            null
            , null,
            trackerTokenSource);
    }

    /// <summary>
    /// For each nullable flag, null keeps the current member, true puts in a fresh keyword or
    /// operator token, and false empties it. For example, Copy(set: false) returns a node with the
    /// same Point, Quiet, OnOrOff and All but no Set. Quiet is always kept, and the new node is
    /// registered with TrackCopy before it is returned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsQuiet Copy
        (bool? point = default, bool? set = default, bool? onOrOff = default, bool? all = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var node = TdsEmit.Instance.CreateQuiet
        (point.HasValue ? (point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : (Option<TdsOperator>)Option.Empty) : Point
            , set.HasValue ? (set.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Set : (Option<TdsKeyword>)Option.Empty) : Set
            , Quiet
            , onOrOff.HasValue ? (onOrOff.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.OnOrOff : (Option<TdsKeyword>)Option.Empty) : OnOrOff
            , all.HasValue ? (all.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.All : (Option<TdsKeyword>)Option.Empty) : All);
        TrackCopy(node, trackerTokenSource);
        return node;
    }

    /// <summary>
    /// Rebuilds the node from each child after the replacer context has been applied to it, in slot
    /// order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return TdsEmit.Instance.
            CreateQuiet
            (ctx.Apply<TdsOperator>(Point), ctx.Apply<TdsKeyword>(Set), ctx.Apply<TdsKeyword>(Quiet), ctx.Apply<TdsKeyword>(OnOrOff), ctx.Apply<TdsKeyword>(All));
    }

    /// <summary>
    /// Collects nullable flags for the optional members only; the quiet keyword cannot be set here
    /// and comes either from the origin or from TdsEmit.Quiet.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsQuiet>
    {
        /// <summary>
        /// A flag becomes true only for a member the origin has; for a member the origin lacks the
        /// flag stays null, which Copy reads as keeping the current, empty value.
        /// </summary>
        public Builder(TdsQuiet origin = null) : base(origin)
        {
            if (!(origin is null))
            {
                if (origin.Point.HasValue)
                {
                    this.point = origin.Point.HasValue;
                }

                if (origin.Set.HasValue)
                {
                    this.set = origin.Set.HasValue;
                }

                if (origin.OnOrOff.HasValue)
                {
                    this.onOrOff = origin.OnOrOff.HasValue;
                }

                if (origin.All.HasValue)
                {
                    this.all = origin.All.HasValue;
                }
            }
        }

        private bool? point;

        private bool? set;

        private bool? onOrOff;

        private bool? all;

        public override int TypeId
        {
            get { return TdsConstants.Quiet; }
        }

        public bool? Point
        {
            get { return this.point; }
            // Every flag setter marks the builder as modified so the change is picked up at build
            // time.
            set
            {
                this.point = value;
                SetModified();
            }
        }

        public bool? Set
        {
            get { return this.set; }
            set
            {
                this.set = value;
                SetModified();
            }
        }

        public bool? OnOrOff
        {
            get { return this.onOrOff; }
            set
            {
                this.onOrOff = value;
                SetModified();
            }
        }

        public bool? All
        {
            get { return this.all; }
            set
            {
                this.all = value;
                SetModified();
            }
        }

        /// <summary>
        /// With an origin, the flags go through Copy; without one, TdsEmit.Quiet builds the node
        /// from the flags and Comments, and an ArgumentNullException from it is rethrown as the
        /// builder's missing-member exception.
        /// </summary>
        protected override TdsQuiet BuildImpl()
        {
            if (!(Origin is null))
            {
                return Origin
                    .Copy(point, set,onOrOff, all, this.CopyTrackerToken);
            }

            try
            {
                return TdsEmit.Instance.Quiet( (point), (set), (onOrOff), (all), Comments);
            }
            catch (ArgumentNullException nullEx)
            {
                throw GetMissingMemberException(nullEx);
            }
        }
    }
}
