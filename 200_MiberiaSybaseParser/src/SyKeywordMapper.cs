using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.Parser.KeywordMapping;
using Miberia.Sybase.Sql.Ast;
using System;
using System.Collections.Generic;

namespace Miberia.Sybase.Parser {
	/// <summary>
	/// The keyword-to-enum table for this dialect. It uses the dialect's own token numbers from
	/// Tokens, so an entry only works if the scanner also emits that kind.
	/// </summary>
	public class SyKeywordMapper : SqlKeywordMapperBase<SyKeywordMapper> {

        public override E GetKeyword<E>(Token token, string enumName) {
            // A missing (kind, enumName) pair returns default(E), which is the enum's zero value,
            // so a caller can't tell "not mapped" apart from a member whose value is zero. The
            // cast assumes E is the enum type stored under that name.
            return TokenToKeyword.TryGetValue((token.kind, enumName), out var res) ? (E)res : default;
		}

		/// <summary>
		/// The key is the token kind together with the enum name, so one keyword can map into
		/// several enums. EVENT maps to both SyMessageLogType and ObjectNameKeywords, and USER to
		/// both CurrentValueKeyword and ObjectNameKeywords. Adding a pair that is already present
		/// throws while the initializer runs.
		/// </summary>
		protected override Dictionary<(int Kind, string EnumName), Enum> TokenToKeyword { get; } = new Dictionary<(int tokenKind, string EnumName), Enum>() {
				{(Tokens._DATABASE,	"CurrentValueKeyword"),		CurrentValueKeyword.DATABASE},
				{(Tokens._DATE,		"CurrentValueKeyword"),		CurrentValueKeyword.DATE},
                {(Tokens._PUBLISHER,"CurrentValueKeyword"),		CurrentValueKeyword.PUBLISHER},
                {(Tokens._TIME,		"CurrentValueKeyword"),		CurrentValueKeyword.TIME},
                {(Tokens._USER,		"CurrentValueKeyword"),		CurrentValueKeyword.USER},

                {(Tokens._PARTITION,"PartitionSubpartition"),	PartitionSubpartition.PARTITION},
                {(Tokens._SUBPARTITION,"PartitionSubpartition"),PartitionSubpartition.SUBPARTITION},

                {(Tokens._FILE,		"FileValue"),				FileValue.FILE },
                {(Tokens._VALUE,	"FileValue"),				FileValue.VALUE },

                {(Tokens._TEXT,		"TextBcp"),					TextBcp.TEXT},
                {(Tokens._BCP,		"TextBcp"),					TextBcp.BCP},

                {(Tokens._ON,		"StripMode"),				StripMode.ON},
				{(Tokens._OFF,		"StripMode"),				StripMode.OFF},
                {(Tokens._BOTH,		"StripMode"),				StripMode.BOTH},
                {(Tokens._LTRIM,	"StripMode"),				StripMode.LTRIM},
                {(Tokens._RTRIM,	"StripMode"),				StripMode.RTRIM},

                {(Tokens._ALLPAGES,	"SyLockType"),				SyLockType.ALLPAGES},
                {(Tokens._DATAPAGES,"SyLockType"),				SyLockType.DATAPAGES},
                {(Tokens._DATAROWS,	"SyLockType"),				SyLockType.DATAROWS},

                {(Tokens._EVENT,	"SyMessageLogType"),		SyMessageLogType.EVENT},
                {(Tokens._SYSTEM,	"SyMessageLogType"),		SyMessageLogType.SYSTEM},

                {(Tokens._ACTION,	"SyMessageType"),			SyMessageType.ACTION},
                {(Tokens._INFO,		"SyMessageType"),			SyMessageType.INFO},
                {(Tokens._STATUS,	"SyMessageType"),			SyMessageType.STATUS},
                {(Tokens._WARNING,	"SyMessageType"),			SyMessageType.WARNING},

                {(Tokens._COLUMN,	"ObjectNameKeywords"),		ObjectNameKeywords.COLUMN},
                {(Tokens._DBSPACE,	"ObjectNameKeywords"),		ObjectNameKeywords.DBSPACE},
				{(Tokens._EVENT,	"ObjectNameKeywords"),		ObjectNameKeywords.EVENT},
				{(Tokens._PROCEDURE,"ObjectNameKeywords"),		ObjectNameKeywords.PROCEDURE},
				{(Tokens._SERVICE,	"ObjectNameKeywords"),		ObjectNameKeywords.SERVICE},
				{(Tokens._TRIGGER,	"ObjectNameKeywords"),		ObjectNameKeywords.TRIGGER},
				{(Tokens._USER,		"ObjectNameKeywords"),		ObjectNameKeywords.USER},

            };

	}
}
