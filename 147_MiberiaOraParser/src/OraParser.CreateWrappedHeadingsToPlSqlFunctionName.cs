/*
 * Turns the tokens and child nodes that the Oracle grammar has already matched into syntax tree
 * nodes: wrapped PL/SQL headings, MERGE parts, ref cursor types, database links and ILM policy
 * clauses. Each method wraps every token with ToAtom and the keyword or punctuator expected at
 * that spot, then passes atoms and child nodes to the node's constructor in source order. Where a
 * rule has alternatives, the method picks the Choice branch by testing arguments for null in a
 * fixed order. Apart from the two keyword helpers, which read the mapper member, the methods keep
 * and read no state.
 */
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Oracle.Sql.Parser;
using Miberia.Ora.Sql.Ast;
using System.Collections.Generic;
using System;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;
using Operators = Miberia.AnsiSql.AST.Operator;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        //
        //  Methods
        //

        protected virtual OraWrappedProcedureHeading OraCreateWrappedProcedureHeading(Token tkcreate, Token tkor, Token tkreplace, Token tkeditionable, Token tkprocedure, SqlName pname) {
            // The optional OR REPLACE and editionable tokens are passed in as they are, so this
            // factory does no checking of its own. The editionable token goes through
            // ToOraNonEditionableKeyword instead of ToAtom, because it is not mapped to one fixed
            // keyword.
            return new OraWrappedProcedureHeading(ToAtom(tkcreate, Miberia.AnsiSql.AST.Keyword.Create),
                                            ToAtom(tkor, Operators.Or),
                                            ToAtom(tkreplace, AnsiKeyword.REPLACE),
                                            ToOraNonEditionableKeyword(tkeditionable),
                                            ToAtom(tkprocedure, AnsiKeyword.Procedure),
                                            pname);
        }
        /// <summary>
        /// Builds the function heading in the same way as the procedure heading, with the same
        /// argument order. Only the FUNCTION keyword differs.
        /// </summary>
        protected virtual OraWrappedFunctionHeading OraCreateWrappedFunctionHeading(Token tkcreate, Token tkor, Token tkreplace, Token tkeditionable, Token tkfunction, SqlName pname) {
            return new OraWrappedFunctionHeading(ToAtom(tkcreate, Miberia.AnsiSql.AST.Keyword.Create),
                                            ToAtom(tkor, Operators.Or),
                                            ToAtom(tkreplace, AnsiKeyword.REPLACE),
                                            ToOraNonEditionableKeyword(tkeditionable),
                                            ToAtom(tkfunction, AnsiKeyword.Function),
                                            pname);
        }        
        /// <summary>
        /// A single grammar rule covers both the package specification and the package body. The
        /// tkbody token tells the two apart.
        /// </summary>
        protected virtual OraWrappedPackageHeading OraCreateWrappedPackageHeading(Token tkcreate, Token tkor, Token tkreplace, 
                                                                        Token tkeditionable, Token tkpackage, Token tkbody, SqlName pname) {
            // A non-null BODY token selects the body heading, which takes one more atom. For
            // example, CREATE PACKAGE BODY p yields OraWrappedPackageBodyHeading, while CREATE
            // PACKAGE p yields OraWrappedPackageHeading.
            if (tkbody != null)
            {
                // The body heading is returned through the OraWrappedPackageHeading return type.
                // Callers that need to tell the two kinds apart must check the runtime type.
                return new OraWrappedPackageBodyHeading(ToAtom(tkcreate, Miberia.AnsiSql.AST.Keyword.Create),
                                                ToAtom(tkor, Operators.Or),
                                                ToAtom(tkreplace, AnsiKeyword.REPLACE),
                                                ToOraNonEditionableKeyword(tkeditionable),
                                                ToAtom(tkpackage, Miberia.Ora.Sql.Ast.Keyword.Package),
                                                ToAtom(tkbody, Miberia.Ora.Sql.Ast.Keyword.Body),
                                                pname);
            }
            else
            {
                // The BODY atom is left out completely, so the argument order here is the body
                // heading's order without its sixth argument.
                return new OraWrappedPackageHeading(ToAtom(tkcreate, Miberia.AnsiSql.AST.Keyword.Create),
                                                ToAtom(tkor, Operators.Or),
                                                ToAtom(tkreplace, AnsiKeyword.REPLACE),
                                                ToOraNonEditionableKeyword(tkeditionable),
                                                ToAtom(tkpackage, Miberia.Ora.Sql.Ast.Keyword.Package),
                                                pname);
            }
        }
        /// <summary>
        /// Follows the same rule as the package heading: the TYPE and TYPE BODY headings share one
        /// entry point, and tkbody decides which node is built.
        /// </summary>
        protected virtual OraWrappedTypeHeading OraCreateWrappedTypeHeading(Token tkcreate, Token tkor, Token tkreplace, Token tkeditionable, Token tktype, Token tkbody, SqlName pname) {
            if (tkbody != null)
            {
                // Chosen whenever tkbody is non-null. The BODY atom sits between TYPE and the
                // name, as it does in the source text.
                return new OraWrappedTypeBodyHeading(ToAtom(tkcreate, Miberia.AnsiSql.AST.Keyword.Create),
                                                ToAtom(tkor, Operators.Or),
                                                ToAtom(tkreplace, AnsiKeyword.REPLACE),
                                                ToOraNonEditionableKeyword(tkeditionable),
                                                ToAtom(tktype, Miberia.Ora.Sql.Ast.Keyword.Type),
                                                ToAtom(tkbody, Miberia.Ora.Sql.Ast.Keyword.Body),
                                                pname);
            }
            else
            {
                // Chosen when no BODY token was matched, giving a plain type heading.
                return new OraWrappedTypeHeading(ToAtom(tkcreate, Miberia.AnsiSql.AST.Keyword.Create),
                                                ToAtom(tkor, Operators.Or),
                                                ToAtom(tkreplace, AnsiKeyword.REPLACE),
                                                ToOraNonEditionableKeyword(tkeditionable),
                                                ToAtom(tktype, Miberia.Ora.Sql.Ast.Keyword.Type),
                                               pname);
            }
        }

        /// <summary>
        /// The SET items and their separating commas arrive as two parallel lists, and ToCommaSeq
        /// merges them. The first where clause belongs to UPDATE SET. The DELETE token and the
        /// second where clause form the optional DELETE part of the merge update.
        /// </summary>
        protected virtual OraMergeUpdateSpecification CreateMergeUpdateSpecification(Token tku, Token tks, IList<SqlExpr> set, IList<Token> commas1,
                                                                SqlWhereClause wc, Token tkdelete, SqlWhereClause wc2) {
            // ToAtom is given the DELETE token even when no DELETE part was parsed. Whatever it
            // returns for that token is stored in the node.
            return new OraMergeUpdateSpecification(ToAtom(tku, AnsiKeyword.Update),
                                            ToAtom(tks, AnsiKeyword.Set),
                                            ToCommaSeq(set, commas1),
                                            wc,
                                            ToAtom(tkdelete, Miberia.AnsiSql.AST.Keyword.Delete),
                                            wc2);
        }

        protected virtual OraMergeInsertRecordBody CreateOraMergeInsertRecordBody(Token tkvalues, SqlExpr expr) {
            // Keeps the VALUES keyword atom together with the single expression that follows it in
            // a MERGE insert.
            return new OraMergeInsertRecordBody(ToAtom(tkvalues, AnsiKeyword.Values), expr);
        }
        /// <summary>
        /// Builds a PL/SQL ref cursor type definition from TYPE, the name, IS, REF, CURSOR, RETURN
        /// and the return type, in that order.
        /// </summary>
        protected virtual OraPlRefCursorTypeDefinition CreatePlRefCursorTypeDefinition(Token tktype, SqlName typeName, Token tkis, Token tkref, Token tkcursor, Token tkreturn, SqlTypeAttribute returnType)
        {
            return new OraPlRefCursorTypeDefinition(ToAtom(tktype, Miberia.Ora.Sql.Ast.Keyword.Type),
                                            typeName,
                                            ToAtom(tkis, AnsiKeyword.Is),
                                            ToAtom(tkref, AnsiKeyword.Ref),
                                            ToAtom(tkcursor, AnsiKeyword.Cursor),
                                            ToAtom(tkreturn, Miberia.AnsiSql.AST.Keyword.Return),
                                            returnType);
        }
        /// <summary>
        /// Only wraps an existing type attribute in the PL/SQL return type node. No tokens are
        /// involved.
        /// </summary>
        protected virtual OraPlReturnTypeAttribute CreatePlReturnTypeAttribute(SqlTypeAttribute attbType) {
            return new OraPlReturnTypeAttribute(attbType);
        }

        /// <summary>
        /// Builds the AUDIT POLICY target of a COMMENT ON statement, followed by the object name.
        /// </summary>
        protected virtual OraCommentOnAuditClause CreateCommentOnAudit(Token au, Token po, SqlName objectName) {
            return new OraCommentOnAuditClause(ToAtom(au, Miberia.Ora.Sql.Ast.Keyword.Audit),
                                            ToAtom(po, Miberia.AnsiSql.AST.Keyword.Policy),
                                            objectName);
        }       

        /// <summary>
        /// Builds the MINING MODEL target, with the model name kept as a separate SqlName.
        /// </summary>
        protected virtual OraOnMiningClause CreateOnMiningClause(Token mi, Token mo, SqlName nm) {
            return new OraOnMiningClause(ToAtom(mi, Miberia.Ora.Sql.Ast.Keyword.Mining),
                                            ToAtom(mo, Miberia.Ora.Sql.Ast.Keyword.Model),
                                            nm);
        }

        /// <summary>
        /// Represents name@dblink: the left name, the @ punctuator atom and the link name on the
        /// right.
        /// </summary>
        protected virtual OraAtDbLinkName CreateAtDbLinkName(SqlName left, Token at, SqlName right) {
            return new OraAtDbLinkName(left, ToAtom(at, Miberia.AnsiSql.AST.Punctuator.At), right);
        }

        /// <summary>
        /// Wraps the name@dblink node so that it can be used where an expression is expected.
        /// </summary>
        protected virtual OraAtDbLinkNameExpr CreateAtDbLinkNameExpr(OraAtDbLinkName atDbLinkName) {
            return new OraAtDbLinkNameExpr(atDbLinkName);
        }

        /// <summary>
        /// The constraints and their commas arrive as separate lists and are joined by ToCommaSeq.
        /// The two parentheses are kept as their own atoms.
        /// </summary>
        protected virtual OraOutofLineConstraintSequence CreateOutofLineConstraintSequence(Token lpar, IList<OraColumnOutOfLineConstraint> items,
                                                                                         IList<Token> commas, Token rpar) {
            return new OraOutofLineConstraintSequence(ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                                                     ToCommaSeq(items, commas),
                                                     ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        /// <summary>
        /// Combines an expression name, the IS keyword and a data type into one type test node.
        /// </summary>
        protected virtual OraIsType CreateIsTypeExpression(SqlExprName nm, Token iss, SqlDataType tp) {
            return new OraIsType(nm, ToAtom(iss, AnsiKeyword.Is), tp);
        }

        /// <summary>
        /// Builds CREATE DATABASE LINK from SHARED, PUBLIC, DATABASE and LINK atoms, the link name,
        /// the property list and the USING clause.
        /// </summary>
        protected virtual OraCreateDatabaseLink CreateCreateDatabaseLink(Token create, Token shared, Token publicToken, Token database, Token link, SqlName name, 
                                                                IList<OraDbLinkProperty> dbLinkProperties, SqlUsing usingClause) {
                // The property list is turned into a sequence with ToSeq. The other arguments are
                // passed in the order the statement lists them.
                return new OraCreateDatabaseLink(ToAtom(create, AnsiKeyword.Create),
                                                ToAtom(shared, Miberia.Ora.Sql.Ast.Keyword.Shared),
                                                ToAtom(publicToken, AnsiKeyword.Public),
                                                ToAtom(database, AnsiKeyword.Database),
                                                ToAtom(link, Miberia.Ora.Sql.Ast.Keyword.Link),
                                                name,
                                                dbLinkProperties.ToSeq(),
                                                usingClause);
        }

        /// <summary>
        /// The grammar has already decided whether the property is a CONNECT TO clause or an
        /// authentication clause. This factory only wraps that choice.
        /// </summary>
        protected virtual OraDbLinkProperty CreateDbLinkProperty(Choice<OraConnectToClause, OraDbLinkAuthenticationClause> pr) {
            return new OraDbLinkProperty(pr);
        }
        
        /// <summary>
        /// The target after CONNECT TO is one of three things: a keyword, an identified-by clause
        /// or an expression. The grammar supplies it as a ready-made Choice.
        /// </summary>
        protected virtual OraConnectToClause CreateConnectToClause(Token tkconnect, Token tkto, 
                                                                    Choice<SqlKeyword, 
                                                                            OraIdentifiedByClause, 
                                                                            SqlExpr> us) {
            return new OraConnectToClause(ToAtom(tkconnect, AnsiKeyword.Connect), ToAtom(tkto, Miberia.AnsiSql.AST.Keyword.To), us);
        }

        /// <summary>
        /// Every part is passed straight through with no tokens to wrap. Which parts the node holds
        /// depends on what the caller supplies.
        /// </summary>
        protected virtual OraIdentifiedByClause CreateIdentifiedByClause(SqlExpr un, OraIdentifiedByPasswordClause identified, 
                                                                        OraDbLinkAuthenticationClause dbla) {
            return new OraIdentifiedByClause(un, identified, dbla);
        }

        /// <summary>
        /// The password is either a plain expression or a VALUES form. It follows the IDENTIFIED
        /// and BY atoms.
        /// </summary>
        protected virtual OraIdentifiedByPasswordClause CreateIdentifiedByPasswordClause(Token tkid, Token tkby, Choice<SqlExpr, OraValuesPassword> psw)
        {
            return new OraIdentifiedByPasswordClause(ToAtom(tkid, Miberia.Ora.Sql.Ast.Keyword.Identified), ToAtom(tkby, AnsiKeyword.By), psw);
        }

        /// <summary>
        /// Builds AUTHENTICATED BY with a user expression and a nested IDENTIFIED BY password
        /// clause.
        /// </summary>
        protected virtual OraDbLinkAuthenticationClause CreateDbLinkAuthenticationClause(Token tkau, Token tkby, SqlExpr un,
                                                                                            OraIdentifiedByPasswordClause identified)
        {
            return new OraDbLinkAuthenticationClause(ToAtom(tkau, Miberia.Ora.Sql.Ast.Keyword.Authenticated),
                                            ToAtom(tkby, AnsiKeyword.By), un, identified);
        }

        /// <summary>
        /// Builds the VALUES form of a password, holding the VALUES atom and one literal
        /// expression.
        /// </summary>
        protected virtual OraValuesPassword CreateValuesPassword(Token tkval, SqlExpr literal) {
            return new OraValuesPassword(ToAtom(tkval, AnsiKeyword.Values), literal);
        }
        /// <summary>
        /// The ILM clause holds exactly one of three alternatives, chosen from whichever arguments
        /// the grammar filled in.
        /// </summary>
        protected virtual OraIlmClause CreateIlmClause(Token ilm, Token lpar, OraAddPolicyClause addPolicy, OraDeleteOrEnableOrDisablePolicy deltEnDisPolicy,
                                                Token keyw, Token rpar)
        {
            // Each branch of the conditional is cast to the same Choice type so that the
            // expression has one type. addPolicy takes priority, then deltEnDisPolicy. If both are
            // null, the keyword from keyw is used. For example, addPolicy null with
            // deltEnDisPolicy set gives the delete/enable/disable branch, whatever keyw holds.
            return new OraIlmClause(ToAtom(ilm, Miberia.Ora.Sql.Ast.Keyword.Ilm),
                                    ToAtom(lpar,Miberia.AnsiSql.AST.Punctuator.Lpar),
                                    addPolicy != null
                                    ? (Choice<OraAddPolicyClause, OraDeleteOrEnableOrDisablePolicy, OraDeleteDisableEnableAllKeyword>)addPolicy
                                    : deltEnDisPolicy != null
                                        ? (Choice<OraAddPolicyClause, OraDeleteOrEnableOrDisablePolicy, OraDeleteDisableEnableAllKeyword>)deltEnDisPolicy
                                        : (Choice<OraAddPolicyClause, OraDeleteOrEnableOrDisablePolicy, OraDeleteDisableEnableAllKeyword>)ToOraDeleteDisableEnableAllKeyword(keyw),
                                    ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }        

        /// <summary>
        /// Turns the collected table properties into a sequence for the heap-organized table node.
        /// </summary>
        protected virtual OraHeapOrgTableClause CreateHeapOrgTableClause(IList<SqlClause> properties) {
            return new OraHeapOrgTableClause(properties.ToSeq());
        }
        /// <summary>
        /// Used for the keyword alternative of the ILM clause, where one token can be one of
        /// several keywords.
        /// </summary>
        protected virtual OraDeleteDisableEnableAllKeyword ToOraDeleteDisableEnableAllKeyword(Token token)
        {
            // A null token gives null, which leaves this ILM branch empty. Otherwise the node
            // keeps the token text, the keyword that mapper resolves for the
            // DeleteDisableEnableAll set and the token's metadata, passed by reference from
            // CreateAtomMetadata.
            return token == null ? null : new OraDeleteDisableEnableAllKeyword(token.val, mapper.GetKeyword<DeleteDisableEnableAll>(token, nameof(DeleteDisableEnableAll)), ref CreateAtomMetadata(token));
        }
        /// <summary>
        /// Builds ADD POLICY followed by the policy clause, which is made by CreatePolicyClause.
        /// </summary>
        protected virtual OraAddPolicyClause CreateAddPolicyClause(Token add, Token policy, OraPolicyClause policyClause)
        {
            return new OraAddPolicyClause(ToAtom(add, AnsiKeyword.Add),
                                        ToAtom(policy, Miberia.AnsiSql.AST.Keyword.Policy),
                                        policyClause);
        }
        /// <summary>
        /// The leading keyword can be one of several values, so it goes through
        /// ToOraDeleteDisableEnableKeyword instead of ToAtom.
        /// </summary>
        protected virtual OraDeleteOrEnableOrDisablePolicy CreateDeleteEnableDisablePolicy(Token keyw, Token policy, SqlName policyName)
        {
            return new OraDeleteOrEnableOrDisablePolicy(ToOraDeleteDisableEnableKeyword(keyw),
                                        ToAtom(policy, Miberia.AnsiSql.AST.Keyword.Policy),
                                        policyName);
        }
        /// <summary>
        /// Works like ToOraDeleteDisableEnableAllKeyword but resolves against the
        /// DeleteDisableEnable keyword set.
        /// </summary>
        protected virtual OraDeleteDisableEnableKeyword ToOraDeleteDisableEnableKeyword(Token token)
        {
            // A null token gives null. Otherwise the token text, the mapped keyword and the
            // metadata from CreateAtomMetadata(token) are stored together.
            return token == null ? null : new OraDeleteDisableEnableKeyword(token.val, mapper.GetKeyword<DeleteDisableEnable>(token, nameof(DeleteDisableEnable)), ref CreateAtomMetadata(token));
        }
        /// <summary>
        /// Picks one of three policy forms. The order of the null tests decides which form wins.
        /// </summary>
        protected virtual OraPolicyClause CreatePolicyClause(OraOptimizeClause optmC, OraTieringClause tierC, OraConditionClause condC)
        {
            // An optimize clause wins if it is present, then a tiering clause. Otherwise condC is
            // used, even when it is null too. For example, with optmC null and tierC set, the
            // tiering branch is taken.
            return new OraPolicyClause(optmC != null ? (Choice<OraOptimizeClause, OraTieringClause, OraConditionClause>) optmC : 
                                       tierC != null ? (Choice<OraOptimizeClause, OraTieringClause, OraConditionClause>) tierC : 
                                                       (Choice<OraOptimizeClause, OraTieringClause, OraConditionClause>) condC);
        }
        /// <summary>
        /// Builds SEGMENT TIER TO followed by the tablespace token. The tablespace token is wrapped
        /// with the Low_Cost_Tbs keyword tag.
        /// </summary>
        protected virtual OraTieringClause CreateTieringClause(Token segment, Token tier, Token to, Token lowCostToTbs) {
            return new OraTieringClause(ToAtom(segment, Miberia.Ora.Sql.Ast.Keyword.Segment),
                                        ToAtom(tier, Miberia.Ora.Sql.Ast.Keyword.Tier),
                                        ToAtom(to, Miberia.AnsiSql.AST.Keyword.To),
                                        ToAtom(lowCostToTbs, Miberia.Ora.Sql.Ast.Keyword.Low_Cost_Tbs)
                                        );
        }
        /// <summary>
        /// Joins the OPTIMIZE atom with a condition clause, such as one built by
        /// CreateConditionClause.
        /// </summary>
        protected virtual OraOptimizeClause CreateOptimizeClause(Token optimize, OraConditionClause conditionClause) {
            return new OraOptimizeClause(ToAtom(optimize, Miberia.Ora.Sql.Ast.Keyword.Optimize), conditionClause);
        }
        /// <summary>
        /// A condition is either a tracking statistics clause or an ON function name clause, and
        /// the first of them takes priority.
        /// </summary>
        protected virtual OraConditionClause CreateConditionClause(OraTrackingStatisticsClause trackStatsClause, OraOnPlSqlFunctionName onPlSqlFuncName) {
            // When trackStatsClause is null, onPlSqlFuncName is chosen without a null check. The
            // cast is still needed so that both branches share the Choice type.
            return new OraConditionClause(trackStatsClause != null ?
                                            (Choice<OraTrackingStatisticsClause, OraOnPlSqlFunctionName>)trackStatsClause :
                                            (Choice<OraTrackingStatisticsClause, OraOnPlSqlFunctionName>)onPlSqlFuncName);
        }
        /// <summary>
        /// Keeps the parentheses around ON and the function name as separate atoms, in source
        /// order.
        /// </summary>
        protected virtual OraOnPlSqlFunctionName CreateOnPlSqlFunctionName(Token lpar, Token on, SqlName plSqlFuncName, Token rpar) {
            return new OraOnPlSqlFunctionName(ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                                            ToAtom(on, AnsiKeyword.On),
                                            plSqlFuncName,
                                            ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }
    }//End OraParser
}
