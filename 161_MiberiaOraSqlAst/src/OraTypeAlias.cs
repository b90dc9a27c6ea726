/*
 * Gives each type name a fixed integer. RowId, UrowId and XMLType reuse the numbers of the
 * same-named members in RowIdTypes and XmlTypes.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum OraTypeAlias
	{
		FIRST = 232,
		JSON = 281,
		Bfile = 683,
		Decfloat = 144,
		Long = 309,
		Raw = 1040,
		RowId = 1071,
		UrowId = 1168,
		Pls_Integer = 1023,
		Binary_Integer = 687,
		Number = 379,
		Binary_Float = 686,
		Binary_Double = 685,
		Natural = 352,
		Varchar2 = 1173,
		Nvarchar2 = 985,
		Sys_Refcursor = 1135,
		URIType = 1167,
		HTTPURIType = 850,
		DBURIType = 745,
		XDBURIType = 1186,
		XMLType = 1195,
		Zoned = 1196
	}
}
