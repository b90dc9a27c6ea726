/*
 * Holds keyword tokens for IS, an optional NOT, DISTINCT and FROM, plus a right-hand expression.
 * Internal constructors require every member except NOT to be non-null and then hand off to
 * protected constructors that store the members, while error-node constructors leave the members
 * unset. GetSlot, Replace and the nested Serializer use one shared order for the five children;
 * the optional NOT is filled, written and read through Option's own methods. The nested Builder
 * can change only the NOT flag and the expression, and it builds by copying an origin node or
 * through PgEmit.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Linq;

namespace Miberia.Pg.Sql.Ast
{
	/// <summary>
	/// Class <c>PgIsDistinctFrom</c> is an extension of SqlExpr.
	/// </summary>
	public class PgIsDistinctFrom : SqlExpr, IPgAst
	{
		/// <summary>IS keyword</summary>
		public readonly SqlKeyword Is;

		/// <summary><c>NOT</c> operator for removing true</summary>
		public readonly Option<SqlKeyword> Not;

		/// <summary>DISTINCT keyword</summary>
		public readonly SqlKeyword Distinct;

		/// <summary>FROM keyword</summary>
		public readonly SqlKeyword From;

		/// <summary>Expression on the right side</summary>
		public readonly SqlExpr Expression;

		/// <summary>Node name.</summary>
		public new const string NodeName = "IsDistinctFrom";

		/// <summary>
		/// Set once from PgLanguageServices.InitToken in the static constructor and read by each
		/// instance constructor.
		/// </summary>
		private static readonly Nil InitToken;

		/// <summary>
		/// Cached NodeFactory, created on the first read of Factory.
		/// </summary>
		private static NodeFactory factory;

		private const long uniqueKey = 639276723731846037L;

		protected override Precedence Precedence
		{
			get { return (Precedence)11; }
		}

		/// <summary>
		/// Creates an instance of class defined in <see cref="PgIsDistinctFrom"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgIsDistinctFrom(SqlKeyword @is, Option<SqlKeyword> not, SqlKeyword distinct, SqlKeyword from, SqlExpr expression)
			: this(MemberValidation(@is, distinct, from, expression) ? @is : null, not, distinct, from, expression, 0) { }

		/// <summary>
		/// Not is an Option that may be empty, so it is not checked. The other members are tested
		/// in order and the first null one is named, so a null From and a null Expression report
		/// "From".
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @is, SqlKeyword distinct, SqlKeyword from, SqlExpr expression)
		{
			string __paramName =
				@is == null ? "Is" :
				distinct == null ? "Distinct" :
				from == null ? "From" :
				expression == null ? "Expression" :
				null;

			if (__paramName != null)
				throw new ArgumentNullException(__paramName, "PgIsDistinctFrom must not contain null members.");

			return true;
		}

		/// <summary>
		/// Stores the members without checks; the trailing int only keeps this signature apart from
		/// the validating internal constructor with the same leading parameters.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgIsDistinctFrom(SqlKeyword @is, Option<SqlKeyword> not, SqlKeyword distinct, SqlKeyword from, SqlExpr expression, int __filler)
			: base(0)
		{
			_ = InitToken;
			Is = @is;
			Not = not;
			Distinct = distinct;
			From = from;
			Expression = expression;
		}

		/// <summary>Factory method for node.</summary>
		/// <param name="locationInfo">Location information.</param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgIsDistinctFrom(SqlKeyword @is, Option<SqlKeyword> not, SqlKeyword distinct, SqlKeyword from, SqlExpr expression, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@is, distinct, from, expression) ? @is : null, not, distinct, from, expression) { }

		/// <summary>
		/// Location-carrying form of the storing constructor; it passes isError false to the base.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgIsDistinctFrom(ref LocationInfo locationInfo, SqlKeyword @is, Option<SqlKeyword> not, SqlKeyword distinct, SqlKeyword from, SqlExpr expression)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Is = @is;
			Not = not;
			Distinct = distinct;
			From = from;
			Expression = expression;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgIsDistinctFrom(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error node built from raw text for NodeFactory; the members are left unset.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgIsDistinctFrom(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error node at a location; isError is always true and the members are left unset.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgIsDistinctFrom(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgIsDistinctFrom(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PgConstants.IsDistinctFrom; }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 1 is filled by the Option itself, which handles an empty NOT; any index other
			// than 0 to 4 throws ArgumentException.
			switch (index)
			{
				case 0: return slot.Fill(Is);
				case 1: return Not.Fill(ref slot);
				case 2: return slot.Fill(Distinct);
				case 3: return slot.Fill(From);
				case 4: return slot.Fill(Expression);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 5; }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<PgIsDistinctFrom, Builder> Factory
		{
			// Creates the NodeFactory on the first read and returns the cached instance after
			// that.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>Creates a copy of this object</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgIsDistinctFrom Copy
		(
			bool? not = null,
			SqlExpr expression = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			// A null not keeps this node's Not, true puts in the shared Keyword.Not token, and
			// false clears it, so Copy(not: false) on a node with NOT gives one without NOT. Is,
			// Distinct and From always come from this node, and a null expression keeps the
			// current one.
			var result = PgEmit.Instance.CreateIsDistinctFrom
			(
				this.Is,
				not.HasValue ? (not.Value ? (Option<SqlKeyword>)AnsiSql.AST.Keyword.Not : ((Option<SqlKeyword>)Option.Empty)) : this.Not,
				this.Distinct,
				this.From,
				expression ?? this.Expression
			);

			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer to each child in slot order, including the optional Not, and
			// builds a new node through PgEmit.
			return PgEmit.Instance.CreateIsDistinctFrom
			(
				ctx.Apply(this.Is),
				ctx.Apply(this.Not),
				ctx.Apply(this.Distinct),
				ctx.Apply(this.From),
				ctx.Apply(this.Expression)
			);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return PgLanguageServices.Instance; }
		}

		static PgIsDistinctFrom()
		{
			InitToken = PgLanguageServices.InitToken;
		}

		#region NodeFactory Class Definition

		/// <summary>Class NodeFactory.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgIsDistinctFrom, Builder>
		{
			/// <summary>Method to instantiate a new error node</summary>
			/// <param name="location">input parameter of type LocationInfo.</param>
			/// <returns>Node Instance.</returns>
			protected override PgIsDistinctFrom CreateErrorNode(ref LocationInfo location)
			{
				return new PgIsDistinctFrom(ref location);
			}

			/// <summary>Method to instantiate a new error node</summary>
			/// <param name="text">input parameter of type Sequence of plainatom.</param>
			/// <returns>Node Instance.</returns>
			protected override PgIsDistinctFrom CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgIsDistinctFrom(text);
			}

			/// <summary>Method to instantiate a new Builder</summary>
			/// <param name="node">input parameter of type PgIsDistinctFrom.</param>
			/// <returns>Node Instance.</returns>
			public override Builder CreateBuilder(PgIsDistinctFrom node)
			{
				return new Builder(node);
			}
		}
		#endregion

		#region Serializer Class Definition

		/// <summary>Class Serializer.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgIsDistinctFrom>
		{
			/// <summary><see cref="ISerializerDelegate"></see>es Key.</summary>
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Not goes through Option.Serialize, and CreateObject reads it back with
			/// Option&lt;SqlKeyword&gt;.Read in the same second position; the read order must match
			/// this write order.
			/// </summary>
			protected override void WriteChildren(PgIsDistinctFrom node, SerializerContext ctx)
			{
				ctx.Write(node.Is);
				node.Not.Serialize(ctx);
				ctx.Write(node.Distinct);
				ctx.Write(node.From);
				ctx.Write(node.Expression);
			}

			protected override PgIsDistinctFrom CreateObject(SerializerContext ctx)
			{
				// Uses the storing constructor directly, so MemberValidation does not run on the
				// deserialized values.
				return new PgIsDistinctFrom((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
			}
		}
		#endregion

		#region Builder Class Definition

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgIsDistinctFrom>
		{
			/// <summary>
			/// Three-state flag: with an origin, null keeps the origin's NOT and true or false sets
			/// it; with no origin, the value goes to PgEmit as it is.
			/// </summary>
			bool? not;
			BaseBuilder.Member<SqlExpr> expression;

			public Builder(PgIsDistinctFrom origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// An origin with NOT sets the flag to true. An origin without NOT leaves it
					// null rather than false, which Copy treats as keeping the origin's empty Not,
					// so the result is the same.
					if (origin.Not.HasValue) this.not = origin.Not.HasValue;
					this.expression.Value = origin.Expression;
				}
			}

			public override int TypeId
			{
				get { return PgConstants.IsDistinctFrom; }
			}

			/// <summary>Setter or getter for Not</summary>
			public bool? Not
			{
				get
				{
					return not;
				}

				set
				{
					// Any value, including null, is accepted, and the builder is marked modified.
					this.not = value;
					this.SetModified();
				}
			}

			/// <summary>Setter or getter for Expression</summary>
			public SqlExpr Expression
			{
				get
				{
					return expression.Value;
				}

				set
				{
					// Rejects null whether or not there is an origin.
					this.expression.SetValue(value ?? throw new ArgumentNullException("value", "Expression value can't be null."), this);					
				}
			}

			public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref expression);
			}

			public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				expression.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetExpressionSlot()
			{
				// The proxy is bound by reference to this builder's expression field, so edits
				// made through it change this builder's member.
				return CreateMemberProxy(this, builder => ref builder.expression);
			}

			protected override PgIsDistinctFrom BuildImpl()
			{
				// With an origin, Copy applies the flag and expression, keeping what is null, and
				// tracks the copy with CopyTrackerToken.
				if (Origin != null)
				{
					return Origin.Copy(not, expression.GetValue(), CopyTrackerToken);
				}

				try
				{
					// PgEmit takes the expression before the not flag, the reverse of the field
					// order; a missing member's ArgumentNullException is rethrown as the builder's
					// missing-member exception.
					return PgEmit.Instance.IsDistinctFrom(expression.GetValue(), not, Comments);
				}

				catch (ArgumentNullException missingMember)
				{
					throw GetMissingMemberException(missingMember);
				}
			}
		}
		#endregion

	}
}
