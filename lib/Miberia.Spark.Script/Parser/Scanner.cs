// Added: the scanner of the Spark script parser (not in the first commit), which 208's Databricks scanner
// extends: the Hive script scanner (159), with the keyword table kept per type in literalKinds0, which the
// Databricks scanner starts its own table from.
using System.Collections.Immutable;
using System.Threading;
using Buffer = Zenletia.Parsers.Coco.Buffer;

namespace Miberia.Spark.Script.Parser;

public class Scanner : Miberia.Hv.Script.Parser.Scanner
{
    /// <summary>The keyword table of this scanner type, built once.</summary>
    protected static ImmutableDictionary<string, int> literalKinds0;

    public Scanner(Buffer buffer)
        : base(buffer)
    {
    }

    protected override void InitLiterals()
    {
        if (literalKinds is null)
        {
            if (literalKinds0 is null)
            {
                var builder = ImmutableDictionary.CreateBuilder<string, int>(System.StringComparer.OrdinalIgnoreCase);
                SetupLiterals(builder);
                Interlocked.CompareExchange(ref literalKinds0, builder.ToImmutable(), null);
            }
            literalKinds = literalKinds0;
        }
    }
}
