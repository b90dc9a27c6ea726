/*
 * Represents a TotCols node made of the required TotCols keyword, an optional equals operator and
 * a required literal N. The internal constructors check both required children for null, while the
 * serializer's filler overload rebuilds a node without that check. The Builder stores a flag for
 * the equals operator and the literal itself, and it either copies an origin node or builds a new
 * one through TdsEmit. Copy and Replace return new nodes instead of changing this one.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast
{
	public partial class TdsTotCols : TdsCompound, IBteqAst
	{
		/// <summary>
		/// MemberValidation runs before chaining. The conditional always yields totCols because the
		/// check either returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTotCols(TdsKeyword totCols, Option<TdsOperator> equals, TdsLiteral n)
			: this(MemberValidation(totCols, n) ? totCols : null, equals, n, 0)
		{ }

		public readonly TdsKeyword TotCols;

		public readonly Option<TdsOperator> Equals;

		public readonly TdsLiteral N;

		/// <summary>
		/// Checks totCols first, then n. If both are null, the exception names NodeName; if only n
		/// is null, it names N.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword totCols, TdsLiteral n)
		{
			var param = totCols == null ? NodeName : n == null ? "N" : null;
			return param == null ? true : throw new ArgumentNullException(param, "TdsTotCols must not contain null members.");
		}

		[ExcludeFromCodeCoverage]
		protected TdsTotCols(TdsKeyword totCols, Option<TdsOperator> equals, TdsLiteral n, int __filler)
			: base(0)
		{
			TotCols = totCols;
			Equals = equals;
			N = n;
		}

		[SuppressMessage("Ast Node Constructor", "AC0020:Ast Node Constructor must use Move pattern when have child initialization.", Justification = "Needed to specify location information.")]
		[ExcludeFromCodeCoverage]
		internal TdsTotCols(TdsKeyword totCols, Option<TdsOperator> equals, TdsLiteral n, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(totCols, n) ? totCols : null, equals, n)
		{ }

		/// <summary>
		/// This location form passes isError false to the base, unlike the error-node location
		/// constructor, which passes true.
		/// </summary>
		[SuppressMessage("Ast Node Constructor", "AC0020:Ast Node Constructor must use Move pattern when have child initialization.", Justification = "Needed to specify location information.")]
		[ExcludeFromCodeCoverage]
		protected TdsTotCols(ref LocationInfo locationInfo, TdsKeyword totCols, Option<TdsOperator> equals, TdsLiteral n)
			: base(ref locationInfo, false)
		{
			TotCols = totCols;
			Equals = equals;
			N = n;
		}

		[ExcludeFromCodeCoverage]
		protected TdsTotCols(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsTotCols(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsTotCols(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsTotCols(PlainAtom node) : base(node)
		{
		}

		public const string NodeName = "TotCols";

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdsConstants.TotCols; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the TotCols keyword, 1 the optional equals operator and 2 the literal,
			// which matches SlotCount of 3. Any other index throws.
			switch (index)
			{
				case 0:
					return slot.Fill(TotCols);
				case 1:
					return Equals.Fill(ref slot);
				case 2:
					return slot.Fill(N);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		/// <summary>
		/// Created on the first access to Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<TdsTotCols, Builder> Factory => factory ?? (factory = new NodeFactory());
	}

	public partial class TdsTotCols
	{
		/// <summary>
		/// The equals flag follows the usual rule: null keeps, true puts in a fresh Equals
		/// operator, and false drops it. n replaces N only when it is not null, so Copy cannot
		/// clear N. The TotCols keyword is always kept, and the result is registered through
		/// TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsTotCols Copy(bool? equals = null, TdsLiteral n = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TdsEmit.Instance.CreateTotCols(
				TotCols,
				equals == null ? Equals : equals.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Equals : (Option<TdsOperator>)Option.Empty,
				n == null ? N : n);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer context to each child and rebuilds the node in slot order.
			return TdsEmit.Instance.CreateTotCols(ctx.Apply(TotCols), ctx.Apply(Equals), ctx.Apply(N));
		}
	}

	public partial class TdsTotCols
	{
		/// <summary>
		/// Key this node type's serializer reports through its Key property.
		/// </summary>
		private const long uniqueKey = 639276723738818800L;

		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<TdsTotCols>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// The keyword, the optional operator and the literal are written in the same order
			/// that CreateObject reads them back.
			/// </summary>
			protected override void WriteChildren(TdsTotCols node, SerializerContext ctx)
			{
				ctx.Write(node.TotCols);
				node.Equals.Serialize(ctx);
				ctx.Write(node.N);
			}

			protected override TdsTotCols CreateObject(SerializerContext ctx)
			{
				return new TdsTotCols((TdsKeyword)ctx.Read(), Option<TdsOperator>.Read(ctx), (TdsLiteral)ctx.Read(), 0);
			}
		}
	}

	public partial class TdsTotCols
	{
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsTotCols, Builder>
		{
			protected override TdsTotCols CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTotCols(ref location);
			}

			protected override TdsTotCols CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsTotCols(text);
			}

			public override Builder CreateBuilder(TdsTotCols node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTotCols>
		{
			/// <summary>
			/// The equals flag is set only when origin has the operator, while n is always taken
			/// from origin. An untouched builder therefore reproduces origin's literal.
			/// </summary>
			public Builder(TdsTotCols origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					if (origin.Equals.HasValue)
					{
						equals = origin.Equals.HasValue;
					}
					n = origin.N;
				}
			}

			public override int TypeId
			{
				get { return TdsConstants.TotCols; }
			}

			private bool? equals;

			public bool? Equals
			{
				get { return equals; }
				set { equals = value; SetModified(); }
			}

			private TdsLiteral n;

			public TdsLiteral N
			{
				get { return n; }
				set
				{
					// Without an origin, null is refused at once. With an origin, null is
					// accepted, and Copy then keeps the origin's N.
					if (Origin == null && value == null) { throw new ArgumentNullException("value", "N value can't be null."); }
					n = value;
					SetModified();
				}
			}

			/// <summary>
			/// With an origin, equals and n go to Copy with the copy-tracker token. Otherwise
			/// TdsEmit builds the node from n, equals and the comments, and any
			/// ArgumentNullException is rethrown as the missing-member exception.
			/// </summary>
			protected override TdsTotCols BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(equals, n, CopyTrackerToken);
				}

				try
				{
					return TdsEmit.Instance.TotCols(n, equals, Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
