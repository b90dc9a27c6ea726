/*
 * Turns scanner tokens and already-built child nodes into Oracle syntax-tree nodes for OraParser.
 * Two kinds of helper appear here. The To...Keyword converters take an optional token, name an
 * enum type and ask the shared mapper to resolve the token against it. They wrap the result with
 * the token text and metadata, and return null when the token is absent. The Create... factories
 * turn fixed tokens into atoms through ToAtom, run variable keywords through those converters and
 * assemble the pieces into clause nodes. Child nodes must therefore be built before the factory
 * that receives them is called.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Zenletia.Matchine.Runtime;
using SqlName=Miberia.AnsiSql.AST.SqlName; 
using Keyword=Miberia.AnsiSql.AST.Keyword;
using OraKeyword=Miberia.Ora.Sql.Ast.Keyword;
using OraSql=Miberia.Ora.Sql;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Zenletia.Common.AST;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;


namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Each of the three tokens becomes an atom with a fixed keyword kind, whatever its
        /// spelling. The option node is stored unchanged as the fourth child.
        /// </summary>
        protected virtual OraUnusableBeginningWith CreateUnusableBeginningWith(Token unusable, Token beginning, Token with, OraEvaluationEditionOption option)
        {
            return new OraUnusableBeginningWith(this.ToAtom(unusable, OraKeyword.Unusable), this.ToAtom(beginning, OraKeyword.Beginning), this.ToAtom(with, Keyword.With), option);
        }




        /// <summary>
        /// A variable keyword token becomes a typed keyword node, here COMPRESS or NOCOMPRESS.
        /// mapper.GetKeyword receives the token and the enum's simple type name and resolves it to
        /// a CompressNoCompress value. The node keeps the raw token.val, that enum value and the
        /// metadata. Passing CreateAtomMetadata with ref compiles only because that method returns
        /// by reference, so the node gets a reference to the metadata rather than a temporary copy.
        /// </summary>
        protected virtual OraCompressNoCompressKeyword ToCompressNoCompressKeyword(Token token)
        {
            if(token != null)
            {
                // Type.Name is the bare type name without namespace, so EnumType here is the
                // string "CompressNoCompress".
                string EnumType = typeof(OraSql.Ast.CompressNoCompress).Name;
                return new OraCompressNoCompressKeyword (
                                                        token.val,
                                                        mapper.GetKeyword<OraSql.Ast.CompressNoCompress>(token, EnumType),
                                                        ref this.CreateAtomMetadata(token)
                                                    );
            }
            // A missing optional keyword yields a null child instead of an empty node. Callers can
            // pass an absent token straight through.
            return null;
        }
        /// <summary>
        /// Follows the same converter pattern, resolving the token against DropPreserve. EnumType
        /// is "DropPreserve".
        /// </summary>
        protected virtual OraDropPreserveKeyword ToDropPreserveKeyword(Token token)
        {
            if(token != null)
            {
                string EnumType = typeof(OraSql.Ast.DropPreserve).Name;
                return new OraDropPreserveKeyword (
                                                        token.val,
                                                        mapper.GetKeyword<OraSql.Ast.DropPreserve>(token, EnumType),
                                                        ref this.CreateAtomMetadata(token)
                                                    );
            }
            return null;
        }


        /// <summary>
        /// Resolves against the ReadWrite enum, with EnumType "ReadWrite". A null token returns
        /// null.
        /// </summary>
        protected virtual OraReadWriteKeyword ToReadWriteKeyword(Token token)
        {
            if(token != null)
            {
                string EnumType = typeof(OraSql.Ast.ReadWrite).Name;
                return new OraReadWriteKeyword (
                                                        token.val,
                                                        mapper.GetKeyword<OraSql.Ast.ReadWrite>(token, EnumType),
                                                        ref this.CreateAtomMetadata(token)
                                                    );
            }
            return null;
        }

        /// <summary>
        /// Resolves against DataNoneMetadata and wraps the result in OraDataNoneMetadataKeyword.
        /// </summary>
        protected virtual OraDataNoneMetadataKeyword ToDataNoneMetadataKeyword(Token token)
        {
            if(token != null)
            {
                string EnumType = typeof(OraSql.Ast.DataNoneMetadata).Name;
                return new OraDataNoneMetadataKeyword (
                                                        token.val,
                                                        mapper.GetKeyword<OraSql.Ast.DataNoneMetadata>(token, EnumType),
                                                        ref this.CreateAtomMetadata(token)
                                                    );
            }
            return null;
        }

        /// <summary>
        /// In this converter the enum itself carries the Keyword suffix. EnumType is therefore
        /// "TableScopeKeyword", not "TableScope".
        /// </summary>
        protected virtual OraTableScopeKeyword ToTableScopeKeyword(Token token)
        {
            if(token != null)
            {
                string EnumType = typeof(OraSql.Ast.TableScopeKeyword).Name;
                return new OraTableScopeKeyword (
                                                        token.val,
                                                        mapper.GetKeyword<OraSql.Ast.TableScopeKeyword>(token, EnumType),
                                                        ref this.CreateAtomMetadata(token)
                                                    );
            }
            return null;
        }

        /// <summary>
        /// Resolves the token against ValidateNoValidate, so both spellings share one node type and
        /// differ only by enum value.
        /// </summary>
        protected virtual OraValidateNoValidateKeyword ToValidateNoValidateKeyword(Token token)
        {
            if(token != null)
            {
                string EnumType = typeof(OraSql.Ast.ValidateNoValidate).Name;
                return new OraValidateNoValidateKeyword (
                                                        token.val,
                                                        mapper.GetKeyword<OraSql.Ast.ValidateNoValidate>(token, EnumType),
                                                        ref this.CreateAtomMetadata(token)
                                                    );
            }
            return null;
        }

        /// <summary>
        /// Resolves against AdvancedOrBasic. A null token gives null.
        /// </summary>
        protected virtual OraAdvancedOrBasicKeyword ToAdvancedOrBasicKeyword(Token token)
        {
            if(token != null)
            {
                string EnumType = typeof(OraSql.Ast.AdvancedOrBasic).Name;
                return new OraAdvancedOrBasicKeyword (
                                                        token.val,
                                                        mapper.GetKeyword<OraSql.Ast.AdvancedOrBasic>(token, EnumType),
                                                        ref this.CreateAtomMetadata(token)
                                                    );
            }
            return null;
        }

        /// <summary>
        /// As with the table scope converter, the enum name includes the suffix, so the mapper
        /// receives "ForCompressKeyword".
        /// </summary>
        protected virtual OraForCompressKeyword ToForCompressKeyword(Token token)
        {
            if(token != null)
            {
                string EnumType = typeof(OraSql.Ast.ForCompressKeyword).Name;
                return new OraForCompressKeyword (
                                                        token.val,
                                                        mapper.GetKeyword<OraSql.Ast.ForCompressKeyword>(token, EnumType),
                                                        ref this.CreateAtomMetadata(token)
                                                    );
            }
            return null;
        }
        
        /// <summary>
        /// Resolves against HighOrLow and wraps the result in OraHighOrLowKeyword.
        /// </summary>
        protected virtual OraHighOrLowKeyword ToHighOrLowKeyword(Token token)
        {
            if(token != null)
            {
                string EnumType = typeof(OraSql.Ast.HighOrLow).Name;
                return new OraHighOrLowKeyword (
                                                        token.val,
                                                        mapper.GetKeyword<OraSql.Ast.HighOrLow>(token, EnumType),
                                                        ref this.CreateAtomMetadata(token)
                                                    );
            }
            return null;
        }

        /// <summary>
        /// The method name, the node type and the enum are all spelled differently. The name handed
        /// to the mapper comes from typeof, so it is exactly "ImmediateOrDeffered", and renaming
        /// that enum changes the string passed.
        /// </summary>
        protected virtual OraImmediateOrDeferredKeyword ToInmediateOrDeferredKeyword(Token token)
        {
            if(token != null)
            {
                string EnumType = typeof(OraSql.Ast.ImmediateOrDeffered).Name;
                return new OraImmediateOrDeferredKeyword (
                                                        token.val,
                                                        mapper.GetKeyword<OraSql.Ast.ImmediateOrDeffered>(token, EnumType),
                                                        ref this.CreateAtomMetadata(token)
                                                    );
            }
            return null;
        }

        /// <summary>
        /// Resolves against PhysicalAttributeType. The node keeps the original token text next to
        /// the resolved value.
        /// </summary>
        protected virtual OraPhysicalAttributeTypeKeyword ToPhysicalAttributeTypeKeyword(Token token)
        {
            if(token != null)
            {
                string EnumType = typeof(OraSql.Ast.PhysicalAttributeType).Name;
                return new OraPhysicalAttributeTypeKeyword (
                                                        token.val,
                                                        mapper.GetKeyword<OraSql.Ast.PhysicalAttributeType>(token, EnumType),
                                                        ref this.CreateAtomMetadata(token)
                                                    );
            }
            return null;
        }

        /// <summary>
        /// Here too the enum has the Keyword suffix, so EnumType is "SizeClauseKeyword".
        /// </summary>
        protected virtual OraSizeClauseKeyword ToSizeClauseKeyword(Token token)
        {
            if(token != null)
            {
                string EnumType = typeof(OraSql.Ast.SizeClauseKeyword).Name;
                return new OraSizeClauseKeyword (
                                                        token.val,
                                                        mapper.GetKeyword<OraSql.Ast.SizeClauseKeyword>(token, EnumType),
                                                        ref this.CreateAtomMetadata(token)
                                                    );
            }
            return null;
        }

        /// <summary>
        /// Resolves against KeepNoneDefault. A null token returns null.
        /// </summary>
        protected virtual OraKeepNoneDefaultKeyword ToKeepNoneDefaultKeyword(Token token)
        {
            if(token != null)
            {
                string EnumType = typeof(OraSql.Ast.KeepNoneDefault).Name;
                return new OraKeepNoneDefaultKeyword (
                                                        token.val,
                                                        mapper.GetKeyword<OraSql.Ast.KeepNoneDefault>(token, EnumType),
                                                        ref this.CreateAtomMetadata(token)
                                                    );
            }
            return null;
        }

        /// <summary>
        /// Resolves against VisibleOrInvisible, so either spelling yields an
        /// OraVisibleOrInvisibleKeyword.
        /// </summary>
        protected virtual OraVisibleOrInvisibleKeyword ToVisibleOrInvisibleKeyword(Token token)
        {
            if(token != null)
            {
                string EnumType = typeof(OraSql.Ast.VisibleOrInvisible).Name;
                return new OraVisibleOrInvisibleKeyword (
                                                        token.val,
                                                        mapper.GetKeyword<OraSql.Ast.VisibleOrInvisible>(token, EnumType),
                                                        ref this.CreateAtomMetadata(token)
                                                    );
            }
            return null;
        }

        /// <summary>
        /// Resolves against KeepRecycleDefault and wraps the result in
        /// OraKeepRecycleDefaultKeyword.
        /// </summary>
        protected virtual OraKeepRecycleDefaultKeyword ToKeepRecycleDefaultKeyword(Token token)
        {
            if(token != null)
            {
                string EnumType = typeof(OraSql.Ast.KeepRecycleDefault).Name;
                return new OraKeepRecycleDefaultKeyword (
                                                        token.val,
                                                        mapper.GetKeyword<OraSql.Ast.KeepRecycleDefault>(token, EnumType),
                                                        ref this.CreateAtomMetadata(token)
                                                    );
            }
            return null;
        }

        /// <summary>
        /// The node is named PartialOrFull but the enum is PartialFull, so the mapper receives
        /// "PartialFull".
        /// </summary>
        protected virtual OraPartialOrFullKeyword ToPartialOrFullKeyword(Token token)
        {
            if(token != null)
            {
                string EnumType = typeof(OraSql.Ast.PartialFull).Name;
                return new OraPartialOrFullKeyword (
                                                        token.val,
                                                        mapper.GetKeyword<OraSql.Ast.PartialFull>(token, EnumType),
                                                        ref this.CreateAtomMetadata(token)
                                                    );
            }
            return null;
        }

        /// <summary>
        /// The enum is SortNoSort, giving EnumType "SortNoSort", while the node type is
        /// OraSortOrNoSortKeyword.
        /// </summary>
        protected virtual OraSortOrNoSortKeyword ToSortOrNoSortKeyword(Token token)
        {
            if(token != null)
            {
                string EnumType = typeof(OraSql.Ast.SortNoSort).Name;
                return new OraSortOrNoSortKeyword (
                                                        token.val,
                                                        mapper.GetKeyword<OraSql.Ast.SortNoSort>(token, EnumType),
                                                        ref this.CreateAtomMetadata(token)
                                                    );
            }
            return null;
        }

        



        /// <summary>
        /// The SHARING token and the assignment token become fixed atoms, the second typed as
        /// Operator.Equal. The value token instead goes through ToMetadataNoneKeyword, so its kind
        /// comes from that converter rather than a fixed keyword.
        /// </summary>
        protected virtual OraPlSharingClause CreatePlSharingClause(Token tksharing, Token tkassign, Token tk)
        {
            return new OraPlSharingClause(this.ToAtom(tksharing, OraKeyword.Sharing), 
                                          this.ToAtom(tkassign, Miberia.AnsiSql.AST.Operator.Equal), 
                                          this.ToMetadataNoneKeyword(tk));
        }

        /// <summary>
        /// Wraps an already-built collation clause in the PL variant without changing it.
        /// </summary>
        protected virtual OraPlDefaultCollationClause CreatePlDefaultCollationClause(OraDefaultCollationClause cs)
        {
            return new OraPlDefaultCollationClause(cs);
        }

        /// <summary>
        /// The unit-kind token is converted by ToUnitKindKeyword. The unit name arrives already
        /// built as a SqlName and is stored as given.
        /// </summary>
        protected virtual OraPlAccessor CreatePlAccessor(Token tkunitkind, SqlName tkunitName)
        {
            return new OraPlAccessor(
                                       this.ToUnitKindKeyword(tkunitkind), 
                                      tkunitName);
        }

        /// <summary>
        /// AUTHID is a fixed atom, while the following token is converted by
        /// ToOraCurrentUserDefinerKeyword, so the chosen alternative is kept as a keyword value.
        /// </summary>
        protected virtual OraPlInvokerRightsClause CreatePlInvokerRightsClause(Token tkauthid, Token tk)
        {
            return new OraPlInvokerRightsClause(this.ToAtom(tkauthid, OraKeyword.Authid), this.ToOraCurrentUserDefinerKeyword(tk));
        }

        /// <summary>
        /// The accessor nodes and the comma tokens that separated them are merged by ToCommaSeq
        /// into one sequence. The separators are kept alongside the items, inside the parenthesis
        /// atoms.
        /// </summary>
        protected virtual OraPlAccessibleByClause CreateOraPlAccessibleByClause(Token tkaccessible, Token tkby, Token tklpar, IList<OraPlAccessor> cd, IList<Token> commas, Token tkrpar)
        {
            return new OraPlAccessibleByClause(this.ToAtom(tkaccessible, OraKeyword.Accessible), 
                                               this.ToAtom(tkby, Keyword.By),
                                               this.ToAtom(tklpar,Miberia.AnsiSql.AST.Punctuator.Lpar), 
                                               this.ToCommaSeq<OraPlAccessor>(cd,commas), 
                                               this.ToAtom(tkrpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        /// <summary>
        /// The SQL_MACRO token becomes a fixed atom. The macro type node, built by
        /// CreateSqlMacroType, is passed through as is.
        /// </summary>
        protected virtual OraPlSqlMacroClause CreatePlSqlMacroClause(Token sqlMacro, OraSqlMacroType macroType)
        {
            return new OraPlSqlMacroClause(this.ToAtom(sqlMacro, OraKeyword.Sql_macro), macroType);
        }


        /// <summary>
        /// Builds the parenthesised macro type. Both parentheses and the TYPE word are fixed atoms,
        /// and the annotation token is typed as Operator.NamedAnnotation. The scalar or table token
        /// goes through ToScalarTableKeyword so that the choice survives as a value.
        /// </summary>
        protected virtual OraSqlMacroType CreateSqlMacroType(Token lpar, Token type, Token annotation, Token scalarTable, Token rpar)
        {
            return new OraSqlMacroType(this.ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), 
                                               this.ToAtom(type, Keyword.Type), 
                                               this.ToAtom(annotation, Miberia.AnsiSql.AST.Operator.NamedAnnotation), 
                                               this.ToScalarTableKeyword(scalarTable), 
                                               this.ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        /// <summary>
        /// The statement list is turned into a sequence node. The exception handler section and the
        /// trailing name are stored as already built, and the closing token is typed as
        /// Keyword.End_.
        /// </summary>
        protected virtual OraPlBody CreatePlProcedureBody(Token tkbegin, IList<ISqlStatement> stat, SqlExceptionHandlerSection ehc, Token tkend, SqlName tkname)
        {
            return new OraPlBody(this.ToAtom(tkbegin, Keyword.Begin), stat.ToSeq(), ehc, 
                                        this.ToAtom(tkend, Keyword.End_), tkname);
        }

        /// <summary>
        /// Pairs a declare section with the body built by CreatePlProcedureBody, both already
        /// built.
        /// </summary>
        protected virtual OraPlProcedureDeclareSectionBody CreatePlProcedureDeclareSectionBody(SqlStat ds, OraPlBody pb)
        {
            return new OraPlProcedureDeclareSectionBody(ds, pb);
        }

        /// <summary>
        /// The IS or AS token goes through ToOraIsAsKeyword instead of ToAtom, so the node records
        /// which of the two words was written. The built node is an OraPlRoutineBody.
        /// </summary>
        protected virtual OraPlRoutineBody CreatePlProceduralBody(Token tkIsAs, OraPlProceduralSourceBody sb)
        {
            return new OraPlRoutineBody(this.ToOraIsAsKeyword(tkIsAs), sb);
        }

        /// <summary>
        /// Attaches the terminating semicolon atom to a finished statement.
        /// </summary>
        protected virtual OraStat CreateLanguageStatement(ISqlStatement stat, Token scolon)
        {
            return new OraStat(stat, this.ToAtom(scolon, Punctuator.Semicolon));
        }

        /// <summary>
        /// Combines the declare statement and the body into a block node. Both children must
        /// already exist.
        /// </summary>
        protected virtual OraPlSqlBlock CreatePlSqlBlock(SqlDeclareStatement ds, OraPlBody body)
        {
            return new OraPlSqlBlock(ds, body);
        }



        /// <summary>
        /// Has no access modifier, so it is private and not overridable. The explicit cast gives
        /// the conditional the type Choice, and vr converts to it in the other branch. If ls is
        /// non-null it wins even when vr is also set. If ls is null the Choice holds vr, and if
        /// both are null it is built from a null vr.
        /// </summary>
        OraVarrayLobStorage CreateVarrayOrLobStorage(OraLobStorageClause ls, OraVarrayColProperties vr, OraLobPartitionStorage ps)
        {
            return new OraVarrayLobStorage(( ls != null)? (Choice<OraLobStorageClause, OraVarrayColProperties>)ls : vr,ps);
        }

        /// <summary>
        /// Nine pieces map one to one onto the node. Fixed words become atoms, with the AS token
        /// typed as Keyword.Aas. The optional SECUREFILE/BASICFILE token goes through
        /// ToSecureBasicFileKeyword, which yields null when it is absent. The column list, name and
        /// parameters pass through.
        /// </summary>
        OraLobStorageClause CreateLobStorageClause(Token lob, Token lpar, SqlNameList lst, Token rpar, Token st, Token aas, Token sbf, SqlName id, OraLobStorageParameters prms)
        {
            return new OraLobStorageClause(this.ToAtom(lob, OraKeyword.Lob),
                                           this.ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                                           lst,
                                           this.ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar),
                                           this.ToAtom(st, OraKeyword.Store),
                                           this.ToAtom(aas, Keyword.Aas),
                                           this.ToSecureBasicFileKeyword(sbf),
                                           id,
                                           prms);
        }

        OraLobStorageParameters CreateLobStorageParameters(Token lpar, OraStorageClause sc, OraLobParameterOrTablespaceSeq sq, Token rpar)
        {
            // Uses the same Choice pattern as the varray factory. A non-null storage clause is
            // preferred over the parameter sequence, and the parenthesis atoms surround whichever
            // is chosen.
            return new OraLobStorageParameters(this.ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), sc != null ? (Choice<OraStorageClause, OraLobParameterOrTablespaceSeq>)sc : sq, this.ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        /// <summary>
        /// Wraps the list of LOB parameter or tablespace items into a sequence node in the order
        /// given.
        /// </summary>
        OraLobParameterOrTablespaceSeq CreateLobParameterOrTablespaceSeq(IList<OraLobParameterOrTablespace> lobParameterOrTablespaces)
        {
            return new OraLobParameterOrTablespaceSeq(lobParameterOrTablespaces.ToSeq());
        }

        /// <summary>
        /// Stores the already-chosen tablespace or LOB parameters alternative together with its
        /// optional storage clause.
        /// </summary>
        OraLobParameterOrTablespace CreateLobParameterOrTablespace(Choice<OraTablespaceClause, OraLobParameters> TablespaceOrLobParameters, OraStorageClause storageClause)
        {
            return new OraLobParameterOrTablespace(TablespaceOrLobParameters, storageClause);
        }

        OraPhysicalAndTableProperties CreatePhysicalAndTableProperties(OraStartingPhysicalProperty startingPhysicalProperty, IList<SqlClause> clauses, OraForExchangeOrSubquery exsub)
        {
            // A null clause list, or a ToSeq result of null, is replaced by a new empty Sequence
            // just below. The node therefore always holds a sequence object, and when clauses is
            // null it holds an empty one.
            Sequence<SqlClause> clauseSeq = clauses != null ? clauses.ToSeq() : null;
            if (clauseSeq == null)
            {
                clauseSeq = new Sequence<SqlClause>();
            }
            return new OraPhysicalAndTableProperties(startingPhysicalProperty, clauseSeq, exsub);
        }

        /// <summary>
        /// The whole clause is a single keyword, so the node only wraps the result of
        /// ToCacheNoCacheKeyword.
        /// </summary>
        protected virtual OraCacheNoCacheClause CreateCacheNoCacheClause(Token keyword)
        {
            return new OraCacheNoCacheClause(this.ToCacheNoCacheKeyword(keyword)
                                         );
        }

        /// <summary>
        /// Delegates to ToRowDependenciesKeyword, whose name differs from the clause, so the
        /// keyword resolves against RowNoRowDependencies.
        /// </summary>
        protected virtual OraRowNoRowDependenciesClause CreateRowNoRowDependenciesClause(Token keyword)
        {
            return new OraRowNoRowDependenciesClause(this.ToRowDependenciesKeyword(keyword)
                                         );
        }

        /// <summary>
        /// Wraps the keyword from ToMonitoringNoMonitoringKeyword in a single-child clause.
        /// </summary>
        protected virtual OraMonitoringNoMonitoringClause CreateMonitoringNoMonitoringClause(Token keyword)
        {
            return new OraMonitoringNoMonitoringClause(this.ToMonitoringNoMonitoringKeyword(keyword)
                                         );
        }

        /// <summary>
        /// Both words are fixed, ROW as a standard keyword and ARCHIVAL as an Oracle keyword, so no
        /// mapper lookup is needed.
        /// </summary>
        protected virtual OraRowArchival CreateRowArchival(Token row, Token archival)
        {
            return new OraRowArchival(this.ToAtom(row, Keyword.Row), 
                                      this.ToAtom(archival, OraKeyword.Archival)
                                     );
        }


        /// <summary>
        /// CreateLobStorageClause uses this converter for its optional file-kind token. It resolves
        /// against SecureBasicFile and returns null when that token is absent.
        /// </summary>
        protected virtual OraSecureBasicFileKeyword ToSecureBasicFileKeyword(Token token)
        {
            if(token != null)
            {
                string EnumType = typeof(OraSql.Ast.SecureBasicFile).Name;
                return new OraSecureBasicFileKeyword (
                                                        token.val,
                                                        mapper.GetKeyword<OraSql.Ast.SecureBasicFile>(token, EnumType),
                                                        ref this.CreateAtomMetadata(token)
                                                    );
            }
            return null;
        }





        /// <summary>
        /// Serves CreateRowNoRowDependenciesClause. EnumType is "RowNoRowDependencies", even though
        /// the method name drops the negative form.
        /// </summary>
        protected virtual OraRowNoRowDependenciesKeyword ToRowDependenciesKeyword(Token token)
        {
            if(token != null)
            {
                string EnumType = typeof(OraSql.Ast.RowNoRowDependencies).Name;
                return new OraRowNoRowDependenciesKeyword (
                                                        token.val,
                                                        mapper.GetKeyword<OraSql.Ast.RowNoRowDependencies>(token, EnumType),
                                                        ref this.CreateAtomMetadata(token)
                                                    );
            }
            return null;
        }





        /// <summary>
        /// Serves CreateMonitoringNoMonitoringClause and resolves against MonitoringNoMonitoring,
        /// giving null for a null token.
        /// </summary>
        protected virtual OraMonitoringNoMonitoringKeyword ToMonitoringNoMonitoringKeyword(Token token)
        {
            if(token != null)
            {
                string EnumType = typeof(OraSql.Ast.MonitoringNoMonitoring).Name;
                return new OraMonitoringNoMonitoringKeyword (
                                                        token.val,
                                                        mapper.GetKeyword<OraSql.Ast.MonitoringNoMonitoring>(token, EnumType),
                                                        ref this.CreateAtomMetadata(token)
                                                    );
            }
            return null;
        }

        /// <summary>
        /// The enum is EditionableOrNoneditionable. Despite the node's name, both the EDITIONABLE
        /// and NONEDITIONABLE spellings are resolved into an OraNonEditionableKeyword.
        /// </summary>
        protected virtual OraNonEditionableKeyword ToOraNonEditionableKeyword(Token token)
        {
            if(token != null)
            {
                string EnumType = typeof(OraSql.Ast.EditionableOrNoneditionable).Name;
                return new OraNonEditionableKeyword (
                                                        token.val,
                                                        mapper.GetKeyword<OraSql.Ast.EditionableOrNoneditionable>(token, EnumType),
                                                        ref this.CreateAtomMetadata(token)
                                                    );
            }
            return null;
        }

        /// <summary>
        /// Serves CreatePlProceduralBody. The token resolves against the IsAs enum, so IS and AS
        /// produce the same node type with different enum values.
        /// </summary>
        protected virtual OraIsAsKeyword ToOraIsAsKeyword(Token token)
        {
            if(token != null)
            {
                string EnumType = typeof(OraSql.Ast.IsAs).Name;
                return new OraIsAsKeyword (
                                                        token.val,
                                                        mapper.GetKeyword<OraSql.Ast.IsAs>(token, EnumType),
                                                        ref this.CreateAtomMetadata(token)
                                                    );
            }
            return null;
        }

    }
}
