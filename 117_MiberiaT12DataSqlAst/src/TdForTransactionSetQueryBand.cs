/*
 * Defines a syntax-tree node made of the inherited FOR keyword and a required TRANSACTION keyword,
 * with no optional members. The internal constructors reject a null For or Transaction and then
 * chain to protected constructors that store the fields; the serializer uses the filler overload
 * directly. GetSlot, WriteChildren, CreateObject, Replace and Copy all handle the children in the
 * order For, then Transaction. New nodes for copies and replacements come from TdEmit.Instance. A
 * lazily created NodeFactory supplies Builders, which either copy an origin node or emit a new
 * one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using AmbiguousError = System.Object;
using FactoryError = System.Object;
using Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Sql.Ast;
public class TdForTransactionSetQueryBand : TdForSetQueryBand {
    // AFTER FOR
    [After("For")]
    public readonly SqlKeyword Transaction;

    public const string NodeName = "ForTransactionSetQueryBand";

    /// <summary>
    /// Null until Factory is first read; after that it is reused.
    /// </summary>
    static NodeFactory? factory;

    // Unique value that identifies the file version
    const long uniqueKey = 639276723623868135;

    #region Constructors

    /// <summary>
    /// The conditional forces MemberValidation to run before the storing constructor. The 0
    /// argument selects that overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdForTransactionSetQueryBand(SqlKeyword @for, SqlKeyword transaction):
        this(MemberValidation(@for, transaction) ? @for : default!, transaction, 0) {
    }

    /// <summary>
    /// Checks For before Transaction, so if both are null the exception names For.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword @for, SqlKeyword transaction) {
        if (@for is null) throw new System.ArgumentNullException("For", "TdForTransactionSetQueryBand must not contain null members.");
        if (transaction is null) throw new System.ArgumentNullException("Transaction", "TdForTransactionSetQueryBand must not contain null members.");
        return true;
    }

    /// <summary>
    /// The filler overload stores the fields without validation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdForTransactionSetQueryBand(SqlKeyword @for, SqlKeyword transaction, int __filler):
        base(@for, 0) {
        this.Transaction = transaction;
    }

    /// <summary>
    /// Validates like the first constructor and also records source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdForTransactionSetQueryBand(SqlKeyword @for, SqlKeyword transaction, ref LocationInfo locationInfo):
        this(ref locationInfo, MemberValidation(@for, transaction) ? @for : default!, transaction) { 
    }

    [ExcludeFromCodeCoverage]
    protected TdForTransactionSetQueryBand(ref LocationInfo locationInfo, SqlKeyword @for, SqlKeyword transaction):
        base(ref locationInfo, @for) {
        this.Transaction = transaction;
    }

    [ExcludeFromCodeCoverage]
    protected TdForTransactionSetQueryBand(ref LocationInfo locationInfo, bool isError):
        base(ref locationInfo, isError) { 
    }

    [ExcludeFromCodeCoverage]
    internal protected TdForTransactionSetQueryBand(Sequence<PlainAtom> text):
        base(text) {
    }

    /// <summary>
    /// Always builds an error node, and Transaction is left at its default.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal protected TdForTransactionSetQueryBand(ref LocationInfo locationInfo):
        base(ref locationInfo, isError: true) {
    }

    [ExcludeFromCodeCoverage]
    protected TdForTransactionSetQueryBand(PlainAtom node):
        base(node) { 
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdConstants.ForTransactionSetQueryBand; } }

    /// <summary>
    /// Index 0 gives For and index 1 gives Transaction. Any other index, including a negative one,
    /// throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        if (index == 0) return slot.Fill(For);
        if (index == 1) return slot.Fill(Transaction);
        throw new System.ArgumentException("Index out of bounds");
    }

    /// <summary>
    /// Must stay equal to the number of indexes GetSlot accepts, which is two.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    #endregion Constructors

    #region Factory

    [ExcludeFromCodeCoverage]
    public static Factory<TdForTransactionSetQueryBand, Builder> Factory {
        get {
            if (factory == null) factory = new NodeFactory();
            return factory;
        }
    }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TdForTransactionSetQueryBand, Builder> {

        protected override TdForTransactionSetQueryBand CreateErrorNode(ref LocationInfo location) {
            return new(ref location);
        }

        protected override TdForTransactionSetQueryBand CreateErrorNode(Sequence<PlainAtom> text) {
            return new(text);
        }

        public override Builder CreateBuilder(TdForTransactionSetQueryBand node) {
            return new Builder(node);
        }
    }

    #endregion Factory

    #region CopyNodes

    /// <summary>
    /// Reached from the base class Copy and simply forwards the tracker.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override TdForSetQueryBand CopyForSetQueryBand(ICopyTrackerTokenSource? trackerTokenSource) {
        return this.Copy(trackerTokenSource: trackerTokenSource);
    }

    /// <summary>
    /// Has no member to override, so the copy always has the same For and Transaction as this node;
    /// the token source is passed to TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdForTransactionSetQueryBand Copy(ICopyTrackerTokenSource? trackerTokenSource = null) {
        TdForTransactionSetQueryBand copy = TdEmit.Instance.CreateForTransactionSetQueryBand(
            For, 
            Transaction);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }
    #endregion CopyNodes

    #region Replacing

    /// <summary>
    /// Applies the replacer context to both children and emits a new node from the results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        return TdEmit.Instance.CreateForTransactionSetQueryBand(ctx.Apply(For), ctx.Apply(Transaction));
    }

    #endregion Replacing

    #region Serialization

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdForTransactionSetQueryBand> {

        public override long Key { get { return uniqueKey; } }

        /// <summary>
        /// Writes For before Transaction; CreateObject must read them in the same order.
        /// </summary>
        protected override void WriteChildren(TdForTransactionSetQueryBand node, SerializerContext ctx) {
            ctx.Write(node.For);
            ctx.Write(node.Transaction);
        }

        /// <summary>
        /// Arguments are evaluated left to right, so the first read becomes For and the second
        /// becomes Transaction.
        /// </summary>
        protected override TdForTransactionSetQueryBand CreateObject(SerializerContext ctx) {
            return new TdForTransactionSetQueryBand((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
        }
    }

    #endregion Serialization

    #region Builder

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdForTransactionSetQueryBand> {

        /// <summary>
        /// Keeps no state of its own beyond what the base builder holds.
        /// </summary>
        public Builder(TdForTransactionSetQueryBand? origin = null) : base(origin) { }

        public override int TypeId { get { return TdConstants.ForTransactionSetQueryBand; } }

        /// <summary>
        /// With an origin, the origin is copied with the builder's tracker token. Otherwise a new
        /// node is emitted with the collected Comments, and any ArgumentNullException is rethrown
        /// as a missing-member exception.
        /// </summary>
        protected override TdForTransactionSetQueryBand BuildImpl() {
            if (Origin != null) return Origin.Copy(trackerTokenSource: CopyTrackerToken);
            try {
                return TdEmit.Instance.ForTransactionSetQueryBand(comments: Comments);
            } catch (System.ArgumentNullException e) {
                throw GetMissingMemberException(e);
            }
        }
    }
    #endregion Builder

}
