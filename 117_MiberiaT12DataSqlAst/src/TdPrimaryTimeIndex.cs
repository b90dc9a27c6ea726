/*
 * Models a PRIMARY TIME INDEX clause as an immutable syntax node with seven children: the three
 * keywords, an optional name, and a parenthesized, comma-separated sequence of index options.
 * GetSlot exposes the children in source order, and the Serializer writes and reads them in that
 * same order, so the two lists must stay in step. Copy and Replace rebuild the node through
 * TdEmit.Instance.CreatePrimaryTimeIndex. The nested Builder gathers only the name and options,
 * then either copies its origin or asks TdEmit.Instance.PrimaryTimeIndex for a new node.
 * NodeFactory creates error nodes from a location or from raw text.
 */
using System;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Sql.Ast;


/// <summary>
/// Represents a PRIMARY TIME INDEX definition in T12Data DDL.
/// PRIMARY TIME INDEX is specified as a table-level index, not in a column definition.
/// Matches grammar: PRIMARY TIME INDEX [index_name] (options)
/// </summary>
public class TdPrimaryTimeIndex : TdIndexDefinition
{
    public readonly SqlKeyword Primary;
    public readonly SqlKeyword Time;
    public readonly SqlKeyword Index;
    /// <summary>
    /// The name is optional; the validating constructors never check it for null, unlike the other
    /// six children.
    /// </summary>
    public readonly Option<SqlName> Name;
    public readonly SqlPunctuator Lpar;
    /// <summary>
    /// The index options, separated by comma punctuators; any ITdOptionPrimaryTimeIndex node, such
    /// as a TIMEBUCKET option, can appear here.
    /// </summary>
    public readonly Sequence<ITdOptionPrimaryTimeIndex, SqlComma> Options;
    public readonly SqlPunctuator Rpar;

    public const string NodeName = "PrimaryTimeIndex";

    /// <summary>
    /// The null check runs inside the this(...) argument list, so it happens before any field is
    /// assigned. The reported parameter is the first null one in the order Primary, Time, Index,
    /// Lpar, Options, Rpar; for example, if both time and rpar are null, the exception names
    /// "Time".
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdPrimaryTimeIndex(SqlKeyword primary, SqlKeyword time, SqlKeyword index, Option<SqlName> name, SqlPunctuator lpar, Sequence<ITdOptionPrimaryTimeIndex, SqlComma> options, SqlPunctuator rpar) : this(
       primary == null || time == null || index == null || lpar == null || options == null || rpar == null ? throw new ArgumentNullException(
                     primary == null ? "Primary" : time == null ? "Time" : index == null ? "Index" : lpar == null ? "Lpar" : options == null ? "Options" : rpar == null ? "Rpar" : null, "TdPrimaryTimeIndex must not contain null members.") : primary,
                     time,
                     index,
                     name,
                     lpar,
                     options,
                     rpar,
                     0)
    {
        
    }

    /// <summary>
    /// The unused int parameter only tells this overload apart from the internal one with the same
    /// children; it assigns fields with no null check and is what Serializer.CreateObject calls.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdPrimaryTimeIndex(SqlKeyword primary, SqlKeyword time, SqlKeyword index, Option<SqlName> name, SqlPunctuator lpar, Sequence<ITdOptionPrimaryTimeIndex, SqlComma> options, SqlPunctuator rpar, int __filler):
            base(0)
    {
        Primary = primary;
        Time = time;
        Index = index;
        Name = name;
        Lpar = lpar;
        Options = options;
        Rpar = rpar;
    }

    /// <summary>
    /// Same validation as the constructor without a location; putting the location first selects
    /// the protected overload that passes it to the base.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdPrimaryTimeIndex(SqlKeyword primary, SqlKeyword time, SqlKeyword index, Option<SqlName> name, SqlPunctuator lpar, Sequence<ITdOptionPrimaryTimeIndex, SqlComma> options, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(
            ref locationInfo,
         primary == null || time == null || index == null || lpar == null || options == null || rpar == null ? throw new System.ArgumentNullException(primary == null ? "Primary" : time == null ? "Time" : index == null ? "Index" : lpar == null ? "Lpar" : options == null ? "Options" : rpar == null ? "Rpar" : null, "TdPrimaryTimeIndex must not contain null members.") : primary, time, index, name, lpar, options, rpar)
    {
    }

    /// <summary>
    /// Passes false as the second base argument, whereas the error constructor below passes true,
    /// so this builds a regular node from already checked children.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdPrimaryTimeIndex(
        ref LocationInfo locationInfo,
        SqlKeyword primary, SqlKeyword time, SqlKeyword index, Option<SqlName> name, SqlPunctuator lpar, Sequence<ITdOptionPrimaryTimeIndex, SqlComma> options, SqlPunctuator rpar)
        : base(ref locationInfo, false)
    {
        Primary = primary;
        Time = time;
        Index = index;
        Name = name;
        Lpar = lpar;
        Options = options;
        Rpar = rpar;
    }

    /// <summary>
    /// Leaves every child field null; only the location and the error flag reach the base.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdPrimaryTimeIndex(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        
    }

    /// <summary>
    /// Error node built from raw text; all seven child fields stay null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdPrimaryTimeIndex(Sequence<PlainAtom> text):
        base(text)
    {
    }

    /// <summary>
    /// Error node at a location; NodeFactory.CreateErrorNode uses this one.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdPrimaryTimeIndex(ref LocationInfo locationInfo) :
        base(ref locationInfo, true)
    {
    }

    /// <summary>
    /// Built from a PlainAtom, with no child fields set.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdPrimaryTimeIndex(PlainAtom node)
        : base(node)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.PrimaryTimeIndex;

    /// <summary>
    /// Index 0 to 6 follows source order; Name and Options fill the slot through their own Fill
    /// methods because they wrap an optional value and a sequence rather than a single node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill(this.Primary);
            case 1:
                return slot.Fill(this.Time);
            case 2:
                return slot.Fill(this.Index);
            case 3:
                return this.Name.Fill(ref slot);
            case 4:
                return slot.Fill(this.Lpar);
            case 5:
                return this.Options.Fill(ref slot);
            case 6:
                return slot.Fill(this.Rpar);
            default:
                // Any index outside 0..6 ends up here, so SlotCount must stay equal to the number
                // of cases.
                throw new ArgumentException("Index out of bounds");
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 7;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdPrimaryTimeIndex, Builder>
    {
        /// <summary>
        /// Both CreateErrorNode overloads route to the error constructors, leaving the children
        /// null.
        /// </summary>
        protected override TdPrimaryTimeIndex CreateErrorNode(ref LocationInfo location)
        {
            return new TdPrimaryTimeIndex(ref location);
        }

        protected override TdPrimaryTimeIndex CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdPrimaryTimeIndex(text);
        }

        public override Builder CreateBuilder(TdPrimaryTimeIndex node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Created on first access to Factory and reused afterwards.
    /// </summary>
    private static NodeFactory factory;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<TdPrimaryTimeIndex, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Because name is a nullable Option, passing null keeps the current name, while passing an
    /// Option with no value clears it; options left null keeps the current sequence. The keywords
    /// and parentheses always come from this node, and TrackCopy records the copy against the
    /// optional tracker source.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdPrimaryTimeIndex Copy(Option<SqlName>? name = null, Sequence<ITdOptionPrimaryTimeIndex, SqlComma> options = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        TdPrimaryTimeIndex copy = TdEmit.Instance.CreatePrimaryTimeIndex(this.Primary, this.Time, this.Index, name.HasValue ? name.Value : this.Name, this.Lpar, options ?? this.Options, this.Rpar);
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // Every child, including the keywords and parentheses, passes through the replacer context
        // before the node is rebuilt.
        return TdEmit.Instance.CreatePrimaryTimeIndex(ctx.Apply(this.Primary), ctx.Apply(this.Time), ctx.Apply(this.Index), ctx.Apply(this.Name), ctx.Apply(this.Lpar), ctx.Apply(this.Options), ctx.Apply(this.Rpar));
    }

    /// <summary>
    /// Serializer class for deserialization of the node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdPrimaryTimeIndex>
    {
        public override long Key
        {
            get { return TdPrimaryTimeIndex.uniqueKey; }
        }

        /// <summary>
        /// The write order here must match the read order in CreateObject; Name and Options
        /// serialize themselves because they are wrappers.
        /// </summary>
        protected override void WriteChildren(TdPrimaryTimeIndex node, SerializerContext ctx)
        {
            ctx.Write(node.Primary);
            ctx.Write(node.Time);
            ctx.Write(node.Index);
            node.Name.Serialize(ctx);
            ctx.Write(node.Lpar);
            node.Options.Serialize(ctx);
            ctx.Write(node.Rpar);
        }

        protected override TdPrimaryTimeIndex CreateObject(SerializerContext ctx)
        {
            // C# evaluates arguments left to right, so each ctx.Read call takes the next value in
            // the same order WriteChildren wrote it. The trailing 0 selects the non-validating
            // constructor.
            return new TdPrimaryTimeIndex((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlName>.Read(ctx), (SqlPunctuator)ctx.Read(), Sequence<ITdOptionPrimaryTimeIndex, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
        }
    }

    /// <summary>
    /// The value that Serializer.Key returns for this node type.
    /// </summary>
    private const long uniqueKey = 639276723624082222L;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdPrimaryTimeIndex>
    {
        /// <summary>
        /// Holds either a plain SqlName value or a nested builder; BuildImpl prefers the builder's
        /// result.
        /// </summary>
        BaseBuilder.Member<SqlName> name;
        Sequence<ITdOptionPrimaryTimeIndex, SqlComma> options;
        /// <summary>
        /// Created lazily from options by OptionsBuilder and discarded whenever Options is set.
        /// </summary>
        SequenceBuilder<ITdOptionPrimaryTimeIndex, SqlComma> optionsBuilder;

        public Builder(TdPrimaryTimeIndex origin = null) :
            base(origin)
        {
            if (origin != null)
            {
                // Copies the name only when the origin has one, so a builder for a nameless index
                // starts with an empty member.
                if (origin.Name.HasValue)
                    this.name.Value = origin.Name.Value;
                this.options = origin.Options;
            }
        }

        public override int TypeId { get { return TdConstants.PrimaryTimeIndex; } }

        public SqlName Name
        {
            get { return name.Value; }
            set { name.SetValue(value, this); }
        }

        /// <summary>
        /// Gets a builder associated with the Name property.
        /// </summary>
        /// <typeparam name="TNode">Type of the node for which to get the builder.</typeparam>
        /// <typeparam name="TBuilder">Type of the builder.</typeparam>
        /// <param name="factory">Builder factory.</param>
        /// <returns>A builder.</returns>
        public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name);
        }

        /// <summary>
        /// Sets a builder for the Name member.
        /// </summary>
        /// <typeparam name="TNode">Type of the node for which the builder is being set.</typeparam>
        /// <param name="builder">A builder.</param>
        public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName
        {
            this.name.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets a proxy object for the slot associated with the Name member.
        /// </summary>
        /// <returns>A <see cref="MemberProxy"/> instance.</returns>
        public MemberProxy<SqlName> GetNameSlot()
        {
            // The lambda returns the field by ref, so the proxy reads and writes this builder's
            // own name member rather than a copy.
            return CreateMemberProxy<Builder, SqlName>(this, (Builder builder) => ref builder.name);
        }

        /// <summary>
        /// Gets a sequence builder associated with the Options property.
        /// </summary>
        public SequenceBuilder<ITdOptionPrimaryTimeIndex, SqlComma> OptionsBuilder { get {return optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder<ITdOptionPrimaryTimeIndex, SqlComma>(options)); } }

        public Sequence<ITdOptionPrimaryTimeIndex, SqlComma> Options
        {
            get { return options; }
            set
            {
                options = value;
                SetModified();
                // Dropping the cached sequence builder makes the next OptionsBuilder access start
                // from the new value instead of the old sequence.
                this.optionsBuilder = null;
            }
        }

        protected override TdPrimaryTimeIndex BuildImpl()
        {
            if (Origin != null)
            {
                // With an origin, the built nested builder wins over a stored value for both name
                // and options; the keywords and parentheses come from the origin through Copy.
                return Origin.Copy(Option.New<SqlName>(((IBuilder<SqlName>)name.Builder)?.Build() ?? name.Value), (optionsBuilder)?.Build() ?? options, this.CopyTrackerToken);
            }
            try
            {
                // Without an origin, only the name, options and comments are passed, so the
                // remaining children come from TdEmit.Instance.PrimaryTimeIndex. Options left
                // unset reach that call as null.
                return TdEmit.Instance.PrimaryTimeIndex((name.Builder)?.Build() ?? name.Value, optionsBuilder?.Build() ?? options, this.Comments);
            }
            catch (ArgumentNullException e)
            {
                // An ArgumentNullException from construction, for example for an unset required
                // member, is turned into the builder's missing-member exception.
                throw GetMissingMemberException(e);
            }
        }
    }
}
