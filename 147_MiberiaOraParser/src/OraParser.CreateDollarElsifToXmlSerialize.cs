/*
 * Builds syntax-tree nodes for Oracle-dialect constructs from the tokens and sub-nodes that
 * grammar actions pass in. It covers the Dollar if/elsif/else families for statements, property
 * clauses and package items, as well as LOCK TABLE, SET TRANSACTION, object type specs and bodies,
 * and several XML functions. Each factory turns raw tokens into keyword or punctuator atoms with
 * ToAtom and turns lists into sequences with ToSeq or ToCommaSeq. It then hands everything to the
 * node's constructor in the order the node expects. Keyword-family helpers return null for an
 * absent token and otherwise resolve a typed keyword through the shared mapper.
 */
using System;
using System.Collections.Generic;

using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;

using Miberia.Ora.Sql.Ast;
using Miberia.Oracle.Sql.Parser;

using Keyword = Miberia.AnsiSql.AST.Keyword;
using OraKeyword = Miberia.Ora.Sql.Ast.Keyword;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;

namespace Miberia.Ora.Parser
{
#pragma warning disable 628, 219, 168
    public partial class OraParser
        : SqlParser
    {
        /// <summary>
        /// The ELSIF and THEN tokens become atoms tagged with ANSI keywords that are cast to the
        /// Ora keyword type. The branch's statement list becomes an immutable-style sequence.
        /// </summary>
        protected virtual OraDollarElsif CreateDollarElsif(Token elsif, SqlExpr conditionalExpr, Token then, IList<ISqlStatement> stats)
        {
            return new OraDollarElsif(
            ToAtom(elsif, (Miberia.Ora.Sql.Ast.Keyword)Miberia.AnsiSql.AST.Keyword.ElsIf),
            conditionalExpr,
            ToAtom(then, (Miberia.Ora.Sql.Ast.Keyword)Miberia.AnsiSql.AST.Keyword.Then),
            stats.ToSeq());
        }
        /// <summary>
        /// Receives the elsif branches already built by CreateDollarElsif and the else branch from
        /// CreateDollarElse. Only the END atom uses an Ora keyword directly (OraKeyword.End_),
        /// while IF and THEN go through the ANSI-to-Ora cast.
        /// </summary>
        protected virtual OraDollarIfStatement CreateDollarIfStatement(Token ifStamt, SqlExpr ce, Token then, IList<ISqlStatement> stats, IList<OraDollarElsif> elseIf, OraDollarElse elseStmt, Token end)
        {
            return new OraDollarIfStatement(
            ToAtom(ifStamt, (Miberia.Ora.Sql.Ast.Keyword)Miberia.AnsiSql.AST.Keyword.If),
            ce,
            ToAtom(then, (Miberia.Ora.Sql.Ast.Keyword)Miberia.AnsiSql.AST.Keyword.Then),
            stats.ToSeq(),
            elseIf.ToSeq(),
            elseStmt,
            ToAtom(end, OraKeyword.End_));
        }
        /// <summary>
        /// Keeps just the ELSE atom and its statements; the surrounding IF node owns the END token.
        /// </summary>
        protected virtual OraDollarElse CreateDollarElse(Token elseStmt, IList<ISqlStatement> stats)
        {
            return new OraDollarElse(
            ToAtom(elseStmt, (Miberia.Ora.Sql.Ast.Keyword)Miberia.AnsiSql.AST.Keyword.Else),
            stats.ToSeq());
        }
        /// <summary>
        /// The property-clause form takes no elsif list, only the THEN properties and an optional
        /// else built by CreateDollarIfPropertyElse.
        /// </summary>
        protected virtual OraDollarIfPropertyClause CreateDollarIfPropertyClause(Token ifStamt, SqlExpr conditionalExpression, Token then, IList<IOraPropertyClause> thenProperties, OraDollarIfPropertyElse elseClause, Token end)
        {
            return new OraDollarIfPropertyClause(
            ToAtom(ifStamt, (Miberia.Ora.Sql.Ast.Keyword)Miberia.AnsiSql.AST.Keyword.If),
            conditionalExpression,
            ToAtom(then, (Miberia.Ora.Sql.Ast.Keyword)Miberia.AnsiSql.AST.Keyword.Then),
            thenProperties.ToSeq(),
            elseClause,
            ToAtom(end, OraKeyword.End_));
        }
        protected virtual OraDollarIfPropertyElse CreateDollarIfPropertyElse(Token elseStmt, IList<IOraPropertyClause> properties)
        {
            return new OraDollarIfPropertyElse(
            ToAtom(elseStmt, (Miberia.Ora.Sql.Ast.Keyword)Miberia.AnsiSql.AST.Keyword.Else),
            properties.ToSeq());
        }
        /// <summary>
        /// Mirrors the statement form but its branches hold declaration items. The elsif and else
        /// parts come from the two package-item factories that follow.
        /// </summary>
        protected virtual OraDollarIfPackageItem CreateDollarIfPackageItem(Token ifStamt, SqlExpr conditionalExpression, Token then, IList<ISqlDeclarationItem> items, IList<OraDollarIfPackageItemElsif> elseIf, OraDollarIfPackageItemElse elseBranch, Token end)
        {
            return new OraDollarIfPackageItem(
            ToAtom(ifStamt, (Miberia.Ora.Sql.Ast.Keyword)Miberia.AnsiSql.AST.Keyword.If),
            conditionalExpression,
            ToAtom(then, (Miberia.Ora.Sql.Ast.Keyword)Miberia.AnsiSql.AST.Keyword.Then),
            items.ToSeq(),
            elseIf.ToSeq(),
            elseBranch,
            ToAtom(end, OraKeyword.End_));
        }
        protected virtual OraDollarIfPackageItemElsif CreateDollarIfPackageItemElsif(Token elsif, SqlExpr conditionalExpression, Token then, IList<ISqlDeclarationItem> items)
        {
            return new OraDollarIfPackageItemElsif(
            ToAtom(elsif, (Miberia.Ora.Sql.Ast.Keyword)Miberia.AnsiSql.AST.Keyword.ElsIf),
            conditionalExpression,
            ToAtom(then, (Miberia.Ora.Sql.Ast.Keyword)Miberia.AnsiSql.AST.Keyword.Then),
            items.ToSeq());
        }
        protected virtual OraDollarIfPackageItemElse CreateDollarIfPackageItemElse(Token elseStmt, IList<ISqlDeclarationItem> items)
        {
            return new OraDollarIfPackageItemElse(
            ToAtom(elseStmt, (Miberia.Ora.Sql.Ast.Keyword)Miberia.AnsiSql.AST.Keyword.Else),
            items.ToSeq());
        }
        /// <summary>
        /// Models the IN &lt;lock mode&gt; MODE tail. The lock-mode clause and the NOWAIT/WAIT/SKIP
        /// LOCKED option are passed through unchanged.
        /// </summary>
        protected virtual OraLockTableInMode CreateLockTableInMode(Token i, IOraLockModeClause lockMode, Token mode, OraNowaitOrWaitOrSkipLocked noWaitOrWait)
        {
            return new OraLockTableInMode(ToAtom(i, Keyword.In), lockMode, ToAtom(mode, OraKeyword.Mode), noWaitOrWait);
        }
        /// <summary>
        /// ToCommaSeq merges the table names with the separator tokens into one comma sequence. For
        /// example, LOCK TABLE a, b supplies two names and one comma.
        /// </summary>
        protected virtual OraLockTable CreateLockTable(Token @lock, Token table, IList<OraLockTableName> tableName, IList<Token> comma, OraLockTableInMode tableInMode)
        {
            return new OraLockTable(
            ToAtom(@lock, OraKeyword.Lock),
            ToAtom(table, Keyword.Table),
            ToCommaSeq(tableName, comma),
            tableInMode);
        }

        /// <summary>
        /// The USE ROLLBACK SEGMENT form carries no transaction mode, so that slot is Option.Empty.
        /// The optional NAME clause still goes into the last two arguments.
        /// </summary>
        protected virtual OraSetTransactionStatement CreateSetTransactionUsingRollbackSegment(Token set, Token transaction, Token use, Token rollback, Token segment, SqlName rollbackSegmentName, Token name, SqlLiteral transactionName)
        {
            return new OraSetTransactionStatement(
            ToAtom(set, Keyword.Set),
            ToAtom(transaction, Keyword.Transaction),
            Option.Empty,
            ToAtom(use, Keyword.Use),
            ToAtom(rollback, Keyword.Rollback),
            ToAtom(segment, OraKeyword.Segment),
            rollbackSegmentName,
            ToAtom(name, Keyword.Name),
            transactionName);
        }
        /// <summary>
        /// Shares its node type and argument layout with the rollback-segment form. Here the USE,
        /// ROLLBACK and SEGMENT atoms are built from null tokens and the segment name is
        /// Option.Empty, so each statement fills only one of the two alternatives.
        /// </summary>
        protected virtual OraSetTransactionStatement CreateSetTransactionMode(Token set, Token transaction, SqlTransactionMode transactionMode, Token name, SqlLiteral transactionName)
        {
            return new OraSetTransactionStatement(
            ToAtom(set, Keyword.Set),
            ToAtom(transaction, Keyword.Transaction),
            transactionMode,
            ToAtom(null, Keyword.Use),
            ToAtom(null, Keyword.Rollback),
            ToAtom(null, OraKeyword.Segment),
            Option.Empty,
            ToAtom(name, Keyword.Name),
            transactionName);
        }

        /// <summary>
        /// Treats the SET token as an ordinary single-name function call and delegates to the base
        /// CreateFunctionExpr, so SET(...) gets no dedicated node.
        /// </summary>
        SqlFunctionExpr CreateSetFunction(Token @set, SqlArgumentList arguments)
        {
            return base.CreateFunctionExpr(
            CreateSingleNameExpr(@set),
            arguments);
        }
        protected virtual OraCreateTypeElementSpec CreateTypeElementSpec(IList<OraCreateTypeInheritanceClause> inheritanceClauses, IList<OraCreateTypeElementSpecItem> specItems, Token comma, OraPlPragmaRestrictReferences restrictReferences)
        {
            return new OraCreateTypeElementSpec(
            inheritanceClauses.ToSeq(),
            specItems.ToSeq(),
            ToAtom(comma, Punctuator.Comma),
            restrictReferences);
        }
        /// <summary>
        /// The optional NOT atom is paired with a keyword resolved by
        /// ToOverridingOrFinalOrInstantiableKeyword.
        /// </summary>
        protected virtual OraCreateTypeInheritanceClause CreateInheritanceClause(Token not, Token overridingOrFinalOrInstantiable)
        {
            return new OraCreateTypeInheritanceClause(
           ToAtom(not, Keyword.Not),
           ToOverridingOrFinalOrInstantiableKeyword(overridingOrFinalOrInstantiable));
        }
        /// <summary>
        /// A null token yields null, so a missing keyword leaves the slot empty. Otherwise the node
        /// keeps the token's text, the mapped keyword and atom metadata passed by reference.
        /// </summary>
        OraOverridingOrFinalOrInstantiableKeyword ToOverridingOrFinalOrInstantiableKeyword(Token token)
        {
            if (token != null)
            {
                // typeof(...).Name evaluates to "OverridingOrFinalOrInstantiable", the label under
                // which the mapper resolves the token.
                var keyword = typeof(OverridingOrFinalOrInstantiable).Name;
                return new OraOverridingOrFinalOrInstantiableKeyword(token.val, mapper.GetKeyword<OverridingOrFinalOrInstantiable>(token, keyword), ref CreateAtomMetadata(token));
            }
            return null;
        }
        /// <summary>
        /// The MEMBER or STATIC prefix and the IS/AS token are mapped by helper methods rather than
        /// ToAtom, because each can be one of several keywords.
        /// </summary>
        protected virtual OraSubProgramSpec CreateSubProgramSpec(Token memberOrStatic, IOraSubProgramSpecDefinition definition, Token isAs, OraPlProceduralSourceBody body)
        {
            return new OraSubProgramSpec(
            ToOraMemberOrStaticKeyword(memberOrStatic),
            definition,
            ToOraIsAsKeyword(isAs),
            body);
        }
        /// <summary>
        /// Same null-or-map pattern as the other keyword helpers, using the MemberOrStatic family.
        /// Since it is virtual, a derived parser can change how these keywords map.
        /// </summary>
        protected virtual OraMemberOrStaticKeyword ToOraMemberOrStaticKeyword(Token token)
        {
            if (token != null)
            {
                var keyword = typeof(MemberOrStatic).Name;
                return new OraMemberOrStaticKeyword(token.val, mapper.GetKeyword<MemberOrStatic>(token, keyword), ref CreateAtomMetadata(token));
            }
            return null;
        }
        /// <summary>
        /// Most of these tokens are optional parts of a constructor declaration. Each becomes an
        /// atom tagged with its fixed keyword, except IS/AS, which goes through ToOraIsAsKeyword.
        /// SELF is the only Ora-specific keyword here.
        /// </summary>
        protected virtual OraConstructorSpec CreateConstructorSpec(Token final, Token instantiable, Token constructor, Token function, SqlDataType dataType, OraConstructorSpecOutDefinition outDef, Token returnTk, Token self, Token aas, Token result, Token isAs, OraPlProceduralSourceBody body)
        {
            return new OraConstructorSpec(
            ToAtom(final, Keyword.Final),
            ToAtom(instantiable, Keyword.Instantiable),
            ToAtom(constructor, Keyword.Constructor),
            ToAtom(function, Keyword.Function),
            dataType,
            outDef,
            ToAtom(returnTk, Keyword.Return),
            ToAtom(self, OraKeyword.Self),
            ToAtom(aas, Keyword.Aas),
            ToAtom(result, Keyword.Result),
            ToOraIsAsKeyword(isAs),
            body);
        }
        /// <summary>
        /// Models the parenthesised SELF IN OUT &lt;type&gt; head. An optional comma leads into the
        /// remaining parameter list.
        /// </summary>
        protected virtual OraConstructorSpecOutDefinition CreateConstructorSpecOutDefinition(Token lpar, Token self, Token inTk, Token outTk, SqlDataType dataType, Token comma, SqlParameterList parameters, Token rpar)
        {
            return new OraConstructorSpecOutDefinition(
            ToAtom(lpar, Punctuator.Lpar),
            ToAtom(self, OraKeyword.Self),
            ToAtom(inTk, Keyword.In),
            ToAtom(outTk, Keyword.Out),
            dataType,
            ToAtom(comma, Punctuator.Comma),
            parameters,
            ToAtom(rpar, Punctuator.Rpar));

        }
        /// <summary>
        /// The MEMBER token reuses ToOraMemberOrStaticKeyword, so it is resolved in the
        /// MemberOrStatic family rather than getting its own mapping.
        /// </summary>
        protected virtual OraMapOrderFunctionSpec CreateMapOrderFunctionSpec(Token mapOrOrder, Token member, OraPlFunctionHeading definition, Token isAs, OraPlProceduralSourceBody body)
        {
            return new OraMapOrderFunctionSpec(
            ToMapOrOrderKeyword(mapOrOrder),
            ToOraMemberOrStaticKeyword(member),
            definition,
            ToOraIsAsKeyword(isAs),
            body);
        }
        /// <summary>
        /// MAP or ORDER is mapped in the MapOrOrder family; a null token gives null.
        /// </summary>
        OraMapOrOrderKeyword ToMapOrOrderKeyword(Token token)
        {
            if (token != null)
            {
                var keyword = typeof(MapOrOrder).Name;
                return new OraMapOrOrderKeyword(token.val, mapper.GetKeyword<MapOrOrder>(token, keyword), ref CreateAtomMetadata(token));
            }
            return null;
        }
        /// <summary>
        /// The closing END atom here uses the ANSI Keyword.End_, unlike the Dollar-if nodes, which
        /// use OraKeyword.End_.
        /// </summary>
        protected virtual OraTypeDeclBody CreateTypeDeclBody(Token tkias, IList<OraTypeDeclElement> bodyElement, Token tkend)
        {
            return new OraTypeDeclBody
            (
                ToOraIsAsKeyword(tkias),
                bodyElement.ToSeq(),
                ToAtom(tkend, Keyword.End_)
             );
        }
        /// <summary>
        /// Wraps one body element with its optional inheritance clauses, MEMBER/STATIC keyword and
        /// the terminating semicolon atom.
        /// </summary>
        protected virtual OraTypeDeclElement CreateTypeDeclElement(IList<OraCreateTypeInheritanceClause> inheritanceClause, Token memberOrStatic, IOraTypeDeclElement objectDeclaration, Token tkscolon)
        {
            return new OraTypeDeclElement(
            inheritanceClause.ToSeq(),
            ToOraMemberOrStaticKeyword(memberOrStatic),
            objectDeclaration,
            ToAtom(tkscolon, Punctuator.Semicolon));
        }

        /// <summary>
        /// Null content and comma lists are replaced with empty arrays, so ToCommaSeq always
        /// receives lists. For example, XMLELEMENT with only a name passes two null lists and gets
        /// two empty arrays.
        /// </summary>
        protected virtual OraXmlElement CreateOraXmlElement(Token xmlElement, Token lpar, Token nameForm, SqlExpr elementName, Token comma, IList<SqlExpr> contents, IList<Token> commas, Token rpar)
        {
            return new OraXmlElement(
            ToAtom(xmlElement, OraKeyword.XmlElement),
            ToAtom(lpar, Punctuator.Lpar),
            ToXmlElementNameFormKeyword(nameForm),
            elementName,
            ToAtom(comma, Punctuator.Comma),
            this.ToCommaSeq(contents ?? Array.Empty<SqlExpr>(), commas ?? Array.Empty<Token>()),
            ToAtom(rpar, Punctuator.Rpar));
        }

        /// <summary>
        /// An absent name-form token returns null before the mapper is consulted.
        /// </summary>
        protected virtual OraXmlElementNameFormKeyword ToXmlElementNameFormKeyword(Token token)
        {
            if (token == null)
            {
                return null;
            }

            // This literal equals typeof(XmlElementNameForm).Name, which is the label form the
            // other keyword helpers compute.
            var keywordName = "XmlElementNameForm";
            return new OraXmlElementNameFormKeyword(token.val, mapper.GetKeyword<XmlElementNameForm>(token, keywordName), ref CreateAtomMetadata(token));
        }

        /// <summary>
        /// The target name is converted into a name expression with ToNameExpr before it is stored.
        /// </summary>
        protected virtual OraXmlPi CreateOraXmlPi(Token xmlpi, Token lpar, Token nameKeyword, SqlName target, Token comma, SqlExpr value, Token rpar)
        {
            return new OraXmlPi(
            ToAtom(xmlpi, OraKeyword.XmlPi),
            ToAtom(lpar, Punctuator.Lpar),
            ToAtom(nameKeyword, Keyword.Name),
            target.ToNameExpr(),
            ToAtom(comma, Punctuator.Comma),
            value,
            ToAtom(rpar, Punctuator.Rpar));
        }

        /// <summary>
        /// The DOCUMENT or CONTENT token is mapped by ToXmlSerializeDocumentContentKeyword. The AS
        /// token and data type are merged into one node by CreateOraXmlSerializeAsType, and the
        /// indent clause is passed through unchanged.
        /// </summary>
        protected virtual OraXmlSerialize CreateOraXmlSerialize(
            Token tkxs,
            Token lpar,
            Token tkdc,
            SqlExpr expr,
            Token tkas,
            SqlDataType dataType,
            OraXmlSerializeIndent indent,
            Token rpar)
        {
            return new OraXmlSerialize(
            ToAtom(tkxs, OraKeyword.XmlSerialize),
            ToAtom(lpar, Punctuator.Lpar),
            ToXmlSerializeDocumentContentKeyword(tkdc),
            expr,
            CreateOraXmlSerializeAsType(tkas, dataType),
            indent,
            ToAtom(rpar, Punctuator.Rpar));
        }
    }
}
