/*
 * Represents a syntax-tree node made of a comma token followed by a two-way choice between a
 * TdNoCase node and a keyword. It has the same creation, slot, copy, replacement, serialization
 * and builder support as the other node types. Validating constructors reject a null comma or a
 * choice with a null Value before chaining into constructors that only assign fields. Slots and
 * serialization both order the members as Comma, then the choice. The Builder keeps the choice as
 * a value plus an optional choice builder, and a pending choice builder takes precedence when the
 * node is built.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdNoCaseUnknown : TdCompound
	{
		public readonly SqlPunctuator Comma;
		public readonly Choice<TdNoCase, SqlKeyword> NoCaseOrUnknow;

		public const string NodeName = "NoCaseUnknown";

		private static NodeFactory factory;
		private const long uniqueKey = 639276723624143132L;

		#region Constructors

		/// <summary>
		/// Validation runs before the base constructor. The conditional always forwards comma,
		/// because MemberValidation returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdNoCaseUnknown(SqlPunctuator comma, Choice<TdNoCase, SqlKeyword> noCaseOrUnknow)
			: this(MemberValidation(comma, noCaseOrUnknow) ? comma : null, noCaseOrUnknow, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlPunctuator comma, Choice<TdNoCase, SqlKeyword> noCaseOrUnknow)
		{
			// The choice counts as missing when its Value is null. The comma is checked first, so
			// when both are absent the exception names Comma.
			string missing = comma is null ? "Comma" : noCaseOrUnknow.Value is null ? "NoCaseOrUnknow" : null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "TdNoCaseUnknown must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns members without validation; the serializer uses this overload, so a deserialized
		/// node is not null-checked here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdNoCaseUnknown(SqlPunctuator comma, Choice<TdNoCase, SqlKeyword> noCaseOrUnknow, int __filler)
			: base(0)
		{
			Comma = comma;
			NoCaseOrUnknow = noCaseOrUnknow;
		}

		[ExcludeFromCodeCoverage]
		internal TdNoCaseUnknown(SqlPunctuator comma, Choice<TdNoCase, SqlKeyword> noCaseOrUnknow, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(comma, noCaseOrUnknow) ? comma : null, noCaseOrUnknow)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdNoCaseUnknown(ref LocationInfo locationInfo, SqlPunctuator comma, Choice<TdNoCase, SqlKeyword> noCaseOrUnknow)
			: base(ref locationInfo, false)
		{
			Comma = comma;
			NoCaseOrUnknow = noCaseOrUnknow;
		}

		[ExcludeFromCodeCoverage]
		protected TdNoCaseUnknown(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdNoCaseUnknown(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdNoCaseUnknown(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdNoCaseUnknown(PlainAtom node)
			: base(node)
		{
		}

		#endregion Constructors

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdConstants.NoCaseUnknown; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is the comma and 1 is the choice, which fills the slot itself. SlotCount is
			// 2, and any other index throws ArgumentException.
			if (index == 0)
			{
				return slot.Fill(Comma);
			}
			if (index == 1)
			{
				return NoCaseOrUnknow.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TdNoCaseUnknown, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public TdNoCaseUnknown Copy(Choice<TdNoCase, SqlKeyword> noCaseOrUnknow = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A default choice, recognized by its Kind equaling the default, means the current
			// choice is kept; the comma is always reused.
			TdNoCaseUnknown copy = TdEmit.Instance.CreateNoCaseUnknown(Comma, noCaseOrUnknow.Kind == default ? NoCaseOrUnknow : noCaseOrUnknow);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateNoCaseUnknown(ctx.Apply<SqlPunctuator>(Comma), ctx.Apply<TdNoCase, SqlKeyword>(NoCaseOrUnknow));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdNoCaseUnknown, Builder>
		{
			protected override TdNoCaseUnknown CreateErrorNode(ref LocationInfo location)
			{
				return new TdNoCaseUnknown(ref location);
			}

			protected override TdNoCaseUnknown CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdNoCaseUnknown(text);
			}

			public override Builder CreateBuilder(TdNoCaseUnknown node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdNoCaseUnknown>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(TdNoCaseUnknown node, SerializerContext ctx)
			{
				ctx.Write<SqlPunctuator>(node.Comma);
				node.NoCaseOrUnknow.Serialize(ctx);
			}

			protected override TdNoCaseUnknown CreateObject(SerializerContext ctx)
			{
				// Reads the comma and then the choice, in the order WriteChildren wrote them; the
				// filler constructor skips validation.
				return new TdNoCaseUnknown((SqlPunctuator)ctx.Read(), Choice<TdNoCase, SqlKeyword>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdNoCaseUnknown>
		{
			private Choice<TdNoCase, SqlKeyword> noCaseOrUnknow;
			private ChoiceBuilder<TdNoCase, SqlKeyword> noCaseOrUnknowBuilder;

			public Builder(TdNoCaseUnknown origin = null)
				: base(origin)
			{
				if (origin is not null)
				{
					noCaseOrUnknow = origin.NoCaseOrUnknow;
				}
			}

			public override int TypeId
			{
				get { return TdConstants.NoCaseUnknown; }
			}

			public ChoiceBuilder<TdNoCase, SqlKeyword> NoCaseOrUnknowBuilder
			{
				// The choice builder is created from the current choice the first time it is
				// requested.
				get { return noCaseOrUnknowBuilder ?? (noCaseOrUnknowBuilder = CreateChoiceBuilder<TdNoCase, SqlKeyword>(noCaseOrUnknow)); }
			}

			public Choice<TdNoCase, SqlKeyword> NoCaseOrUnknow
			{
				get { return noCaseOrUnknow; }
				set
				{
					// A null choice is rejected only when building from scratch; with an origin,
					// it is stored as given.
					if (Origin is null && value.Value is null)
					{
						throw new ArgumentNullException("value", "NoCaseOrUnknow value can't be null.");
					}
					noCaseOrUnknow = value;
					SetModified();
					// Dropping the choice builder stops an older builder from overriding the value
					// just set, because BuildNoCaseOrUnknow prefers the builder.
					noCaseOrUnknowBuilder = null;
				}
			}

			protected override TdNoCaseUnknown BuildImpl()
			{
				if (Origin is not null)
				{
					// With an origin, only the choice is replaced and the comma comes from the
					// origin. Otherwise TdEmit.Instance.NoCaseUnknown creates the node with the
					// builder's comments, and null-argument failures become missing-member errors.
					return Origin.Copy(BuildNoCaseOrUnknow(), CopyTrackerToken);
				}
				try
				{
					return TdEmit.Instance.NoCaseUnknown(BuildNoCaseOrUnknow(), Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}

			private Choice<TdNoCase, SqlKeyword> BuildNoCaseOrUnknow()
			{
				if (noCaseOrUnknowBuilder is not null)
				{
					// Building also writes the result back into the field, so later reads of
					// NoCaseOrUnknow return it.
					noCaseOrUnknow = noCaseOrUnknowBuilder.Build();
				}
				return noCaseOrUnknow;
			}
		}
	}
}
