/*
 * Contract for SQL compounds that can report their value as a string.
 */
using Zenletia.Common.AST;
namespace Miberia.AnsiSql.AST
{ 
	public interface IExpressionWithValue : ISqlCompound
	{
		string GetValue();
	}
}
