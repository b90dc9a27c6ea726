/*
 * Holds one severity sequence node whose single child, SeverityPunctuator, is a sequence of
 * TdsSeverity items with TdsComma separators. Nodes are emitted through TdsEmit by Copy, Replace
 * and the nested Builder. The internal constructors reject a null sequence before chaining. The
 * nested Serializer writes the sequence under this type's key and reads it back through the
 * unvalidated filler constructor. NodeFactory supplies error nodes and builders, and the Builder
 * either copies its origin or emits a fresh node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// Node with the definition of the Beteq grammar element SeveritySequence.
	/// </summary>
	/// <remarks>No documentation about this element on the official Beteq manuals.</remarks>
	public class TdsSeveritySequence : TdsCompound, IBteqAst
	{
		/// <summary>
		/// Public child: severityPunctuator. Check the definition of <see cref="TdsSeveritySequence"/> for details.
		/// </summary>
		public Sequence<TdsSeverity, TdsComma> SeverityPunctuator;

		/// <summary>
		/// Name of this element on text.
		/// </summary>
		public const string NodeName = "SeveritySequence";

		/// <summary>
		/// Created on the first read of Factory and cached here.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returned as the Serializer's Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723738772977;

		[ExcludeFromCodeCoverage]
		internal TdsSeveritySequence(Sequence<TdsSeverity, TdsComma> severityPunctuator)
			: this(MemberValidation(severityPunctuator) ? severityPunctuator : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<TdsSeverity, TdsComma> severityPunctuator)
		{
			string errorMsg = (severityPunctuator == null) ? "SeverityPunctuator" : null;
			if (errorMsg != null)
			{
				throw new ArgumentNullException(errorMsg, "TdsSeveritySequence must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected TdsSeveritySequence(Sequence<TdsSeverity, TdsComma> severityPunctuator, int __filler)
			: base(0)
		{
			SeverityPunctuator = severityPunctuator;
		}

		[ExcludeFromCodeCoverage]
		internal TdsSeveritySequence(Sequence<TdsSeverity, TdsComma> severityPunctuator, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(severityPunctuator) ? severityPunctuator : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsSeveritySequence(ref LocationInfo locationInfo, Sequence<TdsSeverity, TdsComma> severityPunctuator)
			: base(ref locationInfo, false)
		{
			SeverityPunctuator = severityPunctuator;
		}

		[ExcludeFromCodeCoverage]
		protected TdsSeveritySequence(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsSeveritySequence(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Makes an error node at the location with isError true. SeverityPunctuator stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsSeveritySequence(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsSeveritySequence(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.SeveritySequence;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Only index 0, the sequence, is a valid slot, matching SlotCount 1.
			if (index == 0)
			{
				return SeverityPunctuator.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public static Factory<TdsSeveritySequence, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public TdsSeveritySequence Copy(Sequence<TdsSeverity, TdsComma> severityPunctuator = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Passing null, the default, keeps the current sequence through ??, and any other
			// sequence replaces it. A new node is always emitted.
			TdsSeveritySequence result = TdsEmit.Instance.CreateSeveritySequence(severityPunctuator ?? SeverityPunctuator);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Builds a new node from the replacer's result for the sequence instead of changing
			// this node.
			return TdsEmit.Instance.CreateSeveritySequence(ctx.Apply<TdsSeverity, TdsComma>(SeverityPunctuator));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsSeveritySequence, Builder>
		{
			protected override TdsSeveritySequence CreateErrorNode(ref LocationInfo location)
			{
				return new TdsSeveritySequence(ref location);
			}

			protected override TdsSeveritySequence CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsSeveritySequence(text);
			}

			public override Builder CreateBuilder(TdsSeveritySequence node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsSeveritySequence>
		{
			public override long Key => TdsSeveritySequence.uniqueKey;

			protected override void WriteChildren(TdsSeveritySequence node, SerializerContext ctx)
			{
				node.SeverityPunctuator.Serialize(ctx);
			}

			protected override TdsSeveritySequence CreateObject(SerializerContext ctx)
			{
				// Reads the sequence in the order WriteChildren wrote it, skipping
				// MemberValidation.
				return new TdsSeveritySequence(Sequence<TdsSeverity, TdsComma>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsSeveritySequence>
		{
			private Sequence<TdsSeverity, TdsComma> severityPunctuator;

			private SequenceBuilder<TdsSeverity, TdsComma> severityPunctuatorBuilder;

			public Builder(TdsSeveritySequence origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					severityPunctuator = origin.SeverityPunctuator;
				}
			}

			public override int TypeId => TdsConstants.SeveritySequence;

			/// <summary>
			/// Made from the current sequence on first access and cached until SeverityPunctuator
			/// is set again.
			/// </summary>
			public SequenceBuilder<TdsSeverity, TdsComma> SeverityPunctuatorBuilder => severityPunctuatorBuilder ?? (severityPunctuatorBuilder = CreateSequenceBuilder(severityPunctuator));

			public Sequence<TdsSeverity, TdsComma> SeverityPunctuator
			{
				get
				{
					return severityPunctuator;
				}
				set
				{
					// Accepts null, and BuildImpl decides what a null means.
					severityPunctuator = value;
					SetModified();
					severityPunctuatorBuilder = null;
				}
			}

			protected override TdsSeveritySequence BuildImpl()
			{
				if (base.Origin != null)
				{
					// A null from the child builder, or a missing builder, falls back to the
					// stored sequence. If that is null too, Copy keeps the origin's own sequence.
					// Example: an origin holds sequence S, SeverityPunctuator is set to null and
					// the builder is never read, so Copy(null) rebuilds from S. The built sequence
					// is not stored back.
					return base.Origin.Copy((severityPunctuatorBuilder?.Build()) ?? severityPunctuator, base.CopyTrackerToken);
				}
				try
				{
					return TdsEmit.Instance.SeveritySequence((severityPunctuatorBuilder?.Build()) ?? severityPunctuator);
				}
				catch (ArgumentNullException innerException)
				{
					// An ArgumentNullException from TdsEmit is rethrown as the builder's
					// missing-member exception.
					throw GetMissingMemberException(innerException);
				}
			}
		}
	}
}
