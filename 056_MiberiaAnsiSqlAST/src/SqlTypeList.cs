/*
 * Represents the parenthesized, comma-separated type list used after IS [NOT] OF as an immutable
 * node with three ordered children: the opening parenthesis, the separated sequence and the
 * closing parenthesis. Internal constructors null-check all three children before storing them,
 * while the serializer and error paths bypass that check. GetSlot, WriteChildren and CreateObject
 * share the child order. The Builder edits only the sequence and reuses the parentheses from its
 * origin through Copy.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST;
#nullable enable


public class SqlTypeList : SqlCompound
{
    public const string NodeName = "TypeList";

    public readonly SqlPunctuator Lpar;
    /// <summary>
    /// Holds the items together with their comma separators; the rule in GetSlot marks the list as
    /// one or more items.
    /// </summary>
    public readonly Sequence<SqlTypeListItem, SqlComma> TypeList;
    public readonly SqlPunctuator Rpar;

    private static NodeFactory? factory;
    private const long uniqueKey = 639276723486150516L;

    /// <summary>
    /// MemberValidation throws or returns true, so lpar always passes through while the check runs
    /// before the chained constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlTypeList(SqlPunctuator lpar, Sequence<SqlTypeListItem, SqlComma> typeList, SqlPunctuator rpar) : this(MemberValidation(lpar, typeList, rpar) ? lpar : null, typeList, rpar, 0) { }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlPunctuator lpar, Sequence<SqlTypeListItem, SqlComma> typeList, SqlPunctuator rpar)
    {
        // Reports the first null in the order Lpar, TypeList, Rpar. The sequence case uses this
        // class's NodeName, "TypeList".
        var ___name = lpar is null ? "Lpar" : typeList is null ? NodeName : rpar is null ? "Rpar" : null;
        if (___name != null)
        {
            throw new ArgumentNullException(___name, "SqlTypeList must not contain null members.");
        }

        return true;
    }
    /// <summary>
    /// Unchecked constructor selected by the filler argument; the serializer uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlTypeList(SqlPunctuator lpar, Sequence<SqlTypeListItem, SqlComma> typeList, SqlPunctuator rpar, int __filler) : base(0)
    {
        Lpar = lpar;
        TypeList = typeList;
        Rpar = rpar;
    }
    [ExcludeFromCodeCoverage]
    internal SqlTypeList(SqlPunctuator lpar, Sequence<SqlTypeListItem, SqlComma> typeList, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, typeList, rpar) ? lpar : null, typeList, rpar) { }
    [ExcludeFromCodeCoverage]
    protected SqlTypeList(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<SqlTypeListItem, SqlComma> typeList, SqlPunctuator rpar) : base(ref locationInfo, false)
    {
        Lpar = lpar;
        TypeList = typeList;
        Rpar = rpar;
    }
    [ExcludeFromCodeCoverage]
    protected SqlTypeList(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    [ExcludeFromCodeCoverage]
    protected internal SqlTypeList(Sequence<PlainAtom> text) : base(text) { }
    [ExcludeFromCodeCoverage]
    protected internal SqlTypeList(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }
    [ExcludeFromCodeCoverage]
    protected SqlTypeList(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.TypeList;
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot 1 lets the sequence fill itself, covering items and separators, and slot order
        // matches serialization.
        switch (index)
        {
            case 0:
                // Rule 0:  Lpar:'(':Punctuator
                return slot.Fill(Lpar);
            case 1:
                // Rule 1:  TypeList:SqlTypeListItem:','`**`OneOrMore
                return TypeList.Fill(ref slot);
            case 2:
                // Rule 2:  Rpar:')':Punctuator
                return slot.Fill(Rpar);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    [ExcludeFromCodeCoverage]
    public static Factory<SqlTypeList, Builder> Factory => factory ??= new NodeFactory();

    /// <summary>
    /// Only the sequence is replaceable; both parentheses are reused, and the copy is registered
    /// through TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlTypeList Copy(Sequence<SqlTypeListItem, SqlComma>? typeList = null, ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        var copy = SqlEmit.Instance.CreateTypeList(Lpar, typeList ?? TypeList, Rpar);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Every child, parentheses included, passes through the replacer context.
        return SqlEmit.Instance.CreateTypeList(ctx.Apply<SqlPunctuator>(Lpar), ctx.Apply<SqlTypeListItem, SqlComma>(TypeList), ctx.Apply<SqlPunctuator>(Rpar));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlTypeList, Builder>
    {
        protected override SqlTypeList CreateErrorNode(ref LocationInfo location) => new SqlTypeList(ref location);
        protected override SqlTypeList CreateErrorNode(Sequence<PlainAtom> text) => new SqlTypeList(text);
        public override Builder CreateBuilder(SqlTypeList node) => new Builder(node);

    }
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SqlTypeList>
    {
        public override long Key => uniqueKey;
        protected override void WriteChildren(SqlTypeList node, SerializerContext ctx)
        {
            ctx.Write(node.Lpar);
            // The sequence serializes itself between the two punctuators, and CreateObject reads
            // it back with Sequence.Read in the same position.
            node.TypeList.Serialize(ctx);
            ctx.Write(node.Rpar);
        }

        protected override SqlTypeList CreateObject(SerializerContext ctx)
        {
            return new SqlTypeList((SqlPunctuator)ctx.Read(), Sequence<SqlTypeListItem, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
        }
    }
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlTypeList>
    {
        /// <summary>
        /// Only the sequence is taken from the origin; Lpar and Rpar come back through Copy in
        /// BuildImpl.
        /// </summary>
        public Builder(SqlTypeList? origin = null) : base(origin)
        {
            if (origin != null)
            {
                this.typeList = origin.TypeList;
            }
        }

        public override int TypeId
        {
            get
            {
                return SqlConstants.TypeList;
            }
        }

        private Sequence<SqlTypeListItem, SqlComma> typeList;
        /// <summary>
        /// Created lazily from typeList the first time TypeListBuilder is read, and discarded
        /// whenever TypeList is assigned.
        /// </summary>
        private SequenceBuilder<SqlTypeListItem, SqlComma>? typeListBuilder;
        public SequenceBuilder<SqlTypeListItem, SqlComma> TypeListBuilder
        {
            get
            {
                return typeListBuilder ?? (typeListBuilder = CreateSequenceBuilder(typeList));
            }
        }

        public Sequence<SqlTypeListItem, SqlComma> TypeList
        {
            get
            {
                return this.typeList;
            }
            // Assigning a whole sequence marks the builder modified and drops any pending sequence
            // builder. Later edits through TypeListBuilder then start from the new value.
            set
            {
                this.typeList = value;
                SetModified();
                this.typeListBuilder = null;
            }
        }

        /// <summary>
        /// A requested sequence builder takes precedence over the stored sequence. With an origin
        /// the result is a Copy; otherwise it is a fresh node carrying Comments, and a missing
        /// member's ArgumentNullException is rethrown through GetMissingMemberException.
        /// </summary>
        protected override SqlTypeList BuildImpl()
        {
            if (Origin != null)
            {
                return Origin.Copy(typeListBuilder?.Build() ?? typeList, CopyTrackerToken);
            }
            try
            {
                return SqlEmit.Instance.TypeList(typeListBuilder?.Build() ?? typeList, Comments);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}// SqlTypeList
#nullable restore
