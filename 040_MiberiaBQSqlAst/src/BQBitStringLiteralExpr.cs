/*
 * Represents a bit-string literal expression as a syntax node wrapping one BQBitStringLiteral
 * child. The internal constructors reject a null literal, while the protected ones assign without
 * checks for deserialization and emit. The node has one slot. Builder either copies an origin node
 * through Copy or emits a new node through BQEmit.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.BQ.Sql.Ast
{
	[GrammarElement("BIT STRING", true, false)]
	[Category("Functions & Expressions", true)]
	public class BQBitStringLiteralExpr : SqlExpr, IBQAst
	{
		protected override Precedence Precedence { get { return Precedence.Atomic; } }
		/// <summary>
		/// Validation sits in the this(...) argument because statements cannot precede a
		/// constructor initializer. The ternary always yields literalValue, since MemberValidation
		/// returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal BQBitStringLiteralExpr(BQBitStringLiteral literalValue) : this(MemberValidation(literalValue) ? literalValue : null, 0) {}
		public readonly BQBitStringLiteral LiteralValue;

		public const string NodeName = "BitStringLiteralExpr";
		private static readonly Zenletia.Common.Nil InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key to tag this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723730099340L;

		static BQBitStringLiteralExpr()
		{
			InitToken = BQLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(BQBitStringLiteral literalValue)
		{
			string missing = literalValue is null ? "LiteralValue" : null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "BQBitStringLiteralExpr must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int only selects this unchecked overload. Serializer.CreateObject calls it with 0,
		/// so a deserialized null literal is accepted.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected BQBitStringLiteralExpr(BQBitStringLiteral literalValue, int __filler) : base(0)
		{
			_ = InitToken;
			LiteralValue = literalValue;
		}

		[ExcludeFromCodeCoverage]
		internal BQBitStringLiteralExpr(BQBitStringLiteral literalValue, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(literalValue) ? literalValue : null) {}

		[ExcludeFromCodeCoverage]
		protected BQBitStringLiteralExpr(ref LocationInfo locationInfo, BQBitStringLiteral literalValue) : base(ref locationInfo, false)
		{
			_ = InitToken;
			LiteralValue = literalValue;
		}

		/// <summary>
		/// The error-node constructors leave LiteralValue null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected BQBitStringLiteralExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal BQBitStringLiteralExpr(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal BQBitStringLiteralExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected BQBitStringLiteralExpr(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return BQConstants.BitStringLiteralExpr; } }

		/// <summary>
		/// Index 0, the literal, is the only slot, in line with SlotCount returning 1. Any other
		/// index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill((Atom)LiteralValue);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		[ExcludeFromCodeCoverage]
		public static Factory<BQBitStringLiteralExpr, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// A null argument keeps the current literal, so Copy() gives an equal node whose copy is
		/// recorded through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public BQBitStringLiteralExpr Copy(BQBitStringLiteral literalValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			BQBitStringLiteralExpr copy = BQEmit.Instance.CreateBitStringLiteralExpr(literalValue ?? LiteralValue);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node with ctx applied to its one child.
			return BQEmit.Instance.CreateBitStringLiteralExpr(ctx.Apply<BQBitStringLiteral>(LiteralValue));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return BQLanguageServices.Instance; } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<BQBitStringLiteralExpr, Builder>
		{
			protected override BQBitStringLiteralExpr CreateErrorNode(ref LocationInfo location)
			{
				return new BQBitStringLiteralExpr(ref location);
			}

			protected override BQBitStringLiteralExpr CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new BQBitStringLiteralExpr(text);
			}

			public override Builder CreateBuilder(BQBitStringLiteralExpr node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<BQBitStringLiteralExpr>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(BQBitStringLiteralExpr node, SerializerContext ctx)
			{
				ctx.Write<BQBitStringLiteral>(node.LiteralValue);
			}

			/// <summary>
			/// Reads the one child that WriteChildren writes, so the two must change together.
			/// </summary>
			protected override BQBitStringLiteralExpr CreateObject(SerializerContext ctx)
			{
				return new BQBitStringLiteralExpr((BQBitStringLiteral)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<BQBitStringLiteralExpr>
		{
			private BQBitStringLiteral literalValue;

			/// <summary>
			/// With an origin, the builder starts from the origin's literal. Without one, it starts
			/// from null and needs LiteralValue set before Build.
			/// </summary>
			public Builder(BQBitStringLiteralExpr origin = null) : base(origin)
			{
				if (origin is not null)
				{
					literalValue = origin.LiteralValue;
				}
			}

			public override int TypeId { get { return BQConstants.BitStringLiteralExpr; } }

			public BQBitStringLiteral LiteralValue
			{
				get { return literalValue; }
				// Null is refused only when there is no origin. With an origin, null is allowed
				// because BuildImpl passes it to Copy, where null means keep the origin's literal.
				// For example, setting null on a builder made from node N builds a copy holding
				// N's literal.
				set
				{
					if (Origin is null && value is null)
					{
						throw new ArgumentNullException("value", "LiteralValue value can't be null.");
					}
					literalValue = value;
					SetModified();
				}
			}

			/// <summary>
			/// With an origin, the node is rebuilt through Copy. Without one, a null literal
			/// reaching BQEmit is turned into a missing-member exception by
			/// GetMissingMemberException.
			/// </summary>
			protected override BQBitStringLiteralExpr BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(literalValue, CopyTrackerToken);
				}
				try
				{
					return BQEmit.Instance.BitStringLiteralExpr(literalValue);
				}
				catch (ArgumentNullException x)
				{
					throw GetMissingMemberException(x);
				}
			}
		}
	}
}
