/*
 * Builds syntax nodes through one shared object: the constructor is private and Instance is the
 * only instance. The statement and unit factories turn optional arguments into Option and Sequence
 * values. They pass these to internal Create methods, which choose a node constructor by whether
 * any child is present. The token factories combine the caller's comments with the language
 * services into emit metadata before they build the leaf. Semicolons come from
 * Instance.Punctuator, so comments given to a statement factory end up on its semicolon token.
 */
using System.Linq.Expressions;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using SnowFlake.Common.Script.Ast;
using Miberia.RS.Script.Ast;


namespace Miberia.RS.Script.Ast
{
	public class RSsEmit: Emit
	{
		/// <summary>
		/// This default applies when the semicolon argument is null; with false, EmtpyStat() yields
		/// a statement that holds no semicolon.
		/// </summary>
		bool emtpyStatSemicolonDefaultValue  = false;
		bool statWithTerminationSemicolonDefaultValue  = false;
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public RSsEmtpyStat EmtpyStat ( bool? semicolon = null, Comments comments = default(Comments) )
		{
			// The comments are attached only to the semicolon punctuator, so they are dropped when
			// there is no semicolon. For example, EmtpyStat(true, c) builds Punctuator(Semicolon,
			// c) and wraps it in an Option, so CreateEmtpyStat takes its non-empty branch.
			return CreateEmtpyStat (
				(semicolon == null ? emtpyStatSemicolonDefaultValue : semicolon.Value) ? (Option<RSsPunctuator>)Instance.Punctuator (Miberia.RS.Script.Ast.Punctuator.Semicolon, comments) : Option<RSsPunctuator>.Empty 
			);
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal RSsEmtpyStat CreateEmtpyStat ( Option<RSsPunctuator> semicolon )
		{
			// With no semicolon the statement has no child token, so this branch passes a default
			// LocationInfo by ref; a statement with a semicolon uses the other constructor.
			if ( !semicolon.HasValue )
			{
				LocationInfo location = default(LocationInfo);
				return new RSsEmtpyStat ( semicolon, ref location );
			}
			
			return new RSsEmtpyStat ( semicolon );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public RSsStatWithTermination StatWithTermination ( IScriptTopLevelElement stat, bool? semicolon = null, Comments comments = default(Comments) )
		{
			// The statement is passed through unchanged. As in EmtpyStat, the comments are kept
			// only when a semicolon is built.
			return CreateStatWithTermination (
				stat ,
				(semicolon == null ? statWithTerminationSemicolonDefaultValue : semicolon.Value) ? (Option<RSsPunctuator>)Instance.Punctuator (Miberia.RS.Script.Ast.Punctuator.Semicolon, comments) : Option<RSsPunctuator>.Empty 
			);
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal RSsStatWithTermination CreateStatWithTermination ( IScriptTopLevelElement stat, Option<RSsPunctuator> semicolon )
		{
			return new RSsStatWithTermination ( stat, semicolon );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public RSsUnit Unit ( Sequence<IScriptStat> stats = null )
		{
			// A null sequence becomes Sequence.Empty, so CreateUnit never receives null and builds
			// the empty unit with a default location.
			return CreateUnit (
				stats == null ? Sequence<IScriptStat>.Empty : stats 
			);
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal RSsUnit CreateUnit ( Sequence<IScriptStat> stats )
		{
			if ( stats.IsEmpty )
			{
				LocationInfo location = default(LocationInfo);
				return new RSsUnit ( stats, ref location );
			}
			
			return new RSsUnit ( stats );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Comments Comments (
			Sequence<IComment> above = default(Sequence<IComment>), Sequence<IComment> left = default(Sequence<IComment>),
			Sequence<IComment> right = default(Sequence<IComment>), Sequence<IComment> below = default(Sequence<IComment>)
		) {
			// Starts from an empty Comments value and adds the four position groups; any group
			// left out keeps its default.
			return default(Comments).Add(above, left, right, below);
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Comments Comments (
			string atomText, Sequence<IComment> above = default(Sequence<IComment>), Sequence<IComment> left = default(Sequence<IComment>),
			Sequence<IComment> right = default(Sequence<IComment>), Sequence<IComment> below = default(Sequence<IComment>)
		) {
			return default(Comments).Add(atomText, above, left, right, below);
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public RSsComma Comma ( Comments comments = default(Comments) )
		{
			// The local is passed by ref to CreateEmitMetadata, and its by-ref result goes
			// straight into the token constructor. The other token factories below follow the same
			// two steps.
			EmitMetadata emitMetaData = default(EmitMetadata);
			return new RSsComma (ref CreateEmitMetadata (RSsLanguageServices.Instance, comments, ref emitMetaData));
		}
	
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public RSsIdent Ident ( string text, Comments comments = default(Comments) )
		{
			EmitMetadata emitMetaData = default(EmitMetadata);
			return new RSsIdent (text, ref CreateEmitMetadata (RSsLanguageServices.Instance, comments, ref emitMetaData));
		}
	
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public RSsKeyword Keyword ( Keyword kind, Comments comments = default(Comments) )
		{
			EmitMetadata emitMetaData = default(EmitMetadata);
			return new RSsKeyword (kind, ref CreateEmitMetadata (RSsLanguageServices.Instance, comments, ref emitMetaData));
		}
	
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public RSsLiteral Literal ( string text, LiteralKind kind, Comments comments = default(Comments) )
		{
			EmitMetadata emitMetaData = default(EmitMetadata);
			return new RSsLiteral (text, kind, ref CreateEmitMetadata (RSsLanguageServices.Instance, comments, ref emitMetaData));
		}
	
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public RSsOperator Operator ( Operator kind, Comments comments = default(Comments) )
		{
			EmitMetadata emitMetaData = default(EmitMetadata);
			return new RSsOperator (kind, ref CreateEmitMetadata (RSsLanguageServices.Instance, comments, ref emitMetaData));
		}
	
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public RSsPunctuator Punctuator ( Punctuator kind, Comments comments = default(Comments) )
		{
			EmitMetadata emitMetaData = default(EmitMetadata);
			return new RSsPunctuator (kind, ref CreateEmitMetadata (RSsLanguageServices.Instance, comments, ref emitMetaData));
		}
	
		
		/// <summary>
		/// Being private keeps Instance as the only object, and the statement factories reach
		/// Punctuator through it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		RSsEmit ()
		{ /* Prevents default constructor creation */ }
		
		public static readonly RSsEmit Instance = new RSsEmit ();
	}
}
