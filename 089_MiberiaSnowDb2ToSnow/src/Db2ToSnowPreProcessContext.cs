/*
 * The DB2 pre-processing context plugs in the DB2 type solver, the shared DB2 binding manager and
 * a DB2 list of aggregate function names. It also holds the labeled blocks that the binding
 * manager reads to treat LABEL.NAME as a local reference. SYSIBM.SYSDUMMY1 is recognized as the
 * dummy table, either through the symbol table or by bare name.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.DB2.SymbolTable;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.Db2ToSnow
{
	/// <summary>
	/// Represent a translation context that includes information global to all the code
	/// being processed, like the root node and visitation state.
	/// </summary>
	public class Db2ToSnowPreProcessContext : PreProcessContext
	{
		public override AnsiTypeSolver TypeSolver { get; set; } = Db2TypeSolver.Instance;

		/// Additional information on current block lables key is the block name and value is label name.
		public Dictionary<string, List<string>> LabelBlocks { get; set; } = [];

		/// <summary>
		/// The set compares with OrdinalIgnoreCase, so "sum", "Sum" and "SUM" all match.
		/// </summary>
		public override HashSet<string> AggregateFunctionsInventory { get; set; } =
		new(StringComparer.OrdinalIgnoreCase)
		{
      "ARRAY_AGG",
      "AVG",
      "CORRELATION",
      "COUNT",
      "COUNT_BIG",
      "COVARIANCE",
      "COVARIANCE_SAMP",
      "CUME_DIST",
      "GROUPING",
      "LISTAGG",
      "MAX",
      "MEDIAN",
      "MIN",
      "PERCENTILE_CONT",
      "PERCENTILE_DISC",
      "PERCENT_RANK",
      "REGR_AVGX",
      "REGR_AVGY",
      "REGR_COUNT",
      "REGR_INTERCEPT",
      "REGR_R2",
      "REGR_SLOPE",
      "REGR_SXX",
      "REGR_SXY",
      "REGR_SYY",
      "STDDEV",
      "STDDEV_POP",
      "STDDEV_SAMP",
      "SUM",
      "VAR_POP",
      "VAR_SAMP",
      "VARIANCE",
      "VARIANCE_POP",
      "VARIANCE_SAMP",
      "XMLAGG",
      "XMLGROUP"
		};

		public Db2ToSnowPreProcessContext():base(e: null, bindingManager: Db2BindingManager.Instance) { }

		public override bool IsDummyTable(ISqlName tableReference)
		{
			// With no name or no symbol resolver there is nothing to look up, so the table is not
			// treated as a dummy.
			if (tableReference == null || SymbolResolver == null)
			{
				return false;
			}
			
			var tableName = tableReference.GetName(NameFormat.CaseInsensitive);
			ITableSymbol symbol = SymbolResolver.GetSymbol<ITableSymbol>(tableName);
			// Only a built-in symbol whose schema is SYSIBM, in any case, qualifies. A user table
			// named SYSDUMMY1 in another schema returns false.
			if (symbol != null && symbol.IsBuiltInElement
			&& symbol.SchemaName != null && symbol.SchemaName.Equals("SYSIBM", StringComparison.OrdinalIgnoreCase))
			{
				return symbol.ObjectName.Equals("SYSDUMMY1", StringComparison.OrdinalIgnoreCase);
			}

			return false;
		}

		/// <summary>
		/// Checks the bare name alone, ignoring case and without any schema, unlike IsDummyTable.
		/// </summary>
		protected override bool IsDummyTableName(string tableName)
		{
			return tableName.Equals("SYSDUMMY1", StringComparison.OrdinalIgnoreCase);
		}
	}
}
