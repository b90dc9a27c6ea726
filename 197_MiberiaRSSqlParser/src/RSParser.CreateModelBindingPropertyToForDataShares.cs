/*
 * Builds AST nodes for dialect-specific SQL clauses from raw tokens and subtrees the grammar has
 * already built. These cover column and table options (ENCODE, DISTSTYLE, DISTKEY, SORTKEY,
 * COLLATE, BACKUP), external-table clauses (ROW FORMAT, SERDE, STORED AS, LOCATION, TABLE
 * PROPERTIES), ALTER actions, partition clauses and row-level security for datashares. A fixed
 * keyword token is wrapped through ToAtom with the keyword the grammar expects at that position. A
 * token that can be one of several words goes through a private To...Keyword helper instead. That
 * helper asks the shared mapper for the enum value, fills AtomMetadata from the token, and keeps
 * the token's own text. Most factories are protected virtual, so a derived parser can swap in
 * other node types without touching the grammar.
 */
namespace Miberia.RS.Sql.Parser;
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Matchine;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.Parser;
using Miberia.RS.Sql.Ast;
using Miberia.RS.Sql.KeywordMapping;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using PgKeywords = Miberia.Pg.Sql.Ast.Keyword;
using RSKeywords = Miberia.RS.Sql.Ast.Keyword;

public partial class RSParser : PgParser
{




    /// <summary>
    /// Pairs the property name and value with the colon token, which is wrapped as the Colon
    /// punctuator so its position is kept in the tree.
    /// </summary>
    protected virtual RSModelBindingProperty CreateModelBindingProperty(SqlName name, Token colon, SqlExpr value)
    {
        return new RSModelBindingProperty(name, ToAtom(colon, Miberia.AnsiSql.AST.Punctuator.Colon), value);
    }

    /// <summary>
    /// An ALL-quantified comparison gets no node type of its own: it is built by the ordinary
    /// comparison factory, with null in the third argument and allExpr as the right-hand operand.
    /// </summary>
    protected virtual SqlExpr CreateAllQuantifierComp(SqlExpr l, Token comparisonOp, SqlExpr allExpr)
    {
        return CreateNormalComparisonOperation(l, comparisonOp, null, allExpr);
    }

    protected virtual RSSysdateFunction CreateSysdateFunction(Token sysdate)
    {
        return new RSSysdateFunction(ToAtom(sysdate, RSKeywords.Sysdate));
    }

    /// <summary>
    /// Wraps a lone ALL keyword as an expression node, so it can stand wherever an SqlExpr is
    /// expected.
    /// </summary>
    protected virtual SqlExpr CreateAllKeywordExpr(Token allKw)
    {
        return new RSAllKeywordExpr(ToAtom(allKw, Keyword.All));
    }

    /// <summary>
    /// The ENCODE keyword becomes a fixed atom, while the encoding name after it is resolved
    /// through ToEncodingKeyword; a null encodingToken gives a null encoding child rather than an
    /// error.
    /// </summary>
    protected virtual RSEncodeColumnAttribute CreateEncodeOption(Token encodeToken, Token encodingToken)
    {
        var attr = new RSEncodeColumnAttribute(ToAtom(encodeToken, RSKeywords.Encode), ToEncodingKeyword(encodingToken));
        return attr;
    }

    /// <summary>
    /// Shared pattern for multi-word keyword choices: a null token returns null, the mapper turns
    /// the token into an RSAddOrRemove value (the string names that enum), metadata is filled from
    /// the token with the flag false, and the node keeps tk.val so the source spelling survives.
    /// </summary>
    protected virtual RSAddOrRemoveKeyword ToAddOrRemoveKeyword(Token tk)
    {
        if (tk == null) return null;
        var kw = mapper.GetKeyword<RSAddOrRemove>(tk, "RSAddOrRemove");
        var meta = default(AtomMetadata);
        base.CreateAtomMetadata(tk, ref meta, false);
        return new RSAddOrRemoveKeyword(tk.val, kw, ref meta);
    }

    /// <summary>
    /// Same mapper pattern as ToAddOrRemoveKeyword, resolving against RSTableOrTables.
    /// </summary>
    protected virtual RSTableOrTablesKeyword ToTableOrTablesKeyword(Token tk)
    {
        if (tk == null) return null;
        var kw = mapper.GetKeyword<RSTableOrTables>(tk, "RSTableOrTables");
        var meta = default(AtomMetadata);
        base.CreateAtomMetadata(tk, ref meta, false);
        return new RSTableOrTablesKeyword(tk.val, kw, ref meta);
    }

    /// <summary>
    /// Same mapper pattern again, resolving against RSFunctionOrFunctions.
    /// </summary>
    protected virtual RSFunctionOrFunctionsKeyword ToFunctionOrFunctionsKeyword(Token tk)
    {
        if (tk == null) return null;
        var kw = mapper.GetKeyword<RSFunctionOrFunctions>(tk, "RSFunctionOrFunctions");
        var meta = default(AtomMetadata);
        base.CreateAtomMetadata(tk, ref meta, false);
        return new RSFunctionOrFunctionsKeyword(tk.val, kw, ref meta);
    }



    private RSEncodingKeyword ToEncodingKeyword(Token encodingKeyword)
    {
        if (encodingKeyword == null) return null;
        // The enum name passed to the mapper is taken from typeof(...).Name rather than a literal,
        // so it follows the type if the type is renamed.
        var keyword = typeof(RSEncodingKeywords).Name;
        var meta = default(AtomMetadata);
        base.CreateAtomMetadata(encodingKeyword, ref meta, false);

        return new RSEncodingKeyword(encodingKeyword.val, mapper.GetKeyword<RSEncodingKeywords>(encodingKeyword, keyword), ref meta);
    }

    /// <summary>
    /// DISTSTYLE is a fixed atom; the style word after it is resolved by ToDistStyleOptionKeyword
    /// and may be null when the token is absent.
    /// </summary>
    protected virtual RSDistStyleOption CreateDistStyleOption(Token distStyle, Token distStyleOption)
    {
        var attr = new RSDistStyleOption(ToAtom(distStyle, RSKeywords.Diststyle), ToDistStyleOptionKeyword(distStyleOption));
        return attr;
    }

    private RSDistStyleOptionKeyword ToDistStyleOptionKeyword(Token distStyleOption)
    {
        if (distStyleOption == null) return null;
        // The mapper is keyed by the RSDistSyleOptionKeywords type name, spelled as the type
        // itself is spelled.
        var keyword = typeof(RSDistSyleOptionKeywords).Name;
        var meta = default(AtomMetadata);
        base.CreateAtomMetadata(distStyleOption, ref meta, false);

        return new RSDistStyleOptionKeyword(distStyleOption.val, mapper.GetKeyword<RSDistSyleOptionKeywords>(distStyleOption, keyword), ref meta);
    }

    /// <summary>
    /// Builds DISTKEY ( column ), keeping both parentheses as Lpar and Rpar atoms so the exact
    /// token layout is preserved.
    /// </summary>
    protected virtual RSDistkeyOption CreateDistkeyOption(Token distkey, Token lpar, SqlName column, Token rpar)
    {
        var attr = new RSDistkeyOption(ToAtom(distkey, RSKeywords.Distkey), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), column, ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        return attr;
    }

    /// <summary>
    /// Returns the RSSortkeyColumns form typed as the RSSortkeyOption base, the same return type as
    /// CreateSortkeyAuto, so callers can hold either variant. The leading COMPOUND or INTERLEAVED
    /// word is optional and becomes null when compoundOrInterleaved is null.
    /// </summary>
    protected virtual RSSortkeyOption CreateSortkeyColumns(Token compoundOrInterleaved, Token sortkey, SqlColumnNameList columnList)
    {
        var attr = new RSSortkeyColumns(TocompoundOrInterleavednKeyword(compoundOrInterleaved), ToAtom(sortkey, RSKeywords.Sortkey), columnList);
        return attr;
    }

    private RSCompoundInterleavedKeyword TocompoundOrInterleavednKeyword(Token compoundOrInterleaved)
    {
        if (compoundOrInterleaved == null) return null;
        var keyword = typeof(RSCompoundInterleavedKeywords).Name;
        var meta = default(AtomMetadata);
        base.CreateAtomMetadata(compoundOrInterleaved, ref meta, false);

        return new RSCompoundInterleavedKeyword(compoundOrInterleaved.val, mapper.GetKeyword<RSCompoundInterleavedKeywords>(compoundOrInterleaved, keyword), ref meta);
    }

    /// <summary>
    /// Resolves the word after COLLATE through the mapper; null in gives null out.
    /// </summary>
    private RSSensitiveOrInsensitiveKeyword ToSensitiveOrInsensetiveKeyword(Token sensitiveOrInsensitive)
    {
        if (sensitiveOrInsensitive == null) return null;
        var keyword = typeof(RSSensitiveOrInsensitiveKeywords).Name;
        var meta = default(AtomMetadata);
        base.CreateAtomMetadata(sensitiveOrInsensitive, ref meta, false);

        return new RSSensitiveOrInsensitiveKeyword(sensitiveOrInsensitive.val, mapper.GetKeyword<RSSensitiveOrInsensitiveKeywords>(sensitiveOrInsensitive, keyword), ref meta);
    }

    /// <summary>
    /// Same mapper pattern for the SERIALIZABLE or SNAPSHOT choice; it returns null when the token
    /// is null.
    /// </summary>
    private RSSerializableOrSnapshotKeyword ToSerializableOrSnapshotKeyword(Token serializableOrSnapshot)
    {
        if (serializableOrSnapshot == null) return null;
        var keyword = typeof(RSSerializableOrSnapshotKeywords).Name;
        var meta = default(AtomMetadata);
        base.CreateAtomMetadata(serializableOrSnapshot, ref meta, false);

        return new RSSerializableOrSnapshotKeyword(serializableOrSnapshot.val, mapper.GetKeyword<RSSerializableOrSnapshotKeywords>(serializableOrSnapshot, keyword), ref meta);
    }

    /// <summary>
    /// The named argument only bridges the differing parameter spellings; the collation word may be
    /// null if absent.
    /// </summary>
    protected virtual RSCollateAttribute CreateCollateOption(Token collate, Token sensitiveOrInsesitive)
    {
        var attr = new RSCollateAttribute(ToAtom(collate, Keyword.Collate), ToSensitiveOrInsensetiveKeyword(sensitiveOrInsensitive: sensitiveOrInsesitive));
        return attr;
    }

    /// <summary>
    /// The SORTKEY AUTO alternative to an explicit column list, typed as RSSortkeyOption so either
    /// form fits the same slot.
    /// </summary>
    protected virtual RSSortkeyOption CreateSortkeyAuto(Token sortkey, Token auto)
    {
        var attr = new RSSortkeyAuto(ToAtom(sortkey, RSKeywords.Sortkey), ToAtom(auto, RSKeywords.Auto));
        return attr;
    }

    /// <summary>
    /// Table-level ENCODE AUTO; both words are fixed atoms.
    /// </summary>
    protected virtual RSEncodeTableOption CreateEncodeTableOption(Token encode, Token auto)
    {
        var attr = new RSEncodeTableOption(ToAtom(encode, RSKeywords.Encode), ToAtom(auto, RSKeywords.Auto));
        return attr;
    }

    /// <summary>
    /// BACKUP YES/NO, with the answer resolved by ToYesOrNoKeyword, the same helper used for AUTO
    /// REFRESH.
    /// </summary>
    protected virtual RSBackUpOption CreateBackUpOption(Token backUp, Token yesOrNo)
    {
        var attr = new RSBackUpOption(ToAtom(backUp, Keyword.Backup), ToYesOrNoKeyword(yesOrNo));
        return attr;
    }

    /// <summary>
    /// PARTITIONED BY takes an element list rather than a plain column list, so each partition
    /// column keeps its full definition.
    /// </summary>
    protected virtual RSPartitionedBy CreatePartitionedBy(Token partitionedToken, Token byToken, SqlTableElementList columns)
    {
        var attr = new RSPartitionedBy(ToAtom(partitionedToken, RSKeywords.Partitioned), ToAtom(byToken, Keyword.By), columns);
        return attr;
    }

    /// <summary>
    /// The delimited or serde option arrives already built, from CreateRowFormatDelimited or
    /// CreateRowFormatSerde.
    /// </summary>
    protected virtual RSRowFormat CreateRowFormat(Token row, Token format, RSRowFormatOption rowFormatOption)
    {
        var rowformat = new RSRowFormat(ToAtom(row, Keyword.Row), ToAtom(format, Keyword.Format), rowFormatOption);
        return rowformat;
    }

    /// <summary>
    /// linesOrFields arrives already converted, through ToLinesOrFields, rather than as a raw
    /// token.
    /// </summary>
    protected virtual RSRowFormatDelimited CreateRowFormatDelimited(Token delimited, RSLinesOrFieldsKeyword linesOrFields, Token terminated, Token by, SqlLiteralExpr delimiter)
    {
        var format = new RSRowFormatDelimited(ToAtom(delimited, RSKeywords.Delimited), linesOrFields, ToAtom(terminated, RSKeywords.Terminated), ToAtom(by, Keyword.By), delimiter);
        return format;
    }

    protected virtual RSRowFormatSerde CreateRowFormatSerde(Token serde, SqlLiteralExpr name, RSWithSerdeProperties serdeProperties)
    {
        var format = new RSRowFormatSerde(ToAtom(serde, RSKeywords.Serde), name, serdeProperties);
        return format;
    }

    /// <summary>
    /// WITH SERDEPROPERTIES wraps an argument list that has already been parsed.
    /// </summary>
    protected virtual RSWithSerdeProperties CreateWithSerdeProperties(Token with, Token serdeProperties, SqlArgumentList properties)
    {
        var format = new RSWithSerdeProperties(ToAtom(with, Keyword.With), ToAtom(serdeProperties, RSKeywords.SerdeProperties), properties);
        return format;
    }


    /// <summary>
    /// Unlike the other keyword helpers, this one decides by token kind rather than through the
    /// mapper. For example, a token of kind _FIELDS maps to Fields. Any kind other than _LINES or
    /// _FIELDS throws InvalidOperationException carrying the token text, while a null token still
    /// returns null.
    /// </summary>
    private RSLinesOrFieldsKeyword ToLinesOrFields(Token tk)
    {
        if (tk == null) return null;

        RSLinesOrFieldsKeywords keyword;
        if (tk.kind == Tokens._LINES)
            keyword = RSLinesOrFieldsKeywords.Lines;

        else if (tk.kind == Tokens._FIELDS)
            keyword = RSLinesOrFieldsKeywords.Fields;

        else
            throw new InvalidOperationException("Invalid Token " + tk.val);

        var meta = default(AtomMetadata);
        base.CreateAtomMetadata(tk, ref meta, false);

        return new RSLinesOrFieldsKeyword(tk.val, keyword, ref meta);
    }


    /// <summary>
    /// STORED AS IRSDataFilesFormat
    /// </summary>
    protected virtual RSStoredAs CreateStoredAs(Token stored, Token aAs, IRSDataFileFormat fileFormat)
    {
        // STORED is taken from the Pg keyword set and goes through base.ToAtom with a third
        // argument of false; AS maps to Keyword.Aas.
        var format = new RSStoredAs(base.ToAtom(stored, PgKeywords.Stored, false), ToAtom(aAs, Keyword.Aas), fileFormat);
        return format;
    }

    /// <summary>
    /// Plain file-format form: a single format word resolved by ToFileFormatKeyword.
    /// </summary>
    protected virtual RSDataFileTypeFormat CreateDataFileTypeFormat(Token fileFormat)
    {
        RSDataFileTypeFormat typeFormat = new RSDataFileTypeFormat(ToFileFormatKeyword(fileFormat));
        return typeFormat;
    }

    /// <summary>
    /// The alternative IRSDataFileFormat: INPUTFORMAT and OUTPUTFORMAT, each followed by a
    /// class-name literal. Both forms are accepted by CreateStoredAs and CreateAlterSetFileFormat.
    /// </summary>
    protected virtual IRSDataFileFormat CreateDataFileInputFormat(Token inputFormat, SqlLiteralExpr inputClassName, Token outputFormat, SqlLiteralExpr outputClassName)
    {
        var format = new RSDataFileInputFormat(ToAtom(inputFormat, RSKeywords.Inputformat), inputClassName, ToAtom(outputFormat, RSKeywords.Outputformat),
            outputClassName);
        return format;

    }


    protected virtual RSLocation CreateLocation(Token location, SqlLiteralExpr path)
    {
        var format = new RSLocation(ToAtom(location, Keyword.Location), path);
        return format;
    }

    /// <summary>
    /// TABLE PROPERTIES with its already-parsed argument list; the ALTER variant instead takes a
    /// parenthesized expression.
    /// </summary>
    protected virtual RSTableProperties CreateTableProperties(Token table, Token properties, SqlArgumentList parameters)
    {
        var format = new RSTableProperties(ToAtom(table, Keyword.Table), ToAtom(properties, RSKeywords.Properties), parameters);
        return format;
    }




    /// <summary>
    /// AUTO REFRESH YES/NO; AUTO and REFRESH are fixed atoms, and the answer comes from
    /// ToYesOrNoKeyword.
    /// </summary>
    protected virtual RSAutoRefreshMaterializedOption CreateAutoRefreshMaterializedOption(Token auto, Token refresh, Token yesOrNo)
    {
        var attributes = new RSAutoRefreshMaterializedOption(ToAtom(auto, RSKeywords.Auto), ToAtom(refresh, Keyword.Refresh), ToYesOrNoKeyword(yesOrNo));
        return attributes;
    }


    /// <summary>
    /// Mapper-based resolution of YES or NO that keeps the original spelling; a null token returns
    /// null.
    /// </summary>
    private RSYesOrNoKeyword ToYesOrNoKeyword(Token yesOrno)
    {
        if (yesOrno == null) return null;

        var keyword = typeof(RSYesOrNoKeywords).Name;
        var meta = default(AtomMetadata);
        base.CreateAtomMetadata(yesOrno, ref meta, false);

        var y = yesOrno.val;
        return new RSYesOrNoKeyword(y, mapper.GetKeyword<RSYesOrNoKeywords>(yesOrno, keyword), ref meta);

    }






    #region ALTER
    /// <summary>
    /// Wraps the attribute built by CreateEncodeOption as a column action, so ALTER COLUMN ENCODE
    /// reuses the CREATE-time node.
    /// </summary>
    protected virtual SqlAlterColumnAction CreateAlterColumnEncode(RSEncodeColumnAttribute encodeValue)
    {
        var alter = new RSAlterColumnEncode(encodeValue);
        return alter;
    }
    #region ALTER DIIST KEY

    protected virtual RSAlterDistKey CreateAlterDistKey(Token tkalter, Token tkdistkey, SqlName columnName)
    {
        var alter = new RSAlterDistKey(ToAtom(tkalter, Keyword.Alter), ToAtom(tkdistkey, RSKeywords.Distkey), columnName);
        return alter;
    }
    #endregion

    /// <summary>
    /// Combines an already-built DISTSTYLE option with a trailing DISTKEY and column name.
    /// </summary>
    protected virtual RSAlterDiststyle CreateAlterDiststyle(Token tkalter, RSDistStyleOption distStyle, Token tkdistkey, SqlName columnName)
    {
        var alter = new RSAlterDiststyle(ToAtom(tkalter, Keyword.Alter), distStyle, ToAtom(tkdistkey, RSKeywords.Distkey), columnName);
        return alter;
    }




    /// <summary>
    /// Builds the AUTO/NONE side of the Choice passed to CreateAlterSortkey. Unlike its siblings it
    /// is not virtual, and it returns null for a null token.
    /// </summary>
    protected RSAutoNoneKeyword CreateAutoNoneKeyword(Token tk)
    {
        if (tk == null) return null;

        var keyword = typeof(RSAutoNone).Name;
        var meta = default(AtomMetadata);
        base.CreateAtomMetadata(tk, ref meta, false);

        return new RSAutoNoneKeyword(tk.val, mapper.GetKeyword<RSAutoNone>(tk, keyword), ref meta);
    }

    /// <summary>
    /// value holds either the AUTO/NONE keyword or an explicit column list; the COMPOUND word maps
    /// to RSKeywords.Compound_.
    /// </summary>
    protected virtual RSAlterSortkey CreateAlterSortkey(Token tkalter, Token tkcompound, Token tksortkey, Choice<RSAutoNoneKeyword, SqlColumnNameList> value)
    {
        var alter = new RSAlterSortkey(ToAtom(tkalter, Keyword.Alter), ToAtom(tkcompound, RSKeywords.Compound_), ToAtom(tksortkey, RSKeywords.Sortkey), value);
        return alter;
    }

    protected virtual RSAlterEncodeAuto CreateAlterEncodeAuto(Token tkalter, Token tkencode, Token tkauto)
    {
        var alter = new RSAlterEncodeAuto(ToAtom(tkalter, Keyword.Alter), ToAtom(tkencode, RSKeywords.Encode), ToAtom(tkauto, RSKeywords.Auto));
        return alter;
    }


    /// <summary>
    /// The SET LOCATION node built here is also passed whole into CreateAlterPartitionSetLocation.
    /// </summary>
    protected virtual RSAlterSetLocation CreateAlterSetLocation(Token tkset, Token tklocation, SqlLiteralExpr expr)
    {
        var alter = new RSAlterSetLocation(ToAtom(tkset, Keyword.Set), ToAtom(tklocation, Keyword.Location), expr);
        return alter;
    }

    /// <summary>
    /// SET FILE FORMAT accepts either IRSDataFileFormat variant, as STORED AS does.
    /// </summary>
    protected virtual RSAlterSetFileFormat CreateAlterSetFileFormat(Token tkset, Token tkfile, Token tkformat, IRSDataFileFormat nameFormat)
    {
        var alter = new RSAlterSetFileFormat(ToAtom(tkset, Keyword.Set), ToAtom(tkfile, Keyword.File), ToAtom(tkformat, Keyword.Format), nameFormat);
        return alter;
    }

    protected virtual RSAlterSetTableProperties CreateAlterSetTableProperties(Token tkset, Token tktable, Token tkproperties, SqlParenthesizedExpr expr)
    {
        var alter = new RSAlterSetTableProperties(ToAtom(tkset, Keyword.Set), ToAtom(tktable, Keyword.Table), ToAtom(tkproperties, RSKeywords.Properties), expr);
        return alter;
    }
    #endregion
    #region ALTER PARTITION 

    /// <summary>
    /// Prefixes an already-built SET LOCATION node with PARTITION and its parenthesized key
    /// expression.
    /// </summary>
    protected virtual RSAlterPartitionSetLocation CreateAlterPartitionSetLocation(Token tkpartition, SqlParenthesizedExpr expr, RSAlterSetLocation setLocation)
    {
        var alter = new RSAlterPartitionSetLocation(ToAtom(tkpartition, Keyword.Partition), expr, setLocation);
        return alter;
    }


    /// <summary>
    /// One PARTITION (...) LOCATION '...' entry; a list of these feeds CreateAlterAddPartition.
    /// </summary>
    protected virtual RSPartitionLocation CreatePartitionLocation(Token tkpartition, SqlParenthesizedExpr partitionExpr, Token tklocation, SqlLiteralExpr locationExpr)
    {
        var alter = new RSPartitionLocation(ToAtom(tkpartition, Keyword.Partition), partitionExpr, ToAtom(tklocation, Keyword.Location), locationExpr);
        return alter;
    }

    /// <summary>
    /// ToCommaSeq merges the partition entries with their separating comma tokens into one
    /// sequence, so the separators' positions are kept.
    /// </summary>
    protected virtual RSAlterAddPartition CreateAlterAddPartition(Token tkadd, SqlIfNotExists ifNotExists, IList<RSPartitionLocation> partitionLocationList, IList<Token> commas)
    {
        var alter = new RSAlterAddPartition(ToAtom(tkadd, Keyword.Add), ifNotExists, ToCommaSeq(partitionLocationList, commas));
        return alter;
    }

    protected virtual RSAlterDropPartition CreateAlterDropPartition(Token tkdrop, Token tkpartition, SqlParenthesizedExpr partitionExpr)
    {
        var alter = new RSAlterDropPartition(ToAtom(tkdrop, Keyword.Drop), ToAtom(tkpartition, Keyword.Partition), partitionExpr);
        return alter;
    }
    #endregion

    #region ALTER TABLE 

    /// <summary>
    /// Assembles row-level security from parts the grammar has already built; forDataShares comes
    /// from CreateForDataShares.
    /// </summary>
    protected virtual RSAlterRowLevelSecurity CreateAlterRowLevelSecurity(PgRowLevelSecurity rowLevel, SqlOnOffKeyword onOff, RSConjunctionType conjunctionType, RSForDataShares forDataShares)
    {
        return new RSAlterRowLevelSecurity(rowLevel, onOff, conjunctionType, forDataShares);
    }

    /// <summary>
    /// FOR DATASHARES as two atoms, FOR from the shared keyword set and DATASHARES from the
    /// dialect's own set.
    /// </summary>
    protected virtual RSForDataShares CreateForDataShares(Token tkFor, Token tkDataShares)
    {
        var shares = new RSForDataShares(ToAtom(tkFor, Keyword.For), ToAtom(tkDataShares, RSKeywords.DataShares));
        return shares;
    }


    #endregion
}
