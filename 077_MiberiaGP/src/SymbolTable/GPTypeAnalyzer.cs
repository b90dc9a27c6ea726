/*
 * A single shared instance of the Pg type analyzer for Greenplum; the private constructor blocks
 * any others.
 */
using Miberia.Pg.SymbolTable;


namespace Miberia.GP.SymbolTable
{
	public class GPTypeAnalyzer : PgTypeAnalyzer
	{
		private static GPTypeAnalyzer instance = new GPTypeAnalyzer();
		private GPTypeAnalyzer()
		{
		}

		public static new GPTypeAnalyzer Instance
		{
			get
			{
				return instance;
			}
		}
	}
}
