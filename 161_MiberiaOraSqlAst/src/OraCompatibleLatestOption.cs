/*
 * Models a syntax tree node whose only child is one keyword, and plugs it into the shared node
 * machinery. That machinery covers slot access for generic traversal, a factory for error nodes
 * and builders, Copy and Replace operations that build new nodes through OraEmit.Instance, a
 * serializer found by composition, and a mutable Builder. A node never changes after construction;
 * Copy, Replace and the Builder each return a new node. The internal constructors reject a null
 * keyword, while the protected constructors and the serializer path store whatever they are given.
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

public class OraCompatibleLatestOption
	: OraCompound
	, IOraVersionOption
{
	/// <summary>
	/// The single child, exposed as slot 0; the error and text constructors never assign it, so on
	/// those nodes it stays null.
	/// </summary>
	public readonly OraCompatibleLatestKeyword CompatibleLatest;

	public const string NodeName = "CompatibleLatestOption";

	#region constructors

	/// <summary>
	/// The check sits inside a ternary because a constructor initializer cannot run statements.
	/// MemberValidation either throws or returns true, so the null branch is never taken and the
	/// keyword passes through unchanged.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal OraCompatibleLatestOption(OraCompatibleLatestKeyword compatibleLatest)
		: this(MemberValidation(compatibleLatest) ? compatibleLatest : null, 0)
	{
	}

	/// <summary>
	/// Throws ArgumentNullException, naming the member, when the keyword is null. It returns bool
	/// only so it can be called inside a constructor initializer expression.
	/// </summary>
	[ExcludeFromCodeCoverage]
	static bool MemberValidation(OraCompatibleLatestKeyword compatibleLatest)
	{
		var missingMember = (compatibleLatest == null) ? "CompatibleLatest" : null;
		if (missingMember != null)
		{
			throw new ArgumentNullException(missingMember, "OraCompatibleLatestOption must not contain null members.");
		}

		return true;
	}

	/// <summary>
	/// The unused int parameter only gives this unchecked constructor a signature distinct from the
	/// validating one; the serializer calls it with 0.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected OraCompatibleLatestOption(OraCompatibleLatestKeyword compatibleLatest, int __filler)
		: base(0)
	{
		this.CompatibleLatest = compatibleLatest;
	}

	[ExcludeFromCodeCoverage]
	internal OraCompatibleLatestOption(OraCompatibleLatestKeyword compatibleLatest, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(compatibleLatest) ? compatibleLatest : null)
	{
	}

	[ExcludeFromCodeCoverage]
	protected OraCompatibleLatestOption(ref LocationInfo locationInfo, OraCompatibleLatestKeyword compatibleLatest)
		: base(ref locationInfo, false)
	{
		this.CompatibleLatest = compatibleLatest;
	}

	[ExcludeFromCodeCoverage]
	protected OraCompatibleLatestOption(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal OraCompatibleLatestOption(Sequence<PlainAtom> text)
		: base(text)
	{
	}

	/// <summary>
	/// Error-node constructor: it passes isError true to the base and leaves CompatibleLatest
	/// unset. NodeFactory.CreateErrorNode uses it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal OraCompatibleLatestOption(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected OraCompatibleLatestOption(PlainAtom node)
		: base(node)
	{
	}
	#endregion

	#region overridden Ast methods

	[ExcludeFromCodeCoverage]
	protected override int AstType
	{
		get { return OraConstants.CompatibleLatestOption; }
	}

	/// <summary>
	/// Only index 0 is valid, matching SlotCount of 1; any other index throws ArgumentException.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		if (index == 0)
		{
			return slot.Fill(CompatibleLatest);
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
	/// Created on the first read of Factory and reused after that.
	/// </summary>
	static private NodeFactory factory = null;

	/// <summary>
	/// Factory to create and build OraCompatibleLatestOption
	/// </summary>
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<OraCompatibleLatestOption, Builder>
	{
		protected override OraCompatibleLatestOption CreateErrorNode(ref LocationInfo location)
		{
			return new OraCompatibleLatestOption(ref location);
		}

		protected override OraCompatibleLatestOption CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new OraCompatibleLatestOption(text);
		}

		public override Builder CreateBuilder(OraCompatibleLatestOption node)
		{
			return new Builder(node);
		}

	}

	[ExcludeFromCodeCoverage]
	static public Factory<OraCompatibleLatestOption, Builder> Factory
	{
		get { return factory ?? (factory = new NodeFactory()); }
	}
	#endregion

	#region Copy and Replace methods

	/// <summary>
	/// A null argument means keep the current keyword, so Copy can never clear the child. The new
	/// node is passed to TrackCopy with the token source before it is returned.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public OraCompatibleLatestOption Copy(
			OraCompatibleLatestKeyword compatibleLatest = null, 

			ICopyTrackerTokenSource trackerTokenSource = null
		)
	{
		var copy = OraEmit.Instance.CreateCompatibleLatestOption(
				(compatibleLatest == null) ? this.CompatibleLatest : compatibleLatest
			);
		this.TrackCopy(copy, trackerTokenSource);
		return copy;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		return OraEmit.Instance.CreateCompatibleLatestOption(
			ctx.Apply(CompatibleLatest)
			);
	}
	#endregion // Copy and Replace methods

	#region serializer

	/// <summary>
	/// The MEF Export attribute lets composition discover this class as an ISerializerDelegate.
	/// </summary>
	[Export(typeof(ISerializerDelegate))]
	[ExcludeFromCodeCoverage]
	internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraCompatibleLatestOption>
	{
		public override long Key
		{
			get { return uniqueKey; }
		}
		protected override void WriteChildren(OraCompatibleLatestOption node, SerializerContext ctx)
		{
			ctx.Write(node.CompatibleLatest);
		}
		/// <summary>
		/// Reads back the one child that WriteChildren wrote. It goes through the unchecked
		/// constructor, so a null read is not rejected here.
		/// </summary>
		protected override OraCompatibleLatestOption CreateObject(SerializerContext ctx)
		{
			return new OraCompatibleLatestOption(
			(OraCompatibleLatestKeyword)ctx.Read()
			, 0
			);
		}
	}
	#endregion // serializer

	#region Builder
	/// <summary>
	/// Builder for OraCompatibleLatestOption
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder : Zenletia.Common.AST.CompoundBuilder<OraCompatibleLatestOption>
	{
		public Builder(OraCompatibleLatestOption origin = null)
			: base(origin)
		{
			if (origin != null)
			{
				this.compatibleLatest = origin.CompatibleLatest;

			}
		}

		public override int TypeId
		{
			get { return OraConstants.CompatibleLatestOption; }
		}

		private OraCompatibleLatestKeyword compatibleLatest;

		public OraCompatibleLatestKeyword CompatibleLatest
		{
			get
			{
				return compatibleLatest;
			}
			// Null is accepted only when the builder wraps an existing node. BuildImpl then passes
			// the value to Copy, where null keeps the origin's keyword.
			set
			{
				if (Origin == null && (value == null))
				{
					throw new ArgumentNullException("value", "CompatibleLatest value can't be null.");
				}
				compatibleLatest = value;
				SetModified();
			}
		}

		/// <summary>
		/// With an origin, the result is a copy of it. Without one, a keyword that was never set
		/// reaches OraEmit.Instance as null.
		/// </summary>
		protected override OraCompatibleLatestOption BuildImpl()
		{
			if (Origin != null)
			{
				return Origin.Copy(
					compatibleLatest, this.CopyTrackerToken
					);
			}
			try
			{
				return OraEmit.Instance.CompatibleLatestOption(
				compatibleLatest
				);
			}
			catch (ArgumentNullException e)
			{
				// Any ArgumentNullException from creation is rethrown as the exception
				// GetMissingMemberException returns.
				throw GetMissingMemberException(e);
			}
		}
	}
	#endregion // Builder
	/// <summary>
	/// Returned by Serializer.Key; each node class in these files uses its own distinct constant.
	/// </summary>
	private const long uniqueKey = 639276723778555163L;
}// class OraCompatibleLatestOption
}
