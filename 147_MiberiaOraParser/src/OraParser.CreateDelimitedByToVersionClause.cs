/*
 * Turns the tokens and sub-nodes the parser has already matched into syntax-tree nodes for loader
 * access-parameter clauses: delimiters, record specification items, output files, column
 * transforms, LOBFILE and VERSION clauses. Each factory is a protected virtual method that
 * receives the tokens of one matched rule, so a subclass can replace the node it builds. Fixed
 * words become atoms through ToAtom with the keyword the grammar expects. Tokens that can be one
 * of several words go through a To...Keyword helper that asks the shared mapper for the matching
 * enum value. Comma-separated lists are rebuilt by ToCommaSeq from parallel item and comma lists,
 * and plain lists by ToSeq.
 */
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Oracle.Sql.Parser;
using Miberia.Ora.Sql.Ast;
using System;
using System.Collections.Generic;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;
using OraKeywords = Miberia.Ora.Sql.Ast.Keyword;
using SqlKeywords = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.Ora.Parser {

    public partial class OraParser {
        #region keyword mapper


        #endregion keyword mapper

        #region OraSqlLdr
        /// <summary>
        /// The DELIMITED and BY tokens become keyword atoms, and the value, either a hexadecimal
        /// string or DETECTED NEWLINE, is stored as the Choice the parser already chose.
        /// </summary>
        protected virtual OraDelimitedBy CreateDelimitedByStatement(Token del, Token by, Choice<OraHexadecimalString,OraDetectedNewline> value)
        {
            return new OraDelimitedBy(ToAtom(del, OraKeywords.Delimited), ToAtom(by, SqlKeywords.By), value);
        }

        /// <summary>
        /// Keeps the three tokens in source order: both outer tokens become literal nodes, and the
        /// middle identifier becomes an atom with no keyword, since ToAtom is called without one.
        /// </summary>
        protected virtual OraHexadecimalString CreateHexadecimalString(Token firstLiteral, Token ident, Token secondLiteral)
        {
            return        new OraHexadecimalString(CreateLiteral(firstLiteral), ToAtom(ident), CreateLiteral(secondLiteral));
        }

        protected virtual OraDetectedNewline CreateDetectedNewlineStatement(Token detected, Token newLine)
        {
            return new OraDetectedNewline(ToAtom(detected, OraKeywords.Detected), ToAtom(newLine, OraKeywords.Newline));
        }

        protected virtual OraXmlTag CreateXmlTagStatement(Token xmlTag, Token strngc) {
            return new OraXmlTag(ToAtom(xmlTag, OraKeywords.XMLTag), CreateLiteral(strngc));
        }

        /// <summary>
        /// The items become a sequence unchanged, so record options appear in the tree in the order
        /// the parser collected them.
        /// </summary>
        protected virtual OraRecordSpecOption CreateRecordSpecOptions(IList<OraRecordSpecItem> items) {
            return new OraRecordSpecOption(items.ToSeq());
        }

        /// <summary>
        /// The first token names which of the character-set, language or territory options this is.
        /// It is resolved through the mapper, while the value may be a name or a string literal.
        /// </summary>
        protected virtual OraRecordSpecItem CreateCharacterLanguageTerritory(Token keyw, Choice<SqlName, SqlLiteralExpr> strngc) {
            return new OraCharactersetLanguageTerritory(ToCharactersetLanguageTerritoryKeyword(keyw), strngc);
        }

        /// <summary>
        /// Returns null when the token is null, so an absent optional word leaves its slot empty.
        /// Otherwise the node keeps the token text from token.val and the enum value the mapper
        /// returns for the token, with the enum type's simple name passed alongside. The metadata
        /// starts as a default AtomMetadata, is filled by CreateAtomMetadata, and that call's ref
        /// result goes straight into the constructor.
        /// </summary>
        protected virtual OraCharactersetLanguageTerritoryKeyword ToCharactersetLanguageTerritoryKeyword(Token token)
        {
            OraCharactersetLanguageTerritoryKeyword result = null;

            if (token != null)
            {
                string name = typeof(CharactersetLanguageTerritory).Name;
                AtomMetadata metadata = default(AtomMetadata);
                result = new OraCharactersetLanguageTerritoryKeyword(token.val, mapper.GetKeyword<CharactersetLanguageTerritory>(token, name), ref CreateAtomMetadata(token, ref metadata));
            }

            return result;
        }

        protected virtual OraRecordSpecItem CreateRecordSpecPreprocessor(Token preprocessor, OraNameColon nameColon, Token literal){
            return new OraRecordSpecPreprocessor(ToAtom(preprocessor, OraKeywords.Preprocessor), nameColon, CreateLiteral(literal));
        }

        /// <summary>
        /// The fixed words DATA, IS and ENDIAN go through ToAtom, while the byte-order word goes
        /// through ToLittleBigKeyword, so a null keyw token leaves only that slot null.
        /// </summary>
        protected virtual OraRecordSpecItem CreateRecordSpecDataIs(Token data, Token iss, Token keyw, Token endian){
            return new OraRecordSpecDataIs(ToAtom(data, SqlKeywords.Data), ToAtom(iss, SqlKeywords.Is), ToLittleBigKeyword(keyw), ToAtom(endian, OraKeywords.Endian));
        }

        /// <summary>
        /// Same null-in, null-out pattern as ToCharactersetLanguageTerritoryKeyword, here resolving
        /// the word against the LittleBig enum.
        /// </summary>
        protected virtual OraLittleBigKeyword ToLittleBigKeyword(Token token)
        {
            OraLittleBigKeyword result = null;

            if (token != null)
            {
                string name = typeof(LittleBig).Name;
                AtomMetadata metadata = default(AtomMetadata);
                result = new OraLittleBigKeyword(token.val, mapper.GetKeyword<LittleBig>(token, name), ref CreateAtomMetadata(token, ref metadata));
            }

            return result;

        }

        /// <summary>
        /// The check token may be null, and then the node holds the BYTEORDERMARK atom with a null
        /// check keyword.
        /// </summary>
        protected virtual OraRecordSpecItem CreateRecordSpecByteorder(Token byteOrder, Token check) {
            return new OraRecordSpecByteorder(ToAtom(byteOrder, OraKeywords.Byteordermark), ToCheckNoCheckKeyword(check));
        }

        /// <summary>
        /// Null-in, null-out mapping into the CheckNocheck enum, with metadata built the same way
        /// as in the other To...Keyword helpers.
        /// </summary>
        protected virtual OraCheckNocheckKeyword ToCheckNoCheckKeyword(Token token)
        {
            OraCheckNocheckKeyword result = null;

            if (token != null)
            {
                string name = typeof(CheckNocheck).Name;
                AtomMetadata metadata = default(AtomMetadata);
                result = new OraCheckNocheckKeyword(token.val, mapper.GetKeyword<CheckNocheck>(token, name), ref CreateAtomMetadata(token, ref metadata));
            }

            return result;

        }

        /// <summary>
        /// Five tokens for STRING SIZES ARE IN followed by the unit. Only the last one is mapped
        /// through an enum, because only that position has more than one permitted word.
        /// </summary>
        protected virtual OraRecordSpecItem CreateRecordSpecStringSize(Token strng, Token sizes, Token are, Token inn, Token keyw) {
            return new OraRecordSpecStringSize(ToAtom(strng, SqlKeywords.String), ToAtom(sizes, OraKeywords.Sizes), ToAtom(are, SqlKeywords.Are), ToAtom(inn, SqlKeywords.In), ToByteCharactersKeyword(keyw));
        }

        /// <summary>
        /// Mapping into the BytesCharacters enum, returning null for a null token.
        /// </summary>
        protected virtual OraBytesCharactersKeyword ToByteCharactersKeyword(Token token)
        {
            OraBytesCharactersKeyword result = null;

            if (token != null)
            {
                string name = typeof(BytesCharacters).Name;
                AtomMetadata metadata = default(AtomMetadata);
                result = new OraBytesCharactersKeyword(token.val, mapper.GetKeyword<BytesCharacters>(token, name), ref CreateAtomMetadata(token, ref metadata));
            }

            return result;

        }

        /// <summary>
        /// The condition is an expression node parsed elsewhere and is stored as is after the LOAD
        /// and WHEN atoms.
        /// </summary>
        protected virtual OraRecordSpecItem CreateRecordSpecLoadWhen(Token load, Token when, SqlExpr expr){
            return new OraRecordSpecLoadWhen(ToAtom(load, OraKeywords.Load), ToAtom(when, SqlKeywords.When), expr);
        }

        /// <summary>
        /// One factory serves every option of the form name = integer: the first token picks the
        /// enum value, then come the equals operator atom and the integer literal.
        /// </summary>
        protected virtual OraRecordSpecItem CreateDnfsSkipDateCacheReadSizeStatement(Token keyw, Token equal, Token intc)
        {
            return new OraDnfsSkipDateCacheReadsize(ToDnfsSkipDateCacheReadsizeKeyword(keyw), ToAtom(equal, Miberia.AnsiSql.AST.Operator.Equal), CreateLiteral(intc));
        }

        protected virtual OraRecordSpecItem CreateRecordSpecCredential(Token credential, Choice<SqlName, SqlLiteralExpr> value){
            return new OraRecordSpecCredential(ToAtom(credential, OraKeywords.Credential), value);
        }

        /// <summary>
        /// Null-in, null-out mapping into the DnfsSkipDateCacheReadsize enum.
        /// </summary>
        protected virtual OraDnfsSkipDateCacheReadsizeKeyword ToDnfsSkipDateCacheReadsizeKeyword(Token token)
        {
            OraDnfsSkipDateCacheReadsizeKeyword result = null;

            if (token != null)
            {
                string name = typeof(DnfsSkipDateCacheReadsize).Name;
                AtomMetadata metadata = default(AtomMetadata);
                result = new OraDnfsSkipDateCacheReadsizeKeyword(token.val, mapper.GetKeyword<DnfsSkipDateCacheReadsize>(token, name), ref CreateAtomMetadata(token, ref metadata));
            }

            return result;

        }
        protected virtual OraRecordSpecItem CreateRecordSpecDNFSDisableDirectory(Token keyw)
        {
            return new OraRecordSpecDNFSDisableDirectory(ToDNFSDisableDirectoryKeyword(keyw));
        }

        /// <summary>
        /// Null-in, null-out mapping into the DNFSDisableDirectory enum.
        /// </summary>
        protected virtual OraDNFSDisableDirectoryKeyword ToDNFSDisableDirectoryKeyword(Token token)
        {
            OraDNFSDisableDirectoryKeyword result = null;

            if (token != null)
            {
                string name = typeof(DNFSDisableDirectory).Name;
                AtomMetadata metadata = default(AtomMetadata);
                result = new OraDNFSDisableDirectoryKeyword(token.val, mapper.GetKeyword<DNFSDisableDirectory>(token, name), ref CreateAtomMetadata(token, ref metadata));
            }

            return result;

        }

        protected virtual OraRecordSpecAllFiles CreateRecordSpecAllFiles(Token all, Token files, Token ignore){
            return new OraRecordSpecAllFiles(ToAtom(all, SqlKeywords.All), ToAtom(files, OraKeywords.Files), ToAtom(ignore, SqlKeywords.Ignore));
        }

        protected virtual OraRecordSpecFirstFile CreateRecordSpecFirstFile(Token first, Token file, Token ignore){
            return new OraRecordSpecFirstFile(ToAtom(first, SqlKeywords.First), ToAtom(file, SqlKeywords.File), ToAtom(ignore, SqlKeywords.Ignore));
        }

        /// <summary>
        /// The alternative is picked in a fixed order: firstFile if non-null, else allFiles if
        /// non-null, else the NONE atom. For example, with firstFile null and allFiles set, the
        /// node gets allFiles and the none token is ignored.
        /// </summary>
        protected virtual OraRecordSpecItem CreateRecordSpecFieldNames(Token fieldN, OraRecordSpecFirstFile firstFile, OraRecordSpecAllFiles allFiles, Token none){
            // The cast to the three-way Choice gives the nested conditional one common type, so
            // each branch converts into the same Choice.
            return new OraRecordSpecFieldNames(ToAtom(fieldN, OraKeywords.Field_Names), firstFile != null ? firstFile : allFiles != null ? (Choice<SqlKeyword, OraRecordSpecAllFiles, OraRecordSpecFirstFile>)allFiles : ToAtom(none, SqlKeywords.None));
        }

        protected virtual OraRecordSpecItem CreateRecordSpecIoOptions(Token ioOptions, Token keyw){
            return new OraRecordSpecIoOptions(ToAtom(ioOptions, OraKeywords.IO_Options), ToDirectNodirectIOKeyword(keyw));
        }

        protected virtual OraDirectNodirectIOKeyword ToDirectNodirectIOKeyword(Token token)
        {
            OraDirectNodirectIOKeyword result = null;

            if (token != null)
            {
                string name = typeof(DirectNodirectIO).Name;
                AtomMetadata metadata = default(AtomMetadata);
                result = new OraDirectNodirectIOKeyword(token.val, mapper.GetKeyword<DirectNodirectIO>(token, name), ref CreateAtomMetadata(token, ref metadata));
            }

            return result;

        }

        /// <summary>
        /// The output file entries are kept in parser order as a sequence, with no separators
        /// stored.
        /// </summary>
        protected virtual OraRecordSpecItem CreateRecordSpecOutpuFilesSequence(IList<OraEtOutputFiles> items){
            return new OraEtOutputFilesSequence(items.ToSeq());
        }

        protected virtual OraEtOutputFiles CreateEtOutputFiles(Token keyw, OraEtOutputFilesOption outFilesOption) {
            // A non-null keyw wins: the entry becomes the mapped keyword and outFilesOption is
            // dropped. Only when keyw is null is the option node stored.
            return new OraEtOutputFiles(keyw != null ? (Choice<OraNoBadDiscardLogfileKeyword, OraEtOutputFilesOption>)ToNoBadDiscardLogfileKeyword(keyw) : outFilesOption);
        }

        /// <summary>
        /// The keyword token is mapped through the BadDiscardLogfile enum. The optional name-colon
        /// prefix and the value expression are stored as given.
        /// </summary>
        protected virtual OraEtOutputFilesOption CreateEtOutputFilesOptions(Token badDiscardLogfileKeyword, OraNameColon nameColon, SqlExpr literal) {
            return new OraEtOutputFilesOption(ToBadDiscardLogfileKeyword(badDiscardLogfileKeyword), nameColon, literal);
        }

        protected virtual OraBadDiscardLogfileKeyword ToBadDiscardLogfileKeyword(Token token)
        {
            OraBadDiscardLogfileKeyword result = null;

            if (token != null)
            {
                string name = typeof(BadDiscardLogfile).Name;
                AtomMetadata metadata = default(AtomMetadata);
                result = new OraBadDiscardLogfileKeyword(token.val, mapper.GetKeyword<BadDiscardLogfile>(token, name), ref CreateAtomMetadata(token, ref metadata));
            }

            return result;

        }

        /// <summary>
        /// Uses the NoBadDiscardLogfile enum, which is kept apart from
        /// ToBadDiscardLogfileKeyword's, so the same token text can map to different enum types
        /// depending on which helper the grammar calls.
        /// </summary>
        protected virtual OraNoBadDiscardLogfileKeyword ToNoBadDiscardLogfileKeyword(Token token)
        {
            OraNoBadDiscardLogfileKeyword result = null;

            if (token != null)
            {
                string name = typeof(NoBadDiscardLogfile).Name;
                AtomMetadata metadata = default(AtomMetadata);
                result = new OraNoBadDiscardLogfileKeyword(token.val, mapper.GetKeyword<NoBadDiscardLogfile>(token, name), ref CreateAtomMetadata(token, ref metadata));
            }

            return result;

        }

        /// <summary>
        /// Pairs a name or literal with its colon atom; the result is the prefix used by the
        /// preprocessor and output-file factories above.
        /// </summary>
        protected virtual OraNameColon CreateNameColon(Choice<SqlName, SqlLiteralExpr> ident, Token colon) {
            return new OraNameColon(ident, ToAtom(colon, Punctuator.Colon));
        }

        /// <summary>
        /// ToCommaSeq combines the transforms with the commas between them, for example three
        /// transforms with two commas. The parentheses and keywords stay as separate atoms, so the
        /// tree keeps every token of the clause.
        /// </summary>
        protected virtual OraColumnTransformsClause CreateColumnTransformsClause(Token cl, Token trms, Token lpar, IList<OraLoaderTransform> options, IList<Token> commas, Token rpar) {
            return new OraColumnTransformsClause(ToAtom(cl, SqlKeywords.Column), ToAtom(trms, OraKeywords.Transforms), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq(options, commas), ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        /// <summary>
        /// Holds the target column name, the FROM atom and the transform option that follows.
        /// </summary>
        protected virtual OraLoaderTransform CreateLoaderTransform(SqlName id, Token fr, OraLoaderTransformOption lto) {
            return new OraLoaderTransform(id, ToAtom(fr, SqlKeywords.From), lto);
        }

        protected virtual OraLoaderTransformNull CreateTransformNull(Token nl) {
            return new OraLoaderTransformNull(ToAtom(nl, SqlKeywords.Null));
        }

        protected virtual OraConstantDefinition CreateConstantDefinition(Token constant, SqlName name, Token colon) {
            return new OraConstantDefinition(ToAtom(constant, OraKeywords.Constant), name, ToAtom(colon, Punctuator.Colon));
        }

        protected virtual OraConcatDefinition CreateConcatDefinition(Token ct, Token lpar, IList<OraFieldOrConstantDefinition> options, IList<Token> commas, Token rpar) {
            return new OraConcatDefinition(ToAtom(ct, OraKeywords.Concat), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq(options, commas), ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        /// <summary>
        /// If id is non-null it wins and cd is ignored; otherwise the constant definition is
        /// stored. The cast gives both branches the Choice type.
        /// </summary>
        protected virtual OraFieldOrConstantDefinition CreateFieldOrConstantDefinition(OraConstantDefinition cd, SqlName id) {
            return new OraFieldOrConstantDefinition(id != null ? (Choice<SqlName, OraConstantDefinition>)id : cd);
        }

        /// <summary>
        /// The field or constant definitions inside the parentheses are comma-separated and go
        /// through ToCommaSeq. The trailing attributes have no separators and go through ToSeq.
        /// </summary>
        protected virtual OraLobfileDefinition CreateLobfileDefinition(Token lobfile, Token lpar, IList<OraFieldOrConstantDefinition> fieldOrConstantDefinitions, IList<Token> commas, Token rpar, IList<IOraLobfileAttr> lobfileAttrList) {
            return new OraLobfileDefinition(ToAtom(lobfile, OraKeywords.Lobfile), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq(fieldOrConstantDefinitions, commas), ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar), lobfileAttrList.ToSeq());
        }

        /// <summary>
        /// The directory names and their separating commas are paired through ToCommaSeq between
        /// the parenthesis atoms.
        /// </summary>
        protected virtual OraFromDirectoryClause CreateFromDirectoryClause(Token fromKeyword, Token tokenLpar, IList<SqlName> names, IList<Token> commas, Token tokenRPar) {
            return new OraFromDirectoryClause(ToAtom(fromKeyword, SqlKeywords.From), ToAtom(tokenLpar, Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq(names, commas), ToAtom(tokenRPar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        /// <summary>
        /// The CHARACTERSET and equals atoms are followed by a character set node that is already
        /// parsed.
        /// </summary>
        protected virtual OraCharacterSetClause CreateCharacterSetClause(Token characterSetKeyword, Token equalToken, SqlCharacterSet characterSetClause) {
            return new OraCharacterSetClause(ToAtom(characterSetKeyword, OraKeywords.Characterset), ToAtom(equalToken, Miberia.AnsiSql.AST.Operator.Equal), characterSetClause);
        }

        protected virtual OraBlobClobClause CreateBlobClobClauseClause(Token blobOrClobKeyword) {
            return new OraBlobClobClause(ToBlobClobKeyword(blobOrClobKeyword));
        }

        /// <summary>
        /// Null-in, null-out mapping into the BlobClob enum.
        /// </summary>
        protected virtual OraBlobClobKeyword ToBlobClobKeyword(Token token)
        {
            OraBlobClobKeyword result = null;

            if (token != null)
            {
                string name = typeof(BlobClob).Name;
                AtomMetadata metadata = default(AtomMetadata);
                result = new OraBlobClobKeyword(token.val, mapper.GetKeyword<BlobClob>(token, name), ref CreateAtomMetadata(token, ref metadata));
            }

            return result;
        }

        protected virtual OraStartofDefinition CreateStartofDefinition(Token st, SqlName id, SqlDataTypeSize ps) {
            // The ANSI keyword is cast to the Ora keyword enum, so the atom gets the Ora value
            // with the same underlying number as Startt.
            return new OraStartofDefinition(ToAtom(st, (Miberia.Ora.Sql.Ast.Keyword)Miberia.AnsiSql.AST.Keyword.Startt), id, ps);
        }
        
        /// <summary>
        /// The keyword mapping is done by ToCompatibleLatestKeyword, and the result is wrapped as
        /// the option node.
        /// </summary>
        protected virtual OraCompatibleLatestOption CreateCompatibleLatestOption(Token compatibleLatest) {
            return new OraCompatibleLatestOption(ToCompatibleLatestKeyword(compatibleLatest));
        }

        /// <summary>
        /// The version text is kept as the expression node the parser produced, without further
        /// checks here.
        /// </summary>
        protected virtual OraVersionString CreateVersionString(SqlExpr expr) {
            return new OraVersionString(expr);
        }

        /// <summary>
        /// Builds VERSION = option from two atoms and the option node passed in.
        /// </summary>
        protected virtual OraVersionClause CreateVersionClause(Token version, Token equal, IOraVersionOption versionOption) {
            return new OraVersionClause(ToAtom(version, SqlKeywords.Version), ToAtom(equal, Miberia.AnsiSql.AST.Operator.Equal), versionOption);
        }

        #endregion OraSqlLdr

    }
}
