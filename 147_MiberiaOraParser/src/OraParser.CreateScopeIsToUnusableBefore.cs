/*
 * Builds Oracle-specific syntax tree nodes for table DDL clauses (scope and ref constraints,
 * compression, in-memory settings, supplemental logging, object and XMLType tables, edition
 * clauses) from scanner tokens and child nodes that are already built. Each factory turns its
 * tokens into keyword or punctuator atoms through ToAtom, naming the kind each token must stand
 * for, and passes those atoms and the child nodes to one node constructor. Factories feed each
 * other: unique specifications go into OID clauses and supplemental id-key items, column no-log
 * items go into log groups, and edition options go into evaluation and unusable-before clauses.
 * Every factory is protected virtual, so a derived parser can return its own node types.
 */
using Miberia.Oracle.Sql.Parser;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using System.Collections.Generic;

using Ast = Miberia.Ora.Sql.Ast;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using SqlName = Miberia.AnsiSql.AST.SqlName;
using SqlUniqueSpecification = Miberia.AnsiSql.AST.SqlUniqueSpecification;
using SqlTableElementList = Miberia.AnsiSql.AST.SqlTableElementList;
using SqlConstraintNameDefinition = Miberia.AnsiSql.AST.SqlConstraintNameDefinition;
using SqlReferentialConstraintDefinition = Miberia.AnsiSql.AST.SqlReferentialConstraintDefinition;
using SqlColumnConstraint = Miberia.AnsiSql.AST.SqlColumnConstraint;
using SqlTableConstraintDefinition = Miberia.AnsiSql.AST.SqlTableConstraintDefinition;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Wraps the SCOPE and IS tokens as keyword atoms and pairs them with the scope table name.
        /// </summary>
        protected virtual OraScopeIs CreateScopeIs(Token sc, Token iis, SqlName nm)
        {
            return new OraScopeIs(ToAtom(sc, AnsiSql.AST.Keyword.Scope), ToAtom(iis, AnsiSql.AST.Keyword.Is), nm);
        }

        /// <summary>
        /// Used for the WITH ROWID part of a REF column; ROWID is Oracle-only, so its kind comes
        /// from Ast.Keyword and not the ANSI Keyword set.
        /// </summary>
        protected virtual OraWithRowID
            CreateWithRowID(Token with, Token rowid)
        {
            return new OraWithRowID(ToAtom(with, AnsiSql.AST.Keyword.With)
                                    , ToAtom(rowid, Ast.Keyword.Rowid));
        }

        /// <summary>
        /// Combines an optional constraint name, the references clause and the constraint state
        /// into one node; none of the three is checked here, so missing parts reach the node as
        /// given.
        /// </summary>
        protected virtual OraConstraintReferences
         CreateConstraintReferences(SqlConstraintNameDefinition constraintNameDefinition,
                                     OraReferencesClause referencesClause,
                                     OraConstraintState constraintState)
        {
            return new OraConstraintReferences(
                constraintName: constraintNameDefinition,
                referencesClause: referencesClause,
                constraintState: constraintState);
        }

        /// <summary>
        /// Builds SCOPE FOR (column) IS table, keeping the parentheses as punctuator atoms so the
        /// node holds every token of the source text. Here the Keyword alias resolves to the ANSI
        /// set, which does contain Scope, For and Is.
        /// </summary>
        protected virtual OraScopeForConstraint
            CreateScopeForConstraint(Token scope, Token tfor, Token lpar,
                                        SqlName id, Token rpar, Token iis, SqlName scopetable)
        {
            return new OraScopeForConstraint(
                            ToAtom(scope, Keyword.Scope),
                            ToAtom(tfor, Keyword.For),
                            ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), id,
                            ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar),
                            ToAtom(iis, Keyword.Is),
                            scopetable
                );
        }
        /// <summary>
        /// REF (column) WITH ROWID uses the same parenthesis handling as the scope constraint
        /// above, but ends with the ROWID keyword instead of a table name.
        /// </summary>
        protected virtual OraRefConstraint
            CreateRefConstraint(Token tref, Token lpar, SqlName id, Token rpar, Token with, Token rowid)
        {
            return new OraRefConstraint(
                            ToAtom(tref, Keyword.Ref),
                            ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), id,
                            ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar),
                            ToAtom(with, Keyword.With),
                            ToAtom(rowid, Ast.Keyword.Rowid)
                    );
        }
        /// <summary>
        /// Mirrors CreateConstraintReferences but takes a full ANSI referential constraint
        /// definition, so the foreign key keeps the standard shape and only the state is
        /// Oracle-specific.
        /// </summary>
        protected virtual OraForeignKeyConstraint
            CreateForeignKeyConstraint(SqlConstraintNameDefinition constraintNameDefinition,
                                        SqlReferentialConstraintDefinition referentialConstraintDefinition,
                                        OraConstraintState constraintState)
        {

            return new OraForeignKeyConstraint(
                        constraintName: constraintNameDefinition,
                        referentialConstraint: referentialConstraintDefinition,
                        state: constraintState);
        }

        /// <summary>
        /// Row/column and compress choices go through dedicated converters instead of ToAtom
        /// because each token can be one of several keywords; a null rowColumn token gives a null
        /// keyword, since ToRowColumnKeyword returns null when no token is given.
        /// </summary>
        protected virtual OraTableCompression
            CreateTableCompression(Token rowColumn,
                                    Token store,
                                    Token compress,
                                    IList<OraTableCompressionOption> tableCompressionOptions)
        {
            // The options list is turned into a sequence with ToSeq before being stored.
            return new OraTableCompression(
                rowColumn:ToRowColumnKeyword(rowColumn),
                store: ToAtom(store, Ast.Keyword.Store),
                compressNoCompress: ToCompressNoCompressKeyword(compress),
                tableCompressionOptions: tableCompressionOptions.ToSeq());
        }

        /// <summary>
        /// Builds the FOR ... COMPRESS part of column compression; the compress keyword and the
        /// HIGH/LOW choice each go through their own converter because each token can be one of
        /// several words.
        /// </summary>
        protected virtual OraColumnCompressForType
            CreateColumnCompressForCompressKeywordClause(Token forToken,
                                                            Token forCompresskeyword,
                                                            Token highOrLow )
        {
            return new OraColumnCompressForType(
                For:ToAtom(forToken,AnsiSql.AST.Keyword.For),
                ForCompressKeywordCKeyword : ToForCompressKeyword(forCompresskeyword),
                HighOrLowKeyw: ToHighOrLowKeyword( highOrLow)
            );
        }

        /// <summary>
        /// Every token of NO ROW LEVEL LOCKING becomes its own atom; LOCKING is the only one taken
        /// from the Oracle keyword set.
        /// </summary>
        protected virtual OraColumnCompressRowLevelLocking
            CreateColumnCompressRowLevelLockingClause(Token no,
                                                        Token row,
                                                        Token level,
                                                        Token locking)
        {
            return new OraColumnCompressRowLevelLocking(
                            No:ToAtom(no,AnsiSql.AST.Keyword.No),
                            Row:ToAtom(row,AnsiSql.AST.Keyword.Row),
                            Level:ToAtom(level,AnsiSql.AST.Keyword.Level),
                            Locking:ToAtom(locking,Ast.Keyword.Locking));
        }

        /// <summary>
        /// One token that may read BASIC or ADVANCED; ToAdvancedOrBasicKeyword decides which kind
        /// it is.
        /// </summary>
        protected virtual OraTableCompressionBasicAdvanced
            CreateBasicAdvanced(Token abk)
        {
            return new OraTableCompressionBasicAdvanced(ToAdvancedOrBasicKeyword(abk));
        }
        /// <summary>
        /// Returns null for a missing token so callers such as CreateTableCompression can pass an
        /// optional ROW or COLUMN word straight through.
        /// </summary>
        protected virtual OraRowColumnKeyword ToRowColumnKeyword(Token token)
        {
            if (token != null)
            {
                // The type name of Ast.RowColumn serves as the lookup name, so the mapper finds
                // which RowColumn value the token text maps to.
                var kwname = typeof(Ast.RowColumn).Name;
                // This starting value is always replaced, because CreateAtomMetadata assigns
                // metaSym through its out parameter before the node is created.
                AtomMetadata metaSym = new AtomMetadata();
                var symTokRowColumn = mapper.GetKeyword<Ast.RowColumn>(token, kwname);
                // The node keeps the raw token text as well as the mapped kind, so the source
                // spelling is kept next to the meaning.
                return new OraRowColumnKeyword(text: token.val,
                                        kind: symTokRowColumn,
                                        md: ref CreateAtomMetadata(token, out metaSym));
            }
            return null;
        }
        /// <summary>
        /// The in-memory table clause is only the list of column items, turned into a sequence.
        /// </summary>
        protected virtual OraInmemoryTableClause CreateInmemoryTableClause(IList<OraInmemoryColumItem> cols)
            => new OraInmemoryTableClause(cols.ToSeq());
        /// <summary>
        /// The Choice already holds exactly one of INMEMORY attributes or NO INMEMORY; this wrapper
        /// only gives the pair a node of its own.
        /// </summary>
        protected virtual OraInmemoryOrNoInmemory
            CreateInmemoryOrNoInmemory(Choice<OraInmemoryAttributes, OraNoInmemory> inorno)
        {
            return new OraInmemoryOrNoInmemory(inorno);
        }

        /// <summary>
        /// The INMEMORY keyword and its options stay side by side; the options object is stored as
        /// passed.
        /// </summary>
        protected virtual OraInmemoryAttributes
            CreateInmemoryAttributes(Token inmemory,
                                        OraInmemoryAttributesOptions inmemoryAttributesOptions)
        {
            return new OraInmemoryAttributes(
                    inmemory: ToAtom(inmemory, Ast.Keyword.Inmemory),
                    inmemoryAttributesOptions: inmemoryAttributesOptions);
        }
        /// <summary>
        /// Both keywords of NO INMEMORY come from different sets: NO is ANSI, INMEMORY is
        /// Oracle-only.
        /// </summary>
        protected virtual OraNoInmemory  CreateNoInmemory(Token keyn, Token keyim)
        {
            return new OraNoInmemory(no: ToAtom(keyn,AnsiSql.AST.Keyword.No),
                                        inmemory:ToAtom(keyim,Ast.Keyword.Inmemory));
        }

        /// <summary>
        /// Links an INMEMORY or NO INMEMORY setting to the parenthesised column list it applies to;
        /// these items are what CreateInmemoryTableClause collects.
        /// </summary>
        protected virtual OraInmemoryColumItem
            CreateInmemoryColumnItem(OraInmemoryOrNoInmemory inmemoryOrNoInmemory,
                                        OraInmemoryColumns inmemoryColumns)
        {
            return new OraInmemoryColumItem(inMemoryOrNoInMemory: inmemoryOrNoInmemory,
                    columns: inmemoryColumns);
        }
        /// <summary>
        /// ToCommaSeq joins the column names with the comma tokens that separated them, so for (a,
        /// b, c) it gets three names and two commas.
        /// </summary>
        protected virtual OraInmemoryColumns
            CreateInmemoryColumns(Token lp, IList<SqlName> cols, IList<Token> comma, Token rp)
            => new OraInmemoryColumns(lpar: ToAtom(lp, Miberia.AnsiSql.AST.Punctuator.Lpar),
                                        columns: ToCommaSeq(cols, comma),
                                        rpar: ToAtom(rp, Miberia.AnsiSql.AST.Punctuator.Rpar));
        /// <summary>
        /// Wraps a standard column constraint with the Oracle constraint state that may follow it.
        /// </summary>
        protected virtual OraColumnInlineConstraint
            CreateInlineConstraint(SqlColumnConstraint columnConstraint, OraConstraintState constraintState)
        {
            return new OraColumnInlineConstraint(columnConstraint: columnConstraint, state: constraintState);
        }

        /// <summary>
        /// The precheck token is converted by ToOraPrecheckOrNoPrecheckKeyword, which chooses
        /// between PRECHECK and NOPRECHECK from the token.
        /// </summary>
        protected virtual OraColumnOutOfLineConstraint
            CreateOutOflineConstraint(SqlTableConstraintDefinition tableConstraintDefinition,
                                OraConstraintState constraintState,
                                Token precheckState)
        {
            return new OraColumnOutOfLineConstraint(
                constraint: tableConstraintDefinition,
                state: constraintState,
                prechekOrNoPrecheck: ToOraPrecheckOrNoPrecheckKeyword(precheckState));
        }

        /// <summary>
        /// SUPPLEMENTAL LOG is followed by either a log group or an id-key clause. The log group
        /// wins when it is non-null; otherwise the id-key clause is used, even if it is null too.
        /// </summary>
        protected virtual OraSupplementalLoggingProps
                    CreateOraSupplementalLoggingProps(Token spp,
                                                    Token lg,
                                                    OraSupplementalLogGrpClause slgc,
                                                    OraSupplementalIdKeyClause sikc)
        {
            // The cast of the first branch to the Choice type gives the conditional expression one
            // result type, so sikc in the other branch converts to the same Choice.
            return new OraSupplementalLoggingProps(
                        supplemental: ToAtom(spp, Miberia.Ora.Sql.Ast.Keyword.Supplemental),
                        log: ToAtom(lg, AnsiSql.AST.Keyword.Log),
                        supplementalLogDescription:slgc!=null? (Choice<OraSupplementalLogGrpClause, OraSupplementalIdKeyClause>)slgc: sikc);
        }
        /// <summary>
        /// Builds GROUP name (columns) [ALWAYS]. The column items come from CreateColumnNoLog and
        /// are paired with their commas; ALWAYS is turned into an atom like the other tokens
        /// whether or not it was present.
        /// </summary>
        protected virtual OraSupplementalLogGrpClause
                    CreateSupplementalLogGrpClause(Token group,
                                                    SqlName name,
                                                    Token lpar,
                                                    IList<OraColumnNoLog> columnNoLogs,
                                                    IList<Token> commas,
                                                    Token rpar,
                                                    Token always)
        {
            return new OraSupplementalLogGrpClause(
                        group: ToAtom(group, AnsiSql.AST.Keyword.Group),
                        groupName: name,
                        lpar: ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                        columnsSequence: ToCommaSeq(columnNoLogs, commas),
                        rpar: ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar),
                        always: ToAtom(always, Keyword.Always));
        }

        /// <summary>
        /// Returned as the base SqlUniqueSpecification so that UNIQUE INDEX and SYSTEM GENERATED
        /// can be passed to the same parameter of CreateOidClause and
        /// CreateAllPrimaryUniqueForeignItem.
        /// </summary>
        protected virtual SqlUniqueSpecification
            CreateUniqueIndexSpecification(Token unique, Token index)
        {
            return new OraUniqueIndex(ToAtom(unique, AnsiSql.AST.Keyword.Unique),
                                        ToAtom(index, AnsiSql.AST.Keyword.Index));
        }

        /// <summary>
        /// The alternative to UNIQUE INDEX: SYSTEM GENERATED, where only GENERATED comes through
        /// the Keyword alias.
        /// </summary>
        protected virtual SqlUniqueSpecification
            CreateSystemGeneratedSpecification(Token tksys, Token tkgen)
        {
            return new OraSystemGenerated(ToAtom(tksys, AnsiSql.AST.Keyword.System)
                                            , ToAtom(tkgen, Keyword.Generated));
        }
        /// <summary>
        /// OBJECT IDENTIFIER IS followed by a unique specification made by one of the two factories
        /// above.
        /// </summary>
        protected virtual OraOidClause
            CreateOidClause(Token tkobj, Token tkiden, Token tkis, SqlUniqueSpecification us)
        {
            return new OraOidClause(ToAtom(tkobj, AnsiSql.AST.Keyword.Object),
                                        ToAtom(tkiden, Miberia.Ora.Sql.Ast.Keyword.Identifier),
                                        ToAtom(tkis, AnsiSql.AST.Keyword.Is),
                                        us);
        }

        /// <summary>
        /// The OIDINDEX items are stored as a plain sequence; unlike other lists in this file, no
        /// comma tokens are passed.
        /// </summary>
        protected virtual OraOidIndexClause
            CreateOidIndexClause(Token tkoi, SqlName indexname, Token lpar, IList<SqlClause> items, Token rpar)
        {
            return new OraOidIndexClause(ToAtom(tkoi, Ast.Keyword.Oidindex),
                                    indexname,
                                    ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                                    items.ToSeq(),
                                    ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        /// <summary>
        /// Pairs the XMLTYPE keyword with its storage description, which is stored unchanged.
        /// </summary>
        protected virtual OraXmlTypeWithStorage
            CreateXmlTypeWithStorage(Token xmlt, OraXMLTypeStorage xmlts)
        {
            return new OraXmlTypeWithStorage(ToAtom(xmlt, Ast.Keyword.XMLType),
                                    xmlts);
        }

        /// <summary>
        /// Assembles OF type, the element list and the optional commit, OID, OID-index and property
        /// clauses in source order; only OF is converted here, every other argument is already a
        /// node.
        /// </summary>
        protected virtual OraObjectTable
            CreateObjectTable(
                    Token of,
                    SqlName objectType,
                    SqlTableElementList tel,
                    OraTableOnCommitRows ocr,
                    OraOidClause oc,
                    OraOidIndexClause oic,
                    OraPhysicalAndTableProperties pandtp
            )
        {
            return new OraObjectTable(ToAtom(of, AnsiSql.AST.Keyword.Of),
                                        objectType,
                                        tel,
                                        ocr,
                                        oc,
                                        oic,
                                        pandtp);
        }

        /// <summary>
        /// Like CreateObjectTable, but OF XMLTYPE also carries storage, schema and virtual-column
        /// parts; named arguments keep the many same-shaped parameters in their constructor slots.
        /// </summary>
        protected virtual OraXmlTypeTable
            CreateXmlTypeTableTable(Token of,
                                        Token xmlt,
                                        SqlTableElementList tel,
                                        OraXmlTypeWithStorage xmlws,
                                        OraXMLSchemaSpec xmlschemaspec,
                                        OraXMLTypeVirtualColumns xmltvc,
                                        OraTableOnCommitRows ocr,
                                        OraOidClause oc,
                                        OraOidIndexClause oic,
                                        OraPhysicalAndTableProperties pandtp)
        {
            return new OraXmlTypeTable(
                                        of: ToAtom(of, AnsiSql.AST.Keyword.Of),
                                        xMLType: ToAtom(xmlt,Ast.Keyword.XMLType),
                                        objectProperties: tel,
                                        xmlTypeWithStorage:xmlws,
                                        xmlSchemaSpec:xmlschemaspec,
                                        virtualColumns: xmltvc,
                                        commitRows:ocr,
                                        oidClause: oc,
                                        oidIndexClause: oic,
                                        physicalAndTableProperty: pandtp);
        }
        /// <summary>
        /// One column of a supplemental log group, with an optional NO LOG marker built from two
        /// ANSI keywords.
        /// </summary>
        protected virtual OraColumnNoLog
            CreateColumnNoLog(SqlName name, Token no, Token log)
        {
            return new OraColumnNoLog(
                            columnName: name,
                            no: ToAtom(no, AnsiSql.AST.Keyword.No),
                            log: ToAtom(log, AnsiSql.AST.Keyword.Log));

        }
        /// <summary>
        /// Builds DATA (items) COLUMNS; each item is built by CreateAllPrimaryUniqueForeignItem and
        /// joined with its separating commas.
        /// </summary>
        protected virtual OraSupplementalIdKeyClause
            CreateSupplementalIdKeyClause(Token dt, Token lpar, IList<OraAllPrimaryUniqueForeignItem> items,
                IList<Token> commas, Token rpar, Token clm)
        {

            var supp = new OraSupplementalIdKeyClause(
                            data: ToAtom(dt, AnsiSql.AST.Keyword.Data),
                            lpar: ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                            supplementalIdKey: ToCommaSeq(items, commas),
                            rpar: ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar),
                            columns: ToAtom(clm, AnsiSql.AST.Keyword.Columns));

            return supp;
        }

        /// <summary>
        /// Picks exactly one choice by precedence: the ALL keyword if its token is present,
        /// otherwise the unique specification if non-null, otherwise the foreign key. For example,
        /// with ak null and both us and fk set, the item holds us.
        /// </summary>
        protected virtual OraAllPrimaryUniqueForeignItem
            CreateAllPrimaryUniqueForeignItem(Token ak, SqlUniqueSpecification us, OraForeignKey fk)
        {
            return new OraAllPrimaryUniqueForeignItem(
                            ak != null ? (Choice<SqlKeyword, SqlUniqueSpecification, OraForeignKey>)ToAtom(ak, AnsiSql.AST.Keyword.All) :
                            (us != null ? (Choice<SqlKeyword, SqlUniqueSpecification, OraForeignKey>)us : fk));
        }

        /// <summary>
        /// FOREIGN KEY as its own node, so it can be one of the three choices of a supplemental
        /// id-key item.
        /// </summary>
        protected virtual OraForeignKey
            CreateForeignKey(Token fr, Token kk)
        {
            return new OraForeignKey(ToAtom(fr, AnsiSql.AST.Keyword.Foreign),
                                        ToAtom(kk, AnsiSql.AST.Keyword.Key));
        }

        /// <summary>
        /// The value after CELL_FLASH_CACHE is one of several words, so ToKeepNoneDefaultKeyword
        /// works out which one it is instead of ToAtom.
        /// </summary>
        protected virtual OraCellFlashCache CreateCellFlashCache(Token cell, Token tdefault)
            => new OraCellFlashCache(ToAtom(cell, Ast.Keyword.Cell_Flash_Cache),
                                        ToKeepNoneDefaultKeyword(tdefault));
        /// <summary>
        /// EVALUATE USING followed by an edition option; the same option type is also accepted by
        /// CreateUnusableBefore.
        /// </summary>
        protected virtual OraEvaluationEditionClause CreateEvaluationEditionClause(Token evaluate,
                    Token usingToken,
                    OraEvaluationEditionOption evaluationEditionOption)
            => new OraEvaluationEditionClause(
                ToAtom(evaluate, Miberia.Ora.Sql.Ast.Keyword.Evaluate),
                ToAtom(usingToken, AnsiSql.AST.Keyword.Using),
                evaluationEditionOption);
        /// <summary>
        /// CURRENT EDITION, where CURRENT is ANSI and EDITION is from the Oracle keyword set.
        /// </summary>
        protected virtual OraCurrentEdition CreateCurrentEdition(Token current, Token edition)
            => new OraCurrentEdition(ToAtom(current, AnsiSql.AST.Keyword.Current),
                ToAtom(edition, Ast.Keyword.Edition));
        /// <summary>
        /// NULL EDITION, built like CURRENT EDITION.
        /// </summary>
        protected virtual OraNullEdition CreateNullEdition(Token nullToken, Token edition)
            => new OraNullEdition(ToAtom(nullToken, AnsiSql.AST.Keyword.Null),
                    ToAtom(edition, Ast.Keyword.Edition));
        /// <summary>
        /// EDITION followed by a name.
        /// </summary>
        protected virtual OraNamedEdition CreateNamedEdition(Token edition, SqlName name)
            => new OraNamedEdition(ToAtom(edition, Ast.Keyword.Edition), name);


        /// <summary>
        /// Holds an UNUSABLE BEFORE part and an UNUSABLE BEGINNING WITH part; neither is checked
        /// for null.
        /// </summary>
        protected virtual OraUnusableEditionsClause CreateUnusableEditionsClause(OraUnusableBefore unusableBefore,
                    OraUnusableBeginningWith unusableBeginningWith)
            => new OraUnusableEditionsClause(
                    unusableBefore:unusableBefore,
                    unusableBeginningWith: unusableBeginningWith);

        /// <summary>
        /// UNUSABLE BEFORE takes the same edition option type as the evaluation clause.
        /// </summary>
        protected virtual OraUnusableBefore CreateUnusableBefore(Token unusable, Token before, OraEvaluationEditionOption option)
            => new OraUnusableBefore(
                    ToAtom(unusable, Ast.Keyword.Unusable),
                    ToAtom(before, AnsiSql.AST.Keyword.Before),
                    option);
    }
}
