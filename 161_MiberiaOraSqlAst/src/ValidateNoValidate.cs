/*
 * Offers Validate or NoValidate, each with an explicit integer value.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum ValidateNoValidate
	{
		Validate = 1170,
		NoValidate = 982
	}
}
