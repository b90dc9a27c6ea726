using System.Collections.Generic;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Zenletia.Parsers.Coco;
using Miberia.T12Data.Sql.Ast.Utils;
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
        /// Builds the PARTITION BY COLUMN level. The column token is recorded as the COLUMN
        /// keyword, and the compression, column list and ADD parts are passed through unchanged.
        /// </summary>
        protected TdPartitionByColumnExpr CreatePartitionByColumn(Token column, TdAutoCompress autoCompress, TdColumnPartition columnPartition, TdAddConstant addConstant)
        {
            return new TdPartitionByColumnExpr(ToAtom(column, SqlKeyword.COLUMN), autoCompress, columnPartition, addConstant);  
        }

        protected TdAutoCompress CreateAutoCompress(Token no, Token auto, Token compress)
        {
            return new TdAutoCompress(
                ToAtom(no, SqlKeyword.NO),
                ToAtom(auto, TdKeyword.AUTO),
                ToAtom(compress, TdKeyword.COMPRESS));
        }

        /// <summary>
        /// The separators are kept alongside the definitions so the comma tokens stay in the tree
        /// with their positions.
        /// </summary>
        TdColumnPartition CreateColumnPartition(TdAllBut allBut, Token lpar, IList<TdColumnPartitionDefinition> columnDefinitions
            , IList<Token> commas, Token rpar)
        {
            return new TdColumnPartition(
                allBut,
                ToAtom(lpar, SqlPunctuator.LPAREN),
                ToCommaSeq(columnDefinitions, commas),
                ToAtom(rpar, SqlPunctuator.RPAREN));
        }

        TdPartitioningLevel CreatePartitioningLevelByExpression(SqlExpr partitionByExpr, TdAddConstant addConstant)
        {
            return new TdPartitionByExpr(partitionByExpr, addConstant);
        }

        TdPartitionByDerivedColumnLevel CreatePartitionByDerivedColumnLevel(SqlName colName, SqlDataType dataType)
        {
            // A derived-column partitioning level is always built without an ADD constant. Unlike
            // CreatePartitioningLevelByExpression, no TdAddConstant is accepted.
            return new TdPartitionByDerivedColumnLevel(colName, dataType, default(Option<TdAddConstant>));
        }

        TdAddConstant CreateAddConstant(Token add, SqlLiteralExpr literalExpression)
        {
            return new TdAddConstant(ToAtom(add, SqlKeyword.ADD), literalExpression);
        }

        TdAllBut CreateAllBut(Token all, Token but)
        {
            return new TdAllBut(ToAtom(all, SqlKeyword.ALL), ToAtom(but, TdKeyword.BUT));
        }

        TdColumnPartitionDefinition CreateColumnPartitionDefinition(TdColumnOrRowKeyword columnOrRow, TdColumnsPartitioning columns, TdAutoCompress autoCompress)
        {
            return new TdColumnPartitionDefinition(columnOrRow, columns, autoCompress);
        }

        TdColumnOrRowKeyword CreateColumnKeyword(Token column)
        {
            return new TdColumnKeyword(ToAtom(column, SqlKeyword.COLUMN));
        }

        TdColumnOrRowKeyword CreateRowKeyword(Token row)
        {
            return new TdRowKeyword(ToAtom(row, SqlKeyword.ROW));
        }

        TdSingleColumnPartitioning CreateSingleColumnPartitioning(SqlName name)
        {
            return new TdSingleColumnPartitioning(name);
        }

        TdMultipleColumnsPartitioning CreateMultipleColumnsPartitioning(TdMultipleColumns multipleColumns)
        {
            return new TdMultipleColumnsPartitioning(multipleColumns);
        }

        protected virtual TdXmlRegularColumnDefinition CreateRegularColumnDefinition(SqlColumnDefinition cd, IList<TdRegularColumnDefinitionElement> rcde)
        {
            // The element list is copied into a sequence so the node holds it in its own form.
            return new TdXmlRegularColumnDefinition(cd, rcde.ToSeq());
        }

        protected virtual TdColumnDefinitionDefault CreateColumnDefinitionDefault(SqlDefaultClause dc)
        {
            return new TdColumnDefinitionDefault(dc);
        }

        /// <summary>
        /// Callers can override this to change how dialect column definitions are chosen.
        /// </summary>
        protected virtual SqlColumnDefinition CreateColumnDefinition(SqlName id, IList<ISqlColumnDefinitionOption> firstOption, SqlDataType tp, IList<ISqlColumnDefinitionOption> secondOption)
        {
            // A null firstOption means no options came before the data type, so the base ANSI
            // column definition is built from the name, type and trailing options only. When it is
            // not null, secondOption is also turned into a sequence and kept in the dialect node.
            if (firstOption != null)
                return new TdColumnDefinition(id, firstOption.ToSeq(), tp, secondOption.ToSeq());
            else
                return base.CreateColumnDefinition(id, tp, secondOption);
        }

        protected virtual TdColumnsDefinitionPath CreateColumnsDefinitionPath(Token tkp, SqlExpr expr)
        {
            return new TdColumnsDefinitionPath(ToAtom(tkp, SqlKeyword.PATH), expr);
        }

        protected virtual TdColumnsForOrdinality CreateColumnsForOrdinality(SqlName tki, Token tkf, Token tko)
        {
            return new TdColumnsForOrdinality(tki, ToAtom(tkf, SqlKeyword.FOR), ToAtom(tko, SqlKeyword.ORDINALITY));
        }

        protected TdSetSessionDataBase CreateSetSessionDataBase(SqlSetSessionAbstract setSession, Token db, SqlName name)
        {
            return new TdSetSessionDataBase(setSession, ToAtom(db, SqlKeyword.DATABASE), name);
        }

        protected TdSetSessionConstraint CreateSetSessionConstraint(SqlSetSessionAbstract setSession, IList<TdConstraint>
            sessionConstraint, IList<Token> commas)
        {
            // The cast assumes the parser only passes a plain SqlSetSession here. Any other
            // SqlSetSessionAbstract subtype throws InvalidCastException instead of producing a
            // node.
            return new TdSetSessionConstraint((SqlSetSession)setSession, ToCommaSeq(sessionConstraint, commas));
        }

        /// <summary>
        /// Builds CONSTRAINT = value list. The expressions are paired with their separating commas,
        /// for example two values with one comma.
        /// </summary>
        protected TdConstraint CreateConstraint(Token constraint, Token equal, IList<SqlExpr> expr, IList<Token> commas)
        {
            return new TdConstraint(ToAtom(constraint, SqlKeyword.CONSTRAINT), ToAtom(equal, SqlOperator.Equal),
                ToCommaSeq(expr, commas));
        }

        protected TdSetSessionDebugFunction CreateSetSessionDebugFunction(
            SqlSetSessionAbstract ssOrSetSession, Token debug, Token debugType, SqlName name, SqlOnOffKeyword onOff)
        {
            // The debug type token is turned into its own node by a helper instead of being stored
            // as a fixed keyword atom.
            return new TdSetSessionDebugFunction(
                ssOrSetSession,
                ToAtom(debug, SqlKeyword.DEBUG),
                CreateTdSessionDebugType(debugType),
                name,
                onOff);
        }

        protected virtual TdXmlCommonFunctions CreateXmlCommonFunctions(Token tkfunction, Token lpar, 
            Token tkname, IList<SqlExpr> expr, IList<Token> commas, SqlReturning r, Token rpar)
        {
            // The leading keyword is resolved from the token by a helper, so one node type covers
            // several XML functions that share the same argument shape.
            return new TdXmlCommonFunctions(
                CreateTdXmlCommonFunctionsKeywords(tkfunction),
                ToAtom(lpar, SqlPunctuator.LPAREN),
                ToAtom(tkname, SqlKeyword.NAME),
                ToCommaSeq(expr, commas), 
                r,
                ToAtom(rpar, SqlPunctuator.RPAREN));
        }

        protected virtual TdXmlAttributes CreateXmlAttributes(Token tkat, Token lpar, IList<SqlExpr> expr, IList<Token> commas, Token rpar)
        {
            return new TdXmlAttributes(ToAtom(tkat, TdKeyword.XMLATTRIBUTES), ToAtom(lpar, SqlPunctuator.LPAREN),
                 ToCommaSeq(expr, commas), ToAtom(rpar, SqlPunctuator.RPAREN));
        }

        /// <summary>
        /// The two NULL tokens are kept as separate atoms, one before and one after ON, in source
        /// order.
        /// </summary>
        protected virtual TdOptionNullOnNull CreateOptionNullOnNUll(Token tkop, Token tkn, Token tkon, Token tkn2)
        {
            return new TdOptionNullOnNull(ToAtom(tkop, SqlKeyword.OPTION), ToAtom(tkn, SqlKeyword.NULL), ToAtom(tkon, SqlKeyword.ON), ToAtom(tkn2, SqlKeyword.NULL));
        }

        protected virtual TdOptionNilOnNull CreateOptionNilOnNull(Token tkop, Token tknil, Token tkon, Token tkn)
        {
            return new TdOptionNilOnNull(ToAtom(tkop, SqlKeyword.OPTION), ToAtom(tknil, TdKeyword.NIL), 
                ToAtom(tkon, SqlKeyword.ON), ToAtom(tkn, SqlKeyword.NULL)); ;
        }

        /// <summary>
        /// The five tokens follow the source order of the option.
        /// </summary>
        protected virtual TdOptionNilOnNoContent CreateOptionNilOnNoContent(Token tkop, Token tknil, Token tkon, Token tkno, Token tkcont)
        {
            return new TdOptionNilOnNoContent(ToAtom(tkop, SqlKeyword.OPTION), ToAtom(tknil, TdKeyword.NIL), 
                ToAtom(tkon, SqlKeyword.ON), ToAtom(tkno, SqlKeyword.NO), ToAtom(tkcont, SqlKeyword.CONTENT));
        }

        protected virtual SqlTrimOperands CreateTdTrimOperands(SqlTrimOperandsSpec trimOperandsSpec, TdCharacterSetKeyword characterSetKeyword, SqlExpr expr)
        {
            return new TdTrimOperands(trimOperandsSpec, characterSetKeyword, expr);
        }

        protected virtual TdOptionEmptyOnNull CreateOptionEmptyOnNull(Token tkop, Token tkempty, Token tkon, Token tknull)
        {
            return new TdOptionEmptyOnNull(ToAtom(tkop, SqlKeyword.OPTION), 
                ToAtom(tkempty, TdKeyword.EMPTY), ToAtom(tkon, SqlKeyword.ON), ToAtom(tknull, SqlKeyword.NULL));
        }

        protected virtual TdOptionAbsentOnNull CreateOptionAbsentOnNull(Token tkop, Token tkabs, Token tkon, Token tknull)
        {
            return new TdOptionAbsentOnNull(ToAtom(tkop, SqlKeyword.OPTION), 
                ToAtom(tkabs, SqlKeyword.ABS), ToAtom(tkon, SqlKeyword.ON), ToAtom(tknull, SqlKeyword.NULL));
        }

        protected virtual TdXmlElement CreateXmlElement(Token tkele, Token lpar, Token tkname, SqlName eleName, Token tkc0, SqlXmlNamespacesDeclaration
            nsd, Token tkc1, TdXmlAttributes xmla, Token tkc2, SqlExpr xmlve, TdOptionOnNull opn, SqlReturning r, Token rpar)
        {
            // The arguments follow source order. tkc0 is the comma before the namespace
            // declaration, tkc1 the one before XMLATTRIBUTES, and tkc2 the one before the value
            // expression, so each separator stays next to the part it introduces.
            return new TdXmlElement(ToAtom(tkele, TdKeyword.XMLELEMENT), ToAtom(lpar, SqlPunctuator.LPAREN),
                ToAtom(tkname, SqlKeyword.NAME), eleName, ToAtom(tkc0, SqlPunctuator.COMMA), 
                nsd, ToAtom(tkc1, SqlPunctuator.COMMA), xmla, ToAtom(tkc2, SqlPunctuator.COMMA), xmlve,
                opn, r, ToAtom(rpar, SqlPunctuator.RPAREN));
        }

        protected virtual TdXmlForest CreateXmlForest(Token tkforest, Token lpar, SqlXmlNamespacesDeclaration nsd, Token tkc, 
            IList<SqlExpr> expr, IList<Token> commas, TdOptionOnNull opn, SqlReturning r, Token rpar)
        {
            // tkc is the comma after the namespace declaration. The commas between forest items
            // are paired with the expressions separately, for example three expressions with two
            // commas.
            return new TdXmlForest(ToAtom(tkforest, TdKeyword.XMLFOREST), 
                ToAtom(lpar, SqlPunctuator.LPAREN), nsd, ToAtom(tkc, SqlPunctuator.COMMA), 
                ToCommaSeq(expr, commas) , opn, r, ToAtom(rpar, SqlPunctuator.RPAREN));
        }

        protected virtual TdXmlParse CreateXmlParse(Token tkparse, Token lpar, Token tkdc, SqlExpr expr, TdPreserveOrStrip ps, Token tkw, Token rpar)
        {
            // The DOCUMENT/CONTENT/SEQUENCE keyword is resolved from tkdc by a helper rather than
            // tied to a single fixed keyword.
            return new TdXmlParse(ToAtom(tkparse, TdKeyword.XMLPARSE), ToAtom(lpar, SqlPunctuator.LPAREN),
                CreateTdDocumentContentSequenceKeyword(tkdc), expr, ps, 
                ToAtom(tkw, TdKeyword.WELLFORMED), ToAtom(rpar, SqlPunctuator.RPAREN));
        }

        protected virtual TdPreserveOrStrip CreatePreserveOrStrip(Token tk)
        {
            // Only the token kind is checked. Every token that is not PRESERVE becomes a STRIP
            // node, so the grammar must call this with just those two keywords.
            return (tk.kind == Tokens._PRESERVE)? new TdPreserveKeyword(ToAtom(tk, SqlKeyword.PRESERVE))
                : new TdStripKeyword(ToAtom(tk, TdKeyword.STRIP));
        }

        /// <summary>
        /// This is the short form of the isolation level, recorded under its acronym keyword rather
        /// than the spelled-out words.
        /// </summary>
        protected virtual SqlIsolationLevel CreateIsolationLevelReadUncommittedAcronym(Token ru)
        {
            return new TdIsolationLevelReadUncommitedAcronym(ToAtom(ru, TdKeyword.RU));
        }

        protected virtual SqlIsolationLevel CreateIsolationLevelSerializableAcronym(Token sr)
        {
            return new TdIsolationLevelReadUncommitedAcronym(ToAtom(sr, TdKeyword.SR));
        }

        /// <summary>
        /// Records the two-word NO NAMESPACE form as its own node, separate from NAMESPACE with an
        /// expression.
        /// </summary>
        protected virtual TdNoNamespace CreateNoNamespace(Token tkno, Token tkn)
        {
            return new TdNoNamespace(ToAtom(tkno, SqlKeyword.NO), ToAtom(tkn, TdKeyword.NAMESPACE));
        }

        /// <summary>
        /// Pairs the NAMESPACE keyword with the expression that follows it.
        /// </summary>
        protected virtual TdNamespaceXML CreateNamespaceXml(Token tkn, SqlExpr expr)
        {
            return new TdNamespaceXML(ToAtom(tkn, TdKeyword.NAMESPACE), expr);
        }
        #endregion
    }
}
