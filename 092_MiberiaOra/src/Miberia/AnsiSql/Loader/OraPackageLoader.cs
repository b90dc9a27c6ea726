/*
 * Binds the shared package loading of OraBasePackageLoader to package specifications, reusing any
 * package symbol already registered under the key.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.Loader;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.Loader
{
	[Export(NamedDelegateClassification.FullSemanticAnalysis, typeof(IExtensibleAstDelegate))]
	public class OraPackageLoader : OraBasePackageLoader<OraCreatePackage>
	{

	}
}
