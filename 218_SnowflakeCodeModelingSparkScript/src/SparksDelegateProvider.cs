// Added: SparksDelegateProvider<TContext>, the base of SparksPrettyPrinterDelegateProvider, is used by the first
// commit but not held by it; written from that caller (its constructor only) on the pattern of 048's PgsDelegateProvider.
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.CodeModeling.Spark.Script.AST;

/// <summary>The delegate provider of the Spark script language: no Spark script kind has hooks of its own,
/// so the walk passes on to the children of its nodes.</summary>
public abstract class SparksDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    protected SparksDelegateProvider()
        : base(SparksLanguageServices.Instance)
    { }

    protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request) => null;
}
