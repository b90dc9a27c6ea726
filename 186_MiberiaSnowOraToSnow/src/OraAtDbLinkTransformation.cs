/*
 * Rewrites Oracle object@dblink references, dropping the link part and qualifying the object with
 * the target schema and an optional custom database. It also looks up the link's symbol to collect
 * its user, password and connection string.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.OraToSnow
{
	[Export(typeof(IOraAtDbLinkTransformation))]
	public class OraAtDbLinkTransformation : IOraAtDbLinkTransformation
	{
		private readonly IAssessmentSourceCalculator sourceCalculator;

		[ImportingConstructor]
		public OraAtDbLinkTransformation(IAssessmentSourceCalculator sourceCalculator)
		{
			this.sourceCalculator = sourceCalculator;
		}

		public SqlName GetNewSqlName(OraAtDbLinkName atDbLinkName, OraToSnowContext ctx)
		{
			// A null custom database name is normalized to an empty string before it reaches
			// OraNameProvider.
			var customDatabaseName = string.IsNullOrEmpty(ctx.CustomDatabaseName) ? string.Empty : ctx.CustomDatabaseName;

			var nameProvider = new OraNameProvider(OraNameProvider.GetSchemaName(atDbLinkName.Left, ctx), customDatabaseName, string.Empty, ctx.UseExistingNameQualification, this.sourceCalculator);
			// Only the object part before the @ is renamed, so the link itself is left out of the
			// new name.
			return nameProvider.GetNewName(atDbLinkName.Left);
		}

		public DatabaseLinkInformation GetDbLinkInformation(SqlName dbLinkName, OraToSnowContext ctx)
		{
			var dbLinkNameFlat = dbLinkName.GetName(NameFormat.Flat);
			// The lookup uses the flattened name. If no symbol is found, the returned information
			// keeps that name but has null user, password and connection string.
			var dblink = ctx.SymbolResolver.GetSymbol<IOraDbLinkSymbol>(dbLinkNameFlat);

			return new DatabaseLinkInformation(dbLinkNameFlat, dblink?.UserName, dblink?.UserPassword, dblink?.ConnectionString);
		}
	}
}
