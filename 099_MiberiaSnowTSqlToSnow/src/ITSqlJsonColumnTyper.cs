using Miberia.AnsiSql.AST;

using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.TSqlToSnow;

// The typing decisions shared by the JSON transformations.
public interface ITSqlJsonColumnTyper
{
    // One JSON-side column for a converted SQL type. asJson marks a structured source
    // value; path is the explicit json path, if any.
    TestbedJsonColumn Column(
        string name,
        string path,
        SqlDataType type,
        bool asJson,
        TSqlJsonColumnTypeContext typing);

    // The conversion applied when a JSON number is read into the converted target type.
    TestbedJsonConversion NumberConversion(SqlDataType target, TSqlJsonColumnTypeContext typing);
}
