/*
 * Defines an immutable syntax-tree node pairing a consumer-or-producer keyword with a schema
 * specification, together with its factory, serializer and builder. The internal constructors run
 * MemberValidation so that both children are non-null, then hand off to protected constructors
 * that only assign the fields. Error-node constructors leave both fields null, and the
 * serializer's read path skips validation. Children are exposed through slots 0 and 1 in the same
 * order the serializer writes and reads them. The builder either patches an origin node through
 * Copy or creates a new node through TdsEmit.
 */
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.Serialization;

namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// Node type whose two children sit in fixed positions: the keyword in slot 0 and the schema
	/// specification in slot 1.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class TdsTptProducerConsumerGenericOperator : TdsTptOperatorTypeOption
	{
		// properties
		public readonly TdsConsumerOrProducerKeyword Keyword;
		public readonly TdsTptSchemaSpecification SchemaSpec;

		/// <summary>
		/// Node name
		/// </summary>
		public const string NodeName = "TptProducerConsumerGenericOperator";

		#region Collective Functionality
		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned by Serializer.Key so the serialization layer can pick this serializer for this
		/// node type's records.
		/// </summary>
		private const long uniqueKey = 639276723739246790L;

		/// <summary>
		/// MemberValidation runs inside the chained-constructor argument, so the check happens
		/// before any field is set. The ternary always yields keyword, because the call returns
		/// true or throws. The trailing 0 only selects the assigning overload.
		/// </summary>
		internal TdsTptProducerConsumerGenericOperator(TdsConsumerOrProducerKeyword keyword, TdsTptSchemaSpecification schemaSpec)
			: this(MemberValidation(keyword, schemaSpec) ? keyword : default(TdsConsumerOrProducerKeyword), schemaSpec, 0)
		{
		}
		private static bool MemberValidation(TdsConsumerOrProducerKeyword keyword, TdsTptSchemaSpecification schemaSpec)
		{
			// Keyword is tested first, so when both arguments are null the exception names
			// "Keyword".
			var nullOffender = (keyword == null)? "Keyword" : (schemaSpec == null)? "SchemaSpec" : null;
			if (nullOffender != null)
			{
				throw new ArgumentNullException(nullOffender, "TdsTptProducerConsumerGenericOperator must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns without any null check; Serializer.CreateObject reaches this overload through
		/// the 0 filler.
		/// </summary>
		protected TdsTptProducerConsumerGenericOperator(TdsConsumerOrProducerKeyword keyword, TdsTptSchemaSpecification schemaSpec, int __filler)
			: base(0)
		{
			Keyword = keyword;
			SchemaSpec = schemaSpec;
		}

		internal TdsTptProducerConsumerGenericOperator(TdsConsumerOrProducerKeyword keyword, TdsTptSchemaSpecification schemaSpec, ref LocationInfo locationInfo)
			:this(ref locationInfo, MemberValidation(keyword, schemaSpec) ? keyword : default(TdsConsumerOrProducerKeyword), schemaSpec)
		{
		}

		/// <summary>
		/// Passes false to the base as isError, marking this as a regular, non-error node.
		/// </summary>
		protected TdsTptProducerConsumerGenericOperator(ref LocationInfo locationInfo, TdsConsumerOrProducerKeyword keyword, TdsTptSchemaSpecification schemaSpec)
			: base(ref locationInfo, false)
		{
			Keyword = keyword;
			SchemaSpec = schemaSpec;
		}

		/// <summary>
		/// Neither field is assigned here, so both stay null.
		/// </summary>
		protected TdsTptProducerConsumerGenericOperator(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node built from raw text; Keyword and SchemaSpec stay null.
		/// </summary>
		protected internal TdsTptProducerConsumerGenericOperator(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Passes true as isError; NodeFactory uses this for location-only error nodes, whose
		/// fields stay null.
		/// </summary>
		protected internal TdsTptProducerConsumerGenericOperator(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		protected TdsTptProducerConsumerGenericOperator(PlainAtom node)
			: base(node)
		{
		}

		protected override int AstType { get { return TdsConstants.TptProducerConsumerGenericOperator; } }

		/// <summary>
		/// The slot order must match SlotCount (2) and the serializer's write order. Any index
		/// other than 0 or 1 throws.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) { return slot.Fill((Atom)Keyword); }
			if (index == 1) { return slot.Fill((ICompound)SchemaSpec); }
			throw new ArgumentException("Index out of bounds");
		}

		protected override int SlotCount { get { return 2; } }

		public static Factory<TdsTptProducerConsumerGenericOperator, TdsTptProducerConsumerGenericOperator.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}


		/// <summary>
		/// A null argument means "keep this node's value", so Copy cannot clear a member. Example:
		/// Copy(schemaSpec: s) keeps Keyword and swaps in s. The new node is registered with the
		/// tracker token source via TrackCopy.
		/// </summary>
		public TdsTptProducerConsumerGenericOperator Copy(
			TdsConsumerOrProducerKeyword keyword = null,
			TdsTptSchemaSpecification schemaSpec = null,
			global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
			)
		{
			TdsTptProducerConsumerGenericOperator copy = global::Miberia.T12Data.Script.Ast.TdsEmit.Instance.CreateTptProducerConsumerGenericOperator(
				keyword ?? this.Keyword,
				schemaSpec ?? this.SchemaSpec
			);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Rebuilds the node from each child after ctx.Apply has mapped it. Unlike Copy, this path
		/// does not call TrackCopy.
		/// </summary>
		protected override Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return global::Miberia.T12Data.Script.Ast.TdsEmit.Instance.CreateTptProducerConsumerGenericOperator(
				ctx.Apply<TdsConsumerOrProducerKeyword>(this.Keyword),
				ctx.Apply<TdsTptSchemaSpecification>(this.SchemaSpec)
			);
		}

		private class NodeFactory : Factory<TdsTptProducerConsumerGenericOperator, TdsTptProducerConsumerGenericOperator.Builder>
		{
			protected override TdsTptProducerConsumerGenericOperator CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTptProducerConsumerGenericOperator(ref location);
			}
			protected override TdsTptProducerConsumerGenericOperator CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
			{
				return new TdsTptProducerConsumerGenericOperator(text);
			}

			public override TdsTptProducerConsumerGenericOperator.Builder CreateBuilder(TdsTptProducerConsumerGenericOperator node)
			{
				return new TdsTptProducerConsumerGenericOperator.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdsTptProducerConsumerGenericOperator>
		{
			public override long Key { get { return TdsTptProducerConsumerGenericOperator.uniqueKey; } }
			/// <summary>
			/// Write order (Keyword, then SchemaSpec) must match the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(TdsTptProducerConsumerGenericOperator node, SerializerContext ctx)
			{
				ctx.Write<TdsConsumerOrProducerKeyword>(node.Keyword);
				ctx.Write<TdsTptSchemaSpecification>(node.SchemaSpec);
			}
			/// <summary>
			/// Each ctx.Read consumes the next child in write order. The 0 selects the unvalidated
			/// constructor.
			/// </summary>
			protected override TdsTptProducerConsumerGenericOperator CreateObject(SerializerContext ctx)
			{
				return new TdsTptProducerConsumerGenericOperator(
					(TdsConsumerOrProducerKeyword)ctx.Read(),
					(TdsTptSchemaSpecification)ctx.Read(),
					0);
			}
		}

		#endregion Collective Functionality

		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTptProducerConsumerGenericOperator>
		{
			/// <summary>
			/// Kept as a plain field, while schemaSpec uses a Member so that it can hold either a
			/// finished node or a nested builder.
			/// </summary>
			private TdsConsumerOrProducerKeyword keyword;
			private BaseBuilder.Member<TdsTptSchemaSpecification> schemaSpec;

			public Builder(TdsTptProducerConsumerGenericOperator origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					keyword = origin.Keyword;
					schemaSpec.Value = origin.SchemaSpec;
				}
			}

			public override int TypeId { get { return TdsConstants.TptProducerConsumerGenericOperator; } }

			public TdsConsumerOrProducerKeyword Keyword
			{
				get
				{
					return keyword;
				}
				set
				{
					// Null is accepted when an Origin exists, because BuildImpl passes it to Copy,
					// where null keeps the origin's keyword.
					if (Origin == null && value == null)
					{
						throw new ArgumentNullException("value", "Keyword value can't be null.");
					}
					keyword = value;
					SetModified();
				}
			}

			public TdsTptSchemaSpecification SchemaSpec
			{
				get
				{
					return schemaSpec.Value;
				}
				set
				{
					// Unlike Keyword, null is rejected even when an Origin exists.
					schemaSpec.SetValue(value ?? throw new ArgumentNullException("value", "SchemaSpec value can't be null."), this);
				}
			}
			/// <summary>
			/// Returns a child builder for the schema specification, created through factory and
			/// held in the schemaSpec member.
			/// </summary>
			public TBuilder GetSchemaSpecBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTptSchemaSpecification where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<TdsTptSchemaSpecification, TNode, TBuilder>(factory, ref this.schemaSpec);
			}
			public void SetSchemaSpecBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTptSchemaSpecification
			{
				schemaSpec.SetBuilder(builder, this);
			}
			public MemberProxy<TdsTptSchemaSpecification> GetSchemaSpecSlot()
			{
				// The static ref lambda lets the proxy read and write the builder's schemaSpec
				// member in place.
				return CreateMemberProxy(this, static builder => ref builder.schemaSpec);
			}

			/// <summary>
			/// With an Origin, unset members are null and fall back to the origin's values inside
			/// Copy. Without one, every member must have been set.
			/// </summary>
			protected override TdsTptProducerConsumerGenericOperator BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						this.keyword,
						this.schemaSpec.GetValue(),
						this.CopyTrackerToken
					);
				}

				try
				{
					return global::Miberia.T12Data.Script.Ast.TdsEmit.Instance.TptProducerConsumerGenericOperator(
						this.keyword,
						this.schemaSpec.GetValue()
					);
				}
				catch (ArgumentNullException e)
				{
					// A null member passed to TdsEmit surfaces as an ArgumentNullException, which
					// is turned into the builder's missing-member error.
					throw GetMissingMemberException(e);
				}
			}
		}
		#endregion Builder
	}
}
