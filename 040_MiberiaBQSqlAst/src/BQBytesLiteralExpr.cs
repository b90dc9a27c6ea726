/*
 * Defines an SQL expression node that holds one BQBytesLiteral child and has atomic precedence.
 * The internal constructors null-check the child through MemberValidation, then forward to
 * protected constructors that only store it. GetSlot and SlotCount expose the child to generic
 * tree code, and Copy and Replace rebuild the node through BQEmit.Instance. The nested Serializer
 * writes and re-reads the child. The Builder either copies an origin node with a changed literal
 * or emits a new node, and a missing literal becomes a missing-member error.
 */
using System.ComponentModel.Composition;
using System;
using Zenletia.Common;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace  Miberia.BQ.Sql.Ast
{
	/// <summary>
	/// Compound node BytesLiteralExpr
	///
	/// SqlExpr
	///     BytesLiteralExpr  LiteralValue:BQBytesLiteral
	/// </summary>


	[XmlCodegen(Name = BQBytesLiteralExpr.NodeName)]
	public class BQBytesLiteralExpr : SqlExpr, IBQAst
	{
		/// <summary>
		/// The only child of this node; it fills slot 0 and is what the serializer writes.
		/// </summary>
		public readonly BQBytesLiteral LiteralValue;

		public const string NodeName = "BytesLiteralExpr";

		/// <summary>
		/// Set once in the static constructor; reading BQLanguageServices.InitToken there makes
		/// that type initialize before any node of this type is built.
		/// </summary>
		private static readonly Nil InitToken;

		/// <summary>
		/// Serializer.Key returns this value to tag this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723730104161L;

		static BQBytesLiteralExpr()
		{
			InitToken = BQLanguageServices.InitToken;
		}

		//
		// Constructors
		//

		protected override Precedence Precedence { get { return Precedence.Atomic; } }

		/// <summary>
		/// Validation runs inside the constructor initializer because no statement can come before
		/// this(...); MemberValidation either throws or returns true, so the default branch is
		/// never taken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal BQBytesLiteralExpr(BQBytesLiteral literalValue)
			: this(MemberValidation(literalValue) ? literalValue : default, default(int))
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(BQBytesLiteral literalValue)
		{

			if (literalValue == null) throw new System.ArgumentNullException(@"LiteralValue", @"BQBytesLiteralExpr must not contain null members.");

			return true;
		}


		/// <summary>
		/// Stores the child without any null check; the int only sets this overload apart from the
		/// validating one, and the serializer calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected BQBytesLiteralExpr(BQBytesLiteral literalValue, int __filler)
			: base(default(int))
		{
			_ = InitToken;// Ensures initialization of this.services

			this.LiteralValue = literalValue;


		}

		/// <summary>
		/// Same validation as above, with a source location; the protected target takes its
		/// arguments in swapped order so the two signatures differ.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal BQBytesLiteralExpr(BQBytesLiteral literalValue, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(literalValue) ? literalValue : default)
		{
		}

		[ExcludeFromCodeCoverage]
		protected BQBytesLiteralExpr(ref LocationInfo locationInfo, BQBytesLiteral literalValue)
			: base(ref locationInfo)
		{
			_ = InitToken;// Ensures initialization of this.services

			this.LiteralValue = literalValue;


		}

		[ExcludeFromCodeCoverage]
		protected BQBytesLiteralExpr(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;// Ensures initialization of this.services
		}

		[ExcludeFromCodeCoverage]
		protected internal BQBytesLiteralExpr(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;// Ensures initialization of this.services
		}

		/// <summary>
		/// Builds an error node at the given location by passing isError as true; NodeFactory uses
		/// it, and LiteralValue stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal BQBytesLiteralExpr(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;// Ensures initialization of this.services
		}

		[ExcludeFromCodeCoverage]
		protected BQBytesLiteralExpr(PlainAtom node)
			: base(node)
		{
			_ = InitToken;// Ensures initialization of this.services
		}

		//
		// Node members
		//
		[ExcludeFromCodeCoverage]
		protected override int AstType => BQConstants.BytesLiteralExpr;


		/// <summary>
		/// Slot 0 is the only valid index and any other throws, which must stay in step with
		/// SlotCount of 1.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(LiteralValue);
			}

			throw new System.ArgumentException("Index out of bounds");
		}

		//
		// Compound Members
		//

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;




		//
		// Factory
		//

		[ExcludeFromCodeCoverage]
		public static Factory<BQBytesLiteralExpr, BQBytesLiteralExpr.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}


		private static NodeFactory factory = null;

		[ExcludeFromCodeCoverage]
		public BQBytesLiteralExpr Copy(BQBytesLiteral literalValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument falls back to the current LiteralValue, so Copy() yields a new node
			// with the same child; TrackCopy then records the copy against the given token source.
			BQBytesLiteralExpr copy = BQEmit.Instance.CreateBytesLiteralExpr(literalValue ?? this.LiteralValue);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return BQEmit.Instance.CreateBytesLiteralExpr(ctx.Apply<BQBytesLiteral>(LiteralValue));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => BQLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<BQBytesLiteralExpr, BQBytesLiteralExpr.Builder>
		{
			protected override BQBytesLiteralExpr CreateErrorNode(ref LocationInfo location)
			{
				return new BQBytesLiteralExpr(ref location);
			}

			protected override BQBytesLiteralExpr CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new BQBytesLiteralExpr(text);
			}

			public override BQBytesLiteralExpr.Builder CreateBuilder(BQBytesLiteralExpr node)
			{
				return new BQBytesLiteralExpr.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<BQBytesLiteralExpr>
		{
			public override long Key => BQBytesLiteralExpr.uniqueKey;

			protected override void WriteChildren(BQBytesLiteralExpr node, SerializerContext ctx)
			{
				ctx.Write(node.LiteralValue);
			}

			protected override BQBytesLiteralExpr CreateObject(SerializerContext ctx)
			{
				// Reads the child in the order WriteChildren wrote it and uses the unvalidated
				// constructor, so MemberValidation is skipped here.
				return new BQBytesLiteralExpr((BQBytesLiteral)ctx.Read(), 0);
			}
		}

		//
		// Builder
		//

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<BQBytesLiteralExpr>
		{
			private BQBytesLiteral literalValue;

			public Builder(BQBytesLiteralExpr origin = default(BQBytesLiteralExpr))
				: base(origin)
			{
				if (origin != default)
				{
					this.literalValue = origin.LiteralValue;
				}
			}
			public override sealed int TypeId => BQConstants.BytesLiteralExpr;

			public BQBytesLiteral LiteralValue
			{
				get { return this.literalValue; }
				set
				{
					// Null is refused only when there is no Origin; with an Origin, a null literal
					// makes BuildImpl's Copy keep the origin's own LiteralValue.
					if (this.Origin == default && value == null) throw new System.ArgumentNullException("value", @"LiteralValue value can't be null.");
					this.literalValue = value;
					SetModified();
				}
			}

			protected override BQBytesLiteralExpr BuildImpl()
			{
				// With an Origin the node is copied, so an unset literal comes from it; otherwise
				// BQEmit builds a fresh node and a null literal surfaces as a missing-member
				// exception.
				if (this.Origin != default)
				{
					return this.Origin.Copy(
						literalValue: this.literalValue,
						trackerTokenSource: CopyTrackerToken
					);
				}
				else
				{
					try
					{
						return BQEmit.Instance.BytesLiteralExpr(
							literalValue: this.literalValue
						);
					}
					catch (ArgumentNullException error)
					{
						throw GetMissingMemberException(error);
					}
				}
			}
		}
	}
}
