using System.Linq;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.SparkSnowCommon.Utils;

public static class SourceUtils
{
    /// <summary>
    /// Scala, JSON and Python sources count as fatal only on a missing or error root, or a lone
    /// error statement; other sources with no root are not fatal, otherwise any recorded error is
    /// fatal.
    /// </summary>
    public static bool HasFatalErrors(this IAstSource source)
    {
        // We're assuming that Scala.AST can only detect big errors, not just minor ones (like when we have an error node inside a class or an object) at the TopStat level
        if(source is SclSource or JsonSource or PySource)
        {
            return source.Root == null || source.Root.IsError || IsUnitWithJustOneErrorNode(source);
        }
        else if(source.Root == null)
        {
            return false;
        }
        return source.Root == null || source.Root.IsError || source.Errors.Any();
    }

    private static bool IsUnitWithJustOneErrorNode(IAstSource source)
    {
        // Matches exactly one package-less script whose single template statement is an error, so
        // the whole unit parsed to nothing usable.
        if (source is SclSource sslSource &&
            sslSource.Root is SclUnit unit &&
            unit.Packages.Count == 0 &&
            unit.Definitions.HasValue &&
            !unit.Definitions.Value.IsError &&
            unit.Definitions.Value.TopStats.Count == 1 &&
            unit.Definitions.Value.TopStats[0] is SclTopStatScript sclTopStatScript &&
            !sclTopStatScript.IsError &&
            sclTopStatScript.TemplateStats.Count == 1 &&
            sclTopStatScript.TemplateStats[0].IsError)
        {
            return true;
        }
        return false;
    }
}
