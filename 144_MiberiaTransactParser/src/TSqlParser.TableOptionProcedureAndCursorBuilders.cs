/*
 * Turns tokens and sub-nodes matched by the T-SQL grammar into syntax tree nodes. It covers table
 * options (clustered columnstore index, distribution, partition, heap), CREATE/ALTER procedure
 * headers and bodies, procedure options and parameters, cursor statements and cursor declarations,
 * local variable declaration and assignment, and unique and check constraints. Almost every
 * factory wraps each raw token with the inherited ToAtom helper, tagged with a fixed keyword,
 * operator or punctuator, and joins list items with their comma tokens through ToCommaSeq.
 * Procedures take two steps: CreateProcedureStart leaves the semicolon and number slots at their
 * default values, and CreateCreateProcedure fills them in afterwards when a procedure number was
 * parsed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.Parser
{
    // ReSharper disable once PartialTypeWithSinglePart
    public partial class TSqlParser : SqlParser
    {
        #region Column Constraints

        #region Table Constraint

        #region Indexes

        #region Clustered Index

        /// <summary>
        /// Creates a <see cref="TSqlTableOptionClusteredIndex"/> from the tokens of clustered keyword, columnstore keyword,
        /// index keyword, order keyword, left parenthesis, list of sort expressions separated by comma, and right parenthesis.
        /// </summary>
        protected virtual TSqlTableOptionClusteredIndex CreateTableOptionClusteredIndex(
            Token tkcu,
            Token tkco,
            Token tkindex,
            Token tko,
            Token lpar,
            IList<SqlColumnNameElement> ci,
            IList<Token> commas,
            Token rpar
            )
        {
            // The keyword tags mix the T-SQL enum (Clustered, Columnstore) with the ANSI enum
            // (Index, Order), so each atom is tagged from the enum that defines that word. The
            // sort columns and their separating commas become one comma sequence between the two
            // parenthesis atoms.
            return new TSqlTableOptionClusteredIndex(
                ToAtom(tkcu, Miberia.Transact.Sql.Ast.Keyword.Clustered),
                ToAtom(tkco, Miberia.Transact.Sql.Ast.Keyword.Columnstore),
                ToAtom(tkindex, Miberia.AnsiSql.AST.Keyword.Index),
                ToAtom(tko, Miberia.AnsiSql.AST.Keyword.Order),
                ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                ToCommaSeq(ci, commas),
                ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar)
            );
        }

        #endregion Clustered Index

        #region Distribution

        /// <summary>
        /// Creates a <see cref="TSqlTableOptionDistribution"/> from the tokens of distribution keyword,
        /// left parenthesis, list of Columns names separated by comma, and right parenthesis.
        /// </summary>
        protected virtual TSqlTableOptionDistribution CreateDistributionOption(
            Token tkd,
            Token tkeq,
            SqlName n,
            Token lpar,
            IList<SqlName> dn,
            IList<Token> commas,
            Token rpar
            )
        {
            // The SqlName n sits between the '=' atom and the opening parenthesis and is stored as
            // given. The column names in dn are then joined with their comma tokens.
            return new TSqlTableOptionDistribution(
                ToAtom(tkd, Miberia.Transact.Sql.Ast.Keyword.Distribution),
                ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Equal),
                n,
                ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                ToCommaSeq(dn, commas),
                ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar)
            );
        }
        #endregion Distribution
        #region Partition

        /// <summary>
        /// Creates a <see cref="TSqlTableOptionPartition"/> from the tokens of partition keyword,
        /// left parenthesis, partitionColumnName, RANGE Keyword, outer JoinType keyword, VALUES keyword,
        /// left parenthesis, list of data types separated by comma, right parenthesis and right parenthesis.
        /// </summary>
        protected virtual TSqlTableOptionPartition CreateTableOptionPartition(
            Token tkp,
            Token lpar,
            SqlName pcn,
            Token tkr,
            Token tklr,
            Token tkf,
            Token tkv,
            Token lpar2,
            IList<SqlExpr> exprs,
            IList<Token> commas,
            Token rpar,
            Token rpar2
            )
        {
            // Twelve tokens and nodes become eleven arguments. The token after RANGE goes through
            // ToOuterJoinTypeKeyword instead of ToAtom, so its keyword comes from the token rather
            // than a fixed tag. Parentheses nest: lpar opens after PARTITION and lpar2 opens the
            // VALUES list, while rpar closes the VALUES list and rpar2 closes the outer group, so
            // the two closing tokens must be passed in that order.
            return new TSqlTableOptionPartition(
                ToAtom(tkp, Miberia.AnsiSql.AST.Keyword.Partition),
                ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                pcn,
                ToAtom(tkr, Miberia.AnsiSql.AST.Keyword.Range),
                ToOuterJoinTypeKeyword(tklr),
                ToAtom(tkf, Miberia.AnsiSql.AST.Keyword.For),
                ToAtom(tkv, Miberia.AnsiSql.AST.Keyword.Values),
                ToAtom(lpar2, Miberia.AnsiSql.AST.Punctuator.Lpar),
                ToCommaSeq(exprs, commas),
                ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar),
                ToAtom(rpar2, Miberia.AnsiSql.AST.Punctuator.Rpar)
            );
        }

        #endregion Partition
        #region Heap

        /// <summary>
        /// Creates a <see cref="TSqlTableOptionHeap"/> from the tokens of Heap
        /// </summary>
        protected virtual TSqlTableOptionHeap CreateTableOptionHeap(Token tkh)
        {
            // A heap option carries only its keyword atom and no other data.
            return new TSqlTableOptionHeap(
                ToAtom(tkh, Miberia.Transact.Sql.Ast.Keyword.Heap)
            );
        }

        #endregion Heap

        #endregion Indexes

        #endregion Table Constraint

        #endregion Column Constraints

        #region User defined data types

        /// <summary>
        /// Overrides the base parser's factory hook, so any user-defined type name the shared
        /// grammar builds becomes the T-SQL subclass node.
        /// </summary>
        protected override SqlUserDefinedType CreateUserDefinedType(SqlName dt)
        {
            return new TSqlUserDefinedType(dt);
        }

        #endregion User defined data types

        #region Semicolon ;
        #region Create Procedure
        /// <summary>
        /// The base CreateCreateProcedure takes neither the semicolon nor the number, so they can
        /// reach the tree only through the procedure start rebuilt below.
        /// </summary>
        protected SqlCreateProcedure CreateCreateProcedure(
            SqlProcedureStart st,
            SqlName name,
            Token semicolon,
            SqlLiteralExpr number,
            SqlParameterList paramL,
            IList<ISqlRoutineCharacteristic> characteristics,
            SqlRoutineBody body)
        {
            // When no number was parsed, st passes through unchanged, with the default values
            // CreateProcedureStart gave its semicolon and number slots.
            if (number != null)
            {
                // The rebuild happens only when st is the T-SQL start node. Any other
                // SqlProcedureStart is forwarded as is.
                if (st is TSqlCreateProcedureStart start)
                {
                    // The node is rebuilt rather than changed in place: Create, StartOptions and
                    // ProcedureOrProc are copied from the old start, and the semicolon atom and
                    // the number literal fill the last two slots.
                    st = new TSqlCreateProcedureStart(
                         start.Create,
                         start.StartOptions,
                         start.ProcedureOrProc,
                         ToAtom(semicolon, Miberia.AnsiSql.AST.Punctuator.Semicolon),
                         number);
                }
            }
            // The possibly rebuilt start is handed to the shared ANSI builder, together with the
            // name, parameters, characteristics and body.
            return base.CreateCreateProcedure(
                          st,
                          name,
                          paramL,
                          characteristics,
                          body);
        }

        #endregion Create Procedure
        #endregion Semicolon(;)

        #region Create or Alter Stored Procedures
        /// <summary>
        /// Builds the header for both CREATE and ALTER procedure statements. The semicolon and
        /// number slots are left at their defaults here and are filled later by
        /// CreateCreateProcedure.
        /// </summary>
        protected SqlProcedureStart CreateProcedureStart(
            Token createOrAlter,
            IList<SqlStartOption> startOptions,
            Token procedure)
        {
            // CREATE is the fallback tag: any token kind other than _ALTER is tagged Create, even
            // though the atom still keeps the token it came from.
            var begin = Miberia.AnsiSql.AST.Keyword.Create;
            if (createOrAlter.kind == Tokens._ALTER)
            {
                begin = Miberia.AnsiSql.AST.Keyword.Alter;
            }

            // StartOptions becomes a sequence through ToSeq, and the PROC/PROCEDURE token is
            // mapped by ToProcedureOrProcKeyword, which gives null when that token is null.
            return new TSqlCreateProcedureStart(
                ToAtom(createOrAlter, begin),
                startOptions.ToSeq(),
                ToProcedureOrProcKeyword(procedure),
                default(Option<SqlPunctuator>),
                default(Option<SqlLiteralExpr>)
            );
        }

        #region Routine body
        /// <summary>
        /// consructs RoutineBody from AS Begin Atomic_block statement end or
        ///                            AS EXTERNAL NAME LiteralVarchar type Parameters
        /// </summary>
        protected virtual SqlRoutineBody CreateRoutineBody(
            bool optionalAS,
            Token aas,
            Token begin,
            TSqlExternalNameOption externalNameOption,
            TSqlAtomicBlock atomicBlock,
            IList<ISqlStatement> statements,
            Token end)
        {
            // When the body is optional and no AS, BEGIN, external name or statement was parsed,
            // no body node is built and null is returned. atomicBlock and end are not part of this
            // test. Because && short-circuits, statements.Count is read only after the first four
            // checks all pass.
            if (optionalAS && aas == null && begin == null && externalNameOption == null && statements.Count == 0)
            {
                // Returning null instead of an empty node lets the caller tell a missing body
                // apart from an empty BEGIN...END block.
                return null;
            }

            // Both body forms share one node: the BEGIN...END path fills begin, atomicBlock,
            // statements and end, and the EXTERNAL NAME path fills externalNameOption. Each token
            // is passed to ToAtom whether or not it is present.
            return new TSqlRoutineBody(
                ToAtom(aas, Miberia.AnsiSql.AST.Keyword.Aas),
                ToAtom(begin, Miberia.AnsiSql.AST.Keyword.Begin),
                externalNameOption,
                atomicBlock,
                statements.ToSeq(),
                ToAtom(end, Miberia.AnsiSql.AST.Keyword.End_)
            );
        }
        #endregion Routine body
        /// <summary>
        /// Extra logic to map the tokens _PROC and _PROCEDURE to already-defined values in the Enums
        /// </summary>
        private TSqlProcedureOrProcKeyword ToProcedureOrProcKeyword(Token it)
        {
            // A missing keyword is not an error here. The caller gets null and stores it in the
            // start node as it is.
            if (it is null)
            {
                return null;
            }
            TSqlProcedureProc kind;
            // Token kinds decide the mapping, so for example a token of kind _PROC gives
            // TSqlProcedureProc.Proc, while its original spelling is kept in it.val.
            if (it.kind == Tokens._PROCEDURE)
            {
                kind = TSqlProcedureProc.Procedure;
            }
            else if (it.kind == Tokens._PROC)
            {
                kind = TSqlProcedureProc.Proc;
            }
            else
            {
                // Any other token kind means the grammar passed the wrong token, and this is
                // reported at once instead of building a wrongly tagged keyword.
                throw new InvalidOperationException($"Invalid keyword: {it.val}");
            }
            AtomMetadata metadata;
            // CreateAtomMetadata fills the out local and returns a reference, which the
            // constructor receives by ref together with the source text and the chosen kind.
            return new TSqlProcedureOrProcKeyword(it.val, kind, ref CreateAtomMetadata(it, out metadata));
        }
        #region Encryption

        /// <summary>
        /// Creates a <see cref="TSqlEncryptionOption"/> from encryption keyword
        /// </summary>
        protected virtual TSqlEncryptionOption CreateEncryptionOption(Token en)
        {
            // Wraps the ENCRYPTION keyword alone. Option lists are built from such single-keyword
            // nodes by CreateWithProcedureOption.
            return new TSqlEncryptionOption(
                ToAtom(en, Miberia.Transact.Sql.Ast.Keyword.Encryption)
            );
        }
        #endregion Encryption
        #region Recompile

        /// <summary>
        /// Creates a <see cref="TSqlRecompileOption"/> from RECOMPILE keyword
        /// </summary>
        protected virtual TSqlRecompileOption CreateRecompileOption(Token re)
        {
            // Wraps the RECOMPILE keyword as its own option node, in the same way as the
            // encryption option.
            return new TSqlRecompileOption(
                ToAtom(re, Miberia.Transact.Sql.Ast.Keyword.Recompile)
            );
        }
        #endregion Recompile
        #region Execute Option

        /// <summary>
        /// Creates a <see cref="TSqlExecuteOption"/> from EXECUTE AS literal or User Expression
        /// </summary>
        protected virtual TSqlExecuteOption CreateExecuteOption(Token ex, Token ass, SqlExpr expr)
        {
            // The EXECUTE token is mapped by ToExecuteExecKeyword rather than tagged with a fixed
            // keyword, while AS gets the fixed Aas tag. The principal expression is stored
            // unchanged.
            return new TSqlExecuteOption(
                ToExecuteExecKeyword(ex),
                ToAtom(ass, Miberia.AnsiSql.AST.Keyword.Aas),
                expr
            );
        }
        #endregion Execute Option
        #region For replication
        /// <summary>
        /// Creates a <see cref="TSqlForReplicationClause"/> from FoR Replication keyword
        /// </summary>
        protected virtual TSqlForReplicationClause CreateForReplicationClause(Token fr, Token rep)
        {
            // FOR comes from the ANSI keyword enum and REPLICATION from the T-SQL enum. Both atoms
            // are kept in source order.
            return new TSqlForReplicationClause(
                ToAtom(fr, Miberia.AnsiSql.AST.Keyword.For),
                ToAtom(rep, Miberia.Transact.Sql.Ast.Keyword.Replication)
            );
        }
        #endregion for replication
        #region With Procedure Options
        /// <summary>
        /// Creates a <see cref="TSqlWithProcedureOption"/> from the WITH keyword
        /// and the comma separated procedure options.
        /// </summary>
        protected virtual TSqlWithProcedureOption CreateWithProcedureOption(
            Token wt,
            IList<ISqlRoutineCharacteristic> procedureOptions,
            IList<Token> commas
            )
        {
            // The procedure options keep their comma tokens, so the WITH list can be rebuilt as
            // written.
            return new TSqlWithProcedureOption(
                ToAtom(wt, Miberia.AnsiSql.AST.Keyword.With),
                ToCommaSeq(procedureOptions, commas)
            );
        }

        #endregion with option

        #endregion create or alter stored procedures

        #region Parameters

        /// <summary>
        /// Creates a <see cref="TSqlEqualDefault"/> from the equal operator and the default value expression.
        /// </summary>
        protected virtual TSqlEqualDefault CreateEqualDefault(Token eq, SqlExpr def)
        {
            // Pairs the '=' atom with the default expression. CreateProcedureParameter takes the
            // result through its ISqlParameterDefaultValue argument.
            return new TSqlEqualDefault(
                ToAtom(eq, Miberia.AnsiSql.AST.Operator.Equal),
                def
            );
        }

        /// <summary>
        /// Creates a <see cref="TSqlProcedureParameter"/> from the parameter name, AS keyword, data type,
        /// VARYING keyword, default value, not null clause, OUT or OUTPUT keyword and READONLY keyword.
        /// </summary>
        protected virtual TSqlProcedureParameter CreateProcedureParameter(
            SqlName param,
            Token aas,
            SqlDataType type,
            Token vary,
            ISqlParameterDefaultValue defaultValue,
            SqlNotNullClause notNullClause,
            TSqlOutOrOutput output,
            Token read)
        {
            // The default value is wrapped by Option.New, while the NOT NULL clause and the
            // OUT/OUTPUT node are passed through unchanged. AS, VARYING and READONLY are each
            // turned into keyword atoms.
            return new TSqlProcedureParameter(
                param,
                ToAtom(aas, Miberia.AnsiSql.AST.Keyword.Aas),
                type,
                ToAtom(vary, Miberia.AnsiSql.AST.Keyword.Varying),
                Option.New(defaultValue),
                notNullClause,
                output,
                ToAtom(read, Miberia.Transact.Sql.Ast.Keyword.Readonly)
                );
        }

        /// <summary>
        /// Maps the OUT or OUTPUT token to its keyword.
        /// </summary>
        public TSqlOutOrOutput ToOutOrOutputKeyword(Token ou)
        {
            // Public, unlike the other mapping helpers, and it returns null for a missing token,
            // so a parameter without OUT or OUTPUT can pass the result straight to
            // CreateProcedureParameter.
            if (ou is null)
            {
                return null;
            }
            TSqlOutOrOutputKeyword kind;
            // Matches the token kind in the same way as ToProcedureOrProcKeyword: _OUT gives Out
            // and _OUTPUT gives Output.
            if (ou.kind == Tokens._OUT)
            {
                kind = TSqlOutOrOutputKeyword.Out;
            }
            else if (ou.kind == Tokens._OUTPUT)
            {
                kind = TSqlOutOrOutputKeyword.Output;
            }
            else
            {
                // Any other token kind throws instead of guessing a direction.
                throw new InvalidOperationException($"Invalid keyword: {ou.val}");
            }
            AtomMetadata metadata;
            // Keeps the token's own text and builds its position metadata through the
            // ref-returning CreateAtomMetadata.
            return new TSqlOutOrOutput(ou.val, kind, ref CreateAtomMetadata(ou, out metadata));
        }


        #endregion Parameters

        #region OPEN Key Word

        /// <summary>
        /// Builds the OPEN cursor statement. The cursor name passes through ToReferencedName, while
        /// the last slot is always empty here.
        /// </summary>
        private TSqlOpen CreateOpen(Token openToken, Token globalToken, SqlName cursorName)
        {
            return new TSqlOpen(
                ToAtom(openToken, Miberia.AnsiSql.AST.Keyword.Open),
                ToAtom(globalToken, Miberia.AnsiSql.AST.Keyword.Global),
                ToReferencedName(cursorName),
                Option.Empty
                );
        }

        #endregion OPEN Key Word

        #region CLOSE Keyword

        /// <summary>
        /// CLOSE takes an already built statement value instead of a bare name, unlike OPEN and
        /// DEALLOCATE.
        /// </summary>
        private TSqlClose CreateClose(
            Token closeToken,
            Token globalToken,
            SqlCloseStatementValue closeStatementValue
            )
        {
            return new TSqlClose(
                ToAtom(closeToken, Miberia.AnsiSql.AST.Keyword.Close),
                ToAtom(globalToken, Miberia.AnsiSql.AST.Keyword.Global),
                closeStatementValue
            );
        }

        #endregion CLOSE Keyword

        #region Deallocate

        /// <summary>
        /// Unlike CreateOpen, the cursor name is stored as given and not passed through
        /// ToReferencedName.
        /// </summary>
        private TSqlDeallocate CreateDeallocate(Token deallocateToken, Token globalToken, SqlName cursorName)
        {
            return new TSqlDeallocate(
                ToAtom(deallocateToken, Miberia.AnsiSql.AST.Keyword.Deallocate),
                ToAtom(globalToken, Miberia.AnsiSql.AST.Keyword.Global),
                cursorName
             );
        }

        #endregion Deallocate

        #region Variable declaration

        /// <summary>
        /// Creates an <see cref="TSqlLocalVariableDeclare"/> from the tokens of variable names list,
        /// the optional AS keyword, the optional data type and the optional initialization expression.
        /// </summary>
        protected virtual TSqlLocalVariableDeclare CreateLocalVariableDeclare(
            SqlNameList namelist,
            Token aas,
            SqlTypeAttribute typ,
            SqlLocalVariableAssignExpression assignExpre
        )
        {
            // The name list, the type and the initial assignment are stored unchanged. Only the AS
            // token is turned into an atom.
            return new TSqlLocalVariableDeclare(
                namelist,
                ToAtom(aas, Miberia.AnsiSql.AST.Keyword.Aas),
                typ,
                assignExpre
            );
        }

        #endregion Variable declaration
        #region Variable Assignemnt

        /// <summary>
        /// Creates an <see cref="TSqlLocalVariableAssignExpression"/> from the tokens of names,
        /// and expression.
        /// </summary>
        protected TSqlLocalVariableAssignExpression CreateLocalVariable(
            SqlExpr name,
            Token assignOperator,
            SqlExpr expression
        )
        {
            // The operator token is mapped by ToCompoundAssignmentOperator, so the operator kind
            // comes from the token itself and not from a fixed tag.
            return new TSqlLocalVariableAssignExpression(
                name,
                ToCompoundAssignmentOperator(assignOperator),
                expression
            );
        }

        #endregion Variable Assignemnt
        /// <summary>
        /// Creates an TSqlColumnDefinition Option form the assigment operators tokens
        /// </summary>
        protected virtual ISqlColumnDefinitionOption CreateAssigmentOperator(
            Token assignoperator
        )
        {
            // Reuses the same operator mapping as variable assignment, but wraps the result as a
            // column definition option.
            return new TSqlAssignment(
                ToCompoundAssignmentOperator(assignoperator)
            );
        }

        #region Cursor Declare

        /// <summary>
        /// Leading and trailing cursor options are merged into one list, so the node keeps a single
        /// options sequence in source order.
        /// </summary>
        protected virtual TSqlCursorProperties CreateCursorProperties(Token cursor, IList<SqlCursorOption> cursorOptions,
            Token typeWarning, IList<SqlCursorOption> trailingCursorOptions = null)
        {
            // With no trailing options, the caller's list is used directly and no copy is made.
            var options = cursorOptions;

            // For example, leading [LOCAL] and trailing [READ_ONLY] give [LOCAL, READ_ONLY]. A
            // null or empty trailing list skips the merge.
            if (trailingCursorOptions != null && trailingCursorOptions.Count > 0)
            {
                // A new list is built so the caller's cursorOptions list is not changed by
                // AddRange.
                var allOptions = new List<SqlCursorOption>(cursorOptions);
                allOptions.AddRange(trailingCursorOptions);
                options = allOptions;
            }

            // The first two slots are always empty here. Only the CURSOR keyword, the merged
            // options and the TYPE_WARNING atom are filled.
            return new TSqlCursorProperties(
                Option.Empty,
                Option.Empty,
                ToAtom(cursor, Miberia.AnsiSql.AST.Keyword.Cursor),
                options.ToSeq(),
                ToAtom(typeWarning, Miberia.Transact.Sql.Ast.Keyword.Type_Warning)
            );
        }

        #region Cursor Local Global

        /// <summary>
        /// Creates a <see cref="TSqlCursorLocalGlobal"/> from the token for LOCAL
        /// </summary>
        protected virtual TSqlCursorLocalGlobal CreateCursorLocal(Token local)
        {
            // Returns the LOCAL subclass through the shared TSqlCursorLocalGlobal type, so callers
            // can hold either scope variant in one slot.
            return new TSqlCursorLocal(
                ToAtom(local, Miberia.AnsiSql.AST.Keyword.Local)
            );
        }

        /// <summary>
        /// Creates a <see cref="TSqlCursorLocalGlobal"/> from the token for GLOBAL
        /// </summary>
        protected virtual TSqlCursorLocalGlobal CreateCursorGlobal(Token global)
        {
            // The GLOBAL counterpart of CreateCursorLocal, tagged with the ANSI Global keyword.
            return new TSqlCursorGlobal(
                ToAtom(global, Miberia.AnsiSql.AST.Keyword.Global)
            );
        }

        #endregion Cursor Local Global

        #region Cursor Forward Scronll

        /// <summary>
        /// Creates a <see cref="TSqlCursorForwardScroll"/> from the tokens FORWARD_ONLY and SCROLL
        /// </summary>
        protected virtual TSqlCursorForwardScroll CreateCursorForwardScroll(Token forward, Token scroll)
        {
            // Both tokens go into one node. FORWARD_ONLY is tagged from the T-SQL enum and SCROLL
            // from the ANSI enum.
            return new TSqlCursorForwardScroll(
                ToAtom(forward, Miberia.Transact.Sql.Ast.Keyword.Forward_Only),
                ToAtom(scroll, Miberia.AnsiSql.AST.Keyword.Scroll)
            );
        }

        #endregion

        #region Cursor Dynamism

        /// <summary>
        /// Creates a <see cref="TSqlCursorDynamism"/> from the tokens STATIC KEYSET DYNAMIC
        /// </summary>
        protected virtual TSqlCursorDynamism CreateCursorDynamic(Token staticToken, Token keyset, Token dynamic, Token fastForward)
        {
            // Four tokens go into one node in a fixed order (STATIC, KEYSET, DYNAMIC,
            // FAST_FORWARD). Every one is passed to ToAtom whether or not it is present.
            return new TSqlCursorDynamism(
                ToAtom(staticToken, Miberia.AnsiSql.AST.Keyword.Static),
                 ToAtom(keyset, Miberia.Transact.Sql.Ast.Keyword.Keyset),
                ToAtom(dynamic, Miberia.AnsiSql.AST.Keyword.Dynamic),
                ToAtom(fastForward, Miberia.Transact.Sql.Ast.Keyword.Fast_Forward)
            );
        }

        #endregion Cursor Dynamism

        #region Cursor Read Scroll

        /// <summary>
        /// Creates a <see cref="TSqlCursorReadOnly"/> from the token<see cref="Tokens._READ_ONLY"/>`.
        /// </summary>
        protected virtual TSqlCursorReadScroll CreateCursorReadOnly(Token readOnly)
        {
            // Each read or concurrency variant returns its own subclass through the common
            // TSqlCursorReadScroll type.
            return new TSqlCursorReadOnly(
                ToAtom(readOnly, Miberia.Transact.Sql.Ast.Keyword.Read_Only)
            );
        }

        /// <summary>
        /// Creates a <see cref="TSqlCursorScroll"/> from the token<see cref="Tokens._SCROLL_LOCKS"/>`.
        /// </summary>
        protected virtual TSqlCursorReadScroll CreateCursorScrollLocks(Token scrollLocks)
        {
            // SCROLL_LOCKS produces the TSqlCursorScroll subclass, tagged with the Scroll_Locks
            // keyword.
            return new TSqlCursorScroll(
                ToAtom(scrollLocks, Miberia.Transact.Sql.Ast.Keyword.Scroll_Locks)
            );
        }

        /// <summary>
        /// Creates a <see cref="TSqlCursorOptimistic"/> from the token<see cref="Tokens._OPTIMISTIC"/>`.
        /// </summary>
        protected virtual TSqlCursorReadScroll CreateCursorOptimistic(Token optimistic)
        {
            // OPTIMISTIC produces its own subclass, in the same way as the other two read and
            // scroll variants.
            return new TSqlCursorOptimistic(
                ToAtom(optimistic, Miberia.Transact.Sql.Ast.Keyword.Optimistic)
            );
        }

        #endregion Cursor Read Scroll

        #endregion Cursor Declare

        #region  Unique constraint definition

        /// <summary>
        /// Creates a <see cref="TSqlUniqueConstraintDefinition"/> from the unique specification, the clustered keyword,
        /// the column list in parentheses, the WITH options and the ON clause.
        /// </summary>
        protected virtual TSqlUniqueConstraintDefinition CreateUniqueConstraintDefinition(
            SqlUniqueSpecification uniqueSpecification,
            TSqlClusteredNonClusteredKeyword clusteredNonClusteredKeyword,
            Token lpar,
            IList<SqlColumnNameElement> name,
            IList<Token> commas,
            Token rpar,
            TSqlUniqueColumnConstraintWith uniqueColumnConstraintWith,
            TSqlOnPartitionOrExpr onPartitionOrExpr)
        {
            // The empty slot between the column sequence and the closing parenthesis is never
            // filled by this factory. The WITH and ON parts are passed through unchanged.
            return new TSqlUniqueConstraintDefinition(
                uniqueSpecification,
                clusteredNonClusteredKeyword,
                ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                ToCommaSeq(name, commas),
                Option.Empty,
                ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar),
                uniqueColumnConstraintWith,
                onPartitionOrExpr
            );
        }
        #endregion Unique constraint definition

        #region Check Constraint Definition

        /// <summary>
        /// Creates a <see cref="TSqlCheckConstraintDefinition"/> from the CHECK Keyword and Parentesis with optional conditiuons.
        /// </summary>
        protected virtual TSqlCheckConstraintDefinition CreateCheckConstraintDefinition(
            Token chk,
            TSqlNotForReplicationOption nfr,
            Token lpar,
            SqlSearchCondition sc,
            Token rpar)
        {
            // NOT FOR REPLICATION sits between CHECK and the opening parenthesis, matching source
            // order, and the last slot is always left empty here.
            return new TSqlCheckConstraintDefinition(
                ToAtom(chk, Miberia.AnsiSql.AST.Keyword.Check),
                nfr,
                ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                sc,
                ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar),
                Option.Empty
            );
        }
        #endregion Check constraint definition
    }
}
