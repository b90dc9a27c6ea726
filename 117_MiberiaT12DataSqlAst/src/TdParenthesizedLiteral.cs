/*
 * Defines the syntax-tree node for a literal wrapped in parentheses, with three required members:
 * the opening punctuator, the literal and the closing punctuator. Public construction goes through
 * validating internal constructors, TdEmit or the nested Builder. Copy and the builder can change
 * only the literal, and both parentheses are carried over from the existing node. GetSlot, Replace
 * and the Serializer all handle the three members in the order Lpar, Literal, Rpar.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;


namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// ParenthesizedLiteral := Lpar Literal Rpar ;
	/// </summary>
	public class TdParenthesizedLiteral : TdCompound
	{
		public const string NodeName = "ParenthesizedLiteral";

		public readonly SqlPunctuator Lpar;
		public readonly SqlLiteral Literal;
		public readonly SqlPunctuator Rpar;

		/// <summary>
		/// The ternary only runs MemberValidation before chaining; validation throws on failure, so
		/// the null branch is never taken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdParenthesizedLiteral(SqlPunctuator lpar, SqlLiteral literal, SqlPunctuator rpar):this(MemberValidation(lpar, literal, rpar) ? lpar : null, literal, rpar, 0)
		{
		}

		/// <summary>
		/// Reports only the first null it finds, checking Lpar, then Literal, then Rpar. For
		/// example, if both literal and rpar are null, the exception names Literal.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlPunctuator lpar, SqlLiteral literal, SqlPunctuator rpar)
		{
			string? nullMember =
				lpar == null ? nameof(Lpar) :
				literal == null ? nameof(Literal) :
				rpar == null ? nameof(Rpar) :
				null
				;

			if (nullMember != null)
				throw new ArgumentNullException(nullMember, $"{nameof(TdParenthesizedLiteral)} must not contain null members.");
			return true;
		}

		/// <summary>
		/// Stores the members without checks; the Serializer's CreateObject builds nodes through
		/// this constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdParenthesizedLiteral(SqlPunctuator lpar, SqlLiteral literal, SqlPunctuator rpar, int __filler)
			: base(0)
		{
			Lpar = lpar;
			Literal = literal;
			Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		internal TdParenthesizedLiteral(SqlPunctuator lpar, SqlLiteral literal, SqlPunctuator rpar, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(lpar, literal, rpar) ? lpar : null, literal, rpar)
		{
		}


		[ExcludeFromCodeCoverage]
		protected TdParenthesizedLiteral(ref LocationInfo locationInfo, SqlPunctuator lpar, SqlLiteral literal, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			Lpar = lpar;
			Literal = literal;
			Rpar = rpar;

			
		}

		/// <summary>
		/// This constructor and the ones below build error nodes whose three members stay null;
		/// NodeFactory uses the location and text forms.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdParenthesizedLiteral(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdParenthesizedLiteral(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdParenthesizedLiteral(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdParenthesizedLiteral(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdConstants.ParenthesizedLiteral; }
		}

		/// <summary>
		/// Slot 0 is Lpar, 1 is Literal and 2 is Rpar; any other index throws, which matches
		/// SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: 
				{
					return slot.Fill(Lpar);
				}
				case 1: 
				{
					return slot.Fill(Literal);
				}
				case 2: 
				{
					return slot.Fill(Rpar);
				}
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}

		private static NodeFactory? factory;

		[ExcludeFromCodeCoverage]
		public static Factory<TdParenthesizedLiteral, TdParenthesizedLiteral.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// A null literal keeps the current one, and Lpar and Rpar are always reused. The result is
		/// registered with TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdParenthesizedLiteral Copy(SqlLiteral? literal = null, ICopyTrackerTokenSource? trackerTokenSource = null)
		{
			var result = TdEmit.Instance.CreateParenthesizedLiteral(Lpar, literal == null ? Literal : literal, Rpar);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound? Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateParenthesizedLiteral(ctx.Apply(Lpar), ctx.Apply(Literal), ctx.Apply(Rpar));
		}

		[ExcludeFromCodeCoverage]
		private class
			NodeFactory : Factory<TdParenthesizedLiteral, TdParenthesizedLiteral.Builder>
		{
			protected override TdParenthesizedLiteral CreateErrorNode(ref LocationInfo location)
			{
				
				return new TdParenthesizedLiteral(ref location);
			}

			protected override TdParenthesizedLiteral CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdParenthesizedLiteral(text);
			}

			public override Builder CreateBuilder(TdParenthesizedLiteral node)
			{
				return new Builder(node);
			}
		}

		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class
			Serializer : CompoundSerializer<TdParenthesizedLiteral>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// Each member is written as a single value with ctx.Write, and CreateObject reads them
			/// back in the same order with casts.
			/// </summary>
			protected override void WriteChildren(TdParenthesizedLiteral node, SerializerContext ctx)
			{
				ctx.Write(node.Lpar);
				ctx.Write(node.Literal);
				ctx.Write(node.Rpar);
			}

			protected override TdParenthesizedLiteral CreateObject(SerializerContext ctx)
			{
				return new TdParenthesizedLiteral((SqlPunctuator)ctx.Read(), (SqlLiteral)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
			}
		}

		const long uniqueKey = 639276723624226528L;

		#region Builder
		[ExcludeFromCodeCoverage]
		public class
			Builder : CompoundBuilder<TdParenthesizedLiteral>
		{
			/// <summary>
			/// The builder tracks only the literal, because the parentheses cannot be changed
			/// through it.
			/// </summary>
			SqlLiteral literal;

			public Builder(TdParenthesizedLiteral? origin = null):base(origin)
			{
				if(origin != null)
				{
					literal = origin.Literal;
				}
			}

			public override int TypeId
			{
				[ExcludeFromCodeCoverage]
				get
				{
					return TdConstants.ParenthesizedLiteral;
				}
			}

			public SqlLiteral Literal
			{
				[ExcludeFromCodeCoverage]
				get
				{
					return literal;
				}
				// Null is rejected only when there is no Origin. With an Origin, null reaches Copy
				// and keeps the origin's literal.
				set
				{
					if(this.Origin == null && value == null)
						throw new System.ArgumentNullException(nameof(value), "Literal value can't be null.");
					literal = value;
					SetModified();
				}
			}


					
			[ExcludeFromCodeCoverage]
			protected override TdParenthesizedLiteral? BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy(literal, CopyTrackerToken);
				}

				try
				{
					// Only the literal and Comments are passed to TdEmit here. A null literal
					// comes back as ArgumentNullException and is turned into the builder's
					// missing-member exception.
					return TdEmit.Instance.ParenthesizedLiteral(literal, Comments);
				}
				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion Builder
	}
}
