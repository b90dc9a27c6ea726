using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser.KeywordMapping;
using System;
using System.Collections.Generic;

namespace Miberia.Hv.Sql.Parser
{
    /// <summary>
    /// The base type is parameterized on this class itself, which gives each dialect mapper its own
    /// specialization of the shared keyword lookup.
    /// </summary>
    public class HvKeywordMapper : 
        SqlKeywordMapperBase<HvKeywordMapper>
    {
        /// <summary>
        /// The group name is matched exactly and case-sensitively against the keys below, so it
        /// must be spelled as it appears there, including its capitalization.
        /// </summary>
        public override E GetKeyword< E>(Token token, string enumName)
        {
            if (!this.TokenToKeyword.TryGetValue((token.kind, enumName), out var result))
            {
                // An unknown token and group pair yields default(E), which for an enum is the
                // member with value zero, or the bare number zero if no member has that value.
                // Callers cannot tell this apart from a real match on a zero-valued member.
                return default;
            }

            // The boxed Enum is unboxed to E, so E must be the exact enum type stored for this
            // group; asking for a different enum type with a matching name throws
            // InvalidCastException rather than returning the default.
            return (E)(object) result;
        }

        /// <summary>
        /// The key pairs a token kind with a keyword group name, so one token kind can map into
        /// several groups; for example _TEXTFILE resolves to different values under
        /// "HvStoredByKeywords" and "HvFIleFormatKeywords". A duplicate pair in this initializer
        /// throws when the class is first used, because collection initializers call Add.
        /// </summary>
        protected override Dictionary<(int kind, string kindName), Enum> TokenToKeyword { get; } = new Dictionary<(int kind, string kindName), Enum>
        {

            { (Miberia.AnsiSql.Parser.Tokens._AS, "HvAsByKeywords"), Miberia.Hv.Sql.Ast.HvAsByKeywords._AS},
            { (Miberia.AnsiSql.Parser.Tokens._BY, "HvAsByKeywords"), Miberia.Hv.Sql.Ast.HvAsByKeywords._BY},
            { (Miberia.AnsiSql.Parser.Tokens._AVRO, "HvStoredByKeywords"), Miberia.Hv.Sql.Ast.HvStoredByKeywords._AVRO},
            { (Tokens._DIRECTORIES, "HvStoredByKeywords"), Miberia.Hv.Sql.Ast.HvStoredByKeywords._DIRECTORIES},
            { (Tokens._JSONFILE, "HvStoredByKeywords"), Miberia.Hv.Sql.Ast.HvStoredByKeywords._JSONFILE},
            { (Miberia.AnsiSql.Parser.Tokens._ORC, "HvStoredByKeywords"), Miberia.Hv.Sql.Ast.HvStoredByKeywords._ORC},
            { (Tokens._TEXTFILE, "HvStoredByKeywords"), Miberia.Hv.Sql.Ast.HvStoredByKeywords._TEXTFILE},
            { (Miberia.AnsiSql.Parser.Tokens._PARQUET, "HvStoredByKeywords"), Miberia.Hv.Sql.Ast.HvStoredByKeywords._PARQUET},
            { (Tokens._RCFILE, "HvStoredByKeywords"), Miberia.Hv.Sql.Ast.HvStoredByKeywords._RCFILE},
            { (Tokens._SEQUENCEFILE, "HvStoredByKeywords"), Miberia.Hv.Sql.Ast.HvStoredByKeywords._SEQUENCEFILE},
            { (Miberia.AnsiSql.Parser.Tokens._INTO, "OverwriteInto"), Miberia.Hv.Sql.Ast.OverwriteInto._INTO},
            { (Miberia.AnsiSql.Parser.Tokens._OVERWRITE, "OverwriteInto"), Miberia.Hv.Sql.Ast.OverwriteInto._OVERWRITE},
            { (Miberia.AnsiSql.Parser.Tokens._PROCEDURE, "HvProcedureProcKeywords"), Miberia.Hv.Sql.Ast.HvProcedureProcKeywords._PROCEDURE},
            { (Tokens._PROC, "HvProcedureProcKeywords"), Miberia.Hv.Sql.Ast.HvProcedureProcKeywords._PROC},
            { (Tokens._TERMINATED, "HvDefinedTerminatedKeywords"), Miberia.Hv.Sql.Ast.HvDefinedTerminatedKeywords._TERMINATED},
            { (Tokens._DEFINED, "HvDefinedTerminatedKeywords"), Miberia.Hv.Sql.Ast.HvDefinedTerminatedKeywords._DEFINED},
            { (Tokens._TEXTFILE, "HvFIleFormatKeywords"), Miberia.Hv.Sql.Ast.HvFIleFormatKeywords._TEXTFILE},
            { (Miberia.AnsiSql.Parser.Tokens._STRING, "HvTypeAlias"), Miberia.Hv.Sql.Ast.HvTypeAlias._STRING},
            { (Tokens._VARCHAR2, "HvTypeAlias"), Miberia.Hv.Sql.Ast.HvTypeAlias._VARCHAR2},
            { (Miberia.AnsiSql.Parser.Tokens._NUMBER, "HvTypeAlias"), Miberia.Hv.Sql.Ast.HvTypeAlias._NUMBER},
            { (Miberia.AnsiSql.Parser.Tokens._EQ, "AssignOperators"), Miberia.AnsiSql.AST.AssignOperators._EQ},
            { (Miberia.AnsiSql.Parser.Tokens._COLONASSIGN, "AssignOperators"), Miberia.AnsiSql.AST.AssignOperators._COLONASSIGN},
            { (Tokens._ROWTYPE, "HvRowTypeTypeKeywords"), Miberia.Hv.Sql.Ast.HvRowTypeTypeKeywords._ROWTYPE},
            { (Miberia.AnsiSql.Parser.Tokens._TYPE, "HvRowTypeTypeKeywords"), Miberia.Hv.Sql.Ast.HvRowTypeTypeKeywords._TYPE},
            { (Miberia.AnsiSql.Parser.Tokens._FOUND, "HvCursorAttributeKeywords"), Miberia.Hv.Sql.Ast.HvCursorAttributeKeywords._FOUND},
            { (Tokens._ISOPEN, "HvCursorAttributeKeywords"), Miberia.Hv.Sql.Ast.HvCursorAttributeKeywords._ISOPEN},
            { (Tokens._NOTFOUND, "HvCursorAttributeKeywords"), Miberia.Hv.Sql.Ast.HvCursorAttributeKeywords._NOTFOUND},
            { (Miberia.AnsiSql.Parser.Tokens._DATABASE, "HvDbSchemaConnectorKeywords"), Miberia.Hv.Sql.Ast.HvDbSchemaConnectorKeywords._DATABASE},
            { (Miberia.AnsiSql.Parser.Tokens._SCHEMA, "HvDbSchemaConnectorKeywords"), Miberia.Hv.Sql.Ast.HvDbSchemaConnectorKeywords._SCHEMA},
            { (Tokens._CONNECTOR, "HvDbSchemaConnectorKeywords"), Miberia.Hv.Sql.Ast.HvDbSchemaConnectorKeywords._CONNECTOR},
            { (Tokens._EXTENDED, "HvExtendedFormattedKeywords"), Miberia.Hv.Sql.Ast.HvExtendedFormattedKeywords._EXTENDED},
            { (Tokens._FORMATTED, "HvExtendedFormattedKeywords"), Miberia.Hv.Sql.Ast.HvExtendedFormattedKeywords._FORMATTED},
            { (Tokens._RECORDREADER, "HvRecordReaderOrWriter"), Miberia.Hv.Sql.Ast.HvRecordReaderOrWriter._RECORDREADER},
            { (Tokens._RECORDWRITER, "HvRecordReaderOrWriter"), Miberia.Hv.Sql.Ast.HvRecordReaderOrWriter._RECORDWRITER},
            { (Tokens._SEMI, "HvSemiAnti"), Miberia.Hv.Sql.Ast.HvSemiAnti._SEMI},
            { (Tokens._ANTI, "HvSemiAnti"), Miberia.Hv.Sql.Ast.HvSemiAnti._ANTI},
            { (Miberia.AnsiSql.Parser.Tokens._SET, "HvSetUnsetKeywords"), Miberia.Hv.Sql.Ast.HvSetUnsetKeywords._SET},
            { (Tokens._UNSET, "HvSetUnsetKeywords"), Miberia.Hv.Sql.Ast.HvSetUnsetKeywords._UNSET}
        };
    }
}
