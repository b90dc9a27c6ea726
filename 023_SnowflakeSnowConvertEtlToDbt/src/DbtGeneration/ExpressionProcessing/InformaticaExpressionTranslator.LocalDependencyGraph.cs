using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.InfExpr.AST;
using Snowflake.SnowConvert.InfExpr.Parser;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.ExpressionProcessing;

/// <summary>
/// Translates Informatica expressions to SQL expression nodes.
/// </summary>
public partial class InformaticaExpressionTranslator
{

    /// <summary>
    /// Function call transformer delegate for uniform function handling.
    /// </summary>
    private delegate SqlExpr FunctionCallTransformer(
        InfExprCall call,
        TranslationContext ctx
    );

    private enum TruncArgumentKind { NotDate, DayTruncatable, TimeOnly, StringTyped }

    /// <summary>
    /// Context for expression translation
    /// </summary>
    public partial class TranslationContext
    {
        /// <summary>
        /// Builds a dependency graph just for local variable names.
        /// Key: LocalName (e.g., "v_NEW_LIMIT")
        /// Value: Set of other LocalNames this depends on (e.g., { "v_DEFAULT_LIMIT" })
        /// </summary>
        public static Dictionary<string, HashSet<string>> BuildLocalDependencyGraph(IEnumerable<Column> currentColumns)
        {
            // Keys are compared case-insensitively, so "v_X" and "V_X" name the same local. Locals
            // with no local dependencies get no entry at all.
            var localDependencies = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);

            // Collect all local variable names
            var allLocalNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // The first pass gathers every local name before any expression is scanned, so a
            // reference to a local declared later in the column list is still recognized.
            foreach (var col in currentColumns)
            {
                if (col is ColumnExpression colExpr && colExpr.IsLocal)
                {
                    allLocalNames.Add(colExpr.Name);
                }
            }

            // Process each local variable ONE BY ONE to get accurate per-variable dependencies
            // (processing them all together causes cross-contamination)
            var parser = new InfExprParser();

            foreach (var col in currentColumns)
            {
                // Only local variables are analyzed; output and input ports neither get entries
                // nor count as dependencies.
                if (col is not ColumnExpression colExpr || !colExpr.IsLocal)
                    continue;

                if (string.IsNullOrWhiteSpace(colExpr.Expression))
                    continue;

                try
                {
                    // Parse THIS variable's expression
                    var infAst = parser.ParseExpr(colExpr.Expression, CancellationToken.None);
                    // A null parse result is treated like a failed parse: the local is left out of
                    // the graph.
                    if (infAst == null) continue;

                    // Collect dependencies for just this one expression
                    var dependencies = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    var searcher = new Searcher();

                    searcher.Spec = Spec.New<InfExprIdAccess>(idAccess =>
                    {
                        var id = idAccess.Id.Text;
                        // Only identifiers that name a known local count, so column and port
                        // references are ignored here.
                        if (allLocalNames.Contains(id))
                        {
                            dependencies.Add(id);
                        }
                    });

                    // A fresh searcher and set per expression keep each local's dependencies
                    // separate from the others.
                    searcher.Execute(infAst, Zenletia.Common.Visitor.Traversal.PreOrder);

                    // Store dependencies for THIS variable only
                    if (dependencies.Count > 0)
                    {
                        // A self-reference is kept as an entry, so a local that reads its own
                        // previous value depends on itself.
                        localDependencies[colExpr.Name] = dependencies;
                    }
                }
                catch
                {
                    // If parsing fails, skip this expression
                    continue;
                }
            }

            return localDependencies;
        }

    }
}
