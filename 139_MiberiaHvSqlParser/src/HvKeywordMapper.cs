/*
 * Turns scanner tokens into keyword enum values for the Hv SQL dialect. The parser calls
 * GetKeyword with a token and the name of the enum it expects. That pair is looked up in
 * TokenToKeyword, and the stored enum value comes back as the requested type. Because the enum
 * name is part of the key, one token kind can stand for different keywords in different grammar
 * spots. For example, _TEXTFILE maps to HvStoredByKeywords.Textfile under one name and to
 * HvFIleFormatKeywords.Textfile under another.
 */
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser.KeywordMapping;
using System;
using System.Collections.Generic;

namespace Miberia.Hv.Sql.Parser
{
    /// <summary>
    /// Passes itself as the generic argument of the base class and overrides both the lookup method
    /// and the table it reads from.
    /// </summary>
    public class HvKeywordMapper : 
        SqlKeywordMapperBase<HvKeywordMapper>
    {
        /// <summary>
        /// Callers must pass an enumName that matches E, since the table value found under that
        /// name is cast straight to E.
        /// </summary>
        public override E GetKeyword< E>(Token token, string enumName)
        {
            // The key is a value tuple, so lookup compares the token kind and the enum name by
            // value; the name comparison is the dictionary's default, case-sensitive string
            // equality.
            if (!this.TokenToKeyword.TryGetValue((token.kind, enumName), out var result))
            {
                // A pair that is not in the table gives default(E), the zero value of the enum,
                // instead of throwing.
                return default;
            }

            // The stored value is a boxed Enum, and C# has no direct conversion from Enum to a
            // type parameter, so it goes through object and is unboxed as E.
            return (E)(object) result;
        }

        /// <summary>
        /// Each entry pairs a token kind with an enum name. For example, a token of kind _BY looked
        /// up under "HvAsByKeywords" yields HvAsByKeywords.By, and _EQ under "AssignOperators"
        /// yields the ANSI AssignOperators.Equal. Repeating an exact pair in this initializer would
        /// make Dictionary.Add throw when the instance is built.
        /// </summary>
        protected override Dictionary<(int tokenKind, string enumName), Enum> TokenToKeyword { get; } = new Dictionary<(int tokenKind, string enumName), Enum>
        {

            { (Miberia.AnsiSql.Parser.Tokens._AS, "HvAsByKeywords"), Miberia.Hv.Sql.Ast.HvAsByKeywords.Aas},
            { (Miberia.AnsiSql.Parser.Tokens._BY, "HvAsByKeywords"), Miberia.Hv.Sql.Ast.HvAsByKeywords.By},
            { (Miberia.AnsiSql.Parser.Tokens._AVRO, "HvStoredByKeywords"), Miberia.Hv.Sql.Ast.HvStoredByKeywords.Avro},
            { (Tokens._DIRECTORIES, "HvStoredByKeywords"), Miberia.Hv.Sql.Ast.HvStoredByKeywords.Directories},
            { (Tokens._JSONFILE, "HvStoredByKeywords"), Miberia.Hv.Sql.Ast.HvStoredByKeywords.Jsonfile},
            { (Miberia.AnsiSql.Parser.Tokens._ORC, "HvStoredByKeywords"), Miberia.Hv.Sql.Ast.HvStoredByKeywords.Orc},
            { (Tokens._TEXTFILE, "HvStoredByKeywords"), Miberia.Hv.Sql.Ast.HvStoredByKeywords.Textfile},
            { (Miberia.AnsiSql.Parser.Tokens._PARQUET, "HvStoredByKeywords"), Miberia.Hv.Sql.Ast.HvStoredByKeywords.Parquet},
            { (Tokens._RCFILE, "HvStoredByKeywords"), Miberia.Hv.Sql.Ast.HvStoredByKeywords.Rcfile},
            { (Tokens._SEQUENCEFILE, "HvStoredByKeywords"), Miberia.Hv.Sql.Ast.HvStoredByKeywords.Sequencefile},
            { (Miberia.AnsiSql.Parser.Tokens._INTO, "OverwriteInto"), Miberia.Hv.Sql.Ast.OverwriteInto.Into},
            { (Miberia.AnsiSql.Parser.Tokens._OVERWRITE, "OverwriteInto"), Miberia.Hv.Sql.Ast.OverwriteInto.Overwrite},
            { (Miberia.AnsiSql.Parser.Tokens._PROCEDURE, "HvProcedureProcKeywords"), Miberia.Hv.Sql.Ast.HvProcedureProcKeywords.Procedure},
            { (Tokens._PROC, "HvProcedureProcKeywords"), Miberia.Hv.Sql.Ast.HvProcedureProcKeywords.Proc},
            { (Tokens._TERMINATED, "HvDefinedTerminatedKeywords"), Miberia.Hv.Sql.Ast.HvDefinedTerminatedKeywords.Terminated},
            { (Tokens._DEFINED, "HvDefinedTerminatedKeywords"), Miberia.Hv.Sql.Ast.HvDefinedTerminatedKeywords.Defined},
            { (Tokens._TEXTFILE, "HvFIleFormatKeywords"), Miberia.Hv.Sql.Ast.HvFIleFormatKeywords.Textfile},
            { (Miberia.AnsiSql.Parser.Tokens._STRING, "HvTypeAlias"), Miberia.Hv.Sql.Ast.HvTypeAlias.String},
            { (Tokens._VARCHAR2, "HvTypeAlias"), Miberia.Hv.Sql.Ast.HvTypeAlias.Varchar2},
            { (Miberia.AnsiSql.Parser.Tokens._NUMBER, "HvTypeAlias"), Miberia.Hv.Sql.Ast.HvTypeAlias.Number},
            { (Miberia.AnsiSql.Parser.Tokens._EQ, "AssignOperators"), Miberia.AnsiSql.AST.AssignOperators.Equal},
            { (Miberia.AnsiSql.Parser.Tokens._COLONASSIGN, "AssignOperators"), Miberia.AnsiSql.AST.AssignOperators.ColonAssign},
            { (Tokens._ROWTYPE, "HvRowTypeTypeKeywords"), Miberia.Hv.Sql.Ast.HvRowTypeTypeKeywords.Rowtype},
            { (Miberia.AnsiSql.Parser.Tokens._TYPE, "HvRowTypeTypeKeywords"), Miberia.Hv.Sql.Ast.HvRowTypeTypeKeywords.Type},
            { (Miberia.AnsiSql.Parser.Tokens._FOUND, "HvCursorAttributeKeywords"), Miberia.Hv.Sql.Ast.HvCursorAttributeKeywords.Found},
            { (Tokens._ISOPEN, "HvCursorAttributeKeywords"), Miberia.Hv.Sql.Ast.HvCursorAttributeKeywords.Isopen},
            { (Tokens._NOTFOUND, "HvCursorAttributeKeywords"), Miberia.Hv.Sql.Ast.HvCursorAttributeKeywords.Notfound},
            { (Miberia.AnsiSql.Parser.Tokens._DATABASE, "HvDbSchemaConnectorKeywords"), Miberia.Hv.Sql.Ast.HvDbSchemaConnectorKeywords.Database},
            { (Miberia.AnsiSql.Parser.Tokens._SCHEMA, "HvDbSchemaConnectorKeywords"), Miberia.Hv.Sql.Ast.HvDbSchemaConnectorKeywords.Schema},
            { (Tokens._CONNECTOR, "HvDbSchemaConnectorKeywords"), Miberia.Hv.Sql.Ast.HvDbSchemaConnectorKeywords.Connector},
            { (Tokens._EXTENDED, "HvExtendedFormattedKeywords"), Miberia.Hv.Sql.Ast.HvExtendedFormattedKeywords.Extended},
            { (Tokens._FORMATTED, "HvExtendedFormattedKeywords"), Miberia.Hv.Sql.Ast.HvExtendedFormattedKeywords.Formatted},
            { (Tokens._RECORDREADER, "HvRecordReaderOrWriter"), Miberia.Hv.Sql.Ast.HvRecordReaderOrWriter.RecordReader},
            { (Tokens._RECORDWRITER, "HvRecordReaderOrWriter"), Miberia.Hv.Sql.Ast.HvRecordReaderOrWriter.RecordWriter},
            { (Tokens._SEMI, "HvSemiAnti"), Miberia.Hv.Sql.Ast.HvSemiAnti.Semi},
            { (Tokens._ANTI, "HvSemiAnti"), Miberia.Hv.Sql.Ast.HvSemiAnti.Anti},
            { (Miberia.AnsiSql.Parser.Tokens._SET, "HvSetUnsetKeywords"), Miberia.Hv.Sql.Ast.HvSetUnsetKeywords.Set},
            { (Tokens._UNSET, "HvSetUnsetKeywords"), Miberia.Hv.Sql.Ast.HvSetUnsetKeywords.Unset}
        };
    }
}
