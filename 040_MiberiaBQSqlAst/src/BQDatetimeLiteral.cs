/*
 * Defines a literal-expression node made of a datetime keyword followed by a literal; the literal
 * is held by the SqlLiteralExpr base and the keyword is stored here. Internal constructors
 * null-check both members before forwarding to protected constructors that only assign them, and
 * NodeFactory makes error nodes. GetSlot exposes the keyword at index 0 and the literal at index
 * 1, and the Serializer writes and reads them in that same order. Copy, CopyLiteralExpr and the
 * Builder can change only the literal: the keyword is carried over from the existing node, and the
 * Builder passes no keyword when it emits a new node.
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
	/// Compound node DatetimeLiteral
	///
	/// SqlLiteralExpr
	///     DatetimeLiteral  Non-Slot(Type:SqlKeyword)(First)   Literal
	/// </summary>


	[XmlCodegen(Name = BQDatetimeLiteral.NodeName)]
	public class BQDatetimeLiteral : SqlLiteralExpr, IBQAst
	{
		/// <summary>
		/// The keyword that comes first in the node; it is marked Compound.First and fills slot 0,
		/// but the Builder cannot set it.
		/// </summary>
		[Compound.First]
		public readonly SqlKeyword Datetime;

		public const string NodeName = "DatetimeLiteral";

		private static readonly Nil InitToken;

		private const long uniqueKey = 639276723730109522L;

		static BQDatetimeLiteral()
		{
			InitToken = BQLanguageServices.InitToken;
		}

		//
		// Constructors
		//

		protected override Precedence Precedence { get { return Precedence.Atomic; } }

		/// <summary>
		/// Validation happens in the initializer since nothing can run before this(...);
		/// MemberValidation checks the keyword first, then the literal, and either throws or
		/// returns true, so default is never passed.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal BQDatetimeLiteral(SqlKeyword datetime, SqlLiteral literal)
			: this(MemberValidation(datetime, literal) ? datetime : default, literal, default(int))
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword datetime, SqlLiteral literal)
		{

			if (datetime == null) throw new System.ArgumentNullException(@"Datetime", @"BQDatetimeLiteral must not contain null members.");
			if (literal == null) throw new System.ArgumentNullException(@"Literal", @"BQDatetimeLiteral must not contain null members.");

			return true;
		}


		/// <summary>
		/// Skips validation; the int only separates this overload. The literal goes to the base
		/// constructor and only the keyword is stored here. The serializer calls this constructor
		/// directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected BQDatetimeLiteral(SqlKeyword datetime, SqlLiteral literal, int __filler)
			: base(literal, default(int))
		{
			_ = InitToken;// Ensures initialization of this.services

			this.Datetime = datetime;


		}

		[ExcludeFromCodeCoverage]
		internal BQDatetimeLiteral(SqlKeyword datetime, SqlLiteral literal, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(datetime, literal) ? datetime : default, literal)
		{
		}

		/// <summary>
		/// Location-bearing counterpart of the constructor above; the swapped argument order keeps
		/// its signature distinct from the validating internal one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected BQDatetimeLiteral(ref LocationInfo locationInfo, SqlKeyword datetime, SqlLiteral literal)
			: base(ref locationInfo, literal)
		{
			_ = InitToken;// Ensures initialization of this.services

			this.Datetime = datetime;


		}

		[ExcludeFromCodeCoverage]
		protected BQDatetimeLiteral(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;// Ensures initialization of this.services
		}

		[ExcludeFromCodeCoverage]
		protected internal BQDatetimeLiteral(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;// Ensures initialization of this.services
		}

		/// <summary>
		/// Error node at a location: isError is passed as true and Datetime stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal BQDatetimeLiteral(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;// Ensures initialization of this.services
		}

		[ExcludeFromCodeCoverage]
		protected BQDatetimeLiteral(PlainAtom node)
			: base(node)
		{
			_ = InitToken;// Ensures initialization of this.services
		}

		//
		// Node members
		//
		[ExcludeFromCodeCoverage]
		protected override int AstType => BQConstants.DatetimeLiteral;


		/// <summary>
		/// Index 0 is the keyword and index 1 the literal from the base class; any other index
		/// throws, matching SlotCount of 2.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Datetime);
				case 1: return slot.Fill(Literal);
			}

			throw new System.ArgumentException("Index out of bounds");
		}

		//
		// Compound Members
		//

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;




		//
		// Factory
		//

		[ExcludeFromCodeCoverage]
		public static Factory<BQDatetimeLiteral, BQDatetimeLiteral.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}


		private static NodeFactory factory = null;

		/// <summary>
		/// Lets base-class code copy this node with a new literal while keeping the keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override SqlLiteralExpr CopyLiteralExpr(SqlLiteral literal, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(literal: literal, trackerTokenSource: trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		public BQDatetimeLiteral Copy(SqlLiteral literal = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The keyword is reused as is; a null literal argument keeps the current Literal, so
			// Copy() duplicates the node.
			BQDatetimeLiteral copy = BQEmit.Instance.CreateDatetimeLiteral(Datetime, literal ?? this.Literal);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, both members pass through the replacer context.
			return BQEmit.Instance.CreateDatetimeLiteral(ctx.Apply<SqlKeyword>(Datetime), ctx.Apply<SqlLiteral>(Literal));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => BQLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<BQDatetimeLiteral, BQDatetimeLiteral.Builder>
		{
			protected override BQDatetimeLiteral CreateErrorNode(ref LocationInfo location)
			{
				return new BQDatetimeLiteral(ref location);
			}

			protected override BQDatetimeLiteral CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new BQDatetimeLiteral(text);
			}

			public override BQDatetimeLiteral.Builder CreateBuilder(BQDatetimeLiteral node)
			{
				return new BQDatetimeLiteral.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<BQDatetimeLiteral>
		{
			public override long Key => BQDatetimeLiteral.uniqueKey;

			protected override void WriteChildren(BQDatetimeLiteral node, SerializerContext ctx)
			{
				ctx.Write(node.Datetime);
				ctx.Write(node.Literal);
			}

			protected override BQDatetimeLiteral CreateObject(SerializerContext ctx)
			{
				// C# evaluates the two Read calls left to right, matching the write order of
				// keyword then literal; the unvalidated constructor is used.
				return new BQDatetimeLiteral((SqlKeyword)ctx.Read(), (SqlLiteral)ctx.Read(), 0);
			}
		}

		//
		// Builder
		//

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<BQDatetimeLiteral>
		{
			private SqlLiteral literal;

			public Builder(BQDatetimeLiteral origin = default(BQDatetimeLiteral))
				: base(origin)
			{
				if (origin != default)
				{
					this.literal = origin.Literal;
				}
			}
			public override sealed int TypeId => BQConstants.DatetimeLiteral;

			public SqlLiteral Literal
			{
				get { return this.literal; }
				set
				{
					// Null is rejected only when there is no Origin; with one, a null literal lets
					// Copy fall back to the origin's Literal.
					if (this.Origin == default && value == null) throw new System.ArgumentNullException("value", @"Literal value can't be null.");
					this.literal = value;
					SetModified();
				}
			}

			protected override BQDatetimeLiteral BuildImpl()
			{
				// Copying from an Origin keeps its keyword but does not pass the builder's
				// Comments. Otherwise BQEmit builds the node from the literal and Comments, and a
				// null literal becomes a missing-member exception.
				if (this.Origin != default)
				{
					return this.Origin.Copy(
						literal: this.literal,
						trackerTokenSource: CopyTrackerToken
					);
				}
				else
				{
					try
					{
						return BQEmit.Instance.DatetimeLiteral(
							literal: this.literal,
							comments: Comments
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
