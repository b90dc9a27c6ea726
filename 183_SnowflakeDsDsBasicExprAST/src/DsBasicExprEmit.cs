/*
 * Builds DsBasicExpr syntax tree nodes through one shared instance. Each node kind has a public
 * method that makes the fixed tokens of its syntax (keywords, parentheses, brackets, angle
 * brackets, operators) and turns a null sequence into an empty one. It then passes everything to
 * an internal Create method that only calls the node constructor. The program node's Copy and
 * Replace call those Create methods directly, so rebuilt programs skip the token step. The token
 * methods at the end make each leaf with emit metadata tied to the language services and optional
 * comments, and the private constructor registers Comma as the separator maker for comma-separated
 * sequences.
 */
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Zenletia.Common.AST.Interfaces;
using Zenletia.Common.Store;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using static Snowflake.Ds.DsBasicExpr.AST.DsBasicExprConstants;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;


namespace Snowflake.Ds.DsBasicExpr.AST {
	/// <summary>
	/// Root class to create AST elements for the language DsBasicExpr
	/// </summary>
	public class DsBasicExprEmit : Zenletia.Common.AST.Emit {
		// Not instantiable by others
		[ExcludeFromCodeCoverage] private DsBasicExprEmit() {
			// Tells comma-separated sequences how to make a new separator; the delegate reads
			// Instance when it is invoked, not while this constructor runs, so it does not see the
			// field before it is assigned.
			SeparatorFactory<DsBasicExprComma>.NewSeparator = delegate() {
				return DsBasicExprEmit.Instance.Comma();
			};
		}
		
		/// <summary>
		/// Sole instance; the constructor is private, so every node of this language made here goes
		/// through this object.
		/// </summary>
		public static readonly DsBasicExprEmit Instance = new DsBasicExprEmit();
		
		/// 
		/// <summary>Create an instance of DsBasicExprProg.</summary>
		///
		/// <param name="exprs"></param>
		/// 
		[ExcludeFromCodeCoverage] public DsBasicExprProg Prog(Sequence<DsBasicExprExpression> exprs = null) {
			// A missing sequence becomes the empty one, so Prog() yields a program with no
			// expressions instead of failing the null check in the node constructor.
			return this.CreateProg(exprs==null ? Sequence<DsBasicExprExpression>.Empty : exprs);
		}
		[ExcludeFromCodeCoverage] internal DsBasicExprProg CreateProg(Sequence<DsBasicExprExpression> exprs) {
			// An empty program gets a fresh default LocationInfo and goes through the
			// location-taking constructor; a non-empty one uses the plain constructor. Both run
			// the same null check on exprs.
			if (exprs.IsEmpty) {
				LocationInfo __li = new LocationInfo();
				return new DsBasicExprProg(exprs, ref __li);
			}
			return new DsBasicExprProg(exprs);
		}

		/// 
		/// <summary>Create an instance of DsBasicExprAtVariable.</summary>
		///
		/// <param name="name"></param>
		/// 
		[ExcludeFromCodeCoverage] public DsBasicExprAtVariable AtVariable(DsBasicExprIdent name) {
			return this.CreateAtVariable(name);
		}
		[ExcludeFromCodeCoverage] internal DsBasicExprAtVariable CreateAtVariable(DsBasicExprIdent name) {
			return new DsBasicExprAtVariable(name);
		}

		/// 
		/// <summary>Create an instance of DsBasicExprBinaryExpr.</summary>
		///
		/// <param name="left"></param>
		/// <param name="right"></param>
		/// 
		[ExcludeFromCodeCoverage] public DsBasicExprBinaryExpr BinaryExpr(DsBasicExprExpression left, DsBasicExprExpression right, Comments comments = default) {
			// The middle token is always of kind Operator.Operator and carries the given comments;
			// left and right are passed through unchanged.
			return this.CreateBinaryExpr(left, this.Operator(Snowflake.Ds.DsBasicExpr.AST.Operator.Operator, comments), right);
		}
		[ExcludeFromCodeCoverage] internal DsBasicExprBinaryExpr CreateBinaryExpr(DsBasicExprExpression left, DsBasicExprOperator @operator, DsBasicExprExpression right) {
			return new DsBasicExprBinaryExpr(left, @operator, right);
		}

		/// 
		/// <summary>Create an instance of DsBasicExprCall.</summary>
		///
		/// <param name="functionName"></param>
		/// <param name="args"></param>
		/// 
		[ExcludeFromCodeCoverage] public DsBasicExprCall Call(DsBasicExprIdent functionName, Sequence<DsBasicExprExpression, DsBasicExprComma> args = null, Comments comments = default) {
			// Both parentheses get the same comments value. With args omitted the call gets an
			// empty comma sequence, so Call(f) yields f, Lpar, no arguments, Rpar.
			return this.CreateCall(functionName, this.Punctuator(Snowflake.Ds.DsBasicExpr.AST.Punctuator.Lpar, comments), args==null ? Sequence<DsBasicExprExpression, DsBasicExprComma>.Empty : args, this.Punctuator(Snowflake.Ds.DsBasicExpr.AST.Punctuator.Rpar, comments));
		}
		[ExcludeFromCodeCoverage] internal DsBasicExprCall CreateCall(DsBasicExprIdent functionName, DsBasicExprPunctuator lpar, Sequence<DsBasicExprExpression, DsBasicExprComma> args, DsBasicExprPunctuator rpar) {
			return new DsBasicExprCall(functionName, lpar, args, rpar);
		}

		/// 
		/// <summary>Create an instance of DsBasicExprDynArrayAccess.</summary>
		///
		/// <param name="array"></param>
		/// <param name="indices"></param>
		/// 
		[ExcludeFromCodeCoverage] public DsBasicExprDynArrayAccess DynArrayAccess(DsBasicExprExpression array, Sequence<DsBasicExprExpression, DsBasicExprComma> indices = null, Comments comments = default) {
			// Same shape as Call but with Langle and Rangle tokens around the indices; null
			// indices become the empty sequence.
			return this.CreateDynArrayAccess(array, this.Punctuator(Snowflake.Ds.DsBasicExpr.AST.Punctuator.Langle, comments), indices==null ? Sequence<DsBasicExprExpression, DsBasicExprComma>.Empty : indices, this.Punctuator(Snowflake.Ds.DsBasicExpr.AST.Punctuator.Rangle, comments));
		}
		[ExcludeFromCodeCoverage] internal DsBasicExprDynArrayAccess CreateDynArrayAccess(DsBasicExprExpression array, DsBasicExprPunctuator langle, Sequence<DsBasicExprExpression, DsBasicExprComma> indices, DsBasicExprPunctuator rangle) {
			return new DsBasicExprDynArrayAccess(array, langle, indices, rangle);
		}

		/// 
		/// <summary>Create an instance of DsBasicExprIdentRef.</summary>
		///
		/// <param name="id"></param>
		/// 
		[ExcludeFromCodeCoverage] public DsBasicExprIdentRef IdentRef(DsBasicExprIdent id) {
			return this.CreateIdentRef(id);
		}
		[ExcludeFromCodeCoverage] internal DsBasicExprIdentRef CreateIdentRef(DsBasicExprIdent id) {
			return new DsBasicExprIdentRef(id);
		}

		/// 
		/// <summary>Create an instance of DsBasicExprIfExpression.</summary>
		///
		/// <param name="condition"></param>
		/// <param name="thenExpr"></param>
		/// <param name="elseExpr"></param>
		/// 
		[ExcludeFromCodeCoverage] public DsBasicExprIfExpression IfExpression(DsBasicExprExpression condition, DsBasicExprExpression thenExpr, DsBasicExprExpression elseExpr, Comments comments = default) {
			// Makes If, Then and Else keywords, each with the same comments, and interleaves them
			// with the three operands in source order: If condition Then thenExpr Else elseExpr.
			return this.CreateIfExpression(this.Keyword(Snowflake.Ds.DsBasicExpr.AST.Keyword.If, comments), condition, this.Keyword(Snowflake.Ds.DsBasicExpr.AST.Keyword.Then, comments), thenExpr, this.Keyword(Snowflake.Ds.DsBasicExpr.AST.Keyword.Else, comments), elseExpr);
		}
		[ExcludeFromCodeCoverage] internal DsBasicExprIfExpression CreateIfExpression(DsBasicExprKeyword @if, DsBasicExprExpression condition, DsBasicExprKeyword then, DsBasicExprExpression thenExpr, DsBasicExprKeyword @else, DsBasicExprExpression elseExpr) {
			return new DsBasicExprIfExpression(@if, condition, then, thenExpr, @else, elseExpr);
		}

		/// 
		/// <summary>Create an instance of DsBasicExprKeywordBinaryExpr.</summary>
		///
		/// <param name="left"></param>
		/// <param name="right"></param>
		/// 
		[ExcludeFromCodeCoverage] public DsBasicExprKeywordBinaryExpr KeywordBinaryExpr(DsBasicExprExpression left, DsBasicExprExpression right, Comments comments = default) {
			// Like BinaryExpr, but the middle token is a keyword of kind Keyword.Operator instead
			// of an operator token.
			return this.CreateKeywordBinaryExpr(left, this.Keyword(Snowflake.Ds.DsBasicExpr.AST.Keyword.Operator, comments), right);
		}
		[ExcludeFromCodeCoverage] internal DsBasicExprKeywordBinaryExpr CreateKeywordBinaryExpr(DsBasicExprExpression left, DsBasicExprKeyword @operator, DsBasicExprExpression right) {
			return new DsBasicExprKeywordBinaryExpr(left, @operator, right);
		}

		/// 
		/// <summary>Create an instance of DsBasicExprLiteralExpr.</summary>
		///
		/// <param name="value"></param>
		/// 
		[ExcludeFromCodeCoverage] public DsBasicExprLiteralExpr LiteralExpr(DsBasicExprLiteral value) {
			return this.CreateLiteralExpr(value);
		}
		[ExcludeFromCodeCoverage] internal DsBasicExprLiteralExpr CreateLiteralExpr(DsBasicExprLiteral value) {
			return new DsBasicExprLiteralExpr(value);
		}

		/// 
		/// <summary>Create an instance of DsBasicExprMatchExpr.</summary>
		///
		/// <param name="left"></param>
		/// <param name="pattern"></param>
		/// 
		[ExcludeFromCodeCoverage] public DsBasicExprMatchExpr MatchExpr(DsBasicExprExpression left, DsBasicExprExpression pattern, Comments comments = default) {
			// A MatchKeyword keyword is made and placed between left and pattern.
			return this.CreateMatchExpr(left, this.Keyword(Snowflake.Ds.DsBasicExpr.AST.Keyword.MatchKeyword, comments), pattern);
		}
		[ExcludeFromCodeCoverage] internal DsBasicExprMatchExpr CreateMatchExpr(DsBasicExprExpression left, DsBasicExprKeyword matchKeyword, DsBasicExprExpression pattern) {
			return new DsBasicExprMatchExpr(left, matchKeyword, pattern);
		}

		/// 
		/// <summary>Create an instance of DsBasicExprNestedExpr.</summary>
		///
		/// <param name="expr"></param>
		/// 
		[ExcludeFromCodeCoverage] public DsBasicExprNestedExpr NestedExpr(DsBasicExprExpression expr, Comments comments = default) {
			// Wraps expr in a newly made Lpar/Rpar pair, both given the same comments.
			return this.CreateNestedExpr(this.Punctuator(Snowflake.Ds.DsBasicExpr.AST.Punctuator.Lpar, comments), expr, this.Punctuator(Snowflake.Ds.DsBasicExpr.AST.Punctuator.Rpar, comments));
		}
		[ExcludeFromCodeCoverage] internal DsBasicExprNestedExpr CreateNestedExpr(DsBasicExprPunctuator lpar, DsBasicExprExpression expr, DsBasicExprPunctuator rpar) {
			return new DsBasicExprNestedExpr(lpar, expr, rpar);
		}

		/// 
		/// <summary>Create an instance of DsBasicExprNot.</summary>
		///
		/// <param name="expr"></param>
		/// 
		[ExcludeFromCodeCoverage] public DsBasicExprNot Not(DsBasicExprExpression expr, Comments comments = default) {
			// Puts a Not keyword in front of expr; the comments go on that keyword.
			return this.CreateNot(this.Keyword(Snowflake.Ds.DsBasicExpr.AST.Keyword.Not, comments), expr);
		}
		[ExcludeFromCodeCoverage] internal DsBasicExprNot CreateNot(DsBasicExprKeyword @not, DsBasicExprExpression expr) {
			return new DsBasicExprNot(@not, expr);
		}

		/// <summary>
		/// Value used for the not argument of NullPredicate when the caller passes null.
		/// </summary>
		private bool nullPredicateNotDefaultValue = false;
		/// 
		/// <summary>Create an instance of DsBasicExprNullPredicate.</summary>
		///
		/// <param name="expr"></param>
		/// 
		[ExcludeFromCodeCoverage] public DsBasicExprNullPredicate NullPredicate(DsBasicExprExpression expr, bool? not = null, Comments comments = default) {
			// The Not keyword is present only when the effective flag is true. not: true gives
			// expr Is Not Null, while not: null falls back to the field above (false) and gives
			// expr Is Null with an empty option in the middle.
			return this.CreateNullPredicate(expr, this.Keyword(Snowflake.Ds.DsBasicExpr.AST.Keyword.Is, comments), (not!=null ? not.Value : nullPredicateNotDefaultValue) ? this.Keyword(Snowflake.Ds.DsBasicExpr.AST.Keyword.Not, comments) : Option<DsBasicExprKeyword>.Empty, this.Keyword(Snowflake.Ds.DsBasicExpr.AST.Keyword.Null, comments));
		}
		[ExcludeFromCodeCoverage] internal DsBasicExprNullPredicate CreateNullPredicate(DsBasicExprExpression expr, DsBasicExprKeyword @is, Option<DsBasicExprKeyword> not, DsBasicExprKeyword @null) {
			return new DsBasicExprNullPredicate(expr, @is, not, @null);
		}

		/// 
		/// <summary>Create an instance of DsBasicExprSubstringAccess.</summary>
		///
		/// <param name="str"></param>
		/// <param name="indices"></param>
		/// 
		[ExcludeFromCodeCoverage] public DsBasicExprSubstringAccess SubstringAccess(DsBasicExprExpression str, Sequence<DsBasicExprExpression, DsBasicExprComma> indices = null, Comments comments = default) {
			// Same shape as DynArrayAccess but with Lbrack and Rbrack tokens.
			return this.CreateSubstringAccess(str, this.Punctuator(Snowflake.Ds.DsBasicExpr.AST.Punctuator.Lbrack, comments), indices==null ? Sequence<DsBasicExprExpression, DsBasicExprComma>.Empty : indices, this.Punctuator(Snowflake.Ds.DsBasicExpr.AST.Punctuator.Rbrack, comments));
		}
		[ExcludeFromCodeCoverage] internal DsBasicExprSubstringAccess CreateSubstringAccess(DsBasicExprExpression str, DsBasicExprPunctuator lbrack, Sequence<DsBasicExprExpression, DsBasicExprComma> indices, DsBasicExprPunctuator rbrack) {
			return new DsBasicExprSubstringAccess(str, lbrack, indices, rbrack);
		}

		/// 
		/// <summary>Create an instance of DsBasicExprUnaryExpr.</summary>
		///
		/// <param name="expr"></param>
		/// 
		[ExcludeFromCodeCoverage] public DsBasicExprUnaryExpr UnaryExpr(DsBasicExprExpression expr, Comments comments = default) {
			// As in BinaryExpr, the operator token is always of kind Operator.Operator and comes
			// before expr.
			return this.CreateUnaryExpr(this.Operator(Snowflake.Ds.DsBasicExpr.AST.Operator.Operator, comments), expr);
		}
		[ExcludeFromCodeCoverage] internal DsBasicExprUnaryExpr CreateUnaryExpr(DsBasicExprOperator @operator, DsBasicExprExpression expr) {
			return new DsBasicExprUnaryExpr(@operator, expr);
		}

		/// 
		/// <summary>Create an instance of <see cref="Artinsoft.Common.AST.Comments"/>.</summary>
		///
		/// <param name="above">Enumeration of comments placed above.</param>
		/// <param name="left">Enumeration of comments placed to the left.</param>
		/// <param name="right">Enumeration of comments placed to the right.</param>
		/// <param name="below">Enumeration of comments placed below.</param>
		/// 
		[ExcludeFromCodeCoverage] public Comments Comments(Sequence<IComment> above = null, Sequence<IComment> left = null, Sequence<IComment> right = null, Sequence<IComment> below = null) {
			// Starts from a new Comments value and adds the four placement groups; any group may
			// be left null.
			return new Comments().Add(above, left, right, below);
		}

		/// 
		/// <summary>Create an instance of <see cref="Artinsoft.Common.AST.Comments"/>.</summary>
		///
		/// <param name="atomText">Text of the first comment.</param>
		/// <param name="above">Enumeration of comments placed above.</param>
		/// <param name="left">Enumeration of comments placed to the left.</param>
		/// <param name="right">Enumeration of comments placed to the right.</param>
		/// <param name="below">Enumeration of comments placed below.</param>
		/// 
		[ExcludeFromCodeCoverage] public Comments Comments(string atomText, Sequence<IComment> above = null, Sequence<IComment> left = null, Sequence<IComment> right = null, Sequence<IComment> below = null) {
			// Also passes atomText to Add, ahead of the four groups.
			return new Comments().Add(atomText, above, left, right, below);
		}

		/// 
		/// <summary>Create an instance of DsBasicExprComma.</summary>
		///
		[ExcludeFromCodeCoverage] public DsBasicExprComma Comma(Comments comments = default) {
			// Every leaf token follows one pattern: a default EmitMetadata local is filled in
			// place by CreateEmitMetadata with the language services and comments, and the
			// returned reference goes straight to the token constructor.
			EmitMetadata emitMetadata = default;
			return new DsBasicExprComma(ref CreateEmitMetadata(DsBasicExprLanguageServices.Instance, comments, ref emitMetadata));
		}

		/// 
		/// <summary>Create an instance of DsBasicExprIdent.</summary>
		///
		/// <param name="value"></param>
		/// 
		[ExcludeFromCodeCoverage] public DsBasicExprIdent Ident(string value, Comments comments = default) {
			EmitMetadata emitMetadata = default;
			// The value is passed on as given; nothing is checked here.
			return new DsBasicExprIdent(value, ref CreateEmitMetadata(DsBasicExprLanguageServices.Instance, comments, ref emitMetadata));
		}

		/// 
		/// <summary>Create an instance of DsBasicExprKeyword.</summary>
		///
		/// <param name="kind"></param>
		/// 
		[ExcludeFromCodeCoverage] public DsBasicExprKeyword Keyword(Keyword kind, Comments comments = default) {
			EmitMetadata emitMetadata = default;
			// Used for every keyword the node methods above make, such as If, Then, Else, Not, Is,
			// Null and MatchKeyword.
			return new DsBasicExprKeyword(kind, ref CreateEmitMetadata(DsBasicExprLanguageServices.Instance, comments, ref emitMetadata));
		}

		/// 
		/// <summary>Create an instance of DsBasicExprLiteral.</summary>
		///
		/// <param name="kind"></param>
		/// 
		[ExcludeFromCodeCoverage] public DsBasicExprLiteral Literal(int kind, Comments comments = default) {
			EmitMetadata emitMetadata = default;
			// This overload supplies only the literal kind; the next one also passes the literal
			// text.
			return new DsBasicExprLiteral(kind, ref CreateEmitMetadata(DsBasicExprLanguageServices.Instance, comments, ref emitMetadata));
		}

		/// 
		/// <summary>Create an instance of DsBasicExprLiteral.</summary>
		///
		/// <param name="text"></param>
		/// <param name="kind"></param>
		/// 
		[ExcludeFromCodeCoverage] public DsBasicExprLiteral Literal(string text, int kind, Comments comments = default) {
			EmitMetadata emitMetadata = default;
			return new DsBasicExprLiteral(text, kind, ref CreateEmitMetadata(DsBasicExprLanguageServices.Instance, comments, ref emitMetadata));
		}

		/// 
		/// <summary>Create an instance of DsBasicExprOperator.</summary>
		///
		/// <param name="kind"></param>
		/// 
		[ExcludeFromCodeCoverage] public DsBasicExprOperator Operator(Operator kind, Comments comments = default) {
			EmitMetadata emitMetadata = default;
			// Used by BinaryExpr and UnaryExpr with the kind Operator.Operator; callers can also
			// call it directly with any kind.
			return new DsBasicExprOperator(kind, ref CreateEmitMetadata(DsBasicExprLanguageServices.Instance, comments, ref emitMetadata));
		}

		/// 
		/// <summary>Create an instance of DsBasicExprPunctuator.</summary>
		///
		/// <param name="kind"></param>
		/// 
		[ExcludeFromCodeCoverage] public DsBasicExprPunctuator Punctuator(Punctuator kind, Comments comments = default) {
			EmitMetadata emitMetadata = default;
			// Makes the paired delimiters for Call, DynArrayAccess, NestedExpr and
			// SubstringAccess.
			return new DsBasicExprPunctuator(kind, ref CreateEmitMetadata(DsBasicExprLanguageServices.Instance, comments, ref emitMetadata));
		}
	}
}
