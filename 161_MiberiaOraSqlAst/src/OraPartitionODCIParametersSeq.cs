/*
 * Defines an immutable syntax-tree node whose only child is a comma-separated sequence of
 * OraPartitionODCIParameters, together with its error-node factory, serializer and mutable
 * builder. The public constructors validate the sequence before chaining to a protected
 * constructor that stores it, while the serializer rebuilds nodes through the filler overload,
 * which performs no check. Copy and Replace produce new nodes through OraEmit.Instance instead of
 * calling constructors directly. The builder holds either a plain sequence or a lazily created
 * sequence builder, and BuildImpl prefers the builder's result.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

#pragma warning disable 109

namespace Miberia.Ora.Sql.Ast
{
	// @AstNode: OraPartitionODCIParametersSeq
	public class OraPartitionODCIParametersSeq : OraCompound
	{
		/// <summary>
		/// The node's single child, exposed to generic tree walkers as slot 0.
		/// </summary>
		public readonly Sequence<OraPartitionODCIParameters, SqlComma> PartitionODCIParametersSeq;

		public const string NodeName = "PartitionODCIParametersSeq";

		/// <summary>
		/// Created on the first read of Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// MemberValidation runs inside the constructor-chain argument, so a null sequence throws
		/// ArgumentNullException before any base constructor runs; the ternary's null branch cannot
		/// be reached because validation either returns true or throws.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraPartitionODCIParametersSeq(Sequence<OraPartitionODCIParameters, SqlComma> partitionODCIParametersSeq)
			:
			this(MemberValidation(partitionODCIParametersSeq) ? (partitionODCIParametersSeq) : null, 0)
		{ }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<OraPartitionODCIParameters, SqlComma> partitionODCIParametersSeq)
		{
			// NodeName doubles as the parameter name reported in the exception.
			var missingMember = partitionODCIParametersSeq is null ? NodeName : null;
			if (missingMember is not null)
				throw new ArgumentNullException(missingMember, "OraPartitionODCIParametersSeq must not contain null members.");
			return true;
		}


		/// <summary>
		/// The int parameter only separates this overload from the others; it stores the sequence
		/// as given, without validation.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraPartitionODCIParametersSeq(Sequence<OraPartitionODCIParameters, SqlComma> partitionODCIParametersSeq, int __filler)
			: base(0)
		{
			this.PartitionODCIParametersSeq = partitionODCIParametersSeq;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraPartitionODCIParametersSeq(Sequence<OraPartitionODCIParameters, SqlComma> partitionODCIParametersSeq, ref LocationInfo locationInfo)
			:
			this(ref locationInfo, MemberValidation(partitionODCIParametersSeq) ? (partitionODCIParametersSeq) : null)
		{ }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraPartitionODCIParametersSeq(ref LocationInfo locationInfo, Sequence<OraPartitionODCIParameters, SqlComma> partitionODCIParametersSeq)
			: base(ref locationInfo)
		{
			this.PartitionODCIParametersSeq = partitionODCIParametersSeq;
		}

		/// <summary>
		/// The error and text constructors below leave PartitionODCIParametersSeq null.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraPartitionODCIParametersSeq(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraPartitionODCIParametersSeq(Sequence<PlainAtom> text)
			: base(text) { }

		/// <summary>
		/// Always marks the node as an error; NodeFactory.CreateErrorNode uses this for a
		/// location-only error node.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraPartitionODCIParametersSeq(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true) { }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraPartitionODCIParametersSeq(PlainAtom node)
			: base(node) { }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.PartitionODCIParametersSeq;

		/// <summary>
		/// Index 0 lets the sequence fill the slot itself; every other index throws, matching
		/// SlotCount of 1.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return PartitionODCIParametersSeq.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraPartitionODCIParametersSeq, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null argument keeps the current sequence. TrackCopy then links the new node to this
		/// one through the optional token source.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraPartitionODCIParametersSeq Copy(Sequence<OraPartitionODCIParameters, SqlComma> partitionODCIParametersSeq = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraPartitionODCIParametersSeq copy = OraEmit.Instance.CreatePartitionODCIParametersSeq((partitionODCIParametersSeq) ?? PartitionODCIParametersSeq);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Rebuilds the node from the sequence after the replacer context has been applied to it.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreatePartitionODCIParametersSeq((ctx.Apply<OraPartitionODCIParameters, SqlComma>(PartitionODCIParametersSeq)));
		}

		// Nested Factory Class

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraPartitionODCIParametersSeq, Builder>
		{
			protected override OraPartitionODCIParametersSeq CreateErrorNode(ref LocationInfo location)
			{
				return new OraPartitionODCIParametersSeq(ref location);
			}

			protected override OraPartitionODCIParametersSeq CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraPartitionODCIParametersSeq(text);
			}

			public override Builder CreateBuilder(OraPartitionODCIParametersSeq node)
			{
				return new OraPartitionODCIParametersSeq.Builder(node);
			}
		}

		/// <summary>
		/// Exported to the composition container as an ISerializerDelegate; Key tags this node type
		/// in serialized data.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraPartitionODCIParametersSeq>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Writes the single child; CreateObject reads it back in the same position.
			/// </summary>
			protected override void WriteChildren(OraPartitionODCIParametersSeq node, SerializerContext ctx)
			{
				node.PartitionODCIParametersSeq.Serialize(ctx);
			}

			protected override OraPartitionODCIParametersSeq CreateObject(SerializerContext ctx)
			{
				return new OraPartitionODCIParametersSeq(Sequence<OraPartitionODCIParameters, SqlComma>.Read(ctx), 0);
			}
		}

		private const long uniqueKey = 639276723780255785L;
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraPartitionODCIParametersSeq>
		{
			private Sequence<OraPartitionODCIParameters, SqlComma> partitionODCIParametersSeq;

			private SequenceBuilder<OraPartitionODCIParameters, SqlComma> partitionODCIParametersSeqBuilder;

			/// <summary>
			/// Without an origin the builder starts with no sequence.
			/// </summary>
			public Builder(OraPartitionODCIParametersSeq origin = null)
					: base(origin)
			{
				if (origin is null) return;

				this.partitionODCIParametersSeq = origin.PartitionODCIParametersSeq;

			}

			public override int TypeId => OraConstants.PartitionODCIParametersSeq;

			public SequenceBuilder<OraPartitionODCIParameters, SqlComma> PartitionODCIParametersSeqBuilder
			{
				// The sequence builder is made on first access from the current sequence and is
				// cached from then on.
				get { return this.partitionODCIParametersSeqBuilder ?? (this.partitionODCIParametersSeqBuilder = CreateSequenceBuilder<OraPartitionODCIParameters, SqlComma>(this.partitionODCIParametersSeq)); }
			}

			public Sequence<OraPartitionODCIParameters, SqlComma> PartitionODCIParametersSeq
			{
				get { return this.partitionODCIParametersSeq; }
				// Dropping the cached sequence builder after an assignment matters because
				// BuildImpl prefers that builder's output, so a stale one would override the newly
				// set value.
				set
				{
					this.partitionODCIParametersSeq = value;
					SetModified();
					this.partitionODCIParametersSeqBuilder = null;
				}
			}

			/// <summary>
			/// A built sequence builder wins over the plain field. When an origin exists the node
			/// is copied from it; otherwise it is created through OraEmit, and an
			/// ArgumentNullException is turned into the exception from GetMissingMemberException.
			/// </summary>
			protected override OraPartitionODCIParametersSeq BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy((partitionODCIParametersSeqBuilder?.Build()) ?? partitionODCIParametersSeq, CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.PartitionODCIParametersSeq((partitionODCIParametersSeqBuilder?.Build()) ?? partitionODCIParametersSeq);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
