/*
 * Defines an immutable syntax-tree node, derived from SqlInsertIntoValues, that holds a keyword
 * and a comma-separated sequence of row expressions. Nodes come from validating internal
 * constructors, from error-node constructors used by the nested factory, or from the serializer,
 * which writes the keyword and then the sequence and reads them back in that order. Tree walkers
 * see the keyword as slot 0 and the sequence as slot 1. The nested Builder edits only the row
 * list, either as a whole sequence or through a lazily created sequence builder, and when it has
 * an origin it keeps that origin's keyword.
 */
namespace Miberia.Transact.Sql.Ast;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

public class TSqlInsertIntoValues : SqlInsertIntoValues {

    #region fields
    /// <summary>
    /// The Builder does not expose this member and Copy reuses it unchanged, so of the rebuilding
    /// paths here only Replace can change it.
    /// </summary>
    public readonly SqlKeyword Values;
    public readonly Sequence<SqlExpr, SqlComma> RowList;
    #endregion fields
    #region factory
    private static readonly Nil InitToken;
    static TSqlInsertIntoValues() { InitToken = TSqlLanguageServices.InitToken; }

    [ExcludeFromCodeCoverage]
    public static Factory<TSqlInsertIntoValues, TSqlInsertIntoValues.Builder> Factory => factory ?? (factory = new NodeFactory());
    static TSqlInsertIntoValues.NodeFactory factory;
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TSqlInsertIntoValues, TSqlInsertIntoValues.Builder> {
        protected override TSqlInsertIntoValues CreateErrorNode(ref LocationInfo location) {
            return new TSqlInsertIntoValues(ref location);
        }
        protected override TSqlInsertIntoValues CreateErrorNode(Sequence<PlainAtom> text) {
            return new TSqlInsertIntoValues(text);
        }
        public override Builder CreateBuilder(TSqlInsertIntoValues node) { return new Builder(node); }
    }
    #endregion factory

    /// <summary>
    /// Validation runs in the initializer, so a null member throws before the base constructor
    /// runs. It reports the first null in the order Values, then RowList; for example, if both are
    /// null the parameter name is "Values".
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal
    TSqlInsertIntoValues(SqlKeyword values, Sequence<SqlExpr, SqlComma> rowList)
        : this(MemberValidation(values, rowList) ? values : null, rowList, 0) {}
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword values, Sequence<SqlExpr, SqlComma> rowList) {
        var message = 
            values == null ? "Values" : 
            rowList == null ? "RowList" : null;
        if (message != null) 
            throw new System.ArgumentNullException(message, "TSqlInsertIntoValues must not contain null members.");
        return true;
    }
    /// <summary>
    /// The int parameter only selects this non-validating overload, which the serializer calls with
    /// whatever it reads.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlInsertIntoValues(SqlKeyword values, Sequence<SqlExpr, SqlComma> rowList, int __filler)
        : base(0) {
        _ = InitToken;;
        this.Values = values;;
        this.RowList = rowList;;
    }

    [ExcludeFromCodeCoverage]
    internal
    TSqlInsertIntoValues(SqlKeyword values, Sequence<SqlExpr, SqlComma> rowList, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(values, rowList) ? values : null, rowList) {}

    [ExcludeFromCodeCoverage]
    protected
    TSqlInsertIntoValues(ref LocationInfo locationInfo, SqlKeyword values, Sequence<SqlExpr, SqlComma> rowList)
        : base(ref locationInfo, false) {
        _ = InitToken;;
        this.Values = values;;
        this.RowList = rowList;;
    }
    [ExcludeFromCodeCoverage]
    protected
    TSqlInsertIntoValues(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) {
        _ = InitToken;;
    }
    [ExcludeFromCodeCoverage]
    protected internal TSqlInsertIntoValues(Sequence<PlainAtom> text)
        : base(text) {
        _ = InitToken;;
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlInsertIntoValues(ref LocationInfo locationInfo)
        : base(ref locationInfo, true) {
        _ = InitToken;;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlInsertIntoValues(PlainAtom node)
        : base(node) {
        _ = InitToken;;
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TSqlInsertIntoValues> {
        public
        override long Key => uniqueKey;
        protected override void WriteChildren(TSqlInsertIntoValues node, SerializerContext ctx) {
ctx.Write<SqlKeyword>(node.Values);
// The sequence serializes itself after the keyword; CreateObject reads back in the same order, the
// keyword first and then Sequence.Read.
node.RowList.Serialize(ctx);
        }

        protected
        override TSqlInsertIntoValues CreateObject(SerializerContext ctx) {
return new TSqlInsertIntoValues((SqlKeyword)ctx.Read(), Sequence<SqlExpr, SqlComma>.Read(ctx), 0);
        }
    }
    const long uniqueKey = 639276723842349603L;

    #region NodeBase<TSqlInsertIntoValues> Members
    [ExcludeFromCodeCoverage]
    protected override int AstType {
        get { return TSqlConstants.InsertIntoValues; }
    }
    /// <summary>
    /// Slot 0 takes the keyword and slot 1 lets RowList fill the slot itself and returns its
    /// result; any index outside SlotCount's 2 throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
		if (index == 0)
            return slot.Fill(Values);
        if (index == 1)
            return RowList.Fill(ref slot);
        throw new System.ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
        get { return 2; }
    }
    #endregion NodeBase<TSqlInsertIntoValues> Members

    public const string NodeName = "InsertIntoValues";

    /// <summary>
    /// A null rowList keeps the current RowList, and Values is always reused, so Copy() with no
    /// arguments yields a new node with the same children, recorded through TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlInsertIntoValues Copy(Sequence<SqlExpr, SqlComma> rowList = null, 
                       ICopyTrackerTokenSource trackerTokenSource = null)
    {
TSqlInsertIntoValues result = TSqlEmit.Instance.CreateInsertIntoValues(
        Values, rowList ?? RowList
        );
        TrackCopy(result, trackerTokenSource);
        return result;
    }

	#region  Compound<TSqlInsertIntoValues> Members

    /// <summary>
    /// Applies the replacer to both children and builds a fresh node from the results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
return TSqlEmit.Instance.CreateInsertIntoValues(
                    ctx.Apply(Values), ctx.Apply(RowList)
                    );
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }

	#endregion  Compound<TSqlInsertIntoValues> Members

    #region Builder
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlInsertIntoValues> {

        /// <summary>
        /// Seeded from the origin; the keyword is not copied because BuildImpl reaches it through
        /// Origin.Copy.
        /// </summary>
        Sequence<SqlExpr, SqlComma> rowList;
		#region constructors
        public
        Builder(TSqlInsertIntoValues origin = null)
            : base(origin) {
            if (origin != null) {
rowList = origin.RowList;
            }
        }
        #endregion constructors

        #region Building methods
        public override int TypeId => TSqlConstants.InsertIntoValues;
        /// <summary>
        /// Provides access to a sequence builder for RowList.
        /// If ElementBuilder is defined, a sequence of builders is
        /// created using this member as initialization sequence! In
        /// that case, to access element at index "i", use code:
        /// builder.RowListBuilder[i]
        /// If ElementBuilder in not defined, RowListBuilder is just
        /// a converted RowList sequence where element at position 'i' is
        /// the same as: builder.RowList[i]
        /// </summary>
        SequenceBuilder<SqlExpr, SqlComma> rowListBuilder;
        /// <summary>
        /// Created from rowList on first access and cached until RowList is assigned again.
        /// </summary>
        public SequenceBuilder<SqlExpr, SqlComma> RowListBuilder => rowListBuilder ?? 
(rowListBuilder = CreateSequenceBuilder(rowList));
        public Sequence<SqlExpr, SqlComma> RowList {
            get { return rowList; }
            // Dropping the cached sequence builder makes the next RowListBuilder access start from
            // the new value and keeps BuildImpl from preferring earlier builder edits over it;
            // SetModified marks the builder as changed.
            set { 
                rowList = value; 
                SetModified(); 
                rowListBuilder = null; 
            }
        }
///<summary>
/// Builds TSqlInsertIntoValues node.
/// </summary>
protected override TSqlInsertIntoValues BuildImpl()
{ 
    // With an origin, the node is copied so that its keyword carries over. The row list comes from
    // the sequence builder if one was created, and from rowList otherwise.
    if (Origin != null) {
    return Origin.Copy(
rowListBuilder?.Build() ?? rowList
        , CopyTrackerToken
        );
    }
 // Without an origin, the node is emitted from the row list and the builder's Comments. An
 // ArgumentNullException from that call is rethrown as the exception from
 // GetMissingMemberException.
 try { 
return
 TSqlEmit.Instance.InsertIntoValues (
rowListBuilder?.Build() ?? rowList
        , Comments
 ); 
} catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }}
        #endregion Building methods
    }
    #endregion Builder
}
