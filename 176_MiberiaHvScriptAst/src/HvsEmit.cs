// Added: HvsEmit of the Hive script AST, used by the first commit (176's own nodes, language
// services and delegate provider, 159's HvsParser, 208's DbxsParser, 064 HvToSnow) but not held by it;
// written from those callers on the pattern of the Ansi script twin (174) and of its Pg twin (048), with
// the ShellCommand factories HvsShellCommand calls.
using System.Linq.Expressions;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using SnowFlake.Common.Script.Ast;
using Miberia.Hv.Script.Ast;


namespace Miberia.Hv.Script.Ast
{
	/// <summary>
	/// HvsEmit builds nodes of the Hive script AST from convenient arguments. Each public compound
	/// factory resolves optional arguments into concrete values, then hands them to an internal
	/// Create method that picks the node constructor. A null semicolon flag falls back to a
	/// per-instance default, and a null statement list becomes an empty sequence. Atom factories
	/// fold the given Comments into EmitMetadata through CreateEmitMetadata with
	/// HvsLanguageServices.Instance. EmtpyStat and StatWithTermination build their semicolon
	/// through the shared static Instance, so all nodes come from one emitter whose constructor is
	/// private.
	/// </summary>
	public class HvsEmit: Emit
	{
		/// <summary>
		/// These defaults apply when a caller passes null for semicolon; both are false, so no
		/// semicolon atom is built unless the caller asks for one.
		/// </summary>
		bool emtpyStatSemicolonDefaultValue  = false;
		bool statWithTerminationSemicolonDefaultValue  = false;
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public HvsCommandOption CommandOption ( HvsLiteral command )
		{
			return CreateCommandOption ( command );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal HvsCommandOption CreateCommandOption ( HvsLiteral command )
		{
			return new HvsCommandOption ( command );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public HvsShellCommand ShellCommand ( HvsShellCommandKeyword command, HvsLiteral value )
		{
			return CreateShellCommand ( command, value );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal HvsShellCommand CreateShellCommand ( HvsShellCommandKeyword command, HvsLiteral value )
		{
			return new HvsShellCommand ( command, value );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public HvsEmtpyStat EmtpyStat ( bool? semicolon = null, Comments comments = default(Comments) )
		{
			// For example, EmtpyStat() gives Option.Empty, while EmtpyStat(true, c) wraps
			// Punctuator(Semicolon, c), so the comments end up on the semicolon atom rather than
			// on the statement.
			return CreateEmtpyStat (
				(semicolon == null ? emtpyStatSemicolonDefaultValue : semicolon.Value) ? (Option<HvsPunctuator>)Instance.Punctuator (Miberia.Hv.Script.Ast.Punctuator.Semicolon, comments) : Option<HvsPunctuator>.Empty 
			);
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal HvsEmtpyStat CreateEmtpyStat ( Option<HvsPunctuator> semicolon )
		{
			// With no semicolon, the statement is built through the constructor that takes an
			// explicit location, here a default LocationInfo; otherwise the constructor without a
			// location is used.
			if ( !semicolon.HasValue )
			{
				LocationInfo location = default(LocationInfo);
				return new HvsEmtpyStat ( semicolon, ref location );
			}
			
			return new HvsEmtpyStat ( semicolon );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public HvsStatWithTermination StatWithTermination ( IScriptTopLevelElement stat, bool? semicolon = null, Comments comments = default(Comments) )
		{
			// The semicolon is resolved the same way as in EmtpyStat, and stat is passed on
			// unchanged.
			return CreateStatWithTermination (
				stat ,
				(semicolon == null ? statWithTerminationSemicolonDefaultValue : semicolon.Value) ? (Option<HvsPunctuator>)Instance.Punctuator (Miberia.Hv.Script.Ast.Punctuator.Semicolon, comments) : Option<HvsPunctuator>.Empty 
			);
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal HvsStatWithTermination CreateStatWithTermination ( IScriptTopLevelElement stat, Option<HvsPunctuator> semicolon )
		{
			return new HvsStatWithTermination ( stat, semicolon );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public HvsUnit Unit ( Sequence<IScriptStat> stats = null )
		{
			// A null list is replaced by Sequence.Empty, so CreateUnit never receives null and
			// Unit() takes the empty branch below.
			return CreateUnit (
				stats == null ? Sequence<IScriptStat>.Empty : stats 
			);
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal HvsUnit CreateUnit ( Sequence<IScriptStat> stats )
		{
			// As in CreateEmtpyStat, an empty unit gets a default LocationInfo passed by
			// reference, and a non-empty one uses the other constructor.
			if ( stats.IsEmpty )
			{
				LocationInfo location = default(LocationInfo);
				return new HvsUnit ( stats, ref location );
			}
			
			return new HvsUnit ( stats );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Comments Comments (
			Sequence<IComment> above = default(Sequence<IComment>), Sequence<IComment> left = default(Sequence<IComment>),
			Sequence<IComment> right = default(Sequence<IComment>), Sequence<IComment> below = default(Sequence<IComment>)
		) {
			// Starts from an empty Comments value and adds the four positional groups; any group
			// left at its default is passed to Add as a default sequence.
			return default(Comments).Add(above, left, right, below);
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Comments Comments (
			string atomText, Sequence<IComment> above = default(Sequence<IComment>), Sequence<IComment> left = default(Sequence<IComment>),
			Sequence<IComment> right = default(Sequence<IComment>), Sequence<IComment> below = default(Sequence<IComment>)
		) {
			// Same as above, but also hands atomText to Add along with the four groups.
			return default(Comments).Add(atomText, above, left, right, below);
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public HvsComma Comma ( Comments comments = default(Comments) )
		{
			EmitMetadata emitMetaData = default(EmitMetadata);
			// CreateEmitMetadata fills the local emitMetaData with the comments and language
			// services, and its ref return is passed straight to the node constructor; the other
			// atom factories below follow the same steps, adding text or a kind.
			return new HvsComma (ref CreateEmitMetadata (HvsLanguageServices.Instance, comments, ref emitMetaData));
		}
	
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public HvsIdent Ident ( string text, Comments comments = default(Comments) )
		{
			EmitMetadata emitMetaData = default(EmitMetadata);
			return new HvsIdent (text, ref CreateEmitMetadata (HvsLanguageServices.Instance, comments, ref emitMetaData));
		}
	
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public HvsKeyword Keyword ( Keyword kind, Comments comments = default(Comments) )
		{
			EmitMetadata emitMetaData = default(EmitMetadata);
			return new HvsKeyword (kind, ref CreateEmitMetadata (HvsLanguageServices.Instance, comments, ref emitMetaData));
		}
	
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public HvsLiteral Literal ( string text, LiteralKind kind, Comments comments = default(Comments) )
		{
			EmitMetadata emitMetaData = default(EmitMetadata);
			return new HvsLiteral (text, kind, ref CreateEmitMetadata (HvsLanguageServices.Instance, comments, ref emitMetaData));
		}
	
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public HvsOperator Operator ( Operator kind, Comments comments = default(Comments) )
		{
			EmitMetadata emitMetaData = default(EmitMetadata);
			return new HvsOperator (kind, ref CreateEmitMetadata (HvsLanguageServices.Instance, comments, ref emitMetaData));
		}
	
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public HvsPunctuator Punctuator ( Punctuator kind, Comments comments = default(Comments) )
		{
			EmitMetadata emitMetaData = default(EmitMetadata);
			return new HvsPunctuator (kind, ref CreateEmitMetadata (HvsLanguageServices.Instance, comments, ref emitMetaData));
		}
	
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		HvsEmit ()
		{ /* Prevents default constructor creation */ }
		
		/// <summary>
		/// The single emitter; the private constructor above leaves this field as the only way to
		/// get an HvsEmit.
		/// </summary>
		public static readonly HvsEmit Instance = new HvsEmit ();
	}
}
