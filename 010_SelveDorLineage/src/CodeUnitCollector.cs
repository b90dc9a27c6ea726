/*
 * Caller collector exported to the Lineage group for every referencing SQL element; it takes kind
 * and name straight from the node, and composition supplies the optional relation handler and ETL
 * sources path.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace SelveDor.Lineage
{
	[Export("Lineage", typeof(IExtensibleAstDelegate))]
	public class CodeUnitCollector : CallerObjectCollector<ISqlReferencingElement>
	{
		public override int Priority => 0;

		[ImportingConstructor]
		public CodeUnitCollector(
			[Import(AllowDefault = true)] ICodeUnitRelationHandler dependencyHandler,
			[Import("EtlReplatformSourcesPath", AllowDefault = true)] string etlReplatformPath) : base(dependencyHandler)
		{
			// Null when no matching export exists, which turns off ETL process detection in the
			// base.
			EtlReplatformPath = etlReplatformPath;
		}

		protected override ElementKind? GetType(ISqlReferencingElement node, ILineageContext ctx)
		{
			return node.GetElementKind();
		}

		protected override ISqlName GetName(ISqlReferencingElement node, ILineageContext ctx)
		{
			return node.GetName();
		}
	}
}
