 /*
  * Maps the Spark SHORT simple type to Snowflake INT, registered for both Dbx->Snow and
  * Spark->Snow. A node qualifies only when its type name equals "SHORT" exactly, and it is then
  * replaced by an INT type without any parameters.
  */
 using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Spark.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
namespace Miberia.Snow.SparkToSnow;

[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
public class SparkShortTypeReplacer : SingleReplaceAstDelegate<SqlSimpleDataType, SqlSimpleDataType, ToSnowContext>
{
    private const string Short = "SHORT";

    protected override bool IsApplicable(SqlSimpleDataType node, ToSnowContext context)
    {
        // Equals is an ordinal comparison, so only the exact text "SHORT" matches.
        return node.GetTypeName().Equals(Short);
    }
    protected override SqlSimpleDataType NewNode(SqlSimpleDataType node, ToSnowContext ctx)
    {
        // The null second argument builds INT without any parameters.
        return Sql.SimpleDataType(
                    Sql.TypeAliasKeyword(SqlTypeAlias.INT),
                    null);
    }
}
