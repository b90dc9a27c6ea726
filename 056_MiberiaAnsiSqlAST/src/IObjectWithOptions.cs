using System.Collections.Generic;
using Zenletia.Common.AST;
namespace Miberia.AnsiSql.AST
{ 
	/// <summary>
	/// A node that carries DDL configuration options.
	/// </summary>
	public interface IObjectWithOptions : ISqlCompound
	{
		// These are options like default filegroup, textimage filegroup, etc. 
		IEnumerable<IDdlOption> GetConfigurationOptions();
	}
}
