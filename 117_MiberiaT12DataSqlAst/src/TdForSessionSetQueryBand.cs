/*
 * Defines a syntax-tree node made of the inherited FOR keyword, a required SESSION keyword and an
 * optional VOLATILE keyword. The internal constructors reject null For or Session and then chain
 * to protected constructors that only store the fields; the serializer uses one of these protected
 * constructors directly. GetSlot, WriteChildren, CreateObject, Replace and Copy all take the
 * children in the same order: For, Session, Volatile. New nodes for copies and replacements come
 * from TdEmit.Instance. A lazily created NodeFactory supplies Builders, which either copy an
 * origin node, optionally changing Volatile, or emit a new node.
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
public class TdForSessionSetQueryBand : TdForSetQueryBand {
    // AFTER FOR
    [After("For")]
    public readonly SqlKeyword Session;

    // AFTER SESSION
    [After("Session")]
    public readonly Option<SqlKeyword> Volatile;

    public const string NodeName = "ForSessionSetQueryBand";

    /// <summary>
    /// Null until Factory is first read; after that the same NodeFactory is returned on every read.
    /// </summary>
    static NodeFactory? factory;

    // Unique value that identifies the file version
    const long uniqueKey = 639276723623866803;

    #region Constructors

    /// <summary>
    /// The conditional in the initializer makes MemberValidation run before the protected
    /// constructor, which stores the fields. The trailing 0 selects the storing overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdForSessionSetQueryBand(SqlKeyword @for, SqlKeyword session, Option<SqlKeyword> @volatile):
        this(MemberValidation(@for, session) ? @for : default!, session, @volatile, 0) {
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword @for, SqlKeyword session) {
        // For is checked before Session, so if both are null the exception names For.
        if (@for is null) throw new System.ArgumentNullException("For", "TdForSessionSetQueryBand must not contain null members.");
        if (session is null) throw new System.ArgumentNullException("Session", "TdForSessionSetQueryBand must not contain null members.");
        return true;
    }

    /// <summary>
    /// The __filler argument keeps this overload apart from the validating one with the same first
    /// three parameters. It performs no null checks, so Serializer.CreateObject can rebuild a node
    /// straight from the stream.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdForSessionSetQueryBand(SqlKeyword @for, SqlKeyword session, Option<SqlKeyword> @volatile, int __filler):
        base(@for, 0) {
        this.Session = session;
        this.Volatile = @volatile;
    }

    /// <summary>
    /// Same validation as the first constructor, but it also records source location through the
    /// locationInfo overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdForSessionSetQueryBand(SqlKeyword @for, SqlKeyword session, Option<SqlKeyword> @volatile, ref LocationInfo locationInfo):
        this(ref locationInfo, MemberValidation(@for, session) ? @for : default!, session, @volatile) { 
    }

    [ExcludeFromCodeCoverage]
    protected TdForSessionSetQueryBand(ref LocationInfo locationInfo, SqlKeyword @for, SqlKeyword session, Option<SqlKeyword> @volatile):
        base(ref locationInfo, @for) {
        this.Session = session;
        this.Volatile = @volatile;
    }

    /// <summary>
    /// Error and raw-text forms leave Session and Volatile at their default values.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdForSessionSetQueryBand(ref LocationInfo locationInfo, bool isError):
        base(ref locationInfo, isError) { 
    }

    [ExcludeFromCodeCoverage]
    internal protected TdForSessionSetQueryBand(Sequence<PlainAtom> text):
        base(text) {
    }

    /// <summary>
    /// Always builds an error node, because isError is fixed to true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal protected TdForSessionSetQueryBand(ref LocationInfo locationInfo):
        base(ref locationInfo, isError: true) {
    }

    [ExcludeFromCodeCoverage]
    protected TdForSessionSetQueryBand(PlainAtom node):
        base(node) { 
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdConstants.ForSessionSetQueryBand; } }

    /// <summary>
    /// Maps slot index 0 to For, 1 to Session and 2 to Volatile. The Volatile slot is filled
    /// through Option.Fill, so an absent keyword is handled by the Option. Any index outside 0 to
    /// 2, including a negative one, throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        switch (index) {
            case 0: return slot.Fill(For);
            case 1: return slot.Fill(Session);
            case 2: return Volatile.Fill(ref slot);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    /// Must equal the number of cases handled by GetSlot, which is three.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }

    #endregion Constructors

    #region Factory

    [ExcludeFromCodeCoverage]
    public static Factory<TdForSessionSetQueryBand, Builder> Factory {
        get {
            if (factory == null) factory = new NodeFactory();
            return factory;
        }
    }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TdForSessionSetQueryBand, Builder> {

        protected override TdForSessionSetQueryBand CreateErrorNode(ref LocationInfo location) {
            return new(ref location);
        }

        protected override TdForSessionSetQueryBand CreateErrorNode(Sequence<PlainAtom> text) {
            return new(text);
        }

        public override Builder CreateBuilder(TdForSessionSetQueryBand node) {
            return new Builder(node);
        }
    }

    #endregion Factory

    #region CopyNodes

    [ExcludeFromCodeCoverage]
    protected override TdForSetQueryBand CopyForSetQueryBand(ICopyTrackerTokenSource? trackerTokenSource) {
        ICopyTrackerTokenSource? copyTokenSource = trackerTokenSource;
        return this.Copy(trackerTokenSource: copyTokenSource);
    }

    [ExcludeFromCodeCoverage]
    public TdForSessionSetQueryBand Copy(Option<bool> @volatile = default, ICopyTrackerTokenSource? trackerTokenSource = null) {
        TdForSessionSetQueryBand copy = TdEmit.Instance.CreateForSessionSetQueryBand(
            For, 
            Session, 
            @volatile.HasValue 
                ? (@volatile.Value ? (SqlKeyword)Miberia.AnsiSql.AST.Keyword.Volatile : (Option<SqlKeyword>)Option.Empty) 
                : Volatile);
        // Passes the new node and the caller's token source to TrackCopy before returning the
        // copy.
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }
    #endregion CopyNodes

    #region Replacing

    /// <summary>
    /// Applies the replacer context to each child, in slot order, and builds a new node from the
    /// results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        return TdEmit.Instance.CreateForSessionSetQueryBand(ctx.Apply(For), ctx.Apply(Session), ctx.Apply(Volatile));
    }

    #endregion Replacing

    #region Serialization

    /// <summary>
    /// The Export attribute registers this serializer as an ISerializerDelegate for composition.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdForSessionSetQueryBand> {

        /// <summary>
        /// The key comes from uniqueKey.
        /// </summary>
        public override long Key { get { return uniqueKey; } }

        /// <summary>
        /// The write order here must match the read order in CreateObject, or the fields would be
        /// read into the wrong members.
        /// </summary>
        protected override void WriteChildren(TdForSessionSetQueryBand node, SerializerContext ctx) {
            ctx.Write(node.For);
            ctx.Write(node.Session);
            node.Volatile.Serialize(ctx);
        }

        protected override TdForSessionSetQueryBand CreateObject(SerializerContext ctx) {
            // C# evaluates arguments left to right, so the reads come back as For, then Session,
            // then Volatile. The filler constructor skips null validation.
            return new TdForSessionSetQueryBand((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), 0);
        }
    }

    #endregion Serialization

    #region Builder

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdForSessionSetQueryBand> {

        /// <summary>
        /// Volatile is seeded only when the origin has the keyword, so an origin without it leaves
        /// the field null rather than false.
        /// </summary>
        public Builder(TdForSessionSetQueryBand? origin = null) : base(origin) {
            if (origin != null) {
                if (origin.Volatile.HasValue) {
                    this.@volatile = origin.Volatile.HasValue;
                }
            }
        }

        public override int TypeId { get { return TdConstants.ForSessionSetQueryBand; } }

        /// <summary>
        /// Has three states: null means unset, true means add VOLATILE, and false means remove it.
        /// </summary>
        bool? @volatile;
        public bool? Volatile {
            get { return @volatile; }
            // SetModified runs after every assignment, even when the value is unchanged.
            set {
                @volatile = value;
                SetModified();
            }
        }

        /// <summary>
        /// With an origin, the node is copied, and a null field becomes an empty Option so the
        /// origin's Volatile is kept. Without an origin, a new node is emitted with the collected
        /// Comments. Any ArgumentNullException is turned into a missing-member exception.
        /// </summary>
        protected override TdForSessionSetQueryBand BuildImpl() {
            if (Origin != null) return Origin.Copy(@volatile: @volatile.HasValue ? Option.New(@volatile.Value) : Option<bool>.Empty, trackerTokenSource: CopyTrackerToken);
            try {
                return TdEmit.Instance.ForSessionSetQueryBand(@volatile: @volatile, comments: Comments);
            } catch (System.ArgumentNullException e) {
                throw GetMissingMemberException(e);
            }
        }
    }
    #endregion Builder

}
