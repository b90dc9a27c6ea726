// Added: the first commit uses this node class (DsBasicExprEmit.CreateAtVariable, DsBasicExprConstants.AtVariable, the
// delegate provider, the matchers, the parser (073) and the DataStage translator of 023) but does not hold
// it; written from its callers, in the form of the other generated node classes (DsBasicExprKeywordBinaryExpr).
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.Ds.DsBasicExpr.AST
{
	/// <summary>
	/// A system variable: @NAME (@DATE, @INROWNUM ...); Name holds the name without the @.
	/// </summary>
	public class DsBasicExprAtVariable : DsBasicExprExpression
	{
		/// <summary>
		/// Only the filler and located constructors set this; the error-node constructors leave it
		/// null, so code that reads Name on an error node must handle null.
		/// </summary>
		public readonly DsBasicExprIdent Name;

		public const string NodeName = "AtVariable";

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Serializer.Key returns this value, which identifies this node type's serializer.
		/// </summary>
		private const long uniqueKey = 639276725183000001L;

		/// <summary>
		/// This is the validating path: MemberValidation throws for a null name before the filler
		/// constructor runs, so the null branch of the conditional is never taken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal DsBasicExprAtVariable(DsBasicExprIdent name)
			: this(MemberValidation(name) ? name : null, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(DsBasicExprIdent name)
		{
			// With a single member, missing is "Name" exactly when name is null; each further
			// member would add one more conditional here.
			string missing =
				name == null ? "Name" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "DsBasicExprAtVariable must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int only gives this constructor a different signature from the validating one; it
		/// stores name unchecked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DsBasicExprAtVariable(DsBasicExprIdent name, int __filler)
			: base(0)
		{
			Name = name;
		}

		/// <summary>
		/// Runs the same check as the first constructor, but keeps the source location through the
		/// located base constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal DsBasicExprAtVariable(DsBasicExprIdent name, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(name) ? name : null)
		{
		}

		/// <summary>
		/// Passes isError false to the base, so the node is marked as well formed.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DsBasicExprAtVariable(ref LocationInfo locationInfo, DsBasicExprIdent name)
			: base(ref locationInfo, false)
		{
			Name = name;
		}

		/// <summary>
		/// Builds a node with no members, so Name stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DsBasicExprAtVariable(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Builds an error node from raw text atoms; Name stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal DsBasicExprAtVariable(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Passes isError true, so this is an error node at a location; NodeFactory.CreateErrorNode
		/// uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal DsBasicExprAtVariable(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected DsBasicExprAtVariable(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => DsBasicExprConstants.AtVariable;

		/// <summary>
		/// Index 0 is the only slot; any other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 1.
			switch (index)
			{
				case 0:
					return slot.Fill(Name);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public static Factory<DsBasicExprAtVariable, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public DsBasicExprAtVariable Copy(DsBasicExprIdent name = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Because of name ?? Name, a null argument cannot clear the member: Copy() rebuilds
			// the node through the emitter with the same Name.
			var copy = DsBasicExprEmit.Instance.CreateAtVariable(name ?? Name);
			// Links the copy to this node through the tracker token source, which may be null.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// ctx.Apply gives either the replaced child or the original one, and a new node is
			// emitted around it.
			return DsBasicExprEmit.Instance.CreateAtVariable(ctx.Apply(Name));
		}

		/// <summary>
		/// Supplies error nodes and builders for this type to the shared Factory property.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<DsBasicExprAtVariable, Builder>
		{
			protected override DsBasicExprAtVariable CreateErrorNode(ref LocationInfo location)
			{
				return new DsBasicExprAtVariable(ref location);
			}

			protected override DsBasicExprAtVariable CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new DsBasicExprAtVariable(text);
			}

			public override Builder CreateBuilder(DsBasicExprAtVariable node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<DsBasicExprAtVariable>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(DsBasicExprAtVariable node, SerializerContext ctx)
			{
				// Name is the only child written, and CreateObject reads it back in the same
				// position.
				ctx.Write(node.Name);
			}

			protected override DsBasicExprAtVariable CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new DsBasicExprAtVariable((DsBasicExprIdent)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<DsBasicExprAtVariable>
		{
			private Member<DsBasicExprIdent> name;

			public Builder(DsBasicExprAtVariable origin = null) : base(origin)
			{
				// A builder made from an existing node starts with that node's Name; a fresh
				// builder starts with the member empty.
				if (origin != null)
				{
					name.Value = origin.Name;
				}
			}

			public override int TypeId => DsBasicExprConstants.AtVariable;

			public DsBasicExprIdent Name
			{
				get => name.Value;
				// A null value is refused with ArgumentNullException, before the member is
				// changed.
				set => name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
			}

			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : DsBasicExprIdent
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Returns a builder for the name child through the shared GetBuilder, which works
				// on the same member field.
				return GetBuilder(factory, ref name);
			}

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DsBasicExprIdent
			{
				name.SetBuilder(builder, this);
			}

			public MemberProxy<DsBasicExprIdent> GetNameSlot()
			{
				// The lambda returns the field by ref, so the proxy reads and writes this
				// builder's own name member.
				return CreateMemberProxy(this, builder => ref builder.name);
			}

			protected override DsBasicExprAtVariable BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin, the node is built through Copy, so it is linked to the
					// origin through CopyTrackerToken.
					return Origin.Copy(name.GetValue(), CopyTrackerToken);
				}
				try
				{
					// Without an origin, the emitter builds a new node; an ArgumentNullException
					// from a missing name becomes the builder's missing-member exception.
					return DsBasicExprEmit.Instance.AtVariable(name.GetValue());
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
