/*
 * Represents an immutable syntax-tree node with two optional keywords and a parenthesised,
 * comma-separated list of column definitions. The internal constructors check the required members
 * through MemberValidation and then chain to protected constructors that only store the fields.
 * The error-node constructors leave every field at its default. GetSlot, Replace and the
 * Serializer all handle the five children in one fixed order. Copy and the nested Builder never
 * change a node; they produce new ones through VtEmit, and the Builder holds each optional keyword
 * only as a bool? flag.
 */
namespace Miberia.Vt.Sql.Ast;

using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

public class VtAsCopyColumns : VtCompound
{
    public readonly Option<SqlKeyword> Column;
    public readonly Option<SqlKeyword> Option_;
    public readonly SqlPunctuator Lpar;
    public readonly Sequence<SqlColumnDefinition, SqlComma> ColumnDefinitions;
    public readonly SqlPunctuator Rpar;

    /// <summary>
    /// Member validation
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlPunctuator lpar, Sequence<SqlColumnDefinition, SqlComma> columnDefinitions, SqlPunctuator rpar)
        {
        // Picks the first null required member in the order Lpar, ColumnDefinitions, Rpar. For
        // example, if lpar and rpar are both null, the exception names "Lpar". Column and Option_
        // are Option values and are not checked.
        string memberName =
            lpar is null ? "Lpar" :
            columnDefinitions is null ? "ColumnDefinitions" :
            rpar is null ? "Rpar" :
            null;
        if (memberName != null)
          throw new ArgumentNullException(memberName, $"{nameof(VtAsCopyColumns)} must not contain null members.");
        return true;
    }

    /// <summary>
    /// The validation call sits inside the ternary so it runs before the chained constructor. It
    /// either throws or returns true, so column always passes through unchanged. The trailing 0
    /// selects the protected storing overload rather than this constructor, which has the same
    /// other parameters.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal VtAsCopyColumns(Option<SqlKeyword> column, Option<SqlKeyword> option_, SqlPunctuator lpar, Sequence<SqlColumnDefinition, SqlComma> columnDefinitions, SqlPunctuator rpar) : this(MemberValidation(lpar, columnDefinitions, rpar) ? column : default, option_, lpar, columnDefinitions, rpar, 0) { }

    /// <summary>
    /// Same pattern as the constructor above; moving the ref LocationInfo to the first position is
    /// what selects the protected storing overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal VtAsCopyColumns(Option<SqlKeyword> column, Option<SqlKeyword> option_, SqlPunctuator lpar, Sequence<SqlColumnDefinition, SqlComma> columnDefinitions, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, columnDefinitions, rpar) ? column : default, option_, lpar, columnDefinitions, rpar) { }

    /// <summary>
    /// Stores the fields without any null check. The Serializer's CreateObject reaches this
    /// overload directly, so deserialized nodes skip MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected VtAsCopyColumns(Option<SqlKeyword> column, Option<SqlKeyword> option_, SqlPunctuator lpar, Sequence<SqlColumnDefinition, SqlComma> columnDefinitions, SqlPunctuator rpar, int __filler)
        : base(0)
    {
        this.Column = column;
        this.Option_ = option_;
        this.Lpar = lpar;
        this.ColumnDefinitions = columnDefinitions;
        this.Rpar = rpar;
    }
    [ExcludeFromCodeCoverage]
    protected VtAsCopyColumns(ref LocationInfo locationInfo, Option<SqlKeyword> column, Option<SqlKeyword> option_, SqlPunctuator lpar, Sequence<SqlColumnDefinition, SqlComma> columnDefinitions, SqlPunctuator rpar)
        : base(ref locationInfo, false)
    {
        this.Column = column;
        this.Option_ = option_;
        this.Lpar = lpar;
        this.ColumnDefinitions = columnDefinitions;
        this.Rpar = rpar;
    }
    /// <summary>
    /// Error-node constructors such as this one and those below leave Lpar, ColumnDefinitions and
    /// Rpar null, so code that reads those fields must allow for null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected VtAsCopyColumns(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal VtAsCopyColumns(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal VtAsCopyColumns(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected VtAsCopyColumns(PlainAtom node)
        : base(node)
    {
    }
    [ExcludeFromCodeCoverage]
    protected override int AstType => VtConstants.AsCopyColumns;
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
        // The index order 0 to 4 has to match SlotCount and the order used by Replace and the
        // Serializer. Option and Sequence children fill the slot themselves, while punctuators go
        // through slot.Fill.
        switch (index)
        {
            case 0:
                return this.Column.Fill(ref slot);
            case 1:
                return this.Option_.Fill(ref slot);
            case 2:
                return slot.Fill(this.Lpar);
            case 3:
                return this.ColumnDefinitions.Fill(ref slot);
            case 4:
                return slot.Fill(this.Rpar);
            default:
                // Any index outside 0 to 4 throws.
                throw new ArgumentException("Index out of bounds");
        }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 5;

    public const string NodeName = "AsCopyColumns";

    private static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<VtAsCopyColumns, Builder> Factory => factory ?? (factory = new NodeFactory());
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<VtAsCopyColumns, Builder>
    {
        protected override VtAsCopyColumns CreateErrorNode(ref LocationInfo location) => new VtAsCopyColumns(ref location);
        protected override VtAsCopyColumns CreateErrorNode(Sequence<PlainAtom> text) => new VtAsCopyColumns(text);
        public override Builder CreateBuilder(VtAsCopyColumns node) => new Builder(node);
    }
    /// <summary>
    /// Copies this instance. Optionally, the copy can be changed by the supplied parameters.
    /// </summary>
    /// <param name="column">SqlKeyword</param>
    /// <param name="option_">SqlKeyword</param>
    /// <param name="columnDefinitions">
    /// Sequence of SqlColumnDefinition</param>
    /// <param name="trackerTokenSource">If not null, will be used to pass a ICopyTrackerToken to the
    /// OnPreApply and OnPostApply events of the CopyTracker of the TreeReferenceManager.
    /// </param>
    /// <returns>
    /// A copy of this instance where the supplied (non-null) parameters and their children replace the original ones as children.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public VtAsCopyColumns Copy(bool? column = default, bool? option_ = default, Sequence<SqlColumnDefinition, SqlComma> columnDefinitions = default, ICopyTrackerTokenSource trackerTokenSource = default)
    {
        // Each bool? keyword argument works the same way: null keeps the current Option, true
        // inserts the keyword token, and false makes it empty. For example, Copy(column: false) on
        // a node that has COLUMN returns a node whose Column is empty, while Option_, Lpar,
        // ColumnDefinitions and Rpar are reused. Lpar and Rpar cannot be replaced through Copy.
        var copy = VtEmit.Instance.CreateAsCopyColumns(column.HasValue ? column.Value ? (SqlKeyword)Miberia.AnsiSql.AST.Keyword.Column : Option.Empty : this.Column, option_.HasValue ? option_.Value ? (SqlKeyword)Miberia.AnsiSql.AST.Keyword.Option_ : Option.Empty : this.Option_, this.Lpar, columnDefinitions ?? this.ColumnDefinitions, this.Rpar);
        // The new node and the optional tracker source are handed to TrackCopy before the copy is
        // returned.
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Rebuilds the node from ctx.Apply on each child, taken in slot order.
        return
            VtEmit.Instance.CreateAsCopyColumns(ctx.Apply(this.Column), ctx.Apply(this.Option_), ctx.Apply(this.Lpar), ctx.Apply(this.ColumnDefinitions), ctx.Apply(this.Rpar))
            ;
    }
    /// <summary>
    /// Returned as the serializer's Key.
    /// </summary>
    private const long uniqueKey = 639276723730595183;
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<VtAsCopyColumns>
    {
        public override long Key => uniqueKey;
        protected override void WriteChildren(VtAsCopyColumns node, SerializerContext ctx)
        {
            // The write order here has to match the read order in CreateObject, or the children
            // would be restored into the wrong members.
            node.Column.Serialize(ctx);
            node.Option_.Serialize(ctx);
            ctx.Write(node.Lpar);
            node.ColumnDefinitions.Serialize(ctx);
            ctx.Write(node.Rpar);
        }
        /// <summary>
        /// Reads the children back in the same order and uses the storing overload (trailing 0), so
        /// MemberValidation does not run.
        /// </summary>
        protected override VtAsCopyColumns CreateObject(SerializerContext ctx) => new VtAsCopyColumns(Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), (SqlPunctuator)ctx.Read(), Sequence<SqlColumnDefinition, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
    }
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<VtAsCopyColumns>
    {
        public Builder(VtAsCopyColumns origin = default)
            : base(origin)
        {
            // Only the presence of each keyword is copied. When the origin lacks a keyword, its
            // flag stays null rather than false, so BuildImpl's Copy keeps the origin's empty
            // Option. Lpar and Rpar are not held here; they come from the origin in Copy.
            if (origin != null)
            {
                if (origin.Column.HasValue)
                {
                    this.column = origin.Column.HasValue;
                }
                if (origin.Option_.HasValue)
                {
                    this.option_ = origin.Option_.HasValue;
                }
                this.columnDefinitions = origin.ColumnDefinitions;
            }
        }
        public override int TypeId => VtConstants.AsCopyColumns;
        private bool? column;
        public bool? Column
        {
            get => this.column;
            set
            {
                this.column = value;
                this.SetModified();
            }
        }
        private bool? option_;
        public bool? Option_
        {
            get => this.option_;
            set
            {
                this.option_ = value;
                this.SetModified();
            }
        }
        private Sequence<SqlColumnDefinition, SqlComma> columnDefinitions;
        private SequenceBuilder<SqlColumnDefinition, SqlComma> columnDefinitionsBuilder;
        /// <summary>
        /// The sequence builder is created lazily from the current sequence. Once it exists,
        /// BuildImpl uses its Build result instead of columnDefinitions.
        /// </summary>
        public SequenceBuilder<SqlColumnDefinition, SqlComma> ColumnDefinitionsBuilder => this.columnDefinitionsBuilder ?? (this.columnDefinitionsBuilder = this.CreateSequenceBuilder(this.columnDefinitions));
        public Sequence<SqlColumnDefinition, SqlComma> ColumnDefinitions
        {
            get => this.columnDefinitions;
            set
            {
                this.columnDefinitions = value;
                this.SetModified();
                // Setting a new sequence drops the existing sequence builder. Without this, the
                // old builder's result would override the value just assigned.
                this.columnDefinitionsBuilder = null;
            }
        }
        protected override VtAsCopyColumns BuildImpl()
        {
            // With an origin, the build goes through Copy, so any member left untouched, and both
            // punctuators, come from the origin. Without an origin, the flags, the sequence and
            // Comments are passed to VtEmit. An ArgumentNullException from that call is converted
            // by GetMissingMemberException.
            if (this.Origin != default)
                return this.Origin.Copy(this.column, this.option_, this.columnDefinitionsBuilder?.Build() ?? this.columnDefinitions, CopyTrackerToken);
            try
            {
                return VtEmit.Instance.AsCopyColumns(this.column, this.option_, this.columnDefinitionsBuilder?.Build() ?? this.columnDefinitions, Comments);
            }
            catch (ArgumentNullException e)
            {
              throw GetMissingMemberException(e);
            }
        }
    }
}
