/*
 * Defines the syntax-tree node for the Sybase 'current_timestamp' expression, made of the keywords
 * Current and Timestamp with an optional UTC keyword between them. The nested Builder exposes the
 * UTC choice as a nullable bool: null keeps the origin's keyword, true adds Keyword.Utc, and false
 * drops it. That choice passes through Copy when there is an origin and through SyEmit when there
 * is not. The Serializer writes Current, the optional Utc and Timestamp in that order and reads
 * them back in the same order. GetSlot exposes the same three members as slots 0, 1 and 2; an
 * absent Utc is filled as an empty option.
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
using static Miberia.Sybase.Sql.Ast.SyKeyword;

namespace Miberia.Sybase.Sql.Ast;
#region FACTORY
public class SyCurrentTimestamp : SqlExpr, ISyAst
{
	/// <summary>
	/// Supplies error nodes and builders for this node type; one instance is created lazily through
	/// the static Factory property.
	/// </summary>
	[ExcludeFromCodeCoverage]
    
    private class NodeFactory : Factory<SyCurrentTimestamp, SyCurrentTimestamp.Builder>
    {
	    protected override SyCurrentTimestamp CreateErrorNode(ref LocationInfo location)
	    {
		    return new SyCurrentTimestamp(ref location);
	    }

	    protected override SyCurrentTimestamp CreateErrorNode(Sequence<PlainAtom> text)
	    {
		    return new SyCurrentTimestamp(text);
	    }

	    public override SyCurrentTimestamp.Builder CreateBuilder(SyCurrentTimestamp node)
	    {
		    return new Builder(node);
	    }
    }
    /// <summary>
    /// Builder for the SyCurrentTimestamp node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    
    public class Builder : CompoundBuilder<SyCurrentTimestamp>
    {
	    /// <summary>
	    /// The utc field is set to true only when the origin has a UTC keyword. Otherwise it stays
	    /// null, and BuildImpl then keeps the origin's Utc member unchanged.
	    /// </summary>
	    public Builder(SyCurrentTimestamp origin = null) : base(origin)
	    {
		    if (origin != null)
		    {
			    if (origin.Utc.HasValue)
			    {
				    utc = origin.Utc.HasValue;
			    }
		    }
	    }

	    public override int TypeId
	    {
		    get { return SyConstants.CurrentTimestamp; }
	    }

		public bool? Utc
		{
			get { return utc; }
			// Setting the value, even to null, marks the builder as modified.
			set
			{
				utc = value;
				SetModified();
			}
		}

		bool? utc;
		   
        protected override SyCurrentTimestamp BuildImpl()
		{
			// With an origin, the utc choice is passed to Copy, so setting it to false removes an
			// existing UTC keyword from the copy.
			if (Origin != null)
			{
				return Origin.Copy(utc, CopyTrackerToken);
			}

			try
			{
				// Without an origin, the emitter receives only the utc choice and the comments; a
				// null argument there is rethrown as the builder's missing-member error.
				return SyEmit.Instance.CurrentTimestamp(utc, Comments);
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
        Compound.CompoundSerializer<SyCurrentTimestamp>
    {
		public override long Key
		{
			get { return uniqueKey; }
		}

        protected override void WriteChildren(SyCurrentTimestamp node, SerializerContext ctx)
        {
			ctx.Write(node.Current);
			// The optional keyword serializes itself, so an empty Utc still writes an entry and
			// the read order stays aligned with CreateObject.
			node.Utc.Serialize(ctx);
			ctx.Write(node.Timestamp);
        }

        protected override SyCurrentTimestamp CreateObject(SerializerContext ctx)
        {
	        // The arguments are read in the order Current, Utc, Timestamp. The trailing 0 selects
	        // the constructor that skips MemberValidation.
	        return new SyCurrentTimestamp((SqlKeyword)ctx.Read(), Option<SyKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), 0);
        }
    }
    #endregion FACTORY
    #region CLASS

    /// <summary>
    /// A SyCurrentTimestamp node represents a 'current_timestamp' expression.
    /// </summary>
    public readonly SqlKeyword Current;
    
    /// <summary>
    /// Holds the optional UTC keyword; it is an empty option when the expression has no UTC part.
    /// </summary>
    public readonly Option<SyKeyword> Utc;
    
    public readonly SqlKeyword Timestamp;

	/// <summary>
	/// Constructs a SyCurrentTimestamp node.
	/// </summary>
	/// <param name="current">
	/// must not be null.
	/// </param>
	/// <param name="timestamp">
	/// must not be null.
	/// </param>
	[ExcludeFromCodeCoverage]
    internal SyCurrentTimestamp(SqlKeyword current,
        Option<SyKeyword> utc, SqlKeyword timestamp): this(MemberValidation(current, timestamp) ? current : null, utc, timestamp, default)
    {
    }

	/// <summary>
	/// Only Current and Timestamp are checked, because Utc is an Option value that may be empty.
	/// Throws on a null member and returns true otherwise, so it can run in a constructor
	/// initializer.
	/// </summary>
	[ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword current, SqlKeyword timestamp)
    {
        // The first null member wins. For example, if both current and timestamp are null, the
        // exception names "Current".
        string nullMember = current == null ? "Current" : ( timestamp == null ? "Timestamp" : null);
        if (nullMember != null)
        {
            throw new ArgumentNullException(nullMember, "SyCurrentTimestamp must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// The unused int parameter only separates this overload from the validating internal one; it
    /// sets the fields without any checks.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SyCurrentTimestamp(SqlKeyword current,
        Option<SyKeyword> utc, SqlKeyword timestamp, int __filler): base(0)
    {
        // Reading InitToken makes sure the class's static initializer, which copies
        // SyLanguageServices.InitToken, has run before any instance is used.
        _ = InitToken;
        Current = current;
        Utc = utc;
        Timestamp = timestamp;
    }

	/// <summary>
	/// Constructs a SyCurrentTimestamp node, initializing its location information.
	/// </summary>
	/// <param name="current">
	/// must not be null.
	/// </param>
	/// <param name="timestamp">
	/// must not be null.
	/// </param>
	/// <param name="locationInfo">
	/// the location of this node within the source code text.
	/// </param>
	[ExcludeFromCodeCoverage]
    internal SyCurrentTimestamp(SqlKeyword current,Option<SyKeyword> utc,
        SqlKeyword timestamp,ref LocationInfo locationInfo): 
        this(ref locationInfo, MemberValidation(current, timestamp) ? current : null, utc, timestamp)
    {
    }

    /// <summary>
    /// Passes false as the base error flag, so this is a normal node with a source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SyCurrentTimestamp(ref LocationInfo locationInfo, SqlKeyword current,
        Option<SyKeyword> utc, SqlKeyword timestamp): base(ref locationInfo, false)
    {
        _ = InitToken;
        Current = current;
        Utc = utc;
        Timestamp = timestamp;
    }

    /// <summary>
    /// Builds a node with no keyword members; the caller chooses the error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SyCurrentTimestamp(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

	[ExcludeFromCodeCoverage]
    protected internal SyCurrentTimestamp(Sequence<PlainAtom> text): base(text)
    {
        _ = InitToken;
    }

	[ExcludeFromCodeCoverage]
    protected internal SyCurrentTimestamp(ref LocationInfo locationInfo): base(ref locationInfo, true)
    {
        _ = InitToken;
    }

	[ExcludeFromCodeCoverage]
    protected SyCurrentTimestamp(PlainAtom node): base(node)
    {
        _ = InitToken;
    }

	[ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return SyConstants.CurrentTimestamp; }
    }

	[ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Current);
			// The optional member fills the slot itself, so slot 1 exists whether or not the UTC
			// keyword is present.
			case 1: return Utc.Fill(ref slot);
			case 2: return slot.Fill(Timestamp);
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
    public static Factory<SyCurrentTimestamp, SyCurrentTimestamp.Builder> Factory => 
		factory ?? (factory = new NodeFactory());

	[ExcludeFromCodeCoverage]
    public SyCurrentTimestamp Copy(bool? utc = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null utc keeps the current Utc, true gives Keyword.Utc, and false gives an empty
        // option. For example, Copy(false) on a node with UTC yields a node without it.
        SyCurrentTimestamp copy  = SyEmit.Instance.CreateCurrentTimestamp(Current, (utc.HasValue) ? utc.Value ?  (Option<SyKeyword>)(SyKeyword)Keyword.Utc : (Option<SyKeyword>)Option.Empty : Utc, Timestamp);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

	[ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each member, including the optional Utc, is passed through the replacer context before
        // the node is rebuilt by the emitter.
        return SyEmit.Instance.CreateCurrentTimestamp(ctx.Apply(Current), ctx.Apply(Utc), ctx.Apply(Timestamp));
    }

	[ExcludeFromCodeCoverage]
    public override LanguageServices Services => SyLanguageServices.Instance;
    static readonly Nil InitToken = SyLanguageServices.InitToken;
    #endregion CLASS
    public const string NodeName = "CurrentTimestamp";
    /// <summary>
    /// Serializer.Key returns this fixed value for the node type.
    /// </summary>
    const long uniqueKey = 639276723919629619L;

    /// <summary>
    /// Reports primary precedence, the level of an atomic operand.
    /// </summary>
    protected override Precedence Precedence
    {
	    get { return Precedence.Primary; }
    }
}
