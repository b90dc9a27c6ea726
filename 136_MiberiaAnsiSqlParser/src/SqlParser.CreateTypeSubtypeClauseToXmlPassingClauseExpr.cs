/*
 * Builds the parser's syntax-tree nodes for CREATE TYPE clauses, GRANT and REVOKE statements,
 * routine designators, XML namespace declarations, XML PASSING clauses and condition handlers,
 * using scanned tokens and nodes the grammar has already built. Single keyword and punctuation
 * tokens become atoms through ToAtom, each tagged with the Keyword, Punctuator or Operator value
 * it is expected to be. Separated lists are built by handing the items and their comma tokens
 * together to ToCommaSeq. Unseparated lists go through ToSeq. Tokens that can stand for several
 * keywords are turned into enum-backed keyword nodes, either by a switch on the token kind or by
 * the shared mapper. Most factories are protected virtual, so a derived parser can change what any
 * one grammar rule produces.
 */
namespace Miberia.AnsiSql.Parser
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Parser;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.Parser.KeywordMapping;
    using array = global::System.Array;
    using bool_ = System.Boolean;
    using SqlToken = Zenletia.Parsers.Coco.Token;

    public partial class SqlParser :
        BaseParser<SqlSource>,
        ISqlParser
    {
        /// <summary>
        /// The UNDER token becomes an atom tagged Keyword.Under, and the supertype name is stored
        /// as given.
        /// </summary>
        protected virtual SqlCreateTypeSubtypeClause CreateTypeSubtypeClause(SqlToken under, SqlName superTypeName)
        {
            return new SqlCreateTypeSubtypeClause(this.ToAtom(under, Keyword.Under), superTypeName);
        }

        /// <summary>
        /// The AS token is tagged with Keyword.Aas, the member this parser uses for the AS keyword.
        /// </summary>
        protected virtual SqlCreateTypeDefinition CreateTypeDefinition(SqlToken asKeyword, SqlCreateTypeDefinitionBody typeDefinitionBody)
        {
            return new SqlCreateTypeDefinition(this.ToAtom(asKeyword, Keyword.Aas), typeDefinitionBody);
        }

        protected virtual SqlCreateTypePredefinedDefinition CreatePredefinedTypeDefinition(SqlDataType dataType)
        {
            return new SqlCreateTypePredefinedDefinition(dataType);
        }

        /// <summary>
        /// The parenthesised element list keeps its parentheses as atoms, and its elements and
        /// separating commas are merged into one sequence by ToCommaSeq.
        /// </summary>
        protected virtual SqlCreateTypeElementList CreateTypeElementList(SqlToken lp, IList<SqlCreateTypeElement> cd, IList<SqlToken> comma, SqlToken rp)
        {
            return new SqlCreateTypeElementList(this.ToAtom(lp, Punctuator.Lpar), this.ToCommaSeq<SqlCreateTypeElement>(cd, comma), this.ToAtom(rp, Punctuator.Rpar));
        }

        /// <summary>
        /// The element is a Choice between a table element and a custom type element, and it is
        /// wrapped without inspecting which branch it holds.
        /// </summary>
        protected virtual SqlCreateTypeElement CreateTypeElement(Choice<SqlTableElement, SqlCreateTypeCustomElement> element)
        {
            return new SqlCreateTypeElement(element);
        }

        /// <summary>
        /// Type options have no separators, so the list is turned into a sequence with ToSeq rather
        /// than ToCommaSeq.
        /// </summary>
        protected virtual SqlCreateTypeOptionList CreateTypeOptionList(IList<SqlCreateTypeBaseOption> optionList)
        {
            return new SqlCreateTypeOptionList(optionList.ToSeq());
        }

        /// <summary>
        /// The NOT token becomes an atom, and the option token itself is resolved through
        /// ToFinalInstantiableKeyword.
        /// </summary>
        protected virtual SqlCreateTypeOption CreateTypeOption(SqlToken notKeyword, SqlToken optionToken)
        {
            return new SqlCreateTypeOption(this.ToAtom(notKeyword, Keyword.Not), this.ToFinalInstantiableKeyword(optionToken));
        }

        /// <summary>
        /// All three tokens of WITH GRANT OPTION are kept as separate atoms; OPTION uses
        /// Keyword.Option_.
        /// </summary>
        protected virtual SqlWithGrantOption CreateWithGrantOption(SqlToken tkwith, SqlToken tkgrant, SqlToken tkoption)
        {
            return new SqlWithGrantOption(this.ToAtom(tkwith, Keyword.With), this.ToAtom(tkgrant, Keyword.Grant), this.ToAtom(tkoption, Keyword.Option_));
        }

        /// <summary>
        /// The grantor token is wrapped as a one-part name expression through CreateSingleNameExpr.
        /// </summary>
        protected virtual SqlGrantedByDefaultOption CreateGrantedByDefaultOption(SqlToken grantor)
        {
            return new SqlGrantedByDefaultOption(this.CreateSingleNameExpr(grantor));
        }

        /// <summary>
        /// GRANTED and BY become atoms, and the grantor body node is passed through unchanged.
        /// </summary>
        protected virtual SqlGrantedByGrantor CreateGrantedByGrantor(SqlToken tkgranted, SqlToken tkby, SqlGrantedByBody grantor)
        {
            return new SqlGrantedByGrantor(this.ToAtom(tkgranted, Keyword.Granted), this.ToAtom(tkby, Keyword.By), grantor);
        }

        /// <summary>
        /// The CASCADE or RESTRICT token is resolved through ToCascadeRestrictKeyword.
        /// </summary>
        protected virtual SqlRevokeOperationOption CreateRevokeOperation(SqlToken operation)
        {
            return new SqlRevokeOperationOption(this.ToCascadeRestrictKeyword(operation));
        }

        protected virtual SqlWithHierarchyOption CreateWithHierarchyOption(SqlToken tkwith, SqlToken tkhier, SqlToken tkoption)
        {
            return new SqlWithHierarchyOption(this.ToAtom(tkwith, Keyword.With), this.ToAtom(tkhier, Keyword.Hierarchy), this.ToAtom(tkoption, Keyword.Option_));
        }

        /// <summary>
        /// ALL and PRIVILEGES are stored as two atoms.
        /// </summary>
        protected virtual SqlAllPrivileges CreateAllPrivileges(SqlToken tkall, SqlToken tkprivileges)
        {
            return new SqlAllPrivileges(this.ToAtom(tkall, Keyword.All), this.ToAtom(tkprivileges, Keyword.Privileges));
        }

        protected virtual SqlRolePrivileges CreateRolePrivileges(SqlNameList names)
        {
            return new SqlRolePrivileges(names);
        }

        /// <summary>
        /// The name list is stored between its two parenthesis atoms.
        /// </summary>
        protected virtual SqlGrantedNames CreateGrantedNames(SqlToken tklpar, SqlNameList names, SqlToken tkrpar)
        {
            return new SqlGrantedNames(this.ToAtom(tklpar, Punctuator.Lpar), names, this.ToAtom(tkrpar, Punctuator.Rpar));
        }

        /// <summary>
        /// Pairs a privilege node with the parenthesised names it applies to.
        /// </summary>
        protected virtual SqlGrantedPrivilege CreateGrantedPrivilege(ISqlGrant grantedPrivilege, SqlGrantedNames names)
        {
            return new SqlGrantedPrivilege(grantedPrivilege, names);
        }

        protected virtual SqlParenthesizedNameList CreateParenthesizedNameList(SqlToken tklpar, SqlNameList nameList, SqlToken tkrpar)
        {
            return new SqlParenthesizedNameList(this.ToAtom(tklpar, Punctuator.Lpar), nameList, this.ToAtom(tkrpar, Punctuator.Rpar));
        }

        /// <summary>
        /// The action token goes through ToActionKeyword, which returns null when the token is
        /// null.
        /// </summary>
        protected virtual SqlActionKeywordValue CreateActionKeywordValue(SqlToken tk, SqlParenthesizedNameList nameList)
        {
            return new SqlActionKeywordValue(this.ToActionKeyword(tk), nameList);
        }

        /// <summary>
        /// A null token gives null, so optional action keywords pass straight through. Otherwise
        /// the result keeps the token text, the ActionKeywordEnum value chosen by the mapper, and
        /// the atom metadata from CreateAtomMetadata, which is passed by reference.
        /// </summary>
        protected virtual SqlActionKeyword ToActionKeyword(SqlToken keyw)
        {
            if ((keyw == null))
            {
                return null;
            }

            // kt is the simple type name of the enum, "ActionKeywordEnum", and it is handed to the
            // mapper together with the token.
            string kt = (typeof(ActionKeywordEnum)).Name;
            return new SqlActionKeyword(keyw.val, mapper.GetKeyword<ActionKeywordEnum>(keyw, kt), ref this.CreateAtomMetadata(keyw));
        }

        /// <summary>
        /// Actions and their separating commas become one comma sequence.
        /// </summary>
        protected virtual SqlActionPrivileges CreateActionPrivileges(IList<ISqlAction> actions, IList<SqlToken> commas)
        {
            return new SqlActionPrivileges(this.ToCommaSeq<ISqlAction>(actions, commas));
        }

        /// <summary>
        /// Joins the privilege list, the ON atom and the object the privileges apply to.
        /// </summary>
        protected virtual SqlPrivileges CreatePrivileges(ISqlObjectPrivileges privileges, SqlToken tkon, ISqlObjectNamePrivileges privilegesObject)
        {
            return new SqlPrivileges(privileges, this.ToAtom(tkon, Keyword.On), privilegesObject);
        }

        /// <summary>
        /// Only the TABLES token is kept, as an atom.
        /// </summary>
        protected virtual SqlTablePrivileges CreateTablePrivileges(SqlToken tables)
        {
            return new SqlTablePrivileges(this.ToAtom(tables, Keyword.Tables));
        }

        /// <summary>
        /// Builds ALL &lt;objects&gt; IN SCHEMA with three atoms around the schema-object node.
        /// </summary>
        protected virtual SqlAllSchemaPrivileges CreateAllSchemaPrivileges(SqlToken tkall, SqlAllSchemaPrivilegesObject schemaObject, SqlToken tkin, SqlToken schema)
        {
            return new SqlAllSchemaPrivileges(this.ToAtom(tkall, Keyword.All), schemaObject, this.ToAtom(tkin, Keyword.In), this.ToAtom(schema, Keyword.Schema));
        }

        /// <summary>
        /// The object type node is kept alongside the comma-separated object names.
        /// </summary>
        protected virtual SqlPrivilegedObject CreatePrivilegedObject(ISqlPrivilegedObjectType objectType, IList<SqlName> names, IList<SqlToken> commas)
        {
            return new SqlPrivilegedObject(objectType, this.ToCommaSeq<SqlName>(names, commas));
        }

        protected virtual SqlPrivilegedObjectNames CreatePrivilegedObjectNames(IList<SqlName> names, IList<SqlToken> commas)
        {
            // Each name is first rewritten by ToReferencedName. The results are collected with
            // ToList so ToCommaSeq receives a list, which is then paired with the commas.
            return new SqlPrivilegedObjectNames(this.ToCommaSeq<SqlName>(names.Select(this.ToReferencedName).ToList(), commas));
        }

        protected virtual SqlGrantStatement CreateGrantStatement(SqlToken tkgrant, ISqlPrivilegesBody grantPrivileges, SqlToken tkfromto, IList<ISqlDataControlRole> role, IList<SqlToken> commas, IList<ISqlDataControlStatementOption> grantOptions)
        {
            // The FROM/TO token goes through ToFromKeyword. Grant options have no separators, so
            // they use ToSeq while roles use ToCommaSeq.
            return new SqlGrantStatement(this.ToAtom(tkgrant, Keyword.Grant), grantPrivileges, this.ToFromKeyword(tkfromto), this.ToCommaSeq<ISqlDataControlRole>(role, commas), grantOptions.ToSeq());
        }

        protected virtual SqlRevokeStatement CreateRevokeStatement(SqlToken tkrevoke, IList<ISqlRevokeOption> revokeOption, ISqlPrivilegesBody grantPrivileges, SqlToken tkfromto, IList<ISqlDataControlRole> role, IList<SqlToken> commas, IList<ISqlDataControlStatementOption> grantOptions)
        {
            // Built like CreateGrantStatement but with a REVOKE atom, plus the revoke options that
            // come before the privileges, sequenced with ToSeq.
            return new SqlRevokeStatement(this.ToAtom(tkrevoke, Keyword.Revoke), revokeOption.ToSeq(), grantPrivileges, this.ToFromKeyword(tkfromto), this.ToCommaSeq<ISqlDataControlRole>(role, commas), grantOptions.ToSeq());
        }

        protected virtual SqlGrantOptionFor CreateGrantOptionFor(SqlToken grant, SqlToken option, SqlToken for_)
        {
            // GRANT OPTION FOR is stored as three atoms; FOR uses Keyword.For.
            return new SqlGrantOptionFor(this.ToAtom(grant, Keyword.Grant), this.ToAtom(option, Keyword.Option_), this.ToAtom(for_, Keyword.For));
        }

        /// <summary>
        /// A null token gives null. Only ROUTINE, FUNCTION, PROCEDURE and METHOD token kinds are
        /// accepted, and any other kind throws InvalidOperationException with the token text. For
        /// example, a PROCEDURE token keeps its scanned text and gets RoutineKeywordEnum.Procedure.
        /// </summary>
        protected virtual SqlRoutineKeyword ToRoutineKeyword(SqlToken keyw)
        {
            if ((keyw == null))
            {
                return null;
            }

            RoutineKeywordEnum targetKeyword;
            switch (keyw.kind)
            {
                case Tokens.ROUTINE:
                    targetKeyword = RoutineKeywordEnum.Routine;
                    break;
                case Tokens.FUNCTION:
                    targetKeyword = RoutineKeywordEnum.Function;
                    break;
                case Tokens.PROCEDURE:
                    targetKeyword = RoutineKeywordEnum.Procedure;
                    break;
                case Tokens.METHOD:
                    targetKeyword = RoutineKeywordEnum.Method;
                    break;
                default:
                    throw new InvalidOperationException(("Invalid Token: " + keyw.val));
            }

            // The node keeps the token text as scanned, the chosen enum value and the token's atom
            // metadata.
            return new SqlRoutineKeyword(keyw.val, targetKeyword, ref this.CreateAtomMetadata(keyw));
        }

        /// <summary>
        /// The instance, static or constructor token and the routine token are converted
        /// separately, and either may come back as a keyword node or null.
        /// </summary>
        protected virtual SqlRoutineType CreateRoutineType(SqlToken tk, SqlToken routine)
        {
            return new SqlRoutineType(this.ToInstanceStaticConstructorKeyword(tk), this.ToRoutineKeyword(routine));
        }

        protected virtual SqlDataTypeList CreateDataTypeList(SqlToken tklpar, IList<SqlDataType> dataType, IList<SqlToken> commas, SqlToken tkrpar)
        {
            return new SqlDataTypeList(this.ToAtom(tklpar, Punctuator.Lpar), this.ToCommaSeq<SqlDataType>(dataType, commas), this.ToAtom(tkrpar, Punctuator.Rpar));
        }

        protected virtual SqlRoutineDesignator CreateRoutineDesignator(SqlToken tkspecific, SqlRoutineType routineType, SqlName name, SqlParameterList parameterDeclarationList, SqlToken tkfor, SqlName nameFor)
        {
            // SPECIFIC and FOR become atoms, while the routine type, both names and the parameter
            // list are passed through as built.
            return new SqlRoutineDesignator(this.ToAtom(tkspecific, Keyword.Specific), routineType, name, parameterDeclarationList, this.ToAtom(tkfor, Keyword.For), nameFor);
        }

        protected virtual SqlRoutinePrivileges CreateRoutinePrivileges(SqlRoutineDesignator routine)
        {
            return new SqlRoutinePrivileges(routine);
        }

        /// <summary>
        /// CHARACTER and SET are two separate atoms before the character set name.
        /// </summary>
        protected virtual SqlCharacterSet CreateCharacterSet(SqlToken tkchar, SqlToken tkset, SqlName name)
        {
            return new SqlCharacterSet(this.ToAtom(tkchar, Keyword.Character), this.ToAtom(tkset, Keyword.Set), name);
        }

        protected virtual SqlCharacterSetPrivileges CreateCharacterSetPrivileges(SqlCharacterSet charSet)
        {
            return new SqlCharacterSetPrivileges(charSet);
        }

        /// <summary>
        /// Works like ToActionKeyword but resolves against the ObjectNameKeyword enum: null gives
        /// null, and otherwise the mapper chooses the value using the enum's type name.
        /// </summary>
        protected virtual SqlObjectNameKeyword ToObjectNameKeyword(SqlToken tk)
        {
            if ((tk == null))
            {
                return null;
            }

            string kt = (typeof(ObjectNameKeyword)).Name;
            return new SqlObjectNameKeyword(tk.val, mapper.GetKeyword<ObjectNameKeyword>(tk, kt), ref this.CreateAtomMetadata(tk));
        }

        /// <summary>
        /// The privilege token goes through ToObjectNameKeyword, so a null token gives a privilege
        /// holding null.
        /// </summary>
        protected virtual SqlObjectPrivilege CreateObjectPrivilege(SqlToken tk)
        {
            return new SqlObjectPrivilege(this.ToObjectNameKeyword(tk));
        }

        protected virtual SqlActionSelectMethodList CreateActionSelectMethodList(SqlToken tkselect, SqlToken tklpar, IList<SqlRoutineDesignator> routine, IList<SqlToken> commas, SqlToken tkrpar)
        {
            // SELECT, the parentheses and the comma-separated routine designators are combined
            // into one node.
            return new SqlActionSelectMethodList(this.ToAtom(tkselect, Keyword.Select), this.ToAtom(tklpar, Punctuator.Lpar), this.ToCommaSeq<SqlRoutineDesignator>(routine, commas), this.ToAtom(tkrpar, Punctuator.Rpar));
        }

        protected virtual SqlNameExprValue CreateNameExprValue(SqlToken tk, SqlToken tkeq, SqlExpr expr)
        {
            // The single token becomes a one-part SqlName through CreateName, which gets a
            // one-item token list and an empty separator list. The equals sign is an atom tagged
            // Operator.Equal.
            return new SqlNameExprValue(this.CreateName(new List<SqlToken>() {
                        tk
                    }, new List<SqlToken>()), this.ToAtom(tkeq, Operator.Equal), expr);
        }

        /// <summary>
        /// Unlike most factories here, this one is not virtual, so a derived parser cannot override
        /// it.
        /// </summary>
        protected SqlGoto CreateGotoStatement(SqlToken gotoToken, SqlName label)
        {
            return new SqlGoto(this.ToAtom(gotoToken, Keyword.Goto), label);
        }

        protected virtual SqlGeneratedClauseValue CreateGeneratedAsIdentity(SqlToken tkas, SqlToken tkidentity, SqlCommonSequenceGeneratorOptions cs)
        {
            // The declared return type is the base SqlGeneratedClauseValue, but the object built
            // is a SqlGeneratedAsIdentity holding the AS and IDENTITY atoms and the sequence
            // options.
            return new SqlGeneratedAsIdentity(this.ToAtom(tkas, Keyword.Aas), this.ToAtom(tkidentity, Keyword.Identity), cs);
        }

        protected virtual SqlGeneratedClauseValue CreateGeneratedAsRow(SqlToken tkas, SqlToken tkr, SqlToken tk)
        {
            // Builds a SqlGeneratedAsRow. The final token is resolved by ToStartEndKeyword.
            return new SqlGeneratedAsRow(this.ToAtom(tkas, Keyword.Aas), this.ToAtom(tkr, Keyword.Row), this.ToStartEndKeyword(tk));
        }

        protected virtual SqlXmlNamespacesDeclaration CreateXmlNamespacesDeclaration(SqlToken xmlns, SqlToken lpar, IList<SqlXmlNamespacesValue> nsv, IList<SqlToken> commas, SqlToken rpar)
        {
            // The namespace values and their commas form one sequence between the XMLNAMESPACES
            // and parenthesis atoms.
            return new SqlXmlNamespacesDeclaration(this.ToAtom(xmlns, Keyword.Xmlnamespaces), this.ToAtom(lpar, Punctuator.Lpar), this.ToCommaSeq<SqlXmlNamespacesValue>(nsv, commas), this.ToAtom(rpar, Punctuator.Rpar));
        }

        protected virtual SqlXmlNamespacesDeclarationDefault CreateXmlNamespacesDeclarationDefault(SqlToken tkd, SqlExpr expr)
        {
            // The DEFAULT atom is stored with the namespace expression that follows it.
            return new SqlXmlNamespacesDeclarationDefault(this.ToAtom(tkd, Keyword.Default), expr);
        }

        protected virtual SqlXmlNamespacesDeclarationNoDefault CreateXmlNAmespacesDeclarationNoDefault(SqlToken tkn, SqlToken tkd)
        {
            // NO DEFAULT is kept as two atoms.
            return new SqlXmlNamespacesDeclarationNoDefault(this.ToAtom(tkn, Keyword.No), this.ToAtom(tkd, Keyword.Default));
        }

        protected virtual SqlXmlNamespacesDeclarationLiteralAs CreateXmlNamespacesDeclarationLiteralAs(SqlExpr expr)
        {
            // Wraps the literal-AS expression without adding any atoms.
            return new SqlXmlNamespacesDeclarationLiteralAs(expr);
        }

        /// <summary>
        /// A null token gives null. Only REF and VALUE kinds are accepted, and others throw
        /// InvalidOperationException. CreateXmlPassingClause uses this for the word after BY.
        /// </summary>
        protected virtual SqlRefValueKeyword ToRefValueKeyword(SqlToken tk)
        {
            if ((tk == null))
            {
                return null;
            }

            RefValueKeyword targetKeyword;
            switch (tk.kind)
            {
                case Tokens.REF:
                    targetKeyword = RefValueKeyword.Ref;
                    break;
                case Tokens.VALUE:
                    targetKeyword = RefValueKeyword.Value;
                    break;
                default:
                    throw new InvalidOperationException(("Invalid Token: " + tk.val));
            }

            return new SqlRefValueKeyword(tk.val, targetKeyword, ref this.CreateAtomMetadata(tk));
        }

        /// <summary>
        /// A null token gives null. CONTINUE, EXIT and UNDO map to ConditionHandler values, and any
        /// other kind throws InvalidOperationException with the token text.
        /// </summary>
        protected virtual SqlConditionHandlerKeyword ToConditionHandler(SqlToken tk)
        {
            if ((tk == null))
            {
                return null;
            }

            ConditionHandler targetKeyword;
            switch (tk.kind)
            {
                case Tokens.CONTINUE:
                    targetKeyword = ConditionHandler.Continue;
                    break;
                case Tokens.EXIT:
                    targetKeyword = ConditionHandler.Exit;
                    break;
                case Tokens.UNDO:
                    targetKeyword = ConditionHandler.Undo;
                    break;
                default:
                    throw new InvalidOperationException(("Invalid Token: " + tk.val));
            }

            return new SqlConditionHandlerKeyword(tk.val, targetKeyword, ref this.CreateAtomMetadata(tk));
        }

        /// <summary>
        /// This method is not virtual, but it takes the enum value from the virtual
        /// ToConditionHandlerValueKind, so a derived parser changes the accepted kinds by
        /// overriding that method.
        /// </summary>
        protected SqlConditionHandlerValueKeyword ToConditionHandlerValue(SqlToken tk)
        {
            if ((tk == null))
            {
                return null;
            }

            ConditionHandlerValue targetKeyword = this.ToConditionHandlerValueKind(tk);
            return new SqlConditionHandlerValueKeyword(tk.val, targetKeyword, ref this.CreateAtomMetadata(tk));
        }

        /// <summary>
        /// There is no null check here, so callers must pass a token; ToConditionHandlerValue
        /// returns null before calling this. Only SQLEXCEPTION, SQLWARNING and OTHERS are accepted,
        /// and other kinds throw InvalidOperationException.
        /// </summary>
        protected virtual ConditionHandlerValue ToConditionHandlerValueKind(SqlToken tk)
        {
            switch (tk.kind)
            {
                case Tokens.SQLEXCEPTION:
                    return ConditionHandlerValue.SqlException;
                case Tokens.SQLWARNING:
                    return ConditionHandlerValue.SqlWarning;
                case Tokens.OTHERS:
                    return ConditionHandlerValue.Others;
                default:
                    throw new InvalidOperationException(("Invalid Token: " + tk.val));
            }
        }

        protected virtual SqlXmlPassingClause CreateXmlPassingClause(SqlToken pt, SqlToken bt, SqlToken tk, IList<SqlXmlPassingClauseExpr> items, IList<SqlToken> commas)
        {
            // PASSING and BY become atoms, the REF/VALUE token goes through ToRefValueKeyword
            // (null if it is absent), and the passed expressions are combined with their commas.
            return new SqlXmlPassingClause(this.ToAtom(pt, Keyword.Passing), this.ToAtom(bt, Keyword.By), this.ToRefValueKeyword(tk), this.ToCommaSeq<SqlXmlPassingClauseExpr>(items, commas));
        }

        /// <summary>
        /// Wraps one passed expression so ToCommaSeq in CreateXmlPassingClause can sequence it with
        /// the others.
        /// </summary>
        protected virtual SqlXmlPassingClauseExpr CreateXmlPassingClauseExpr(SqlExpr expression)
        {
            return new SqlXmlPassingClauseExpr(expression);
        }
    }
}
