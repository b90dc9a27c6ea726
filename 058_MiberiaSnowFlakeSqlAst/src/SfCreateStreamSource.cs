/*
 * Defines the syntax tree nodes for the source part of a stream-creating statement: an abstract
 * base and two concrete kinds. One kind holds a stage keyword; the other holds a table keyword
 * with an optional external keyword. Each concrete node checks its required members in its
 * internal constructors, exposes its children through numbered slots, and round-trips through an
 * exported serializer that writes and reads children in the same order. Copies and replacements
 * are rebuilt through SfEmit.Instance. A nested Builder either copies its origin node with
 * overrides or asks SfEmit for a fresh node, turning a missing-member ArgumentNullException into
 * its own exception.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.SnowFlake.Sql.Ast;

/// <summary>
/// Parent of all createSource implementations.
/// </summary>
public abstract class SfCreateStreamSource : SfCompound
{
    #region Node runtime information.
    /// <summary>
    /// Each concrete subclass hides this with its own NodeName declared with new.
    /// </summary>
    public const string NodeName = "CreateStreamSource";
    #endregion

    /// <summary>
    /// The int parameter only selects this overload; its value is ignored and 0 is passed on to the
    /// base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfCreateStreamSource(int __filler) : base(0) { }

    [ExcludeFromCodeCoverage]
    protected SfCreateStreamSource(
         ref LocationInfo locationInfo, bool isError
    )
    : base(ref locationInfo, isError) { }
    [ExcludeFromCodeCoverage]
    protected SfCreateStreamSource(
        Sequence<PlainAtom> text
    )
    : base(text) { }
    /// <summary>
    /// Shortcut for an error node at a location, the same as the two-argument overload with isError
    /// true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfCreateStreamSource(ref LocationInfo locationInfo)
    : base(ref locationInfo, isError: true) { }
    [ExcludeFromCodeCoverage]
    protected SfCreateStreamSource(PlainAtom node)
    : base(node) { }
}

/// <summary>
/// Concrete source holding a single stage keyword, exposed as slot 0.
/// </summary>
public class SfCreateStreamSourceStage : SfCreateStreamSource
{
    #region Node runtime information.
    /// <summary>
    /// The internal constructors reject null here, but the protected constructors assign it without
    /// any check.
    /// </summary>
    public readonly SfKeyword Stage;
    public new const string NodeName = "CreateStreamSourceStage";
    #endregion

    #region Node comparer and cloning code.
    /// <summary>
    /// MemberValidation runs inside the chained call, so a null stage throws before any base
    /// constructor runs; on success it returns true and stage is passed on unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfCreateStreamSourceStage(
         SfKeyword stage
    )
    : this(
          MemberValidation(stage) ? stage : null!
        , 0
    ) { }

    /// <summary>
    /// Returns true or throws; the exception carries the member name Stage as its parameter name,
    /// so the caller can tell which member was missing.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
          SfKeyword stage
    )
    {
        // Holds the name of the null member; with a single member it is set at most once.
        string? exceptionMessage = null;

        if (stage == null)
        {
            exceptionMessage = nameof(Stage);
        }

        if (exceptionMessage is not null)
            throw new ArgumentNullException(exceptionMessage, "SfCreateStreamSourceStage must not contain null members.");
        return true;
    }
    /// <summary>
    /// Constructor with no checks, reached from the serializer and from the internal constructor
    /// after validation; it passes 0 to pick the base's plain overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfCreateStreamSourceStage(
         SfKeyword stage
        , int __filler
    )
    : base(0)
    {
        Stage = stage;
    }

    [ExcludeFromCodeCoverage]
    internal SfCreateStreamSourceStage(
          SfKeyword stage
        , ref LocationInfo locationInfo
    )
    : this(
          ref locationInfo
        , MemberValidation(stage) ? stage : null!
    ) { }
    /// <summary>
    /// Builds a non-error node at the given location by passing isError false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfCreateStreamSourceStage(
        ref LocationInfo locationInfo,
        SfKeyword stage
    )
    : base(ref locationInfo, false)
    {
        Stage = stage;
    }

    [ExcludeFromCodeCoverage]
    protected SfCreateStreamSourceStage(
         ref LocationInfo locationInfo, bool isError
    )
    : base(ref locationInfo, isError) { }
    [ExcludeFromCodeCoverage]
    protected internal SfCreateStreamSourceStage(
        Sequence<PlainAtom> text
    )
    : base(text) { }

    /// <summary>
    /// Error node at a location, as produced by NodeFactory.CreateErrorNode; Stage is never
    /// assigned, so it stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SfCreateStreamSourceStage(ref LocationInfo locationInfo)
    : base(ref locationInfo, isError: true) { }
    [ExcludeFromCodeCoverage]
    protected SfCreateStreamSourceStage(PlainAtom node)
    : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return SfConstants.CreateStreamSourceStage; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Any index other than 0 throws, matching a SlotCount of 1.
        if (index == 0) return slot.Fill(Stage);
        else throw new ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }

    /// <summary>
    /// Supplies error nodes from a location or from raw text, and builders seeded from an existing
    /// node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SfCreateStreamSourceStage, Builder>
    {
        protected override SfCreateStreamSourceStage CreateErrorNode(ref LocationInfo location)
        {
            return new SfCreateStreamSourceStage(ref location);
        }
        protected override SfCreateStreamSourceStage CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SfCreateStreamSourceStage(text);
        }

        public override Builder CreateBuilder(SfCreateStreamSourceStage node)
        {
            return new Builder(node);
        }
    }
    /// <summary>
    /// The factory is created on first access and then reused from the factory field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SfCreateStreamSourceStage, Builder> Factory =>
        factory ??
        (factory = new SfCreateStreamSourceStage.NodeFactory());
    private static NodeFactory? factory;

    /// <summary>
    /// Exported as ISerializerDelegate so a composition container can find it; its Key returns the
    /// fixed uniqueKey constant.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SfCreateStreamSourceStage>
    {
        public override long Key { get { return uniqueKey; } }

        protected override void WriteChildren(SfCreateStreamSourceStage node, SerializerContext ctx)
        {
            ctx.Write(node.Stage);
        }
        /// <summary>
        /// Reads back the single child written by WriteChildren and uses the filler constructor,
        /// which skips MemberValidation.
        /// </summary>
        protected override SfCreateStreamSourceStage CreateObject(SerializerContext ctx)
        {
            return new SfCreateStreamSourceStage(
                  (SfKeyword)ctx.Read()
                , 0
            );
        }
    }

    private const long uniqueKey = 639276724022785343L;

    [ExcludeFromCodeCoverage]
    public SfCreateStreamSourceStage Copy(
        Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = default
    )
    {
        // Rebuilds through SfEmit with the current Stage, then records the copy relation through
        // TrackCopy; trackerTokenSource may be null.
        SfCreateStreamSourceStage clone = SfEmit.Instance.CreateCreateStreamSourceStage(
              this.Stage
        );

        base.TrackCopy(clone, trackerTokenSource);

        return clone;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // The child is passed through ctx.Apply and a new node is built from the result.
        return SfEmit.Instance.CreateCreateStreamSourceStage(
              ctx.Apply(this.Stage)
        );
    }
    #endregion

    #region Ast Builder.
    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<SfCreateStreamSourceStage>
    {
        public Builder(SfCreateStreamSourceStage? origin = null)
        : base(origin) { }

        public override int TypeId => SfConstants.CreateStreamSourceStage;

        /// <summary>
        /// With an origin, building is a copy of it; otherwise a new node is requested from SfEmit.
        /// </summary>
        protected override SfCreateStreamSourceStage BuildImpl()
        {
            if (base.Origin != null)
            {
                return base.Origin.Copy(
                    trackerTokenSource: this.CopyTrackerToken);
            }

            try
            {
                return SfEmit.Instance.CreateStreamSourceStage(
                      base.Comments!
                );
            }
            catch (ArgumentNullException x)
            {
                // Turns the null-member exception into the builder's missing-member exception.
                throw GetMissingMemberException(x);
            }
        }
    }
    #endregion
}

/// <summary>
/// Table source: slot 0 holds the optional External keyword and slot 1 the required Table keyword.
/// </summary>
public class SfCreateStreamSourceTable : SfCreateStreamSource
{
    #region Node runtime information.
    /// <summary>
    /// May be empty; MemberValidation does not check it.
    /// </summary>
    public readonly Option<SqlKeyword> External;
    public readonly SqlKeyword Table;
    public new const string NodeName = "CreateStreamSourceTable";
    #endregion

    #region Node comparer and cloning code.
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
          SqlKeyword table
    )
    {
        string? exceptionMessage = null;

        if (table == null)
        {
            exceptionMessage = nameof(Table);
        }

        if (exceptionMessage is not null)
            throw new ArgumentNullException(exceptionMessage, "SfCreateStreamSourceTable must not contain null members.");
        return true;
    }
    /// <summary>
    /// Only table is validated; whenever MemberValidation returns, it returns true, so the
    /// conditional always yields external unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfCreateStreamSourceTable(Option<SqlKeyword> external, SqlKeyword table) : this(MemberValidation(table) ? external : default, table, 0) { }

    [ExcludeFromCodeCoverage]
    internal SfCreateStreamSourceTable(Option<SqlKeyword> external, SqlKeyword table, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(table) ? external : default, table) { }

    /// <summary>
    /// Assigns both members with no checks; used by the serializer and by the validating internal
    /// constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfCreateStreamSourceTable(
         Option<SqlKeyword> external
        , SqlKeyword table
        , int __filler
    )
    : base(0)
    {
        External = external;
        Table = table;
    }

    [ExcludeFromCodeCoverage]
    protected SfCreateStreamSourceTable(
        ref LocationInfo locationInfo,
        Option<SqlKeyword> external, 
        SqlKeyword table
    )
    : base(ref locationInfo, false)
    {
        External = external;
        Table = table;
    }

    [ExcludeFromCodeCoverage]
    protected SfCreateStreamSourceTable(
         ref LocationInfo locationInfo, bool isError
    )
    : base(ref locationInfo, isError) { }
    [ExcludeFromCodeCoverage]
    protected internal SfCreateStreamSourceTable(
        Sequence<PlainAtom> text
    )
    : base(text) { }

    /// <summary>
    /// Error node at a location; External keeps its default and Table stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SfCreateStreamSourceTable(ref LocationInfo locationInfo)
    : base(ref locationInfo, isError: true) { }
    [ExcludeFromCodeCoverage]
    protected SfCreateStreamSourceTable(PlainAtom node)
    : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return SfConstants.CreateStreamSourceTable; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot 0 is filled by the Option itself, which handles the empty case; index 1 is Table,
        // and any other index throws.
        if(index == 0) return External.Fill(ref slot);
        if(index == 1) return slot.Fill(Table);
        else throw new ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SfCreateStreamSourceTable, Builder>
    {
        protected override SfCreateStreamSourceTable CreateErrorNode(ref LocationInfo location)
        {
            return new SfCreateStreamSourceTable(ref location);
        }
        protected override SfCreateStreamSourceTable CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SfCreateStreamSourceTable(text);
        }

        public override Builder CreateBuilder(SfCreateStreamSourceTable node)
        {
            return new Builder(node);
        }
    }
    [ExcludeFromCodeCoverage]
    public static Factory<SfCreateStreamSourceTable, Builder> Factory =>
        factory ??
        (factory = new SfCreateStreamSourceTable.NodeFactory());
    private static NodeFactory? factory;

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SfCreateStreamSourceTable>
    {
        public override long Key { get { return uniqueKey; } }

        /// <summary>
        /// Writes External before Table; CreateObject reads in the same order, so the two methods
        /// must change together.
        /// </summary>
        protected override void WriteChildren(SfCreateStreamSourceTable node, SerializerContext ctx)
        {
            node.External.Serialize(ctx);
            ctx.Write(node.Table);
        }
        /// <summary>
        /// Reads the Option first and then the keyword, and builds through the filler constructor
        /// without validation.
        /// </summary>
        protected override SfCreateStreamSourceTable CreateObject(SerializerContext ctx)
        {
            return new SfCreateStreamSourceTable(
                Option<SqlKeyword>.Read(ctx)
                , (SqlKeyword)ctx.Read()
                , 0
            );
        }
    }

    private const long uniqueKey = 639276724022787021L;

    [ExcludeFromCodeCoverage]
    public SfCreateStreamSourceTable Copy(
        System.Nullable<bool> external = default,
        Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = default
    )
    {
        // external is a three-way override: null keeps this.External, true substitutes the shared
        // Keyword.External keyword, and false makes it empty. For example, Copy(external: false)
        // on a node that has External gives a node with no External and the same Table.
        SfCreateStreamSourceTable clone = SfEmit.Instance.CreateCreateStreamSourceTable(
        external!=null
                    ? external == true
                    ?(Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.External
                    :(Option<SqlKeyword>)Option.Empty
        : this.External
    , this.Table);

        base.TrackCopy(clone, trackerTokenSource);

        return clone;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return SfEmit.Instance.CreateCreateStreamSourceTable(
              ctx.Apply(this.External)
            , ctx.Apply(this.Table)
        );
    }
    #endregion

    #region Ast Builder.
    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<SfCreateStreamSourceTable>
    {
        /// <summary>
        /// Null means no override, so Copy keeps the origin's External.
        /// </summary>
        private bool? external;

        public Builder(SfCreateStreamSourceTable? origin = null)
        : base(origin)
        {
            // If the origin has External, the field becomes true; otherwise it stays null rather
            // than false.
            if (origin != null)
            {
                // Option Linking
                if (origin.External.HasValue)
                {
                    // HasValue is true inside this branch, so this always stores true.
                    this.external = origin.External.HasValue;
                }

            }
        }

        public override int TypeId => SfConstants.CreateStreamSourceTable;

        public bool? External
        {
            get => this.external;
            set
            {
                this.external = value;
                // Marks the builder as changed on every set, even when the value is the same.
                SetModified();
            }
        }

        protected override SfCreateStreamSourceTable BuildImpl()
        {
            if (base.Origin != null)
            {
                // Passes the three-way value on. An origin with External and no edits gives true,
                // so Copy rebuilds it with Keyword.External; setting External to false drops it.
                return base.Origin.Copy(
                    external: this.external,
                    trackerTokenSource: this.CopyTrackerToken);
            }

            try
            {
                // Without an origin, the builder's External value and its comments are handed to
                // SfEmit.
                return SfEmit.Instance.CreateStreamSourceTable(
                      this.external,
                      base.Comments!
                );
            }
            catch (ArgumentNullException x)
            {
                throw GetMissingMemberException(x);
            }
        }
    }
    #endregion
}
