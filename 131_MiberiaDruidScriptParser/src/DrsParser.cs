/*
 * Keeps the inherited script parsing but overrides the SQL parser factory so that statements go to
 * the Druid SQL parser, with the same customizer and dynamic-SQL flag.
 */
using Miberia.AnsiSql.Parser;
using Miberia.Cal.Script.Parser;
using Miberia.Cal.Sql.Parser;

namespace Miberia.Druid.Script.Parser
{
	public class DrsParser : CalsParser
	{
		public DrsParser(ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer = null, bool isDynamicSqlContext = false) :
				base(parsingErrorMessageCustomizer, isDynamicSqlContext)
		{
		}

		protected override CalParser CreateSqlParser() =>
				new Miberia.Druid.Sql.Parser.DrParser(parsingErrorMessageCustomizer, isDynamicSqlContext);
	}
}
