/*
 * Builds the parser's Redshift-style syntax tree nodes from scanned tokens and from sub-nodes that
 * are already built, covering CREATE TABLE AS, trailing table constraints, MERGE, SHOW PROCEDURE
 * and the GRANT/REVOKE privilege grammar. Keyword tokens become atoms in one of two ways. Either
 * ToAtom pairs them with a fixed ANSI, Pg or RS keyword, or a To...Keyword helper asks the shared
 * mapper to classify the token within a named RS keyword enum. Parallel item and comma lists are
 * merged through ToCommaSeq, and most factories are protected virtual so a derived parser can
 * replace a single node's construction.
 */
using Zenletia.Common.AST;
using Zenletia.Parsers;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.Parser;
using Miberia.RS.Sql.Ast;
using Miberia.RS.Sql.KeywordMapping;
using System.Collections.Generic;
using System.Numerics;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using RSKeywords = Miberia.RS.Sql.Ast.Keyword;

namespace Miberia.RS.Sql.Parser
{
    public partial class RSParser : PgParser
    {
        
        #region Canlls to "ToAtom" 

        #region ToAtom with Keyword
        /// <summary>
        /// A null tableOptions list sends the call to the base overload, which takes no options, so
        /// a plain AS subquery keeps the base node type. Any non-null list, even an empty one,
        /// produces the RS node instead, with the options copied to a sequence and the AS token
        /// mapped to Keyword.Aas.
        /// </summary>
        protected virtual SqlAsSubqueryClause CreateAsSubqueryClause(SqlColumnNameList columnList, IList<ISqlCreateTableOption> tableOptions, Token ass, SqlSubQuery subQuery, SqlDataFillingOption dataFilling)
        {
            if (tableOptions == null)
                return base.CreateAsSubqueryClause(columnList, ass, subQuery, dataFilling);
            else
                return new RSAsSelectTableContent(columnList, tableOptions.ToSeq(), ToAtom(ass, Keyword.Aas), subQuery, dataFilling);
        }

        /// <summary>
        /// Pairs the constraint at index i with the comma at index i, so trailingCommas must hold
        /// at least as many tokens as trailingConstraints. For example, two constraints use commas
        /// 0 and 1, and any further commas are ignored.
        /// </summary>
        protected virtual RSTableElementListWithTrailingConstraints CreateTableElementListWithTrailingConstraints(SqlTableElementList inner, IList<Token> trailingCommas, IList<SqlTableConstraintDefinition> trailingConstraints)
        {
            var trailingConstraintList = new List<RSTrailingTableConstraint>();
            for (var i = 0; i < trailingConstraints.Count; i++)
            {
                trailingConstraintList.Add(new RSTrailingTableConstraint(ToComma(trailingCommas[i]), trailingConstraints[i]));
            }
            // The result is rebuilt from the inner list's parentheses and elements rather than
            // wrapping the inner node, so only those three parts of it carry over.
            return new RSTableElementListWithTrailingConstraints(inner.Lpar, inner.TableElements, inner.Rpar, trailingConstraintList.ToSeq());
        }

        /// <summary>
        /// Every keyword token is matched to a fixed ANSI keyword, and the WHEN MATCHED operations
        /// are turned into a sequence in their given order. The other sub-nodes pass through
        /// unchanged.
        /// </summary>
        protected virtual RSMergeStatement CreateMergeStatement(Token tkMerge, Token tkInto, SqlMergeTarget target, SqlAsCorrelationName acn, Token tkUsing, SqlMergeUsing mergeUsing, Token tkOn, SqlExpr searchCondt, IList<ISqlMergeMatchOperation> whenMatchedClause, SqlOutputClause outputClause)
        {
            return new RSMergeStatement(ToAtom(tkMerge, Keyword.Merge), ToAtom(tkInto, Keyword.Into), target, acn, ToAtom(tkUsing, Keyword.Using), mergeUsing, ToAtom(tkOn, Keyword.On), searchCondt, whenMatchedClause.ToSeq(), outputClause);
        }
        /// <summary>
        /// Maps the SHOW and PROCEDURE tokens to fixed keywords before building the node, so each
        /// atom records its own source token.
        /// </summary>
        protected virtual RSShowProcedure CreateShowProcedure(Token showToken, Token procedureToken, SqlName name, SqlParameterList paramList)
        {
            var show = ToAtom(showToken, Keyword.Show);
            var procedure = ToAtom(procedureToken, Keyword.Procedure);
            return new RSShowProcedure(show, procedure, name, paramList);
        }
        protected virtual RSNonAtomic CreateNonatomicOption(Token nonatomic)
        {
            // NONATOMIC comes from the RS keyword set, not the ANSI one.
            return new RSNonAtomic(ToAtom(nonatomic, RSKeywords.Nonatomic));
        }
        
        /// <summary>
        /// A null token yields null, so an absent file-format option produces no node. The keyword
        /// value comes from the mapper, which looks the token up within RSDataFileFormatKeywords,
        /// and the enum's name is passed as text with it.
        /// </summary>
        RSDataFileFormatKeyword ToFileFormatKeyword(Token fileFormatOption)
        {
            if (fileFormatOption == null)
                return null;
            // Starts zeroed and is filled through CreateAtomMetadata. The returned reference is
            // handed straight to the constructor's ref parameter, so no second copy of the
            // metadata is made here.
            Zenletia.Common.AST.AtomMetadata metadata = default;
            return new RSDataFileFormatKeyword(fileFormatOption.val, mapper.GetKeyword<RSDataFileFormatKeywords>(fileFormatOption, nameof(RSDataFileFormatKeywords)), ref CreateAtomMetadata(fileFormatOption, ref metadata));
        }

        protected virtual RSObjectPrivilege CreateObjectPrivilege(Token token, Choice<SqlLiteralExpr, SqlNameList> value)
        {
            // The keyword is classified by ToObjectPrivilegeKeyword, and the value holds either a
            // literal or a name list, whichever the grammar matched.
            return new RSObjectPrivilege(ToObjectPrivilegeKeyword(token), value);
        }

        /// <summary>
        /// Same null-or-mapped pattern as ToFileFormatKeyword, here using the
        /// RSObjectPrivilegeKeywords set. A missing token gives a null keyword rather than an
        /// error.
        /// </summary>
        protected virtual RSObjectPrivilegeKeyword ToObjectPrivilegeKeyword(Token token)
        {
            if (token == null)
            {
                return null;
            }
            Zenletia.Common.AST.AtomMetadata metadata = default;
            return new RSObjectPrivilegeKeyword(token.val, mapper.GetKeyword<RSObjectPrivilegeKeywords>(token, nameof(RSObjectPrivilegeKeywords)), ref CreateAtomMetadata(token, ref metadata));
        }

        /// <summary>
        /// Classifies the action token through the RSActionKeywords set and returns null for a
        /// missing token.
        /// </summary>
        protected virtual RSActionKeyword ToRSActionKeyword(Token actionKeyword)
        {
            if (actionKeyword == null)
            {
                return null;
            }
            Zenletia.Common.AST.AtomMetadata metadata = default;
            return new RSActionKeyword(actionKeyword.val, mapper.GetKeyword<RSActionKeywords>(actionKeyword, nameof(RSActionKeywords)), ref CreateAtomMetadata(actionKeyword, ref metadata));
        }
        protected virtual RSActionKeywordValue CreateRsActionKeywordValue(Token tk, SqlParenthesizedNameList nameList)
        {
            // The action keyword may be null when the token is absent, and the parenthesized name
            // list passes through as given.
            return new RSActionKeywordValue(ToRSActionKeyword(tk), nameList);
        }

        protected virtual ISqlObjectNamePrivileges CreateLiteralExprPrivilege(IList<SqlExpr> expr, IList<Token> commas)
        {
            // ToCommaSeq merges the expressions with the commas that separate them into one
            // sequence node.
            return new RSLiteralExprPrivilege(ToCommaSeq(expr, commas));
        }

        protected virtual ISqlDataControlStatementOption CreateForPrivilegeClause(Token tkFor, IList<IRSForPrivilege> options, IList<Token> commas)
        {
            // FOR is a fixed ANSI keyword, and the FOR options are merged with their separating
            // commas.
            return new RSForPrivilegeClause(ToAtom(tkFor, Keyword.For), ToCommaSeq(options, commas));
        }
        protected virtual IRSForPrivilege CreateKeywordForPrivilege(Token tkKeyword)
        {
            // A single-keyword FOR option, which ToKeywordForPrivilege classifies through the
            // mapper.
            return new RSKeywordForPrivilege(ToKeywordForPrivilege(tkKeyword));
        }

        /// <summary>
        /// Maps the token within RSForPrivilegeKeywords and returns null for a missing token.
        /// </summary>
        protected virtual RSForPrivilegeKeyword ToKeywordForPrivilege(Token forOption)
        {
            if (forOption == null)
            {
                return null;
            }
            Zenletia.Common.AST.AtomMetadata metadata = default;
            return new RSForPrivilegeKeyword(forOption.val, mapper.GetKeyword<RSForPrivilegeKeywords>(forOption, nameof(RSForPrivilegeKeywords)), ref CreateAtomMetadata(forOption, ref metadata));
        }
        
        /// <summary>
        /// The two-word form EXTERNAL FUNCTION uses fixed ANSI keywords instead of the mapper.
        /// </summary>
        protected virtual IRSForPrivilege CreateExternalFunctionForPrivilege(Token tkExternal, Token tkFunction)
        {
            return new RSExternalFunctionForPrivilege(ToAtom(tkExternal, Keyword.External), ToAtom(tkFunction, Keyword.Function));
        }

        protected virtual ISqlObjectNamePrivileges CreateAllOrDefaultPrivilege(Token tkAllDefault)
        {
            // Whether the token is ALL or DEFAULT is decided by ToAllOrDefault's mapper lookup.
            return new RSAllOrDefaultPrivilege(ToAllOrDefault(tkAllDefault));
        }

        /// <summary>
        /// Maps the token within RSAllOrDefaultKeywords and returns null for a missing token.
        /// </summary>
        protected virtual RSAllOrDefaultKeyword ToAllOrDefault(Token token)
        {
            if (token == null)
            {
                return null;
            }
            Zenletia.Common.AST.AtomMetadata metadata = default;
            return new RSAllOrDefaultKeyword(token.val, mapper.GetKeyword<RSAllOrDefaultKeywords>(token, nameof(RSAllOrDefaultKeywords)), ref CreateAtomMetadata(token, ref metadata));
        }

        protected virtual RSExternalObjectPrivilege CreateExternalObjectPrivilege(Token tkExternal, Token tkTableOrSchema)
        {
            // EXTERNAL is fixed, while the following word is classified by ToTableOrSchema.
            return new RSExternalObjectPrivilege(ToAtom(tkExternal, Keyword.External), ToTableOrSchema(tkTableOrSchema));
        }

        /// <summary>
        /// Maps the token within RSTableOrSchemaKeywords and returns null for a missing token.
        /// </summary>
        protected virtual RSTableOrSchemaKeyword ToTableOrSchema(Token token)
        {
            if (token == null)
            {
                return null;
            }
            Zenletia.Common.AST.AtomMetadata metadata = default;
            return new RSTableOrSchemaKeyword(token.val, mapper.GetKeyword<RSTableOrSchemaKeywords>(token, nameof(RSTableOrSchemaKeywords)), ref CreateAtomMetadata(token, ref metadata));
        }
       

        protected virtual ISqlObjectPrivileges CreateColumnPrivileges(Choice<SqlAllPrivileges, SqlKeyword> allOrSelect, SqlColumnNameList columnName)
        {
            // allOrSelect holds either an all-privileges node or a single keyword, and it is
            // stored alongside the column name list.
            return new RSColumnPrivileges(allOrSelect, columnName);
        }

        protected virtual RSViaCatalogOption CreateViaCatalogOption(Token tkVia, Token tkData, Token tkCatalog)
        {
            // VIA comes from the RS keyword set, while DATA and CATALOG come from the ANSI set.
            return new RSViaCatalogOption(ToAtom(tkVia, RSKeywords.Via), ToAtom(tkData, Keyword.Data), ToAtom(tkCatalog, Keyword.Catalog));
        }

        protected virtual ISqlObjectPrivileges CreateAlterDataSharePrivilege(Token tkAlter, Token tkDataShare)
        {
            // DATASHARE is an RS keyword, so it is mapped through RSKeywords and not the ANSI set.
            return new RSAlterDataSharePrivilege(ToAtom(tkAlter, Keyword.Alter), ToAtom(tkDataShare, RSKeywords.DataShare));
        }

        protected virtual ISqlObjectPrivileges CreateAlterDefaultPrivilege(Token tkAlter, Token tkDefault, Token tkPrivileges)
        {
            return new RSAlterDefaultPrivilege(ToAtom(tkAlter, Keyword.Alter), ToAtom(tkDefault, Keyword.Default), ToAtom(tkPrivileges, Keyword.Privileges));
        }

        protected virtual ISqlObjectPrivileges CreateAlterTablePrivilege(Token tkAlter, Token tkTable)
        {
            return new RSAlterTablePrivilege(ToAtom(tkAlter, Keyword.Alter), ToAtom(tkTable, Keyword.Table));
        }

        protected virtual ISqlObjectPrivileges CreateAlterUserPrivilege(Token tkAlter, Token tkUser)
        {
            return new RSAlterUserPrivilege(ToAtom(tkAlter, Keyword.Alter), ToAtom(tkUser, Keyword.User));
        }

        protected virtual ISqlObjectPrivileges CreateAnalyzePrivilege(Token tkAnalyze)
        {
            return new RSAnalyzePrivilege(ToAtom(tkAnalyze, Keyword.Analyze));
        }

        protected virtual ISqlObjectPrivileges CreateCancelPrivilege(Token tkCancel)
        {
            return new RSCancelPrivilege(ToAtom(tkCancel, RSKeywords.Cancel));
        }

        protected virtual ISqlObjectPrivileges CreateCreateDataSharePrivilege(Token tkCreate, Token tkDataShare)
        {
            return new RSCreateDataSharePrivilege(ToAtom(tkCreate, Keyword.Create), ToAtom(tkDataShare, RSKeywords.DataShare));
        }

        protected virtual ISqlObjectPrivileges CreateCreateExternalFunctionPrivilege(Token tkCreate, Token tkOr, Token tkReplace, Token tkExternal, Token tkFunction)
        {
            // The OR and REPLACE tokens are converted in the same way as the rest, and the five
            // atoms keep the order CREATE, OR, REPLACE, EXTERNAL, FUNCTION.
            return new RSCreateExternalFunctionPrivilege(ToAtom(tkCreate, Keyword.Create), ToAtom(tkOr, Keyword.Or), ToAtom(tkReplace, Keyword.REPLACE), ToAtom(tkExternal, Keyword.External), ToAtom(tkFunction, Keyword.Function));
        }

        protected virtual ISqlObjectPrivileges CreateCreateFunctionPrivilege(Token tkCreate, Token tkOr, Token tkReplace, Token tkFunction)
        {
            return new RSCreateFunctionPrivilege(ToAtom(tkCreate, Keyword.Create), ToAtom(tkOr, Keyword.Or), ToAtom(tkReplace, Keyword.REPLACE), ToAtom(tkFunction, Keyword.Function));
        }

        protected virtual ISqlObjectPrivileges CreateCreateLibraryPrivilege(Token tkCreate, Token tkLibrary)
        {
            // LIBRARY comes from the Pg keyword set, and the call uses base.ToAtom, so any ToAtom
            // overload this class declares is bypassed for that atom.
            return new RSCreateLibraryPrivilege(ToAtom(tkCreate, Keyword.Create), base.ToAtom(tkLibrary, Miberia.Pg.Sql.Ast.Keyword.Library));
        }

        /// <summary>
        /// Returns the concrete RS type rather than ISqlObjectPrivileges, unlike the nearby
        /// privilege factories.
        /// </summary>
        protected virtual RSCreateModelPrivilege CreateCreateModelPrivilege(Token tkCreate, Token tkModel)
        {
            return new RSCreateModelPrivilege(ToAtom(tkCreate, Keyword.Create), ToAtom(tkModel, RSKeywords.Model));
        }

        protected virtual ISqlObjectPrivileges CreateCreateProcedurePrivilege(Token tkCreate, Token tkOr, Token tkReplace, Token tkProcedure)
        {
            return new RSCreateProcedurePrivilege(ToAtom(tkCreate, Keyword.Create), ToAtom(tkOr, Keyword.Or), ToAtom(tkReplace, Keyword.REPLACE), ToAtom(tkProcedure, Keyword.Procedure));
        }

        protected virtual ISqlObjectPrivileges CreateCreateSchemaPrivilege(Token tkCreate, Token tkSchema)
        {
            return new RSCreateSchemaPrivilege(ToAtom(tkCreate, Keyword.Create), ToAtom(tkSchema, Keyword.Schema));
        }

        protected virtual ISqlObjectPrivileges CreateCreateViewPrivilege(Token tkCreate, Token tkOr, Token tkReplace, Token tkView)
        {
            return new RSCreateViewPrivilege(ToAtom(tkCreate, Keyword.Create), ToAtom(tkOr, Keyword.Or), ToAtom(tkReplace, Keyword.REPLACE), ToAtom(tkView, Keyword.View));
        }

        protected virtual ISqlObjectPrivileges CreateDropDataSharePrivilege(Token tkDrop, Token tkDataShare)
        {
            return new RSDropDataSharePrivilege(ToAtom(tkDrop, Keyword.Drop), ToAtom(tkDataShare, RSKeywords.DataShare));
        }

        protected virtual ISqlObjectPrivileges CreateDropLibraryPrivilege(Token tkDrop, Token tkLibrary)
        {
            // As with CREATE LIBRARY, LIBRARY goes through base.ToAtom with the Pg keyword.
            return new RSDropLibraryPrivilege(ToAtom(tkDrop, Keyword.Drop), base.ToAtom(tkLibrary, Miberia.Pg.Sql.Ast.Keyword.Library));
        }

        protected virtual ISqlObjectPrivileges CreateDropModelPrivilege(Token tkDrop, Token tkModel)
        {
            return new RSDropModelPrivilege(ToAtom(tkDrop, Keyword.Drop), ToAtom(tkModel, RSKeywords.Model));
        }

        protected virtual ISqlObjectPrivileges CreateDropSchemaPrivilege(Token tkDrop, Token tkSchema)
        {
            return new RSDropSchemaPrivilege(ToAtom(tkDrop, Keyword.Drop), ToAtom(tkSchema, Keyword.Schema));
        }

        protected virtual ISqlObjectPrivileges CreateTruncateTablePrivilege(Token tkTruncate, Token tkTable)
        {
            return new RSTruncateTablePrivilege(ToAtom(tkTruncate, Keyword.Truncate), ToAtom(tkTable, Keyword.Table));
        }

        protected virtual ISqlObjectPrivileges CreateVacuumPrivilege(Token tkVacuum)
        {
            // VACUUM uses the Pg keyword through base.ToAtom.
            return new RSVacuumPrivilege(base.ToAtom(tkVacuum, Miberia.Pg.Sql.Ast.Keyword.Vacuum));
        }

        protected virtual ISqlPrivilegesBody CreateRSPrivileges(IList<ISqlObjectPrivileges> privileges, IList<Token> commas)
        {
            // Merges the privilege items with their separating commas into the privileges body.
            return new RSPrivileges(ToCommaSeq(privileges, commas));
        }

        protected virtual ISqlPrivilegesBody CreateRLSPrivilege(Token tkExplainOrIgnore, Token tkRls)
        {
            // The first token is classified by ToExplainOrIgnore and may give null, while RLS is a
            // fixed RS keyword.
            return new RSRLSPrivilege(ToExplainOrIgnore(tkExplainOrIgnore), ToAtom(tkRls, RSKeywords.Rls));
        }

        protected virtual ISqlDataControlRole CreateRLSPolicyClause(Token tkRls, Token tkPolicy, SqlNameList nameList)
        {
            // Builds the RLS POLICY target, with the policy names passed through as one name list.
            return new RSRLSPolicyClause(ToAtom(tkRls, RSKeywords.Rls), ToAtom(tkPolicy, Keyword.Policy), nameList);
        }
        /// <summary>
        /// Maps the token within RSExplainOrIgnoreKeywords and returns null for a missing token.
        /// </summary>
        protected virtual RSExplainOrIgnoreKeyword ToExplainOrIgnore(Token token)
        {
            if (token == null)
            {
                return null;
            }
            Zenletia.Common.AST.AtomMetadata metadata = default;
            return new RSExplainOrIgnoreKeyword(token.val, mapper.GetKeyword<RSExplainOrIgnoreKeywords>(token, nameof(RSExplainOrIgnoreKeywords)), ref CreateAtomMetadata(token, ref metadata));
        }
        
        protected virtual ISqlDataControlRole CreateAccountPrivilege(Token tkTo, Token tkAccount, SqlLiteralExpr expr, RSViaCatalogOption viaCatalog)
        {
            // TO is an ANSI keyword and ACCOUNT an RS keyword. The literal and the optional VIA
            // DATA CATALOG node pass through unchanged.
            return new RSAccountPrivilege(ToAtom(tkTo, Keyword.To), ToAtom(tkAccount, RSKeywords.Account), expr, viaCatalog);
        }
        #endregion

        #endregion
    }
}
