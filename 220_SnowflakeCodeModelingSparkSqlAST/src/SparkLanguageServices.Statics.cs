// Added: SparkLanguageServices' Instance and InitToken, assigned by its static constructor and read by the nodes,
// the pretty printer and 221's parser, but not held by the first commit; declared as 062's SparkLanguageServices does.
using Zenletia.Common;

namespace Snowflake.CodeModeling.Spark.Sql.AST;

public partial class SparkLanguageServices
{
    public static SparkLanguageServices Instance;
    internal static Nil InitToken;
}
