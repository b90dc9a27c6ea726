#pragma warning disable 0162
#pragma warning disable 1591

using System;

namespace Miberia.AnsiSql.AST {
/// <summary>
/// Values are Keyword ordinals of the type's spelling, e.g. Bigint = 40 and Varchar = 617. AnyType
/// = 15 is the ordinal of Keyword.Any. A member whose number is not the ordinal of its own name
/// casts to a different Keyword. Last (310) is not the largest value here and cannot bound a loop
/// over SqlType.
/// </summary>
public enum SqlType {
	AnyType = 15, AproxNumeric = 17, Array = 20, Bigint = 40, Binary = 41, 
	BinaryLargeObject = 42, BinaryVarying = 43, Bit = 44, Blob = 45, Bool = 46, 
	Boolean = 47, Byteint = 54, Char = 67, CharVarying = 74, Character = 70, 
	CharacterLargeObject = 71, CharacterVarying = 73, Clob = 77, Date = 138, 
	Datetime = 139, Day = 140, Dec = 143, DecFloat = 144, Decimal = 145, DefaultType = 149, 
	Double = 172, DoublePrecision = 173, ExactNumeric = 192, Float = 213, Float4 = 214, 
	Float8 = 215, Geography = 229, Geometry = 230, Hour = 245, Int = 269, Int8 = 275, 
	Integer = 270, Interval = 273, Minute = 333, Month = 340, NChar = 353, 
	NCharVarying = 355, NClob = 356, NVarchar = 381, NationalCharacter = 349, 
	NationalCharacterLargeObject = 350, NationalCharacterVarying = 351, NcharLargeObject = 354, 
	Number = 379, Numeric = 380, Quarter = 442, Real = 451, Second = 496, Smallint = 516, 
	String = 536, Struct = 537, Table = 548, Time = 559, Timestamp = 560, 
	Timestamptz = 562, Timestampntz = 561, Timestamp_LTZ = 563, Timestamp_NTZ = 564, 
	Timetz = 565, Tinyint = 568, UserDefined = 609, Varbinary = 615, Varbyte = 616, 
	Varchar = 617, Week = 624, Year = 641, Json = 281, Long = 309, Last = 310,
	// Types the symbol tables classify (085 AnsiMappings, AnsiBinaryOperationTypeResolver) that have no
	// keyword ordinal here; numbered from 1000 so they cast to no Keyword.
	Serial = 1000, Oid = 1001, ShortFloat = 1002, ShortInt = 1003, NString = 1004, Varchar2 = 1005,
	NVarChar2 = 1006, Text = 1007, NText = 1008, Char2 = 1009, Char16 = 1010, LongVarchar = 1011,
	Money = 1012, Bchar = 1013, Bytea = 1014, RowId = 1015, Timestamp2 = 1016, Timestamp3 = 1017,
	Timestamp4 = 1018, Timestamp5 = 1019, Time2 = 1020, Xml = 1021, TableName = 1022,
	// The row type of a table (%ROWTYPE: 194 PgTypeAccessSymbol, 211 PgLocalVariableDeclareReplacer).
	Rowtype = 1023,
	// Hive types (095 HvMapType, HvUniontypeType): MAP at its keyword ordinal, UNIONTYPE at the ordinal of
	// the Hive keyword (Miberia.Hv.Sql.Ast.Keyword.Uniontype).
	Map = 314, Uniontype = 696,
	// BigQuery RANGE<T> (040 BQRangeType) at its keyword ordinal.
	Range = 447,
	// SQL Server ROWVERSION (181 TSqlBinaryOperationTypeSolver, 099 data type replacers) at the ordinal of
	// the T-SQL keyword (Miberia.Transact.Sql.Ast.Keyword.Rowversion, TSqlType.RowVersion).
	RowVersion = 887,
	// A type the solvers could not determine (181, 032 TdCoalesceFunctionReplacer, 211 PgToVariantReplacer).
	UnknownType = 1024,
	// SMALLDATETIME (101 VtSmallDateTime; 032, 186, 211 name it) at the ordinal of the T-SQL keyword
	// (Miberia.Transact.Sql.Ast.Keyword.Smalldatetime), so it equals (SqlType)TSqlType.Smalldatetime (181).
	SmallDateTime = 908,
	// Kinds the shared type replacers of 187 (SqlToOtherDataTypeReplacer, SqlSimpleDataTypeReplacer,
	// SqlStringTypeReplaceDelegate) map. Dialect kinds sit at their dialect keyword ordinal, as the dialect
	// nodes compute them ((SqlType)kind): BIGSERIAL and Record at the PostgreSQL ones (PgType.BigSerial,
	// PgType.Record), UNIQUEIDENTIFIER and DateTimeOffset at the T-SQL ones (TSqlType), VARIANT at the
	// Snowflake one (SfType.Variant). The others have no keyword ordinal and are numbered on from 1025.
	BIGSERIAL = 665, Record = 798, UNIQUEIDENTIFIER = 948, DateTimeOffset = 704, VARIANT = 618,
	ENUM = 1025, TIMESTAMP8 = 1026, TString = 1027, FloatType = 1028, IntType = 1029,
	TimeWithoutTimeZone = 1030, BinaryType = 1031,
	// SMALLMONEY, DATETIME2, IMAGE and HIERARCHYID (099 data type replacers) at the T-SQL keyword ordinals
	// (TSqlType.Smallmoney, Datetime2, Image, HierarchyId).
	SmallMoney = 909, DateTime2 = 703, Image = 769, HierarchyId = 759,
	// CURSOR and SYSNAME (099 parameter and store-width readers) at the T-SQL codes (TSqlType.Cursor, Sysname).
	Cursor = 134, SysName = 926,
	// MONEY and SQL_VARIANT (099 TSqlSimpleDataTypeReplacer, TSqlMoneyTypeReplacerDelegate) at the T-SQL keyword
	// ordinals (TSqlType.Money, Sql_variant); Money (1012) and VARIANT (618) are other dialects' kinds.
	MoneyType = 799, VariantType = 913,
	// A routine the resolver reports as a procedure (211 PgPerformQueryToCallReplacer), at Keyword.Procedure's ordinal.
	Procedure = 437,
	// The kinds the Iceberg column converter (125 SfIcebergColumnTypeConverter) sizes or rejects: no keyword ordinal,
	// numbered on from 1032; the same-named SqlTypeAlias members have the same numbers.
	N_NATIONAL_TEXT_MAX = 1032, DATETIMEOFFSET_TYPENM = 1033, DATETIME2NTZ = 1034, DATETIME2NTZ9 = 1035,
	DATETIMENTZ = 1036, DATETIMENTZ9 = 1037, DATETIME2NTZ_TYPENM = 1038, DATETIME2NTZ9_TYPENM = 1039,
	DATETIMENTZ_TYPENM = 1040, DATETIMENTZ9_TYPENM = 1041, TIMEWTZ = 1042, TIMEWTZ_TYPENM = 1043, TIME9NTZ = 1044,
	TIME9NTZ_TYPENM = 1045, TIME7NTZ = 1046, TIME7NTZ_TYPENM = 1047, NUMBER_TYPENM = 1048,
	TIMESTAMP_LTZ_TYPENM = 1049, TIMESTAMP_NTZ_TYPENM = 1050,
	// Teradata LONG VARBYTE, which 032's blob type replacer turns into BINARY: no keyword ordinal, numbered on.
	LongVarByte = 1051,
	// A SQL Server CLR user-defined type, which has no Snowflake equivalent (099 TSqlReturnsClauseReplacer emits TEXT
	// for it): no keyword ordinal, numbered on.
	CLR_TYPE = 1052,
	// A timestamp with nanoseconds, which 032's timestamp replacer claims with the other timestamp kinds: numbered on.
	TimestampNs = 1053
}
} // namespace Miberia.AnsiSql.AST
