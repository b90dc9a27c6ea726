/*
 * Defines an immutable syntax-tree node with four children: required column data, optional column
 * constraints, required column values and a sequence of column definition options. The node
 * exposes these children as ordered slots 0 to 3 and writes them to the serializer in that same
 * order. Copy and Replace never mutate a node; they always build a new one through TSqlEmit. The
 * nested Builder holds each member either as a value or as a child builder and produces a node in
 * BuildImpl. Error nodes carry only a location or raw text and leave every member at its default.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast;

/// <summary>
/// Node type for the clause; its public members are readonly and are set only in constructors.
/// </summary>
public class TSqlGeneratedAlwaysAddClause : SqlTableElement
{
    public readonly TSqlGeneratedAlwaysColumnData ColumnData;
    public readonly Option<TSqlGeneratedAlwaysColumnConstraints> ColumnConstraints;
    public readonly TSqlGeneratedAlwaysColumnValues ColumnValues;
    public readonly Sequence<ISqlColumnDefinitionOption> ColumnOptions;
    public const string NodeName = "GeneratedAlwaysAddClause";

    /// <summary>
    /// Assigned once in the static constructor; every instance constructor reads it with a discard.
    /// </summary>
    private static readonly Nil InitToken;
    /// <summary>
    /// Validation runs inside the this(...) argument list, so a null member throws before any field
    /// is assigned; the ternary always yields columnData, because MemberValidation either returns
    /// true or throws. The trailing 0 only selects the unvalidated protected overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlGeneratedAlwaysAddClause(TSqlGeneratedAlwaysColumnData columnData, Option<TSqlGeneratedAlwaysColumnConstraints> columnConstraints, TSqlGeneratedAlwaysColumnValues columnValues, Sequence<ISqlColumnDefinitionOption> columnOptions) : this(MemberValidation(columnData, columnValues, columnOptions) ? columnData : null, columnConstraints, columnValues, columnOptions, 0)
    { }

    /// <summary>
    /// Checks members in a fixed order and reports only the first null one; for example, if both
    /// columnData and columnOptions are null, the exception names ColumnData. ColumnConstraints is
    /// not checked here because it is an Option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TSqlGeneratedAlwaysColumnData columnData, TSqlGeneratedAlwaysColumnValues columnValues, Sequence<ISqlColumnDefinitionOption> columnOptions)
    {
        string param = null;
        
        if (columnData == null)
        {
            param = nameof(ColumnData);
        }
        else if (columnValues == null)
        {
            param = nameof(ColumnValues);
        }
        else if (columnOptions == null)
        {
            param = nameof(ColumnOptions);
        }
        
        if (param != null)
        {
            throw new ArgumentNullException(param, $"{nameof(TSqlGeneratedAlwaysAddClause)} must not contain null members.");
        }

        return (true);
    }

    /// <summary>
    /// Assigns the members without any null check; the int parameter exists only to give this
    /// overload a separate signature. Serializer.CreateObject calls it directly, so deserialized
    /// nodes skip MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlGeneratedAlwaysAddClause(TSqlGeneratedAlwaysColumnData columnData, Option<TSqlGeneratedAlwaysColumnConstraints> columnConstraints, TSqlGeneratedAlwaysColumnValues columnValues, Sequence<ISqlColumnDefinitionOption> columnOptions, int __filler) : base(0)
    { _ = InitToken; ColumnData = columnData; ColumnConstraints = columnConstraints; ColumnValues = columnValues; ColumnOptions = columnOptions; }
    /// <summary>
    /// Located counterpart of the validating constructor; it passes the location to the base with
    /// isError set to false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlGeneratedAlwaysAddClause(TSqlGeneratedAlwaysColumnData columnData, Option<TSqlGeneratedAlwaysColumnConstraints> columnConstraints, TSqlGeneratedAlwaysColumnValues columnValues, Sequence<ISqlColumnDefinitionOption> columnOptions, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(columnData, columnValues, columnOptions) ? columnData : null, columnConstraints, columnValues, columnOptions)
    { }
    [ExcludeFromCodeCoverage]
    protected TSqlGeneratedAlwaysAddClause(ref LocationInfo locationInfo, TSqlGeneratedAlwaysColumnData columnData, Option<TSqlGeneratedAlwaysColumnConstraints> columnConstraints, TSqlGeneratedAlwaysColumnValues columnValues, Sequence<ISqlColumnDefinitionOption> columnOptions) : base(ref locationInfo, false)
    { _ = InitToken; ColumnData = columnData; ColumnConstraints = columnConstraints; ColumnValues = columnValues; ColumnOptions = columnOptions; }
    /// <summary>
    /// Creates a node with no members assigned, so ColumnData, ColumnValues and ColumnOptions stay
    /// null and ColumnConstraints keeps its default.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlGeneratedAlwaysAddClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    { _ = InitToken; }
    /// <summary>
    /// Error node built from raw text; NodeFactory.CreateErrorNode(text) uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlGeneratedAlwaysAddClause(Sequence<PlainAtom> text) : base(text)
    { _ = InitToken; }
    /// <summary>
    /// Error node at a location with isError forced to true; NodeFactory.CreateErrorNode(location)
    /// uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlGeneratedAlwaysAddClause(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
    { _ = InitToken; }
    [ExcludeFromCodeCoverage]
    protected TSqlGeneratedAlwaysAddClause(PlainAtom node) : base(node)
    { _ = InitToken; }
    [ExcludeFromCodeCoverage]
    protected override int AstType => TSqlConstants.GeneratedAlwaysAddClause;
    /// <summary>
    /// Slot order 0 to 3 must agree with SlotCount and with Serializer.WriteChildren. The optional
    /// and sequence members fill the slot themselves, and any index outside 0 to 3 throws
    /// ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill(ColumnData);
            case 1:
                return ColumnConstraints.Fill(ref slot);
            case 2:
                return slot.Fill(ColumnValues);
            case 3:
                return ColumnOptions.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 4;
    /// <summary>
    /// The factory is created on first access and then reused from the factory field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlGeneratedAlwaysAddClause, Builder> Factory => factory ?? (factory = new NodeFactory());
    private static NodeFactory factory;
    /// <summary>
    /// A null argument keeps the current member, so Copy cannot clear ColumnData, ColumnValues or
    /// ColumnOptions. Because columnConstraints is nullable, passing null keeps the existing
    /// constraints. The new node is created through the emitter, and TrackCopy then records it
    /// against trackerTokenSource.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlGeneratedAlwaysAddClause Copy(TSqlGeneratedAlwaysColumnData columnData = null, Option<TSqlGeneratedAlwaysColumnConstraints>? columnConstraints = null, TSqlGeneratedAlwaysColumnValues columnValues = null, Sequence<ISqlColumnDefinitionOption> columnOptions = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var _copy = TSqlEmit.Instance.CreateGeneratedAlwaysAddClause(columnData ?? this.ColumnData, columnConstraints ?? this.ColumnConstraints, columnValues ?? this.ColumnValues, columnOptions ?? this.ColumnOptions);
        TrackCopy(_copy, trackerTokenSource);
        return _copy;
    }
    /// <summary>
    /// Applies the replacer context to each child in slot order and rebuilds the node through the
    /// emitter instead of changing this instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return TSqlEmit.Instance.CreateGeneratedAlwaysAddClause(ctx.Apply<TSqlGeneratedAlwaysColumnData>(ColumnData), ctx.Apply<TSqlGeneratedAlwaysColumnConstraints>(ColumnConstraints), ctx.Apply<TSqlGeneratedAlwaysColumnValues>(ColumnValues), ctx.Apply<ISqlColumnDefinitionOption>(ColumnOptions));
    }
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => TSqlLanguageServices.Instance;
    static TSqlGeneratedAlwaysAddClause()
    {
        InitToken = TSqlLanguageServices.InitToken;
    }
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlGeneratedAlwaysAddClause, Builder>
    {
        protected override TSqlGeneratedAlwaysAddClause CreateErrorNode(ref LocationInfo location)
        {
            return new TSqlGeneratedAlwaysAddClause(ref location);
        }
        protected override TSqlGeneratedAlwaysAddClause CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TSqlGeneratedAlwaysAddClause(text);
        }
        public override Builder CreateBuilder(TSqlGeneratedAlwaysAddClause node)
        {
            return new Builder(node);
        }
    }
    /// <summary>
    /// Exported as an ISerializerDelegate; Key identifies this node type to the serialization
    /// framework.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TSqlGeneratedAlwaysAddClause>
    {
        public override long Key => uniqueKey;
        /// <summary>
        /// The write order here must match the read order in CreateObject; swapping any two lines
        /// would make deserialization read members into the wrong types.
        /// </summary>
        protected override void WriteChildren(TSqlGeneratedAlwaysAddClause node, SerializerContext ctx)
        {
            ctx.Write(node.ColumnData);
            node.ColumnConstraints.Serialize(ctx);
            ctx.Write(node.ColumnValues);
            node.ColumnOptions.Serialize(ctx);
        }
        protected override TSqlGeneratedAlwaysAddClause CreateObject(SerializerContext ctx)
        {
            // Reads the members in the same order they were written and uses the filler
            // constructor, so no null validation happens here.
            return new TSqlGeneratedAlwaysAddClause((TSqlGeneratedAlwaysColumnData)ctx.Read(), Option<TSqlGeneratedAlwaysColumnConstraints>.Read(ctx), (TSqlGeneratedAlwaysColumnValues)ctx.Read(), Sequence<ISqlColumnDefinitionOption>.Read(ctx), 0);
        }
    }
    private const long uniqueKey = 639276723842070581L;
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlGeneratedAlwaysAddClause>
    {
        /// <summary>
        /// Each Member holds either a finished value or a child builder; the options sequence
        /// instead keeps a plain Sequence plus an optional SequenceBuilder.
        /// </summary>
        private Member<TSqlGeneratedAlwaysColumnData> columnData;
        private Member<TSqlGeneratedAlwaysColumnConstraints> columnConstraints;
        private Member<TSqlGeneratedAlwaysColumnValues> columnValues;
        private Sequence<ISqlColumnDefinitionOption> columnOptions;
        private SequenceBuilder<ISqlColumnDefinitionOption> columnOptionsBuilder;
        /// <summary>
        /// Without an origin, every member starts empty. With an origin, constraints are copied
        /// only when the origin has them, so an empty Option leaves the member unset.
        /// </summary>
        public Builder(TSqlGeneratedAlwaysAddClause origin = null) : base(origin)
        {
            if (origin == null)
                return;
            columnData.Value = origin.ColumnData;
            if (origin.ColumnConstraints.HasValue)
            {
                columnConstraints.Value = origin.ColumnConstraints.Value;
            }
            columnValues.Value = origin.ColumnValues;
            columnOptions = origin.ColumnOptions;
        }
        public override int TypeId => TSqlConstants.GeneratedAlwaysAddClause;
        public TSqlGeneratedAlwaysColumnData ColumnData
        {
            get { return columnData.Value; }

            // Rejects null because the node requires ColumnData; ColumnConstraints has no such
            // check.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value), $"{nameof(this.ColumnData)} value can't be null.");
                }
                columnData.SetValue(value, this);
            }
        }
        /// <summary>
        /// Returns a builder for the ColumnData member from the given factory, passing the member
        /// by ref so GetBuilder can work on the builder's own field.
        /// </summary>
        public TBuilder GetColumnDataBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlGeneratedAlwaysColumnData where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return this.GetBuilder<TSqlGeneratedAlwaysColumnData, TNode, TBuilder>(factory, ref columnData);
        }
        public void SetColumnDataBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlGeneratedAlwaysColumnData
        {
            columnData.SetBuilder(builder, this);
        }
        /// <summary>
        /// Returns a proxy that reaches the columnData field through a ref-returning lambda, so
        /// writes through the proxy go to this builder's field.
        /// </summary>
        public MemberProxy<TSqlGeneratedAlwaysColumnData> GetColumnDataSlot()
        {
            return CreateMemberProxy<Builder, TSqlGeneratedAlwaysColumnData>(this, it => ref it.columnData);
        }
        public TSqlGeneratedAlwaysColumnConstraints ColumnConstraints
        {
            get { return columnConstraints.Value; }

            // Accepts null, because the constraints member is optional.
            set
            {
                columnConstraints.SetValue(value, this);
            }
        }
        public TBuilder GetColumnConstraintsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlGeneratedAlwaysColumnConstraints where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return this.GetBuilder<TSqlGeneratedAlwaysColumnConstraints, TNode, TBuilder>(factory, ref columnConstraints);
        }
        public void SetColumnConstraintsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlGeneratedAlwaysColumnConstraints
        {
            columnConstraints.SetBuilder(builder, this);
        }
        public MemberProxy<TSqlGeneratedAlwaysColumnConstraints> GetColumnConstraintsSlot()
        {
            return CreateMemberProxy<Builder, TSqlGeneratedAlwaysColumnConstraints>(this, it => ref it.columnConstraints);
        }
        public TSqlGeneratedAlwaysColumnValues ColumnValues
        {
            get { return columnValues.Value; }

            set
            {
                // Rejects null because the node requires ColumnValues.
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value), $"{nameof(this.ColumnValues)} value can't be null.");
                }
                columnValues.SetValue(value, this);
            }
        }
        public TBuilder GetColumnValuesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlGeneratedAlwaysColumnValues where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return this.GetBuilder<TSqlGeneratedAlwaysColumnValues, TNode, TBuilder>(factory, ref columnValues);
        }
        public void SetColumnValuesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlGeneratedAlwaysColumnValues
        {
            columnValues.SetBuilder(builder, this);
        }
        public MemberProxy<TSqlGeneratedAlwaysColumnValues> GetColumnValuesSlot()
        {
            return CreateMemberProxy<Builder, TSqlGeneratedAlwaysColumnValues>(this, it => ref it.columnValues);
        }
        /// <summary>
        /// Created lazily from the current columnOptions and then cached. Once it exists, BuildImpl
        /// uses its result instead of columnOptions.
        /// </summary>
        public SequenceBuilder<ISqlColumnDefinitionOption> ColumnOptionsBuilder => columnOptionsBuilder ?? (columnOptionsBuilder = CreateSequenceBuilder(columnOptions));
        public Sequence<ISqlColumnDefinitionOption> ColumnOptions
        {
            get { return columnOptions; }

            // Assigning a sequence marks the builder modified and drops any cached sequence
            // builder, so the new value is not overridden by earlier builder edits.
            set
            {
                columnOptions = value; this.SetModified();
                columnOptionsBuilder = null;
            }
        }
        /// <summary>
        /// For both members that can come from a builder, a builder result takes precedence over a
        /// stored value. With an origin, the node is produced through Copy so the copy is tracked
        /// with CopyTrackerToken; without one, a fresh node is emitted.
        /// </summary>
        protected override TSqlGeneratedAlwaysAddClause BuildImpl()
        {
            if (this.Origin != null)
            {
                return this.Origin.Copy(
                    columnData: columnData.GetValue(),
                    columnConstraints: Option.New(this.columnConstraints.Builder?.Build() ?? this.columnConstraints.Value),
                    columnValues: columnValues.GetValue(),
                    columnOptions: this.columnOptionsBuilder?.Build() ?? this.columnOptions,
                    trackerTokenSource: this.CopyTrackerToken);
            }
            else
            {
                try
                {
                    // Note that the emitter takes column values before constraints here, unlike
                    // the constructor order.
                    return TSqlEmit.Instance.GeneratedAlwaysAddClause(columnData.GetValue(), columnValues.GetValue(), this.columnConstraints.Builder?.Build() ?? this.columnConstraints.Value, this.columnOptionsBuilder?.Build() ?? this.columnOptions);
                }
                catch (ArgumentNullException ex)
                {
                    // A null required member surfaces as an ArgumentNullException and is converted
                    // into the builder's missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
