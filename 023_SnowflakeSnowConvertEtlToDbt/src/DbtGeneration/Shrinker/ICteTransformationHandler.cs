using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Dbt;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Shrinker;

/// <summary>
/// Handles CTE-friendly transformation of a dbt artifact into a set of AST
/// nodes suitable for flattening inside a parent CTE.
/// </summary>
public interface ICteTransformationHandler
{
   /// <summary>
   /// Human-readable identifier for diagnostics and logging.
   /// </summary>
   string Name { get; }

   /// <summary>
   /// Determines whether this handler can transform the given SQL CTE/Model.
   /// Must mutate the SQL inline to conform with the new context if applicable.
   ///
   /// Examples:
   ///     - SELECT * FROM &lt;model&gt; -> SELECT * FROM &lt;model&gt;__shrink_01
   /// </summary>
   /// <param name="cte">The SQL CTE being processed</param>
   bool IsApplicable(SqlCommonTableExpression cte, CteTransformationContext context);

   /// <summary>
   /// Transforms the artifact into a collection of AST nodes, such as CTEs or supplemental statements.
   /// </summary>
   /// <param name="cte">The SQL CTE being processed</param>
   /// <param name="context">Provides a context containing both the artifact and the formatted name</param>
   SqlCommonTableExpression Apply(SqlCommonTableExpression cte, CteTransformationContext context);
}
