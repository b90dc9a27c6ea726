// Added: SparksLanguageServices' Instance and InitToken, assigned by its static constructor and read by the nodes,
// the pretty printer and 219's parser, but not held by the first commit; written as the Hive script twin's (176).
using Zenletia.Common;

namespace Snowflake.CodeModeling.Spark.Script.AST;

public partial class SparksLanguageServices
{
    internal static SparksLanguageServices Instance;
    internal static Nil InitToken;
}
