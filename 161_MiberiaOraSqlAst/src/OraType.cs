/*
 * Type names that mostly carry Keyword codes, some renamed, such as PlsInteger and URowId; no
 * Keyword member has Json's 281.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum OraType
  {
		AccessType	= 650,
		AnyData	= 660,
		
		D	= 738,
		F	= 815,
		Record	= 1042,
		
		Json	= 281,
		Bfile	= 683,
		Long	= 309,
		Raw	= 1040,
		RowId	= 1071,
		URowId	= 1168,
		PlsInteger	= 1023,
		BinaryInteger	= 687,
		Number	= 379,
		BinaryFloat	= 686,
		BinaryDouble	= 685,
		Natural	= 352,
		Varchar2	= 1173,
		NVarchar2	= 985,
		Xmltype	= 1195,
		Zoned	= 1196,
  }
}
