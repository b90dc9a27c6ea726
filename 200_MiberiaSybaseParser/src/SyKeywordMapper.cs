/*
 * Turns a parsed token into a keyword enum value, keyed by both the token kind and the name of the
 * enum the caller asks for. The same token can give different values depending on that name:
 * _EVENT gives SyMessageLogType.Event under "SyMessageLogType" but ObjectNameKeywords.Event under
 * "ObjectNameKeywords", and _USER maps under both "CurrentValueKeyword" and "ObjectNameKeywords".
 */
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.Parser.KeywordMapping;
using Miberia.Sybase.Sql.Ast;
using System;
using System.Collections.Generic;

namespace Miberia.Sybase.Parser {
	public class SyKeywordMapper : SqlKeywordMapperBase<SyKeywordMapper> {

        /// <summary>
        /// A pair that is not in the table returns default(E), which is the enum's zero value,
        /// instead of throwing, so callers cannot tell a miss from a stored zero value.
        /// </summary>
        public override E GetKeyword<E>(Token token, string enumName) {
            return TokenToKeyword.TryGetValue((token.kind, enumName), out var res) ? (E)res : default;
		}

		/// <summary>
		/// Keys are (token kind, enum name) tuples compared by value, and the name is matched by
		/// ordinary string equality, so its spelling and case must equal what callers pass. The
		/// collection initializer calls Add, so a repeated pair makes constructing the mapper throw
		/// ArgumentException. A kind with no entry, such as _BYTE, always produces the default.
		/// </summary>
		protected override Dictionary<(int tokenKind, string enumName), Enum> TokenToKeyword { get; } = new Dictionary<(int tokenKind, string EnumName), Enum>() {
				{(Tokens._DATABASE,	"CurrentValueKeyword"),		CurrentValueKeyword.Database},
				{(Tokens._DATE,		"CurrentValueKeyword"),		CurrentValueKeyword.Date},
                {(Tokens._PUBLISHER,"CurrentValueKeyword"),		CurrentValueKeyword.Publisher},
                {(Tokens._TIME,		"CurrentValueKeyword"),		CurrentValueKeyword.Time},
                {(Tokens._USER,		"CurrentValueKeyword"),		CurrentValueKeyword.User},

                {(Tokens._PARTITION,"PartitionSubpartition"),	PartitionSubpartition.Partition},
                {(Tokens._SUBPARTITION,"PartitionSubpartition"),PartitionSubpartition.Subpartition},

                {(Tokens._FILE,		"FileValue"),				FileValue.File },
                {(Tokens._VALUE,	"FileValue"),				FileValue.Value },

                {(Tokens._TEXT,		"TextBcp"),					TextBcp.Text},
                {(Tokens._BCP,		"TextBcp"),					TextBcp.Bcp},

                {(Tokens._ON,		"StripMode"),				StripMode.On},
				{(Tokens._OFF,		"StripMode"),				StripMode.Off},
                {(Tokens._BOTH,		"StripMode"),				StripMode.Both},
                {(Tokens._LTRIM,	"StripMode"),				StripMode.Ltrim},
                {(Tokens._RTRIM,	"StripMode"),				StripMode.Rtrim},

                {(Tokens._ALLPAGES,	"SyLockType"),				SyLockType.AllPages},
                {(Tokens._DATAPAGES,"SyLockType"),				SyLockType.DataPages},
                {(Tokens._DATAROWS,	"SyLockType"),				SyLockType.DataRows},

                {(Tokens._EVENT,	"SyMessageLogType"),		SyMessageLogType.Event},
                {(Tokens._SYSTEM,	"SyMessageLogType"),		SyMessageLogType.System},

                {(Tokens._ACTION,	"SyMessageType"),			SyMessageType.Action},
                {(Tokens._INFO,		"SyMessageType"),			SyMessageType.Info},
                {(Tokens._STATUS,	"SyMessageType"),			SyMessageType.Status},
                {(Tokens._WARNING,	"SyMessageType"),			SyMessageType.Warning},

                {(Tokens._COLUMN,	"ObjectNameKeywords"),		ObjectNameKeywords.Column},
                {(Tokens._DBSPACE,	"ObjectNameKeywords"),		ObjectNameKeywords.Dbspace},
				{(Tokens._EVENT,	"ObjectNameKeywords"),		ObjectNameKeywords.Event},
				{(Tokens._PROCEDURE,"ObjectNameKeywords"),		ObjectNameKeywords.Procedure},
				{(Tokens._SERVICE,	"ObjectNameKeywords"),		ObjectNameKeywords.Service},
				{(Tokens._TRIGGER,	"ObjectNameKeywords"),		ObjectNameKeywords.Trigger},
				{(Tokens._USER,		"ObjectNameKeywords"),		ObjectNameKeywords.User},

            };

	}
}
