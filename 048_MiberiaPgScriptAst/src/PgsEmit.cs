// Added: PgsEmit of the Pg script AST is used by the first commit (048's nodes, 211 PgToSnow replacers:
// PgsEmit.Instance) but not held by it; written on the pattern of its generated twin RSsEmit of
// 154_MiberiaRSScriptAst, with the CommandOption factory of the Hive twin (176 HvsCommandOption).
using System.Linq.Expressions;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using SnowFlake.Common.Script.Ast;
using Miberia.Pg.Script.Ast;


namespace Miberia.Pg.Script.Ast
{
	/// <summary>
	/// Builds Pg script nodes through one shared instance; each public factory maps plain arguments
	/// to the options and sequences its internal Create counterpart takes.
	/// </summary>
	public class PgsEmit: Emit
	{
		/// <summary>
		/// Semicolon default for EmtpyStat when the caller passes null; false means no semicolon
		/// token is emitted.
		/// </summary>
		bool emtpyStatSemicolonDefaultValue  = false;
		bool statWithTerminationSemicolonDefaultValue  = false;
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgsCommandOption CommandOption ( PgsLiteral command )
		{
			// Adds nothing to CreateCommandOption; the command literal is passed through
			// unchanged.
			return CreateCommandOption ( command );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgsCommandOption CreateCommandOption ( PgsLiteral command )
		{
			return new PgsCommandOption ( command );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgsEmtpyStat EmtpyStat ( bool? semicolon = null, Comments comments = default(Comments) )
		{
			// A null semicolon takes the default; true builds a Semicolon punctuator carrying the
			// given comments, while false gives Option.Empty. The comments are attached only to
			// that punctuator, so they are not kept when no semicolon is emitted.
			return CreateEmtpyStat (
				(semicolon == null ? emtpyStatSemicolonDefaultValue : semicolon.Value) ? (Option<PgsPunctuator>)Instance.Punctuator (Miberia.Pg.Script.Ast.Punctuator.Semicolon, comments) : Option<PgsPunctuator>.Empty 
			);
		}
		
		/// <summary>
		/// PgsEmtpyStat's Copy and Replace call this directly with a ready option, so they bypass
		/// the default value and the comments.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgsEmtpyStat CreateEmtpyStat ( Option<PgsPunctuator> semicolon )
		{
			// With no semicolon there is no token, so the node is built through the constructor
			// taking an explicit default LocationInfo.
			if ( !semicolon.HasValue )
			{
				LocationInfo location = default(LocationInfo);
				return new PgsEmtpyStat ( semicolon, ref location );
			}
			
			return new PgsEmtpyStat ( semicolon );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgsStatWithTermination StatWithTermination ( IScriptTopLevelElement stat, bool? semicolon = null, Comments comments = default(Comments) )
		{
			// The statement is passed as given; the semicolon follows the same null, true and
			// false rules as EmtpyStat, with its own default.
			return CreateStatWithTermination (
				stat ,
				(semicolon == null ? statWithTerminationSemicolonDefaultValue : semicolon.Value) ? (Option<PgsPunctuator>)Instance.Punctuator (Miberia.Pg.Script.Ast.Punctuator.Semicolon, comments) : Option<PgsPunctuator>.Empty 
			);
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgsStatWithTermination CreateStatWithTermination ( IScriptTopLevelElement stat, Option<PgsPunctuator> semicolon )
		{
			return new PgsStatWithTermination ( stat, semicolon );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgsUnit Unit ( Sequence<IScriptStat> stats = null )
		{
			// A null sequence becomes Sequence.Empty, which then takes the empty-unit branch of
			// CreateUnit.
			return CreateUnit (
				stats == null ? Sequence<IScriptStat>.Empty : stats 
			);
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgsUnit CreateUnit ( Sequence<IScriptStat> stats )
		{
			// Like an empty statement, a unit without statements gets an explicit default
			// LocationInfo.
			if ( stats.IsEmpty )
			{
				LocationInfo location = default(LocationInfo);
				return new PgsUnit ( stats, ref location );
			}
			
			return new PgsUnit ( stats );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Comments Comments (
			Sequence<IComment> above = default(Sequence<IComment>), Sequence<IComment> left = default(Sequence<IComment>),
			Sequence<IComment> right = default(Sequence<IComment>), Sequence<IComment> below = default(Sequence<IComment>)
		) {
			// Starts from an empty Comments value and adds the four positions; any position left
			// at its default contributes an empty sequence.
			return default(Comments).Add(above, left, right, below);
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Comments Comments (
			string atomText, Sequence<IComment> above = default(Sequence<IComment>), Sequence<IComment> left = default(Sequence<IComment>),
			Sequence<IComment> right = default(Sequence<IComment>), Sequence<IComment> below = default(Sequence<IComment>)
		) {
			// Same as the overload above, but also passes atomText to Add.
			return default(Comments).Add(atomText, above, left, right, below);
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgsComma Comma ( Comments comments = default(Comments) )
		{
			// Each leaf factory starts from an empty EmitMetadata, lets CreateEmitMetadata fill it
			// from the Pg language services and the comments, and hands the returned reference to
			// the token constructor.
			EmitMetadata emitMetaData = default(EmitMetadata);
			return new PgsComma (ref CreateEmitMetadata (PgsLanguageServices.Instance, comments, ref emitMetaData));
		}
	
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgsIdent Ident ( string text, Comments comments = default(Comments) )
		{
			EmitMetadata emitMetaData = default(EmitMetadata);
			return new PgsIdent (text, ref CreateEmitMetadata (PgsLanguageServices.Instance, comments, ref emitMetaData));
		}
	
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgsKeyword Keyword ( Keyword kind, Comments comments = default(Comments) )
		{
			EmitMetadata emitMetaData = default(EmitMetadata);
			return new PgsKeyword (kind, ref CreateEmitMetadata (PgsLanguageServices.Instance, comments, ref emitMetaData));
		}
	
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgsLiteral Literal ( string text, LiteralKind kind, Comments comments = default(Comments) )
		{
			EmitMetadata emitMetaData = default(EmitMetadata);
			return new PgsLiteral (text, kind, ref CreateEmitMetadata (PgsLanguageServices.Instance, comments, ref emitMetaData));
		}
	
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgsOperator Operator ( Operator kind, Comments comments = default(Comments) )
		{
			EmitMetadata emitMetaData = default(EmitMetadata);
			return new PgsOperator (kind, ref CreateEmitMetadata (PgsLanguageServices.Instance, comments, ref emitMetaData));
		}
	
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgsPunctuator Punctuator ( Punctuator kind, Comments comments = default(Comments) )
		{
			EmitMetadata emitMetaData = default(EmitMetadata);
			return new PgsPunctuator (kind, ref CreateEmitMetadata (PgsLanguageServices.Instance, comments, ref emitMetaData));
		}
	
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		PgsEmit ()
		{ /* Prevents default constructor creation */ }
		
		/// <summary>
		/// Initialised with the class, before any factory call can be made through it.
		/// </summary>
		public static readonly PgsEmit Instance = new PgsEmit ();
	}
}
