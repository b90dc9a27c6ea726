/*
 * Defines the node for a comma-separated list of star_named_expr items with an optional trailing
 * comma. The items are held as a separator-aware Sequence and the trailing comma as an
 * Option<PyComma>. The builder edits the list by replacing the whole Sequence or through a lazily
 * made SequenceBuilder, and it holds the trailing comma as a nullable bool instead of a token. At
 * build time that bool becomes a comma token, an empty option or the origin's existing token,
 * going through Copy when the builder started from an existing node.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using System;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST;

/// <summary>
///  Grammar Rule: [star_namedexpr (',' star_namedexpr)* ','?]
/// </summary>
public class PyStarNamedExprs:PyCompound

{
    public readonly Sequence<PyStarNamedExpr, PyComma> StarNamedExpr;
    public readonly Option<PyComma> Comma;
		
	
	public const string NodeName="StarNamedExprs";
	
	/// <summary>
	/// Only the sequence is null-checked; the comma option is passed through as given.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal	PyStarNamedExprs(Sequence<PyStarNamedExpr, PyComma>  starNamedExpr  , Option<PyComma>  comma ) : this (MemberValidation(starNamedExpr)?starNamedExpr:null, comma, 0)
	{}
	
	[ExcludeFromCodeCoverage]
	static bool MemberValidation(Sequence<PyStarNamedExpr, PyComma> starNamedExpr)
	{
	    var param = starNamedExpr == null ? "StarNamedExpr" : null;
	    if(param != null ) throw new ArgumentNullException(param, "PyStarNamedExprs must not contain null members.");
	    return true;
	}
	
	[ExcludeFromCodeCoverage]
	protected PyStarNamedExprs(Sequence<PyStarNamedExpr, PyComma> starNamedExpr, Option<PyComma> comma, int __filler) : base (0) {

		this.StarNamedExpr = starNamedExpr;
		this.Comma = comma;
	}
	
	
	[ExcludeFromCodeCoverage]
	internal	PyStarNamedExprs(Sequence<PyStarNamedExpr, PyComma>  starNamedExpr  , Option<PyComma>  comma  ,ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(starNamedExpr)?starNamedExpr:null, comma)
	{ }
	
	[ExcludeFromCodeCoverage]
	protected	PyStarNamedExprs(ref LocationInfo locationInfo , Sequence<PyStarNamedExpr, PyComma>  starNamedExpr  , Option<PyComma>  comma) : base (ref locationInfo,false) {
		this.StarNamedExpr = starNamedExpr;
		this.Comma = comma;
	}
	[ExcludeFromCodeCoverage]
	protected PyStarNamedExprs(ref LocationInfo locationInfo,bool isError) : base (ref locationInfo, isError) {}
	[ExcludeFromCodeCoverage]
    protected internal PyStarNamedExprs(Sequence<PlainAtom> text) : base (text) {}
    [ExcludeFromCodeCoverage]
    protected internal PyStarNamedExprs(ref LocationInfo locationInfo) : base (ref locationInfo, true) {}

    [ExcludeFromCodeCoverage]
    protected PyStarNamedExprs(PlainAtom node)
        : base(node)
    { }

    [ExcludeFromCodeCoverage]
    protected override int                AstType { get{ return PyConstants.StarNamedExprs; }}
    /// <summary>
    /// There are two slots: index 0 fills from the item sequence and index 1 from the optional
    /// comma. Any other index throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int                GetSlot(int index, ref Slot slot) {
			if(index == 0) return StarNamedExpr.Fill(ref slot);			if(index == 1) return Comma.Fill(ref slot);			throw new System.ArgumentException("Index out of bounds");
		}
	[ExcludeFromCodeCoverage]
	protected override int                SlotCount { get{ return 2; }}

	private static NodeFactory factory;
	
	[ExcludeFromCodeCoverage]
	public static Factory<PyStarNamedExprs, Builder> Factory
	{
		get
		{
			if(factory == null)
				factory = new NodeFactory();

			return factory;
		}
	}

	/// <summary>
	/// The comma flag has three states: null keeps the current Comma token, true makes a new comma
	/// through PyEmit with default Comments, and false yields Option.Empty. For example,
	/// Copy(comma: false) on a list ending in a comma keeps the items and drops the comma, while
	/// Copy() keeps both.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public	PyStarNamedExprs Copy(Sequence<PyStarNamedExpr, PyComma> starNamedExpr = null, bool? comma = null,ICopyTrackerTokenSource trackerTokenSource = null)
	{
	    var result = PyEmit.Instance.CreateStarNamedExprs(starNamedExpr??StarNamedExpr,comma.HasValue?(comma.Value ? (Option<PyComma>)PyEmit.Instance.Comma(default(Comments)):Option.Empty):Comma);
	    TrackCopy(result,trackerTokenSource);
	    return result;
	}
	
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<PyStarNamedExprs, Builder>
	{
		protected override	PyStarNamedExprs CreateErrorNode(ref LocationInfo location)
		{
			return new PyStarNamedExprs(ref location);
		}

        protected override PyStarNamedExprs CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new PyStarNamedExprs(text);
        }

        public override Builder CreateBuilder(PyStarNamedExprs node)
		{
			return new Builder(node);
		}
	}

	const long uniqueKey = 637813939947934694L;
	
	[ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<PyStarNamedExprs>
    {
		public override long Key
		{
			get
			{
				return uniqueKey;
			}
		}

		protected override void WriteChildren(PyStarNamedExprs node, SerializerContext ctx)
		{
			node.StarNamedExpr.Serialize(ctx);
			node.Comma.Serialize(ctx);
		}

		/// <summary>
		/// Reads the sequence and then the option, in the order WriteChildren wrote them, and skips
		/// validation through the filler constructor.
		/// </summary>
		protected override PyStarNamedExprs CreateObject(SerializerContext ctx)
		{	
			var result = new PyStarNamedExprs(Sequence<PyStarNamedExpr, PyComma>.Read(ctx),Option<PyComma>.Read(ctx), 0);
			return result;
		}
    }	
	[ExcludeFromCodeCoverage]
	public class Builder: CompoundBuilder<PyStarNamedExprs>
	{
		Sequence<PyStarNamedExpr, PyComma> starNamedExpr;
		SequenceBuilder<PyStarNamedExpr, PyComma> starNamedExprBuilder;
		bool? comma;
		
		public Builder(PyStarNamedExprs origin = null): base(origin)
		{
			if(origin != null)
			{
				starNamedExpr = origin.StarNamedExpr;
				// comma becomes true only when the origin has a trailing comma; otherwise it stays
				// null, so a builder made from an origin starts with either true or null.
				if (origin.Comma.HasValue) comma = origin.Comma.HasValue;
			}
		}
		
        public override int TypeId
        {
            get { return PyConstants.StarNamedExprs; }
        }
		
		/// <summary>
		/// The first read creates a SequenceBuilder seeded with the current sequence and reuses it
		/// afterwards. Once it exists, BuildImpl prefers its Build result over the stored sequence.
		/// </summary>
		public SequenceBuilder<PyStarNamedExpr, PyComma> StarNamedExprBuilder
		{
			get
			{
				return starNamedExprBuilder ?? (starNamedExprBuilder = CreateSequenceBuilder(starNamedExpr));
			}
		}
		
		public Sequence<PyStarNamedExpr, PyComma> StarNamedExpr
		{
			get
			{
				return starNamedExpr;
			}
			// Dropping the cached SequenceBuilder makes the assigned sequence win over earlier
			// edits made through StarNamedExprBuilder.
			set
			{
				starNamedExpr = value;
				SetModified();
				starNamedExprBuilder = null;
			}
		}
		
		public bool? Comma
		{
			get
			{	
				return comma;
			}
			set
			{
				comma = value;
				SetModified();
			}
		}

		/// <summary>
		/// With an origin, true on an origin that already has a trailing comma is turned into null,
		/// so Copy reuses the existing token rather than making a new one. false removes the comma,
		/// and true on an origin without one adds it. Without an origin, the bool? and the
		/// builder's Comments go to PyEmit, and an ArgumentNullException is rethrown as the
		/// missing-member exception.
		/// </summary>
		protected override PyStarNamedExprs BuildImpl()
		{
			if(Origin != null)
				return Origin.Copy(starNamedExprBuilder?.Build() ?? starNamedExpr
                    ,comma == true && Origin.Comma.HasValue ? null : comma, CopyTrackerToken);
			try
			{	
				var result = PyEmit.Instance.StarNamedExprs(starNamedExprBuilder?.Build() ?? starNamedExpr
                    ,Comma, Comments);
				return result;
			}
			catch(System.ArgumentNullException e)
			{
				throw GetMissingMemberException(e);
			}
		}
	}
	
	/// <summary>
	/// Applies the context to both the item sequence and the comma option, then rebuilds through
	/// PyEmit.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateStarNamedExprs(
	       ctx.Apply(StarNamedExpr), ctx.Apply(Comma));}
