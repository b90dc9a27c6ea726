/*
 * Factory methods that the dialect parser calls to build syntax-tree nodes. They cover column
 * partitioning (including AUTO COMPRESS and ADD constants), column definitions, SET SESSION
 * variants, XML construction and parsing functions, and isolation-level acronyms. Each method
 * turns raw tokens into atoms tagged with the keyword or punctuator they must be, through ToAtom.
 * Lists are paired with their separating commas through ToCommaSeq or turned into sequences
 * through ToSeq. The result is a node built from the arguments. A few methods hand particular
 * tokens to other CreateTd helpers, and CreateColumnDefinition can fall back to the base parser.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Zenletia.Parsers.Coco;
using Miberia.T12Data.Sql.Ast;
using Zenletia.Parsers;
using Zenletia.Common.AST;
using SqlKeyword = Miberia.AnsiSql.AST.Keyword;
using TdKeyword = Miberia.T12Data.Sql.Ast.Keyword;
using SqlPunctuator = Miberia.AnsiSql.AST.Punctuator;
using SqlOperator = Miberia.AnsiSql.AST.Operator;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {
        #region Create Nodes
        /// <summary>
        /// The COLUMN token is turned into an atom tagged with the ANSI Column keyword. The three
        /// sub-clause nodes are stored unchanged in the new partition expression.
        /// </summary>
        protected TdPartitionByColumnExpr CreatePartitionByColumn(Token column, TdAutoCompress autoCompress, TdColumnPartition columnPartition, TdAddConstant addConstant)
        {
            return new TdPartitionByColumnExpr(ToAtom(column, SqlKeyword.Column), autoCompress, columnPartition, addConstant);  
        }

        /// <summary>
        /// NO is tagged from the ANSI keyword set, while AUTO and COMPRESS come from the dialect
        /// set. Each token is checked against the tag it is meant to carry.
        /// </summary>
        protected TdAutoCompress CreateAutoCompress(Token no, Token auto, Token compress)
        {
            return new TdAutoCompress(
                ToAtom(no, SqlKeyword.No),
                ToAtom(auto, TdKeyword.Auto),
                ToAtom(compress, TdKeyword.Compress));
        }

        /// <summary>
        /// ToCommaSeq joins the partition definitions with the commas that separate them, so the
        /// tree keeps the source punctuation. The parentheses become Lpar and Rpar atoms, and the
        /// ALL BUT node is passed through.
        /// </summary>
        TdColumnPartition CreateColumnPartition(TdAllBut allBut, Token lpar, IList<TdColumnPartitionDefinition> columnDefinitions
            , IList<Token> commas, Token rpar)
        {
            return new TdColumnPartition(
                allBut,
                ToAtom(lpar, SqlPunctuator.Lpar),
                ToCommaSeq(columnDefinitions, commas),
                ToAtom(rpar, SqlPunctuator.Rpar));
        }

        /// <summary>
        /// The declared return type is the general partitioning level, so the caller can store this
        /// expression-based level alongside other level kinds.
        /// </summary>
        TdPartitioningLevel CreatePartitioningLevelByExpression(SqlExpr partitionByExpr, TdAddConstant addConstant)
        {
            return new TdPartitionByExpr(partitionByExpr, addConstant);
        }

        /// <summary>
        /// default(Option&lt;TdAddConstant&gt;) is passed, so a level built here never carries an
        /// ADD constant.
        /// </summary>
        TdPartitionByDerivedColumnLevel CreatePartitionByDerivedColumnLevel(SqlName colName, SqlDataType dataType)
        {
            return new TdPartitionByDerivedColumnLevel(colName, dataType, default(Option<TdAddConstant>));
        }

        /// <summary>
        /// Pairs the ADD keyword atom with the literal that follows it in the source.
        /// </summary>
        TdAddConstant CreateAddConstant(Token add, SqlLiteralExpr literalExpression)
        {
            return new TdAddConstant(ToAtom(add, SqlKeyword.Add), literalExpression);
        }

        TdAllBut CreateAllBut(Token all, Token but)
        {
            return new TdAllBut(ToAtom(all, SqlKeyword.All), ToAtom(but, TdKeyword.But));
        }

        /// <summary>
        /// Stores the COLUMN or ROW keyword node, the column selection and the compression clause
        /// in the order given.
        /// </summary>
        TdColumnPartitionDefinition CreateColumnPartitionDefinition(TdColumnOrRowKeyword columnOrRow, TdColumnsPartitioning columns, TdAutoCompress autoCompress)
        {
            return new TdColumnPartitionDefinition(columnOrRow, columns, autoCompress);
        }

        /// <summary>
        /// Both this method and CreateRowKeyword return the shared TdColumnOrRowKeyword type, so a
        /// partition definition can hold either keyword.
        /// </summary>
        TdColumnOrRowKeyword CreateColumnKeyword(Token column)
        {
            return new TdColumnKeyword(ToAtom(column, SqlKeyword.Column));
        }

        TdColumnOrRowKeyword CreateRowKeyword(Token row)
        {
            return new TdRowKeyword(ToAtom(row, SqlKeyword.Row));
        }

        /// <summary>
        /// Wraps a single column name, as opposed to the multi-column form built below.
        /// </summary>
        TdSingleColumnPartitioning CreateSingleColumnPartitioning(SqlName name)
        {
            return new TdSingleColumnPartitioning(name);
        }

        TdMultipleColumnsPartitioning CreateMultipleColumnsPartitioning(TdMultipleColumns multipleColumns)
        {
            return new TdMultipleColumnsPartitioning(multipleColumns);
        }

        /// <summary>
        /// The element list is converted to a sequence with ToSeq before it is stored next to the
        /// column definition.
        /// </summary>
        protected virtual TdXmlRegularColumnDefinition CreateRegularColumnDefinition(SqlColumnDefinition cd, IList<TdRegularColumnDefinitionElement> rcde)
        {
            return new TdXmlRegularColumnDefinition(cd, rcde.ToSeq());
        }

        protected virtual TdColumnDefinitionDefault CreateColumnDefinitionDefault(SqlDefaultClause dc)
        {
            return new TdColumnDefinitionDefault(dc);
        }

        /// <summary>
        /// Picks the node by whether options came before the data type. If firstOption is non-null,
        /// the dialect TdColumnDefinition keeps both option lists. Otherwise the base parser builds
        /// the column from the name, type and trailing options only. For example, a column with no
        /// options ahead of its type goes down the base path.
        /// </summary>
        protected virtual SqlColumnDefinition CreateColumnDefinition(SqlName id, IList<ISqlColumnDefinitionOption> firstOption, SqlDataType tp, IList<ISqlColumnDefinitionOption> secondOption)
        {
            if (firstOption != null)
                return new TdColumnDefinition(id, firstOption.ToSeq(), tp, secondOption.ToSeq());
            else
                return base.CreateColumnDefinition(id, tp, secondOption);
        }

        /// <summary>
        /// Pairs the PATH keyword atom with the expression that gives the path.
        /// </summary>
        protected virtual TdColumnsDefinitionPath CreateColumnsDefinitionPath(Token tkp, SqlExpr expr)
        {
            return new TdColumnsDefinitionPath(ToAtom(tkp, SqlKeyword.Path), expr);
        }

        /// <summary>
        /// The column name is stored with FOR and ORDINALITY atoms, each tagged with its ANSI
        /// keyword.
        /// </summary>
        protected virtual TdColumnsForOrdinality CreateColumnsForOrdinality(SqlName tki, Token tkf, Token tko)
        {
            return new TdColumnsForOrdinality(tki, ToAtom(tkf, SqlKeyword.For), ToAtom(tko, SqlKeyword.Ordinality));
        }

        /// <summary>
        /// Keeps the existing SET SESSION prefix node and adds the DATABASE keyword atom and the
        /// database name.
        /// </summary>
        protected TdSetSessionDataBase CreateSetSessionDataBase(SqlSetSessionAbstract setSession, Token db, SqlName name)
        {
            return new TdSetSessionDataBase(setSession, ToAtom(db, SqlKeyword.Database), name);
        }

        /// <summary>
        /// setSession is cast to SqlSetSession. Any other SqlSetSessionAbstract subtype makes the
        /// cast throw InvalidCastException, so callers must pass that concrete type.
        /// </summary>
        protected TdSetSessionConstraint CreateSetSessionConstraint(SqlSetSessionAbstract setSession, IList<TdConstraint>
            sessionConstraint, IList<Token> commas)
        {
            return new TdSetSessionConstraint((SqlSetSession)setSession, ToCommaSeq(sessionConstraint, commas));
        }

        /// <summary>
        /// Builds CONSTRAINT = value list. The equals sign is tagged as an operator, and the
        /// expressions are joined with their commas.
        /// </summary>
        protected TdConstraint CreateConstraint(Token constraint, Token equal, IList<SqlExpr> expr, IList<Token> commas)
        {
            return new TdConstraint(ToAtom(constraint, SqlKeyword.Constraint), ToAtom(equal, SqlOperator.Equal),
                ToCommaSeq(expr, commas));
        }

        /// <summary>
        /// The debug-type token goes through CreateTdSessionDebugType rather than ToAtom with a
        /// fixed tag, so that helper decides the node for it. The name and the ON/OFF node are
        /// passed through.
        /// </summary>
        protected TdSetSessionDebugFunction CreateSetSessionDebugFunction(
            SqlSetSessionAbstract ssOrSetSession, Token debug, Token debugType, SqlName name, SqlOnOffKeyword onOff)
        {
            return new TdSetSessionDebugFunction(
                ssOrSetSession,
                ToAtom(debug, SqlKeyword.Debug),
                CreateTdSessionDebugType(debugType),
                name,
                onOff);
        }

        /// <summary>
        /// The leading function keyword is converted by CreateTdXmlCommonFunctionsKeywords, so one
        /// factory serves every function that token can name. The argument expressions are joined
        /// with their commas.
        /// </summary>
        protected virtual TdXmlCommonFunctions CreateXmlCommonFunctions(Token tkfunction, Token lpar, 
            Token tkname, IList<SqlExpr> expr, IList<Token> commas, SqlReturning r, Token rpar)
        {
            return new TdXmlCommonFunctions(
                CreateTdXmlCommonFunctionsKeywords(tkfunction),
                ToAtom(lpar, SqlPunctuator.Lpar),
                ToAtom(tkname, SqlKeyword.Name),
                ToCommaSeq(expr, commas), 
                r,
                ToAtom(rpar, SqlPunctuator.Rpar));
        }

        /// <summary>
        /// Wraps the parenthesised, comma-separated attribute expressions that follow the
        /// XMLATTRIBUTES keyword.
        /// </summary>
        protected virtual TdXmlAttributes CreateXmlAttributes(Token tkat, Token lpar, IList<SqlExpr> expr, IList<Token> commas, Token rpar)
        {
            return new TdXmlAttributes(ToAtom(tkat, TdKeyword.XmlAttributes), ToAtom(lpar, SqlPunctuator.Lpar),
                 ToCommaSeq(expr, commas), ToAtom(rpar, SqlPunctuator.Rpar));
        }

        /// <summary>
        /// Tags the four tokens of OPTION NULL ON NULL in order. Both NULL tokens are checked
        /// against the same Null keyword.
        /// </summary>
        protected virtual TdOptionNullOnNull CreateOptionNullOnNUll(Token tkop, Token tkn, Token tkon, Token tkn2)
        {
            return new TdOptionNullOnNull(ToAtom(tkop, SqlKeyword.Option_), ToAtom(tkn, SqlKeyword.Null), ToAtom(tkon, SqlKeyword.On), ToAtom(tkn2, SqlKeyword.Null));
        }

        /// <summary>
        /// NIL comes from the dialect keyword set, while OPTION, ON and NULL come from the ANSI
        /// set.
        /// </summary>
        protected virtual TdOptionNilOnNull CreateOptionNilOnNull(Token tkop, Token tknil, Token tkon, Token tkn)
        {
            return new TdOptionNilOnNull(ToAtom(tkop, SqlKeyword.Option_), ToAtom(tknil, TdKeyword.Nil), 
                ToAtom(tkon, SqlKeyword.On), ToAtom(tkn, SqlKeyword.Null)); ;
        }

        /// <summary>
        /// The five-token form ends with NO CONTENT instead of NULL.
        /// </summary>
        protected virtual TdOptionNilOnNoContent CreateOptionNilOnNoContent(Token tkop, Token tknil, Token tkon, Token tkno, Token tkcont)
        {
            return new TdOptionNilOnNoContent(ToAtom(tkop, SqlKeyword.Option_), ToAtom(tknil, TdKeyword.Nil), 
                ToAtom(tkon, SqlKeyword.On), ToAtom(tkno, SqlKeyword.No), ToAtom(tkcont, SqlKeyword.Content));
        }

        /// <summary>
        /// Declared as the ANSI SqlTrimOperands type but returns the dialect node, which adds the
        /// character-set keyword between the trim spec and the expression.
        /// </summary>
        protected virtual SqlTrimOperands CreateTdTrimOperands(SqlTrimOperandsSpec trimOperandsSpec, TdCharacterSetKeyword characterSetKeyword, SqlExpr expr)
        {
            return new TdTrimOperands(trimOperandsSpec, characterSetKeyword, expr);
        }

        /// <summary>
        /// EMPTY is a dialect keyword. The other three tokens use ANSI tags.
        /// </summary>
        protected virtual TdOptionEmptyOnNull CreateOptionEmptyOnNull(Token tkop, Token tkempty, Token tkon, Token tknull)
        {
            return new TdOptionEmptyOnNull(ToAtom(tkop, SqlKeyword.Option_), 
                ToAtom(tkempty, TdKeyword.Empty), ToAtom(tkon, SqlKeyword.On), ToAtom(tknull, SqlKeyword.Null));
        }

        /// <summary>
        /// Same layout as the other ON NULL options, with ABSENT as the second token.
        /// </summary>
        protected virtual TdOptionAbsentOnNull CreateOptionAbsentOnNull(Token tkop, Token tkabs, Token tkon, Token tknull)
        {
            return new TdOptionAbsentOnNull(ToAtom(tkop, SqlKeyword.Option_), 
                ToAtom(tkabs, SqlKeyword.Absent), ToAtom(tkon, SqlKeyword.On), ToAtom(tknull, SqlKeyword.Null));
        }

        /// <summary>
        /// Each of the three separating commas (tkc0, tkc1, tkc2) becomes its own Comma atom. They
        /// are placed between the name, the namespace declaration, the attributes and the value, in
        /// source order.
        /// </summary>
        protected virtual TdXmlElement CreateXmlElement(Token tkele, Token lpar, Token tkname, SqlName eleName, Token tkc0, SqlXmlNamespacesDeclaration
            nsd, Token tkc1, TdXmlAttributes xmla, Token tkc2, SqlExpr xmlve, TdOptionOnNull opn, SqlReturning r, Token rpar)
        {
            return new TdXmlElement(ToAtom(tkele, TdKeyword.XmlElement), ToAtom(lpar, SqlPunctuator.Lpar),
                ToAtom(tkname, SqlKeyword.Name), eleName, ToAtom(tkc0, SqlPunctuator.Comma), 
                nsd, ToAtom(tkc1, SqlPunctuator.Comma), xmla, ToAtom(tkc2, SqlPunctuator.Comma), xmlve,
                opn, r, ToAtom(rpar, SqlPunctuator.Rpar));
        }

        /// <summary>
        /// The single comma tkc comes after the namespace declaration. The comma-separated forest
        /// arguments are paired separately through ToCommaSeq.
        /// </summary>
        protected virtual TdXmlForest CreateXmlForest(Token tkforest, Token lpar, SqlXmlNamespacesDeclaration nsd, Token tkc, 
            IList<SqlExpr> expr, IList<Token> commas, TdOptionOnNull opn, SqlReturning r, Token rpar)
        {
            return new TdXmlForest(ToAtom(tkforest, TdKeyword.XmlForest), 
                ToAtom(lpar, SqlPunctuator.Lpar), nsd, ToAtom(tkc, SqlPunctuator.Comma), 
                ToCommaSeq(expr, commas) , opn, r, ToAtom(rpar, SqlPunctuator.Rpar));
        }

        /// <summary>
        /// The DOCUMENT, CONTENT or SEQUENCE token is converted by
        /// CreateTdDocumentContentSequenceKeyword. The WHITESPACE token is tagged as a dialect
        /// keyword.
        /// </summary>
        protected virtual TdXmlParse CreateXmlParse(Token tkparse, Token lpar, Token tkdc, SqlExpr expr, TdPreserveOrStrip ps, Token tkw, Token rpar)
        {
            return new TdXmlParse(ToAtom(tkparse, TdKeyword.XmlParse), ToAtom(lpar, SqlPunctuator.Lpar),
                CreateTdDocumentContentSequenceKeyword(tkdc), expr, ps, 
                ToAtom(tkw, TdKeyword.Whitespace), ToAtom(rpar, SqlPunctuator.Rpar));
        }

        /// <summary>
        /// Only a token of kind _PRESERVE yields the PRESERVE node. Any other kind is tagged as
        /// STRIP, so callers must pass only one of those two tokens.
        /// </summary>
        protected virtual TdPreserveOrStrip CreatePreserveOrStrip(Token tk)
        {
            return (tk.kind == Tokens._PRESERVE)? new TdPreserveKeyword(ToAtom(tk, SqlKeyword.Preserve))
                : new TdStripKeyword(ToAtom(tk, TdKeyword.Strip));
        }

        /// <summary>
        /// RU is tagged with the dialect Ru keyword and wrapped as the read-uncommitted isolation
        /// level.
        /// </summary>
        protected virtual SqlIsolationLevel CreateIsolationLevelReadUncommittedAcronym(Token ru)
        {
            return new TdIsolationLevelReadUncommitedAcronym(ToAtom(ru, TdKeyword.Ru));
        }

        /// <summary>
        /// SR is tagged with the dialect Sr keyword and wrapped as the serializable isolation
        /// level.
        /// </summary>
        protected virtual SqlIsolationLevel CreateIsolationLevelSerializableAcronym(Token sr)
        {
            return new TdIsolationLevelSerializableAcronym(ToAtom(sr, TdKeyword.Sr));
        }

        /// <summary>
        /// NO comes from the ANSI set and NAMESPACE from the dialect set.
        /// </summary>
        protected virtual TdNoNamespace CreateNoNamespace(Token tkno, Token tkn)
        {
            return new TdNoNamespace(ToAtom(tkno, SqlKeyword.No), ToAtom(tkn, TdKeyword.Namespace));
        }

        /// <summary>
        /// Pairs the NAMESPACE keyword atom with the expression that follows it.
        /// </summary>
        protected virtual TdNamespaceXML CreateNamespaceXml(Token tkn, SqlExpr expr)
        {
            return new TdNamespaceXML(ToAtom(tkn, TdKeyword.Namespace), expr);
        }
        #endregion
    }
}
