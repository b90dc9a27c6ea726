/*
 * Calcite type analyzer kept as one eagerly created instance; the private constructor stops other
 * instances.
 */
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Cal.SymbolTable
{
	public class CalTypeAnalyzer : SqlTypeAnalyzer
	{
		private CalTypeAnalyzer()
		{
		}

		private static CalTypeAnalyzer instance = new CalTypeAnalyzer();

		public static CalTypeAnalyzer Instance
		{
			get
			{
				return instance;
			}
		}
	}
}
