/*
 * Translates a scanned token into a value of one of the dialect's keyword enums, chosen by the
 * pair of the token's kind and a name string the caller passes. GetKeyword builds that pair and
 * looks it up in the TokenToKeyword table. A hit is cast back to the caller's enum type, and a
 * miss yields the default value. Because the same token kind can sit under several names, one
 * keyword resolves differently by context: the Miberia.AnsiSql _DEFAULT kind, for instance, gives
 * BlockCompressionValue.Default, NotationValues.Default or FlushOptions.DEFAULT depending on the
 * name asked for.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.Parser.KeywordMapping;

using Miberia.T12Data.Sql.Parser;
using Miberia.T12Data.Sql.Ast;



namespace Miberia.T12Data.Sql.Parser;
/// <summary>
/// Supplies the lookup and the table for this dialect, with the base class closed over this class
/// itself as its type argument.
/// </summary>
public class TdKeywordMapper : SqlKeywordMapperBase<TdKeywordMapper>
{
	/// <summary>
	/// enumName must equal the key's string exactly, because the tuple key compares its string with
	/// ordinal, case-sensitive equality. Most entries are keyed by nameof of the enum type they
	/// hold, but two groups use their own strings. BSON and UBJSON sit under "TdBinaryJsonKeyword"
	/// and yield BinaryJson values, and XML and XMLTYPE sit under "TdXmlOrXmlTypeKeyword" and yield
	/// XmlOrXmlType values. A caller passing nameof(BinaryJson) with a BSON token therefore misses
	/// and gets the default.
	/// </summary>
	public override E GetKeyword<E>(Zenletia.Parsers.Coco.Token token, string enumName)
	{
		// Token kinds come from two token classes, the dialect's Tokens and
		// Miberia.AnsiSql.Parser.Tokens, and both feed the same integer key. Entries only stay
		// apart if the two classes never give the same number to different keywords.
		var key = (token.kind, enumName);
		// A miss happens when the token's kind has no entry under this enumName, or when the name
		// has no entries at all. For example, Tokens._JAVA asked under nameof(FlushOptions)
		// misses. Under nameof(LanguageNameKeyword) the same kind hits LanguageNameKeyword.JAVA,
		// and under nameof(ParameterStyleKeyword) it hits ParameterStyleKeyword.Java.
		if (!TokenToKeyword.TryGetValue(key, out var result))
		{
			// A miss is not reported as an error. For an enum E this returns the member whose
			// numeric value is zero, if one exists, and the caller cannot tell that apart from a
			// real match on that member.
			return default;
		}
		// The stored value is a boxed enum typed as Enum, which C# will not convert straight to a
		// type parameter, so it goes through object and is unboxed to E. E should be the enum type
		// held by the matching entry. For the two string-named groups that is BinaryJson or
		// XmlOrXmlType, not a type named by the string.
		return (E)(object)result;
	}

	/// <summary>
	/// Maps each (token kind, enum name) pair to the enum member that keyword means in that
	/// context, mixing kinds from the dialect's Tokens class and from
	/// Miberia.AnsiSql.Parser.Tokens. The collection initializer calls Dictionary.Add for each
	/// entry. Two entries with an equal tuple therefore throw ArgumentException when an instance is
	/// constructed, whether the tuples match by repeated text or because the two token classes
	/// share a number under one name. The initializer runs per instance, so each mapper owns its
	/// own dictionary. A keyword that belongs to several enums needs one entry per enum, as _SQL
	/// has for LanguageNameKeyword, LoggingOptionKeyword and FlushOptions.
	/// </summary>
	protected override Dictionary<(int tokenKind, string enumName), Enum> TokenToKeyword { get; } =
		new()
		{
			{(Tokens._GRAPHIC, nameof(TdTypeAlias)), TdTypeAlias.Graphic},
			{(Tokens._VARGRAPHIC, nameof(TdTypeAlias)), TdTypeAlias.VarGraphic},
			{(Tokens._BYTE, nameof(TdTypeAlias)), TdTypeAlias.Byte},
			{(Tokens._BYTES, nameof(TdTypeAlias)), TdTypeAlias.Bytes},


			{(Miberia.AnsiSql.Parser.Tokens._NUMBER, nameof(TdTypeAlias)), TdTypeAlias.Number},
			{(Miberia.AnsiSql.Parser.Tokens._TEMPORARY, nameof(TemporaryVolatileKeyword)), TemporaryVolatileKeyword.Temporary},
			{(Miberia.AnsiSql.Parser.Tokens._VOLATILE, nameof(TemporaryVolatileKeyword)), TemporaryVolatileKeyword.Volatile},
			{(Tokens._JAVA, nameof(ParameterStyleKeyword)), ParameterStyleKeyword.Java},
			{(Tokens._SQLTABLE, nameof(ParameterStyleKeyword)), ParameterStyleKeyword.Sqltable},
			{(Tokens._TD_GENERAL, nameof(ParameterStyleKeyword)), ParameterStyleKeyword.Td_general},
			{(Tokens._BSON, "TdBinaryJsonKeyword"), BinaryJson.Bson},
			{(Tokens._UBJSON, "TdBinaryJsonKeyword"), BinaryJson.Ubjson},
			{(Miberia.AnsiSql.Parser.Tokens._XML, "TdXmlOrXmlTypeKeyword"), XmlOrXmlType.Xml},
			{(Tokens._XMLTYPE, "TdXmlOrXmlTypeKeyword"), XmlOrXmlType.XmlType},
			{(Miberia.AnsiSql.Parser.Tokens._MODIFIES, nameof(NoReadsModifiesKeyword)), NoReadsModifiesKeyword.Modifies},
			{(Miberia.AnsiSql.Parser.Tokens._NO, nameof(NoReadsModifiesKeyword)), NoReadsModifiesKeyword.No},
			{(Miberia.AnsiSql.Parser.Tokens._READS, nameof(NoReadsModifiesKeyword)), NoReadsModifiesKeyword.Reads},
			{(Miberia.AnsiSql.Parser.Tokens._C, nameof(LanguageNameKeyword)), LanguageNameKeyword.C},
			{(Tokens._CPP, nameof(LanguageNameKeyword)), LanguageNameKeyword.CPP},
			{(Miberia.AnsiSql.Parser.Tokens._SQL, nameof(LanguageNameKeyword)), LanguageNameKeyword.SQL},
			{(Tokens._JAVA, nameof(LanguageNameKeyword)), LanguageNameKeyword.JAVA},
			{(Miberia.AnsiSql.Parser.Tokens._FOR, nameof(FromForKeyword)), FromForKeyword.For},
			{(Miberia.AnsiSql.Parser.Tokens._FROM_, nameof(FromForKeyword)), FromForKeyword.From},
			{(Tokens._JSON_SHRED_BATCH, nameof(JsonShredBatchKind)), JsonShredBatchKind.JsonShredBatch},
			{(Tokens._JSON_SHRED_BATCH_U, nameof(JsonShredBatchKind)), JsonShredBatchKind.JsonShredBatchU},
			{(Tokens._JSON_COMPOSE, nameof(T12JsonAggOrComposeKind)), T12JsonAggOrComposeKind.Json_Compose},
			{(Tokens._JSON_AGG, nameof(T12JsonAggOrComposeKind)), T12JsonAggOrComposeKind.Json_Agg},
			{(Tokens._AVE, nameof(T12ComputationalOperationAlias)), T12ComputationalOperationAlias.Ave},
			{(Tokens._AVERAGE, nameof(T12ComputationalOperationAlias)), T12ComputationalOperationAlias.Average},
			{(Tokens._SKEW, nameof(T12ComputationalOperationAlias)), T12ComputationalOperationAlias.Skew},
			{(Tokens._KURTOSIS, nameof(T12ComputationalOperationAlias)), T12ComputationalOperationAlias.Kurtosis},
			{(Tokens._MAXIMUM, nameof(T12ComputationalOperationAlias)), T12ComputationalOperationAlias.Maximum},
			{(Tokens._MINIMUM, nameof(T12ComputationalOperationAlias)), T12ComputationalOperationAlias.Minimum},
			{(Tokens._KANJI1, nameof(ServerCharacterSetValue)), ServerCharacterSetValue.Kanji1},
			{(Tokens._KANJISJIS, nameof(ServerCharacterSetValue)), ServerCharacterSetValue.Kanjisjis},
			{(Tokens._LATIN, nameof(ServerCharacterSetValue)), ServerCharacterSetValue.Latin},
			{(Tokens._GRAPHIC, nameof(ServerCharacterSetValue)), ServerCharacterSetValue.Graphic},
			{(Miberia.AnsiSql.Parser.Tokens._ALWAYS, nameof(BlockCompressionValue)), BlockCompressionValue.Always},
			{(Miberia.AnsiSql.Parser.Tokens._DEFAULT, nameof(BlockCompressionValue)), BlockCompressionValue.Default},
			{(Tokens._MANUAL, nameof(BlockCompressionValue)), BlockCompressionValue.Manual},
			{(Miberia.AnsiSql.Parser.Tokens._NEVER, nameof(BlockCompressionValue)), BlockCompressionValue.Never},
			{(Tokens._AUTOTEMP, nameof(BlockCompressionValue)), BlockCompressionValue.AutoTemp},
			{(Tokens._X, nameof(HexadecimalLiteralTypeKind)), HexadecimalLiteralTypeKind.X},
			{(Tokens._XB, nameof(HexadecimalLiteralTypeKind)), HexadecimalLiteralTypeKind.XB},
			{(Tokens._XBF, nameof(HexadecimalLiteralTypeKind)), HexadecimalLiteralTypeKind.XBF},
			{(Tokens._XBV, nameof(HexadecimalLiteralTypeKind)), HexadecimalLiteralTypeKind.XBV},
			{(Tokens._XC, nameof(HexadecimalLiteralTypeKind)), HexadecimalLiteralTypeKind.XC},
			{(Tokens._XCF, nameof(HexadecimalLiteralTypeKind)), HexadecimalLiteralTypeKind.XCF},
			{(Tokens._XCV, nameof(HexadecimalLiteralTypeKind)), HexadecimalLiteralTypeKind.XCV},
			{(Tokens._XI, nameof(HexadecimalLiteralTypeKind)), HexadecimalLiteralTypeKind.XI},
			{(Tokens._XI1, nameof(HexadecimalLiteralTypeKind)), HexadecimalLiteralTypeKind.XI1},
			{(Tokens._XI2, nameof(HexadecimalLiteralTypeKind)), HexadecimalLiteralTypeKind.XI2},
			{(Tokens._XI4, nameof(HexadecimalLiteralTypeKind)), HexadecimalLiteralTypeKind.XI4},
			{(Tokens._XI8, nameof(HexadecimalLiteralTypeKind)), HexadecimalLiteralTypeKind.XI8},
			{(Miberia.AnsiSql.Parser.Tokens._EXCLUDING, nameof(InExCludingKeyword)), InExCludingKeyword.Excluding},
			{(Miberia.AnsiSql.Parser.Tokens._INCLUDING, nameof(InExCludingKeyword)), InExCludingKeyword.Including},
			{(Miberia.AnsiSql.Parser.Tokens._CONTENT, nameof(DocumentContentSequenceKeyword)), DocumentContentSequenceKeyword.Content},
			{(Tokens._DOCUMENT, nameof(DocumentContentSequenceKeyword)), DocumentContentSequenceKeyword.Document},
			{(Miberia.AnsiSql.Parser.Tokens._SEQUENCE, nameof(DocumentContentSequenceKeyword)), DocumentContentSequenceKeyword.Sequence},
			{(Miberia.AnsiSql.Parser.Tokens._COMPATIBLE, nameof(CalendarValues)), CalendarValues.Compatible},
			{(Tokens._ISO, nameof(CalendarValues)), CalendarValues.Iso},
			{(Tokens._TERADATA, nameof(CalendarValues)), CalendarValues.Teradata},
			{(Miberia.AnsiSql.Parser.Tokens._DEFAULT, nameof(NotationValues)), NotationValues.Default},
			{(Miberia.AnsiSql.Parser.Tokens._ERROR, nameof(NotationValues)), NotationValues.Error},
			{(Tokens._LIST, nameof(NotationValues)), NotationValues.List},
			{(Miberia.AnsiSql.Parser.Tokens._NULL, nameof(NotationValues)), NotationValues.Null},
			{(Miberia.AnsiSql.Parser.Tokens._FUNCTION, nameof(SessionDebugType)), SessionDebugType.Function},
			{(Miberia.AnsiSql.Parser.Tokens._METHOD, nameof(SessionDebugType)), SessionDebugType.Method},
			{(Miberia.AnsiSql.Parser.Tokens._PROCEDURE, nameof(SessionDebugType)), SessionDebugType.Procedure},

			{(Tokens._XMLCOMMENT, nameof(XmlCommonFunctionsKeywords)), XmlCommonFunctionsKeywords.XmlComment},
			{(Tokens._XMLCONCAT, nameof(XmlCommonFunctionsKeywords)), XmlCommonFunctionsKeywords.XmlConcat},
			{(Tokens._XMLPI, nameof(XmlCommonFunctionsKeywords)), XmlCommonFunctionsKeywords.XmlPI},
			{(Tokens._XMLDOCUMENT, nameof(XmlCommonFunctionsKeywords)), XmlCommonFunctionsKeywords.XmlDocument},
			{(Tokens._XMLTEXT, nameof(XmlCommonFunctionsKeywords)), XmlCommonFunctionsKeywords.XmlText},

			{(Miberia.AnsiSql.Parser.Tokens._SELECT, nameof(FunctionValues)), FunctionValues.Select},
			{(Miberia.AnsiSql.Parser.Tokens._UPDATE, nameof(FunctionValues)), FunctionValues.Update},
			{(Miberia.AnsiSql.Parser.Tokens._DELETE, nameof(FunctionValues)), FunctionValues.Delete},
			{(Miberia.AnsiSql.Parser.Tokens._INSERT, nameof(FunctionValues)), FunctionValues.Insert},

			{(Miberia.AnsiSql.Parser.Tokens._SQL, nameof(LoggingOptionKeyword)), LoggingOptionKeyword.Sql},
			{(Miberia.AnsiSql.Parser.Tokens._ALL, nameof(LoggingOptionKeyword)), LoggingOptionKeyword.All},
			{(Tokens._EXPLAIN, nameof(LoggingOptionKeyword)), LoggingOptionKeyword.Explain},
			{(Miberia.AnsiSql.Parser.Tokens._NONE, nameof(LoggingOptionKeyword)), LoggingOptionKeyword.None},
			{(Tokens._PARAMINFO, nameof(LoggingOptionKeyword)), LoggingOptionKeyword.ParamInfo},
			{(Tokens._FEATUREINFO, nameof(LoggingOptionKeyword)), LoggingOptionKeyword.FeatureInfo},
			{(Tokens._STEPINFO, nameof(LoggingOptionKeyword)), LoggingOptionKeyword.StepInfo},
			{(Tokens._UTILITYINFO, nameof(LoggingOptionKeyword)), LoggingOptionKeyword.UtilityInfo},
			{(Tokens._USECOUNT, nameof(LoggingOptionKeyword)), LoggingOptionKeyword.UseCount},

			{(Tokens._CPUTIME, nameof(IOUnitsKeyword)), IOUnitsKeyword.CpuTime},
			{(Tokens._ELAPSEDSEC, nameof(IOUnitsKeyword)), IOUnitsKeyword.ElapsedSec},
			{(Tokens._ELAPSEDTIME, nameof(IOUnitsKeyword)), IOUnitsKeyword.ElapsedTime},
			{(Tokens._CPUTIMENORM, nameof(IOUnitsKeyword)), IOUnitsKeyword.CpuTimeNorm},
			{(Tokens._IOCOUNT, nameof(IOUnitsKeyword)), IOUnitsKeyword.IOCount},

			{(Miberia.AnsiSql.Parser.Tokens._FUNCTION, nameof(CommentOnKind)), CommentOnKind.Function},
			{(Miberia.AnsiSql.Parser.Tokens._METHOD, nameof(CommentOnKind)), CommentOnKind.Method},
			{(Miberia.AnsiSql.Parser.Tokens._PROCEDURE, nameof(CommentOnKind)), CommentOnKind.Procedure},
			{(Miberia.AnsiSql.Parser.Tokens._COLUMN, nameof(CommentOnKind)), CommentOnKind.Column},
			{(Miberia.AnsiSql.Parser.Tokens._DATABASE, nameof(CommentOnKind)), CommentOnKind.Database},
			{(Tokens._MACRO, nameof(CommentOnKind)), CommentOnKind.Macro},
			{(Miberia.AnsiSql.Parser.Tokens._MAP, nameof(CommentOnKind)), CommentOnKind.Map},
			{(Miberia.AnsiSql.Parser.Tokens._VIEW, nameof(CommentOnKind)), CommentOnKind.View},
			{(Miberia.AnsiSql.Parser.Tokens._ROLE, nameof(CommentOnKind)), CommentOnKind.Role},
			{(Miberia.AnsiSql.Parser.Tokens._TRIGGER, nameof(CommentOnKind)), CommentOnKind.Trigger},
			{(Miberia.AnsiSql.Parser.Tokens._TABLE, nameof(CommentOnKind)), CommentOnKind.Table},
			{(Miberia.AnsiSql.Parser.Tokens._USER, nameof(CommentOnKind)), CommentOnKind.User},
			{(Miberia.AnsiSql.Parser.Tokens._TYPE, nameof(CommentOnKind)), CommentOnKind.Type},
			{(Miberia.AnsiSql.Parser.Tokens._PROFILE, nameof(CommentOnKind)), CommentOnKind.Profile},

			{(Tokens._DUAL, nameof(AfterJournalValues)), AfterJournalValues.Dual},
			{(Miberia.AnsiSql.Parser.Tokens._LOCAL, nameof(AfterJournalValues)), AfterJournalValues.Local},
			{(Miberia.AnsiSql.Parser.Tokens._NO, nameof(AfterJournalValues)), AfterJournalValues.No},

			{(Tokens._RESET, nameof(SetOrResetKeyword)), SetOrResetKeyword.Reset},
			{(Miberia.AnsiSql.Parser.Tokens._SET, nameof(SetOrResetKeyword)), SetOrResetKeyword.Set},

			{(Miberia.AnsiSql.Parser.Tokens._ALL, nameof(FlushOptions)), FlushOptions.ALL},
			{(Tokens._ALLDBQL, nameof(FlushOptions)), FlushOptions.ALLDBQL},
			{(Tokens._ALLTDWM, nameof(FlushOptions)), FlushOptions.ALLTDWM},
			{(Miberia.AnsiSql.Parser.Tokens._DEFAULT, nameof(FlushOptions)), FlushOptions.DEFAULT},
			{(Tokens._EXPLAIN, nameof(FlushOptions)), FlushOptions.EXPLAIN},
			{(Tokens._LOCK, nameof(FlushOptions)), FlushOptions.LOCK},
			{(Tokens._OBJECTS, nameof(FlushOptions)), FlushOptions.OBJECTS},
			{(Tokens._PARAMINFO, nameof(FlushOptions)), FlushOptions.PARAMINFO},
			{(Miberia.AnsiSql.Parser.Tokens._SQL, nameof(FlushOptions)), FlushOptions.SQL},
			{(Tokens._STATUSAGE, nameof(FlushOptions)), FlushOptions.STATUSAGE},
			{(Tokens._STEPINFO, nameof(FlushOptions)), FlushOptions.STEPINFO},
			{(Tokens._SUMMARY, nameof(FlushOptions)), FlushOptions.SUMMARY},
			{(Tokens._TDWMEVENT, nameof(FlushOptions)), FlushOptions.TDWMEVENT},
			{(Tokens._TDWMEXCEPTION, nameof(FlushOptions)), FlushOptions.TDWMEXCEPTION},
			{(Tokens._TDWMHISTORY, nameof(FlushOptions)), FlushOptions.TDWMHISTORY},
			{(Tokens._USECOUNT, nameof(FlushOptions)), FlushOptions.USECOUNT},
			{(Tokens._XMLPLAN, nameof(FlushOptions)), FlushOptions.XMLPLAN},

			{(Miberia.AnsiSql.Parser.Tokens._DISABLED, nameof(TriggerExecutionStatusKeyword)), TriggerExecutionStatusKeyword.Disabled},
			{(Miberia.AnsiSql.Parser.Tokens._ENABLED, nameof(TriggerExecutionStatusKeyword)), TriggerExecutionStatusKeyword.Enabled},
			{(Miberia.AnsiSql.Parser.Tokens._TIMESTAMP, nameof(TriggerExecutionStatusKeyword)), TriggerExecutionStatusKeyword.Timestamp},

			{(Miberia.AnsiSql.Parser.Tokens._AS, nameof(AsOrToKeywordEnum)), AsOrToKeywordEnum.As},
			{(Miberia.AnsiSql.Parser.Tokens._TO_, nameof(AsOrToKeywordEnum)), AsOrToKeywordEnum.To},

			{(Miberia.AnsiSql.Parser.Tokens._CURRENT, nameof(CurrentSequencedKeyword)), CurrentSequencedKeyword.Current},
			{(Tokens._SEQUENCED, nameof(CurrentSequencedKeyword)), CurrentSequencedKeyword.Sequenced},
			{(Tokens._NONTEMPORAL, nameof(CurrentSequencedKeyword)), CurrentSequencedKeyword.Nontemporal},
			{(Tokens._NONSEQUENCED, nameof(CurrentSequencedKeyword)), CurrentSequencedKeyword.Nonsequenced},

			{(Miberia.AnsiSql.Parser.Tokens._INSERT, nameof(InsInsertKeyword)), InsInsertKeyword.Insert},
			{(Tokens._INS, nameof(InsInsertKeyword)), InsInsertKeyword.Ins},

			{(Miberia.AnsiSql.Parser.Tokens._FUNCTION, nameof(ShowObjectKeyword)), ShowObjectKeyword.Function},
			{(Miberia.AnsiSql.Parser.Tokens._PROCEDURE, nameof(ShowObjectKeyword)), ShowObjectKeyword.Procedure},
			{(Miberia.AnsiSql.Parser.Tokens._VIEW, nameof(ShowObjectKeyword)), ShowObjectKeyword.View},

			{(Miberia.AnsiSql.Parser.Tokens._FUNCTION, nameof(ObjectNameKeywords)), ObjectNameKeywords.Function},
			{(Tokens._MACRO, nameof(ObjectNameKeywords)), ObjectNameKeywords.Macro},
			{(Miberia.AnsiSql.Parser.Tokens._MAP, nameof(ObjectNameKeywords)), ObjectNameKeywords.Map},
			{(Miberia.AnsiSql.Parser.Tokens._METHOD, nameof(ObjectNameKeywords)), ObjectNameKeywords.Method},
			{(Miberia.AnsiSql.Parser.Tokens._PROFILE, nameof(ObjectNameKeywords)), ObjectNameKeywords.Profile},
			{(Miberia.AnsiSql.Parser.Tokens._ROLE, nameof(ObjectNameKeywords)), ObjectNameKeywords.Role},
			{(Miberia.AnsiSql.Parser.Tokens._TRIGGER, nameof(ObjectNameKeywords)), ObjectNameKeywords.Trigger},
			{(Miberia.AnsiSql.Parser.Tokens._DATABASE, nameof(ObjectNameKeywords)), ObjectNameKeywords.Database},
			{(Miberia.AnsiSql.Parser.Tokens._FILE, nameof(ObjectNameKeywords)), ObjectNameKeywords.File},
			{(Miberia.AnsiSql.Parser.Tokens._USER, nameof(ObjectNameKeywords)), ObjectNameKeywords.User},

			{(Tokens._SUBSTR, nameof(SubstrSubstring)), SubstrSubstring.Substr},
			{(Miberia.AnsiSql.Parser.Tokens._SUBSTRING, nameof(SubstrSubstring)), SubstrSubstring.Substring},

			{(Tokens._TRANSACTIONTIME, nameof(TransactionTimeValidTime)), TransactionTimeValidTime.TransactionTime},
			{(Tokens._VALIDTIME, nameof(TransactionTimeValidTime)), TransactionTimeValidTime.ValidTime},

			{(Miberia.AnsiSql.Parser.Tokens._NULL, nameof(DateformValues)), DateformValues.Null},
			{(Tokens._ANSIDATE, nameof(DateformValues)), DateformValues.AnsiDate},
			{(Tokens._INTEGERDATE, nameof(DateformValues)), DateformValues.IntegerDate},

			{(Miberia.AnsiSql.Parser.Tokens._NULL, nameof(TimeZoneKeyword)), TimeZoneKeyword.Null},
			{(Miberia.AnsiSql.Parser.Tokens._LOCAL, nameof(TimeZoneKeyword)), TimeZoneKeyword.Local},

			{(Miberia.AnsiSql.Parser.Tokens._ALL, nameof(SetRoleValues)), SetRoleValues.All},
			{(Miberia.AnsiSql.Parser.Tokens._NULL, nameof(SetRoleValues)), SetRoleValues.Null},
			{(Miberia.AnsiSql.Parser.Tokens._NONE, nameof(SetRoleValues)), SetRoleValues.None},
			{(Miberia.AnsiSql.Parser.Tokens._EXTERNAL, nameof(SetRoleValues)), SetRoleValues.External},

			{(Miberia.AnsiSql.Parser.Tokens._ASCII, nameof(CollationValues)), CollationValues.Ascii},
			{(Tokens._EBCDIC, nameof(CollationValues)), CollationValues.Ebcdic},
			{(Tokens._HOST, nameof(CollationValues)), CollationValues.Host},
			{(Tokens._MULTINATIONAL, nameof(CollationValues)), CollationValues.Multinational},
			{(Tokens._JIS_COLL, nameof(CollationValues)), CollationValues.Jis_Coll},
			{(Tokens._CHARSET_COLL, nameof(CollationValues)), CollationValues.Charset_Coll},

			{(Tokens._U_GRAPHIC, nameof(CharacterSetKeyword)), CharacterSetKeyword.U_Graphic},
			{(Tokens._U_LATIN, nameof(CharacterSetKeyword)), CharacterSetKeyword.U_Latin},
			{(Tokens._U_UNICODE, nameof(CharacterSetKeyword)), CharacterSetKeyword.U_Unicode},
			{(Tokens._U_KANJISJIS, nameof(CharacterSetKeyword)), CharacterSetKeyword.U_KanjiSJIS},

			{(Tokens._ABORTSESSION, nameof(PrivilegesKeywords)), PrivilegesKeywords.Abortsession},
			{(Miberia.AnsiSql.Parser.Tokens._ANY_, nameof(PrivilegesKeywords)), PrivilegesKeywords.Any},
			{(Tokens._CTCONTROL, nameof(PrivilegesKeywords)), PrivilegesKeywords.Ctcontrol},
			{(Miberia.AnsiSql.Parser.Tokens._FUNCTION, nameof(PrivilegesKeywords)), PrivilegesKeywords.Function},
			{(Tokens._GLOP, nameof(PrivilegesKeywords)), PrivilegesKeywords.Glop},
			{(Miberia.AnsiSql.Parser.Tokens._MAP, nameof(PrivilegesKeywords)), PrivilegesKeywords.Map},
			{(Tokens._MONRESOURCE, nameof(PrivilegesKeywords)), PrivilegesKeywords.Monresource},
			{(Tokens._MONSESSION, nameof(PrivilegesKeywords)), PrivilegesKeywords.Monsession},
			{(Tokens._NONTEMPORAL, nameof(PrivilegesKeywords)), PrivilegesKeywords.Nontemporal},
			{(Tokens._OVERRIDE, nameof(PrivilegesKeywords)), PrivilegesKeywords.Override},
			{(Miberia.AnsiSql.Parser.Tokens._PROFILE, nameof(PrivilegesKeywords)), PrivilegesKeywords.Profile},
			{(Miberia.AnsiSql.Parser.Tokens._RETRIEVE, nameof(PrivilegesKeywords)), PrivilegesKeywords.Retrieve},
			{(Miberia.AnsiSql.Parser.Tokens._ROLE, nameof(PrivilegesKeywords)), PrivilegesKeywords.Role},
			{(Tokens._SETRESRATE, nameof(PrivilegesKeywords)), PrivilegesKeywords.Setresrate},
			{(Tokens._SETSESSRATE, nameof(PrivilegesKeywords)), PrivilegesKeywords.Setsessrate},
			{(Miberia.AnsiSql.Parser.Tokens._SHOW, nameof(PrivilegesKeywords)), PrivilegesKeywords.Show},
			{(Miberia.AnsiSql.Parser.Tokens._STATISTICS, nameof(PrivilegesKeywords)), PrivilegesKeywords.Statistics},
			{(Miberia.AnsiSql.Parser.Tokens._ZONE, nameof(PrivilegesKeywords)), PrivilegesKeywords.Zone},

			{(Miberia.AnsiSql.Parser.Tokens._METHOD, nameof(UdtGrantKeywords)), UdtGrantKeywords.Method},
			{(Miberia.AnsiSql.Parser.Tokens._TYPE, nameof(UdtGrantKeywords)), UdtGrantKeywords.Type},
			{(Miberia.AnsiSql.Parser.Tokens._USAGE, nameof(UdtGrantKeywords)), UdtGrantKeywords.Usage},

			{(Miberia.AnsiSql.Parser.Tokens._AVRO, nameof(DatasetStorageFormatKeyword)), DatasetStorageFormatKeyword.Avro},
			{(Miberia.AnsiSql.Parser.Tokens._CSV, nameof(DatasetStorageFormatKeyword)), DatasetStorageFormatKeyword.Csv},

			{(Miberia.AnsiSql.Parser.Tokens._DOT, nameof(DotDoubleDotOperator)), DotDoubleDotOperator.Dot},
			{(Miberia.AnsiSql.Parser.Tokens._DOUBLEDOT, nameof(DotDoubleDotOperator)), DotDoubleDotOperator.DoubleDot},
		};
}
