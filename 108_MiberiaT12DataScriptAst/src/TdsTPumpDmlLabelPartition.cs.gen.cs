/*
 * Represents a TPump DML label action as an immutable syntax-tree node: a Partition keyword
 * followed by a ParitionName access. The public construction paths check both children for null
 * before storing them. The serialization and error-recovery paths use separate constructors that
 * skip that check. The node exposes its two children through slots 0 and 1, and it rebuilds itself
 * through TdsEmit when copied or rewritten by a replacer. It round-trips through the nested
 * Serializer, and the nested Builder edits only ParitionName, then either copies an origin node or
 * has TdsEmit create a new one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Immutable;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using SnowFlake.Common.Script.Ast;
using Miberia.T12Data.Script.Ast;

namespace Miberia.T12Data.Script.Ast
{
	/// <summary />
	public class TdsTPumpDmlLabelPartition : TdsTPumpDmlLabelAction
	{
		/// <summary />
		public readonly TdsKeyword Partition;

		/// <summary />
		public readonly TdsSingleAccess ParitionName;

		/// <summary />
		public const string NodeName = "TPumpDmlLabelPartition";

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returned by Serializer.Key to tag serialized data of this node type.
		/// </summary>
		private const long uniqueKey = 639276723739453430L;

		/// <summary>
		/// MemberValidation runs inside the this(...) argument list, so a null child throws
		/// ArgumentNullException before any field is set. Because it can only return true, the
		/// conditional always passes partition through. The trailing 0 selects the field-storing
		/// constructor that does no checking.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTPumpDmlLabelPartition(TdsKeyword partition, TdsSingleAccess paritionName) : this
		(
			MemberValidation(partition, paritionName)
				? partition
				: default(TdsKeyword)
			,
			paritionName,
			0
		)
		{}	

		/// <summary>
		/// Reports only the first null child, checking Partition before ParitionName; for example,
		/// if both are null, the exception's ParamName is "Partition".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword partition, TdsSingleAccess paritionName)
		{
			var missing =
				partition == null ? "Partition" :
				paritionName == null ? "ParitionName" :
				null;
				
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "TdsTPumpDmlLabelPartition must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused __filler parameter only keeps this signature apart from the validating
		/// internal constructor with the same two child types. The Serializer calls this
		/// constructor directly, so deserialized children are not null-checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTPumpDmlLabelPartition(TdsKeyword partition, TdsSingleAccess paritionName, int __filler) : 
			base(0)
		{
			Partition = partition;
			ParitionName = paritionName;
		}

		/// <summary>
		/// Performs the same null check as the first constructor, but also records the given source
		/// location and passes false as the base error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTPumpDmlLabelPartition(TdsKeyword partition, TdsSingleAccess paritionName, ref LocationInfo locationInfo) : this
		(
			ref locationInfo,
			MemberValidation(partition, paritionName)
				? partition
				: default(TdsKeyword),
			paritionName
		)
		{}

		[ExcludeFromCodeCoverage]
		protected TdsTPumpDmlLabelPartition(ref LocationInfo locationInfo, TdsKeyword partition, TdsSingleAccess paritionName) : 
			base(ref locationInfo, false)
		{
			Partition = partition;
			ParitionName = paritionName;
		}

		[ExcludeFromCodeCoverage]
		protected TdsTPumpDmlLabelPartition(ref LocationInfo locationInfo, bool isError) : 
			base(ref locationInfo, isError)
		{}

		[ExcludeFromCodeCoverage]
		protected internal TdsTPumpDmlLabelPartition(Sequence<PlainAtom> text) : 
			base(text)
		{}

		/// <summary>
		/// Error-node constructors like this one store no children, so Partition and ParitionName
		/// stay null; NodeFactory uses this location form and the text form.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsTPumpDmlLabelPartition(ref LocationInfo locationInfo) : 
			base(ref locationInfo, true)
		{}

		[ExcludeFromCodeCoverage]
		protected TdsTPumpDmlLabelPartition(PlainAtom node) : 
			base(node)
		{}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdsConstants.TPumpDmlLabelPartition;
			}
		}

		/// <summary>
		/// The slot order must agree with SlotCount: index 0 is Partition, index 1 is ParitionName,
		/// and any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill(Partition);
			}
			if (index == 1)
			{
				return slot.Fill(ParitionName);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TdsTPumpDmlLabelPartition, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// Only ParitionName can be swapped: a null argument keeps the current one, and Partition
		/// is always reused. TrackCopy links the result to this node through the optional token
		/// source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsTPumpDmlLabelPartition Copy(TdsSingleAccess paritionName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{	
			var result = TdsEmit.Instance.CreateTPumpDmlLabelPartition(
				partition: Partition,
				paritionName: paritionName ?? ParitionName);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Passes each child through the replacer context and emits a new node from the results,
		/// leaving this node unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{	
			return TdsEmit.Instance.CreateTPumpDmlLabelPartition(
				partition: ctx.Apply(Partition),
				paritionName: ctx.Apply(ParitionName));		
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsTPumpDmlLabelPartition, Builder>
		{
			protected override TdsTPumpDmlLabelPartition CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTPumpDmlLabelPartition(ref location);
			}

			protected override TdsTPumpDmlLabelPartition CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsTPumpDmlLabelPartition(text);
			}

			public override Builder CreateBuilder(TdsTPumpDmlLabelPartition node)
			{
				return new Builder(node);
			}
		}

		/// <summary />
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<TdsTPumpDmlLabelPartition>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// The write order must mirror the read order in CreateObject: Partition first, then
			/// ParitionName.
			/// </summary>
			protected override void WriteChildren(TdsTPumpDmlLabelPartition node, SerializerContext ctx)
			{
				ctx.Write(node.Partition);
				ctx.Write(node.ParitionName);
			}

			protected override TdsTPumpDmlLabelPartition CreateObject(SerializerContext ctx)
			{
				return new TdsTPumpDmlLabelPartition(
					(TdsKeyword)ctx.Read(),
					(TdsSingleAccess)ctx.Read(), 
					0);
			}
		}
		
		/// <summary />
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTPumpDmlLabelPartition>
		{
			/// <summary>
			/// The builder tracks only ParitionName; the Partition keyword cannot be edited through
			/// it.
			/// </summary>
			private Member<TdsSingleAccess> paritionName;

			public Builder(TdsTPumpDmlLabelPartition origin = null) : base (origin)
			{
				if (origin != null)
				{
					paritionName.Value = origin.ParitionName;
				}
			}

			public override int TypeId
			{
				get
				{
					return TdsConstants.TPumpDmlLabelPartition;
				}
			}

			public TdsSingleAccess ParitionName
			{
				get
				{
					return paritionName.Value;
				}
				set
				{
					// Rejects null at assignment time rather than when the node is built.
					paritionName.SetValue(value ?? throw new System.ArgumentNullException("value", "ParitionName value can't be null."), this);
				}
			}
			
			/// <summary>
			/// Gets a nested builder for ParitionName from the given factory, passing a ref to the
			/// member so the member holds that builder.
			/// </summary>
			public TBuilder GetParitionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsSingleAccess where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<TdsSingleAccess, TNode, TBuilder>(factory, ref paritionName);
			}

			public void SetParitionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsSingleAccess
			{
				paritionName.SetBuilder(builder, this);
			}

			public MemberProxy<TdsSingleAccess> GetParitionNameSlot()
			{
				// The static lambda returns a ref to the field, so the proxy works on the
				// builder's own member.
				return CreateMemberProxy(this, static builder => ref builder.paritionName);
			}
			
			/// <summary>
			/// With an origin node, building copies it and replaces only ParitionName, keeping the
			/// origin's Partition. Without one, TdsEmit creates the node with the collected
			/// Comments, and any ArgumentNullException it throws is turned into the builder's
			/// missing-member exception.
			/// </summary>
			protected override TdsTPumpDmlLabelPartition BuildImpl()
			{					
				if (Origin != null)
				{
					return Origin.Copy(
						paritionName.GetValue(), 
						CopyTrackerToken);				
				}

				try
				{
					return TdsEmit.Instance.TPumpDmlLabelPartition(
						paritionName: paritionName.GetValue(),
						comments: Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
