/*
 * Holds a cast written as a type keyword followed by a parenthesized expression, keeping the four
 * tokens as readonly children. Internal constructors check that no member is null and then hand
 * off to protected constructors that store the members; error-node constructors leave the members
 * unset. GetSlot, Replace and the nested Serializer all walk the children in one fixed order:
 * type, open paren, expression, close paren. The nested Builder can change only the type and the
 * expression, and it builds either by copying an origin node or by asking PgEmit for a new node.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.Pg.Sql.Ast
{
	/// <summary>
	/// Class <c>PgFunctionCast</c> is an extension of SqlCast.
	/// </summary>
	public class PgFunctionCast : SqlCast, IPgAst
	{
		/// <summary>Type to cast the expression into</summary>
		public readonly SqlTypeAliasKeywordBase Type;

		/// <summary>Opening paren</summary>
		public readonly SqlPunctuator Lpar;

		/// <summary>Expression to cast</summary>
		public readonly SqlExpr Expr;

		/// <summary>Closing paren</summary>
		public readonly SqlPunctuator Rpar;

		/// <summary>Node name.</summary>
		public new const string NodeName = "FunctionCast";

		/// <summary>
		/// Set once from PgLanguageServices.InitToken in the static constructor and read by each
		/// instance constructor.
		/// </summary>
		private static readonly Nil InitToken;

		/// <summary>
		/// Cached NodeFactory, created on the first read of Factory.
		/// </summary>
		private static NodeFactory factory;

		private const long uniqueKey = 639276723731843785L;

		protected override Precedence Precedence
		{
			get { return (Precedence)11; }
		}

		/// <summary>
		/// Creates an instance of class defined in <see cref="PgFunctionCast"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgFunctionCast(SqlTypeAliasKeywordBase type, SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar)
			: this(MemberValidation(type, lpar, expr, rpar) ? type : null, lpar, expr, rpar, 0) { }

		/// <summary>
		/// Checks the members in declaration order and throws ArgumentNullException naming the
		/// first null one, so a null Lpar and a null Rpar report "Lpar". It returns only when
		/// nothing is null, so the caller's conditional always passes type through; putting the
		/// check inside that conditional runs it in the constructor initializer, before the storing
		/// constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlTypeAliasKeywordBase type, SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar)
		{
			string __paramName =
				type == null ? "Type" :
				lpar == null ? "Lpar" :
				expr == null ? "Expr" :
				rpar == null ? "Rpar" :
				null;

			if (__paramName != null)
				throw new ArgumentNullException(__paramName, "PgFunctionCast must not contain null members.");

			return true;
		}

		/// <summary>
		/// Stores the members without checks; the trailing int only keeps this signature apart from
		/// the validating internal constructor with the same four leading parameters.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgFunctionCast(SqlTypeAliasKeywordBase type, SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar, int __filler)
			: base(0)
		{
			_ = InitToken;
			Type = type;
			Lpar = lpar;
			Expr = expr;
			Rpar = rpar;
		}

		/// <summary>Factory method for node.</summary>
		/// <param name="locationInfo">Location information.</param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgFunctionCast(SqlTypeAliasKeywordBase type, SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(type, lpar, expr, rpar) ? type : null, lpar, expr, rpar) { }

		/// <summary>
		/// Location-carrying form of the storing constructor; it passes isError false to the base.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgFunctionCast(ref LocationInfo locationInfo, SqlTypeAliasKeywordBase type, SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Type = type;
			Lpar = lpar;
			Expr = expr;
			Rpar = rpar;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgFunctionCast(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error node built from raw text, used by NodeFactory; the members stay null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgFunctionCast(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error node at a location; isError is always true here and the members stay null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgFunctionCast(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgFunctionCast(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PgConstants.FunctionCast; }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indexes 0 to 3 follow source order and must stay in step with SlotCount, Replace and
			// the Serializer; any other index throws ArgumentException.
			switch (index)
			{
				case 0: return slot.Fill(Type);
				case 1: return slot.Fill(Lpar);
				case 2: return slot.Fill(Expr);
				case 3: return slot.Fill(Rpar);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 4; }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<PgFunctionCast, Builder> Factory
		{
			// Creates the NodeFactory on the first read and returns the cached instance after
			// that.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>Creates a copy of this object</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgFunctionCast Copy
		(
			SqlTypeAliasKeywordBase type = null,
			SqlExpr expr = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			// A null argument keeps this node's value, so Copy cannot clear a member, and the
			// parentheses always come from this node; the new node is then registered through
			// TrackCopy with the given token source.
			var result = PgEmit.Instance.CreateFunctionCast
			(
				type == null ? this.Type : type,
				this.Lpar,
				expr ?? this.Expr,
				this.Rpar
			);

			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer to each child in slot order and builds a new node from the
			// results through PgEmit.
			return PgEmit.Instance.CreateFunctionCast
			(
				ctx.Apply(this.Type),
				ctx.Apply(this.Lpar),
				ctx.Apply(this.Expr),
				ctx.Apply(this.Rpar)
			);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return PgLanguageServices.Instance; }
		}

		static PgFunctionCast()
		{
			InitToken = PgLanguageServices.InitToken;
		}

		#region NodeFactory Class Definition

		/// <summary>Class NodeFactory.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgFunctionCast, Builder>
		{
			/// <summary>Method to instantiate a new error node</summary>
			/// <param name="location">input parameter of type LocationInfo.</param>
			/// <returns>Node Instance.</returns>
			protected override PgFunctionCast CreateErrorNode(ref LocationInfo location)
			{
				return new PgFunctionCast(ref location);
			}

			/// <summary>Method to instantiate a new error node</summary>
			/// <param name="text">input parameter of type Sequence of plainatom.</param>
			/// <returns>Node Instance.</returns>
			protected override PgFunctionCast CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgFunctionCast(text);
			}

			/// <summary>Method to instantiate a new Builder</summary>
			/// <param name="node">input parameter of type PgFunctionCast.</param>
			/// <returns>Node Instance.</returns>
			public override Builder CreateBuilder(PgFunctionCast node)
			{
				return new Builder(node);
			}
		}
		#endregion

		#region Serializer Class Definition

		/// <summary>Class Serializer.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgFunctionCast>
		{
			/// <summary><see cref="ISerializerDelegate"></see>es Key.</summary>
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Writes the children in slot order; CreateObject must read them back in exactly this
			/// order and with these casts.
			/// </summary>
			protected override void WriteChildren(PgFunctionCast node, SerializerContext ctx)
			{
				ctx.Write(node.Type);
				ctx.Write(node.Lpar);
				ctx.Write(node.Expr);
				ctx.Write(node.Rpar);
			}

			protected override PgFunctionCast CreateObject(SerializerContext ctx)
			{
				// Uses the storing constructor directly, so MemberValidation does not run on the
				// values that are read.
				return new PgFunctionCast((SqlTypeAliasKeywordBase)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
			}
		}
		#endregion

		#region Builder Class Definition

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgFunctionCast>
		{
			/// <summary>
			/// Only Type and Expr can be edited; the parentheses come from the origin in Copy or
			/// from PgEmit otherwise.
			/// </summary>
			SqlTypeAliasKeywordBase type;
			/// <summary>
			/// Member wrapper that can hold a direct value or a child builder given through
			/// SetExprBuilder; BuildImpl reads it with GetValue.
			/// </summary>
			BaseBuilder.Member<SqlExpr> expr;

			public Builder(PgFunctionCast origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.type = origin.Type;
					this.expr.Value = origin.Expr;
				}
			}

			public override int TypeId
			{
				get { return PgConstants.FunctionCast; }
			}

			/// <summary>Setter or getter for Type</summary>
			public SqlTypeAliasKeywordBase Type
			{
				get
				{
					return type;
				}

				set
				{
					// Null is accepted only when the builder has an origin, where it makes Copy
					// keep the origin's type; a builder with no origin must be given a type.
					if (this.Origin == null && value == null)
						throw new ArgumentNullException("value", "Type value can't be null.");

					this.type = value;
					this.SetModified();
				}
			}

			/// <summary>Setter or getter for Expr</summary>
			public SqlExpr Expr
			{
				get
				{
					return expr.Value;
				}

				set
				{
					// Unlike Type, Expr rejects null even when there is an origin.
					this.expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this);					
				}
			}

			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref expr);
			}

			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				expr.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetExprSlot()
			{
				// The proxy is bound by reference to this builder's expr field, so edits made
				// through it change this builder's member.
				return CreateMemberProxy(this, builder => ref builder.expr);
			}

			protected override PgFunctionCast BuildImpl()
			{
				// With an origin, Copy keeps any member left null and tracks the copy with
				// CopyTrackerToken.
				if (Origin != null)
				{
					return Origin.Copy(type, expr.GetValue(), CopyTrackerToken);
				}

				// Without an origin, PgEmit builds the node with the collected comments, and a
				// missing member's ArgumentNullException is rethrown as the builder's
				// missing-member exception.
				try
				{
					return PgEmit.Instance.FunctionCast(type, expr.GetValue(), Comments);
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
