/*
 * Builds Sybase script AST nodes through one shared instance, reached as SysEmit.Instance because
 * the constructor is private. Public methods take plain arguments with defaults, turn them into
 * node members and pass them to internal Create methods, which SysUnit's Copy, Replace and Builder
 * also call directly. Optional semicolons become a SysPunctuator built by this same instance.
 * Token nodes get their comments through EmitMetadata built with SysLanguageServices.Instance.
 */
using System.Collections.Immutable;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;

using SnowFlake.Common.Script.Ast;

namespace Miberia.Sybase.Script.Ast
{
    using Zenletia.Common;

    public class SysEmit : Emit
    {
        public static readonly SysEmit Instance = new SysEmit();
        /// <summary>
        /// This field is never assigned in this class, so it stays false, and calling EmptyStat
        /// with semicolon left null produces no semicolon.
        /// </summary>
        bool emptyStatSemicolonDefaultValue;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SysEmptyStat EmptyStat(
            bool? semicolon = null,
            Comments comments = default)
        {
            // The comments are attached to the semicolon punctuator only; when no semicolon is
            // built, the Option is empty and the given comments are not used anywhere.
            return CreateEmptyStat(
                (semicolon ?? emptyStatSemicolonDefaultValue)?
                 Instance.Punctuator(Miberia.Sybase.Script.Ast.Punctuator.Semicolon, comments) : Option<SysPunctuator>.Empty);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SysEmptyStat CreateEmptyStat(
            Option<SysPunctuator> semicolon)
        {
            // With no semicolon the node has no child token, so a new LocationInfo is passed
            // explicitly; with one, the constructor that takes no location is used.
            if (!semicolon.HasValue)
            {
                var sourceRef = new LocationInfo();
                return new SysEmptyStat(
                    semicolon, ref sourceRef);
            }
            else
            {
                return new SysEmptyStat(
                    semicolon);
            }
        }
        /// <summary>
        /// This default is also false, as for EmptyStat, so a null semicolon leaves the statement
        /// without a terminator.
        /// </summary>
        bool statWithTerminationSemicolonDefaultValue;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SysStatWithTermination StatWithTermination(
            IScriptTopLevelElement stat,
            bool? semicolon = null,
            Comments comments = default)
        {
            // The statement is passed through unchanged; only the terminator is optional, and as
            // in EmptyStat the comments go to the semicolon alone.
            return CreateStatWithTermination(
                stat,
                (semicolon ?? statWithTerminationSemicolonDefaultValue)?
                 Instance.Punctuator(Miberia.Sybase.Script.Ast.Punctuator.Semicolon, comments) : Option<SysPunctuator>.Empty);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SysStatWithTermination CreateStatWithTermination(
            IScriptTopLevelElement stat,
            Option<SysPunctuator> semicolon)
        {
            return new SysStatWithTermination(
                stat,
                semicolon);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SysUnit Unit(
            Sequence<Miberia.Transact.Script.Ast.TSqlsBatch> batches = null)
        {
            // Null becomes the empty sequence, so CreateUnit never sees null from here; for
            // example, Unit() yields a unit with no batches, built by the empty branch below.
            return CreateUnit(
                batches == null ? Sequence<Miberia.Transact.Script.Ast.TSqlsBatch>.Empty : batches);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SysUnit CreateUnit(
            Sequence<Miberia.Transact.Script.Ast.TSqlsBatch> batches)
        {
            // An empty batch list gets an explicitly created LocationInfo, as in CreateEmptyStat,
            // while a non-empty list uses the constructor without one; a null list reaches
            // SysUnit's member check and throws ArgumentNullException.
            if (batches.IsEmpty)
            {
                var sourceRef = new LocationInfo();
                return new SysUnit(
                    batches, ref sourceRef);
            }
            else
            {
                return new SysUnit(
                    batches);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Comments Comments(
            Sequence<IComment> above = null,
            Sequence<IComment> left = null,
            Sequence<IComment> right = null,
            Sequence<IComment> below = null)
        {
            // All four position lists are optional and are handed to Add exactly as given, nulls
            // included.
            return new Comments().Add(above, left, right, below);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Comments Comments(
            string atomText,
            Sequence<IComment> above = null,
            Sequence<IComment> left = null,
            Sequence<IComment> right = null,
            Sequence<IComment> below = null)
        {
            return new Comments().Add(atomText, above, left, right, below);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SysComma Comma(
            Comments comments = default)
        {
            // Each token factory starts from a default EmitMetadata, lets CreateEmitMetadata fill
            // it from the language services and comments, and passes the result by reference to
            // the node constructor; the methods below repeat this sequence.
            EmitMetadata emd = default(EmitMetadata);
            return new SysComma(ref CreateEmitMetadata(SysLanguageServices.Instance, comments, ref emd));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SysIdent Ident(
            string text,
            Comments comments = default)
        {
            EmitMetadata emd = default(EmitMetadata);
            return new SysIdent(text, ref CreateEmitMetadata(SysLanguageServices.Instance, comments, ref emd));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SysKeyword Keyword(
            Keyword kind,
            Comments comments = default)
        {
            EmitMetadata emd = default(EmitMetadata);
            return new SysKeyword(kind, ref CreateEmitMetadata(SysLanguageServices.Instance, comments, ref emd));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SysLiteral Literal(
            string text,
            LiteralKind kind,
            Comments comments = default)
        {
            EmitMetadata emd = default(EmitMetadata);
            return new SysLiteral(text, kind, ref CreateEmitMetadata(SysLanguageServices.Instance, comments, ref emd));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SysOperator Operator(
            Operator kind,
            Comments comments = default)
        {
            EmitMetadata emd = default(EmitMetadata);
            return new SysOperator(kind, ref CreateEmitMetadata(SysLanguageServices.Instance, comments, ref emd));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SysPunctuator Punctuator(
            Punctuator kind,
            Comments comments = default)
        {
            EmitMetadata emd = default(EmitMetadata);
            return new SysPunctuator(kind, ref CreateEmitMetadata(SysLanguageServices.Instance, comments, ref emd));
        }

        /// <summary>
        /// Because the constructor is private, Instance is the only SysEmit object.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private SysEmit()
        {
        }
    }
}
