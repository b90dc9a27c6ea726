/*
 * Holds compile-time integer codes inside a nested static class of the partial parser, running
 * from 63 up to a closing value of 100; callers copy these values into their own compiled code, so
 * changing one requires recompiling anything that reads it.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;

using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Parser;

public partial class OraParser : SqlParser
{

    /// <summary>
    /// Static and made only of public const fields, so it cannot be instantiated and is read only
    /// through names like RecoveryErrorCodes._CREATE_TABLE.
    /// </summary>
    public static class RecoveryErrorCodes
	{
		/// <summary>
		/// The first three codes, 63 to 65, carry statement-level names; the codes after them carry
		/// names of specific constructs.
		/// </summary>
		public const int _FORCED_RECOVERY = 63;
		public const int _STATEMENT_RECOVERY = 64;
		public const int _STATEMENT_RECOVERY_UNTIL_SEMICOLON = 65;
		
		public const int _CREATE_PACKAGE = 66;
		public const int _CREATE_PACKAGE_BODY = 67;
		public const int _CREATE_TABLE = 68;
		public const int _CREATE_SYNONYM = 69;
		public const int _CREATE_PROCEDURE = 70;
		public const int _CREATE_FUNCTION = 71;
		public const int _CREATE_LINK = 72;
		public const int _CREATE_INDEX = 73;
		public const int _CREATE_MATERIALIZED_VIEW = 74;
		public const int _DROP_SYNONYM = 75;
		public const int _EXECUTE_AS_BODY = 76;
		public const int _CREATE_TABLE_OPTION = 77;
		public const int _ITEM_MEMBER = 78;
		public const int _COLUMN_FIELD_DEFINITION = 78;
		public const int _FIELD_ELEMENT = 79;
		public const int _PARTITION_DEFINITION = 80;
		public const int _PACKAGE_ITEM_DECLARATION = 81;
		public const int _ARGUMENT_LIST = 82;
		public const int _WITH_CLAUSE = 83;
		public const int _CONSTRAINT_CLAUSE = 84;
		public const int _CURSOR_ITEM = 85;
		public const int _CONSTANT_ITEM = 86;
		public const int _TYPE_ITEM = 87;
		public const int _PRAGMA_ITEM = 88;
		public const int _PROCEDURE_DEFINITION_ITEM = 89;
		public const int _PROCEDURE_DECLARATION_ITEM = 90;
		public const int _FUNCTION_DEFINITION_ITEM = 91;
		public const int _FUNCTION_DECLARATION_ITEM = 92;
		/// <summary>
		/// Codes 93 to 97 carry control-flow statement names.
		/// </summary>
		public const int _IF_STATEMENT = 93;
		public const int _WHILE_STATEMENT = 94;
		public const int _LOOP_STATEMENT = 95;
		public const int _FOR_STATEMENT = 96;
		public const int _CASE_STATEMENT = 97;
		public const int _END_EXPECT = 98;
		public const int _SEMICOLON_EXPECT = 99;
		
		/// <summary>
		/// One above the highest code declared here, which is 99.
		/// </summary>
		public const int _LAST_ERROR_CODE = 100;
    }
}
