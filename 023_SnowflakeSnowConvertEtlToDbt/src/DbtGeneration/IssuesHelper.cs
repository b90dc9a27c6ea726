// Written from its callers (no file of the first commit holds it): the issue names the dbt translators
// ask IssuesHelper for, each the 012 IssueName entry of the same meaning.
using Miberia.Snow.Issues;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

public static class IssuesHelper
{
    public const IssueName EtlLaggerFunctionCannotDeriveSortOrderName = IssueName.LaggerRowOrderMayBeNondeterministic;
    public const IssueName EtlSectionCounterCumulativeIfName = IssueName.LaggerSectionCounterOrderMayBeNondeterministic;
    public const IssueName EtlOrderInferredFromSourceName = IssueName.LaggerRowOrderInferredFromSource;
    public const IssueName EtlMultiRowAggregationName = IssueName.LaggerAccumulatorStateNotPersisted;
    public const IssueName EtlLocalVariableForwardReferenceName = IssueName.LaggerNonLaggedPortReference;
    public const IssueName GenericChangedOrAddedSimilarBehaviourName = IssueName.LaggerUnsupportedLocalVariable;

    public static class IssueCodes
    {
        public const IssueName DerivedColumnErrorOutput = IssueName.SSISDerivedColumnErrorOutputSplit;
    }
}
