/*
 * Represents a default partition element, a keyword member named Default followed by a partition
 * name, as an immutable AST node that is a kind of partition element body. The nested Builder
 * edits only the partition name, through a plain value, a nested builder or a member proxy. It
 * builds either by copying its origin node, which keeps the keyword, or by emitting a new node
 * through GPEmit. Constructors that take members reject nulls, error constructors keep only a
 * location or raw text, and the Serializer writes and reads both members in slot order. Factory,
 * Builder and NodeName hide the base class members of the same names.
 */
using System;

namespace Miberia.GP.Sql.Ast
{
#pragma warning disable 1591

	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;

	/// <remarks><pre> 
	/// Rule:        default_partition_element
	/// Classifier:  NodeClass (sequence)
	/// Node type:   GPDefaultPartitionElement (Compound)
	/// NodeFactory: GPDefaultPartitionElement.Factory
	/// Builder:     GPDefaultPartitionElement.Builder
	/// Members:
	///   SqlKeyword Default
	///   GPPartitionName PartitionName
	/// </pre></remarks>
	public class GPDefaultPartitionElement : Miberia.GP.Sql.Ast.GPPartitionElementBody
	{
		/// <summary>
		/// Hides the base body's factory, so the Factory property here creates this node type, its
		/// error nodes and its Builder.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private new class NodeFactory : Zenletia.Common.AST.Factory<GPDefaultPartitionElement, GPDefaultPartitionElement.Builder>
		{
			/// <inheritdoc/>
			protected override GPDefaultPartitionElement CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new GPDefaultPartitionElement(ref location);
			}

			/// <inheritdoc/>
			protected override GPDefaultPartitionElement CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new GPDefaultPartitionElement(text);
			}

			/// <inheritdoc/>
			public override Builder CreateBuilder(GPDefaultPartitionElement node)
			{
				return new Builder(node);
			}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder : Zenletia.Common.AST.CompoundBuilder<GPDefaultPartitionElement>
		{
			/// <summary>
			/// Member slot used by the setter, the builder accessors and the proxy; BuildImpl reads
			/// it through GetValue.
			/// </summary>
			private BaseBuilder.Member<GPPartitionName> partitionName;

			public Builder(GPDefaultPartitionElement origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					// Seeds the name from the origin, so an untouched builder rebuilds with the
					// same name.
					partitionName.Value = origin.PartitionName;
				}
			}

			/// <inheritdoc/>
			public override int TypeId
			{
				get
				{
					return GPConstants.DefaultPartitionElement;
				}
			}

			public GPPartitionName PartitionName
			{
				get
				{
					return partitionName.Value;
				}
				set
				{
					// Null is rejected here, so this setter cannot clear the name; the builder
					// itself is passed along with the value.
					partitionName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "PartitionName value can't be null."), this);
				}
			}

			/// <summary>
			/// Returns a nested builder of the requested node type for the name, obtained from the
			/// given factory through the shared member slot.
			/// </summary>
			public TBuilder GetPartitionNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : GPPartitionName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<GPPartitionName, TNode, TBuilder>(factory, ref partitionName);
			}

			public void SetPartitionNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : GPPartitionName
			{
				// Installs an existing builder for the name in the member slot, and this builder
				// is passed along with it.
				partitionName.SetBuilder(builder, this);
			}

			public MemberProxy<GPPartitionName> GetPartitionNameSlot()
			{
				// The lambda returns the field by reference, so the proxy works on this builder's
				// own partitionName field.
				return CreateMemberProxy(this, (_this) => ref _this.partitionName);
			}

          /// <summary>
          /// Builds and returns an instance of the node being built.
          /// </summary>
          protected override GPDefaultPartitionElement BuildImpl()
			{
				if(Origin != null)
				{
					// With an origin, its Default keyword is kept and only the partition name can
					// change.
					return Origin.Copy(partitionName.GetValue(), this.CopyTrackerToken);
				}

				try
				{
					return GPEmit.Instance.DefaultPartitionElement(partitionName.GetValue(), this.Comments);
				}
				catch(System.ArgumentNullException any)
				{
					// An ArgumentNullException from the emitter is rethrown through
					// GetMissingMemberException.
					throw GetMissingMemberException(any);
				}
			}
		}

		/// <summary>
		/// Keyword token; it fills slot 0 and is the first child the Serializer writes.
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlKeyword Default;
		public readonly GPPartitionName PartitionName;

		public new const string NodeName = "DefaultPartitionElement";
		/// <summary>
		/// Filled in by the Factory property on first access and then reused.
		/// </summary>
		private static GPDefaultPartitionElement.NodeFactory factory;

		/// <summary>
		/// Validation runs in the argument list, before the base constructor, and throws for the
		/// first null member.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal GPDefaultPartitionElement(Miberia.AnsiSql.AST.SqlKeyword @default, GPPartitionName partitionName)
			: this((MemberValidation(@default, partitionName) ? @default : null), partitionName, 0)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword @default, GPPartitionName partitionName)
		{
			// Default is checked before PartitionName, so when both are null the exception names
			// Default.
			var n = @default == null ? "Default" : partitionName == null ? "PartitionName" : null;

			if(n != null)
			{
				throw new System.ArgumentNullException(n, "GPDefaultPartitionElement must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// The unused int separates this overload from the validating one. It does no null check
		/// and is the one the Serializer calls.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected GPDefaultPartitionElement(Miberia.AnsiSql.AST.SqlKeyword @default, GPPartitionName partitionName, int __filler)
			: base(0)
		{
			this.Default = @default;
			this.PartitionName = partitionName;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal GPDefaultPartitionElement(Miberia.AnsiSql.AST.SqlKeyword @default, GPPartitionName partitionName, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(@default, partitionName) ? @default : null), partitionName)
		{
		}

		/// <summary>
		/// Stores both members and the location through the base constructor with isError false;
		/// validation has already run in the internal overload.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected GPDefaultPartitionElement(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword @default, GPPartitionName partitionName)
			: base(ref locationInfo, false)
		{
			this.Default = @default;
			this.PartitionName = partitionName;
		}

		/// <summary>
		/// This and the error constructors below assign no members, so Default and PartitionName
		/// stay null.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected GPDefaultPartitionElement(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal GPDefaultPartitionElement(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal GPDefaultPartitionElement(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected GPDefaultPartitionElement(Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return GPConstants.DefaultPartitionElement;
			}
		}

		/// <summary>
		/// Slot 0 holds the keyword and slot 1 the name, cast to ICompound. Any other index throws,
		/// which matches a SlotCount of 2.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch(index)
			{
				case 0:
					return slot.Fill((Zenletia.Common.AST.Atom)Default);
				case 1:
					return slot.Fill((Zenletia.Common.AST.ICompound)PartitionName);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<GPDefaultPartitionElement, GPDefaultPartitionElement.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// Returns a copy of this instance, optionally replacing the values of some members.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public GPDefaultPartitionElement Copy(GPPartitionName partitionName = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current name, so Copy cannot clear it. Default always
			// comes from this node.
			var node = GPEmit.Instance.CreateDefaultPartitionElement(Default, ((partitionName != null) ? partitionName : PartitionName));
			this.TrackCopy(node, trackerTokenSource);
			return node;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Both children go through the replacer context, and a new node is emitted from the
			// results.
			return GPEmit.Instance.CreateDefaultPartitionElement(ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(Default), ctx.Apply<GPPartitionName>(PartitionName));
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<GPDefaultPartitionElement>
		{
			/// <summary>
			/// Gets the unique identifier of this serializer and the type of the associated AST instances.
			/// </summary>
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// Writes the children of the node into the stream contained by the context.
			/// </summary>
			protected override void WriteChildren(GPDefaultPartitionElement node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Children are written as Default, then PartitionName, and CreateObject reads them
				// back in that order.
				ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.Default);
				ctx.Write<GPPartitionName>(node.PartitionName);
			}

			/// <summary>
			/// Creates a new instance of the node with the children read from the context.
			/// </summary>
			protected override GPDefaultPartitionElement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// The reads run left to right, matching the write order. The filler constructor
				// does not recheck them for null.
				return new GPDefaultPartitionElement((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (GPPartitionName)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Returned by the Serializer's Key property as the identifier of this serializer and its
		/// node type.
		/// </summary>
		private const long uniqueKey = 639276723827971161L;// Miberia.GP.Sql.Ast.GPDefaultPartitionElement
	}
#pragma warning restore 1591
}
