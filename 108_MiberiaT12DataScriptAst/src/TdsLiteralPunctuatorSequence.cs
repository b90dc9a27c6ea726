/*
 * Represents a comma-separated list of literals as one tree node whose single member is a sequence
 * of literal and comma items. The internal constructors reject a null sequence. The protected
 * constructor with the extra int argument stores the sequence unchecked and is the one the
 * serializer uses. Copying, replacement and serialization each pass the whole sequence along as
 * one unit, and slot access exposes it as the only slot. The nested builder keeps either a plain
 * sequence or a lazily created sequence builder over it, and at build time prefers the sequence
 * builder's result.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsLiteralPunctuatorSequence : TdsCompound, IBteqAst
	{
		public Sequence<TdsLiteral, TdsComma> LiteralPunctuator;
		public const string NodeName = "LiteralPunctuatorSequence";

		private static NodeFactory factory = null;

		const long uniqueKey = 639276723738643245L;

		[ExcludeFromCodeCoverage]
		internal TdsLiteralPunctuatorSequence(Sequence<TdsLiteral, TdsComma> literalPunctuator)
			: this(MemberValidation(literalPunctuator) ? literalPunctuator : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<TdsLiteral, TdsComma> literalPunctuator)
		{
			// There is only one member, so the reported name is either "LiteralPunctuator" or
			// nothing.
			string paramName = ((literalPunctuator == null) ? "LiteralPunctuator" : null);
			if (paramName != null)
			{
				throw new ArgumentNullException(paramName, "TdsLiteralPunctuatorSequence must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused int parameter distinguishes this unchecked overload from the validating
		/// internal one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsLiteralPunctuatorSequence(Sequence<TdsLiteral, TdsComma> literalPunctuator, int __filler)
			: base(0)
		{
			LiteralPunctuator = literalPunctuator;
		}

		[ExcludeFromCodeCoverage]
		internal TdsLiteralPunctuatorSequence(Sequence<TdsLiteral, TdsComma> literalPunctuator, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(literalPunctuator) ? literalPunctuator : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsLiteralPunctuatorSequence(ref LocationInfo locationInfo, Sequence<TdsLiteral, TdsComma> literalPunctuator)
			: base(ref locationInfo, false)
		{
			LiteralPunctuator = literalPunctuator;
		}

		[ExcludeFromCodeCoverage]
		protected TdsLiteralPunctuatorSequence(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsLiteralPunctuatorSequence(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsLiteralPunctuatorSequence(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsLiteralPunctuatorSequence(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.LiteralPunctuatorSequence;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				// The sequence fills the single slot itself, so its items are reached through that
				// slot rather than through separate indexes; any index other than 0 throws.
				return LiteralPunctuator.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		/// <summary>
		/// Represents the factory of current type. 
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdsLiteralPunctuatorSequence, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public TdsLiteralPunctuatorSequence Copy(Sequence<TdsLiteral, TdsComma> literalPunctuator = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Passing null keeps the current sequence; the new node comes from the emitter and is
			// then tracked against the token source.
			TdsLiteralPunctuatorSequence tdsLiteralPunctuatorSequence = TdsEmit.Instance.CreateLiteralPunctuatorSequence(literalPunctuator ?? LiteralPunctuator);
			TrackCopy(tdsLiteralPunctuatorSequence, trackerTokenSource);
			return tdsLiteralPunctuatorSequence;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The replacer context is applied to the whole sequence at once.
			return TdsEmit.Instance.CreateLiteralPunctuatorSequence(ctx.Apply(LiteralPunctuator));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsLiteralPunctuatorSequence, Builder>
		{
			protected override TdsLiteralPunctuatorSequence CreateErrorNode(ref LocationInfo location)
			{
				return new TdsLiteralPunctuatorSequence(ref location);
			}

			protected override TdsLiteralPunctuatorSequence CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsLiteralPunctuatorSequence(text);
			}

			public override Builder CreateBuilder(TdsLiteralPunctuatorSequence node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Represents the serialization/deserialization delegate of the current type. 
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsLiteralPunctuatorSequence>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdsLiteralPunctuatorSequence node, SerializerContext ctx)
			{
				// The sequence serializes itself, and CreateObject reads it back with the matching
				// static Read before calling the unchecked constructor.
				node.LiteralPunctuator.Serialize(ctx);
			}

			protected override TdsLiteralPunctuatorSequence CreateObject(SerializerContext ctx)
			{
				return new TdsLiteralPunctuatorSequence(Sequence<TdsLiteral, TdsComma>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// Represents the AST builder of current type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdsLiteralPunctuatorSequence>
		{
			Sequence<TdsLiteral, TdsComma> literalPunctuator;
			/// <summary>
			/// Created on demand from the current sequence by LiteralPunctuatorBuilder; while it is
			/// null, BuildImpl uses literalPunctuator directly.
			/// </summary>
			SequenceBuilder<TdsLiteral, TdsComma> literalPunctuatorBuilder;

			public Builder(TdsLiteralPunctuatorSequence origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					literalPunctuator = origin.LiteralPunctuator;
				}
			}

			public override int TypeId => TdsConstants.LiteralPunctuatorSequence;

			/// <summary>
			/// The first access wraps the current sequence, and later accesses return that same
			/// builder until LiteralPunctuator is assigned again.
			/// </summary>
			public SequenceBuilder<TdsLiteral, TdsComma> LiteralPunctuatorBuilder => literalPunctuatorBuilder ?? (literalPunctuatorBuilder = CreateSequenceBuilder(literalPunctuator));

			public Sequence<TdsLiteral, TdsComma> LiteralPunctuator
			{
				get
				{
					return literalPunctuator;
				}
				set
				{
					literalPunctuator = value;
					SetModified();
					// Dropping the old sequence builder is required because BuildImpl prefers a
					// builder's result; without this step a stale builder would override the newly
					// assigned sequence.
					literalPunctuatorBuilder = null;
				}
			}

			protected override TdsLiteralPunctuatorSequence BuildImpl()
			{
				if (base.Origin != null)
				{
					// The built sequence, or the stored one when no sequence builder exists,
					// replaces the origin's sequence; if both are null, Copy falls back to the
					// origin's own.
					return base.Origin.Copy(((BaseBuilder<Sequence<TdsLiteral, TdsComma>>)literalPunctuatorBuilder)?.Build() ?? literalPunctuator, CopyTrackerToken);
				}
				try
				{
					// Without an origin, an ArgumentNullException raised while creating the node
					// is rewrapped as a missing-member error; unlike TdsLimit, no comments are
					// passed to the emitter.
					return TdsEmit.Instance.LiteralPunctuatorSequence(((BaseBuilder<Sequence<TdsLiteral, TdsComma>>)literalPunctuatorBuilder)?.Build() ?? literalPunctuator);
				}
				catch (ArgumentNullException innerException)
				{
					throw GetMissingMemberException(innerException);
				}
			}
		}
	}
}
