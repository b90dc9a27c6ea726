/*
 * Models a parenthesised subpartition element in the GP SQL syntax tree: an opening punctuator, a
 * required partition-or-subpartition spec, an optional nested body of the same type and a closing
 * punctuator. Nodes are immutable and come from the internal validating constructors, the
 * serializer, Copy, Replace or the nested Builder, which tracks only the two non-punctuation
 * members. GetSlot and SlotCount expose the four members in declaration order. The serializer
 * writes and reads them in that same order, so all three must change together when a member is
 * added or moved.
 */
#pragma warning disable 1591
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using Convert = System.Convert;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
namespace Miberia.GP.Sql.Ast
{
	#region Node

	[ExcludeFromCodeCoverage]
	public class GPSubpartitionElementBody : GPCompound
	{
		public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
		public readonly GPPartitionOrSubpartitionSpec SubpartitionElement;
		/// <summary>
		/// Optional and recursive, so bodies can nest inside one another; it is the only member
		/// that MemberValidation does not check for null.
		/// </summary>
		public readonly Option<GPSubpartitionElementBody> SubElement;
		public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;

		public const string NodeName = "SubpartitionElementBody";
		static NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key to identify this node type in serialized data.
		/// </summary>
		const long uniqueKey = 639276723828047002L;

		/// <summary>
		/// A constructor initializer cannot run statements, so MemberValidation is called inside
		/// the argument list. It returns true or throws, so the ternary only ever passes lpar
		/// through and never reaches default.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPSubpartitionElementBody(SqlPunctuator lpar, GPPartitionOrSubpartitionSpec subpartitionElement, Option<GPSubpartitionElementBody> subElement, SqlPunctuator rpar)
		: this(MemberValidation(lpar, subpartitionElement, rpar) ? lpar : default, subpartitionElement, subElement, rpar, 0) { }

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlPunctuator lpar, GPPartitionOrSubpartitionSpec subpartitionElement, SqlPunctuator rpar)
		{
			// Reports the first null member in declaration order; for example, a null lpar and a
			// null rpar give "Lpar" as the parameter name.
			var emptyMember =
				lpar == null ? "Lpar" :
				(subpartitionElement == null) ? "SubpartitionElement" :
				(rpar == null) ? "Rpar" : null;
			if (emptyMember != null)
				throw new ArgumentNullException(emptyMember, "GPSubpartitionElementBody must not contain null members.");
			return true;
		}

		/// <summary>
		/// Unvalidated constructor: the unused __filler argument only separates its signature from
		/// the validating overload, and the serializer uses it to rebuild nodes without location
		/// info.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected GPSubpartitionElementBody(SqlPunctuator lpar, GPPartitionOrSubpartitionSpec subpartitionElement, Option<GPSubpartitionElementBody> subElement, SqlPunctuator rpar, int __filler) : base(0) {
			Lpar = lpar;
			SubpartitionElement = subpartitionElement;
			SubElement = subElement;
			Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		internal GPSubpartitionElementBody(SqlPunctuator lpar, GPPartitionOrSubpartitionSpec subpartitionElement, Option<GPSubpartitionElementBody> subElement, SqlPunctuator rpar, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(lpar, subpartitionElement, rpar) ? lpar : default, subpartitionElement, subElement, rpar)
		{ }

		[ExcludeFromCodeCoverage]
		protected GPSubpartitionElementBody(ref LocationInfo locationInfo, SqlPunctuator lpar, GPPartitionOrSubpartitionSpec subpartitionElement, Option<GPSubpartitionElementBody> subElement, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			Lpar = lpar;
			SubpartitionElement = subpartitionElement;
			SubElement = subElement;
			Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		protected GPSubpartitionElementBody(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal GPSubpartitionElementBody(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Error node at a location: isError is true and the four member fields are left
		/// unassigned; NodeFactory uses this overload and the text overload to create error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal GPSubpartitionElementBody(ref LocationInfo locationInfo) : base (ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected GPSubpartitionElementBody(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return GPConstants.SubpartitionElementBody; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Maps each index to a member in declaration order; SubElement fills the slot through
			// its Option, so an absent sub-element is handled there. Any index outside 0..3
			// throws.
			switch (index) {
				case 0: return slot.Fill(Lpar);
				case 1: return slot.Fill(SubpartitionElement);
				case 2: return SubElement.Fill(ref slot);
				case 3: return slot.Fill(Rpar);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }

		[ExcludeFromCodeCoverage]
		public static new Factory<GPSubpartitionElementBody, Builder> Factory
		{
			// Created on first access and cached in the static field.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		class NodeFactory : Factory<GPSubpartitionElementBody, Builder>
		{
			protected override GPSubpartitionElementBody CreateErrorNode(ref LocationInfo location) {
				return new GPSubpartitionElementBody(ref location);
			}

			protected override GPSubpartitionElementBody CreateErrorNode(Sequence<PlainAtom> text) {
				return new GPSubpartitionElementBody(text);
			}

			public override Builder CreateBuilder(GPSubpartitionElementBody node) {
				return new Builder(node);
			}
		}

		/// <summary>
		/// Lpar and Rpar are always taken from this node. A null argument keeps the current
		/// SubpartitionElement or SubElement, and any non-null Option replaces SubElement. The copy
		/// is registered with TrackCopy before it is returned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public GPSubpartitionElementBody Copy(GPPartitionOrSubpartitionSpec subpartitionElement = default, Option<GPSubpartitionElementBody>? subElement = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = GPEmit.Instance.CreateSubpartitionElementBody(Lpar, subpartitionElement ?? SubpartitionElement, subElement ?? SubElement, Rpar);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each member, including the optional SubElement, goes through ctx.Apply before a new
			// node is created from the results.
			return GPEmit.Instance.CreateSubpartitionElementBody(ctx.Apply(Lpar), ctx.Apply(SubpartitionElement), ctx.Apply(SubElement), ctx.Apply(Rpar));
		}

		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<GPSubpartitionElementBody>
		{
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// The write order must match the read order in CreateObject: Lpar,
			/// SubpartitionElement, SubElement, Rpar.
			/// </summary>
			protected override void WriteChildren(GPSubpartitionElementBody node, SerializerContext ctx)
			{
				ctx.Write(node.Lpar);
				ctx.Write(node.SubpartitionElement);
				node.SubElement.Serialize(ctx);
				ctx.Write(node.Rpar);
			}
			protected override GPSubpartitionElementBody CreateObject(SerializerContext ctx)
			{
				// Uses the __filler constructor, so deserialized nodes skip MemberValidation and
				// carry no location info.
				return new GPSubpartitionElementBody(
						lpar: (SqlPunctuator)ctx.Read(),
						subpartitionElement: (GPPartitionOrSubpartitionSpec)ctx.Read(),
						subElement: Option<GPSubpartitionElementBody>.Read(ctx),
						rpar: (SqlPunctuator)ctx.Read(),
						__filler: 0
				);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<GPSubpartitionElementBody>
		{
			/// <summary>
			/// Only the two content members are tracked; Lpar and Rpar cannot be set through the
			/// builder.
			/// </summary>
			BaseBuilder.Member<GPPartitionOrSubpartitionSpec> subpartitionElement;
			BaseBuilder.Member<GPSubpartitionElementBody> subElement;

			public Builder(GPSubpartitionElementBody origin = null) : base(origin)
			{
				if (origin != null) {
					subpartitionElement.Value = origin.SubpartitionElement;
					// An empty SubElement leaves the member unset, so building without changes
					// yields null for it.
					if (origin.SubElement.HasValue) {
						subElement.Value = origin.SubElement.Value;
					}
				}
			}
			public override int TypeId { get { return GPConstants.SubpartitionElementBody; } }
			public GPPartitionOrSubpartitionSpec SubpartitionElement
			{ 
				get { return subpartitionElement.Value; }
				// Null is rejected because SubpartitionElement is required; the SubElement setter
				// below accepts null because that member is optional.
				set { subpartitionElement.SetValue(value ?? throw new ArgumentNullException("value", "SubpartitionElement value can't be null."), this); }
			}
			public TBuilder GetSubpartitionElementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : GPPartitionOrSubpartitionSpec where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref subpartitionElement);
			}

			public GPPartitionOrSubpartitionSpec.Builder GetSubpartitionElementBuilder() { 
				return this.GetSubpartitionElementBuilder<GPPartitionOrSubpartitionSpec, GPPartitionOrSubpartitionSpec.Builder>(GPPartitionOrSubpartitionSpec.Factory);
			}
			
			public void SetSubpartitionElementBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPPartitionOrSubpartitionSpec
			{
				subpartitionElement.SetBuilder(builder, this);
			}

			public MemberProxy<GPPartitionOrSubpartitionSpec> GetSubpartitionElementSlot()
			{
				return CreateMemberProxy<Builder, GPPartitionOrSubpartitionSpec>(this, builder => ref builder.subpartitionElement);
			}
			public GPSubpartitionElementBody SubElement
			{ 
				get { return subElement.Value; }
				set { subElement.SetValue(value, this); }
			}
			public TBuilder GetSubElementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : GPSubpartitionElementBody where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref subElement);
			}

			public GPSubpartitionElementBody.Builder GetSubElementBuilder() { 
				return this.GetSubElementBuilder<GPSubpartitionElementBody, GPSubpartitionElementBody.Builder>(GPSubpartitionElementBody.Factory);
			}
			
			public void SetSubElementBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPSubpartitionElementBody
			{
				subElement.SetBuilder(builder, this);
			}

			public MemberProxy<GPSubpartitionElementBody> GetSubElementSlot()
			{
				return CreateMemberProxy<Builder, GPSubpartitionElementBody>(this, builder => ref builder.subElement);
			}
			
			/// <summary>
			/// A nested builder, once obtained for a member, wins over that member's stored value.
			/// With an Origin, the result is a Copy that keeps the origin's punctuators and records
			/// CopyTrackerToken. Otherwise the emitter builds a new node from the two members and
			/// Comments, and any ArgumentNullException it throws is rethrown as a missing-member
			/// exception.
			/// </summary>
			protected override GPSubpartitionElementBody BuildImpl()
			{
					if (Origin != null) {
							return Origin.Copy(subpartitionElement.Builder?.Build() ?? subpartitionElement.Value, Zenletia.Common.AST.Option.New(subElement.Builder?.Build() ?? subElement.Value), CopyTrackerToken);
					}
					try {
							return GPEmit.Instance.SubpartitionElementBody(subpartitionElement.Builder?.Build() ?? subpartitionElement.Value, subElement.Builder?.Build() ?? subElement.Value, Comments);
					} catch (ArgumentNullException ex) {
							throw GetMissingMemberException(ex);
					}
			}
		}

		#endregion
	}
}
