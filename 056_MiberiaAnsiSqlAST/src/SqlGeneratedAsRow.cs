/*
 * Represents a syntax-tree node for a "generated as row" clause value, with three required
 * children: two keywords and a start/end keyword node. The internal constructors reject null for
 * any of the three before chaining to protected constructors that only assign fields. New nodes
 * come from Copy, Replace or Builder through SqlEmit.Instance. GetSlot and Serializer both use the
 * order Aas, Row, Keyword.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST;

public class SqlGeneratedAsRow
    : SqlGeneratedClauseValue
{
    public const string NodeName = "GeneratedAsRow";
    public readonly SqlKeyword Aas;
    public readonly SqlKeyword Row;
    public readonly SqlStartEndKeyword Keyword;

    /// <summary>
    /// MemberValidation throws before any field is assigned. The conditional never yields null,
    /// because validation either returns true or throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlGeneratedAsRow(
        SqlKeyword aas,
        SqlKeyword row,
        SqlStartEndKeyword keyword
    )
        : this(MemberValidation(aas, row, keyword) ? aas : null, row, keyword, 0) { }

    /// <summary>
    /// The checks run in the order Aas, Row, Keyword, so the first null one found names the
    /// exception.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword aas, SqlKeyword row, SqlStartEndKeyword keyword) =>
        aas == null ? throw new ArgumentNullException("Aas", $"SqlGeneratedAsRow must not contain null members.")
        : row == null ? throw new ArgumentNullException("Row", $"SqlGeneratedAsRow must not contain null members.")
        : keyword == null ? throw new ArgumentNullException("Keyword", $"SqlGeneratedAsRow must not contain null members.")
        : true;

    /// <summary>
    /// __filler only separates this signature from the validating overload. No null checks run
    /// here, and Serializer.CreateObject relies on that.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlGeneratedAsRow(
        SqlKeyword aas,
        SqlKeyword row,
        SqlStartEndKeyword keyword,
        int __filler
    )
        : base(0)
    {
        Aas = aas;
        Row = row;
        this.Keyword = keyword;
    }

    [ExcludeFromCodeCoverage]
    internal SqlGeneratedAsRow(
        SqlKeyword aas,
        SqlKeyword row,
        SqlStartEndKeyword keyword,
        ref LocationInfo locationInfo
    )
        : this(ref locationInfo, MemberValidation(aas, row, keyword) ? aas : null, row, keyword) { }

    /// <summary>
    /// Passing false to the base marks a normal, non-error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlGeneratedAsRow(
        ref LocationInfo locationInfo,
        SqlKeyword aas,
        SqlKeyword row,
        SqlStartEndKeyword keyword
    )
        : base(ref locationInfo, false)
    {
        Aas = aas;
        Row = row;
        this.Keyword = keyword;
    }

    [ExcludeFromCodeCoverage]
    protected SqlGeneratedAsRow(
        ref LocationInfo locationInfo,
        bool isError
    )
        : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal SqlGeneratedAsRow(Sequence<PlainAtom> text)
        : base(text) { }

    /// <summary>
    /// Passing true to the base creates an error node, which NodeFactory uses for locations.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlGeneratedAsRow(ref LocationInfo locationInfo)
        : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected SqlGeneratedAsRow(PlainAtom node)
        : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.GeneratedAsRow;

    /// <summary>
    /// Any index outside 0..2 throws, which matches SlotCount of 3.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) =>
        index switch
        {
            0 => slot.Fill(Aas),
            1 => slot.Fill(Row),
            2 => slot.Fill(Keyword),
            _ => throw new System.ArgumentException("Index out of bounds"),
        };

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<SqlGeneratedAsRow, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Copy takes a plain StartEndKeyword rather than a node. When one is given, a new keyword node
    /// is emitted from it through SqlEmit.Instance. When it is null, the existing Keyword node is
    /// reused. Aas and Row are always reused.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlGeneratedAsRow Copy(
        StartEndKeyword? keyword = null,
        Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = null
    )
    {
        var result = SqlEmit.Instance.CreateGeneratedAsRow(
            Aas,
            Row,
            keyword == null ? this.Keyword : SqlEmit.Instance.StartEndKeyword(keyword.Value)
        );
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) =>
        SqlEmit.Instance.CreateGeneratedAsRow(
            ctx.Apply(Aas),
            ctx.Apply(Row),
            ctx.Apply(this.Keyword)
        );

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlGeneratedAsRow, Builder>
    {
        protected override SqlGeneratedAsRow CreateErrorNode(
            ref LocationInfo location
        ) =>
            new(ref location);

        protected override SqlGeneratedAsRow CreateErrorNode(
            Sequence<PlainAtom> text
        ) =>
            new(text);

        public override Builder CreateBuilder(SqlGeneratedAsRow node) =>
            new(node);
    }

    /// <summary>
    /// The write order Aas, Row, Keyword must match the three casts in CreateObject.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Reliability", "CA2007:Consider calling ConfigureAwait on the await", Justification = "Generated code")]
    internal class
        Serializer : Compound.CompoundSerializer<SqlGeneratedAsRow>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(
            SqlGeneratedAsRow node,
            SerializerContext ctx
        )
        {
            ctx.Write(node.Aas);
            ctx.Write(node.Row);
            ctx.Write(node.Keyword);
        }

        /// <summary>
        /// Arguments are evaluated left to right, so the reads line up with WriteChildren. The
        /// trailing 0 selects the non-validating constructor.
        /// </summary>
        protected override SqlGeneratedAsRow CreateObject(
            SerializerContext ctx
        ) =>
            new(
                (SqlKeyword)ctx.Read(),
                (SqlKeyword)ctx.Read(),
                (SqlStartEndKeyword)ctx.Read(),
                0
            );
    }

    private const long uniqueKey = 639276723485254339;

    /// <summary>
    /// The builder keeps the keyword as a StartEndKeyword value, not as a node. Aas and Row are not
    /// editable here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class
        Builder : CompoundBuilder<SqlGeneratedAsRow>
    {
        private StartEndKeyword keyword;

        public Builder(SqlGeneratedAsRow? origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                // The origin node's Kind is cast back to StartEndKeyword so the value can be
                // edited.
                keyword = (StartEndKeyword)origin.Keyword.Kind;
            }
        }

        public override int TypeId => SqlConstants.GeneratedAsRow;

        public StartEndKeyword Keyword
        {
            get => keyword;
            // SetModified flags the builder as changed after the new value is stored.
            set
            {
                _ = this.Origin;
                keyword = value;
                SetModified();
            }
        }

        /// <summary>
        /// With an Origin, keyword is passed as non-null, so Copy always emits a fresh keyword
        /// node, even when the value is unchanged. Without an Origin, an unset keyword keeps its
        /// type's default value. Any ArgumentNullException is turned into a missing-member
        /// exception.
        /// </summary>
        protected override SqlGeneratedAsRow BuildImpl()
        {
            if (Origin != null)
            {
                return Origin.Copy(keyword, CopyTrackerToken);
            }

            try
            {
                return SqlEmit.Instance.GeneratedAsRow(keyword, Comments);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
