/*
 * Builds DB2 syntax-tree nodes for ALTER TABLE actions (drops, period, versioning, data capture,
 * partitions, compression, locking), for ALTER NICKNAME statements and their options, column
 * actions and constraints, and for PREPARE statements and host parameters with indicators. Each
 * factory takes the tokens the grammar matched plus child nodes that are already built. It wraps
 * every token with ToAtom, together with the keyword or punctuator that position must hold, and
 * passes the results to the node constructor in source order. The factories are protected virtual,
 * so a subclass can override them to return its own node types.
 */
using System.Collections;
using System.Collections.Generic;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Miberia.DB2.Sql.Ast;
using System.Collections.Immutable;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;

namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser: SqlParser
    {
        /// <summary>
        /// Keywords shared with ANSI SQL come from Miberia.AnsiSql.AST.Keyword, while DB2-only
        /// words such as LONGVAR, ACTIVATE, LOCKSIZE or NICKNAME come from
        /// Miberia.DB2.Sql.Ast.Keyword, so choosing the wrong namespace changes which keyword a
        /// node records.
        /// </summary>
        protected virtual Db2AlterTableDropQuery CreateAlterTableDropQuery(Token tkmaterialized, Token tkquery)
        {
            return new Db2AlterTableDropQuery(ToAtom(tkmaterialized, Miberia.AnsiSql.AST.Keyword.Materialized), ToAtom(tkquery, Miberia.AnsiSql.AST.Keyword.Query));
        }
        
        protected virtual Db2AlterTableDropPeriod CreateAlterTableDropPeriod(Token tkperiod, SqlName periodName)
        {
            return new Db2AlterTableDropPeriod(ToAtom(tkperiod, Miberia.AnsiSql.AST.Keyword.Period), periodName);
        }
        
        protected virtual Db2AlterTableDropSecurityPolicy CreateAlterTableDropSecurityPolicy(Token tksecurity, Token tkpolicy)
        {
            return new Db2AlterTableDropSecurityPolicy(ToAtom(tksecurity, Miberia.AnsiSql.AST.Keyword.Security), ToAtom(tkpolicy, Miberia.AnsiSql.AST.Keyword.Policy));
        }
        
        protected virtual Db2AlterTableDropVersioning CreateAlterTableDropVersioning(Token tkversioning)
        {
            return new Db2AlterTableDropVersioning(ToAtom(tkversioning, Miberia.AnsiSql.AST.Keyword.Versioning));
        }
        
        protected virtual Db2AlterTableAddPeriod CreateAlterTableAddPeriod(Token tkadd, Db2PeriodDefinition periodDefinition)
        {
            return new Db2AlterTableAddPeriod(ToAtom(tkadd, Miberia.AnsiSql.AST.Keyword.Add), periodDefinition);
        }
        
        /// <summary>
        /// Each of the three tokens is wrapped separately, so the node keeps every word of the
        /// clause and not just a flag saying the clause was present.
        /// </summary>
        protected virtual Db2IncludeLongVarColumns CreateIncludeLongVarColumns(Token tkinclude, Token tklongvar, Token tkcolumns)
        {
            return new Db2IncludeLongVarColumns(ToAtom(tkinclude, Miberia.AnsiSql.AST.Keyword.Include), ToAtom(tklongvar, Miberia.DB2.Sql.Ast.Keyword.LONGVAR), ToAtom(tkcolumns, Miberia.AnsiSql.AST.Keyword.Columns));
        }
        
        /// <summary>
        /// The data-capture node and the optional INCLUDE LONGVAR COLUMNS node are both built by
        /// other factories; this method only pairs them.
        /// </summary>
        protected virtual Db2AlterTableDataCapture CreateAlterTableDataCapture(Db2DataCapture dataCapture, Db2IncludeLongVarColumns includeLong)
        {
            return new Db2AlterTableDataCapture(dataCapture, includeLong);
        }
        
        protected virtual Db2WithEmptyTable CreateWithEmptyTable(Token tkwith, Token tkempty, Token tktable)
        {
            return new Db2WithEmptyTable(ToAtom(tkwith, Miberia.AnsiSql.AST.Keyword.With), ToAtom(tkempty, Miberia.AnsiSql.AST.Keyword.Empty), ToAtom(tktable, Miberia.AnsiSql.AST.Keyword.Table));
        }
        
        /// <summary>
        /// The NOT LOGGED INITIALLY and WITH EMPTY TABLE parts arrive as finished nodes, and only
        /// the ACTIVATE token is wrapped here.
        /// </summary>
        protected virtual Db2AlterTableActivateNotLogged CreateAlterTableActivateNotLogged(Token tkactivate, Db2NotLoggedInitially notLogged, Db2WithEmptyTable withEmpty)
        {
            return new Db2AlterTableActivateNotLogged(ToAtom(tkactivate, Miberia.DB2.Sql.Ast.Keyword.ACTIVATE), notLogged, withEmpty);
        }
        
        /// <summary>
        /// Like the volatile and compress factories below, this only wraps a child node that was
        /// already parsed, and the override point is its sole purpose.
        /// </summary>
        protected virtual Db2AlterTablePctfree CreateAlterTablePctfree(Db2Pctfree value)
        {
            return new Db2AlterTablePctfree(value);
        }
        
        /// <summary>
        /// Turns the word after LOCKSIZE into a keyword node that records the source text, the
        /// keyword the mapper resolves for it, and atom metadata. A null token gives null, so an
        /// absent word yields a node with no keyword instead of a failure.
        /// </summary>
        private Db2RowTableBlockinsertKeyword CreateRowTableBlockinsertKeyword(Token token)
        {
            if (token == null) return null;
            // The type's simple name is passed to the mapper along with the token, and the mapper
            // uses both when it resolves the keyword.
            var typeName = typeof(RowTableBlockinsert).Name;
            var metadata = AtomMetadata.Empty;
            // The metadata starts from AtomMetadata.Empty and goes to CreateAtomMetadata by
            // reference, and its by-reference result goes straight into the constructor, so the
            // empty value is only a starting point that CreateAtomMetadata fills.
            var result = new Db2RowTableBlockinsertKeyword(token.val, mapper.GetKeyword<RowTableBlockinsert>(token, typeName), ref CreateAtomMetadata(token, ref metadata));
            return result;
        }
        
        /// <summary>
        /// Unlike most factories here, the second token goes through the private keyword mapper and
        /// not through ToAtom, because ROW, TABLE and BLOCKINSERT share one position and the node
        /// has to record which one appeared.
        /// </summary>
        protected virtual Db2AlterTableLocksize CreateAlterTableLocksize(Token tklocksize, Token tk)
        {
            return new Db2AlterTableLocksize(ToAtom(tklocksize, Miberia.DB2.Sql.Ast.Keyword.LOCKSIZE), CreateRowTableBlockinsertKeyword(tk));
        }
        
        /// <summary>
        /// The ON or OFF word is already an SqlOnOffKeyword node, so only the APPEND token needs
        /// wrapping.
        /// </summary>
        protected virtual Db2AlterTableAppend CreateAlterTableAppend(Token tkappend, Miberia.AnsiSql.AST.SqlOnOffKeyword tk)
        {
            return new Db2AlterTableAppend(ToAtom(tkappend, Miberia.DB2.Sql.Ast.Keyword.APPEND), tk);
        }
        
        protected virtual Db2AlterTableVolatile CreateAlterTableVolatile(Db2VolatileOption value)
        {
            return new Db2AlterTableVolatile(value);
        }
        
        protected virtual Db2AlterTableCompress CreateAlterTableCompress(Db2CompressClause value)
        {
            return new Db2AlterTableCompress( value);
        }
        
        /// <summary>
        /// The leading token is handed to CreateActivateDeactivateKeyword, which must tell ACTIVATE
        /// from DEACTIVATE, so one factory covers both forms.
        /// </summary>
        protected virtual Db2AlterTableValueCompression CreateAlterTableValueCompression(Token tk, Db2ValueCompression value)
        {
            return new Db2AlterTableValueCompression(CreateActivateDeactivateKeyword(tk), value);
        }
        
        /// <summary>
        /// LOG INDEX BUILD takes three fixed keywords, and its last token goes through
        /// CreateOnOffModeKeyword because that position holds one of several words.
        /// </summary>
        protected virtual Db2AlterTableLogIndex CreateAlterTableLogIndex(Token tklog, Token tkindex, Token tkbuild, Token tk)
        {
            return new Db2AlterTableLogIndex(ToAtom(tklog, Miberia.AnsiSql.AST.Keyword.Log), ToAtom(tkindex, Miberia.AnsiSql.AST.Keyword.Index), ToAtom(tkbuild, Miberia.AnsiSql.AST.Keyword.Build), CreateOnOffModeKeyword(tk));
        }
        
        /// <summary>
        /// The boundary specification and partition property come in as built nodes, and the
        /// partition name is stored as it was given.
        /// </summary>
        protected virtual Db2AlterTableAddPartition CreateAlterTableAddPartition(Token tkadd, Token tkpartition, SqlName partitionName, Db2BoundarySpec boundarySpec, Db2PartitionProperty partitionProperty)
        {
            return new Db2AlterTableAddPartition(ToAtom(tkadd, Miberia.AnsiSql.AST.Keyword.Add), ToAtom(tkpartition, Miberia.AnsiSql.AST.Keyword.Partition), partitionName, boundarySpec, partitionProperty);
        }
        
        protected virtual Db2BuildMissingIndexes CreateBuildMissingIndexes(Token tkbuild, Token tkmissing, Token tkindexes)
        {
            return new Db2BuildMissingIndexes(ToAtom(tkbuild, Miberia.AnsiSql.AST.Keyword.Build), ToAtom(tkmissing, Miberia.DB2.Sql.Ast.Keyword.MISSING), ToAtom(tkindexes, Miberia.DB2.Sql.Ast.Keyword.INDEXES));
        }
        
        protected virtual Db2RequireMatchingIndexes CreateRequireMatchingIndexes(Token tkrequire, Token tkmatching, Token tkindexes)
        {
            return new Db2RequireMatchingIndexes(ToAtom(tkrequire, Miberia.DB2.Sql.Ast.Keyword.REQUIRE), ToAtom(tkmatching, Miberia.DB2.Sql.Ast.Keyword.MATCHING), ToAtom(tkindexes, Miberia.DB2.Sql.Ast.Keyword.INDEXES));
        }
        
        /// <summary>
        /// The Choice holds either a BUILD MISSING INDEXES node or a REQUIRE MATCHING INDEXES node,
        /// and the wrapper keeps whichever one the parser chose.
        /// </summary>
        protected virtual Db2AttachOption CreateAttachOption(Choice<Db2BuildMissingIndexes, Db2RequireMatchingIndexes> value)
        {
            return new Db2AttachOption(value);
        }
        
        /// <summary>
        /// The arguments follow the clause order ATTACH PARTITION name boundary FROM table option,
        /// and the constructor receives them in that same order.
        /// </summary>
        protected virtual Db2AlterTableAttachPartition CreateAlterTableAttachPartition(Token tkattach, Token tkpartition, SqlName partitionName, Db2BoundarySpec boundarySpec, Token tkfrom, SqlName tableName, Db2AttachOption attachOption)
        {
            return new Db2AlterTableAttachPartition(ToAtom(tkattach, Miberia.AnsiSql.AST.Keyword.Attach), ToAtom(tkpartition, Miberia.AnsiSql.AST.Keyword.Partition), partitionName, boundarySpec, ToAtom(tkfrom, Miberia.AnsiSql.AST.Keyword.From), tableName, attachOption);
        }
        /// <summary>
        /// DETACH stores the target table after the INTO atom, mirroring the FROM table in the
        /// attach factory above.
        /// </summary>
        protected virtual Db2AlterTableDetachPartition CreateAlterTableDetachPartition(Token tkdetach, Token tkpartition, SqlName partitionName, Token tkinto, SqlName tableName) 
        {
            return new Db2AlterTableDetachPartition(ToAtom(tkdetach, Miberia.AnsiSql.AST.Keyword.Detach), ToAtom(tkpartition, Miberia.AnsiSql.AST.Keyword.Partition), partitionName, ToAtom(tkinto, Miberia.AnsiSql.AST.Keyword.Into), tableName);
        }
        protected virtual Db2AlterTableAddSecurityPolicy CreateAlterTableAddSecurityPolicy(Token tkadd, Db2SecurityPolicy securityPolicy)
        {
            return new Db2AlterTableAddSecurityPolicy(ToAtom(tkadd, Miberia.AnsiSql.AST.Keyword.Add), securityPolicy);
        }
        
        /// <summary>
        /// Five keyword tokens are wrapped in order, and HISTORY is the only one taken from the DB2
        /// keyword set.
        /// </summary>
        protected virtual Db2AlterTableAddVersioning CreateAlterTableAddVersioning(Token tkadd, Token tkversioning, Token tkuse, Token tkhistory, Token tktable, SqlName historyTableName)
        {
            return new Db2AlterTableAddVersioning(ToAtom(tkadd, Miberia.AnsiSql.AST.Keyword.Add), ToAtom(tkversioning, Miberia.AnsiSql.AST.Keyword.Versioning), ToAtom(tkuse, Miberia.AnsiSql.AST.Keyword.Use), ToAtom(tkhistory, Miberia.DB2.Sql.Ast.Keyword.HISTORY), ToAtom(tktable, Miberia.AnsiSql.AST.Keyword.Table), historyTableName);
        }
        
        protected virtual Db2AlterTableDropForeignKey CreateAlterTableDropForeignKey(Token tkforeign, Token tkkey, SqlName constraintName)
        {
            return new Db2AlterTableDropForeignKey(ToAtom(tkforeign, Miberia.AnsiSql.AST.Keyword.Foreign), ToAtom(tkkey, Miberia.AnsiSql.AST.Keyword.Key), constraintName);
        }
        
        /// <summary>
        /// The nickname is turned into a reference with ToReferencedName, so it is stored as a name
        /// that points at an existing object and not as a bare SqlName.
        /// </summary>
        protected virtual Db2AlterNicknameStatement CreateAlterNicknameStatement(Token tkalter, Token tknickname, SqlName nicknameName, Db2AlterNicknameOptionClause optionActions, IList<Db2AlterNicknameRequiredStatements> requiredStatements)
        {
            // The parser gives the trailing actions as an IList, and ToSeq converts it to the
            // sequence type the node stores.
            return new Db2AlterNicknameStatement(ToAtom(tkalter, Miberia.AnsiSql.AST.Keyword.Alter), ToAtom(tknickname, Miberia.DB2.Sql.Ast.Keyword.NICKNAME), ToReferencedName(nicknameName), optionActions, requiredStatements.ToSeq());
        }
        
        /// <summary>
        /// CreateAllowDisallowKeywordAST must tell ALLOW from DISALLOW, so both caching forms share
        /// this factory.
        /// </summary>
        protected virtual Db2AlterNicknameAllowDisallowCaching CreateAllowDisallowCaching(Token allowDisallow, Token tkcaching)
        {
            return new Db2AlterNicknameAllowDisallowCaching(CreateAllowDisallowKeywordAST(allowDisallow), ToAtom(tkcaching, Miberia.DB2.Sql.Ast.Keyword.CACHING));
        }
        
        /// <summary>
        /// The option items are passed together with the comma tokens that separated them, and the
        /// parentheses are wrapped as Lpar and Rpar punctuators.
        /// </summary>
        protected virtual Db2AlterNicknameOptionClause CreateOptionActionsAlterNickname(Token tkoptions, Token tklpar, IList<Db2AlterNicknameOption> optionActions, IList<Token> commas, Token tkrpar)
        {
            return new Db2AlterNicknameOptionClause(ToAtom(tkoptions, Miberia.DB2.Sql.Ast.Keyword.OPTIONS), ToAtom(tklpar,Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq(optionActions,commas), ToAtom(tkrpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }
        
        /// <summary>
        /// Used for ADD and SET, which carry a string value; CreateAddSetDropAST works out which of
        /// the words the token holds.
        /// </summary>
        protected virtual Db2AlterNicknameOption CreateOptionActionsStatements(Token tkaddSet, SqlName nicknameOptionName, SqlLiteral stringConstantName)
        {
            return new Db2AlterNicknameOption(CreateAddSetDropAST(tkaddSet), nicknameOptionName, stringConstantName);
        }
        
        /// <summary>
        /// Overload for DROP, which has no value, so Option.Empty takes the value's place and keeps
        /// the option node's shape the same for all three words.
        /// </summary>
        protected virtual Db2AlterNicknameOption CreateOptionActionsStatements(Token tkdrop, SqlName nicknameOptionName)
        {
            return new Db2AlterNicknameOption(CreateAddSetDropAST(tkdrop), nicknameOptionName, Option.Empty);
        }
        
        /// <summary>
        /// The key specification is either the FOREIGN KEY node or the CHECK node made by the two
        /// factories below, and the list of constraint characteristics is converted to a sequence.
        /// </summary>
        protected virtual Db2AlterNickNameAlterConstraint CreateAlterNicknameAlterConstraint(Token tkalterCon, SqlUniqueSpecification keywordSpecification, SqlName constraintName, IList<ISqlConstraintCharacteristics> constraintAlteration)
        {
            return new Db2AlterNickNameAlterConstraint(ToAtom(tkalterCon, Miberia.AnsiSql.AST.Keyword.Alter), keywordSpecification, constraintName, constraintAlteration.ToSeq());
        }
        
        /// <summary>
        /// Declared as SqlUniqueSpecification but built as Db2ForeignKeyClause, so FOREIGN KEY can
        /// fill the same slot as the other key specifications.
        /// </summary>
        protected virtual SqlUniqueSpecification CreateKeySpecificationForeignKey(Token tkforeign, Token tkkey)
        {
            return new Db2ForeignKeyClause(ToAtom(tkforeign, Miberia.AnsiSql.AST.Keyword.Foreign), ToAtom(tkkey, Miberia.AnsiSql.AST.Keyword.Key));
        }
        
        /// <summary>
        /// CreateCheckOrConstraintAST decides whether the token was CHECK or CONSTRAINT, and the
        /// result is wrapped so it fits the SqlUniqueSpecification slot.
        /// </summary>
        protected virtual SqlUniqueSpecification CreateKeySpecificationCheck(Token tkcheck)
        {
            return new Db2CheckOrConstraintClause(CreateCheckOrConstraintAST(tkcheck));
        }
        
        /// <summary>
        /// Overload for drops that name a constraint after the key specification.
        /// </summary>
        protected virtual Db2AlterNicknameDrop CreateAlterNicknameDropSpecification(Token tkdrop, SqlUniqueSpecification keyword, SqlName constraintName)
        {
            return new Db2AlterNicknameDrop(ToAtom(tkdrop, Miberia.AnsiSql.AST.Keyword.Drop), keyword, constraintName);
        }
        
        /// <summary>
        /// Overload for drops with no constraint name, where Option.Empty fills the name slot.
        /// </summary>
        protected virtual Db2AlterNicknameDrop CreateAlterNicknameDropSpecification(Token tkdrop, SqlUniqueSpecification keyword)
        {
            return new Db2AlterNicknameDrop(ToAtom(tkdrop, Miberia.AnsiSql.AST.Keyword.Drop), keyword, Option.Empty);
        }
        
        protected virtual Db2AlterNicknameAddConstraint CreateAlterNicknameAddConstraint(Token tkadd, SqlTableConstraintDefinition constraints)
        {
            return new Db2AlterNicknameAddConstraint(ToAtom(tkadd, Miberia.AnsiSql.AST.Keyword.Add), constraints);
        }

        /// <summary>
        /// Column actions keep their separating commas like the option clause, and the trailing
        /// OPTIONS clause is a separate node that may come after them.
        /// </summary>
        protected virtual Db2AlterNicknameAlterColumn CreateAlterNicknameAlterColumn(Token tkalter, Token tkcolumn, SqlName name, IList<Db2AlterNicknameColumnActions> columnActions, IList<Token> commas, Db2AlterNicknameOptionClause options)
        {
            return new Db2AlterNicknameAlterColumn(ToAtom(tkalter, Miberia.AnsiSql.AST.Keyword.Alter), ToAtom(tkcolumn, Miberia.AnsiSql.AST.Keyword.Column), name, ToCommaSeq(columnActions,commas),options);
        }
        
        protected virtual Db2AlterNicknameLocalNameClause CreateAlterNicknameLocalNameClause(Token tklocal, Token tkname, SqlName nicknameName)
        {
            return new Db2AlterNicknameLocalNameClause(ToAtom(tklocal, Miberia.AnsiSql.AST.Keyword.Local), ToAtom(tkname, Miberia.AnsiSql.AST.Keyword.Name), nicknameName);
        }
        
        /// <summary>
        /// Pairs LOCAL TYPE with the parsed data type, as the LOCAL NAME factory above pairs LOCAL
        /// NAME with a name.
        /// </summary>
        protected virtual Db2AlterNicknameLocalTypeClause CreateDb2AlterNicknameLocalTypeClause(Token tklocal, Token tktype, SqlDataType type)
        {
            return new Db2AlterNicknameLocalTypeClause(ToAtom(tklocal,Miberia.AnsiSql.AST.Keyword.Local), ToAtom(tktype,Miberia.AnsiSql.AST.Keyword.Type), type);
        }
        
        /// <summary>
        /// The OUTPUT and INPUT clauses are built by the two factories below and passed in clause
        /// order, ending with FROM and the statement variable.
        /// </summary>
        protected virtual Db2PrepareStatement CreatePrepareStatement (Token tkPrepare, SqlName statementName, Db2PrepareOutputClause output, Db2PrepareInputClause input, Token tkFrom, SqlStatementVariable statementVariable)
        {
            return new Db2PrepareStatement(ToAtom(tkPrepare,Miberia.AnsiSql.AST.Keyword.Prepare),statementName,output,input,ToAtom(tkFrom,Miberia.AnsiSql.AST.Keyword.From),statementVariable);
        }
        
        /// <summary>
        /// OUTPUT and INPUT both wrap an SqlInto target list under a different keyword atom.
        /// </summary>
        protected virtual Db2PrepareOutputClause CreatePrepareOutputClause(Token tkOutput, SqlInto into) 
        {
            return new Db2PrepareOutputClause(ToAtom(tkOutput,Miberia.AnsiSql.AST.Keyword.Output),into);
        }
        
        protected virtual Db2PrepareInputClause CreatePrepareInputClause(Token tkInput, SqlInto into)
        {
            return new Db2PrepareInputClause(ToAtom(tkInput,Miberia.AnsiSql.AST.Keyword.Input),into);
        }
        
        /// <summary>
        /// With no indicator this falls back to the plain CreateHostParameterName. Only a parameter
        /// followed by an indicator becomes a Db2HostParameterName, and both kinds are returned as
        /// SqlHostParameterName.
        /// </summary>
        protected virtual SqlHostParameterName CreateDb2HostParameterName(Token colon, SqlExpr nameExpr, Db2IndicatorParameter indiPa) 
        {
            if (indiPa == null) 
                return CreateHostParameterName(colon,nameExpr);
            else 
                return new Db2HostParameterName(ToAtom(colon,Miberia.AnsiSql.AST.Punctuator.Colon), nameExpr, indiPa);
        }
        
        /// <summary>
        /// The indicator holds its own host parameter name, which is then attached to the main
        /// parameter by CreateDb2HostParameterName.
        /// </summary>
        protected virtual Db2IndicatorParameter CreateIndicatorParameter(Token ind, SqlHostParameterName hostPN) 
        {
            return new Db2IndicatorParameter(ToAtom(ind, Miberia.AnsiSql.AST.Keyword.Indicator), hostPN);
        }
        
    
    }
}
