/*
 * Holds a database link's name, user name, password and connection string, replacing each null
 * argument with an empty string so no property returns null.
 */
using System;

namespace Miberia.Snow.OraToSnow
{
	public class DatabaseLinkInformation(string name, string userName, string userPassword, string connectionString)
	{
        public string Name { get; } = name ?? String.Empty;
		public string UserName { get; } = userName ?? String.Empty;
		public string UserPassword { get; } = userPassword ?? String.Empty;
		public string ConnectionString { get; } = connectionString ?? String.Empty;
	}
}
