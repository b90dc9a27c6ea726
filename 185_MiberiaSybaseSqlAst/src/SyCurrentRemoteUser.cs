/*
 * Defines the syntax-tree node for the Sybase 'current_remoteuser' expression, holding three
 * keyword tokens: Current, Remote and User. Nodes come from validating constructors, from the
 * nested Builder (which copies an origin node or asks SyEmit for a fresh one), from the Serializer
 * (which writes and reads the three keywords in a fixed order), or from NodeFactory as error
 * nodes. Tree walkers reach the keywords through GetSlot in slot order 0, 1, 2. Copy and Replace
 * both rebuild the node through SyEmit.Instance.CreateCurrentRemoteUser.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Sybase.Sql.Ast;
#region FACTORY
public class SyCurrentRemoteUser : SqlExpr, ISyAst
{
	/// <summary>
	/// Supplies error nodes and builders for this node type; one instance is created lazily through
	/// the static Factory property.
	/// </summary>
	[ExcludeFromCodeCoverage]
    
    private class NodeFactory : Factory<SyCurrentRemoteUser, SyCurrentRemoteUser.Builder>
    {
	    /// <summary>
	    /// The location overload goes through the constructor that passes true as the base error
	    /// flag, so the node is marked as an error with no keyword members.
	    /// </summary>
	    protected override SyCurrentRemoteUser CreateErrorNode(ref LocationInfo location)
	    {
		    return new SyCurrentRemoteUser(ref location);
	    }

	    protected override SyCurrentRemoteUser CreateErrorNode(Sequence<PlainAtom> text)
	    {
		    return new SyCurrentRemoteUser(text);
	    }

	    public override SyCurrentRemoteUser.Builder CreateBuilder(SyCurrentRemoteUser node)
	    {
		    return new Builder(node);
	    }
    }
    /// <summary>
    /// Builder for the SyCurrentRemoteUser node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    
    public class Builder : CompoundBuilder<SyCurrentRemoteUser>
    {
	    /// <summary>
	    /// A null origin means the node is built from scratch; a non-null origin makes BuildImpl
	    /// return a copy of it.
	    /// </summary>
	    public Builder(SyCurrentRemoteUser origin = null) : base(origin) { }

	    public override int TypeId
	    {
		    get { return SyConstants.CurrentRemoteUser; }
	    }

        protected override SyCurrentRemoteUser BuildImpl()
		{
			// With an origin, the result is a copy that carries the builder's copy-tracker token,
			// so the copy stays linked to its source.
			if (Origin != null)
			{
				return Origin.Copy(CopyTrackerToken);
			}

			try
			{
				// Without an origin, only the collected comments are passed, so the emitter
				// supplies the three keywords itself; a null argument there is rethrown as the
				// builder's missing-member error.
				return SyEmit.Instance.CurrentRemoteUser(Comments);
			}
			catch (ArgumentNullException e)
			{
				throw GetMissingMemberException(e);
			}
		}
    }
    /// <summary>
    /// The Export attribute lets MEF discover this serializer as an ISerializerDelegate.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    
    internal class Serializer :
        Compound.CompoundSerializer<SyCurrentRemoteUser>
    {
		public override long Key
		{
			get { return uniqueKey; }
		}

        protected override void WriteChildren(SyCurrentRemoteUser node, SerializerContext ctx)
        {
			// The write order Current, Remote, User must match the read order in CreateObject, or
			// the keywords would be cast to the wrong types.
			ctx.Write(node.Current);
			ctx.Write(node.Remote);
			ctx.Write(node.User);
        }

        protected override SyCurrentRemoteUser CreateObject(SerializerContext ctx)
        {
	        // The trailing 0 picks the constructor that skips MemberValidation, so deserialized
	        // keywords are not checked for null.
	        return new SyCurrentRemoteUser((SqlKeyword)ctx.Read(), (TSqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
        }
    }
    #endregion FACTORY
    #region CLASS

    /// <summary>
    /// A SyCurrentRemoteUser node represents a 'current_remoteuser' expression.
    /// </summary>
    public readonly SqlKeyword Current;
    
    public readonly TSqlKeyword Remote;
    
    public readonly SqlKeyword User;

	/// <summary>
	/// Constructs a SyCurrentRemoteUser node.
	/// </summary>
	/// <param name="current">
	/// must not be null.
	/// </param>
	/// <param name="remote">
	/// must not be null.
	/// </param>
	/// <param name="user">
	/// must not be null.
	/// </param>
	[ExcludeFromCodeCoverage]
    internal SyCurrentRemoteUser(SqlKeyword current, TSqlKeyword remote,
        SqlKeyword user): this(MemberValidation(current, remote, user) ? current : null, remote, user, default)
    {
    }

	/// <summary>
	/// Throws when any member is null and returns true otherwise, so it can run inside a
	/// constructor initializer before the fields are set.
	/// </summary>
	[ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword current, TSqlKeyword remote, SqlKeyword user)
    {
        // Only the first null member is named. For example, if current is set but remote and user
        // are both null, the exception names "Remote".
        string nullMember = current == null ? "Current" : ( remote == null ? "Remote" : ( user == null ? "User" : null));
        if (nullMember != null)
        {
            throw new ArgumentNullException(nullMember, "SyCurrentRemoteUser must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// The unused int parameter only separates this overload from the validating internal one; it
    /// sets the fields without any checks.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SyCurrentRemoteUser(SqlKeyword current, TSqlKeyword remote,
        SqlKeyword user, int __filler): base(0)
    {
        // Reading InitToken makes sure the class's static initializer, which copies
        // SyLanguageServices.InitToken, has run before any instance is used.
        _ = InitToken;
        Current = current;
        Remote = remote;
        User = user;
    }

	/// <summary>
	/// Constructs a SyCurrentRemoteUser node, initializing its location information.
	/// </summary>
	/// <param name="current">
	/// must not be null.
	/// </param>
	/// <param name="remote">
	/// must not be null.
	/// </param>
	/// <param name="user">
	/// must not be null.
	/// </param>
	/// <param name="locationInfo">
	/// the location of this node within the source code text.
	/// </param>
	[ExcludeFromCodeCoverage]
    internal SyCurrentRemoteUser(SqlKeyword current,
        TSqlKeyword remote, SqlKeyword user,ref LocationInfo locationInfo): 
        this(ref locationInfo, MemberValidation(current, remote, user) ? current : null, remote, user)
    {
    }

    /// <summary>
    /// Passes false as the base error flag, so this is a normal node with a source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SyCurrentRemoteUser(ref LocationInfo locationInfo, SqlKeyword current,
        TSqlKeyword remote, SqlKeyword user): base(ref locationInfo, false)
    {
        _ = InitToken;
        Current = current;
        Remote = remote;
        User = user;
    }

    /// <summary>
    /// Builds a node with no keyword members; the caller chooses the error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SyCurrentRemoteUser(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

	[ExcludeFromCodeCoverage]
    protected internal SyCurrentRemoteUser(Sequence<PlainAtom> text): base(text)
    {
        _ = InitToken;
    }

	[ExcludeFromCodeCoverage]
    protected internal SyCurrentRemoteUser(ref LocationInfo locationInfo): base(ref locationInfo, true)
    {
        _ = InitToken;
    }

	[ExcludeFromCodeCoverage]
    protected SyCurrentRemoteUser(PlainAtom node): base(node)
    {
        _ = InitToken;
    }

	[ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return SyConstants.CurrentRemoteUser; }
    }

	[ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slots 0 to 2 map to Current, Remote and User, matching SlotCount; any other index
        // throws.
        switch (index)
        {
            case 0: return slot.Fill(Current);
			case 1: return slot.Fill(Remote);
			case 2: return slot.Fill(User);
            default: throw new ArgumentException("Index out of bounds");
           
       }
	}

	[ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 3; }
    }
    /// <summary>
    /// Holds the factory; it stays null until Factory is first read.
    /// </summary>
    static NodeFactory factory;

	[ExcludeFromCodeCoverage]
    public static Factory<SyCurrentRemoteUser, SyCurrentRemoteUser.Builder> Factory => 
		factory ?? (factory = new NodeFactory());

	[ExcludeFromCodeCoverage]
    public SyCurrentRemoteUser Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // The copy is built from the same keyword references and registered with the tracker
        // source, which may be null.
        SyCurrentRemoteUser copy  = SyEmit.Instance.CreateCurrentRemoteUser(Current, Remote, User);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

	[ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each keyword is passed through the replacer context and the node is rebuilt, so
        // validation and emitter rules apply to the replaced members.
        return SyEmit.Instance.CreateCurrentRemoteUser(ctx.Apply(Current), ctx.Apply(Remote), ctx.Apply(User));
    }

	[ExcludeFromCodeCoverage]
    public override LanguageServices Services => SyLanguageServices.Instance;
    static readonly Nil InitToken = SyLanguageServices.InitToken;
    #endregion CLASS
    public const string NodeName = "CurrentRemoteUser";
    /// <summary>
    /// Serializer.Key returns this fixed value for the node type.
    /// </summary>
    const long uniqueKey = 639276723919627676L;

    /// <summary>
    /// Reports primary precedence, the level of an atomic operand.
    /// </summary>
    protected override Precedence Precedence
    {
	    get { return Precedence.Primary; }
    }

}
