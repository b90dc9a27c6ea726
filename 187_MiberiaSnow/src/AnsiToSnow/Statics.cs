// Written for this build: the first commit uses Miberia.Snow.Constants.Statics (the MEF contract names under
// which the shared ANSI replacers are exported to each dialect converter) but does not hold it. The values are
// the contract names the converters import their IExtensibleAstDelegate rules under (ImportMany("X->Snow")).
using Miberia.Snow.Constants.Contracts;

namespace Miberia.Snow.Constants;

public static class Statics
{
    public const string AnsiToSnowExportKey = AnsiContractNames.AnsiToSnow;
    public const string BqToSnowExportKey = BQContractNames.BQToSnow;
    public const string Db2ToSnowExportKey = Db2ContractNames.Db2ToSnow;
    public const string DbxToSnowExportKey = DbxContractNames.DbxToSnow;
    public const string GpToSnowExportKey = GPContractNames.GPToSnow;
    public const string HvToSnowExportKey = HvContractNames.HvToSnow;
    public const string NzToSnowExportKey = NzContractNames.NzToSnow;
    public const string OraToSnowExportKey = "Ora->Snow";
    public const string PgToSnowExportKey = PgContractNames.PgToSnow;
    public const string RsToSnowExportKey = RSContractNames.RSToSnow;
    public const string SparkToSnowExportKey = SparkContractNames.SparkToSnow;
    public const string SyToSnowExportKey = SyContractNames.SyToSnow;
    public const string T12ToSqlSnowExportKey = "T12->SqlSnow";
    public const string TSqlToSnowExportKey = TSqlContractNames.TSqlToSnow;
    public const string VtToSnowExportKey = VtContractNames.VtToSnow;
}
