// Written for this build: the first commit's Hive replacers export themselves under
// Miberia.Snow.Constants.ExtensionPoint.<Dialect>.Name, which it does not hold; the names are the contract names
// the other Hive replacers write as literals ("Hv->Snow", "Spark->Snow", "Dbx->Snow").
using Miberia.Snow.Constants.Contracts;

namespace Miberia.Snow.Constants;

public static class ExtensionPoint
{
    public static class Hv
    {
        public const string Name = HvContractNames.HvToSnow;
    }

    public static class Spark
    {
        public const string Name = SparkContractNames.SparkToSnow;
    }

    public static class Dbx
    {
        public const string Name = DbxContractNames.DbxToSnow;
    }
}
