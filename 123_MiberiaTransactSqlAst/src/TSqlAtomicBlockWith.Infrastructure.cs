/*
 * Supplies construction, child slots, serialization, copying and rewriting for
 * TSqlAtomicBlockWith. The internal constructors check that both children are non-null, then
 * delegate to protected constructors that only assign fields. The serializer and error-node
 * factory call the protected constructors directly. GetSlot, WriteChildren and CreateObject all
 * walk the children in the same order, With then ArgumentList, and that order has to stay aligned
 * for slot access and serialization round-trips to agree.
 */
#nullable disable

namespace Miberia.Transact.Sql.Ast;

using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

public partial class TSqlAtomicBlockWith
{
    #region Construction
    /// <summary>
    /// The condition always yields with, because MemberValidation either returns true or throws; it
    /// only makes validation run before the chained constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlAtomicBlockWith(SqlKeyword with, TSqlSessionSettings argumentList)
        : this(MemberValidation(with, argumentList) ? with : null, argumentList, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword with, TSqlSessionSettings argumentList)
    {
        // Only the first null member is named: with both null, the exception names With.
        string nullPart = with == null ? "With" : argumentList == null ? "ArgumentList" : null;
        if (nullPart != null)
        {
            throw new System.ArgumentNullException(nullPart, "TSqlAtomicBlockWith must not contain null members.");
        }
        return true;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlAtomicBlockWith(
        SqlKeyword with,
        TSqlSessionSettings argumentList,
        int __filler)
        : base(0)
    {
        // Touches the static InitToken, which this type's static constructor copies from
        // TSqlLanguageServices.InitToken.
        _ = InitToken;

        this.With = with;
        this.ArgumentList = argumentList;
    }

    [ExcludeFromCodeCoverage]
    internal TSqlAtomicBlockWith(SqlKeyword with, TSqlSessionSettings argumentList, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(with, argumentList) ? with : null, argumentList)
    {
    }

    /// <summary>
    /// Assigns the same fields as the filler constructor, but passes the location and a false error
    /// flag to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlAtomicBlockWith(ref LocationInfo locationInfo, SqlKeyword with, TSqlSessionSettings argumentList)
        : base(ref locationInfo, false)
    {
        _ = InitToken;

        this.With = with;
        this.ArgumentList = argumentList;
    }

    #endregion Construction

    #region Extra construction

    /// <summary>
    /// Error-node constructors leave With and ArgumentList null; the ref LocationInfo overload
    /// below marks the node as an error by passing true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlAtomicBlockWith(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlAtomicBlockWith(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlAtomicBlockWith(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlAtomicBlockWith(PlainAtom node) : base(node)
    {
        _ = InitToken;
    }
    #endregion Extra construction

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return TSqlConstants.AtomicBlockWith; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Index 0 is With and index 1 is ArgumentList; any other index, such as 2, throws
        // ArgumentException, which matches SlotCount of 2.
        if (index == 0)
        {
            return slot.Fill(this.With);
        }
        else if (index == 1)
        {
            return slot.Fill(this.ArgumentList);
        }
        else
        {
            throw new System.ArgumentException("Index out of bounds");
        }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 2; }
    }

    /// <summary>
    /// Identifies this node type to the serializer through Serializer.Key.
    /// </summary>
    const long uniqueKey = 639276723842438430L;

    static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlAtomicBlockWith, TSqlAtomicBlockWith.Builder> Factory
    {
        // The factory is created on first access and reused afterwards.
        get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TSqlAtomicBlockWith, TSqlAtomicBlockWith.Builder>
    {
        protected override TSqlAtomicBlockWith CreateErrorNode(ref LocationInfo location)
        {
            return new TSqlAtomicBlockWith(ref location);
        }
        protected override TSqlAtomicBlockWith CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TSqlAtomicBlockWith(text);
        }
        public override TSqlAtomicBlockWith.Builder CreateBuilder(TSqlAtomicBlockWith node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlAtomicBlockWith>
    {
        public override long Key { get { return uniqueKey; } }
        protected override void WriteChildren(TSqlAtomicBlockWith node, SerializerContext ctx)
        {
            ctx.Write(node.With);
            ctx.Write(node.ArgumentList);
        }

        protected override TSqlAtomicBlockWith CreateObject(SerializerContext ctx)
        {
            // Uses the filler constructor, which skips null validation, and reads the children in
            // the order WriteChildren wrote them.
            return new TSqlAtomicBlockWith((SqlKeyword)ctx.Read(), (TSqlSessionSettings)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public TSqlAtomicBlockWith Copy(TSqlSessionSettings argumentList = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Passing null keeps the current argument list, and the With keyword is always reused. The
        // result is built through TSqlEmit, then linked to this node by TrackCopy.
        TSqlAtomicBlockWith result = TSqlEmit.Instance.CreateAtomicBlockWith(With, argumentList ?? ArgumentList);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each child goes through the replacer context, and the node is rebuilt from the results.
        return TSqlEmit.Instance.CreateAtomicBlockWith(
            ctx.Apply(With),
            ctx.Apply(ArgumentList));
    }
}
