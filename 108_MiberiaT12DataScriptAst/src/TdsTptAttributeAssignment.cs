/*
 * Builds an attribute assignment node from three parts: an attribute name held by the base
 * declaration type, an Equals operator, and a value that is an expression or quoted query. The
 * internal constructors reject null members before storing them, while the error constructors
 * build member-less nodes from a location or raw text. Members are exposed by slot index, rebuilt
 * by Copy and Replace through TdsEmit, and serialized in a fixed order. The nested Builder holds
 * the name and value as members that can also be filled by child builders. It produces a node
 * either by copying an origin node with those members or by emitting a new one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsTptAttributeAssignment : TdsTptAttributeDeclarationType
	{
		public readonly TdsOperator Equals;
		public readonly TdsTptExpressionOrQuotedQuery Value;
		
		public const string NodeName = "TptAttributeAssignment";
		
		private static TdsTptAttributeAssignment.NodeFactory factory;
		
		private const long uniqueKey = 639276723739127610;

		/// <summary>
		/// Validation runs inside the chained-constructor arguments, where statements cannot go.
		/// Because it either throws or returns true, attributeName always passes through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTptAttributeAssignment(TdsSingleAccess attributeName, TdsOperator equals, TdsTptExpressionOrQuotedQuery value)
			: this(MemberValidation(attributeName, equals, value) ? attributeName : null, equals, value, 0)
		{
		}

		/// <summary>
		/// Only the first null member is reported, checked in the order name, operator, value: if
		/// attributeName and value are both null, the exception names "AttributeName".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsSingleAccess attributeName, TdsOperator equals, TdsTptExpressionOrQuotedQuery value)
		{
			string parameterName =
				attributeName == null ? "AttributeName" :
				equals == null ? "Equals" :
				value == null ? "Value" : null;
			
			if (parameterName != null)
				throw new ArgumentNullException(parameterName, "TdsTptAttributeAssignment must not contain null members.");
			return true;
		}

		/// <summary>
		/// __filler only separates this overload from the validating one; no null checks happen
		/// here, and the Serializer calls it directly. The attribute name goes to the base
		/// constructor, and GetSlot later reads it back as the inherited AttributeName.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTptAttributeAssignment(TdsSingleAccess attributeName, TdsOperator equals, TdsTptExpressionOrQuotedQuery value, int __filler)
			: base(attributeName, 0)
		{
			this.Equals = equals;
			this.Value = value;
		}

		[ExcludeFromCodeCoverage]
		internal TdsTptAttributeAssignment(TdsSingleAccess attributeName, TdsOperator equals, TdsTptExpressionOrQuotedQuery value, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(attributeName, equals, value) ? attributeName : null, equals, value)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsTptAttributeAssignment(ref LocationInfo locationInfo, TdsSingleAccess attributeName, TdsOperator equals, TdsTptExpressionOrQuotedQuery value)
			: base(ref locationInfo, attributeName)
		{
			this.Equals = equals;
			this.Value = value;
		}

		[ExcludeFromCodeCoverage]
		protected TdsTptAttributeAssignment(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{			
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsTptAttributeAssignment(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		
		/// <summary>
		/// Passes isError as true; NodeFactory uses this overload for error nodes at a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsTptAttributeAssignment(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected TdsTptAttributeAssignment(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdsConstants.TptAttributeAssignment; }
		}

		/// <summary>
		/// Slot 0 is the inherited AttributeName, followed by Equals and Value. The index range
		/// must stay in step with SlotCount of 3.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0:
				return slot.Fill(AttributeName);
				case 1:
				return slot.Fill(Equals);
				case 2:
				return slot.Fill(Value);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TdsTptAttributeAssignment, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		
		/// <summary>
		/// Passing nulls makes Copy fall back, through its ?? defaults, to this node's own
		/// attribute name and value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override TdsTptAttributeDeclarationType CopyTptAttributeDeclarationType(TdsIdent name, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(null, null, trackerTokenSource);
		}

		/// <summary>
		/// A null argument keeps this node's member, so Copy(value: v) replaces only the value.
		/// Equals is always taken from this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsTptAttributeAssignment Copy(TdsSingleAccess attributeName = null, TdsTptExpressionOrQuotedQuery value = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsTptAttributeAssignment copy = TdsEmit.Instance.CreateTptAttributeAssignment(attributeName ?? this.AttributeName, this.Equals, value ?? this.Value);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateTptAttributeAssignment(ctx.Apply(this.AttributeName), ctx.Apply(this.Equals), ctx.Apply(this.Value));
		}

		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsTptAttributeAssignment, Builder>
		{
			protected override TdsTptAttributeAssignment CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTptAttributeAssignment(ref location);
			}
			
			protected override TdsTptAttributeAssignment CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsTptAttributeAssignment(text);
			}
			
			public override Builder CreateBuilder(TdsTptAttributeAssignment node)
			{
				return new Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdsTptAttributeAssignment>
		{
		public override long Key { get { return uniqueKey; } }

		/// <summary>
		/// The write order must match CreateObject, where the three ctx.Read() calls run left to
		/// right as name, operator, value.
		/// </summary>
		protected override void WriteChildren(TdsTptAttributeAssignment node, SerializerContext ctx)
		{
			ctx.Write(node.AttributeName);
			ctx.Write(node.Equals);
			ctx.Write(node.Value);
		}

		protected override TdsTptAttributeAssignment CreateObject(SerializerContext ctx)
		{
			return new TdsTptAttributeAssignment((TdsSingleAccess)ctx.Read(), (TdsOperator)ctx.Read(), (TdsTptExpressionOrQuotedQuery)ctx.Read(), 0);
		}

		}
		/* End of node serializer */


		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTptAttributeAssignment>
		{
			
			/// <summary>
			/// Equals has no member here. It is not passed to TdsEmit.TptAttributeAssignment, and a
			/// build from an origin takes it through Copy from that origin.
			/// </summary>
			Member<TdsSingleAccess> attributeName;
			Member<TdsTptExpressionOrQuotedQuery> value;
			
			public Builder(TdsTptAttributeAssignment origin = null)
				: base(origin)
			{
				// Seeding from the origin means BuildImpl copies with the builder's current
				// values, even when the caller changed only one of them.
				if (origin != null)
				{
					this.attributeName.Value = origin.AttributeName;
					this.value.Value = origin.Value;
				}
			}

			public override int TypeId
			{
				get { return TdsConstants.TptAttributeAssignment; }
			}
			
			
			public TdsSingleAccess AttributeName
			{
				get { return this.attributeName.Value; }
				// Null is rejected by the throw expression before SetValue runs, so the stored
				// member stays as it was when the setter fails.
				set
				{
					// set the value (throws ArgumentNullException if value is null)
					this.attributeName.SetValue(value ?? throw new ArgumentNullException("value", "AttributeName value can't be null."), this);
				}
			}
			public TBuilder GetAttributeNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsSingleAccess
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<TdsSingleAccess, TNode, TBuilder>(factory, ref this.attributeName);
			}
			
			public void SetAttributeNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdsSingleAccess
			{
				this.attributeName.SetBuilder(builder, this);
			}

			/// <summary>
			/// The ref-returning lambda hands the proxy this builder's field itself rather than a
			/// copy, so writes through the proxy reach this builder.
			/// </summary>
			public MemberProxy<TdsSingleAccess> GetAttributeNameSlot()
			{
				return CreateMemberProxy(this , (builder) => ref builder.attributeName);
			}

			public TdsTptExpressionOrQuotedQuery Value
			{
				get { return this.value.Value; }
				set
				{
					// set the value (throws ArgumentNullException if value is null)
					this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this);
				}
			}
			public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsTptExpressionOrQuotedQuery
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<TdsTptExpressionOrQuotedQuery, TNode, TBuilder>(factory, ref this.value);
			}
			
			/// <summary>
			/// Shortcut that supplies the default factory of TdsTptExpressionOrQuotedQuery.
			/// </summary>
			public TdsTptExpressionOrQuotedQuery.Builder GetValueBuilder()
			{
				return GetValueBuilder(TdsTptExpressionOrQuotedQuery.Factory);
			}
			
			public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdsTptExpressionOrQuotedQuery
			{
				this.value.SetBuilder(builder, this);
			}

			public MemberProxy<TdsTptExpressionOrQuotedQuery> GetValueSlot()
			{
				return CreateMemberProxy(this , (builder) => ref builder.value);
			}
			
			/// <summary>
			/// With an origin, the members' current values go to Copy, whose ?? fallback keeps the
			/// origin's member wherever GetValue yields null. Without an origin, TdsEmit builds the
			/// node, and an ArgumentNullException for a missing member becomes the builder's
			/// missing-member exception.
			/// </summary>
			protected override TdsTptAttributeAssignment BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(this.attributeName.GetValue(), this.value.GetValue(), CopyTrackerToken);
				}
				
				try
				{
					return TdsEmit.Instance.TptAttributeAssignment(this.attributeName.GetValue(), this.value.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
