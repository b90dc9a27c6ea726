/*
 * Turns parser tokens and already-built sub-nodes into PostgreSQL dialect AST nodes. Each keyword
 * or punctuation token is wrapped through ToAtom together with the keyword or punctuator it is
 * expected to be, so the node keeps both the source token and its meaning. Slots that a construct
 * leaves empty get Option.Empty. Lists arrive as IList and become sequences through ToSeq, and
 * single names are wrapped in one-element comma sequences. Three helpers map a token to a dialect
 * keyword enum through PgKeywordMapper and return null when no token was matched, so optional
 * trailing keywords stay absent.
 */
using System;
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.KeywordMapping;
using KeywordMapper = Miberia.Pg.Sql.KeywordMapping.PgKeywordMapper;
using Keyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.Pg.Sql.Parser
{
    /// <summary>
    /// AST-producing postgres dialect parser.
    /// </summary>
    public partial class PgParser
    {
        /// <summary>
        /// Builds an OPEN cursor node. The name is passed through ToReferencedName rather than
        /// stored as given, and the last constructor slot is always Option.Empty.
        /// </summary>
        protected virtual PgCursorOpenBound CreateCursorOpenBound(Token openTk, SqlName name, PgCursorOpenBoundValue cursorValue)
        {
            return new PgCursorOpenBound(this.ToAtom(openTk, Keyword.Open), ToReferencedName(name),
                cursorValue, Option.Empty);
        }

        /// <summary>
        /// Keeps both parenthesis tokens as atoms around the name and its assignment expression, so
        /// the node spans the whole parenthesised text.
        /// </summary>
        protected virtual PgArgumentAssignment CreateArgumentAssignment(Token lpar, SqlName name, SqlLocalVariableAssignExpression localVariableAssignExpression, Token rpar)
            => new PgArgumentAssignment(this.ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                name, localVariableAssignExpression, this.ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));

        protected virtual PgLowerUpperSubscript CreateLowerUpperSubscript(SqlExpr expr1, Token colon, SqlExpr expr2)
            => new PgLowerUpperSubscript(expr1, this.ToAtom(colon, Miberia.AnsiSql.AST.Punctuator.Colon), expr2);

        protected virtual PgFunctionCast CreateFunctionCast(SqlTypeAliasKeywordBase type, Token lpar, SqlExpr expr, Token rpar)
            => new PgFunctionCast(type, this.ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), expr,
                this.ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));

        /// <summary>
        /// Fills the fourth constructor slot, between the FROM atom and the data type list, with
        /// Option.Empty. The prepared statement body is stored as the last child.
        /// </summary>
        protected virtual PgPrepareStatement CreatePrepareStatement(Token tkPrepare, SqlName statementName, Token tkFrom, SqlDataTypeList dataTypes, Token tkAs, ISqlStatement statement)
            => new PgPrepareStatement(this.ToAtom(tkPrepare, Keyword.Prepare), statementName,
                this.ToAtom(tkFrom, Keyword.From), Option.Empty, dataTypes, this.ToAtom(tkAs, Keyword.Aas), statement);

        /// <summary>
        /// The slot between the PREPARE and ALL atoms is Option.Empty, so this factory only
        /// produces the form that ends in ALL.
        /// </summary>
        protected virtual PgDeallocatePrepared CreateDeallocatePreparedAll(Token tkDeallocate, Token tkPrepare, Token tkAll)
            => new PgDeallocatePrepared(this.ToAtom(tkDeallocate, Keyword.Deallocate), this.ToAtom(tkPrepare, Keyword.Prepare), Option.Empty,
                this.ToAtom(tkAll, Keyword.All));

        /// <summary>
        /// Returns the dialect node under the base SqlAlterTableStatement type. The single table
        /// name is wrapped in a one-element list and turned into a comma sequence with a null
        /// separator, because the node stores names as a comma sequence. ONLY and the pointer
        /// punctuator are kept as separate atoms.
        /// </summary>
        protected virtual SqlAlterTableStatement CreateAlterTableStatement(Token alter, Token table, SqlIfNotExists ifExists, Token tkonly, SqlName tableName, Token tkpointer, IList<SqlAlterTableAction> action)
            => new PgAlterTableStatement(this.ToAtom(alter, Keyword.Alter),
                                                 this.ToAtom(table, Keyword.Table), ifExists, this.ToAtom(tkonly, Keyword.Only),
                                                 this.ToCommaSeq(new List<SqlName> { ToReferencedName(tableName) }, null),
                                                 this.ToAtom(tkpointer, Miberia.AnsiSql.AST.Punctuator.Pointer),
                                                 action.ToSeq());

        protected virtual PgAlterTableActionElement CreateAlterTableActionElement(SqlAlterTableAction action, Token tkcomma)
            => new PgAlterTableActionElement(action, this.ToAtom(tkcomma, Miberia.AnsiSql.AST.Punctuator.Comma));

        protected virtual PgAlterTableSetSchema CreateAlterTableSetSchema(PgSetSchema setSchema)
            => new PgAlterTableSetSchema(setSchema);

        protected virtual PgAlterViewSetSchema CreateAlterViewSetSchema(PgSetSchema setSchema)
            => new PgAlterViewSetSchema(setSchema);

        protected virtual PgAlterViewSetResetExpression CreateAlterViewSetReset(PgSetResetExpression setreset)
            => new PgAlterViewSetResetExpression(setreset);

        /// <summary>
        /// SET and SCHEMA become separate atoms. The resulting node is what
        /// CreateAlterTableSetSchema and CreateAlterViewSetSchema wrap.
        /// </summary>
        protected virtual PgSetSchema CreateSetSchema(Token tkset, Token tkschema, SqlName newSchema)
            => new PgSetSchema(this.ToAtom(tkset, Keyword.Set), this.ToAtom(tkschema, Keyword.Schema), newSchema);

        protected virtual PgAlterTableSetTablespace CreateAlterTableSetTablespace(Token tkset, Token tktablespace, SqlName newTablespace, PgNoWait noWait)
            => new PgAlterTableSetTablespace(this.ToAtom(tkset, Keyword.Set), this.ToAtom(tktablespace, Keyword.Tablespace),
                newTablespace, noWait);

        /// <summary>
        /// Forwards every argument unchanged to the base implementation, leaving a virtual hook
        /// that subclasses can override.
        /// </summary>
        protected virtual SqlAlterViewStatement CreateAlterView(Token alter, Token view, SqlIfNotExists ifexists, SqlName name, ISqlAlterViewOption options)
            => base.CreateAlterView(alter, view, ifexists, name, options);

        protected virtual PgAlterViewAlterColumnDrop CreateViewDropColumnDefaultClause(SqlAlterDropColumnDefaultClause dropdefault)
            => new PgAlterViewAlterColumnDrop(dropdefault);//sql.Parser does not generate SqlAlterDropColumnDefaultClause for alter view

        protected virtual PgAlterViewAlterColumnSet CreateViewSetColumnDefaultClause(SqlSetColumnDefaultClause setdefault)
            => new PgAlterViewAlterColumnSet(setdefault);//sql.Parser does not generate SqlSetColumnDefaultClause for alter view

        /// <summary>
        /// Uses the dialect's own Ast.Keyword values with the three-argument ToAtom overload,
        /// unlike most factories here, which pass the shared ANSI Keyword enum.
        /// </summary>
        protected virtual PgAlterViewAlterColumn CreateAlterViewAlterColumn(Token alter, Token column, SqlName columnname, PgAlterViewAlterColumnSetOrDrop setordrop)
            => new PgAlterViewAlterColumn(ToAtom(alter, Ast.Keyword.Alter, false), ToAtom(column, Ast.Keyword.Column, false), columnname, setordrop);

        protected virtual PgOwnedByName CreateOwnedByName(Token tkowned, Token tkby, SqlNameList nameList, Token tknone)
        {
            // A non-null name list wins and tknone is ignored. Only when nameList is null is the
            // NONE token turned into a keyword atom, so an OWNED BY NONE form carries no list.
            // Either value converts implicitly into the two-way Choice.
            Choice<SqlNameList, SqlKeyword> nameListOrNone = (nameList != null ? nameList : this.ToAtom(tknone, Keyword.None));
            return new PgOwnedByName(ToAtom(tkowned, Ast.Keyword.Owned, false),
            this.ToAtom(tkby, Keyword.By), nameListOrNone);
        }

        /// <summary>
        /// Like CreateAlterTableStatement, the single name becomes a one-element comma sequence
        /// with no separator token. The ALL, IN and TABLESPACE atoms come before it, and the OWNED
        /// BY part and the action list follow it.
        /// </summary>
        protected virtual PgAlterTableTablespaceStatement CreateAlterTableTablespaceStatement(Token alter, Token tbl, Token tkall, Token tkin, Token tktablespace, SqlName tblName, PgOwnedByName ownedBy, IList<SqlAlterTableAction> action)
            => new PgAlterTableTablespaceStatement(this.ToAtom(alter, Keyword.Alter),
                this.ToAtom(tbl, Keyword.Table), this.ToAtom(tkall, Keyword.All), this.ToAtom(tkin, Keyword.In),
                this.ToAtom(tktablespace, Keyword.Tablespace), this.ToCommaSeq(new List<SqlName> { ToReferencedName(tblName) }, null),
                ownedBy, action.ToSeq());

        protected virtual PgAlterTableAttachPartition CreateAlterTableAttachPartition(Token tkattach, Token tkpartition, SqlName partitionName, PgForValuesOrDefault value)
            => new PgAlterTableAttachPartition(this.ToAtom(tkattach, Keyword.Attach), this.ToAtom(tkpartition, Keyword.Partition),
                partitionName, value);

    /// <summary>
    /// Maps an optional trailing keyword token to a ConcurrentlyFinalize value. Unlike the node
    /// factories around it, this method is not virtual; CreateAlterTableDetachPartition calls it
    /// for its last argument.
    /// </summary>
    protected PgConcurrentlyFinalizeKeyword CreateConcurrentlyFinalizeKeyword(Token tk)
    {
      // A null token means the keyword was absent. Returning null lets the detach node be built
      // without it instead of failing on tk.val below.
      if (tk == null)
      {
        return null;
      }
      // The enum type name is handed to the mapper along with the token. A new mapper is created
      // on each call, so no mapper state is shared between calls.
      var type = typeof(ConcurrentlyFinalize).Name;
      KeywordMapper mapper = new KeywordMapper();
      AtomMetadata metadata;
      CreateAtomMetadata(tk, out metadata);
      // The node keeps the raw token text as well as the mapped enum value, and the metadata
      // filled in from the token is passed by reference.
      return new PgConcurrentlyFinalizeKeyword(tk.val, mapper.GetKeyword<ConcurrentlyFinalize>(tk, type), ref metadata);
    }

    /// <summary>
    /// Detaches a partition. The optional trailing token goes through
    /// CreateConcurrentlyFinalizeKeyword, so a missing token gives a node whose keyword is null.
    /// </summary>
    protected virtual PgAlterTableDetachPartition CreateAlterTableDetachPartition(Token tkdetach, Token tkpartition, SqlName partitionName, Token tk)
      => new PgAlterTableDetachPartition(this.ToAtom(tkdetach, Keyword.Detach), this.ToAtom(tkpartition, Keyword.Partition),
        partitionName, CreateConcurrentlyFinalizeKeyword(tk));

        /// <summary>
        /// Chooses between two node shapes. When ifExists is present, the dialect node is built and
        /// the single column element is wrapped in a one-element comma sequence. Without it, the
        /// call falls back to the base factory, which takes no such clause.
        /// </summary>
        protected virtual SqlAddTableElement CreateAddTableElementDefinition(Token tkAdd, Token tkCol, SqlIfNotExists ifExists, SqlAddColumnElement tableElement)
        {
            return ifExists != null ?
                    new PgAddTableElement(ToAtom(tkAdd, AnsiSql.AST.Keyword.Add), this.ToAtom(tkCol, AnsiSql.AST.Keyword.Column),
                                ifExists, Option.Empty,
                                this.ToCommaSeq(new List<SqlAddColumnElement>{tableElement}, null),
                                Option.Empty)
                    : base.CreateAddTableElementDefinition(tkAdd, tkCol, tableElement);
        }

        /// <summary>
        /// SET DATA TYPE becomes three separate atoms ahead of the data type. The collate and using
        /// clauses are passed through as received.
        /// </summary>
        protected virtual SqlAlterColumnDataTypeClause CreateAlterColumnDataTypeClause(Token tks, Token tkd, Token tkt, SqlDataType dt, SqlCollate collate, SqlUsing usingValue)
            => new PgAlterColumnDataTypeClause(this.ToAtom(tks, Keyword.Set), this.ToAtom(tkd, Keyword.Data),
                                                this.ToAtom(tkt, Keyword.Type), dt,
                                                collate,
                                                usingValue);

        protected virtual SqlDropGenerationExpressionClause CreateDropGenerationExpressionClause(Token tkd, Token tke,  SqlIfNotExists ifExists)
            => new PgDropGenerationExpressionClause(this.ToAtom(tkd, Keyword.Drop),
             this.ToAtom(tke, Keyword.Expression), ifExists);

        protected virtual PgDoStatement CreateDoStatement(Token tkdo, SqlLanguageClause languageClause1, SqlRoutineBodyOptions routineBodyOptions, SqlLanguageClause languageClause2)
            => new PgDoStatement(this.ToAtom(tkdo, Keyword.Do), languageClause1, routineBodyOptions, languageClause2);

        protected virtual PgAlterColumnAddGenerated CreateAlterColumnAddGenerated(Token tkadd, SqlGeneratedClause generated)
            => new PgAlterColumnAddGenerated(this.ToAtom(tkadd, AnsiSql.AST.Keyword.Add), generated);

        protected virtual PgDropIdentityPropertyClause CreateDropIdentityPropertyClause(Token tkd, Token tkid, SqlIfNotExists ifExists)
            => new PgDropIdentityPropertyClause(this.ToAtom(tkd, Keyword.Drop), this.ToAtom(tkid, Keyword.Identity), ifExists);

        protected virtual PgAlterColumnSetStatistics CreateAlterColumnSetStatistics(Token tkset, Token tkstatistics, SqlExpr exprValue)
            => new PgAlterColumnSetStatistics(this.ToAtom(tkset, Keyword.Set), this.ToAtom(tkstatistics, Keyword.Statistics), exprValue);

        /// <summary>
        /// Follows the same token-to-enum pattern as CreateConcurrentlyFinalizeKeyword, here for
        /// SetStorageKeyword: null in gives null out.
        /// </summary>
        protected PgSetStorageKeyword CreateSetStorageKeywordAST(Token tk)
        {
            if (tk == null)
            {
                return null;
            }
            var type = typeof(SetStorageKeyword).Name;
            KeywordMapper mapper = new KeywordMapper();
            AtomMetadata metadata;
            CreateAtomMetadata(tk, out metadata);
            return new PgSetStorageKeyword(tk.val, mapper.GetKeyword<SetStorageKeyword>(tk, type), ref metadata);
        }

        protected virtual PgAlterColumnSetStorage CreateAlterColumnSetStorage(Token tkset, PgColumnStorage columnStorage)
            => new PgAlterColumnSetStorage(this.ToAtom(tkset, Keyword.Set),columnStorage);

        protected virtual PgAlterColumnSetCompression CreateAlterColumnSetCompression(Token tkset, PgColumnCompression columnCompression)
            => new PgAlterColumnSetCompression(this.ToAtom(tkset, Keyword.Set), columnCompression);

        /// <summary>
        /// Repeats the pattern for SetReset. It returns null for a missing token; otherwise it
        /// returns a keyword node holding the raw text, the mapped SetReset value and the token's
        /// metadata.
        /// </summary>
        protected PgSetResetKeyword CreateSetResetKeywordAST(Token tk)
        {
            if (tk == null)
            {
                return null;
            }
            var type = typeof(SetReset).Name;
            KeywordMapper mapper = new KeywordMapper();
            AtomMetadata metadata;
            CreateAtomMetadata(tk, out metadata);
            return new PgSetResetKeyword(tk.val, mapper.GetKeyword<SetReset>(tk, type), ref metadata);
        }

        protected virtual PgAlterColumnSetResetAttribute CreateAlterColumnSetResetAttribute(PgSetResetExpression nodeValue)
            => new PgAlterColumnSetResetAttribute(nodeValue);

        /// <summary>
        /// NOT uses the shared ANSI keyword, while VALID uses the dialect keyword with the
        /// three-argument ToAtom.
        /// </summary>
        protected virtual PgNotValid CreateNotValid(Token tknot, Token tkvalid)
            => new PgNotValid(this.ToAtom(tknot, AnsiSql.AST.Keyword.Not), ToAtom(tkvalid, Ast.Keyword.Valid, false));

        protected virtual SqlAddColumnElement CreateAddColumnTableConstraint(SqlTableConstraintDefinition tableConstraint, PgNotValid notValid)
            => new PgAddColumnTableConstraint(tableConstraint, notValid); // part of add column under 'alter table' context

        protected virtual PgUsingIndex CreateUsingIndex(Token tkusing, Token tkindex, SqlName indexName)
            => new PgUsingIndex(this.ToAtom(tkusing, Keyword.Using), this.ToAtom(tkindex, Keyword.Index), indexName);

        /// <summary>
        /// The constraint characteristics list is turned into a sequence. The constraint name,
        /// unique specification and USING INDEX part are stored as received.
        /// </summary>
        protected virtual PgAddTableConstraintUsingIndex CreateAddTableConstraintUsingIndex(Token tkadd, SqlConstraintNameDefinition constraintName, SqlUniqueSpecification specification, PgUsingIndex usingIndex, IList<ISqlConstraintCharacteristics> cc)
            => new PgAddTableConstraintUsingIndex(ToAtom(tkadd, Keyword.Add), constraintName, specification, usingIndex, cc.ToSeq());

        /// <summary>
        /// VALIDATE is a dialect keyword, wrapped with the three-argument ToAtom overload like
        /// VALID and OWNED.
        /// </summary>
        protected virtual PgAlterTableValidateConstraint CreateAlterTableValidateConstraint(Token tkvalidate, SqlConstraintNameDefinition constraintName)
            => new PgAlterTableValidateConstraint(ToAtom(tkvalidate, Ast.Keyword.Validate, false), constraintName);
    }
}
