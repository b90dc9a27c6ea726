/*
 * Builds Sparks syntax nodes through one shared factory object, SparksEmit.Instance, because the
 * constructor is private. Leaf factories such as Ident or Punctuator take
 * SparksLanguageServices.Instance and the caller's Comments, turn them into EmitMetadata through
 * CreateEmitMetadata, and pass that into the node constructor. Statement and unit factories
 * resolve their optional arguments to concrete values first. They then hand off to internal Create
 * methods, which pick a node constructor depending on whether the node has any content.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.CodeModeling.Spark.Script.AST
{
    public class SparksEmit: Emit
    {
        /// <summary>
        /// Used when a caller passes null for semicolon to EmptyStat or to StatWithTermination
        /// respectively; a non-null argument always takes precedence over it.
        /// </summary>
        private Boolean emptyStatSemicolonDefaultValue;
        private Boolean statWithTerminationSemicolonDefaultValue;

        /// <summary>
        /// When semicolon resolves to true, the semicolon punctuator is built with the given
        /// comments, so the comments attach to that token. When it resolves to false, the result
        /// holds an empty option and the comments argument is not used.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SparksEmptyStat EmptyStat(Boolean? semicolon = null, Comments comments = default(Comments))
        => CreateEmptyStat((semicolon == null ? this.emptyStatSemicolonDefaultValue : semicolon.Value)
                    ? Instance.Punctuator(Snowflake.CodeModeling.Spark.Script.AST.Punctuator.Semicolon, comments)
                    : Option<SparksPunctuator>.Empty);
        [ExcludeFromCodeCoverage]
        internal SparksEmptyStat CreateEmptyStat(
                        Option<SparksPunctuator> semicolon)
        {
            // A stat with no semicolon gets an explicit default LocationInfo through the ref
            // constructor. A stat with a semicolon uses the constructor that takes no location.
            if (!semicolon.HasValue) 
				{ var location = default(LocationInfo); return new SparksEmptyStat(semicolon, ref location); }
            else
                return new SparksEmptyStat(semicolon);
        }
        /// <summary>
        /// Wraps an existing top-level element. As in EmptyStat, a null semicolon falls back to the
        /// field default, and the comments go only onto the semicolon token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SparksStatWithTermination StatWithTermination(ITopLevelElement stat, Boolean? semicolon = null, Comments comments = default(Comments))
        => CreateStatWithTermination(stat,
                        (semicolon == null ? this.statWithTerminationSemicolonDefaultValue : semicolon.Value)
            ? Instance.Punctuator(Snowflake.CodeModeling.Spark.Script.AST.Punctuator.Semicolon, comments)
                    : Option<SparksPunctuator>.Empty);
        [ExcludeFromCodeCoverage]
        internal SparksStatWithTermination CreateStatWithTermination(
                        ITopLevelElement stat,
                        Option<SparksPunctuator> semicolon)
            => new SparksStatWithTermination(stat, semicolon);
        /// <summary>
        /// A null stats argument becomes Sequence.Empty, so calling Unit() with no argument reaches
        /// the empty branch of CreateUnit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SparksUnit Unit(Sequence<SparksStat> stats = null)
        => CreateUnit(stats is null ? Sequence<SparksStat>.Empty : stats);
        [ExcludeFromCodeCoverage]
        internal SparksUnit CreateUnit(
                        Sequence<SparksStat> stats)
        {
            // An empty unit is built with a default LocationInfo passed by reference; a non-empty
            // unit uses the other constructor.
            if (stats.IsEmpty) 
				{ var location = default(LocationInfo); return new SparksUnit(stats, ref location); }
            else
                return new SparksUnit(stats);
        }
        /// <summary>
        /// Starts from default(Comments) and adds the four placements; the overload below also
        /// passes atomText to Add.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Comments Comments(Sequence<IComment> above = null, Sequence<IComment> left = null, Sequence<IComment> right = null, Sequence<IComment> below = null)
            => default(Comments).Add(above, left, right, below);
        [ExcludeFromCodeCoverage]
        public Comments Comments(String atomText, Sequence<IComment> above = null, Sequence<IComment> left = null, Sequence<IComment> right = null, Sequence<IComment> below = null)
            => default(Comments).Add(atomText, above, left, right, below);

        [ExcludeFromCodeCoverage]
        public SparksComma Comma(Comments comments = default(Comments))
        {
            // CreateEmitMetadata fills the out local x, and its result is passed by reference into
            // the node constructor. Ident, Keyword, Literal, Operator and Punctuator below follow
            // the same steps.
            SparksLanguageServices languageServices = SparksLanguageServices.Instance;
            return new SparksComma(
                            ref CreateEmitMetadata(languageServices, comments, out EmitMetadata x));
        }
        [ExcludeFromCodeCoverage]
        public SparksIdent Ident(String text, Comments comments = default(Comments))
        {
            SparksLanguageServices languageServices = SparksLanguageServices.Instance;
            return new SparksIdent(text,
                            ref CreateEmitMetadata(languageServices, comments, out EmitMetadata x));
        }
        [ExcludeFromCodeCoverage]
        public SparksKeyword Keyword(Keyword kind, Comments comments = default(Comments))
        {
            SparksLanguageServices languageServices = SparksLanguageServices.Instance;
            return new SparksKeyword(kind,
                            ref CreateEmitMetadata(languageServices, comments, out EmitMetadata x));
        }
        [ExcludeFromCodeCoverage]
        public SparksLiteral Literal(String text, LiteralKind kind, Comments comments = default(Comments))
        {
            SparksLanguageServices languageServices = SparksLanguageServices.Instance;
            return new SparksLiteral(text, kind,
                            ref CreateEmitMetadata(languageServices, comments, out EmitMetadata x));
        }
        [ExcludeFromCodeCoverage]
        public SparksOperator Operator(Operator kind, Comments comments = default(Comments))
        {
            SparksLanguageServices languageServices = SparksLanguageServices.Instance;
            return new SparksOperator(kind,
                            ref CreateEmitMetadata(languageServices, comments, out EmitMetadata x));
        }
        [ExcludeFromCodeCoverage]
        public SparksPunctuator Punctuator(Punctuator kind, Comments comments = default(Comments))
        {
            SparksLanguageServices languageServices = SparksLanguageServices.Instance;
            return new SparksPunctuator(kind,
                            ref CreateEmitMetadata(languageServices, comments, out EmitMetadata x));
        }

        [ExcludeFromCodeCoverage]
        private SparksEmit()
        {
        }

        /// <summary>
        /// The only instance, since the constructor is private. EmptyStat and StatWithTermination
        /// call Instance.Punctuator to build their semicolons.
        /// </summary>
        public static readonly SparksEmit Instance = new SparksEmit();
    }
}
