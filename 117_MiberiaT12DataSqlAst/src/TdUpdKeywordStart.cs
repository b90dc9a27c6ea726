
/*
 * Holds a single TdKeyword child as a syntax-tree node derived from SqlUpdateStart. Internal
 * constructors validate the child and forward to protected ones that store it, while the other
 * protected constructors build nodes without a child from a location, a text sequence or a
 * PlainAtom. The child is exposed through one slot, rebuilt through TdEmit in Copy and Replace,
 * and written and read by the nested Serializer. The nested Builder, reached through the cached
 * Factory, either copies an existing node or emits a new one.
 */
namespace Miberia.T12Data.Sql.Ast;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

/// <summary>
/// Base Non Terminal Type
/// </summary>
public class TdUpdKeywordStart : SqlUpdateStart, IT12DataAst, IAst, Zenletia.Common.Visitor.IVisitable<IAst>, ILocatable
{
    public readonly TdKeyword Upd;

    public const string NodeName = "UpdKeywordStart";

    /// <summary>
    /// The static constructor fills this from TdLanguageServices.InitToken, so that type's static
    /// state is set up before the first node of this type exists.
    /// </summary>
    private static readonly Nil InitToken;

    private static NodeFactory factory;

    /// <summary>
    /// The nested Serializer returns this as its Key to tell this node type apart in serialized
    /// data.
    /// </summary>
    private const long uniqueKey = 639276723623911647L;

    static TdUpdKeywordStart()
    {
        InitToken = TdLanguageServices.InitToken;
    }

    /// <summary>
    /// Constructor
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdUpdKeywordStart(TdKeyword upd)
        : this(MemberValidation(upd) ? upd : null, 0)
    {
    }

    /// <summary>
    /// Checks TdUpdKeywordStart members for null values before constructor execution
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdKeyword upd)
    {
        // Returns true or throws, so the ternary in the calling constructor initializer never
        // passes null on; the check sits in an expression because no statement can run before a
        // this(...) call.
        var errorMessage = upd is null ? nameof(Upd) : null;

        if (errorMessage != null)
        {
            throw new ArgumentNullException(errorMessage, $"{nameof(TdUpdKeywordStart)} must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// Stores the child without a null check; the int only separates this overload from the
    /// validated one, and the Serializer calls it with 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdUpdKeywordStart(TdKeyword upd, int __filler)
        : base(0)
    {
        _ = InitToken;
        Upd = upd;
    }

    [ExcludeFromCodeCoverage]
    internal TdUpdKeywordStart(TdKeyword upd, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(upd) ? upd : null)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdUpdKeywordStart(ref LocationInfo locationInfo, TdKeyword upd)
        : base(ref locationInfo, false)
    {
        _ = InitToken;
        Upd = upd;
    }

    /// <summary>
    /// This and the next three constructors leave Upd null; NodeFactory uses the location-only and
    /// text forms to create error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdUpdKeywordStart(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TdUpdKeywordStart(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TdUpdKeywordStart(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TdUpdKeywordStart(PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.UpdKeywordStart;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Index 0 is the only slot, matching SlotCount of 1; any other index throws, so both must
        // change together if a child is added.
        if (index == 0)
        {
            return slot.Fill((Atom)Upd);
        }

        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    [ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<TdUpdKeywordStart, Builder> Factory =>
        factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    public TdUpdKeywordStart Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Emits a new node with the same Upd, then TrackCopy links it to this node through the
        // optional tracker token source.
        var copy = TdEmit.Instance.CreateUpdKeywordStart(Upd);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Passes the child through the replacer context and emits a new node from the result.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) =>
        TdEmit.Instance.CreateUpdKeywordStart(ctx.Apply<TdKeyword>(Upd));

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => TdLanguageServices.Instance;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<TdUpdKeywordStart, Builder>
    {
        protected override TdUpdKeywordStart CreateErrorNode(ref LocationInfo location) =>
            new TdUpdKeywordStart(ref location);

        protected override TdUpdKeywordStart CreateErrorNode(Sequence<PlainAtom> text) =>
            new TdUpdKeywordStart(text);

        public override Builder CreateBuilder(TdUpdKeywordStart node) =>
            new Builder(node);
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TdUpdKeywordStart>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(TdUpdKeywordStart node, SerializerContext ctx)
        {
            // CreateObject reads exactly one value back and casts it to TdKeyword, so writing and
            // reading must keep the same count and order.
            ctx.Write<TdKeyword>(node.Upd);
        }

        protected override TdUpdKeywordStart CreateObject(SerializerContext ctx) =>
            new TdUpdKeywordStart((TdKeyword)ctx.Read(), 0);
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdUpdKeywordStart>
    {
        public Builder(TdUpdKeywordStart origin = null)
            : base(origin)
        {
        }

        public override int TypeId => TdConstants.UpdKeywordStart;

        protected override TdUpdKeywordStart BuildImpl()
        {
            // A builder made from an existing node returns a tracked copy of it; otherwise the
            // emitter builds a node from the collected Comments, and an ArgumentNullException is
            // turned into a missing-member exception.
            if (Origin is not null)
            {
                return Origin.Copy(CopyTrackerToken);
            }

            try
            {
                return TdEmit.Instance.UpdKeywordStart(Comments);
            }
            catch (ArgumentNullException exception)
            {
                throw GetMissingMemberException(exception);
            }
        }
    }
}
