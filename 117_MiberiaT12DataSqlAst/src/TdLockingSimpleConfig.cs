/*
 * Defines a syntax-tree node whose only child is an object name, ObjectIdentifier. Nodes are built
 * through validating constructors, through TdEmit in Copy and Replace, through the serializer, or
 * through a Builder that holds the name as a settable member. Validation rejects a null name with
 * ArgumentNullException, while error nodes leave the field null. The Builder either copies an
 * origin node, swapping in its own identifier, or asks TdEmit for a fresh node.
 */
namespace Miberia.T12Data.Sql.Ast;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

public class TdLockingSimpleConfig : TdLockingConfig
{
	public readonly SqlName ObjectIdentifier;
	public const string NodeName = "LockingSimpleConfig";

	private static NodeFactory factory;
	private const long uniqueKey = 639276723624101736L;

	/// <summary>
	/// MemberValidation throws before chaining if objectIdentifier is null, so the conditional
	/// never actually passes null.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdLockingSimpleConfig(SqlName objectIdentifier)
		: this(MemberValidation(objectIdentifier) ? objectIdentifier : null, 0)
	{
	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlName objectIdentifier)
	{
		string text = ((objectIdentifier == null) ? "ObjectIdentifier" : null);
		if (text != null)
		{
			throw new ArgumentNullException(text, "TdLockingSimpleConfig must not contain null members.");
		}

		return true;
	}

	/// <summary>
	/// The unused int keeps this signature apart from the validating constructor; this one assigns
	/// without checks.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TdLockingSimpleConfig(SqlName objectIdentifier, int __filler)
		: base(0)
	{
		ObjectIdentifier = objectIdentifier;
	}

	[ExcludeFromCodeCoverage]
	internal TdLockingSimpleConfig(SqlName objectIdentifier, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(objectIdentifier) ? objectIdentifier : null)
	{
	}

	[ExcludeFromCodeCoverage]
	protected TdLockingSimpleConfig(ref LocationInfo locationInfo, SqlName objectIdentifier)
		: base(ref locationInfo, isError: false)
	{
		ObjectIdentifier = objectIdentifier;
	}

	[ExcludeFromCodeCoverage]
	protected TdLockingSimpleConfig(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal TdLockingSimpleConfig(Sequence<PlainAtom> text)
		: base(text)
	{
	}

	/// <summary>
	/// Error node at a location; ObjectIdentifier stays null.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal TdLockingSimpleConfig(ref LocationInfo locationInfo)
		: base(ref locationInfo, isError: true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected TdLockingSimpleConfig(PlainAtom node)
		: base(node)
	{
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType => TdConstants.LockingSimpleConfig;

	/// <summary>
	/// One slot only: index 0 yields ObjectIdentifier, and every other index throws
	/// ArgumentException.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		if (index == 0)
		{
			return slot.Fill(ObjectIdentifier);
		}

		throw new ArgumentException("Index out of bounds");
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 1;

	[ExcludeFromCodeCoverage]
	public static Factory<TdLockingSimpleConfig, Builder> Factory => factory ?? (factory = new NodeFactory());

	[ExcludeFromCodeCoverage]
	public TdLockingSimpleConfig Copy(SqlName objectIdentifier = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		TdLockingSimpleConfig tdLockingSimpleConfig = (TdEmit.Instance.CreateLockingSimpleConfig(objectIdentifier ?? ObjectIdentifier));
        this.TrackCopy((Compound)(object)tdLockingSimpleConfig, trackerTokenSource);
		return tdLockingSimpleConfig;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		return TdEmit.Instance.CreateLockingSimpleConfig(ctx.Apply(ObjectIdentifier));
	}

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<TdLockingSimpleConfig, Builder>
	{
		protected override TdLockingSimpleConfig CreateErrorNode(ref LocationInfo location)
		{
			return new TdLockingSimpleConfig(ref location);
		}

		protected override TdLockingSimpleConfig CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new TdLockingSimpleConfig(text);
		}

		public override Builder CreateBuilder(TdLockingSimpleConfig node)
		{
			return new Builder(node);
		}
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<TdLockingSimpleConfig>
	{
		public override long Key
		{
			get
			{
				return uniqueKey;
			}
		}

		protected override void WriteChildren(TdLockingSimpleConfig node, SerializerContext ctx)
		{
			ctx.Write(node.ObjectIdentifier);
		}

		/// <summary>
		/// Reads the single child written by WriteChildren and uses the non-validating constructor.
		/// </summary>
		protected override TdLockingSimpleConfig CreateObject(SerializerContext ctx)
		{
			return new TdLockingSimpleConfig((SqlName)ctx.Read(), 0);
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<TdLockingSimpleConfig>
	{
		/// <summary>
		/// Holds the pending name and any nested builder for it; the accessors below all work on
		/// this one member by reference.
		/// </summary>
		private Member<SqlName> objectIdentifier;

		public Builder(TdLockingSimpleConfig origin = null)
			: base(origin)
		{
			// Seeds the member from the origin, so an unchanged builder rebuilds the same name.
			if (origin != null)
			{
				objectIdentifier.Value = origin.ObjectIdentifier;
			}
		}

		public override int TypeId => TdConstants.LockingSimpleConfig;

		public SqlName ObjectIdentifier
		{
			get
			{
				return objectIdentifier.Value;
			}
			set
			{
				// Null is refused here, so a name cannot be cleared through this property.
				objectIdentifier.SetValue(value ?? throw new ArgumentNullException("value", "ObjectIdentifier value can't be null."), this);
			}
		}

		/// <summary>
		/// Hands out a nested builder for the name that was created by the given factory, letting
		/// the name be assembled in place rather than set whole.
		/// </summary>
		public TBuilder GetObjectIdentifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref objectIdentifier);
		}

		/// <summary>
		/// Attaches an existing builder as the source of the name; the casts let any SqlName
		/// subtype builder fit the member.
		/// </summary>
		public void SetObjectIdentifierBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
		{
			((IAstBuilder<SqlName>)(object)builder).SetBuilder((BaseBuilder)(object)this, ref objectIdentifier);
		}

		/// <summary>
		/// The ref-returning lambda lets the proxy read and write this builder's member directly.
		/// </summary>
		public MemberProxy<SqlName> GetObjectIdentifierSlot()
		{
			return CreateMemberProxy(this, (Builder builder) => ref builder.objectIdentifier);
		}

		/// <summary>
		/// With an origin, the member's value goes to Copy, where a null value falls back to the
		/// origin's name. Without an origin, TdEmit builds the node, and a missing name surfaces as
		/// the base class's missing-member exception.
		/// </summary>
		protected override TdLockingSimpleConfig BuildImpl()
		{
			if (base.Origin != null)
			{
				return base.Origin.Copy(objectIdentifier.GetValue(), base.CopyTrackerToken);
			}

			try
			{
				return TdEmit.Instance.LockingSimpleConfig(objectIdentifier.GetValue());
			}
			catch (ArgumentNullException ex)
			{
				throw GetMissingMemberException(ex);
			}
		}
	}
}
