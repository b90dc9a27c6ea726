/*
 * An immutable syntax node for a parenthesized, comma-separated list of names, exposed through
 * ITSqlContainsColumnSpec and holding a left parenthesis, the name sequence and a right
 * parenthesis. The internal constructors reject null members and then chain to protected
 * constructors that only assign fields. GetSlot, the Serializer and Replace all treat the three
 * children in the same order: Lpar, Columns, Rpar. The nested Builder can change only Columns. It
 * takes either a whole sequence or a lazily created sequence builder, and it builds by copying its
 * origin when there is one.
 */
namespace Miberia.Transact.Sql.Ast;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;


[ExcludeFromCodeCoverage]
public class TSqlContainsColumnList : TSqlCompound, ITSqlContainsColumnSpec
{
    public readonly SqlPunctuator Lpar;

    public readonly Sequence<SqlName, SqlComma> Columns;

    public readonly SqlPunctuator Rpar;

    public const string NodeName = "ContainsColumnList";

    private static NodeFactory factory;

    private const long uniqueKey = 639312301134803425L;

    /// <summary>
    /// MemberValidation runs inside the initializer, so a null member throws before the base
    /// constructor runs. It either throws or returns true, so the conditional always passes lpar
    /// through unchanged.
    /// </summary>
    internal TSqlContainsColumnList(SqlPunctuator lpar, Sequence<SqlName, SqlComma> columns, SqlPunctuator rpar)
        : this(MemberValidation(lpar, columns, rpar) ? lpar : null, columns, rpar, 0)
    {

    }

    /// <summary>
    /// Members are checked in the order Lpar, Columns, Rpar, and only the first null one is named.
    /// For example, if both Columns and Rpar are null, the exception's parameter name is "Columns".
    /// </summary>
    private static bool MemberValidation(SqlPunctuator lpar, Sequence<SqlName, SqlComma> columns, SqlPunctuator rpar)
    {
        string message = null;
        if (lpar == null)
        {
            message = "Lpar";
        }
        else if (columns == null)
        {
            message = "Columns";
        }
        else if (rpar == null)
        {
            message = "Rpar";
        }
        if (message != null)
        {
            throw new System.ArgumentNullException(message, "TSqlContainsColumnList must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// Assigns the fields without any null check. The int parameter only selects this overload; the
    /// checked constructor and the Serializer's CreateObject both reach it by passing 0.
    /// </summary>
    protected TSqlContainsColumnList(SqlPunctuator lpar, Sequence<SqlName, SqlComma> columns, SqlPunctuator rpar, int __filler)
        : base(0)
    {
        this.Lpar = lpar;
        this.Columns = columns;
        this.Rpar = rpar;
    }

    internal TSqlContainsColumnList(SqlPunctuator lpar, Sequence<SqlName, SqlComma> columns, SqlPunctuator rpar, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(lpar, columns, rpar) ? lpar : null, columns, rpar)
    {

    }

    protected TSqlContainsColumnList(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columns, SqlPunctuator rpar)
        : base(ref locationInfo, isError: false)
    {
        this.Lpar = lpar;
        this.Columns = columns;
        this.Rpar = rpar;
    }

    /// <summary>
    /// Sets only the error flag and location; Lpar, Columns and Rpar stay null.
    /// </summary>
    protected TSqlContainsColumnList(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {

    }

    protected internal TSqlContainsColumnList(Sequence<PlainAtom> text)
        : base(text)
    {

    }

    /// <summary>
    /// Used by NodeFactory to build an error node at a location. The fields are never assigned
    /// here.
    /// </summary>
    protected internal TSqlContainsColumnList(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    {

    }

    protected TSqlContainsColumnList(PlainAtom node)
        : base(node)
    {

    }

    protected override int AstType => TSqlConstants.ContainsColumnList;

    /// <summary>
    /// Index 0 to 2 must agree with SlotCount. Lpar and Rpar fill the slot as atoms, while Columns
    /// fills it through its own sequence logic.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
        return index switch
        {
            0 => slot.Fill((Atom)Lpar),
            1 => Columns.Fill(ref slot),
            2 => slot.Fill((Atom)Rpar),
            _ => throw new System.ArgumentException("Index out of bounds"),
        };
    }

    protected override int SlotCount => 3;

    /// <summary>
    /// The factory is created on first access and cached in the static field.
    /// </summary>
    public static Factory<TSqlContainsColumnList, TSqlContainsColumnList.Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Only the column sequence can be replaced; the original parentheses are always reused. A null
    /// columns argument keeps the current Columns.
    /// </summary>
    public TSqlContainsColumnList Copy(Sequence<SqlName, SqlComma> columns = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = TSqlEmit.Instance.CreateContainsColumnList(Lpar, columns ?? Columns, Rpar);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    protected override Compound Replace(ReplacerContext ctx)
    {
        return TSqlEmit.Instance.CreateContainsColumnList(ctx.Apply(Lpar), ctx.Apply(Columns), ctx.Apply(Rpar));
    }

    private class NodeFactory : Factory<TSqlContainsColumnList, TSqlContainsColumnList.Builder>
    {
        protected override TSqlContainsColumnList CreateErrorNode(ref LocationInfo location)
        {
            return new TSqlContainsColumnList(ref location);
        }

        protected override TSqlContainsColumnList CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TSqlContainsColumnList(text);
        }

        public override TSqlContainsColumnList.Builder CreateBuilder(TSqlContainsColumnList node)
        {
            return new TSqlContainsColumnList.Builder(node);
        }
    }

    /// <summary>
    /// Exported so that composition can discover this serializer. Key tags this node type in
    /// serialized data, and WriteChildren and CreateObject must use the same child order.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlContainsColumnList>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(TSqlContainsColumnList node, SerializerContext ctx)
        {
            ctx.Write(node.Lpar);
            node.Columns.Serialize(ctx);
            ctx.Write(node.Rpar);
        }

        protected override TSqlContainsColumnList CreateObject(SerializerContext ctx)
        {
            // Reads Lpar, Columns and Rpar in the order they were written, and uses the unchecked
            // constructor.
            return new TSqlContainsColumnList((SqlPunctuator)ctx.Read(), Sequence<SqlName, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlContainsColumnList>
    {
        private Sequence<SqlName, SqlComma> columns;

        private SequenceBuilder<SqlName, SqlComma> columnsBuilder;

        public Builder(TSqlContainsColumnList origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                this.columns = origin.Columns;
            }
        }

        public override int TypeId => TSqlConstants.ContainsColumnList;

        /// <summary>
        /// Created from the current columns on first access. A pending builder takes priority over
        /// the columns field in BuildImpl.
        /// </summary>
        public SequenceBuilder<SqlName, SqlComma> ColumnsBuilder => columnsBuilder ?? (columnsBuilder = CreateSequenceBuilder(columns));

        public Sequence<SqlName, SqlComma> Columns
        {
            get
            {

                return columns;
            }
            set
            {
                columns = value;
                SetModified();
                // Dropping the builder stops BuildImpl from choosing a stale builder over the
                // sequence that was just set.
                columnsBuilder = null;
            }
        }

        protected override TSqlContainsColumnList BuildImpl()
        {
            if (Origin != null)
            {
                // With an origin, Copy keeps the origin's parentheses and carries the copy-tracker
                // token.
                return Origin.Copy(columnsBuilder?.Build() ?? columns, CopyTrackerToken);
            }
            try
            {
                // Without an origin, only the columns and comments are passed on. An
                // ArgumentNullException about a missing member is turned into the builder's
                // missing-member exception.
                return TSqlEmit.Instance.ContainsColumnList(columnsBuilder?.Build() ?? columns, Comments);
            }
            catch (System.ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
