/*
 * Supplies construction, child slots, serialization, copying and rewriting for
 * TSqlAuthorizationName. The internal constructors check that Authorization and RoleName are
 * non-null, then delegate to protected constructors that only assign fields. The serializer and
 * error-node factory call the protected constructors directly. GetSlot, WriteChildren and
 * CreateObject all use the order Authorization then RoleName, and keeping them aligned keeps slot
 * access and serialization round-trips consistent.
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

public partial class TSqlAuthorizationName
{
    #region Construction
    /// <summary>
    /// The condition always yields authorization, because MemberValidation either returns true or
    /// throws; it only makes validation run before the chained constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlAuthorizationName(SqlKeyword authorization, SqlName roleName)
        : this(MemberValidation(authorization, roleName) ? authorization : null, roleName, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword authorization, SqlName roleName)
    {
        // Only the first null member is reported: with both null, the exception names
        // Authorization.
        string nullPart = authorization == null ? "Authorization" : roleName == null ? "RoleName" : null;
        if (nullPart != null)
        {
            throw new System.ArgumentNullException(nullPart, "TSqlAuthorizationName must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Assigns without validation; CreateObject reaches this constructor with whatever values it
    /// deserialized.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlAuthorizationName(
        SqlKeyword authorization,
        SqlName roleName,
        int __filler)
        : base(0)
    {
        // Touches the static InitToken, which this type's static constructor copies from
        // TSqlLanguageServices.InitToken.
        _ = InitToken;

        this.Authorization = authorization;
        this.RoleName = roleName;
    }

    [ExcludeFromCodeCoverage]
    internal TSqlAuthorizationName(SqlKeyword authorization, SqlName roleName, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(authorization, roleName) ? authorization : null, roleName)
    {
    }

    /// <summary>
    /// Assigns the same fields as the filler constructor, but passes the location and a false error
    /// flag to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlAuthorizationName(ref LocationInfo locationInfo, SqlKeyword authorization, SqlName roleName)
        : base(ref locationInfo, false)
    {
        _ = InitToken;

        this.Authorization = authorization;
        this.RoleName = roleName;
    }

    #endregion Construction

    #region Extra construction

    /// <summary>
    /// Error-node constructors leave Authorization and RoleName null; the ref LocationInfo overload
    /// below marks the node as an error by passing true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlAuthorizationName(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlAuthorizationName(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlAuthorizationName(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlAuthorizationName(PlainAtom node) : base(node)
    {
        _ = InitToken;
    }
    #endregion Extra construction

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return TSqlConstants.AuthorizationName; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Index 0 is Authorization and index 1 is RoleName; index 2 or above throws
        // ArgumentException, which matches SlotCount of 2.
        if (index == 0)
        {
            return slot.Fill(this.Authorization);
        }
        else if (index == 1)
        {
            return slot.Fill(this.RoleName);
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
    /// Returned as Serializer.Key to identify this node type during serialization.
    /// </summary>
    const long uniqueKey = 639276723842440529L;

    static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlAuthorizationName, TSqlAuthorizationName.Builder> Factory
    {
        // The factory is created on first access and reused afterwards.
        get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TSqlAuthorizationName, TSqlAuthorizationName.Builder>
    {
        protected override TSqlAuthorizationName CreateErrorNode(ref LocationInfo location)
        {
            return new TSqlAuthorizationName(ref location);
        }
        protected override TSqlAuthorizationName CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TSqlAuthorizationName(text);
        }
        public override TSqlAuthorizationName.Builder CreateBuilder(TSqlAuthorizationName node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlAuthorizationName>
    {
        public override long Key { get { return uniqueKey; } }
        protected override void WriteChildren(TSqlAuthorizationName node, SerializerContext ctx)
        {
            ctx.Write(node.Authorization);
            ctx.Write(node.RoleName);
        }

        protected override TSqlAuthorizationName CreateObject(SerializerContext ctx)
        {
            // Reads the children back in the order WriteChildren wrote them, Authorization first,
            // using the unvalidated filler constructor.
            return new TSqlAuthorizationName((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public TSqlAuthorizationName Copy(SqlName roleName = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Passing null keeps the current RoleName, and Authorization is always reused. For
        // example, Copy() yields a node with both children unchanged, which TrackCopy then links
        // to this one.
        TSqlAuthorizationName result = TSqlEmit.Instance.CreateAuthorizationName(Authorization, roleName ?? RoleName);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each child goes through the replacer context, and the node is rebuilt through TSqlEmit
        // from the results.
        return TSqlEmit.Instance.CreateAuthorizationName(
            ctx.Apply(Authorization),
            ctx.Apply(RoleName));
    }
}
