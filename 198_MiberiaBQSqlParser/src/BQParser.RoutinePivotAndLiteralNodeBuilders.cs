/*
 * Factory methods of the partial BQParser that the grammar calls to turn matched tokens and
 * already-built child nodes into BQ syntax-tree nodes for schema and replica changes, functions
 * and procedures, PIVOT and UNPIVOT, collation, table options and several literal forms. Most
 * methods tag each keyword or punctuation token with its expected value through ToAtom and wrap
 * parts that may be null with Option.NewNullable before building one node.
 * CreateCreateFunctionDefinition and CreateProcedureStart build a BQ node only when a BQ-only part
 * (OPTIONS, IF NOT EXISTS) is present and otherwise defer to the SqlParser base, while
 * CreateAdditiveExpr diverts just the circumflex operator. The literal helpers share one shape: a
 * null token yields null, otherwise the token text plus metadata from CreateAtomMetadata. The only
 * state read beyond the arguments is the inherited mapper used for EXCEPT/REPLACE keywords.
 */
namespace Miberia.BQ.Sql.Parser
{
    using Zenletia.Common.AST;
    using Zenletia.Parsers.Coco;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.Parser;
    using Miberia.BQ.Sql.Ast;
    using System.Collections.Generic;
    using Keyword = Miberia.AnsiSql.AST.Keyword;
    using Punctuator = Miberia.AnsiSql.AST.Punctuator;
    using Operator = Miberia.AnsiSql.AST.Operator;
    using BQKeyword = Miberia.BQ.Sql.Ast.Keyword;
    using BQOperator = Miberia.BQ.Sql.Ast.Operator;
    using LiteralKind = Miberia.BQ.Sql.Ast.LiteralKind;

    public partial class BQParser : SqlParser
    {
        #region CreateAlterSchema

        /// <summary>
        /// ALTER SCHEMA schema_name SET OPTIONS(schema_option_list)
        /// ALTER SCHEMA schema_name SET DEFAULT COLLATE collate_specification
        /// </summary>
        protected virtual BQAlterSchema CreateAlterSchema(Token alter, Token schema, SqlIfNotExists ifNotExists, SqlName schemaName, IBQAlterSchemaAction action)
        {
            // The optional IF NOT EXISTS node is wrapped as an optional part, and the schema name
            // goes through ToReferencedName so it is stored as a reference to an existing schema;
            // action carries either the SET OPTIONS or the SET DEFAULT COLLATE branch.
            return new BQAlterSchema(ToAtom(alter, Keyword.Alter), ToAtom(schema, Keyword.Schema), Option.NewNullable(ifNotExists), ToReferencedName(schemaName), action);
        }

        #endregion

        #region CreateDropTableFunction

        /// <summary>
        /// DROP TABLE FUNCTION [ IF EXISTS ] function_name
        /// </summary>
        protected virtual BQDropTableFunction CreateDropTableFunction(Token drop, Token table, Token function, SqlIfNotExists ifExists, SqlName functionName)
        {
            // The IF EXISTS clause arrives in a SqlIfNotExists node and is wrapped as an optional
            // part, so the same node type serves both clause spellings; the function name is
            // stored as a referenced name.
            return new BQDropTableFunction(ToAtom(drop, Keyword.Drop), ToAtom(table, Keyword.Table), ToAtom(function, Keyword.Function),
                Option.NewNullable(ifExists), ToReferencedName(functionName));
        }

        #endregion

        #region CreateAlterDropReplica

        /// <summary>
        /// {ADD | DROP} REPLICA [IF NOT EXISTS] replica_name
        /// [OPTIONS(replication_clause)]
        /// </summary>
        protected virtual BQAddOrDropReplica CreateAddOrDropReplica(Token addOrDrop, Token replica, SqlName replicaName, BQOptions options)
        {
            // One token stands for either ADD or DROP, and ToAddOrDropKeyword decides which
            // keyword it becomes; the replica name is passed as given rather than through
            // ToReferencedName, and OPTIONS is wrapped as an optional part.
            return new BQAddOrDropReplica(ToAddOrDropKeyword(addOrDrop), ToAtom(replica, BQKeyword.Replica), replicaName, Option.NewNullable(options));
        }

        #endregion

        #region CreateSetAlterSchema

        /// <summary>
        /// SET { OPTIONS(schema_set_options_list) | DEFAULT COLLATE collate_specification }
        /// </summary>
        /// <returns>
        /// BQSetAlterSchema
        /// </returns>
        protected virtual BQSetAlterSchema CreateSetAlterSchema(Token set, Choice<BQDefaultCollate, BQOptions> property)
        {
            // property holds exactly one branch, the DEFAULT COLLATE node or the OPTIONS node, and
            // is stored as the Choice itself so callers switch on which side is set.
            return new BQSetAlterSchema(ToAtom(set, Keyword.Set), property);
        } 

        #endregion

        #region CreateCreateFunctionDefinition

        /// <summary>
        /// Chooses the node type from whether OPTIONS was written: with options null the base ANSI
        /// factory builds the function, so the result is a plain SqlCreateFunction; with options
        /// present a BQCreateFunction is built instead. In both paths characteristics is converted
        /// with ToSeq, so it must not be null here.
        /// </summary>
        protected virtual SqlCreateFunction CreateCreateFunctionDefinition(SqlFunctionDefinitionStart function, SqlName name, SqlParameterList pl, SqlReturnsClause rt, IList<ISqlRoutineCharacteristic> characteristics, SqlDispatchClause dis, SqlRoutineBody routine, BQOptions options)
        {
            if (options == null)
                return base.CreateCreateFunctionDefinition(function, name, pl, rt, characteristics.ToSeq(), dis, routine);

            // Parameter list, RETURNS, dispatch clause and body are wrapped as optional parts; the
            // options node is put in a one-element sequence typed as routine characteristics and
            // kept apart from the characteristics written in the statement.
            return new BQCreateFunction(function, name, Option.NewNullable(pl), Option.NewNullable(rt), characteristics.ToSeq(), 
                Option.NewNullable(dis), Option.NewNullable(routine), Sequence.Create<ISqlRoutineCharacteristic>(options));
        }

        #endregion

        #region CreateRemoteFunction

        /// <summary>
        /// [REMOTE] WITH CONNECTION connection_id
        /// </summary>
        protected virtual BQRemoteFunction CreateRemoteFunction(Token remote, Token with, Token connection, SqlName pathName)
        {
            // REMOTE is tagged from the BQ keyword set while WITH and CONNECTION come from the
            // ANSI set; the connection path stays a SqlName and is not converted to a referenced
            // name.
            return new BQRemoteFunction(ToAtom(remote, BQKeyword.Remote), ToAtom(with, Keyword.With), ToAtom(connection, Keyword.Connection), pathName);
        }

        #endregion

        #region CreateConnectionClause

        /// <summary>
        /// WITH CONNECTION connection_id
        /// </summary>
        protected virtual BQConnectionClause CreateConnectionClause(Token with, Token connection, SqlName pathName)
        {
            // Same as the remote form without the REMOTE token, used where a connection clause
            // appears alone.
            return new BQConnectionClause(ToAtom(with, Keyword.With), ToAtom(connection, Keyword.Connection), pathName);
        }

        #endregion

        /// <summary>
        /// Overrides the base additive factory so that a circumflex between two operands becomes a
        /// logical XOR node; because the test sits here, ^ gets the precedence the grammar gives to
        /// the operators routed through this factory.
        /// </summary>
        protected override SqlExpr CreateAdditiveExpr(SqlExpr left, Token oper, SqlExpr right)
        {
            // Only the token kind is compared, so any other operator keeps the base behaviour
            // unchanged.
            if (oper.kind == Tokens._CIRCUMFLEX)
                return new BQLogicalXor(left, ToAtom(oper, BQOperator.LogicalXor), right);

            return base.CreateAdditiveExpr(left, oper, right);
        }

        #region CreateHavingMaxMin

        /// <summary>
        /// HAVING { MAX | MIN } expression
        /// </summary>
        protected virtual BQHavingMaxMin CreateHavingMaxMin(Token having, Token maxmin, SqlExpr expr)
        {
            // ToMaxMinKeyword maps the single token to either MAX or MIN, so one factory serves
            // both forms.
            return new BQHavingMaxMin(ToAtom(having, Keyword.Having), ToMaxMinKeyword(maxmin), expr);
        }

        #endregion

        #region CreateNameOption

        /// <summary>
        /// name_option:name option list
        ///. Includes the name of the option and its value. 
        /// The name can be a qualified name, for example, p.name.
        /// </summary>
        protected virtual BQNameOption CreateNameOption(SqlName name, BQOptions options)
        {
            // The options node carries the option values belonging to the possibly qualified name,
            // for example p.name.
            return new BQNameOption(name, options);
        } 

        #endregion

        #region CreateSystemVariableName

        protected virtual BQSystemVariableName CreateSystemVariableName(Token tkIdent, Token dot, SqlName rightName)
        {
            // The first identifier is tagged without a keyword; the dot and the right-hand name
            // are wrapped as optional parts, which lets a name with no dotted continuation build
            // the same node.
            return new BQSystemVariableName(ToAtom(tkIdent), Option.NewNullable(ToAtom(dot, Operator.Dot)), Option.NewNullable(rightName));
        }

        #endregion

        #region CreateProcedureStart

        /// <summary>
        /// CREATE PROCEDURE [ IF NOT EXISTS ] ...
        /// </summary>
        protected SqlProcedureStart CreateProcedureStart(Token create, IList<SqlStartOption> startOptions, Token procedure, SqlIfNotExists ifNotExists)
        {
            // Only an IF NOT EXISTS clause needs the BQ node; without it the base CREATE PROCEDURE
            // start is built and the start options are passed on unchanged.
            if(ifNotExists == null)
                return base.CreateCreateProcedureStart(create, startOptions, procedure);

            // startOptions is converted with ToSeq, so it must be a list, even an empty one, on
            // this path.
            return new BQCreateProcedureStart(ToAtom(create, Keyword.Create), startOptions.ToSeq(), ToAtom(procedure, Keyword.Procedure), Option.NewNullable(ifNotExists));
        }

        #endregion

        #region CreateRoutineBody

        protected virtual SqlRoutineBody CreateRoutineBody(SqlCompoundStat compoundStat)
        {
            // The body is exactly one compound statement; no other body form is accepted by this
            // factory.
            return new BQRoutineBody(compoundStat);
        }

        #endregion

        #region CreateRoutineBodyExpr

        protected virtual BQRoutineBodyExpr CreateRoutineBodyExpr(IList<SqlExpr> expr)
        {
            // The expression list becomes a sequence in source order.
            return new BQRoutineBodyExpr(expr.ToSeq());
        }

        #endregion

        #region CreateSpecificLanguage

        /// <summary>
        /// js
        /// </summary>
        protected virtual BQSpecificLanguage CreateSpecificLanguage(Token lang)
        {
            // The language token is tagged with BQKeyword.Js whatever its text, so the grammar
            // must call this only after matching that language.
            return new BQSpecificLanguage(ToAtom(lang, BQKeyword.Js));
        }

        #endregion

        #region CreatePythonLanguage

        /// <summary>
        /// py
        /// </summary>
        protected virtual BQPythonLanguage CreatePythonLanguage(Token lang)
        {
            // Same pattern as the Js case, tagging the token as BQKeyword.Python.
            return new BQPythonLanguage(ToAtom(lang, BQKeyword.Python));
        }

        #endregion

        #region CreateTableStartOption

        /// <summary>
        /// { TEMP | TEMPORARY | TABLE } new_table
        /// </summary>
        protected virtual BQTableStartOption CreateTableStartOption(Token table)
        {
            // The single token is tagged as Keyword.Table, whichever of the listed words the
            // grammar matched.
            return new BQTableStartOption(ToAtom(table, Keyword.Table));
        }

        #endregion

        #region CreateAggregateStartOption

        /// <summary>
        /// AGGREGATE
        /// </summary>
        protected virtual BQAggregateStartOption CreateAggregateStartOption(Token aggregate)
        {
            return new BQAggregateStartOption(ToAtom(aggregate, BQKeyword.Aggregate));
        }

        #endregion

        #region CreateAggregateParameterDeclaration

        /// <summary>
        /// [IN | NOT AGGREGATE] parameter_name? parameter_type
        /// </summary>
        protected virtual BQAggregateParameterDeclaration CreateAggregateParameterDeclaration(SqlBaseParameterMode md, Option<SqlName> id, SqlDataType tp, Token not, Token aggregate)
        {
            // The mode starts empty and is set only when a mode node was parsed, so a declaration
            // without IN gets an empty optional rather than a null.
            Option<SqlBaseParameterMode> mode = Option.Empty;
            // The assignment relies on the implicit conversion from the node to Option.
            if (md != null)
                mode = md;

            // id is already optional when it arrives; NOT and AGGREGATE are passed through ToAtom
            // without optional wrapping.
            return new BQAggregateParameterDeclaration(mode, id, tp, ToAtom(not, Keyword.Not), ToAtom(aggregate, BQKeyword.Aggregate));
        }

        #endregion

        #region CreateReturnsTable  

        /// <summary>
        /// RETURNS TABLE<sql_table_element_list>
        /// </summary>
        protected virtual BQReturnsTable CreateReturnsTable(Token table, Token ltype, IList<SqlColumnDefinition> columnDefinition,
            IList<Token> commas, Token rtype)
        {
            // ToCommaSeq pairs column definitions with the separating commas; for TABLE<a INT64, b
            // STRING> that is two definitions and one comma, and the two type brackets are tagged
            // as Ltype and Rtype.
            return new BQReturnsTable(ToAtom(table, Keyword.Table), ToAtom(ltype, Punctuator.Ltype),
                ToCommaSeq(columnDefinition, commas), ToAtom(rtype, Punctuator.Rtype));
        }

        #endregion

        #region CreateTableType

        /// <summary>
        /// TABLE<sql_table_element_list>
        /// </summary>
        protected virtual BQTableType CreateTableType(Token table, Token ltype, IList<SqlColumnDefinition> columnDefinition,
            IList<Token> commas, Token rtype)
        {
            // Same shape as RETURNS TABLE but builds a table type node for use where a data type
            // is expected.
            return new BQTableType(ToAtom(table, Keyword.Table), ToAtom(ltype, Punctuator.Ltype),
                ToCommaSeq(columnDefinition, commas), ToAtom(rtype, Punctuator.Rtype));
        }

        #endregion

        #region CreateSetLocalVariable

        /// <summary>
        /// SET {variable_name = expression | (variable_name [, ...]) = 
        /// ({expression | DEFAULT} [, ...])}
        /// </summary>
        protected virtual BQSetLocalVariable CreateSetLocalVariable(Token setTk, Token lpar, IList<SqlName> names, IList<Token> comma, Token rpar, SqlLocalVariableAssignExpression assignExpression)
        {
            // Parentheses and the assignment are wrapped as optional parts: SET x = 1 has no
            // parentheses, one name and an empty comma list, while SET (x, y) = (1, 2) has both
            // parentheses, two names and one comma.
            return new BQSetLocalVariable(ToAtom(setTk,Keyword.Set), Option.NewNullable(ToAtom(lpar, Punctuator.Lpar)),
                ToCommaSeq(names, comma), Option.NewNullable(ToAtom(rpar, Punctuator.Rpar)), Option.NewNullable(assignExpression));
        }

        #endregion

        #region CreatePivotingFor

        /// <summary>
        /// FOR pivot_column
        /// </summary>
        protected virtual BQPivotingFor CreatePivotingFor(Token forToken, SqlName columnName)
        {
            // FOR is tagged and the pivot column name is kept as parsed.
            return new BQPivotingFor(ToAtom(forToken, Keyword.For), columnName);
        }

        #endregion

        #region CreatePivotingIn

        /// <summary>
        /// IN (pivot_expression [[AS] alias][, ...]) 
        /// </summary>
        protected virtual BQPivotingIn CreatePivotingIn(Token inToken, SqlParenthesizedExpr expressionsWithAlias)
        {
            // The parenthesized expression holds the IN list values, each possibly with an alias.
            return new BQPivotingIn(ToAtom(inToken, Keyword.In), expressionsWithAlias);
        } 

        #endregion

        #region CreatePivotUnpivotClause

        /// <summary>
        /// (aggregate_function_call [[AS] alias][, ...])
        /// source pivot_or_unpivot_column[[AS] alias]
        /// </summary>
        protected virtual BQPivotUnpivotClause CreatePivotUnpivotClause(Token pivoting, SqlIncludeExcludeNulls exclusionClause, Token lpar,
            IList<SqlExpr> aggregateFunctions, IList<Token> commas, BQPivotingFor pivFor, BQPivotingIn pivIn, Token rpar, SqlAsCorrelationName aas)
        {
            // ToPivotUnpivotKeyword from the base parser decides PIVOT or UNPIVOT from the token;
            // the INCLUDE/EXCLUDE NULLS clause and the alias are optional, while the parentheses
            // and the FOR and IN parts are stored directly.
            return new BQPivotUnpivotClause(base.ToPivotUnpivotKeyword(pivoting), Option.NewNullable(exclusionClause),
                ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(aggregateFunctions, commas), pivFor, pivIn,
                ToAtom(rpar, Punctuator.Rpar), Option.NewNullable(aas));
        }

        /// <summary>
        /// Attaches a finished pivot or unpivot clause to the table reference it follows.
        /// </summary>
        protected virtual BQPivotUnpivotTableReference CreatePivotUnpivotTableReference(SqlTableReference reference, BQPivotUnpivotClause pivoting)
        {
            return new BQPivotUnpivotTableReference(reference, pivoting);
        }

        #endregion

        #region CreateWithOffset

        /// <summary>
        /// WITH OFFSET [ [ AS ] alias ]
        /// </summary>
        protected virtual BQWithOffset CreateWithOffset(Token with, Token offset, SqlAsCorrelationName aas)
        {
            // The alias after WITH OFFSET is optional and wrapped accordingly.
            return new BQWithOffset(ToAtom(with, Keyword.With), ToAtom(offset, Keyword.Offset), Option.NewNullable(aas));
        }

        #endregion

        #region CreateDefaultCollate

        protected virtual BQDefaultCollate CreateDefaultCollate(Token defaultToken, BQCollate collate)
        {
            // DEFAULT is tagged and combined with an already-built COLLATE node.
            return new BQDefaultCollate(ToAtom(defaultToken, Keyword.Default), collate);
        } 

        #endregion

        #region CreateBQCollate

        /// <summary>
        /// collate:
        /// COLLATE (collation_string, ...)
        /// </summary>
        protected virtual BQCollate CreateBQCollate(Token collate, Token lpar, IList<SqlLiteralExpr> literal, IList<Token> commas, Token rpar)
        {
            // Parentheses are optional parts and the collation strings are paired with their
            // commas, so both COLLATE 'x' and COLLATE ('x', 'y') fit this node.
            return new BQCollate(ToAtom(collate, Keyword.Collate), Option.NewNullable(ToAtom(lpar, Punctuator.Lpar)), ToCommaSeq(literal, commas),Option.NewNullable(ToAtom(rpar, Punctuator.Rpar)));
        } 

        #endregion

        protected virtual BQCollateExpr CreateBQCollateExpr(BQCollate collate)
        {
            // Wraps a COLLATE node so it can stand where an expression is expected.
            return new BQCollateExpr(collate);
        } 

        #region CreateWithConnectionTableOption

        /// <summary>
        /// WITH CONNECTION connection_name
        /// </summary>
        protected virtual BQWithConnectionTableOption CreateWithConnectionTableOption(Token with, Token connection, SqlName name)
        {
            // Same WITH CONNECTION token shape as the connection clause but built as a table
            // option.
            return new BQWithConnectionTableOption(ToAtom(with, Keyword.With), ToAtom(connection, Keyword.Connection), name);
        } 

        #endregion

        #region CreateWithPartitionColuimnsTableOption

        protected virtual BQColumnDefinitionList CreateColumnDefinitionList(Token lpar, IList<SqlColumnDefinition> columnDefinition, IList<Token> commas, Token rpar)
        {
            // Shared parenthesized list of column definitions with commas, used by the partition
            // columns option.
            return new BQColumnDefinitionList(ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(columnDefinition, commas), ToAtom(rpar, Punctuator.Rpar));
        }

        /// <summary>
        /// WITH PARTITION COLUMNS( column_definition[,...])
        /// </summary>
        protected virtual BQWithPartitionColumnsTableOption CreateWithPartitionColumnsTableOption(Token with, Token partition, Token columns, BQColumnDefinitionList columnsDefinition)
        {
            // The column list is wrapped as optional, so WITH PARTITION COLUMNS may appear without
            // a list.
            return new BQWithPartitionColumnsTableOption(ToAtom(with, Keyword.With), ToAtom(partition, Keyword.Partition), ToAtom(columns, Keyword.Columns), Option.NewNullable(columnsDefinition));
        }

        #endregion

        #region CreateMultipleQuotesLiteralExpr

        /// <summary>
        /// "any_string"
        /// </summary>
        protected virtual BQMultipleQuotesLiteralExpr CreateMultipleQuotesLiteralExpr(Token tk)
        {
            // Builds the literal atom first and wraps it in an expression node; the kind is fixed
            // to MultipleQuotesLiteral.
            return new BQMultipleQuotesLiteralExpr(ToMultipleQuotesLiteral(tk, LiteralKind.MultipleQuotesLiteral));
        }

        protected virtual BQMultipleQuotesLiteral ToMultipleQuotesLiteral(Token tk, LiteralKind kind)
        {
            // A missing token yields null, which the expression wrapper then receives as its
            // literal.
            if (tk == null)
                return null;

            // CreateAtomMetadata takes and returns a ref, so this local supplies the storage it
            // works on and the constructor receives that reference.
            var meta = default(AtomMetadata);
            // The token text is stored as scanned, together with the literal kind.
            return new BQMultipleQuotesLiteral(tk.val, kind, ref CreateAtomMetadata(tk, ref meta));
        }

        #endregion

        #region CreateRawStringLiteralExpr

        /// <summary>
        /// R'any_string'
        /// </summary>
        protected virtual BQRawStringLiteralExpr CreateRawStringLiteralExpr(Token tk)
        {
            // Same pattern as the multiple-quotes literal, with kind RawString.
            return new BQRawStringLiteralExpr(ToRawStringLiteral(tk, LiteralKind.RawString));
        }

        protected virtual BQRawStringLiteral ToRawStringLiteral(Token tk, LiteralKind kind)
        {
            if (tk == null)
                return null;

            var meta = default(AtomMetadata);
            // A null token returned null above; otherwise the raw string token text and metadata
            // build the atom.
            return new BQRawStringLiteral(tk.val, kind, ref CreateAtomMetadata(tk, ref meta));
        }

        #endregion

        #region CreateBytesStringLiteralExpr

        /// <summary>
        /// B'any_string'
        /// </summary>
        protected virtual BQBytesLiteralExpr CreateBytesLiteralExpr(Token tk)
        {
            // Same pattern with kind Bytes.
            return new BQBytesLiteralExpr(ToBytesLiteral(tk, LiteralKind.Bytes));
        }

        protected virtual BQBytesLiteral ToBytesLiteral(Token tk, LiteralKind kind)
        {
            if (tk == null)
                return null;

            var meta = default(AtomMetadata);
            // A null token returned null above; otherwise the bytes token text and metadata build
            // the atom.
            return new BQBytesLiteral(tk.val, kind, ref CreateAtomMetadata(tk, ref meta));
        }

        #endregion

        #region CreateRawBytesLiteralExpr

        /// <summary>
        /// RB'any_string'
        /// </summary>
        protected virtual BQRawBytesLiteralExpr CreateRawBytesLiteralExpr(Token tk)
        {
            // Same pattern with kind RawBytes.
            return new BQRawBytesLiteralExpr(ToRawBytesLiteral(tk, LiteralKind.RawBytes));
        }

        protected virtual BQRawBytesLiteral ToRawBytesLiteral(Token tk, LiteralKind kind)
        {
            if (tk == null)
                return null;

            var meta = default(AtomMetadata);
            // A null token returned null above; otherwise the raw bytes token text and metadata
            // build the atom.
            return new BQRawBytesLiteral(tk.val, kind, ref CreateAtomMetadata(tk, ref meta));
        }
       
        /// <summary>
        /// X'any_string'
        /// </summary>
        protected virtual BQBitStringLiteralExpr CreateBitStringLiteralExpr(Token tk)
        {
            // Same pattern with kind BitString.
            return new BQBitStringLiteralExpr(ToBitStringLiteral(tk, LiteralKind.BitString));
        }

        protected virtual BQBitStringLiteral ToBitStringLiteral(Token tk, LiteralKind kind)
        {
            if (tk == null)
                return null;

            var meta = default(AtomMetadata);
            // A null token returned null above; otherwise the bit string token text and metadata
            // build the atom.
            return new BQBitStringLiteral(tk.val, kind, ref CreateAtomMetadata(tk, ref meta));
        }

        #endregion

        #region CreatePercentClause

        /// <summary>
        /// number PERCENT
        /// </summary>
        protected virtual BQPercent CreatePercentClause(SqlSignedNumericLiteral number, Token percent)
        {
            // The signed number is stored as parsed and PERCENT is tagged after it.
            return new BQPercent(number, ToAtom(percent, Keyword.Percent));
        }

        #endregion

        #region CreateExceptReplace
        /// <summary>
        /// <para>EXCEPT[TABLE]</para>
        /// <para>REPLACE</para>
        /// </summary>
        /// <returns>BQExceptReplaceNameExpr</returns>
        protected virtual BQExceptReplaceNameExpr CreateExceptReplaceNameExpr(Token exceptReplace)
        {
            // The keyword atom comes from CreateCascadedLocal, which returns null for a null
            // token.
            return new BQExceptReplaceNameExpr(CreateCascadedLocal(exceptReplace));
        }

        /// <summary>
        /// ExceptReplaceOperator
        /// </summary>
        protected virtual SqlExpr CreateExceptReplaceOperator(SqlExpr qualifiedSelector, SqlFunctionExpr function)
        {
            // Combines the selector before the operator with the EXCEPT or REPLACE call that
            // follows it.
            return new BQExceptReplaceOperator(qualifiedSelector, function);
        }

        /// <summary>
        /// Maps an EXCEPT or REPLACE token to its keyword atom, returning null when no token was
        /// matched.
        /// </summary>
        BQExceptReplaceKeyword CreateCascadedLocal(Token tk)
        {
            string kenum;
            AtomMetadata l = default(AtomMetadata);

            if (tk != null)
            {
                // typeof(...).Name gives the text "BQExceptReplace", passed to the mapper as a
                // label for the enum being looked up.
                kenum = typeof(BQExceptReplace).Name;
                // mapper.GetKeyword picks the BQExceptReplace value from the token, and the atom
                // keeps the token text plus its metadata.
                return new BQExceptReplaceKeyword(tk.val, mapper.GetKeyword<BQExceptReplace>(tk, kenum), ref CreateAtomMetadata(tk, ref l));
            }

            return null;
        }
        #endregion
    }
}
