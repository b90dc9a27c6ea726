/*
 * Picks Fast, Complete or Force, each with an explicit value.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum RefreshMethod
	{
		Fast = 817,
		Complete = 715,
		Force = 830
	}
}
