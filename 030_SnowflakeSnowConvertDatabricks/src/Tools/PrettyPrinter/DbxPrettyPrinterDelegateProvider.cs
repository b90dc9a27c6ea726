using Zenletia.Common.Tools.PrettyPrinter;
using Snowflake.SnowConvert.Databricks.AST;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Databricks.Tools.PrettyPrinter;

/// <summary>
/// A provider for template delegates to setup a <see cref="DbxPrettyPrinter"/>.
/// For more details see <see cref="DbxDelegateProvider{Ctx}"/>
/// </summary>
public class DbxPrettyPrinterDelegateProvider
    : DbxDelegateProvider<PrettyPrinterContext>
{
    /// <summary>
    /// Needs a public parameterless constructor so that it can be created without arguments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public DbxPrettyPrinterDelegateProvider()
    {
    }
}
