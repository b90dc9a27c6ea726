using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
	/// <summary>
	/// Represents the USE &lt;database-name: xxx&gt;; statement. 
	/// </summary>
	public interface IUseDatabase : ISqlCompound
	{
		/// <summary>
		/// The name of the database the statement switches to.
		/// </summary>
		IName GetDatabaseName();
	}
}
