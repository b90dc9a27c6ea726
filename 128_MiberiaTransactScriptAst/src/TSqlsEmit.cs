/*
 * Single factory that builds T-SQL script tree nodes. Each public method accepts optional
 * arguments, turns null sequences into empty ones or wraps a possibly null termination in an
 * Option, and then hands off to an internal Create method; node code such as TSqlsUnit.Copy and
 * Replace calls those Create methods directly. A Create method uses a node constructor that takes
 * a freshly constructed LocationInfo by ref when the node would hold no content, and a
 * location-free constructor otherwise. The token methods attach comments through
 * CreateEmitMetadata with TSqlsLanguageServices.Instance.
 */
using System.Linq;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using SnowFlake.Common.Script.Ast;
using Miberia.Transact.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Nil = Zenletia.Common.Nil;
using Option = Zenletia.Common.AST.Option;

namespace Miberia.Transact.Script.Ast
{
    /// <summary>Defines methods for generating compiler sub-tree
    /// nodes, and for protecting compiler sub-trees from modification.
    /// </summary>
    /// <remarks>The methods of Emit are used by parsers and passes
    /// for AST node creation and transformation.</remarks>
    public class TSqlsEmit : Emit
    {
        [ExcludeFromCodeCoverage]
        public TSqlsBatch Batch(
            Sequence<IScriptStat> statements = null,
            Sequence<TSqlsGo> go = null
            )
        {
            // Null becomes the empty sequence, so CreateBatch never receives null; calling Batch()
            // with no arguments leads to the empty branch below.
            return CreateBatch(statements == null ? Sequence<IScriptStat>.Empty : statements,
                               go == null ? Sequence<TSqlsGo>.Empty : go
                               );
        }

        [ExcludeFromCodeCoverage]
        internal TSqlsBatch CreateBatch(
            Sequence<IScriptStat> statements,
            Sequence<TSqlsGo> go
            )
        {
            // This branch runs only when both sequences are empty; a single statement or a single
            // GO is enough to take the other constructor.
            if (statements.IsEmpty && go.IsEmpty)
            {
                LocationInfo location = new LocationInfo();
                return new TSqlsBatch(statements, go, ref location);
            }
            else
            {
                return new TSqlsBatch(statements, go);
            }
        }
        [ExcludeFromCodeCoverage]
        public TSqlsEmptyStat EmptyStat(
            TSqlsStatementTermination termination = null
            )
        {
            // Option.New wraps the termination, which may be null, and CreateEmptyStat branches on
            // the HasValue of the result.
            return CreateEmptyStat(Option.New(termination));
        }

        [ExcludeFromCodeCoverage]
        internal TSqlsEmptyStat CreateEmptyStat(
            Option<TSqlsStatementTermination> termination
            )
        {
            // With no termination the statement has no content, so it gets a default LocationInfo
            // by ref.
            if (termination.HasValue == false)
            {
                LocationInfo location = new LocationInfo();
                return new TSqlsEmptyStat(termination, ref location);
            }
            else
            {
                return new TSqlsEmptyStat(termination);
            }
        }
        [ExcludeFromCodeCoverage]
        public TSqlsGo Go(
            Comments comments = default
            )
        {
            // A GO node is built around one Go keyword token, and the given comments go onto that
            // keyword.
            return CreateGo(Instance.Keyword(Miberia.Transact.Script.Ast.Keyword.Go, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TSqlsGo CreateGo(
            TSqlsKeyword go
            )
        {
            return new TSqlsGo(go);
        }
        [ExcludeFromCodeCoverage]
        public TSqlsStat Stat(
            IScriptTopLevelElement statement,
            TSqlsStatementTermination termination = null
            )
        {
            // Only the termination is made optional; the statement is passed on as it is.
            return CreateStat(statement, Option.New(termination));
        }

        [ExcludeFromCodeCoverage]
        internal TSqlsStat CreateStat(
            IScriptTopLevelElement statement,
            Option<TSqlsStatementTermination> termination
            )
        {
            return new TSqlsStat(statement, termination);
        }
        [ExcludeFromCodeCoverage]
        public TSqlsUnit Unit(
            Sequence<TSqlsBatch> batches = null
            )
        {
            // Same null-to-empty rule as Batch, which leaves the null check in TSqlsUnit for
            // direct callers of CreateUnit.
            return CreateUnit(batches == null ? Sequence<TSqlsBatch>.Empty : batches);
        }

        [ExcludeFromCodeCoverage]
        internal TSqlsUnit CreateUnit(
            Sequence<TSqlsBatch> batches
            )
        {
            // A unit with no batches gets a default LocationInfo; both constructors still run
            // TSqlsUnit's member validation.
            if (batches.IsEmpty)
            {
                LocationInfo location = new LocationInfo();
                return new TSqlsUnit(batches, ref location);
            }
            else
            {
                return new TSqlsUnit(batches);
            }
        }
        [ExcludeFromCodeCoverage]
        public Comments Comments(
            Sequence<IComment> above   = null,
            Sequence<IComment> left    = null,
            Sequence<IComment> right   = null,
            Sequence<IComment> below   = null
            )
        {
            // Starts from default(Comments) and adds the four positions by name; any position left
            // null is passed through to Add as null.
            return default(Comments).Add(
              above: above, left: left, right: right, below: below
            );
        }

        [ExcludeFromCodeCoverage]
        public Comments Comments(
            string           atomText,
            Sequence<IComment> above   = null,
            Sequence<IComment> left    = null,
            Sequence<IComment> right   = null,
            Sequence<IComment> below   = null
            )
        {
            // Same as the overload above, but passes atomText into Add as well.
            return default(Comments).Add(
              atomText,
              above: above, left: left, right: right, below: below
            );
        }

        [ExcludeFromCodeCoverage]
        public TSqlsIdent Ident(string text,
            Comments comments = default
            )
        {
            EmitMetadata info;
            // CreateEmitMetadata fills info, and the reference it returns carries the language
            // services and comments into the token constructor; the Keyword, Punctuator and
            // StatementTermination methods below do the same.
            return new TSqlsIdent(text,
              ref CreateEmitMetadata(TSqlsLanguageServices.Instance, comments, out info)
            );
        }
        [ExcludeFromCodeCoverage]
        public TSqlsKeyword Keyword(global::Miberia.Transact.Script.Ast.Keyword kind,
            Comments comments = default
            )
        {
            EmitMetadata info;
            return new TSqlsKeyword(kind,
              ref CreateEmitMetadata(TSqlsLanguageServices.Instance, comments, out info)
            );
        }
        [ExcludeFromCodeCoverage]
        public TSqlsPunctuator Punctuator(global::Miberia.Transact.Script.Ast.Punctuator kind,
            Comments comments = default
            )
        {
            EmitMetadata info;
            return new TSqlsPunctuator(kind,
              ref CreateEmitMetadata(TSqlsLanguageServices.Instance, comments, out info)
            );
        }
        [ExcludeFromCodeCoverage]
        public TSqlsStatementTermination StatementTermination(global::Miberia.Transact.Script.Ast.StatementTerminationEnum kind,
            Comments comments = default
            )
        {
            EmitMetadata info;
            return new TSqlsStatementTermination(kind,
              ref CreateEmitMetadata(TSqlsLanguageServices.Instance, comments, out info)
            );
        }



        /// <summary>
        /// Private, so Instance is the only object of this class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        TSqlsEmit() { }
        /// <summary>
        /// TSqlsEmit is a singleton class; this is its sole instance,
        /// ready to do AST transformations.
        /// </summary>
        /// <remarks>The singleton property can be used to avoid allocating
        /// extra objects.</remarks>
        public static readonly TSqlsEmit Instance = new TSqlsEmit();

      
    }
}
