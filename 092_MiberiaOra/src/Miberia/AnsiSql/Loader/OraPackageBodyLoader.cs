/*
 * Binds the shared package loading of OraBasePackageLoader to package bodies, merging into an
 * already registered package symbol when one exists.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.Loader;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.Loader
{
	[Export(NamedDelegateClassification.FullSemanticAnalysis, typeof(IExtensibleAstDelegate))]
	public class OraPackageBodyLoader : OraBasePackageLoader<OraCreatePackageBody>
	{

	}
}
