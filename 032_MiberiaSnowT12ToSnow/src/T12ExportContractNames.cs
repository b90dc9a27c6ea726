// Written for this build: some replacers of this part name their MEF contract through these constants,
// which the first commit does not hold; each is the contract the Teradata-to-Snowflake replacers are
// exported under ("T12->SqlSnow", the contract T12ToSnowOrchestrator runs).
namespace Miberia.Snow.T12ToSnow;

public static class ExportConstants
{
    public const string ToSqlSnowContractName = "T12->SqlSnow";
}

public static class T12ToSnowChain
{
    public const string TdTransformations = "T12->SqlSnow";
}

public static class WellKnown
{
    public static class AstDelegate
    {
        public const string T12_sqlSnow = "T12->SqlSnow";
    }
}
