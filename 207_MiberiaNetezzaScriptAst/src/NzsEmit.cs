// Added: NzsEmit of the Netezza script AST is used by the first commit (207's own language services,
// delegate provider, matcher processor and template reader, 116 NzToSnow) but not held by it; written from
// those callers on the pattern of its generated twin PgsEmit of 048_MiberiaPgScriptAst.
using System.Linq.Expressions;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using SnowFlake.Common.Script.Ast;
using Miberia.Netezza.Script.Ast;


namespace Miberia.Netezza.Script.Ast
{
	public class NzsEmit: Emit
	{
		/// <summary>
		/// When EmptyStat gets a null semicolon it falls back to this value, so by default an empty
		/// statement is built with no Semicolon punctuator; the next field plays the same role for
		/// StatWithTermination.
		/// </summary>
		bool emtpyStatSemicolonDefaultValue  = false;
		bool statWithTerminationSemicolonDefaultValue  = false;
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public NzsEmptyStat EmptyStat ( bool? semicolon = null, Comments comments = default(Comments) )
		{
			// Example: EmptyStat(true, c) wraps a new Semicolon punctuator that carries the
			// comments c, while EmptyStat() yields Option.Empty, and any comments passed are then
			// dropped because no atom exists to hold them.
			return CreateEmptyStat (
				(semicolon == null ? emtpyStatSemicolonDefaultValue : semicolon.Value) ? (Option<NzsPunctuator>)Instance.Punctuator (Miberia.Netezza.Script.Ast.Punctuator.Semicolon, comments) : Option<NzsPunctuator>.Empty 
			);
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal NzsEmptyStat CreateEmptyStat ( Option<NzsPunctuator> semicolon )
		{
			// Without a semicolon the node holds no atoms to take a location from, so a default
			// LocationInfo is supplied through the non-error located constructor; with a semicolon
			// the plain constructor is used.
			if ( !semicolon.HasValue )
			{
				LocationInfo location = default(LocationInfo);
				return new NzsEmptyStat ( semicolon, ref location );
			}
			
			return new NzsEmptyStat ( semicolon );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public NzsStatWithTermination StatWithTermination ( IScriptTopLevelElement stat, bool? semicolon = null, Comments comments = default(Comments) )
		{
			// The semicolon choice works as in EmptyStat, and stat is passed through as given,
			// with no null check here.
			return CreateStatWithTermination (
				stat ,
				(semicolon == null ? statWithTerminationSemicolonDefaultValue : semicolon.Value) ? (Option<NzsPunctuator>)Instance.Punctuator (Miberia.Netezza.Script.Ast.Punctuator.Semicolon, comments) : Option<NzsPunctuator>.Empty 
			);
		}
		
		/// <summary>
		/// Builds the node directly with no location handling, unlike CreateEmptyStat and
		/// CreateUnit, so a statement without a semicolon still takes the plain constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal NzsStatWithTermination CreateStatWithTermination ( IScriptTopLevelElement stat, Option<NzsPunctuator> semicolon )
		{
			return new NzsStatWithTermination ( stat, semicolon );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public NzsUnit Unit ( Sequence<IScriptStat> stats = null )
		{
			// A null stats argument becomes Sequence.Empty, so CreateUnit always receives a
			// sequence.
			return CreateUnit (
				stats == null ? Sequence<IScriptStat>.Empty : stats 
			);
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal NzsUnit CreateUnit ( Sequence<IScriptStat> stats )
		{
			// An empty unit has no children to locate, so, as in CreateEmptyStat, it gets a
			// default LocationInfo explicitly.
			if ( stats.IsEmpty )
			{
				LocationInfo location = default(LocationInfo);
				return new NzsUnit ( stats, ref location );
			}
			
			return new NzsUnit ( stats );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Comments Comments (
			Sequence<IComment> above = default(Sequence<IComment>), Sequence<IComment> left = default(Sequence<IComment>),
			Sequence<IComment> right = default(Sequence<IComment>), Sequence<IComment> below = default(Sequence<IComment>)
		) {
			// Starts from default Comments and adds the four positional comment lists, any of
			// which may be left at its default.
			return default(Comments).Add(above, left, right, below);
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Comments Comments (
			string atomText, Sequence<IComment> above = default(Sequence<IComment>), Sequence<IComment> left = default(Sequence<IComment>),
			Sequence<IComment> right = default(Sequence<IComment>), Sequence<IComment> below = default(Sequence<IComment>)
		) {
			// Same as the overload above but also passes atomText to Add.
			return default(Comments).Add(atomText, above, left, right, below);
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public NzsComma Comma ( Comments comments = default(Comments) )
		{
			// Each leaf factory starts from a fresh default EmitMetadata, fills it through
			// CreateEmitMetadata with NzsLanguageServices.Instance and the given comments, and
			// hands it by ref to the node constructor.
			EmitMetadata emitMetaData = default(EmitMetadata);
			return new NzsComma (ref CreateEmitMetadata (NzsLanguageServices.Instance, comments, ref emitMetaData));
		}
	
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public NzsIdent Ident ( string text, Comments comments = default(Comments) )
		{
			EmitMetadata emitMetaData = default(EmitMetadata);
			return new NzsIdent (text, ref CreateEmitMetadata (NzsLanguageServices.Instance, comments, ref emitMetaData));
		}
	
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public NzsKeyword Keyword ( Keyword kind, Comments comments = default(Comments) )
		{
			EmitMetadata emitMetaData = default(EmitMetadata);
			// Keyword, Operator and Punctuator nodes take an enum kind instead of text, while
			// Ident and Literal take text.
			return new NzsKeyword (kind, ref CreateEmitMetadata (NzsLanguageServices.Instance, comments, ref emitMetaData));
		}
	
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public NzsLiteral Literal ( string text, LiteralKind kind, Comments comments = default(Comments) )
		{
			EmitMetadata emitMetaData = default(EmitMetadata);
			return new NzsLiteral (text, kind, ref CreateEmitMetadata (NzsLanguageServices.Instance, comments, ref emitMetaData));
		}
	
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public NzsOperator Operator ( Operator kind, Comments comments = default(Comments) )
		{
			EmitMetadata emitMetaData = default(EmitMetadata);
			return new NzsOperator (kind, ref CreateEmitMetadata (NzsLanguageServices.Instance, comments, ref emitMetaData));
		}
	
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public NzsPunctuator Punctuator ( Punctuator kind, Comments comments = default(Comments) )
		{
			EmitMetadata emitMetaData = default(EmitMetadata);
			return new NzsPunctuator (kind, ref CreateEmitMetadata (NzsLanguageServices.Instance, comments, ref emitMetaData));
		}
	
		
		/// <summary>
		/// The private constructor keeps Instance as the only NzsEmit, which NzsEmptyStat's Copy
		/// and Replace call through.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		NzsEmit ()
		{ /* Prevents default constructor creation */ }
		
		public static readonly NzsEmit Instance = new NzsEmit ();
	}
}
