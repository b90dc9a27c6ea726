/*
 * Defines an immutable syntax-tree node that holds a left expression followed by a sequence of
 * logical-operation parts, together with its factory, serializer and mutable builder. The internal
 * constructors reject null members before storing them, while the error-node constructors leave
 * both members unset. Tree walkers reach the members through GetSlot. The serializer writes and
 * reads them in the same order, and Copy and Replace rebuild the node through TdsEmit. The Builder
 * holds either a plain sequence or a lazily created sequence builder for the parts; BuildImpl
 * copies the origin node when there is one and emits a fresh node otherwise.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsLogicalOperation : TdsExpr
	{
		/// <summary>
		/// Operand before the first operator; it is non-null whenever the node came through one of
		/// the validating constructors.
		/// </summary>
		public readonly TdsExpr Left;

		/// <summary>
		/// Each part pairs an operator with its right operand, so the node reads as Left followed
		/// by the parts in sequence order.
		/// </summary>
		public readonly Sequence<TdsLogicalOperationPart> LogicalOperationParts;

		public const string NodeName = "LogicalOperation";

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returned by Serializer.Key to tag serialized nodes of this type.
		/// </summary>
		private const long uniqueKey = 639276723738893718L;

		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional always forwards left
		/// unchanged; its only job is to run the null check before the field-assigning constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsLogicalOperation(TdsExpr left, Sequence<TdsLogicalOperationPart> logicalOperationParts)
			: this((MemberValidation(left, logicalOperationParts) ? left : null), logicalOperationParts, 0)
		{
		}

		/// <summary>
		/// Checks Left before LogicalOperationParts and reports the first null one by name, so when
		/// both are null the ArgumentNullException names "Left".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsExpr left, Sequence<TdsLogicalOperationPart> logicalOperationParts)
		{
			string text = ((left == null) ? "Left" : ((logicalOperationParts == null) ? "LogicalOperationParts" : null));
			if (text != null)
			{
				throw new ArgumentNullException(text, "TdsLogicalOperation must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns the members without validation; the serializer rebuilds stored nodes through it,
		/// and the int argument only gives it a signature distinct from the internal two-argument
		/// constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsLogicalOperation(TdsExpr left, Sequence<TdsLogicalOperationPart> logicalOperationParts, int __filler)
			: base(0)
		{
			this.Left = left;
			this.LogicalOperationParts = logicalOperationParts;
		}

		/// <summary>
		/// Performs the same null check as the two-argument constructor, but also records the
		/// node's source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsLogicalOperation(TdsExpr left, Sequence<TdsLogicalOperationPart> logicalOperationParts, ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(left, logicalOperationParts) ? left : null), logicalOperationParts)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsLogicalOperation(ref LocationInfo locationInfo, TdsExpr left, Sequence<TdsLogicalOperationPart> logicalOperationParts)
			: base(ref locationInfo, isError: false)
		{
			this.Left = left;
			this.LogicalOperationParts = logicalOperationParts;
		}

		/// <summary>
		/// Error-node constructors from here down assign neither member, so Left and
		/// LogicalOperationParts stay null on such nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsLogicalOperation(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsLogicalOperation(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsLogicalOperation(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsLogicalOperation(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.LogicalOperation;

		/// <summary>
		/// Slot 0 yields Left and slot 1 is filled from the parts sequence; any other index throws,
		/// which matches SlotCount of 2.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			return index switch
			{
				0 => slot.Fill(Left), 
				1 => LogicalOperationParts.Fill(ref slot), 
				_ => throw new ArgumentException("Index out of bounds"), 
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Factory<TdsLogicalOperation, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// A null argument keeps the current member, so Copy cannot clear a member; the result is a
		/// new node from TdsEmit, registered through TrackCopy with the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsLogicalOperation Copy(TdsExpr left = null, Sequence<TdsLogicalOperationPart> logicalOperationParts = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsLogicalOperation tdsLogicalOperation = TdsEmit.Instance.CreateLogicalOperation(left ?? Left, logicalOperationParts ?? LogicalOperationParts);
			TrackCopy(tdsLogicalOperation, trackerTokenSource);
			return tdsLogicalOperation;
		}

		/// <summary>
		/// Applies the replacer context to each member and emits a new node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateLogicalOperation(ctx.Apply(Left), ctx.Apply(LogicalOperationParts));
		}

		/// <summary>
		/// Supplies error nodes for both location-based and text-based failures, and builders
		/// seeded from an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsLogicalOperation, Builder>
		{
			protected override TdsLogicalOperation CreateErrorNode(ref LocationInfo location)
			{
				return new TdsLogicalOperation(ref location);
			}

			protected override TdsLogicalOperation CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsLogicalOperation(text);
			}

			public override Builder CreateBuilder(TdsLogicalOperation node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdsLogicalOperation>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Left is written before the parts, and CreateObject reads them back in that same
			/// order.
			/// </summary>
			protected override void WriteChildren(TdsLogicalOperation node, SerializerContext ctx)
			{
				ctx.Write<TdsExpr>(node.Left);
				node.LogicalOperationParts.Serialize(ctx);
			}

			/// <summary>
			/// Uses the non-validating constructor, so stored data is rebuilt without null checks.
			/// </summary>
			protected override TdsLogicalOperation CreateObject(SerializerContext ctx)
			{
				return new TdsLogicalOperation((TdsExpr)ctx.Read(), Sequence<TdsLogicalOperationPart>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsLogicalOperation>
		{
			/// <summary>
			/// Holds either a node value or a child builder for Left.
			/// </summary>
			private BaseBuilder.Member<TdsExpr> left;

			private Sequence<TdsLogicalOperationPart> logicalOperationParts;

			/// <summary>
			/// Once this exists, the sequence it builds takes precedence over logicalOperationParts
			/// in BuildImpl.
			/// </summary>
			private SequenceBuilder<TdsLogicalOperationPart> logicalOperationPartsBuilder;

			/// <summary>
			/// With an origin, the members start as the origin's values and BuildImpl copies the
			/// origin; without one, the members start empty and a new node is emitted.
			/// </summary>
			public Builder(TdsLogicalOperation origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					left.Value = origin.Left;
					logicalOperationParts = origin.LogicalOperationParts;
				}
			}

			public override int TypeId => TdsConstants.LogicalOperation;

			public TdsExpr Left
			{
				get
				{
					return left.Value;
				}
				set
				{
					left.SetValue(value ?? throw new ArgumentNullException("value", "Left value can't be null."), this);
				}
			}

			public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsExpr, TNode, TBuilder>(factory, ref left);
			}

			public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsExpr
			{
				left.SetBuilder((IAstBuilder<TdsExpr>)builder, this);
			}

			public MemberProxy<TdsExpr> GetLeftSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, TdsExpr>(this, builder => ref builder.left);
			}

			/// <summary>
			/// Created on first access from the current sequence; after that, its contents are what
			/// BuildImpl uses for the parts.
			/// </summary>
			public SequenceBuilder<TdsLogicalOperationPart> LogicalOperationPartsBuilder
			{
				get
				{
					return logicalOperationPartsBuilder ?? (logicalOperationPartsBuilder = CreateSequenceBuilder(logicalOperationParts));
				}
			}

			public Sequence<TdsLogicalOperationPart> LogicalOperationParts
			{
				get
				{
					return logicalOperationParts;
				}
				// Dropping the cached sequence builder keeps a stale builder from overriding the
				// newly assigned sequence at build time.
				set
				{
					logicalOperationParts = value;
					SetModified();
					logicalOperationPartsBuilder = null;
				}
			}

			/// <summary>
			/// Only the fresh-node path is wrapped: an ArgumentNullException raised there, as when
			/// a required member was never set, becomes the base builder's missing-member
			/// exception.
			/// </summary>
			protected override TdsLogicalOperation BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(left.GetValue(), ((BaseBuilder<Sequence<TdsLogicalOperationPart>>)logicalOperationPartsBuilder)?.Build() ?? logicalOperationParts, CopyTrackerToken);
				}
				try
				{
					return TdsEmit.Instance.LogicalOperation(left.GetValue(), ((BaseBuilder<Sequence<TdsLogicalOperationPart>>)logicalOperationPartsBuilder)?.Build() ?? logicalOperationParts);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
