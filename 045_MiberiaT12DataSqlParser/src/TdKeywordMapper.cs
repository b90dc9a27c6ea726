using System;
using System.Collections.Generic;
using Miberia.AnsiSql.Parser.KeywordMapping;

using Miberia.T12Data.Sql.Parser;
using Miberia.T12Data.Sql.Ast;



namespace Miberia.T12Data.Sql.Parser;
public class TdKeywordMapper : SqlKeywordMapperBase<TdKeywordMapper>
{
	/// <summary>
	/// Looks up the keyword for a token in the grammar context named by enumName. The string has to
	/// match the key text exactly, which is nameof(E) for most entries, so the caller must pass the
	/// same name that was used when the entry was added.
	/// </summary>
	public override E GetKeyword<E>(Zenletia.Parsers.Coco.Token token, string enumName)
	{
		// Token kinds come from two token classes, the dialect's Tokens and
		// Miberia.AnsiSql.Parser.Tokens, and both feed the same integer key. Entries only stay
		// apart if the two classes never give the same number to different keywords.
		var key = (token.kind, enumName);
		if (!TokenToKeyword.TryGetValue(key, out var result))
		{
			// A token kind or context that is not in the table yields default(E), the enum's zero
			// value, not an exception. Callers cannot tell a missing entry from a real keyword
			// whose value is zero.
			return default;
		}
		// The cast goes through object because an Enum value cannot be cast straight to a generic
		// E. Unboxing needs E to be exactly the stored enum type, so asking with enumName
		// "LanguageNameKeyword" but E set to another enum throws InvalidCastException rather than
		// returning default.
		return (E)(object)result;
	}

	/// <summary>
	/// The key pairs the token kind with an enum name, so one token kind can map to several
	/// keywords depending on which grammar context asks. For example _FUNCTION maps to
	/// SessionDebugType.Function, CommentOnKind.Function, ShowObjectKeyword.Function,
	/// ObjectNameKeywords.Function and PrivilegesKeywords.Function. A repeated (kind, name) pair
	/// makes the collection initializer throw ArgumentException when the type is first used, so
	/// each pair must appear once.
	/// </summary>
	protected override Dictionary<(int tokenKind, string enumName), Enum> TokenToKeyword { get; } =
		new()
		{
			{(Tokens._GRAPHIC, nameof(TdTypeAlias)), TdTypeAlias.Graphic},
			{(Tokens._VARGRAPHIC, nameof(TdTypeAlias)), TdTypeAlias.Vargraphic},
			{(Tokens._BYTE, nameof(TdTypeAlias)), TdTypeAlias.Byte},
			{(Tokens._BYTES, nameof(TdTypeAlias)), TdTypeAlias.Bytes},


			{(Miberia.AnsiSql.Parser.Tokens._NUMBER, nameof(TdTypeAlias)), TdTypeAlias.Number},
			{(Miberia.AnsiSql.Parser.Tokens._TEMPORARY, nameof(TemporaryVolatileKeyword)), TemporaryVolatileKeyword.Temporary},
			{(Miberia.AnsiSql.Parser.Tokens._VOLATILE, nameof(TemporaryVolatileKeyword)), TemporaryVolatileKeyword.Volatile},
			{(Tokens._JAVA, nameof(ParameterStyleKeyword)), ParameterStyleKeyword.Java},
			{(Tokens._SQLTABLE, nameof(ParameterStyleKeyword)), ParameterStyleKeyword.SqlTable},
			{(Tokens._TD_GENERAL, nameof(ParameterStyleKeyword)), ParameterStyleKeyword.Td_General},
			{(Tokens._BSON, "TdBinaryJsonKeyword"), BinaryJson.Bson},
			{(Tokens._UBJSON, "TdBinaryJsonKeyword"), BinaryJson.Ubjson},
			{(Miberia.AnsiSql.Parser.Tokens._XML, "TdXmlOrXmlTypeKeyword"), XmlOrXmlType.Xml},
			{(Tokens._XMLTYPE, "TdXmlOrXmlTypeKeyword"), XmlOrXmlType.XmlType},
			{(Miberia.AnsiSql.Parser.Tokens._MODIFIES, nameof(NoReadsModifiesKeyword)), NoReadsModifiesKeyword.Modifies},
			{(Miberia.AnsiSql.Parser.Tokens._NO, nameof(NoReadsModifiesKeyword)), NoReadsModifiesKeyword.No},
			{(Miberia.AnsiSql.Parser.Tokens._READS, nameof(NoReadsModifiesKeyword)), NoReadsModifiesKeyword.Reads},
			{(Miberia.AnsiSql.Parser.Tokens._C, nameof(LanguageNameKeyword)), LanguageNameKeyword.C},
			{(Tokens._CPP, nameof(LanguageNameKeyword)), LanguageNameKeyword.Cpp},
			{(Miberia.AnsiSql.Parser.Tokens._SQL, nameof(LanguageNameKeyword)), LanguageNameKeyword.Sql},
			{(Tokens._JAVA, nameof(LanguageNameKeyword)), LanguageNameKeyword.Java},
			{(Miberia.AnsiSql.Parser.Tokens._FOR, nameof(FromForKeyword)), FromForKeyword.For},
			{(Miberia.AnsiSql.Parser.Tokens._FROM_, nameof(FromForKeyword)), FromForKeyword.From},
			{(Tokens._JSON_SHRED_BATCH, nameof(JsonShredBatchKind)), JsonShredBatchKind.JsonShredBatch},
			{(Tokens._JSON_SHRED_BATCH_U, nameof(JsonShredBatchKind)), JsonShredBatchKind.JsonShredBatchU},
			{(Tokens._JSON_COMPOSE, nameof(T12JsonAggOrComposeKind)), T12JsonAggOrComposeKind.JsonCompose},
			{(Tokens._JSON_AGG, nameof(T12JsonAggOrComposeKind)), T12JsonAggOrComposeKind.JsonAgg},
			{(Tokens._AVE, nameof(T12ComputationalOperationAlias)), T12ComputationalOperationAlias.Ave},
			{(Tokens._AVERAGE, nameof(T12ComputationalOperationAlias)), T12ComputationalOperationAlias.Average},
			{(Tokens._SKEW, nameof(T12ComputationalOperationAlias)), T12ComputationalOperationAlias.Skew},
			{(Tokens._KURTOSIS, nameof(T12ComputationalOperationAlias)), T12ComputationalOperationAlias.Kurtosis},
			{(Tokens._MAXIMUM, nameof(T12ComputationalOperationAlias)), T12ComputationalOperationAlias.Maximum},
			{(Tokens._MINIMUM, nameof(T12ComputationalOperationAlias)), T12ComputationalOperationAlias.Minimum},
			{(Tokens._MINIMUM, nameof(ServerCharacterSetValue)), ServerCharacterSetValue.Minimum},
			{(Tokens._KANJI1, nameof(ServerCharacterSetValue)), ServerCharacterSetValue.Kanji1},
			{(Tokens._KANJISJIS, nameof(ServerCharacterSetValue)), ServerCharacterSetValue.KanjiSjis},
			{(Tokens._LATIN, nameof(ServerCharacterSetValue)), ServerCharacterSetValue.Latin},
			{(Tokens._GRAPHIC, nameof(ServerCharacterSetValue)), ServerCharacterSetValue.Graphic},
			{(Miberia.AnsiSql.Parser.Tokens._ALWAYS, nameof(BlockCompressionValue)), BlockCompressionValue.Always},
			{(Miberia.AnsiSql.Parser.Tokens._DEFAULT, nameof(BlockCompressionValue)), BlockCompressionValue.Default},
			{(Tokens._MANUAL, nameof(BlockCompressionValue)), BlockCompressionValue.Manual},
			{(Miberia.AnsiSql.Parser.Tokens._NEVER, nameof(BlockCompressionValue)), BlockCompressionValue.Never},
			{(Tokens._AUTOTEMP, nameof(BlockCompressionValue)), BlockCompressionValue.Autotemp},
			{(Tokens._X, nameof(HexadecimalLiteralTypeKind)), HexadecimalLiteralTypeKind.X},
			{(Tokens._XB, nameof(HexadecimalLiteralTypeKind)), HexadecimalLiteralTypeKind.Xb},
			{(Tokens._XBF, nameof(HexadecimalLiteralTypeKind)), HexadecimalLiteralTypeKind.Xbf},
			{(Tokens._XBV, nameof(HexadecimalLiteralTypeKind)), HexadecimalLiteralTypeKind.Xbv},
			{(Tokens._XC, nameof(HexadecimalLiteralTypeKind)), HexadecimalLiteralTypeKind.Xc},
			{(Tokens._XCF, nameof(HexadecimalLiteralTypeKind)), HexadecimalLiteralTypeKind.Xcf},
			{(Tokens._XCV, nameof(HexadecimalLiteralTypeKind)), HexadecimalLiteralTypeKind.Xcv},
			{(Tokens._XI, nameof(HexadecimalLiteralTypeKind)), HexadecimalLiteralTypeKind.Xi},
			{(Tokens._XI1, nameof(HexadecimalLiteralTypeKind)), HexadecimalLiteralTypeKind.Xi1},
			{(Tokens._XI2, nameof(HexadecimalLiteralTypeKind)), HexadecimalLiteralTypeKind.Xi2},
			{(Tokens._XI4, nameof(HexadecimalLiteralTypeKind)), HexadecimalLiteralTypeKind.Xi4},
			{(Tokens._XI8, nameof(HexadecimalLiteralTypeKind)), HexadecimalLiteralTypeKind.Xi8},
			{(Miberia.AnsiSql.Parser.Tokens._EXCLUDING, nameof(InExCludingKeyword)), InExCludingKeyword.Excluding},
			{(Miberia.AnsiSql.Parser.Tokens._INCLUDING, nameof(InExCludingKeyword)), InExCludingKeyword.Including},
			{(Miberia.AnsiSql.Parser.Tokens._CONTENT, nameof(DocumentContentSequenceKeyword)), DocumentContentSequenceKeyword.Content},
			{(Tokens._DOCUMENT, nameof(DocumentContentSequenceKeyword)), DocumentContentSequenceKeyword.Document},
			{(Miberia.AnsiSql.Parser.Tokens._SEQUENCE, nameof(DocumentContentSequenceKeyword)), DocumentContentSequenceKeyword.Sequence},
			{(Miberia.AnsiSql.Parser.Tokens._COMPATIBLE, nameof(CalendarValues)), CalendarValues.Compatible},
			{(Tokens._ISO, nameof(CalendarValues)), CalendarValues.Iso},
			{(Tokens._TERADATA, nameof(CalendarValues)), CalendarValues.TeraData},
			{(Miberia.AnsiSql.Parser.Tokens._DEFAULT, nameof(NotationValues)), NotationValues.Default},
			{(Miberia.AnsiSql.Parser.Tokens._ERROR, nameof(NotationValues)), NotationValues.Error},
			{(Tokens._LIST, nameof(NotationValues)), NotationValues.List},
			{(Miberia.AnsiSql.Parser.Tokens._NULL, nameof(NotationValues)), NotationValues.Null},
			{(Miberia.AnsiSql.Parser.Tokens._FUNCTION, nameof(SessionDebugType)), SessionDebugType.Function},
			{(Miberia.AnsiSql.Parser.Tokens._METHOD, nameof(SessionDebugType)), SessionDebugType.Method},
			{(Miberia.AnsiSql.Parser.Tokens._PROCEDURE, nameof(SessionDebugType)), SessionDebugType.Procedure},

			{(Tokens._XMLCOMMENT, nameof(XmlCommonFunctionsKeywords)), XmlCommonFunctionsKeywords.Xmlcomment},
			{(Tokens._XMLCONCAT, nameof(XmlCommonFunctionsKeywords)), XmlCommonFunctionsKeywords.Xmlconcat},
			{(Tokens._XMLPI, nameof(XmlCommonFunctionsKeywords)), XmlCommonFunctionsKeywords.Xmlpi},
			{(Tokens._XMLDOCUMENT, nameof(XmlCommonFunctionsKeywords)), XmlCommonFunctionsKeywords.Xmldocument},
			{(Tokens._XMLTEXT, nameof(XmlCommonFunctionsKeywords)), XmlCommonFunctionsKeywords.Xmltext},

			{(Miberia.AnsiSql.Parser.Tokens._SELECT, nameof(FunctionValues)), FunctionValues.Select},
			{(Miberia.AnsiSql.Parser.Tokens._UPDATE, nameof(FunctionValues)), FunctionValues.Update},
			{(Miberia.AnsiSql.Parser.Tokens._DELETE, nameof(FunctionValues)), FunctionValues.Delete},
			{(Miberia.AnsiSql.Parser.Tokens._INSERT, nameof(FunctionValues)), FunctionValues.Insert},

			{(Miberia.AnsiSql.Parser.Tokens._SQL, nameof(LoggingOptionKeyword)), LoggingOptionKeyword.Sql},
			{(Miberia.AnsiSql.Parser.Tokens._ALL, nameof(LoggingOptionKeyword)), LoggingOptionKeyword.All},
			{(Tokens._EXPLAIN, nameof(LoggingOptionKeyword)), LoggingOptionKeyword.Explain},
			{(Miberia.AnsiSql.Parser.Tokens._NONE, nameof(LoggingOptionKeyword)), LoggingOptionKeyword.None},
			{(Tokens._PARAMINFO, nameof(LoggingOptionKeyword)), LoggingOptionKeyword.Paraminfo},
			{(Tokens._FEATUREINFO, nameof(LoggingOptionKeyword)), LoggingOptionKeyword.Featureinfo},
			{(Tokens._STEPINFO, nameof(LoggingOptionKeyword)), LoggingOptionKeyword.Stepinfo},
			{(Tokens._UTILITYINFO, nameof(LoggingOptionKeyword)), LoggingOptionKeyword.Utilityinfo},
			{(Tokens._USECOUNT, nameof(LoggingOptionKeyword)), LoggingOptionKeyword.Usecount},

			{(Tokens._CPUTIME, nameof(IOUnitsKeyword)), IOUnitsKeyword.Cputime},
			{(Tokens._ELAPSEDSEC, nameof(IOUnitsKeyword)), IOUnitsKeyword.Elapsedsec},
			{(Tokens._ELAPSEDTIME, nameof(IOUnitsKeyword)), IOUnitsKeyword.Elapsedtime},
			{(Tokens._CPUTIMENORM, nameof(IOUnitsKeyword)), IOUnitsKeyword.Cputimenorm},
			{(Tokens._IOCOUNT, nameof(IOUnitsKeyword)), IOUnitsKeyword.Iocount},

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
			{(Miberia.AnsiSql.Parser.Tokens._TYPE, nameof(CommentOnKind)), CommentOnKind.Type_},
			{(Miberia.AnsiSql.Parser.Tokens._PROFILE, nameof(CommentOnKind)), CommentOnKind.Profile},

			{(Tokens._DUAL, nameof(AfterJournalValues)), AfterJournalValues.Dual},
			{(Miberia.AnsiSql.Parser.Tokens._LOCAL, nameof(AfterJournalValues)), AfterJournalValues.Local},
			{(Miberia.AnsiSql.Parser.Tokens._NO, nameof(AfterJournalValues)), AfterJournalValues.No},

			{(Tokens._RESET, nameof(SetOrResetKeyword)), SetOrResetKeyword.Reset},
			{(Miberia.AnsiSql.Parser.Tokens._SET, nameof(SetOrResetKeyword)), SetOrResetKeyword.Set},

			{(Miberia.AnsiSql.Parser.Tokens._ALL, nameof(FlushOptions)), FlushOptions.All},
			{(Tokens._ALLDBQL, nameof(FlushOptions)), FlushOptions.Alldbql},
			{(Tokens._ALLTDWM, nameof(FlushOptions)), FlushOptions.Alltdwm},
			{(Miberia.AnsiSql.Parser.Tokens._DEFAULT, nameof(FlushOptions)), FlushOptions.Default},
			{(Tokens._EXPLAIN, nameof(FlushOptions)), FlushOptions.Explain},
			{(Tokens._LOCK, nameof(FlushOptions)), FlushOptions.Lock},
			{(Tokens._OBJECTS, nameof(FlushOptions)), FlushOptions.Objects},
			{(Tokens._PARAMINFO, nameof(FlushOptions)), FlushOptions.Paraminfo},
			{(Miberia.AnsiSql.Parser.Tokens._SQL, nameof(FlushOptions)), FlushOptions.Sql},
			{(Tokens._STATUSAGE, nameof(FlushOptions)), FlushOptions.Statusage},
			{(Tokens._STEPINFO, nameof(FlushOptions)), FlushOptions.Stepinfo},
			{(Tokens._SUMMARY, nameof(FlushOptions)), FlushOptions.Summary},
			{(Tokens._TDWMEVENT, nameof(FlushOptions)), FlushOptions.Tdwmevent},
			{(Tokens._TDWMEXCEPTION, nameof(FlushOptions)), FlushOptions.Tdwmexception},
			{(Tokens._TDWMHISTORY, nameof(FlushOptions)), FlushOptions.Tdwmhistory},
			{(Tokens._USECOUNT, nameof(FlushOptions)), FlushOptions.Usecount},
			{(Tokens._XMLPLAN, nameof(FlushOptions)), FlushOptions.Xmlplan},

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

			{(Tokens._TRANSACTIONTIME, nameof(TransactionTimeValidTime)), TransactionTimeValidTime.Transactiontime},
			{(Tokens._VALIDTIME, nameof(TransactionTimeValidTime)), TransactionTimeValidTime.Validtime},

			{(Miberia.AnsiSql.Parser.Tokens._NULL, nameof(DateformValues)), DateformValues.Null},
			{(Tokens._ANSIDATE, nameof(DateformValues)), DateformValues.Ansidate},
			{(Tokens._INTEGERDATE, nameof(DateformValues)), DateformValues.Integerdate},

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
			{(Tokens._JIS_COLL, nameof(CollationValues)), CollationValues.JisColl},
			{(Tokens._CHARSET_COLL, nameof(CollationValues)), CollationValues.CharsetColl},

			{(Tokens._U_GRAPHIC, nameof(CharacterSetKeyword)), CharacterSetKeyword.UGraphic},
			{(Tokens._U_LATIN, nameof(CharacterSetKeyword)), CharacterSetKeyword.ULatin},
			{(Tokens._U_UNICODE, nameof(CharacterSetKeyword)), CharacterSetKeyword.UUnicode},
			{(Tokens._U_KANJISJIS, nameof(CharacterSetKeyword)), CharacterSetKeyword.UKanjiSjis},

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
			{(Miberia.AnsiSql.Parser.Tokens._DOUBLEDOT, nameof(DotDoubleDotOperator)), DotDoubleDotOperator.Doubledot},
		};
}
