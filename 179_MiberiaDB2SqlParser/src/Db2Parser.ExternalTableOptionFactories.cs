/*
 * Builds DB2 syntax-tree nodes for an external table reference and its importing options from
 * scanner tokens, inside the partial Db2Parser class. The private Create...Keyword helpers each
 * turn one token into a typed keyword node: they pass the token and the simple name of a target
 * type to the mapper field's GetKeyword, and attach atom metadata made from the same token. Each
 * helper returns null for a null token. The protected virtual Create...Option methods join these
 * helpers, ToAtom calls for fixed keywords and already-parsed SqlName or SqlExpr values into
 * option nodes. CreateExternalTableReference then takes the gathered option list and builds the
 * table reference around it, and a derived parser can override any of these virtual factories.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.DB2.Sql.Ast;
using System.Collections.Generic;
using System.Text;
using Zenletia.Parsers.Coco;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using Db2Keyword = Miberia.DB2.Sql.Ast.Keyword;

namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser: SqlParser
    {
        /// <summary>
        /// Makes the keyword node for a boolean-style token. It follows the same steps as every
        /// keyword helper below: check for null, take the simple type name, ask the mapper for the
        /// matching keyword, and build metadata from the token.
        /// </summary>
        private Db2BoolStyleKeyword CreateBoolStyleKeyword(Token token)
        {
            // A null token means the grammar did not match this optional word. The helper returns
            // null instead of a node, so option constructors that receive the result get a null
            // child.
            if (token != null)
            {
                // Only the simple type name is passed to the mapper as a string, for example
                // "BoolStyleBooleanStyle" with no namespace. The generic argument of GetKeyword
                // carries the type itself.
                var atomType = typeof(BoolStyleBooleanStyle).Name;
                AtomMetadata tZenletiaATMetaData;
                // CreateAtomMetadata fills the out local and returns by reference. That returned
                // reference is handed to the constructor with ref, which is why a local has to be
                // declared even though it is not read afterwards. The node keeps both the raw
                // token text (token.val) and the mapped keyword value.
                return new Db2BoolStyleKeyword(token.val, mapper.GetKeyword<BoolStyleBooleanStyle>(token, atomType), ref CreateAtomMetadata(token, out tZenletiaATMetaData));
            }
            return null;
        }

        /// <summary>
        /// Same steps as the boolean-style helper, typed for the CompressOption keyword set. Its
        /// result is the value part of the COMPRESS option built in CreateCompressOption.
        /// </summary>
        private Db2CompressOptionKeyword CreateCompressOptionKeyword(Token token)
        {
            if (token != null)
            {
                var atomType = typeof(CompressOption).Name;
                AtomMetadata tZenletiaATMetaData;
                return new Db2CompressOptionKeyword(token.val, mapper.GetKeyword<CompressOption>(token, atomType), ref CreateAtomMetadata(token, out tZenletiaATMetaData));
            }
            return null;
        }

        private Db2NonePlusBlankKeyword CreateNonePlusBlankKeyword(Token token)
        {
            if (token != null)
            {
                var atomType = typeof(NonePlusBlank).Name;
                AtomMetadata tZenletiaATMetaData;
                return new Db2NonePlusBlankKeyword(token.val, mapper.GetKeyword<NonePlusBlank>(token, atomType), ref CreateAtomMetadata(token, out tZenletiaATMetaData));
            }
            return null;
        }

        /// <summary>
        /// Shared by many options (CRINSTRING, CTRLCHARS, FILLRECORD, INCLUDEHIDDEN, LFINSTRING,
        /// NOLOG, QUOTEDNULL and the include-header option). They all reuse this one keyword node
        /// type for their value token.
        /// </summary>
        private Db2OnOffModeKeyword CreateOnOffModeKeyword(Token token)
        {
            if (token != null)
            {
                var atomType = typeof(OnOffModeKeyword).Name;
                AtomMetadata tZenletiaATMetaData;
                return new Db2OnOffModeKeyword(token.val, mapper.GetKeyword<OnOffModeKeyword>(token, atomType), ref CreateAtomMetadata(token, out tZenletiaATMetaData));
            }
            return null;
        }

        /// <summary>
        /// Used only by CreateEncodingOption for the value that follows ENCODING.
        /// </summary>
        private Db2EncodingValueKeyword CreateEncodingValueKeyword(Token token)
        {
            if (token != null)
            {
                var atomType = typeof(EncodingValue).Name;
                AtomMetadata tZenletiaATMetaData;
                return new Db2EncodingValueKeyword(token.val, mapper.GetKeyword<EncodingValue>(token, atomType), ref CreateAtomMetadata(token, out tZenletiaATMetaData));
            }
            return null;
        }

        /// <summary>
        /// Builds the option-name keyword itself, not its value. CreateFormatFileFormatOption pairs
        /// it with a TextInternalBinaryFixed value keyword.
        /// </summary>
        private Db2FormatFileFormatKeyword CreateFormatFileFormatKeyword(Token token)
        {
            if (token != null)
            {
                var atomType = typeof(FormatFileFormat).Name;
                AtomMetadata tZenletiaATMetaData;
                return new Db2FormatFileFormatKeyword(token.val, mapper.GetKeyword<FormatFileFormat>(token, atomType), ref CreateAtomMetadata(token, out tZenletiaATMetaData));
            }
            return null;
        }

        private Db2IncludeHeaderColumnNamesKeyword CreateIncludeHeaderColumnNamesKeyword(Token token)
        {
            if (token != null)
            {
                var atomType = typeof(IncludeHeaderColumnNames).Name;
                AtomMetadata tZenletiaATMetaData;
                return new Db2IncludeHeaderColumnNamesKeyword(token.val, mapper.GetKeyword<IncludeHeaderColumnNames>(token, atomType), ref CreateAtomMetadata(token, out tZenletiaATMetaData));
            }
            return null;
        }

        private Db2TextInternalBinaryFixedKeyword CreateTextInternalBinaryFixedKeyword(Token token)
        {
            if (token != null)
            {
                var atomType = typeof(TextInternalBinaryFixed).Name;
                AtomMetadata tZenletiaATMetaData;
                return new Db2TextInternalBinaryFixedKeyword(token.val, mapper.GetKeyword<TextInternalBinaryFixed>(token, atomType), ref CreateAtomMetadata(token, out tZenletiaATMetaData));
            }
            return null;
        }

        /// <summary>
        /// Builds the option-name keyword for the ignore-zero/trim-nulls option. Its value comes
        /// from CreateOnOffTrueFalseKeepKeyword.
        /// </summary>
        private Db2IgnoreZeroTrimNullsKeyword CreateIgnoreZeroTrimNullsKeyword(Token token)
        {
            if (token != null)
            {
                var atomType = typeof(IgnoreZeroTrimNulls).Name;
                Zenletia.Common.AST.AtomMetadata tZenletiaATMetaData;
                return new Db2IgnoreZeroTrimNullsKeyword(token.val, mapper.GetKeyword<IgnoreZeroTrimNulls>(token, atomType), ref CreateAtomMetadata(token, out tZenletiaATMetaData));
            }
            return null;
        }

        private Db2OnOffTrueFalseKeepKeyword CreateOnOffTrueFalseKeepKeyword(Token token)
        {
            if (token != null)
            {
                var atomType = typeof(OnOffTrueFalseKeep).Name;
                AtomMetadata tZenletiaATMetaData;
                return new Db2OnOffTrueFalseKeepKeyword(token.val, mapper.GetKeyword<OnOffTrueFalseKeep>(token, atomType), ref CreateAtomMetadata(token, out tZenletiaATMetaData));
            }
            return null;
        }

        /// <summary>
        /// The returned node is the whole content of a MaxErrors option. CreateMaxErrorsOption
        /// wraps it without any separate value node.
        /// </summary>
        private Db2MaxErrorsKeyword CreateMaxErrorsKeyword(Token token)
        {
            if (token != null)
            {
                var atomType = typeof(MaxErrorsMax_Errors).Name;
                AtomMetadata tZenletiaATMetaData;
                return new Db2MaxErrorsKeyword(token.val, mapper.GetKeyword<MaxErrorsMax_Errors>(token, atomType), ref CreateAtomMetadata(token, out tZenletiaATMetaData));
            }
            return null;
        }

        /// <summary>
        /// Feeds CreateMaxRowsOption, which also wraps only this keyword node. The type name from
        /// MaxRowsMax_Rows goes to the mapper together with the generic argument given on the call
        /// below.
        /// </summary>
        private Db2MaxRowsKeyword CreateMaxRowsKeyword(Token token)
        {
            if (token != null)
            {
                var atomType = typeof(MaxRowsMax_Rows).Name;
                AtomMetadata tZenletiaATMetaData;
                return new Db2MaxRowsKeyword(token.val, mapper.GetKeyword<MaxErrorsMax_Errors>(token, atomType), ref CreateAtomMetadata(token, out tZenletiaATMetaData));
            }
            return null;
        }

        /// <summary>
        /// Used by CreateNullValueOption, which, like the MaxRows and MaxErrors options, holds just
        /// this single keyword node.
        /// </summary>
        private Db2NullValueKeyword CreateNullValueKeyword(Token token)
        {
            if (token != null)
            {
                var atomType = typeof(NullValueNull_Value).Name;
                AtomMetadata tZenletiaATMetaData;
                return new Db2NullValueKeyword(token.val, mapper.GetKeyword<NullValueNull_Value>(token, atomType), ref CreateAtomMetadata(token, out tZenletiaATMetaData));
            }
            return null;
        }

        /// <summary>
        /// Name keyword of the quoted-value option; its value keyword comes from
        /// CreateSingleYesDoubleNoKeyword.
        /// </summary>
        private Db2QuotedValueStringDelimiterKeyword CreateQuotedValueStringDelimiterKeyword(Token token)
        {
            if (token != null)
            {
                var atomType = typeof(QuotedValueStringDelimiter).Name;
                AtomMetadata tZenletiaATMetaData;
                return new Db2QuotedValueStringDelimiterKeyword(token.val, mapper.GetKeyword<QuotedValueStringDelimiter>(token, atomType), ref CreateAtomMetadata(token, out tZenletiaATMetaData));
            }
            return null;
        }

        private Db2SingleYesDoubleNoKeyword CreateSingleYesDoubleNoKeyword(Token token)
        {
            if (token != null)
            {
                var atomType = typeof(SingleYesDoubleNo).Name;
                AtomMetadata tZenletiaATMetaData;
                return new Db2SingleYesDoubleNoKeyword(token.val, mapper.GetKeyword<SingleYesDoubleNo>(token, atomType), ref CreateAtomMetadata(token, out tZenletiaATMetaData));
            }
            return null;
        }

        /// <summary>
        /// Name keyword of the record-delimiter option. Its value is an expression, not a keyword,
        /// as CreateRecordDelimOption shows.
        /// </summary>
        private Db2RecordDelimKeyword CreateRecordDelimKeyword(Token token)
        {
            if (token != null)
            {
                var atomType = typeof(RecordDelimRecord_Delimiter).Name;
                AtomMetadata tZenletiaATMetaData;
                return new Db2RecordDelimKeyword(token.val, mapper.GetKeyword<RecordDelimRecord_Delimiter>(token, atomType), ref CreateAtomMetadata(token, out tZenletiaATMetaData));
            }
            return null;
        }

        /// <summary>
        /// Value keyword for the REMOTESOURCE option; CreateRemoteSourceOption is its caller in
        /// this class.
        /// </summary>
        private Db2LocalYesGZipLZ4Keyword CreateLocalYesGZipLZ4Keyword(Token token)
        {
            if (token != null)
            {
                var atomType = typeof(LocalYesGZipLZ4).Name;
                AtomMetadata tZenletiaATMetaData;
                return new Db2LocalYesGZipLZ4Keyword(token.val, mapper.GetKeyword<LocalYesGZipLZ4>(token, atomType), ref CreateAtomMetadata(token, out tZenletiaATMetaData));
            }
            return null;
        }

        private Db2SkipRowsKeyword CreateSkipRowsKeyword(Token token)
        {
            if (token != null)
            {
                var atomType = typeof(SkipRowsSkip_Rows).Name;
                AtomMetadata tZenletiaATMetaData;
                return new Db2SkipRowsKeyword(token.val, mapper.GetKeyword<SkipRowsSkip_Rows>(token, atomType), ref CreateAtomMetadata(token, out tZenletiaATMetaData));
            }
            return null;
        }

        private Db2TimeRoundNanosTimeExtraZerosKeyword CreateTimeRoundNanosTimeExtraZerosKeyword(Token token)
        {
            if (token != null)
            {
                var atomType = typeof(TimeRoundNanosTimeExtraZeros).Name;
                AtomMetadata tZenletiaATMetaData;
                return new Db2TimeRoundNanosTimeExtraZerosKeyword(token.val, mapper.GetKeyword<TimeRoundNanosTimeExtraZeros>(token, atomType), ref CreateAtomMetadata(token, out tZenletiaATMetaData));
            }
            return null;
        }

        private Db2LeadingTrailingBothNoneKeyword CreateLeadingTrailingBothNoneKeyword(Token token)
        {
            if (token != null)
            {
                var atomType = typeof(LeadingTrailingBothNone).Name;
                AtomMetadata tZenletiaATMetaData;
                return new Db2LeadingTrailingBothNoneKeyword(token.val, mapper.GetKeyword<LeadingTrailingBothNone>(token, atomType), ref CreateAtomMetadata(token, out tZenletiaATMetaData));
            }
            return null;
        }

        private Db2TruncStringKeyword CreateTruncStringKeyword(Token token)
        {
            // Written as an early return, but it behaves the same as the other helpers: a null
            // token gives a null node.
            if (token == null)
                return null;
            var atomType = typeof(TruncStringTruncate_String).Name;
            Zenletia.Common.AST.AtomMetadata tZenletiaATMetaData;
            return new Db2TruncStringKeyword(token.val, mapper.GetKeyword<TruncStringTruncate_String>(token, atomType), ref this.CreateAtomMetadata(token, out tZenletiaATMetaData));
        }

        /// <summary>
        /// Builds the external table reference from the tokens and sub-results the grammar
        /// collected. The AS word, correlation id and punctuation tokens are taken as tokens and
        /// turned into atoms here.
        /// </summary>
        protected virtual Db2ExternalTableReference CreateExternalTableReference(Token external, SqlName filename, Token @as, SqlName id, ISqlTableContentsSource definition, Token @using, Token lpar, IList<Db2ImportingOption> opts, Token rpar)
        {
            // A correlation name is built when either the AS token or the id is present. With
            // neither, for example a bare file name followed by USING and the options, the
            // reference gets null. The option list is turned into a sequence with ToSeq. The final
            // argument is always an empty table-factor option sequence, so this path never
            // attaches such options.
            return new Db2ExternalTableReference(ToAtom(external, Keyword.External), filename, @as != null || id != null ? CreateAsCorrelationName(@as, id) : null, definition, ToAtom(@using, Keyword.Using), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), opts.ToSeq(), ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar), Sequence.Create<ISqlTableFactorOption>());
        }

        /// <summary>
        /// The option name here is a SqlName the grammar already parsed, not a token. Only the
        /// style keyword goes through a keyword helper.
        /// </summary>
        protected virtual Db2ImportingOption CreateBoolStyleOption(Token tk, SqlName name)
        {
            return new Db2BoolStyleOption(CreateBoolStyleKeyword(tk), name);
        }

        /// <summary>
        /// Fixed keyword COMPRESS becomes an atom; the token after it is mapped through the
        /// compress keyword helper. A null tk leaves the value child null.
        /// </summary>
        protected virtual Db2CompressOption CreateCompressOption(Token compress, Token tk)
        {
            return new Db2CompressOption(ToAtom(compress, Ast.Keyword.COMPRESS), CreateCompressOptionKeyword(tk));
        }

        protected virtual Db2CrInStringOption CreateCrInStringOption(Token crinstring, Token tk)
        {
            return new Db2CrInStringOption(ToAtom(crinstring, Ast.Keyword.CRINSTRING), CreateOnOffModeKeyword(tk));
        }

        protected virtual Db2CtrlCharsOption CreateCtrlCharsOption(Token ctrlChars, Token tk)
        {
            return new Db2CtrlCharsOption(ToAtom(ctrlChars, Ast.Keyword.CTRLCHARS), CreateOnOffModeKeyword(tk));
        }

        protected virtual Db2DecPlusBlankOption CreateDecPlusBlankOption(Token decplusblank, Token tk)
        {
            return new Db2DecPlusBlankOption(ToAtom(decplusblank, Ast.Keyword.DECPLUSBLANK), CreateNonePlusBlankKeyword(tk));
        }

        /// <summary>
        /// Wraps an option that has already been built together with its separator token, which is
        /// typed as a comma atom. This lets a list of options keep its separators in the tree.
        /// </summary>
        protected virtual Db2ImportingOption CreateImportingOptionWithSeparator(Db2ImportingOption item, Token separator)
        {
            return new Db2ImportingOptionWithSeparator(item, ToAtom(separator, Miberia.AnsiSql.AST.Punctuator.Comma));
        }

        /// <summary>
        /// From here, options whose value is a free expression share one shape: the option word
        /// becomes an atom of a fixed keyword, and the grammar's SqlExpr is stored unchanged.
        /// </summary>
        protected virtual Db2FileNameOption CreateFileNameOption(Token tk, SqlExpr expr)
        {
            return new Db2FileNameOption(ToAtom(tk, Ast.Keyword.FILENAME), expr);
        }

        protected virtual Db2DateDelimOption CreateDatedelim(Token tk, SqlExpr expr)
        {
            return new Db2DateDelimOption(ToAtom(tk, Ast.Keyword.DATEDELIM), expr);
        }

        protected virtual Db2DateStyleOption CreateDateStyleOption(Token tk, SqlExpr expr)
        {
            return new Db2DateStyleOption(ToAtom(tk, Ast.Keyword.DATESTYLE), expr);
        }

        protected virtual Db2DateFormatOption CreateDateFormatOption(Token tk, SqlExpr expr)
        {
            // This keyword and the other underscore forms (DECIMAL_CHARACTER, COLUMN_DELIMITER,
            // TIME_FORMAT) come from the DB2 keyword alias Db2Keyword. The others use Ast.Keyword.
            return new Db2DateFormatOption(ToAtom(tk, Db2Keyword.DATE_FORMAT), expr);
        }

        protected virtual Db2DecimalCharacterOption CreateDecimalCharacter(Token tk, SqlExpr expr)
        {
            return new Db2DecimalCharacterOption(ToAtom(tk, Db2Keyword.DECIMAL_CHARACTER), expr);
        }

        protected virtual Db2DelimiterOption CreateDelimiter(Token tk, SqlExpr expr)
        {
            return new Db2DelimiterOption(ToAtom(tk, Ast.Keyword.DELIMITER), expr);
        }

        protected virtual Db2ColumnDelimiterOption CreateColumnDelimiter(Token tk, SqlExpr expr)
        {
            return new Db2ColumnDelimiterOption(ToAtom(tk, Db2Keyword.COLUMN_DELIMITER), expr);
        }

        protected virtual Db2DataObjectOption CreateDateObjectOption(Token tk, SqlExpr expr)
        {
            return new Db2DataObjectOption(ToAtom(tk, Ast.Keyword.DATAOBJECT), expr);
        }

        /// <summary>
        /// ENCODING takes a keyword value rather than an expression, so the value token goes
        /// through CreateEncodingValueKeyword.
        /// </summary>
        protected virtual Db2EncodingOption CreateEncodingOption(Token encoding, Token value)
        {
            return new Db2EncodingOption(ToAtom(encoding, Ast.Keyword.ENCODING), CreateEncodingValueKeyword(value));
        }

        protected virtual Db2DateTimeDelimOption CreateDateTimeDelimOption(Token tk, SqlExpr expr)
        {
            return new Db2DateTimeDelimOption(ToAtom(tk, Ast.Keyword.DATETIMEDELIM), expr);
        }

        protected virtual Db2TimeDelimOption CreateTimeDelimOption(Token tk, SqlExpr expr)
        {
            return new Db2TimeDelimOption(ToAtom(tk, Ast.Keyword.TIMEDELIM), expr);
        }

        protected virtual Db2TimestampFormatOption CreateTimestampFormatOption(Token tk, SqlExpr expr)
        {
            return new Db2TimestampFormatOption(ToAtom(tk, Ast.Keyword.TIMESTAMPFORMAT), expr);
        }

        protected virtual Db2TimeFormatOption CreateTimeFormatOption(Token tk, SqlExpr expr)
        {
            return new Db2TimeFormatOption(ToAtom(tk, Db2Keyword.TIME_FORMAT), expr);
        }

        protected virtual Db2MeridianDelimOption CreateMeridianDelimOption(Token tk, SqlExpr expr)
        {
            return new Db2MeridianDelimOption(ToAtom(tk, Ast.Keyword.MERIDIANDELIM), expr);
        }

        protected virtual Db2DecimalDelimOption CreateDecimalDelimOption(Token tk, SqlExpr expr)
        {
            return new Db2DecimalDelimOption(ToAtom(tk, Ast.Keyword.DECIMALDELIM), expr);
        }

        /// <summary>
        /// The mode token is mapped with the shared on/off keyword helper, the same one CRINSTRING
        /// and NOLOG use.
        /// </summary>
        protected virtual Db2FillRecordOption CreateFillRecordOption(Token tk, Token mode)
        {
            return new Db2FillRecordOption(ToAtom(tk, Ast.Keyword.FILLRECORD), CreateOnOffModeKeyword(mode));
        }

        /// <summary>
        /// Both parts of this option are mapped keywords: tk is the option word and mode is its
        /// value. No ToAtom fixed keyword is involved, unlike most options here.
        /// </summary>
        protected virtual Db2FormatFileFormatOption CreateFormatFileFormatOption(Token tk, Token mode)
        {
            return new Db2FormatFileFormatOption(CreateFormatFileFormatKeyword(tk), CreateTextInternalBinaryFixedKeyword(mode));
        }

        protected virtual Db2WithRowMovement CreateDb2WithRowMovement(Token with, Token no, Token row, Token movement)
        {
            // WITH, ROW and MOVEMENT are passed as plain atoms. The NO atom is cast to
            // Option<SqlKeyword>, so the node's constructor takes it as an Option rather than a
            // bare keyword like the other three.
            return new Db2WithRowMovement(ToAtom(with, Keyword.With), (Option<SqlKeyword>)ToAtom(no, Keyword.No), ToAtom(row, Keyword.Row), ToAtom(movement, Ast.Keyword.MOVEMENT));
        }

        /// <summary>
        /// Option word and value both come from keyword helpers. The value comes from the
        /// on/off/true/false/keep set.
        /// </summary>
        protected virtual Db2IgnoreZeroTrimNullsOption CreateIgnoreZeroTrimNullsOption(Token tk, Token value)
        {
            return new Db2IgnoreZeroTrimNullsOption(CreateIgnoreZeroTrimNullsKeyword(tk), CreateOnOffTrueFalseKeepKeyword(value));
        }

        protected virtual Db2IncludeHeaderColumnNamesOption CreateIncludeHeaderColumnNamesOption(Token tk, Token value)
        {
            return new Db2IncludeHeaderColumnNamesOption(CreateIncludeHeaderColumnNamesKeyword(tk), CreateOnOffModeKeyword(value));
        }

        protected virtual Db2IncludeHiddenOption CreateIncludeHiddenOption(Token tk, Token value)
        {
            return new Db2IncludeHiddenOption(ToAtom(tk, Db2Keyword.INCLUDEHIDDEN), CreateOnOffModeKeyword(value));
        }

        protected virtual Db2LfInStringOption CreateLfInStringOption(Token tk, Token value)
        {
            return new Db2LfInStringOption(ToAtom(tk, Ast.Keyword.LFINSTRING), CreateOnOffModeKeyword(value));
        }

        /// <summary>
        /// Takes a single token and builds no separate value. The whole option is the keyword made
        /// by CreateMaxRowsKeyword.
        /// </summary>
        protected virtual Db2MaxRowsOption CreateMaxRowsOption(Token tk)
        {
            return new Db2MaxRowsOption(CreateMaxRowsKeyword(tk));
        }

        protected virtual Db2MaxErrorsOption CreateMaxErrorsOption(Token tk)
        {
            return new Db2MaxErrorsOption(CreateMaxErrorsKeyword(tk));
        }

        protected virtual Db2NoLogOption CreateNoLogOption(Token nolog, Token tk)
        {
            return new Db2NoLogOption(ToAtom(nolog, Ast.Keyword.NOLOG), CreateOnOffModeKeyword(tk));
        }

        /// <summary>
        /// Holds only the keyword from CreateNullValueKeyword. A null tk therefore yields an option
        /// whose only child is null.
        /// </summary>
        protected virtual Db2NullValueOption CreateNullValueOption(Token tk)
        {
            return new Db2NullValueOption(CreateNullValueKeyword(tk));
        }

        protected virtual Db2QuotedNullOption CreateQuotedNullOption(Token tk, Token mode)
        {
            return new Db2QuotedNullOption(ToAtom(tk, Ast.Keyword.QUOTEDNULL), CreateOnOffModeKeyword(mode));
        }

        /// <summary>
        /// tk is mapped as the option-name keyword and mode as the single/yes/double/no value
        /// keyword.
        /// </summary>
        protected virtual Db2QuotedValueStringDelimiterOption CreateQuotedValueStringDelimiterOption(Token tk, Token mode)
        {
            return new Db2QuotedValueStringDelimiterOption(CreateQuotedValueStringDelimiterKeyword(tk), CreateSingleYesDoubleNoKeyword(mode));
        }

        /// <summary>
        /// Mixes the two patterns: the option word is a mapped keyword, but the value is a parsed
        /// SqlExpr stored as is.
        /// </summary>
        protected virtual Db2RecordDelimOption CreateRecordDelimOption(Token tk, SqlExpr expr)
        {
            return new Db2RecordDelimOption(CreateRecordDelimKeyword(tk), expr);
        }

        /// <summary>
        /// REMOTESOURCE is a fixed atom, and its mode token is mapped through
        /// CreateLocalYesGZipLZ4Keyword. This is the last factory in the class.
        /// </summary>
        protected virtual Db2RemoteSourceOption CreateRemoteSourceOption(Token tk, Token mode)
        {
            return new Db2RemoteSourceOption(ToAtom(tk, Ast.Keyword.REMOTESOURCE), CreateLocalYesGZipLZ4Keyword(mode));
        }
    }
}
