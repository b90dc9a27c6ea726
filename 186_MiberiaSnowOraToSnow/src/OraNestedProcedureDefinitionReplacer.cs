/*
 * The shared nested procedure definition replacer is exported for Oracle-to-Snowflake conversion
 * with the Oracle data type mapper and an out-parameter helper supplied through composition. All
 * replacement behaviour is inherited.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.AnsiToSnow.NestedProcedure;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
	[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
	public class OraNestedProcedureDefinitionReplacer
		: SqlNestedProcedureDefinitionReplacer
	{
		/// <summary>
		/// AllowDefault leaves the mapper null when no matching export is found, and the
		/// constructor's helper import behaves the same way.
		/// </summary>
		[Import("Ora->Snow", AllowDefault = true)]
		protected override ISqlDataTypeMapper DataTypeMapper { get; set; }

		[ImportingConstructor]
		public OraNestedProcedureDefinitionReplacer([Import(AllowDefault = true)] IOutParameterHelper outParameterHelper)
			: base(outParameterHelper) { }
	}
}
