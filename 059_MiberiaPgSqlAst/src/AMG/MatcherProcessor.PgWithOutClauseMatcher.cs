    namespace Miberia.Pg.Sql.Ast.AMG;

    /// <summary>Provides AST match capabilities to match instances of PgWithOutClause.</summary>
    public abstract partial class MatcherProcessor : global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public partial class PgWithOutClauseMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>AMG: Override to append the matchine pattern.</summary>
            public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
            {
                // Prints "(PgWithOutClause _)": the type name and a wildcard binding, with no
                // property sub-patterns, so the pattern names the node type alone.
                builder.Append(value: "(");
                builder.Append(value: "PgWithOutClause");
                builder.Append(value: " ");
                builder.Append(value: "_");
                builder.Append(value: ")");
            }
        }
    }
