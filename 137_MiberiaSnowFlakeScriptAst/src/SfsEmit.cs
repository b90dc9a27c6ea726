/*
 * Builds SnowFlake script syntax tree nodes through a single shared SfsEmit object, since the
 * constructor is private and Instance is the only one created. Each public builder turns
 * convenient arguments (nullable flags, null sequences, a Comments value) into the exact shape a
 * node constructor expects. Optional tokens become Option values, null lists become empty
 * sequences, and the fixed punctuator and keyword tokens are built on the spot. The result goes to
 * an internal Create method, which only calls the node constructor. Leaf tokens get emit metadata
 * built from the SfsLanguageServices instance and the given comments.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Script.Ast
{
    using Zenletia.Common.AST;
    using global::SnowFlake.Common.Script.Ast;

	public class SfsEmit : Emit
	{
		/// <summary>
		/// The builders below create their tokens through this field, so every node is built with
		/// this one object.
		/// </summary>
		public static readonly SfsEmit Instance = new SfsEmit();
        [ExcludeFromCodeCoverage]
        public SfsEmptyStat EmptyStat(SfsStatementTermination termination)
        {
            // The termination is passed through unchanged; an empty statement is only its
            // termination token.
            return CreateEmptyStat(termination);
        }
        [ExcludeFromCodeCoverage]
        internal SfsEmptyStat CreateEmptyStat(SfsStatementTermination termination)
        {
            return new SfsEmptyStat(termination);
        }
        [ExcludeFromCodeCoverage]
        public SfsStatWithTermination StatWithTermination(IScriptTopLevelElement stat, bool? semicolon = null, Comments comments = default)
        {
            // A null flag falls back to statWithTerminationSemicolonDefaultValue. When the flag is
            // true, the comments attach to a new Semicolon punctuator wrapped in an Option. When
            // it is false, the statement gets Option.Empty, and the comments argument is not used
            // anywhere.
            return CreateStatWithTermination(stat, semicolon.GetValueOrDefault(this.statWithTerminationSemicolonDefaultValue) ? (Option<SfsPunctuator>)Instance.Punctuator(Miberia.SnowFlake.Script.Ast.Punctuator.Semicolon, comments) : Option<SfsPunctuator>.Empty);
        }
        [ExcludeFromCodeCoverage]
        internal SfsStatWithTermination CreateStatWithTermination(IScriptTopLevelElement stat, Option<SfsPunctuator> semicolon)
        {
            return new SfsStatWithTermination(stat, semicolon);
        }
        [ExcludeFromCodeCoverage]
        public SfsUnit Unit(Sequence<IScriptStat> stats = null)
        {
            // A null list becomes Sequence<IScriptStat>.Empty, so CreateUnit never receives null.
            return CreateUnit(stats == null ? Sequence<IScriptStat>.Empty : stats);
        }
        [ExcludeFromCodeCoverage]
        internal SfsUnit CreateUnit(Sequence<IScriptStat> stats)
        {
            // An empty unit takes the constructor overload with an explicit LocationInfo, given as
            // a zeroed default value by reference. A non-empty unit uses the overload without one.
            if (stats.IsEmpty)
            {
                LocationInfo info;
                info = default(LocationInfo);
                return new SfsUnit(stats, ref info);
            }
            return new SfsUnit(stats);
        }
        [ExcludeFromCodeCoverage]
        public SfsAssignmentStatement AssignmentStatement(SfsIdent assigmentTarget, bool? assign = null, Sequence<SfsIdent> expression = null, Comments comments = default)
        {
            // Same pattern as StatWithTermination: a null assign flag uses
            // assignmentStatementAssignDefaultValue. True yields an Assign punctuator that carries
            // the comments, and false yields Option.Empty. A null expression becomes an empty
            // identifier sequence.
            return CreateAssignmentStatement(assigmentTarget, assign.GetValueOrDefault(this.assignmentStatementAssignDefaultValue) ? (Option<SfsPunctuator>)Instance.Punctuator(Miberia.SnowFlake.Script.Ast.Punctuator.Assign, comments) : Option<SfsPunctuator>.Empty, expression == null ? Sequence<SfsIdent>.Empty : expression);
        }
        [ExcludeFromCodeCoverage]
        internal SfsAssignmentStatement CreateAssignmentStatement(SfsIdent assigmentTarget, Option<SfsPunctuator> assign, Sequence<SfsIdent> expression)
        {
            return new SfsAssignmentStatement(assigmentTarget, assign, expression);
        }
        [ExcludeFromCodeCoverage]
        public SfsDefine Define(SfsAssignmentStatement satement, Comments comments = default)
        {
            // The same comments value is attached to both the ExclamationMark punctuator and the
            // Define keyword. Load, Options, Print, Spool and System below follow the same prefix
            // pattern.
            return CreateDefine(Instance.Punctuator(Miberia.SnowFlake.Script.Ast.Punctuator.ExclamationMark, comments), Instance.Keyword(Miberia.SnowFlake.Script.Ast.Keyword.Define, comments), satement);
        }
        [ExcludeFromCodeCoverage]
        internal SfsDefine CreateDefine(SfsPunctuator exclamationMark, SfsKeyword define, SfsAssignmentStatement satement)
        {
            return new SfsDefine(exclamationMark, define, satement);
        }
        [ExcludeFromCodeCoverage]
        public SfsLoad Load(SfsIdent arguments, Comments comments = default)
        {
            return CreateLoad(Instance.Punctuator(Miberia.SnowFlake.Script.Ast.Punctuator.ExclamationMark, comments), Instance.Keyword(Miberia.SnowFlake.Script.Ast.Keyword.Load, comments), arguments);
        }
        [ExcludeFromCodeCoverage]
        internal SfsLoad CreateLoad(SfsPunctuator exclamationMark, SfsKeyword load, SfsIdent arguments)
        {
            return new SfsLoad(exclamationMark, load, arguments);
        }
        [ExcludeFromCodeCoverage]
        public SfsOptions Options(Comments comments = default)
        {
            return CreateOptions(Instance.Punctuator(Miberia.SnowFlake.Script.Ast.Punctuator.ExclamationMark, comments), Instance.Keyword(Miberia.SnowFlake.Script.Ast.Keyword.Options, comments));
        }
        [ExcludeFromCodeCoverage]
        internal SfsOptions CreateOptions(SfsPunctuator exclamationMark, SfsKeyword options)
        {
            return new SfsOptions(exclamationMark, options);
        }
        [ExcludeFromCodeCoverage]
        public SfsPrint Print(SfsTextArgument arguments = null, Comments comments = default)
        {
            // The argument, null or not, is wrapped with Option.New instead of being tested here.
            return CreatePrint(Instance.Punctuator(Miberia.SnowFlake.Script.Ast.Punctuator.ExclamationMark, comments), Instance.Keyword(Miberia.SnowFlake.Script.Ast.Keyword.Print, comments), Option.New<SfsTextArgument>(arguments));
        }
        [ExcludeFromCodeCoverage]
        internal SfsPrint CreatePrint(SfsPunctuator exclamationMark, SfsKeyword print, Option<SfsTextArgument> arguments)
        {
            return new SfsPrint(exclamationMark, print, arguments);
        }
        [ExcludeFromCodeCoverage]
        public SfsScriptStatement ScriptStatement(Comments comments = default)
        {
            return CreateScriptStatement(Instance.Punctuator(Miberia.SnowFlake.Script.Ast.Punctuator.ExclamationMark, comments));
        }
        [ExcludeFromCodeCoverage]
        internal SfsScriptStatement CreateScriptStatement(SfsPunctuator exclamationMark)
        {
            return new SfsScriptStatement(exclamationMark);
        }
        [ExcludeFromCodeCoverage]
        public SfsSet Set(SfsIdent variable, SfsIdent expression, Comments comments = default)
        {
            // Set builds three tokens, ExclamationMark, Set and Assign, and each one receives the
            // same comments value.
            return CreateSet(Instance.Punctuator(Miberia.SnowFlake.Script.Ast.Punctuator.ExclamationMark, comments), Instance.Keyword(Miberia.SnowFlake.Script.Ast.Keyword.Set, comments), variable, Instance.Punctuator(Miberia.SnowFlake.Script.Ast.Punctuator.Assign, comments), expression);
        }
        [ExcludeFromCodeCoverage]
        internal SfsSet CreateSet(SfsPunctuator exclamationMark, SfsKeyword set, SfsIdent variable, SfsPunctuator assign, SfsIdent expression)
        {
            return new SfsSet(exclamationMark, set, variable, assign, expression);
        }
        [ExcludeFromCodeCoverage]
        public SfsSpool Spool(Choice<SfsIdent, SfsKeyword> argument, Comments comments = default)
        {
            // The argument is either an identifier or a keyword, chosen by the caller through
            // Choice.
            return CreateSpool(Instance.Punctuator(Miberia.SnowFlake.Script.Ast.Punctuator.ExclamationMark, comments), Instance.Keyword(Miberia.SnowFlake.Script.Ast.Keyword.Spool, comments), argument);
        }
        [ExcludeFromCodeCoverage]
        internal SfsSpool CreateSpool(SfsPunctuator exclamationMark, SfsKeyword spool, Choice<SfsIdent, SfsKeyword> argument)
        {
            return new SfsSpool(exclamationMark, spool, argument);
        }
        [ExcludeFromCodeCoverage]
        public SfsSystem System(Sequence<SfsTextArgument> arguments = null, Comments comments = default)
        {
            // A null argument list becomes an empty Sequence<SfsTextArgument>.
            return CreateSystem(Instance.Punctuator(Miberia.SnowFlake.Script.Ast.Punctuator.ExclamationMark, comments), Instance.Keyword(Miberia.SnowFlake.Script.Ast.Keyword.System, comments), arguments == null ? Sequence<SfsTextArgument>.Empty : arguments);
        }
        [ExcludeFromCodeCoverage]
        internal SfsSystem CreateSystem(SfsPunctuator exclamationMark, SfsKeyword system, Sequence<SfsTextArgument> arguments)
        {
            return new SfsSystem(exclamationMark, system, arguments);
        }
        /// <summary>
        /// These fields are read only when StatWithTermination or AssignmentStatement is called
        /// with a null flag. They decide whether the optional punctuator is created.
        /// </summary>
        private bool statWithTerminationSemicolonDefaultValue;
        private bool assignmentStatementAssignDefaultValue;



        [ExcludeFromCodeCoverage]
        public Comments Comments(Sequence<IComment> above = null, Sequence<IComment> left = null, Sequence<IComment> right = null, Sequence<IComment> below = null)
        {
            Comments comments = default;
            // Starts from an empty default Comments and adds the four placements. Null sequences
            // are passed on to Add as they are.
            return comments.Add(above, left, right, below);
        }

        [ExcludeFromCodeCoverage]
        public Comments Comments(string atomText, Sequence<IComment> above = null, Sequence<IComment> left = null, Sequence<IComment> right = null, Sequence<IComment> below = null)
        {
            Comments comments = default;
            // Same as the overload above, but it also passes atomText to Add along with the four
            // placements.
            return comments.Add(atomText, above, left, right, below);
        }

        [ExcludeFromCodeCoverage]
        public SfsIdent Ident( string text, Comments comments = default(Comments))
        {
            // Each leaf builder from here on makes its metadata the same way and passes it to the
            // node constructor by reference.
            var metadata = Emit.CreateEmitMetadata(SfsLanguageServices.Instance, comments );
			return new SfsIdent( text,
				ref metadata );
		}

        [ExcludeFromCodeCoverage]
        public SfsKeyword Keyword( Keyword kind, Comments comments = default(Comments))
        {
            var metadata = Emit.CreateEmitMetadata(SfsLanguageServices.Instance, comments );
			return new SfsKeyword( kind,
				ref metadata );
		}

        /// <summary>
        /// This overload also passes an explicit text with the keyword kind, while the one above
        /// passes only the kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfsKeyword Keyword( string text, Keyword kind, Comments comments = default(Comments))
        {
            var metadata = Emit.CreateEmitMetadata(SfsLanguageServices.Instance, comments );
			return new SfsKeyword( text, kind,
				ref metadata );
		}

        [ExcludeFromCodeCoverage]
        public SfsPunctuator Punctuator( Punctuator kind, Comments comments = default(Comments))
        {
            var metadata = Emit.CreateEmitMetadata(SfsLanguageServices.Instance, comments );
			return new SfsPunctuator( kind,
				ref metadata );
		}

        [ExcludeFromCodeCoverage]
        public SfsStatementTermination StatementTermination( StatementTerminationEnum kind, Comments comments = default(Comments))
        {
            var metadata = Emit.CreateEmitMetadata(SfsLanguageServices.Instance, comments );
			return new SfsStatementTermination( kind,
				ref metadata );
		}

        [ExcludeFromCodeCoverage]
        public SfsTextArgument TextArgument( string value, Comments comments = default(Comments))
        {
            var metadata = Emit.CreateEmitMetadata(SfsLanguageServices.Instance, comments );
			return new SfsTextArgument( value,
				ref metadata );
		}

        /// <summary>
        /// The private constructor blocks outside construction, so Instance stays the only SfsEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private SfsEmit()
        {
        }
	}
}
