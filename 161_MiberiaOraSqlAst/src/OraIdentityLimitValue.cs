/*
 * Defines an Oracle SQL AST node with two keyword children, Limit and Value, along with the code
 * that creates, walks, copies, rewrites and serializes it. The internal constructors check that
 * both children are non-null, then chain to protected constructors that store them. Other
 * protected constructors build error nodes from a location or from raw text. Generic tree code
 * sees the children as slots 0 and 1, and the serializer writes and reads them in that same order.
 * The Builder either copies an existing node or asks OraEmit to emit a new one.
 */
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast;

public class OraIdentityLimitValue : OraCompound {
	public readonly SqlKeyword Limit;
	public readonly SqlKeyword Value;

	/// <summary>
	/// MemberValidation runs inside the chained call, so a null child throws before any base
	/// constructor runs. It either returns true or throws, so limit always passes through
	/// unchanged.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal OraIdentityLimitValue(SqlKeyword limit, SqlKeyword value):
		this( MemberValidation(limit, value) ? limit : default, value, 0) { }

	[ExcludeFromCodeCoverage]
	static bool MemberValidation(SqlKeyword limit, SqlKeyword value)
    {
		// Limit is checked first, so when both children are null the exception names Limit.
		string memberName = limit is null ? nameof(Limit) : value is null ? nameof(Value) : null;
		if (memberName is not null)
			throw new System.ArgumentNullException(memberName, "OraIdentityLimitValue must not contain null members.");
		return true;
	}

	[ExcludeFromCodeCoverage]
	protected OraIdentityLimitValue(SqlKeyword limit, SqlKeyword value, int __filler) : base(0) {
		this.Limit = limit;
		this.Value = value;
    }

	[ExcludeFromCodeCoverage]
	internal OraIdentityLimitValue(SqlKeyword limit, SqlKeyword value, ref Zenletia.Common.AST.LocationInfo locationInfo) :
		this( ref locationInfo, MemberValidation(limit, value) ? limit : default, value) { }

	[ExcludeFromCodeCoverage]
	protected OraIdentityLimitValue(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword limit, SqlKeyword value) :
		base( ref locationInfo, false) {
		this.Limit = limit;
		this.Value = value;
	}

	/// <summary>
	/// Error-node constructors: this one takes the error flag explicitly. The location-only
	/// overload below always passes true, and the text overload hands the raw atoms to the base.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected OraIdentityLimitValue(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) :
		base( ref locationInfo, isError) { }

	[ExcludeFromCodeCoverage]
	protected internal OraIdentityLimitValue(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) { }

	[ExcludeFromCodeCoverage]
	protected internal OraIdentityLimitValue(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) { }

	[ExcludeFromCodeCoverage]
	protected OraIdentityLimitValue(Zenletia.Common.AST.PlainAtom node) : base(node) { }
	
	public const string NodeName = "IdentityLimitValue";

	/// <summary>
	/// Returned as Serializer.Key to tag this node type in serialized data.
	/// </summary>
	const long uniqueKey = 639276723778642779L;

	[ExcludeFromCodeCoverage]
	protected override int AstType => OraConstants.IdentityLimitValue;

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) => index switch {
		0 => slot.Fill( Limit),
		1 => slot.Fill( Value),
		_ => throw new System.ArgumentException("Index out of bounds")
	};

	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 2;

	static NodeFactory factory;
	[ExcludeFromCodeCoverage]
	public static Zenletia.Common.AST.Factory<OraIdentityLimitValue, Builder> Factory => OraIdentityLimitValue.factory ??= new NodeFactory();
	
	[ExcludeFromCodeCoverage]
	public OraIdentityLimitValue Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
	{
		// Passes the existing Limit and Value to OraEmit, then records the copy through TrackCopy
		// with the optional token source.
		var copy = OraEmit.Instance.CreateIdentityLimitValue(Limit, Value);
		this.TrackCopy( copy, trackerTokenSource);
		return copy;
	}

	[ExcludeFromCodeCoverage]
	protected override Zenletia.Common.AST.Compound Replace( Zenletia.Common.Tools.ReplacerContext ctx) =>
		OraEmit.Instance.CreateIdentityLimitValue(
			ctx.Apply( Limit),
			ctx.Apply( Value)
		);

	[ExcludeFromCodeCoverage]
	class NodeFactory : Zenletia.Common.AST.Factory<OraIdentityLimitValue, Builder>
	{
		protected override OraIdentityLimitValue CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) =>
			new OraIdentityLimitValue( ref location);

		protected override OraIdentityLimitValue CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) =>
			new OraIdentityLimitValue( text);

		public override OraIdentityLimitValue.Builder CreateBuilder(OraIdentityLimitValue node) =>
			new Builder( node);
	}

	[ExcludeFromCodeCoverage]
	[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraIdentityLimitValue>
	{	
		public override long Key => uniqueKey;

		protected override void WriteChildren(OraIdentityLimitValue node, Zenletia.Common.Serialization.SerializerContext ctx)
		{
			ctx.Write( node.Limit);
			ctx.Write( node.Value);
		}

		protected override OraIdentityLimitValue CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
		{
			// C# evaluates arguments left to right, so the two reads return Limit and then Value,
			// in the order WriteChildren wrote them. The filler overload skips null validation.
			return new OraIdentityLimitValue( 
				(SqlKeyword) ctx.Read(),
				(SqlKeyword) ctx.Read()
			, 0);

		}
	}

	[ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<OraIdentityLimitValue>
	{
		public Builder(OraIdentityLimitValue origin = null) : base( origin) { }
		public override int TypeId => OraConstants.IdentityLimitValue;
        protected override OraIdentityLimitValue BuildImpl() => this.Origin is not null ?
			this.Origin.Copy( this.CopyTrackerToken) :
			this.CreateNode();

		/// <summary>
		/// Used only when the builder has no origin. It passes only the collected comments to
		/// OraEmit and turns an ArgumentNullException into the builder's missing-member exception.
		/// </summary>
		OraIdentityLimitValue CreateNode()
		{
			try
			{
				return OraEmit.Instance.IdentityLimitValue(comments: this.Comments);
			}
			catch (System.ArgumentNullException ex)
			{
				throw this.GetMissingMemberException(ex);
			}
		}
	}
}
