/*
 * Builds an immutable syntax-tree node for a parenthesized, comma-separated column list: an
 * opening punctuator, a sequence of column nodes with their commas, and a closing punctuator. The
 * internal constructors reject null members by throwing ArgumentNullException, while the protected
 * overloads assign fields without checks and serve the serializer and the error-node paths. The
 * slots expose the three members in source order, and the serializer writes and reads them in that
 * same order. Copy and the nested Builder can change only Columns; the parentheses are always
 * taken from the origin node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Miberia.SnowFlake.Sql.Ast;
/// <summary>
/// SfDcmTableColumns : SfDcmSignature
/// </summary>
public class SfDcmTableColumns : SfDcmSignature
{
    public readonly SqlPunctuator Lpar;
    public readonly Sequence<SfDcmTableColumn, SqlComma> Columns;
    public readonly SqlPunctuator Rpar;

    [ExcludeFromCodeCoverage]
    internal SfDcmTableColumns(SqlPunctuator lpar, Sequence<SfDcmTableColumn, SqlComma> columns, SqlPunctuator rpar)
    : this(MemberValidation(lpar, columns, rpar) ? lpar : null, columns, rpar, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlPunctuator lpar, Sequence<SfDcmTableColumn, SqlComma> columns, SqlPunctuator rpar)
    {
        // Members are checked in declaration order, so when both lpar and rpar are null the
        // exception names "Lpar".
        var memberName = lpar == null ? "Lpar" : columns == null ? "Columns" : rpar == null ? "Rpar" : null;
        if (memberName != null)
        {
            throw new ArgumentNullException(memberName, "SfDcmTableColumns must not contain null members.");
        }

        return true;
    }

    [ExcludeFromCodeCoverage]
    protected SfDcmTableColumns(SqlPunctuator lpar, Sequence<SfDcmTableColumn, SqlComma> columns, SqlPunctuator rpar, int __filler)
        : base(0)
    {
        Lpar = lpar;
        Columns = columns;
        Rpar = rpar;
    }

    [ExcludeFromCodeCoverage]
    internal SfDcmTableColumns(SqlPunctuator lpar, Sequence<SfDcmTableColumn, SqlComma> columns, SqlPunctuator rpar, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(lpar, columns, rpar) ? lpar : null, columns, rpar)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SfDcmTableColumns(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<SfDcmTableColumn, SqlComma> columns, SqlPunctuator rpar)
        : base(ref locationInfo, false)
    {
        Lpar = lpar;
        Columns = columns;
        Rpar = rpar;
    }

    [ExcludeFromCodeCoverage]
    protected SfDcmTableColumns(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SfDcmTableColumns(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SfDcmTableColumns(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError : true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SfDcmTableColumns(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return SfConstants.DcmTableColumns;
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill(Lpar);
            case 1:
                // Unlike the two punctuators, the sequence fills the slot through its own Fill
                // method.
                return Columns.Fill(ref slot);
            case 2:
                return slot.Fill(Rpar);
            default:
                // Valid indices are 0 to 2, which must stay in step with SlotCount returning 3.
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get
        {
            return 3;
        }
    }

    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<SfDcmTableColumns, SfDcmTableColumns.Builder> Factory
    {
        // The factory is created on first access and reused afterwards.
        get { return factory ?? (factory = new NodeFactory()); }
    }

    public const string NodeName = "DcmTableColumns";

    /// <summary>
    /// Creates a new instance of SfDcmTableColumns from the given members, ignoring the source.
    /// </summary>
    /// <returns>The new instance or a reused (if possible) node.</returns>
    [ExcludeFromCodeCoverage]
    public SfDcmTableColumns Copy(Sequence<SfDcmTableColumn, SqlComma> columns = default(Sequence<SfDcmTableColumn, SqlComma>), ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null columns argument keeps the current Columns; Lpar and Rpar always come from this
        // node.
        var result = SfEmit.Instance.CreateDcmTableColumns(Lpar, columns ?? Columns, Rpar);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // The replacer context is applied to every member in slot order, so replacements in the
        // punctuators are kept as well.
        return SfEmit.Instance.CreateDcmTableColumns(ctx.Apply(Lpar), ctx.Apply(Columns), ctx.Apply(Rpar));
    }

    private const long uniqueKey = 639300328274243437;

    [ExcludeFromCodeCoverage, Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SfDcmTableColumns>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }

        protected override void WriteChildren(SfDcmTableColumns node, SerializerContext ctx)
        {
            // This write order must match the read order in CreateObject: Lpar, then Columns, then
            // Rpar.
            ctx.Write(node.Lpar);
            node.Columns.Serialize(ctx);
            ctx.Write(node.Rpar);
        }

        protected override SfDcmTableColumns CreateObject(SerializerContext ctx)
        {
            // Deserialized nodes go through the unchecked constructor (filler 0), so null members
            // are not rejected here.
            return new SfDcmTableColumns((SqlPunctuator)ctx.Read(), Sequence<SfDcmTableColumn, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SfDcmTableColumns, Builder>
    {
        protected override SfDcmTableColumns CreateErrorNode(ref LocationInfo location)
        {
            return new SfDcmTableColumns(ref location);
        }

        protected override SfDcmTableColumns CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SfDcmTableColumns(text);
        }

        public override Builder CreateBuilder(SfDcmTableColumns node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Builder of SfDcmTableColumns
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SfDcmTableColumns>
    {

        /// <summary>
        /// Creates a new instance of SfDcmTableColumns.Builder
        /// </summary>
        /// <param name="origin">Node instance used as origin. If null then a new node will be emitted.</param>
        public Builder(SfDcmTableColumns origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                // Only the columns are taken from the origin; the builder holds no punctuators,
                // and the origin's punctuators come back through Copy in BuildImpl.
                columns = origin.Columns;
            }
        }

        public override int TypeId
        {
            get
            {
                return SfConstants.DcmTableColumns;
            }
        }

        private Sequence<SfDcmTableColumn, SqlComma> columns;

        private SequenceBuilder<SfDcmTableColumn, SqlComma> columnsBuilder;

        /// <summary>
        /// Gets a direct builder to update the values of element <code>Columns</code>.
        /// </summary>
        public SequenceBuilder<SfDcmTableColumn, SqlComma> ColumnsBuilder
        {
            // The sequence builder is created from the current columns on first access, and edits
            // made through it stay there until BuildImpl.
            get { return columnsBuilder ?? (columnsBuilder = CreateSequenceBuilder(columns)); }
        }

        /// <summary>
        /// Gets or sets the value for element <code>Columns</code>.
        /// </summary>
        public Sequence<SfDcmTableColumn, SqlComma> Columns
        {
            get
            {
                return columns;
            }
            set
            {
                // The cached sequence builder is discarded so that BuildImpl uses the newly
                // assigned value instead of earlier edits.
                columns = value;
                SetModified();
                columnsBuilder = null;
            }
        }

        protected override SfDcmTableColumns BuildImpl()
        {
            if (Origin != null)
            {
                // Pending sequence-builder edits take precedence over the columns field.
                return Origin.Copy(columnsBuilder?.Build() ?? columns, CopyTrackerToken);
            }
            else
            {
                try
                {
                    // Without an origin, no punctuators are passed; the emit call receives only
                    // the columns and the builder's Comments.
                    return SfEmit.Instance.DcmTableColumns(columnsBuilder?.Build() ?? columns, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null member reported by the emit call is turned into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
