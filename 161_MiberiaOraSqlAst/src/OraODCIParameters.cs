/*
 * Models a syntax-tree node made of four children (a keyword, an opening punctuator, a literal and
 * a closing punctuator) and stores them in readonly fields. The internal constructors run
 * MemberValidation first, then chain to protected constructors that only assign fields; the
 * error-node constructors leave every child null. GetSlot, Replace and the Serializer all handle
 * the children in the same order, 0 to 3, and that order must stay the same in each of them. The
 * Builder lets a caller set only the literal. With an origin it copies that node and swaps in the
 * literal; without one it asks OraEmit to build the node from the literal and Comments.
 */
#nullable enable

using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast;

public class OraODCIParameters : OraCompound
{
	public readonly SqlKeyword Parameters; 
	public readonly SqlPunctuator Lpar; 
	public readonly SqlLiteral ODCIParameters; 
	public readonly SqlPunctuator Rpar; 
	
	public const string NodeName = "ODCIParameters";
	
	/// <summary>
	/// Shared by all instances. The Factory property creates it on first access and reuses it after
	/// that.
	/// </summary>
	private static NodeFactory factory;

	/// <summary>
	/// Returned as Serializer.Key.
	/// </summary>
	private const long uniqueKey = 639276723780235740L;

	/// <summary>
	/// MemberValidation either throws or returns true, so the ternary always passes parameters
	/// through. Its only job is to run the null check before the chained constructor runs.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal OraODCIParameters(SqlKeyword parameters, SqlPunctuator lpar, SqlLiteral oDCIParameters, SqlPunctuator rpar)
		: this(
			MemberValidation(parameters, lpar, oDCIParameters, rpar) ? parameters : null
			, lpar
			, oDCIParameters
			, rpar
			, /* this is a dummy parameter to differentiate from the public constructor */ 0)
	{
	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlKeyword parameters, SqlPunctuator lpar, SqlLiteral oDCIParameters, SqlPunctuator rpar)
	{
		// Reports only the first null child, checked in slot order. If both lpar and rpar are
		// null, the exception names "Lpar". A null literal is reported under NodeName, which has
		// the same text as the field name.
		string invalidNode = parameters == null ? "Parameters"
		: lpar == null ? "Lpar"
		: oDCIParameters == null ? NodeName
		: rpar == null ? "Rpar"
		: null;
		
		if (invalidNode != null) {
			throw new ArgumentNullException(invalidNode, "OraODCIParameters must not contain null members.");
		}
		
		return true;
	}

	/// <summary>
	/// NOTE: this constructor should be private. It is protected only to mute a warning.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected OraODCIParameters(SqlKeyword parameters, SqlPunctuator lpar, SqlLiteral oDCIParameters, SqlPunctuator rpar, /* this is a dummy parameter to differentiate from the public constructor */ int __filler)
		: base(0)
	{
		// base(0) receives no location. This constructor does no null check, and the Serializer
		// calls it directly.
		Parameters = parameters;
		Lpar = lpar;
		ODCIParameters = oDCIParameters;
		Rpar = rpar;
	}

	/// <summary>
	/// Same validation as the unlocated form, then locationInfo is passed by ref to a constructor
	/// that marks the node as not an error.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal OraODCIParameters(SqlKeyword parameters, SqlPunctuator lpar, SqlLiteral oDCIParameters, SqlPunctuator rpar, ref LocationInfo locationInfo)
		: this(
			ref locationInfo
			, MemberValidation(parameters, lpar, oDCIParameters, rpar) ? parameters : null
			, lpar
			, oDCIParameters
			, rpar)
	{
	}

	[ExcludeFromCodeCoverage]
	protected OraODCIParameters(ref LocationInfo locationInfo, SqlKeyword parameters, SqlPunctuator lpar, SqlLiteral oDCIParameters, SqlPunctuator rpar)
		: base(ref locationInfo, isError: false)
	{
		Parameters = parameters;
		Lpar = lpar;
		ODCIParameters = oDCIParameters;
		Rpar = rpar;
	}

	[ExcludeFromCodeCoverage]
	protected OraODCIParameters(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
	}

	/// <summary>
	/// Used by NodeFactory.CreateErrorNode for text; all four child fields stay null.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal OraODCIParameters(Sequence<PlainAtom> text)
		: base(text)
	{
	}

	/// <summary>
	/// Used by NodeFactory.CreateErrorNode for a location, with isError set to true; all four child
	/// fields stay null.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal OraODCIParameters(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected OraODCIParameters(PlainAtom node)
		: base(node)
	{
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return OraConstants.ODCIParameters; } }

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Index 2 yields the literal. Any index outside 0 to 3 throws ArgumentException.
		switch (index) {
			case 0: return slot.Fill(Parameters);
			case 1: return slot.Fill(Lpar);
			case 2: return slot.Fill(ODCIParameters);
			case 3: return slot.Fill(Rpar);
			default: throw new ArgumentException("Index out of bounds");
		}
	}

	/// <summary>
	/// Must equal the number of cases in GetSlot.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 4; } }

	[ExcludeFromCodeCoverage]
	public static Factory<OraODCIParameters, Builder> Factory => factory ?? (factory = new NodeFactory());

	[ExcludeFromCodeCoverage]
	public OraODCIParameters Copy(
		SqlLiteral oDCIParameters = null,
		ICopyTrackerTokenSource trackerTokenSource = null)
	{
		// Parameters, Lpar and Rpar are always reused. A null argument keeps the current literal,
		// so Copy cannot clear it.
		var result = OraEmit.Instance.CreateODCIParameters(
			Parameters, 
			Lpar, 
			oDCIParameters != null ? oDCIParameters : this.ODCIParameters, 
			Rpar);
		
		TrackCopy(result, trackerTokenSource);
		
		return result;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		// Each child is passed through ctx in slot order, and the node is rebuilt from the
		// results.
		return OraEmit.Instance.CreateODCIParameters(
			ctx.Apply<SqlKeyword>(Parameters), 
			ctx.Apply<SqlPunctuator>(Lpar), 
			ctx.Apply<SqlLiteral>(ODCIParameters), 
			ctx.Apply<SqlPunctuator>(Rpar));
	}

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<OraODCIParameters, Builder>
	{
		protected override OraODCIParameters CreateErrorNode(ref LocationInfo location)
		{
			return new OraODCIParameters(ref location);
		}

		protected override OraODCIParameters CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new OraODCIParameters(text);
		}

		public override Builder CreateBuilder(OraODCIParameters node)
		{
			return new Builder(node);
		}
	}
	
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<OraODCIParameters>
	{
		public override long Key { get { return uniqueKey; } }

		protected override void WriteChildren(OraODCIParameters node, SerializerContext ctx)
		{
			// CreateObject reads the children in exactly this order.
			ctx.Write(node.Parameters);
			ctx.Write(node.Lpar);
			ctx.Write(node.ODCIParameters);
			ctx.Write(node.Rpar);
		}

		protected override OraODCIParameters CreateObject(SerializerContext ctx)
		{
			// The casts assume the write order. A stream written in another order fails here with
			// InvalidCastException.
			return new OraODCIParameters(
				(SqlKeyword)ctx.Read(), 
				(SqlPunctuator)ctx.Read(), 
				(SqlLiteral)ctx.Read(), 
				(SqlPunctuator)ctx.Read(), 
				/* this is a dummy parameter to differentiate from the public constructor */ 0);
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<OraODCIParameters>
	{
		public Builder(OraODCIParameters origin = null)
			: base(origin)
		{
			// Seeds the literal from the origin, so a build with no changes copies the same value.
			if (origin != null) {
				oDCIParameters = origin.ODCIParameters;
			}
		}

		public override int TypeId => OraConstants.ODCIParameters;

		private SqlLiteral oDCIParameters;
		public SqlLiteral ODCIParameters
		{
			get {
				return oDCIParameters;
			}
			set {
				// Null is refused only when there is no origin. With an origin, a null literal
				// reaches Copy, which then keeps the origin's literal.
				if (Origin == null && value == null) {
					throw new ArgumentNullException("value", "ODCIParameters value can't be null.");
				}

				oDCIParameters = value;
				SetModified();
			}
		}

		protected override OraODCIParameters BuildImpl()
		{
			if (Origin != null) {
				// CopyTrackerToken links the new node to the origin through TrackCopy.
				return Origin.Copy(oDCIParameters, CopyTrackerToken);
			}
			
			try {
				// Any ArgumentNullException raised here is replaced by the exception that
				// GetMissingMemberException returns.
				return OraEmit.Instance.ODCIParameters(oDCIParameters, Comments);
			}
			catch (ArgumentNullException e) {
				throw GetMissingMemberException(e);
			}
		}
	}
}
