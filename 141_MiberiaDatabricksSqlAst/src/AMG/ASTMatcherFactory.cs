using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Atom = Zenletia.Common.AST.Atom;
using Miberia.Databricks.Sql.Ast;
using Miberia.Hv.Sql.Ast;
using Miberia.AnsiSql.AST;
using OptionMatcher = Zenletia.Common.Tools.Matching.OptionMatcher;

namespace Miberia.Databricks.Sql.Ast.AMG
{
    /// <summary>
    /// A Factory of AST objects.
    /// This factory may change some properties to create different kind of Matchers.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class ASTMatcherFactory
    {
        /// <summary>
        /// Crates a new matcher instance of DbxStat
        /// </summary>
        public virtual IMatcher CreateDbxStatMatcher(IMatcher StatPropMatcher, OptionMatcher SemicolonPropMatcher)
        {
            // Subclasses can override this to return a different DbxStat matcher while keeping the
            // same two inputs.
            return new MatcherProcessor.DbxStatMatcher(
                StatPropMatcher,
                SemicolonPropMatcher
            );
        }

        /// <summary>
        /// Crates a new matcher instance of DbxDeltaTableReference
        /// </summary>
        public virtual IMatcher CreateDbxDeltaTableReferenceMatcher(IMatcher TableOrQueryPropMatcher, IMatcher VersionOrTimestampPropMatcher, IMatcher VersionExpressionPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.ISqlTableFactorOption> OptionsPropMatcher)
        {
            // Argument order must match the matcher constructor: TableOrQuery, VersionOrTimestamp,
            // VersionExpression, Options.
            return new MatcherProcessor.DbxDeltaTableReferenceMatcher(
                TableOrQueryPropMatcher,
                VersionOrTimestampPropMatcher,
                VersionExpressionPropMatcher,
                OptionsPropMatcher
            );
        }
    }
}
