/*
 * Maps an Oracle TIMESTAMP node that carries a local or plain time zone clause to a Snowflake
 * timestamp type with the given precision. Any other timestamp node is returned unchanged.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;
using Miberia.Ora.Script.Ast;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
	[Export(typeof(LocalTimeZoneTransformation))]
	public class LocalTimeZoneTransformation
	{
		public SqlDateTime GetTimestampTimezoneNode(SqlTimestamp node, SqlDataTypeSize? precision = null)
		{
			var result = SfEmit.Instance;

			// A set Local marker selects TIMESTAMP_LTZ. Without it the result is TIMESTAMP_TZ.
			// Without any time zone clause the original node is kept.
			if (node.WithWithoutTimeZone.Value is OraWithLocalTimeZone isLocalTimeZone)
			{
				if (isLocalTimeZone.Local.HasValue)
				{
					return SqlEmit.Instance.TimestampLTZ(precision);
				}

				return result.TimestampTZ(precision);
			}

			return node;
		}
	}
}
