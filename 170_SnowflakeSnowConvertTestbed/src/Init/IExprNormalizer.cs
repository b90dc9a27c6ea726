/*
 * Converts artifact predicate nodes and value expressions into ExprState, with ToExpr and
 * ToExprOrNull as two entry points for predicates.
 */
using Snowflake.SnowConvert.Testbed.Spec.Models;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Init;

internal interface IExprNormalizer
{
    ExprState ToExpr(ArtifactPredicateNode node);

    ExprState ToExprOrNull(ArtifactPredicateNode node);

    ExprState ToValueExprOrNull(ArtifactValueExpression value);
}
