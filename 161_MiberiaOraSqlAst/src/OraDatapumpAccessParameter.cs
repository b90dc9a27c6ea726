/*
 * Models a node that wraps a single access-parameter keyword and ties it to the common node
 * services. Construction comes in two kinds: validating internal constructors that refuse a null
 * keyword, and protected ones that assign without checks, used for error nodes, text nodes and
 * deserialization. Generic code reaches the child as the one slot. Copy, Replace and the Builder
 * produce new nodes through OraEmit.Instance rather than changing this one. The nested Serializer
 * writes and reads the child so a node can be rebuilt with its unchecked constructor.
 */
namespace Miberia.Ora.Sql.Ast
{
	using LocationInfo = Zenletia.Common.AST.LocationInfo;
	using Compound = Zenletia.Common.AST.Compound;
	using Slot = Zenletia.Common.AST.Slot;
	using Atom = Zenletia.Common.AST.Atom;
	using Option = Zenletia.Common.AST.Option;
	using ReplacerContext = Zenletia.Common.Tools.ReplacerContext;
	using SerializerContext = Zenletia.Common.Serialization.SerializerContext;

	using System;
	using System.Diagnostics.CodeAnalysis;

	using System.ComponentModel.Composition;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;

	using Zenletia.Common.Tools;

public class OraDatapumpAccessParameter
	: OraCompound
	, IOraOpaqueFormat
{
	/// <summary>
	/// The only child; it stays null on nodes made by the error, text or PlainAtom constructors.
	/// </summary>
	public readonly OraDatapumpAccessParameterKeyword DatapumpAccessParameter;

	public const string NodeName = "DatapumpAccessParameter";

	#region constructors

	/// <summary>
	/// MemberValidation runs inside the initializer and throws before the chained constructor
	/// stores anything. On success it returns true, so the keyword itself is forwarded.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal OraDatapumpAccessParameter(OraDatapumpAccessParameterKeyword datapumpAccessParameter)
		: this(MemberValidation(datapumpAccessParameter) ? datapumpAccessParameter : null, 0)
	{
	}

	/// <summary>
	/// nameof yields the field's name, so the exception's parameter name follows the field if it is
	/// renamed.
	/// </summary>
	[ExcludeFromCodeCoverage]
	static bool MemberValidation(OraDatapumpAccessParameterKeyword datapumpAccessParameter)
	{
		var missingMember = (datapumpAccessParameter == null) ? nameof(DatapumpAccessParameter) : null;
		if (missingMember != null)
		{
			throw new ArgumentNullException(missingMember, "OraDatapumpAccessParameter must not contain null members.");
		}

		return true;
	}

	/// <summary>
	/// Does no validation; the int exists only to give this overload a separate signature, and the
	/// serializer passes 0.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected OraDatapumpAccessParameter(OraDatapumpAccessParameterKeyword datapumpAccessParameter, int __filler)
		: base(0)
	{
		this.DatapumpAccessParameter = datapumpAccessParameter;
	}

	[ExcludeFromCodeCoverage]
	internal OraDatapumpAccessParameter(OraDatapumpAccessParameterKeyword datapumpAccessParameter, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(datapumpAccessParameter) ? datapumpAccessParameter : null)
	{
	}

	/// <summary>
	/// Stores the keyword with the caller's location and passes isError false. Only the validating
	/// internal constructor above reaches it with a checked value.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected OraDatapumpAccessParameter(ref LocationInfo locationInfo, OraDatapumpAccessParameterKeyword datapumpAccessParameter)
		: base(ref locationInfo, false)
	{
		this.DatapumpAccessParameter = datapumpAccessParameter;
	}

	[ExcludeFromCodeCoverage]
	protected OraDatapumpAccessParameter(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal OraDatapumpAccessParameter(Sequence<PlainAtom> text)
		: base(text)
	{
	}

	/// <summary>
	/// Builds an error node at the given location with isError true and no child;
	/// NodeFactory.CreateErrorNode calls it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal OraDatapumpAccessParameter(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected OraDatapumpAccessParameter(PlainAtom node)
		: base(node)
	{
	}
	#endregion

	#region overridden Ast methods

	[ExcludeFromCodeCoverage]
	protected override int AstType
	{
		get { return OraConstants.DatapumpAccessParameter; }
	}

	/// <summary>
	/// Only index 0 exists, in line with SlotCount of 1; other indexes throw ArgumentException.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		if (index == 0)
		{
			return slot.Fill(DatapumpAccessParameter);
		}
		throw new ArgumentException("Index out of bounds");
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount
	{
		get { return 1; }
	}
	#endregion

	#region factory
	/// <summary>
	/// Filled on the first read of Factory and returned on later reads.
	/// </summary>
	static private NodeFactory factory = null;

	/// <summary>
	/// Factory to create and build OraDatapumpAccessParameter
	/// </summary>
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<OraDatapumpAccessParameter, Builder>
	{
		protected override OraDatapumpAccessParameter CreateErrorNode(ref LocationInfo location)
		{
			return new OraDatapumpAccessParameter(ref location);
		}

		protected override OraDatapumpAccessParameter CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new OraDatapumpAccessParameter(text);
		}

		public override Builder CreateBuilder(OraDatapumpAccessParameter node)
		{
			return new Builder(node);
		}

	}

	[ExcludeFromCodeCoverage]
	static public Factory<OraDatapumpAccessParameter, Builder> Factory
	{
		get { return factory ?? (factory = new NodeFactory()); }
	}
	#endregion

	#region Copy and Replace methods

	/// <summary>
	/// Passing null keeps the present keyword, so a copy always has a child whenever the source
	/// does. The copy is reported to TrackCopy with the optional token source.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public OraDatapumpAccessParameter Copy(
			OraDatapumpAccessParameterKeyword datapumpAccessParameter = null, 

			ICopyTrackerTokenSource trackerTokenSource = null
		)
	{
		var copy = OraEmit.Instance.CreateDatapumpAccessParameter(
				(datapumpAccessParameter == null) ? this.DatapumpAccessParameter : datapumpAccessParameter
			);
		this.TrackCopy(copy, trackerTokenSource);
		return copy;
	}

	/// <summary>
	/// Rebuilds the node from the replacer context's result for the single child.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		return OraEmit.Instance.CreateDatapumpAccessParameter(
			ctx.Apply(DatapumpAccessParameter)
			);
	}
	#endregion // Copy and Replace methods

	#region serializer

	[Export(typeof(ISerializerDelegate))]
	[ExcludeFromCodeCoverage]
	internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraDatapumpAccessParameter>
	{
		public override long Key
		{
			get { return uniqueKey; }
		}
		protected override void WriteChildren(OraDatapumpAccessParameter node, SerializerContext ctx)
		{
			ctx.Write(node.DatapumpAccessParameter);
		}
		/// <summary>
		/// Mirrors WriteChildren: exactly one value is read and cast to the keyword type, so the
		/// write and read sides must stay in step.
		/// </summary>
		protected override OraDatapumpAccessParameter CreateObject(SerializerContext ctx)
		{
			return new OraDatapumpAccessParameter(
			(OraDatapumpAccessParameterKeyword)ctx.Read()
			, 0
			);
		}
	}
	#endregion // serializer

	#region Builder
	/// <summary>
	/// Builder for OraDatapumpAccessParameter
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder : Zenletia.Common.AST.CompoundBuilder<OraDatapumpAccessParameter>
	{
		public Builder(OraDatapumpAccessParameter origin = null)
			: base(origin)
		{
			if (origin != null)
			{
				this.datapumpAccessParameter = origin.DatapumpAccessParameter;

			}
		}

		public override int TypeId
		{
			get { return OraConstants.DatapumpAccessParameter; }
		}

		private OraDatapumpAccessParameterKeyword datapumpAccessParameter;

		public OraDatapumpAccessParameterKeyword DatapumpAccessParameter
		{
			get
			{
				return datapumpAccessParameter;
			}
			// Without an origin, null is refused right away. With one, null is allowed because
			// Copy treats it as keep the origin's keyword.
			set
			{
				if (Origin == null && (value == null))
				{
					throw new ArgumentNullException("value", "DatapumpAccessParameter value can't be null.");
				}
				datapumpAccessParameter = value;
				SetModified();
			}
		}

		/// <summary>
		/// A builder with an origin always builds by copying, carrying the CopyTrackerToken. A
		/// fresh builder whose keyword was never set passes null to OraEmit.Instance.
		/// </summary>
		protected override OraDatapumpAccessParameter BuildImpl()
		{
			if (Origin != null)
			{
				return Origin.Copy(
					datapumpAccessParameter, this.CopyTrackerToken
					);
			}
			try
			{
				return OraEmit.Instance.DatapumpAccessParameter(
				datapumpAccessParameter
				);
			}
			catch (ArgumentNullException e)
			{
				// Turns an ArgumentNullException from creation into the exception
				// GetMissingMemberException returns, and throws that instead.
				throw GetMissingMemberException(e);
			}
		}
	}
	#endregion // Builder
	/// <summary>
	/// Value that Serializer.Key returns; each node class in these files has its own.
	/// </summary>
	private const long uniqueKey = 639276723778557618L;
}// class OraDatapumpAccessParameter
}
