/*
 * Represents a parenthesized, comma-separated list of partition elements, each carrying a
 * subpartition template, as an immutable AST node that also acts as a partition option. A node
 * comes from GPEmit, from the nested Builder, or from the Serializer. The Builder edits only the
 * element list and leaves the parentheses to the origin node or to the emitter. The node's members
 * are read back through three indexed slots. Constructors that take real members check all three
 * for null before any field is set, while error constructors keep only a location or raw text.
 * Copy and Replace return new nodes and leave this one unchanged.
 */
using System;

namespace Miberia.GP.Sql.Ast
{
#pragma warning disable 1591

	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using System.Linq;

	/// <remarks><pre> 
	/// Rule:        column_list_with_subpartition_template
	/// Classifier:  NodeClass (sequence)
	/// Node type:   GPChainedPartitionSpec (Compound)
	/// NodeFactory: GPChainedPartitionSpec.Factory
	/// Builder:     GPChainedPartitionSpec.Builder
	/// Members:
	///   SqlPunctuator Lpar
	///   Sequence&lt;GPPartitionElementWithSubpartitionSpec, SqlComma&gt; PartitionElements
	///   SqlPunctuator Rpar
	/// </pre></remarks>
	public class GPChainedPartitionSpec : Miberia.GP.Sql.Ast.GPCompound, IGPPartitionOption
	{
		/// <summary>
		/// Supplies the factory base with error nodes, one built from a location and marked as an
		/// error and one holding raw text. CreateBuilder returns a Builder seeded from an existing
		/// node.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<GPChainedPartitionSpec, GPChainedPartitionSpec.Builder>
		{
			/// <inheritdoc/>
			protected override GPChainedPartitionSpec CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new GPChainedPartitionSpec(ref location);
			}

			/// <inheritdoc/>
			protected override GPChainedPartitionSpec CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new GPChainedPartitionSpec(text);
			}

			/// <inheritdoc/>
			public override Builder CreateBuilder(GPChainedPartitionSpec node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Mutable counterpart of the node. When it is created from an origin node it starts with
		/// that node's element list, and building then copies the origin instead of emitting a
		/// fresh node.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<GPChainedPartitionSpec>
		{
			/// <summary>
			/// Holds the last list assigned directly or taken from the origin; BuildImpl uses it
			/// only when no sequence builder exists.
			/// </summary>
			private Zenletia.Common.AST.Sequence<GPPartitionElementWithSubpartitionSpec, Miberia.AnsiSql.AST.SqlComma> partitionElements;
			/// <summary>
			/// Created on demand from partitionElements. Once it exists, its Build result takes
			/// precedence over partitionElements in BuildImpl.
			/// </summary>
			private Zenletia.Common.AST.SequenceBuilder<GPPartitionElementWithSubpartitionSpec, Miberia.AnsiSql.AST.SqlComma> partitionElementsBuilder;

			public Builder(GPChainedPartitionSpec origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					partitionElements = origin.PartitionElements;
				}
			}

			/// <inheritdoc/>
			public override int TypeId
			{
				get
				{
					return GPConstants.ChainedPartitionSpec;
				}
			}

			public Zenletia.Common.AST.SequenceBuilder<GPPartitionElementWithSubpartitionSpec, Miberia.AnsiSql.AST.SqlComma> PartitionElementsBuilder
			{
				get
				{
					// The first access snapshots the current list, and later reads return the same
					// builder, so edits accumulate in it.
					return partitionElementsBuilder ?? (partitionElementsBuilder = CreateSequenceBuilder(partitionElements));
				}
			}

			public Zenletia.Common.AST.Sequence<GPPartitionElementWithSubpartitionSpec, Miberia.AnsiSql.AST.SqlComma> PartitionElements
			{
				get
				{
					return partitionElements;
				}
				set
				{
					partitionElements = value;
					SetModified();
					// Dropping the sequence builder lets the assigned list take effect; otherwise
					// BuildImpl would still prefer the older builder's output.
					partitionElementsBuilder = null;
				}
			}

          /// <summary>
          /// Builds and returns an instance of the node being built.
          /// </summary>
          protected override GPChainedPartitionSpec BuildImpl()
			{
				// With an origin, only the element list can differ, so Copy reuses the origin's
				// parentheses and passes this builder's tracker token.
				if(Origin != null)
				{
					return Origin.Copy(partitionElementsBuilder?.Build() ?? partitionElements, this.CopyTrackerToken);
				}

				try
				{
					return GPEmit.Instance.ChainedPartitionSpec(partitionElementsBuilder?.Build() ?? partitionElements, this.Comments);
				}
				catch(System.ArgumentNullException any)
				{
					// An ArgumentNullException from the emitter is rethrown through
					// GetMissingMemberException rather than escaping unchanged.
					throw GetMissingMemberException(any);
				}
			}
		}

		/// <summary>
		/// Opening parenthesis token; it fills slot 0 and is the first child the Serializer writes.
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
		public readonly Zenletia.Common.AST.Sequence<GPPartitionElementWithSubpartitionSpec, Miberia.AnsiSql.AST.SqlComma> PartitionElements;
		public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;

		public const string NodeName = "ChainedPartitionSpec";
		/// <summary>
		/// Filled in by the Factory property on first access and then shared by every caller.
		/// </summary>
		private static GPChainedPartitionSpec.NodeFactory factory;

		/// <summary>
		/// MemberValidation runs inside the argument list, so a null member throws before the base
		/// constructor runs. Its true result only passes lpar through unchanged.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal GPChainedPartitionSpec(Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<GPPartitionElementWithSubpartitionSpec, Miberia.AnsiSql.AST.SqlComma> partitionElements, Miberia.AnsiSql.AST.SqlPunctuator rpar)
			: this((MemberValidation(lpar, partitionElements, rpar) ? lpar : null), partitionElements, rpar, 0)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<GPPartitionElementWithSubpartitionSpec, Miberia.AnsiSql.AST.SqlComma> partitionElements, Miberia.AnsiSql.AST.SqlPunctuator rpar)
		{
			// Members are checked in slot order and only the first null is reported: with lpar
			// present and the other two null, the exception names PartitionElements.
			var n = lpar == null ? "Lpar" : partitionElements == null ? "PartitionElements" : rpar == null ? "Rpar" : null;

			if(n != null)
			{
				throw new System.ArgumentNullException(n, "GPChainedPartitionSpec must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// The unused int only separates this overload from the validating one. It does no null
		/// check, so the Serializer can pass members exactly as they were read.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected GPChainedPartitionSpec(Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<GPPartitionElementWithSubpartitionSpec, Miberia.AnsiSql.AST.SqlComma> partitionElements, Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler)
			: base(0)
		{
			this.Lpar = lpar;
			this.PartitionElements = partitionElements;
			this.Rpar = rpar;
		}

		/// <summary>
		/// Performs the same validation as the first constructor, then records the source location
		/// through the base constructor with isError false.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal GPChainedPartitionSpec(Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<GPPartitionElementWithSubpartitionSpec, Miberia.AnsiSql.AST.SqlComma> partitionElements, Miberia.AnsiSql.AST.SqlPunctuator rpar, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(lpar, partitionElements, rpar) ? lpar : null), partitionElements, rpar)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected GPChainedPartitionSpec(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<GPPartitionElementWithSubpartitionSpec, Miberia.AnsiSql.AST.SqlComma> partitionElements, Miberia.AnsiSql.AST.SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			this.Lpar = lpar;
			this.PartitionElements = partitionElements;
			this.Rpar = rpar;
		}

		/// <summary>
		/// This and the error constructors below assign no members, so Lpar, PartitionElements and
		/// Rpar stay null.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected GPChainedPartitionSpec(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal GPChainedPartitionSpec(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal GPChainedPartitionSpec(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected GPChainedPartitionSpec(Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return GPConstants.ChainedPartitionSpec;
			}
		}

		/// <summary>
		/// Slots follow source order: 0 is Lpar, 1 is the element sequence, which fills the slot
		/// itself, and 2 is Rpar. Any other index throws, and SlotCount must stay 3 to match.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch(index)
			{
				case 0:
					return slot.Fill((Zenletia.Common.AST.Atom)Lpar);
				case 1:
					return PartitionElements.Fill(ref slot);
				case 2:
					return slot.Fill((Zenletia.Common.AST.Atom)Rpar);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 3;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<GPChainedPartitionSpec, GPChainedPartitionSpec.Builder> Factory
		{
			get
			{
				// Created on the first read and reused for every later one.
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// Returns a copy of this instance, optionally replacing the values of some members.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public GPChainedPartitionSpec Copy(Zenletia.Common.AST.Sequence<GPPartitionElementWithSubpartitionSpec, Miberia.AnsiSql.AST.SqlComma> partitionElements = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current list, so Copy cannot clear it. Both parentheses
			// always come from this node.
			var node = GPEmit.Instance.CreateChainedPartitionSpec(Lpar, ((partitionElements != null) ? partitionElements : PartitionElements), Rpar);
			this.TrackCopy(node, trackerTokenSource);
			return node;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Every child, the parentheses included, goes through the replacer context, and a new
			// node is emitted from the results.
			return GPEmit.Instance.CreateChainedPartitionSpec(ctx.Apply<Miberia.AnsiSql.AST.SqlPunctuator>(Lpar), ctx.Apply<GPPartitionElementWithSubpartitionSpec, Miberia.AnsiSql.AST.SqlComma>(PartitionElements), ctx.Apply<Miberia.AnsiSql.AST.SqlPunctuator>(Rpar));
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<GPChainedPartitionSpec>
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
			protected override void WriteChildren(GPChainedPartitionSpec node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Children are written as Lpar, elements, Rpar, and CreateObject must read them
				// back in that same order.
				ctx.Write<Miberia.AnsiSql.AST.SqlPunctuator>(node.Lpar);
				node.PartitionElements.Serialize(ctx);
				ctx.Write<Miberia.AnsiSql.AST.SqlPunctuator>(node.Rpar);
			}

			/// <summary>
			/// Creates a new instance of the node with the children read from the context.
			/// </summary>
			protected override GPChainedPartitionSpec CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the reads consume Lpar, the sequence
				// and Rpar in the order they were written. The filler constructor does not recheck
				// them for null.
				return new GPChainedPartitionSpec((Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), Zenletia.Common.AST.Sequence<GPPartitionElementWithSubpartitionSpec, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Returned by the Serializer's Key property as the identifier of this serializer and its
		/// node type.
		/// </summary>
		private const long uniqueKey = 639276723827969789L; // Miberia.GP.Sql.Ast.GPChainedPartitionSpec
	}
#pragma warning restore 1591
}
