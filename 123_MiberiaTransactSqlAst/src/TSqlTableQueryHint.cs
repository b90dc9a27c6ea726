/*
 * Defines the syntax-tree node for a table query hint with seven children: two keywords, an
 * opening parenthesis, an exposed object name, an optional comma, a comma-separated sequence of
 * table hints and a closing parenthesis. Internal constructors null-check the required children
 * before anything is assigned. Protected constructors assign without checks or create error nodes.
 * GetSlot exposes the children by index in declaration order, and the nested Serializer writes and
 * reads them in that same order. The nested Builder edits only the exposed name, the comma and the
 * hint sequence. It builds either by copying its origin node or by calling the emitter.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.Transact.Sql.Ast;

public class TSqlTableQueryHint : TSqlQueryHint
{
    public readonly SqlKeyword Table;
    public readonly TSqlKeyword Hint;
    public readonly SqlPunctuator Lpar;
    public readonly SqlName ExposedObjectName;
    /// <summary>
    /// Optional child and the only member that MemberValidation does not check.
    /// </summary>
    public readonly Option<SqlPunctuator> Comma;
    public readonly Sequence<TSqlTableHint, SqlComma> TableHintSequence;
    public readonly SqlPunctuator Rpar;

    public const string NodeName = "TableQueryHint";

    static NodeFactory factory;
    /// <summary>
    /// Returned as the Key of the nested Serializer.
    /// </summary>
    const long uniqueKey = 639276723842339436L;

    #region Constructors
/// <summary>
/// MemberValidation runs inside the chained argument list, so a null child throws before any field
/// is set. It only ever returns true, so table is always passed through unchanged.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal TSqlTableQueryHint(SqlKeyword table, TSqlKeyword hint, SqlPunctuator lpar, SqlName exposedObjectName, Option<SqlPunctuator> comma, Sequence<TSqlTableHint, SqlComma> tableHintSequence, SqlPunctuator rpar)
        : this(MemberValidation(table, hint, lpar, exposedObjectName, tableHintSequence, rpar) ? table : null, hint, lpar, exposedObjectName, comma, tableHintSequence, rpar, 0)
    {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    static bool MemberValidation(SqlKeyword table, TSqlKeyword hint, SqlPunctuator lpar, SqlName exposedObjectName, Sequence<TSqlTableHint, SqlComma> tableHintSequence, SqlPunctuator rpar)
    {
        // Picks the name of the first null member, tested in the order Table, Hint, Lpar,
        // ExposedObjectName, TableHintSequence, Rpar. For example, with both lpar and rpar null
        // the exception names Lpar.
        string __exceptionMessage = table == null ? nameof(Table) : (hint == null ? nameof(Hint) : (lpar == null ? nameof(Lpar) : (exposedObjectName == null ? nameof(ExposedObjectName) : (tableHintSequence == null ? nameof(TableHintSequence) : (rpar == null ? nameof(Rpar) : null)))));
        if (__exceptionMessage != null)
            throw new ArgumentNullException(__exceptionMessage, $"{nameof(TSqlTableQueryHint)} must not contain null members.");
        return true;
    }

    /// <summary>
    /// Assigns without any null check. The unused __filler argument only gives this overload a
    /// signature distinct from the validated internal one, and the serializer rebuilds nodes
    /// through it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected TSqlTableQueryHint(SqlKeyword table, TSqlKeyword hint, SqlPunctuator lpar, SqlName exposedObjectName, Option<SqlPunctuator> comma, Sequence<TSqlTableHint, SqlComma> tableHintSequence, SqlPunctuator rpar, int __filler) : base(0)
    {
        Table = table;
        Hint = hint;
        Lpar = lpar;
        ExposedObjectName = exposedObjectName;
        Comma = comma;
        TableHintSequence = tableHintSequence;
        Rpar = rpar;
    }

    /// <summary>
    /// Same validation as the first constructor, but records the given source location and passes
    /// false as the error flag to the base.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal TSqlTableQueryHint(SqlKeyword table, TSqlKeyword hint, SqlPunctuator lpar, SqlName exposedObjectName, Option<SqlPunctuator> comma, Sequence<TSqlTableHint, SqlComma> tableHintSequence, SqlPunctuator rpar, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(table, hint, lpar, exposedObjectName, tableHintSequence, rpar) ? table : null, hint, lpar, exposedObjectName, comma, tableHintSequence, rpar)
    {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected TSqlTableQueryHint(ref LocationInfo locationInfo, SqlKeyword table, TSqlKeyword hint, SqlPunctuator lpar, SqlName exposedObjectName, Option<SqlPunctuator> comma, Sequence<TSqlTableHint, SqlComma> tableHintSequence, SqlPunctuator rpar)
        : base(ref locationInfo, false)
    {
        Table = table;
        Hint = hint;
        Lpar = lpar;
        ExposedObjectName = exposedObjectName;
        Comma = comma;
        TableHintSequence = tableHintSequence;
        Rpar = rpar;
    }

    /// <summary>
    /// Leaves every child unassigned; the caller decides through isError whether the node is marked
    /// as an error.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected TSqlTableQueryHint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {}

    /// <summary>
    /// Used by NodeFactory to make an error node from raw text atoms.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected internal TSqlTableQueryHint(Sequence<PlainAtom> text) : base(text)
    {}

    /// <summary>
    /// Error node for a location: the base gets true as the error flag and no child is assigned.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected internal TSqlTableQueryHint(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected TSqlTableQueryHint(PlainAtom node)
        : base(node)
    {}
    #endregion

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected override int AstType => TSqlConstants.TableQueryHint;
    /// <summary>
    /// Maps indexes 0 to 6 onto the children in declaration order; for example, index 3 is
    /// ExposedObjectName. The optional comma and the sequence fill the slot themselves, and any
    /// other index throws.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill(Table);
            case 1:
                return slot.Fill(Hint);
            case 2:
                return slot.Fill(Lpar);
            case 3:
                return slot.Fill(ExposedObjectName);
            case 4:
                return Comma.Fill(ref slot);
            case 5:
                return TableHintSequence.Fill(ref slot);
            case 6:
                return slot.Fill(Rpar);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    /// Must equal the number of cases handled in GetSlot.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected override int SlotCount => 7;

    /// <summary>
    /// Created on first access and then cached in the static field.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public static new Factory<TSqlTableQueryHint, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Arguments left null keep this node's current value, and Table, Hint, Lpar and Rpar are
    /// always reused. The copy is then registered through TrackCopy with the given token source.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public TSqlTableQueryHint Copy(SqlName exposedObjectName = null, bool? comma = null, Sequence<TSqlTableHint, SqlComma> tableHintSequence = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // For comma, null keeps the existing option, true puts in a comma punctuator and false
        // gives an empty option.
        var copy = TSqlEmit.Instance.CreateTableQueryHint(Table, Hint, Lpar, exposedObjectName ?? ExposedObjectName, comma.HasValue ? (comma.Value ? Miberia.AnsiSql.AST.Punctuator.Comma : Option.Empty) : Comma, tableHintSequence ?? TableHintSequence, Rpar);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Rebuilds the node with the replacer context applied to each of the seven children.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        => TSqlEmit.Instance.CreateTableQueryHint(ctx.Apply(Table), ctx.Apply(Hint), ctx.Apply(Lpar), ctx.Apply(ExposedObjectName), ctx.Apply(Comma), ctx.Apply(TableHintSequence), ctx.Apply(Rpar));

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    class NodeFactory : Zenletia.Common.AST.Factory<TSqlTableQueryHint, Builder>
    {
        protected override TSqlTableQueryHint CreateErrorNode(ref LocationInfo location)
        {
            return new TSqlTableQueryHint(ref location);
        }

        protected override TSqlTableQueryHint CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TSqlTableQueryHint(text);
        }

        public override Builder CreateBuilder(TSqlTableQueryHint node)
        {
            return new Builder(node);
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    class Serializer : CompoundSerializer<TSqlTableQueryHint>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// Writes the children in slot order. CreateObject reads them back positionally, so both
        /// methods must keep the same order.
        /// </summary>
        protected override void WriteChildren(TSqlTableQueryHint node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            ctx.Write(node.Table);
            ctx.Write(node.Hint);
            ctx.Write(node.Lpar);
            ctx.Write(node.ExposedObjectName);
            node.Comma.Serialize(ctx);
            node.TableHintSequence.Serialize(ctx);
            ctx.Write(node.Rpar);
        }

        /// <summary>
        /// Goes through the __filler constructor, so the children read back are assigned without
        /// null checks.
        /// </summary>
        protected override TSqlTableQueryHint CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            return new TSqlTableQueryHint(((SqlKeyword)ctx.Read()), ((TSqlKeyword)ctx.Read()), ((SqlPunctuator)ctx.Read()), ((SqlName)ctx.Read()), Option<SqlPunctuator>.Read(ctx), Sequence<TSqlTableHint, SqlComma>.Read(ctx), ((SqlPunctuator)ctx.Read()), 0);
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public new class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlTableQueryHint>
    {
        /// <summary>
        /// Seeds the editable members from an existing node. Table, Hint, Lpar and Rpar are not
        /// held here and come from the origin at build time.
        /// </summary>
        public Builder(TSqlTableQueryHint origin = null) : base(origin)
        {
            if (origin != null)
            {
                exposedObjectName.Value = origin.ExposedObjectName;
                // comma stays null when the origin has no comma, which Copy treats as keeping the
                // origin's empty option; otherwise it becomes true.
                if ((origin.Comma).HasValue)
                    comma = (origin.Comma).HasValue;
                tableHintSequence = origin.TableHintSequence;
            }
        }

        public override int TypeId => TSqlConstants.TableQueryHint;

        public SqlName ExposedObjectName
        {
            get { return exposedObjectName.Value; }
            set
            {
                // A null name is rejected at once rather than at build time.
                exposedObjectName.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(ExposedObjectName)} value can't be null."), this);
            }
        }

        public TBuilder GetExposedObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName 
            where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref exposedObjectName);

        public void SetExposedObjectNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlName => exposedObjectName.SetBuilder(builder, this);

        public MemberProxy<SqlName> GetExposedObjectNameSlot()
            => CreateMemberProxy<Builder, SqlName>(this, ((x) => ref x.exposedObjectName));
        Member<SqlName> exposedObjectName;

        public bool? Comma
        {
            get { return comma; }
            set
            {
                comma = value;
                SetModified();
            }
        }
        bool? comma;

        /// <summary>
        /// Created on first use from the current sequence, then reused until TableHintSequence is
        /// set directly.
        /// </summary>
        public SequenceBuilder<TSqlTableHint, SqlComma> TableHintSequenceBuilder => tableHintSequenceBuilder ?? (tableHintSequenceBuilder = CreateSequenceBuilder(tableHintSequence));

        public Sequence<TSqlTableHint, SqlComma> TableHintSequence
        {
            get { return tableHintSequence; }
            set
            {
                tableHintSequence = value;
                SetModified();
                tableHintSequenceBuilder = null; // drop builder if set directly
            }
        }
        Sequence<TSqlTableHint, SqlComma> tableHintSequence;

        SequenceBuilder<TSqlTableHint, SqlComma> tableHintSequenceBuilder;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override TSqlTableQueryHint BuildImpl()
        {
            // With an origin, the edits go through Copy. A hint sequence builder, when present,
            // takes precedence over the stored sequence.
            if (Origin != null)
                return Origin.Copy(exposedObjectName.GetValue(), comma, tableHintSequenceBuilder?.Build() ?? tableHintSequence,  CopyTrackerToken);
            try
            {
                // Without an origin, the emitter builds the node from the three editable members
                // plus any collected comments.
                return TSqlEmit.Instance.TableQueryHint(exposedObjectName.GetValue(), comma, tableHintSequenceBuilder?.Build() ?? tableHintSequence, Comments);
            }
            catch (ArgumentNullException ane)
            {
                // Turns the raw ArgumentNullException into the builder's missing-member exception.
                throw GetMissingMemberException(ane);
            }
        }
    }
}
