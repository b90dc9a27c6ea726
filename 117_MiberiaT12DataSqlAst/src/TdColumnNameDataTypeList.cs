/*
 * Represents a parenthesized, comma-separated list of column name and data type nodes as an
 * immutable syntax-tree node with three children: the opening punctuator, the column sequence and
 * the closing punctuator. The validating constructors reject any null member before storing it,
 * while the serializer goes through the unchecked constructor. GetSlot, Replace and the
 * serializer's write and read all keep the same child order. The Builder tracks only the column
 * sequence, either as a whole value or through a lazily created sequence builder. The parentheses
 * are carried over from the origin when one exists.
 */
#nullable enable
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

/// <summary>
/// Data types of columns in a column constraint specification.
/// </summary>
public class TdColumnNameDataTypeList : TdCompound
{
    /// <summary>
    /// Stored as given. Nothing here checks which punctuator it holds.
    /// </summary>
    public readonly SqlPunctuator Lpar;
    /// <summary>
    /// Columns interleaved with comma separators, read and written through the Sequence type's own
    /// Read and Serialize.
    /// </summary>
    public readonly Sequence<TdColumnNameDataType, SqlComma> Columns;
    public readonly SqlPunctuator Rpar;

    public new const string NodeName = "ColumnNameDataTypeList";

    /// <summary>
    /// Cached NodeFactory, created on the first access of Factory.
    /// </summary>
    private static NodeFactory? factory;

    /// <summary>
    /// Returned as Serializer.Key so that serialized data can be matched back to this list type.
    /// </summary>
    private const long uniqueKey = 639276723623613935L;

    /// <summary>
    /// Validating constructor. MemberValidation throws or returns true inside the initializer, so
    /// the null! branch is never taken and no null member reaches the stored fields.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdColumnNameDataTypeList(
        SqlPunctuator lpar
        , Sequence<TdColumnNameDataType, SqlComma> columns
        , SqlPunctuator rpar
        ) : this(MemberValidation(lpar, columns, rpar) ? lpar : null!, columns, rpar, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        SqlPunctuator lpar
        , Sequence<TdColumnNameDataType, SqlComma> columns
        , SqlPunctuator rpar
        )
    {
        // Reports only the first null member in declaration order. For example, with lpar set and
        // both columns and rpar null, the parameter name is Columns.
        string? paramName =
            lpar is null ? nameof(Lpar)
            : columns is null ? nameof(Columns)
            : rpar is null ? nameof(Rpar)
            : null;
        if (paramName is not null)
        {
            throw new ArgumentNullException(
                paramName, $"{nameof(TdColumnNameDataTypeList)} must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// Unchecked constructor, selected by the trailing int and used by the serializer, so
    /// deserialized members are not null-checked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Maintainability",
        "CA1502:Avoid excessive complexity",
        Justification = "Generated code.")]
    protected TdColumnNameDataTypeList(
        SqlPunctuator lpar
        , Sequence<TdColumnNameDataType, SqlComma> columns
        , SqlPunctuator rpar
        , int __filler
        ) : base(0)
    {
        this.Lpar = lpar;
        this.Columns = columns;
        this.Rpar = rpar;
    }

    /// <summary>
    /// Validates the same way, then forwards to the constructor that records the source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdColumnNameDataTypeList(
        SqlPunctuator lpar
        , Sequence<TdColumnNameDataType, SqlComma> columns
        , SqlPunctuator rpar
        , ref LocationInfo locationInfo
        ) : this(ref locationInfo, MemberValidation(lpar, columns, rpar) ? lpar : null!, columns, rpar)
    {
    }

    /// <summary>
    /// Passes false as the base's error flag, since this builds a well-formed node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Maintainability",
        "CA1502:Avoid excessive complexity",
        Justification = "Generated code.")]
    protected TdColumnNameDataTypeList(
        ref LocationInfo locationInfo
        , SqlPunctuator lpar
        , Sequence<TdColumnNameDataType, SqlComma> columns
        , SqlPunctuator rpar
        ) : base(ref locationInfo, false)
    {
        this.Lpar = lpar;
        this.Columns = columns;
        this.Rpar = rpar;
    }

    /// <summary>
    /// The error-node constructors from here on leave Lpar, Columns and Rpar unassigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdColumnNameDataTypeList(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TdColumnNameDataTypeList(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Used by NodeFactory.CreateErrorNode. It passes true as the base's isError flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdColumnNameDataTypeList(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdColumnNameDataTypeList(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.ColumnNameDataTypeList;

    [ExcludeFromCodeCoverage]
    [SuppressMessage("Maintainability",
        "CA1502:Avoid excessive complexity",
        Justification = "Generated code.")]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Index 0 is the opening punctuator, 1 the column sequence, which fills through its own
        // Fill, and 2 the closing punctuator. SlotCount must stay equal to the number of cases.
        switch (index)
        {
            case 0:
                return slot.Fill(Lpar);
            case 1:
                return Columns.Fill(ref slot);
            case 2:
                return slot.Fill(Rpar);
            // Any index outside 0 to 2 throws.
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    /// <summary>
    /// Gets the TdColumnNameDataTypeList factory instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdColumnNameDataTypeList, Builder> Factory =>
        factory ??= new NodeFactory();

    /// <summary>
    /// Creates a copy of this TdColumnNameDataTypeList instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Maintainability",
        "CA1502:Avoid excessive complexity",
        Justification = "Generated code.")]
    public TdColumnNameDataTypeList Copy(
        Sequence<TdColumnNameDataType, SqlComma>? columns = null
        , ICopyTrackerTokenSource? trackerTokenSource = null
        )
    {
        // Only the column sequence can be changed, and both punctuators are always taken from this
        // node. Leaving columns null keeps the current sequence.
        TdColumnNameDataTypeList node = TdEmit.Instance.CreateColumnNameDataTypeList(
          this.Lpar
        , columns ?? this.Columns
        , this.Rpar
        );
        this.TrackCopy(node, trackerTokenSource);
        return node;
    }

    [ExcludeFromCodeCoverage]
    [SuppressMessage("Maintainability",
        "CA1502:Avoid excessive complexity",
        Justification = "Generated code.")]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Rebuilds the node with all three children run through the replacer context, including
        // the punctuators that Copy cannot change.
        return TdEmit.Instance.CreateColumnNameDataTypeList(
          ctx.Apply<SqlPunctuator>(this.Lpar)
        , ctx.Apply<TdColumnNameDataType, SqlComma>(this.Columns)
        , ctx.Apply<SqlPunctuator>(this.Rpar)
        );
    }

    [ExcludeFromCodeCoverage]
    [SuppressMessage(
        "Microsoft.Performance",
        "CA1812:AvoidUninstantiatedInternalClasses",
        Justification = "Instantiated by factory instance.")]
    private class NodeFactory : Factory<TdColumnNameDataTypeList, Builder>
    {
        protected override TdColumnNameDataTypeList CreateErrorNode(ref LocationInfo location)
        {
            return new TdColumnNameDataTypeList(ref location);
        }

        protected override TdColumnNameDataTypeList CreateErrorNode(
          Sequence<PlainAtom> text
        )
        {
            return new TdColumnNameDataTypeList(text);
        }

        public override Builder CreateBuilder(TdColumnNameDataTypeList node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdColumnNameDataTypeList>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(
            TdColumnNameDataTypeList node
            , SerializerContext ctx
        )
        {
            // Write order must match the read order in CreateObject.
            ctx.Write(node.Lpar);
            node.Columns.Serialize(ctx);
            ctx.Write(node.Rpar);
        }

        [SuppressMessage("Maintainability",
            "CA1502:Avoid excessive complexity",
            Justification = "Generated code.")]
        protected override TdColumnNameDataTypeList CreateObject(SerializerContext ctx)
        {
            // Reads in write order and calls the filler constructor, so MemberValidation is not
            // run on deserialized data.
            return new TdColumnNameDataTypeList(
                (SqlPunctuator)ctx.Read()
                , Sequence<TdColumnNameDataType, SqlComma>.Read(ctx)
                , (SqlPunctuator)ctx.Read()
                , 0
                );
        }
    }

    /// <summary>
    /// Builds TdColumnNameDataTypeList abstract syntax tree instances.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<TdColumnNameDataTypeList>
    {
        /// <summary>
        /// Whole-sequence value. It is seeded from the origin and replaced by the Columns setter.
        /// </summary>
        private Sequence<TdColumnNameDataType, SqlComma> columns;
        /// <summary>
        /// Created lazily by ColumnsBuilder. When it is present, BuildImpl builds from it instead
        /// of from columns.
        /// </summary>
        private SequenceBuilder<TdColumnNameDataType, SqlComma>? columnsBuilder;

        /// <summary>
        /// Only the column sequence is taken from the origin. The parentheses reach the result
        /// through the origin's Copy.
        /// </summary>
        public Builder(TdColumnNameDataTypeList? origin = null)
            : base(origin)
        {
            if (origin is not null)
            {
                this.columns = origin.Columns;
            }
        }

        public override int TypeId => TdConstants.ColumnNameDataTypeList;

        public SequenceBuilder<TdColumnNameDataType, SqlComma> ColumnsBuilder
        {
            get
            {
                // Starts from the current columns on first access and is reused afterwards until
                // Columns is set again.
                return this.columnsBuilder ??= this.CreateSequenceBuilder(this.columns);
            }
        }

        /// <summary>
        /// Gets or sets a value of type `Sequence&lt;TdColumnNameDataType,SqlComma&gt;`.
        /// </summary>
        public Sequence<TdColumnNameDataType, SqlComma> Columns
        {
            get => this.columns;
            set
            {
                // Marks the builder as modified and drops any sequence builder, so that the next
                // ColumnsBuilder access starts from this value and the old edits are not built.
                this.columns = value;
                this.SetModified();
                this.columnsBuilder = null;
            }
        }

        [SuppressMessage("Maintainability",
            "CA1502:Avoid excessive complexity",
            Justification = "Generated code.")]
        protected override TdColumnNameDataTypeList BuildImpl()
        {
            // With an origin, the result is a Copy that keeps the origin's punctuators, linked
            // through CopyTrackerToken.
            if (this.Origin is not null)
            {
                return this.Origin.Copy(
                  this.columnsBuilder?.Build() ?? this.columns, this.CopyTrackerToken);
            }
            // Without an origin, only the columns and the builder's comments are passed to TdEmit.
            // A missing member comes back as an ArgumentNullException.
            try
            {
                return TdEmit.Instance.ColumnNameDataTypeList(
                  this.columnsBuilder?.Build() ?? this.columns, this.Comments);
            }
            catch (ArgumentNullException e)
            {
                // Rethrown through GetMissingMemberException, which receives the original
                // exception.
                throw this.GetMissingMemberException(e);
            }
        }
    }
}
