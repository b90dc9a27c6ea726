/*
 * Registers Oracle package bodies as parametrizable statements during preprocessing, keyed by the
 * package name read from the body's package start, and runs this delegate at low priority.
 */
namespace Miberia.Snow.OraToSnow;

using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Binding;
using Miberia.Snow.Constants;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraCreatePackageBodyBinding : ParametrizableStatement<OraCreatePackageBody, OraPreprocessContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Low;

    protected override AnsiSql.AST.ISqlName GetSymbolKey(OraCreatePackageBody node)
        => node.PackageStart.GetPackageName();
}
