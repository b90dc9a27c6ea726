/*
 * Builds the parser's syntax-tree nodes for several statement families: ALTER TYPE cascade
 * options, ALTER TRIGGER, PACKAGE, FUNCTION and SESSION, PL constraints, CREATE TYPE pieces such
 * as object, subtype, varray and nested table definitions, DEFAULT clauses, XML columns and
 * materialized-view parts. Each protected factory receives tokens and already-built sub-nodes and
 * returns one node. Tokens become keyword or punctuator atoms through ToAtom. Parts that may be
 * absent are cast to Option, alternatives are cast to Choice, and lists become sequences through
 * ToSeq or ToCommaSeq. Most factories are virtual, so a derived parser can swap in its own node
 * types.
 */
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using Zenletia.Common.AST;
using System.Collections.Generic;
using KeywordAlias = Miberia.AnsiSql.AST.Keyword;
using OraKeywordAlias = Miberia.Ora.Sql.Ast.Keyword;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;

namespace Miberia.Ora.Parser
{
    public partial class OraParser
    {
        /// <summary>
        /// The CASCADE keyword is required, while the table-data handling and the exceptions clause
        /// are each stored as an Option and may be missing.
        /// </summary>
        protected virtual OraAlterTypeCascadeClause CreateAlterTypeCascadeClause(Token cascade, OraAlterTypeTableDataHandling tableDataHandling, OraAlterTypeExceptionsClause exceptions)
        => new OraAlterTypeCascadeClause(
            ToAtom(cascade, KeywordAlias.Cascade),
            (Option<OraAlterTypeTableDataHandling>)tableDataHandling,
            (Option<OraAlterTypeExceptionsClause>)exceptions
        );

        /// <summary>
        /// Exactly one branch is stored. INCLUDING TABLE DATA wins whenever it is non-null;
        /// otherwise the CONVERT TO SUBSTITUTABLE node fills the choice.
        /// </summary>
        protected virtual OraAlterTypeTableDataHandling CreateAlterTypeTableDataHandling(OraAlterTypeIncludingTableData including, OraAlterTypeConvertToSubstitutable convert)
        => new OraAlterTypeTableDataHandling(
            including != null ? (Choice<OraAlterTypeIncludingTableData, OraAlterTypeConvertToSubstitutable>)including : convert
        );

        /// <summary>
        /// NOT is the only optional keyword here, which distinguishes NOT INCLUDING TABLE DATA from
        /// INCLUDING TABLE DATA. The other three tokens are mandatory.
        /// </summary>
        protected virtual OraAlterTypeIncludingTableData CreateAlterTypeIncludingTableData(Token @not, Token including, Token table, Token data)
        => new OraAlterTypeIncludingTableData(
            (Option<SqlKeyword>)ToAtom(@not, KeywordAlias.Not),
            ToAtom(including, KeywordAlias.Including),
            ToAtom(table, KeywordAlias.Table),
            ToAtom(data, KeywordAlias.Data)
        );

        protected virtual OraAlterTypeConvertToSubstitutable CreateAlterTypeConvertToSubstitutable(Token convert, Token to, Token substitutable)
        => new OraAlterTypeConvertToSubstitutable(
            ToAtom(convert, KeywordAlias.Convert),
            ToAtom(to, KeywordAlias.To),
            ToAtom(substitutable, OraKeywordAlias.Substitutable)
        );

        /// <summary>
        /// FORCE is optional, while EXCEPTIONS and INTO are required, and the target table name is
        /// kept as given.
        /// </summary>
        protected virtual OraAlterTypeExceptionsClause CreateAlterTypeExceptionsClause(Token force, Token exceptions, Token into, SqlName tableName)
        => new OraAlterTypeExceptionsClause(
            (Option<SqlKeyword>)ToAtom(force, KeywordAlias.Force),
            ToAtom(exceptions, OraKeywordAlias.Exceptions),
            ToAtom(into, KeywordAlias.Into),
            tableName
        );

        /// <summary>
        /// Reuses the base class's rename factory and passes null for the two arguments between the
        /// RENAME and TO tokens. Only the RENAME token, the TO token and the new name are supplied.
        /// </summary>
        protected virtual ISqlAlterStatementAction CreateAlterRenameWithoutColumnOption(Token rename, Token toTkn, SqlName targetName)
            => base.CreateAlterRename(rename, null ,null, toTkn, targetName);

        /// <summary>
        /// Trigger, package and function alters share one shape: ALTER, the object keyword, the
        /// name as a referenced name, and the already-built action node.
        /// </summary>
        protected virtual OraAlterTrigger CreateAlterTrigger(Token alter, Token trigger, SqlName name, ISqlAlterStatementAction action)
        => new OraAlterTrigger(
            ToAtom(alter, KeywordAlias.Alter),
            ToAtom(trigger, KeywordAlias.Trigger),
            ToReferencedName(name),
            action
        );

        /// <summary>
        /// PACKAGE comes from the Ora keyword set, while TRIGGER and FUNCTION in the neighbouring
        /// factories come from the ANSI set.
        /// </summary>
        protected virtual OraAlterPackage CreateAlterPackage(Token alter, Token package, SqlName name, ISqlAlterStatementAction action)
        => new OraAlterPackage(
            ToAtom(alter, KeywordAlias.Alter),
            ToAtom(package, OraKeywordAlias.Package),
            ToReferencedName(name),
            action
        );

        protected virtual OraAlterFunction CreateAlterFunction(Token alter, Token function, SqlName name, ISqlAlterStatementAction action)
        => new OraAlterFunction(
            ToAtom(alter, KeywordAlias.Alter),
            ToAtom(function, KeywordAlias.Function),
            ToReferencedName(name),
            action
        );

        protected virtual OraPlConstraintOrCharacterSet CreatePlConstraintOrCharacterSet(Choice<OraPlConstraint, SqlCharacterSet> contrOrChrSet)
            => new OraPlConstraintOrCharacterSet(contrOrChrSet);

        protected virtual OraPlConstraint CreatePlConstraint(Choice<OraNumberPrecisionWithoutParenthesis, OraPlRangeBoundsClauseLowerUpper> numbprecOrRngBnds)
            => new OraPlConstraint(numbprecOrRngBnds);

        /// <summary>
        /// Builds a precision with an optional scale and no surrounding parentheses. For "10, 2"
        /// the precision is 10, and the comma plus the scale 2 form the decimals part. For "10"
        /// alone the decimals part is an empty Option, and the comma token is ignored.
        /// </summary>
        protected virtual OraNumberPrecisionWithoutParenthesis CreateNumberPrecisionWithoutParenthesis(Token timesOrLiteral, Token comma, Token scaleToken)
        {
            SqlDataTypeSizeArgument precision = ConvertFromTokenToOraPrecision(timesOrLiteral);
            // The scale token decides the branch; the comma is consulted only when a scale exists.
            if (scaleToken != null)
            {
                SqlDataTypeSizeArgument scale = ConvertFromTokenToOraPrecision(scaleToken);
                return new OraNumberPrecisionWithoutParenthesis(
                    precision,
                    new OraPrecisionDecimals(ToAtom(comma, Punctuator.Comma), scale )
                );
            }
            return new OraNumberPrecisionWithoutParenthesis(
                precision,
                (Option<OraPrecisionDecimals>)Option.Empty
            );
        }

        /// <summary>
        /// Pairs the RANGE keyword with a lower and upper bounds node that was parsed earlier.
        /// </summary>
        protected virtual OraPlRangeBoundsClauseLowerUpper CreatePlRangeBoundsClauseLowerUpper(Token range, OraPlBoundsClauseLowerUpper bounds)
            => new OraPlRangeBoundsClauseLowerUpper(
                ToAtom(range, KeywordAlias.Range), bounds
            );

        protected virtual OraPlRecordCall CreateRecordCall(SqlExpr expression)
        => new OraPlRecordCall(expression);

        protected virtual OraAlterSessionStatement CreateAlterSessionStatement(Token alter, Token session, OraAlterSessionOption option)
        => new OraAlterSessionStatement(
            ToAtom(alter, KeywordAlias.Alter),
            ToAtom(session, KeywordAlias.Session),
            option
        );

        /// <summary>
        /// The first and third tokens go through helper conversions instead of a fixed keyword
        /// constant. The second PARALLEL and the integer are null-checked before conversion. So
        /// "ENABLE PARALLEL DML" leaves both trailing Options empty, and "FORCE PARALLEL QUERY
        /// PARALLEL 4" fills both, with the integer turned into a literal atom.
        /// </summary>
        protected virtual OraAlterSessionParallel CreateAlterSessionParallel(Token enableDisableForceToken, Token parallelToken, Token ddlDmlQueryToken, Token parallel2Token, Token integer)
        => new OraAlterSessionParallel(
            toEnableDisableForceKeyword(enableDisableForceToken),
            ToAtom(parallelToken, KeywordAlias.Parallel),
            toDmlDdlQueryKeyword(ddlDmlQueryToken),
            (Option<SqlKeyword>)(parallel2Token != null ? ToAtom(parallel2Token, KeywordAlias.Parallel) : null),
            (Option<SqlLiteral>)(integer != null ? ToAtom(integer, ToLiteral(integer)) : null)
        );

        protected virtual OraAlterSessionSetClause CreateAlterSessionSetClauseOption(Token set, OraAlterSessionSetClauseOption sessionSetOption)
        => new OraAlterSessionSetClause(
            ToAtom(set, KeywordAlias.Set),
            sessionSetOption
        );

        /// <summary>
        /// Keeps the assigned expressions in their parsed order as a sequence.
        /// </summary>
        protected virtual OraParameterAssignOption CreateParameterAssignOption(IList<SqlExpr> items)
        => new OraParameterAssignOption(items.ToSeq());

        protected virtual OraForceString CreateForceString(Token force, SqlLiteral str)
        => new OraForceString(
            ToAtom(force, KeywordAlias.Force),
            str
        );

        protected virtual OraSavepointClauseOrForceString CreateSavepointOrForceString(Choice<SqlSavepointClause, OraForceString> choice)
        => new OraSavepointClauseOrForceString(choice);

        /// <summary>
        /// The AS/IS token must be non-null because its kind is read. A token of kind _AS maps to
        /// the Aas keyword, and every other kind maps to Is.
        /// </summary>
        protected virtual OraCreateTypeObjectDefinition CreateTypeObjectDefinition(Token asIsKeyword, Token objectKeyword, SqlCreateTypeDefinitionBody typeDefinitionBody)
        => new OraCreateTypeObjectDefinition(
            ToAtom(
                asIsKeyword,
                asIsKeyword.kind == Tokens._AS ? KeywordAlias.Aas : KeywordAlias.Is),
            ToAtom(objectKeyword, KeywordAlias.Object),
            typeDefinitionBody
        );

        /// <summary>
        /// Unpacks the UNDER keyword and the supertype from the subtype clause, so the clause
        /// itself must be non-null. Only those two parts and the definition body reach the new
        /// node.
        /// </summary>
        protected virtual OraCreateTypeSubtypeDefinition CreateTypeSubtypeDefinition(
            SqlCreateTypeSubtypeClause subtypeClause,
            SqlCreateTypeDefinitionBody typeDefinitionBody)
        => new OraCreateTypeSubtypeDefinition(subtypeClause.Under, subtypeClause.SuperType, typeDefinitionBody);

        /// <summary>
        /// Collects the start options in source order, OR REPLACE first and then the edition
        /// option, skipping whichever is null. Without a BODY token the base factory builds a plain
        /// type start from the same list. With BODY an Ora-specific node carries the extra keyword,
        /// so "CREATE OR REPLACE TYPE BODY" yields an Ora node whose options hold only the replace
        /// clause.
        /// </summary>
        protected virtual SqlCreateTypeStart CreateCreateTypeStart(
            Token create,
            SqlOrReplace replaceClause,
            OraEditionOption editionOption,
            Token type,
            Token tkbody)
        {
            var options = new List<SqlStartOption>();
            if(replaceClause != null)
            {
                options.Add(replaceClause);
            }
            if(editionOption != null)
            {
                options.Add(editionOption);
            }

            // Without a BODY token there is nothing Ora-specific to record, so the base factory
            // handles this case.
            if (tkbody == null)
            {
                return base.CreateCreateTypeStart(
                    create,
                    options,
                    type
                );
            }
            return new OraCreateTypeStart(
                ToAtom(create, KeywordAlias.Create),
                    options.ToSeq(),
                    CreateTypeOrDomainKeyword(type, TypeOrDomainKeyword.Type),
                    ToAtom(tkbody, OraKeywordAlias.Body)
            );
        }

        protected virtual OraCreateTypeOidClause CreateTypeOidClause(Token oidKeyword, SqlLiteral stringLiteral)
        => new OraCreateTypeOidClause(
            ToAtom(oidKeyword, OraKeywordAlias.Oid),
            stringLiteral
        );

        /// <summary>
        /// Every part of the type body is optional and is wrapped as an Option, from FORCE and the
        /// OID clause through to the trailing option list.
        /// </summary>
        protected virtual OraCreateTypeBody CreateCreateTypeBody(
            Token forceKeyword,
            OraCreateTypeOidClause oidClause,
            OraPlSharingClause sharingClause,
            OraPlDefaultCollationClause defaultCollationClause,
            OraPlPropertyClause typeProperty,
            SqlCreateTypeDefinition typeDefinition,
            SqlCreateTypeOptionList optionList)
        => new OraCreateTypeBody(
            (Option<OraKeyword>)ToAtom(forceKeyword, OraKeywordAlias.Force),
            (Option<OraCreateTypeOidClause>)oidClause,
            (Option<OraPlSharingClause>)sharingClause,
            (Option<OraPlDefaultCollationClause>)defaultCollationClause,
            (Option<OraPlPropertyClause>)typeProperty,
            (Option<SqlCreateTypeDefinition>)typeDefinition,
            (Option<SqlCreateTypeOptionList>)optionList
        );

        /// <summary>
        /// Pairs an optional NOT with the option keyword. Unlike the surrounding factories this one
        /// is not virtual, so a derived parser cannot override it.
        /// </summary>
        protected OraCreateTypeOption CreateTypeOption(
            Token notKeyword,
            Token optionToken)
        => new OraCreateTypeOption(
            (Option<SqlKeyword>)ToAtom(notKeyword, KeywordAlias.Not),
            ToOraCreateTypeOptionKeyword(optionToken));

        /// <summary>
        /// VARYING is optional, while ARRAY is required. The result fills the second branch of a
        /// varray start.
        /// </summary>
        protected virtual OraCreateTypeVaryingArrayStart CreateVaryingArrayStart(Token varying, Token array)
        => new OraCreateTypeVaryingArrayStart(
            (Option<SqlKeyword>)ToAtom(varying, KeywordAlias.Varying),
            ToAtom(array, KeywordAlias.Array)
        );

        /// <summary>
        /// This overload covers the single VARRAY keyword, which fills the first branch of the
        /// choice. The size limit sits between the two parentheses.
        /// </summary>
        protected virtual OraCreateTypeVarrayStart CreateVarrayStart(Token varray, Token lParen, SqlLiteral sizeLimit, Token rParen)
        => new OraCreateTypeVarrayStart(
            (Choice<OraKeyword, OraCreateTypeVaryingArrayStart>)ToAtom(varray, OraKeywordAlias.Varray),
            ToAtom(lParen, Miberia.AnsiSql.AST.Punctuator.Lpar),
            sizeLimit,
            ToAtom(rParen, Miberia.AnsiSql.AST.Punctuator.Rpar)
        );

        /// <summary>
        /// This overload takes a VARYING ARRAY node that is already built and puts it in the second
        /// branch of the choice.
        /// </summary>
        protected virtual OraCreateTypeVarrayStart CreateVaryingArrayStart(
            OraCreateTypeVaryingArrayStart varyingStart,
            Token lParen,
            SqlLiteral sizeLimit,
            Token rParen)
        => new OraCreateTypeVarrayStart(
            (Choice<OraKeyword, OraCreateTypeVaryingArrayStart>)varyingStart,
            ToAtom(lParen, Miberia.AnsiSql.AST.Punctuator.Lpar),
            sizeLimit,
            ToAtom(rParen, Miberia.AnsiSql.AST.Punctuator.Rpar)
        );

        /// <summary>
        /// Nested tables and varrays share one node type. Here the TABLE keyword occupies the first
        /// choice slot. The parentheses, NOT and NULL are each optional, and the element type
        /// attribute is required.
        /// </summary>
        protected virtual OraCreateTypeArrayOrTableDefinition CreateNestedTableDefinition(
            Token table,
            Token of,
            Token lParen,
            SqlTypeAttribute dataTypeAttribute,
            Token not,
            Token @null,
            Token rParen)
        => new OraCreateTypeArrayOrTableDefinition(
            (Choice<SqlKeyword, OraCreateTypeVarrayStart>)ToAtom(table, KeywordAlias.Table),
            ToAtom(of, KeywordAlias.Of),
            (Option<SqlPunctuator>)ToAtom(lParen, Miberia.AnsiSql.AST.Punctuator.Lpar),
            dataTypeAttribute,
            (Option<SqlKeyword>)ToAtom(not, KeywordAlias.Not),
            (Option<SqlKeyword>)ToAtom(@null, KeywordAlias.Null),
            (Option<SqlPunctuator>)ToAtom(rParen, Miberia.AnsiSql.AST.Punctuator.Rpar)
        );

        /// <summary>
        /// Mirrors the nested-table factory, but a varray start node occupies the first choice slot
        /// instead of the TABLE keyword.
        /// </summary>
        protected virtual OraCreateTypeArrayOrTableDefinition CreateArrayDefinition(
            OraCreateTypeVarrayStart definitionStart,
            Token of,
            Token lParen,
            SqlTypeAttribute dataTypeAttribute,
            Token not,
            Token @null,
            Token rParen)
        => new OraCreateTypeArrayOrTableDefinition(
            (Choice<SqlKeyword, OraCreateTypeVarrayStart>)definitionStart,
            ToAtom(of, KeywordAlias.Of),
            (Option<SqlPunctuator>)ToAtom(lParen, Miberia.AnsiSql.AST.Punctuator.Lpar),
            dataTypeAttribute,
            (Option<SqlKeyword>)ToAtom(not, KeywordAlias.Not),
            (Option<SqlKeyword>)ToAtom(@null, KeywordAlias.Null),
            (Option<SqlPunctuator>)ToAtom(rParen, Miberia.AnsiSql.AST.Punctuator.Rpar)
        );

        /// <summary>
        /// Returns the Ora node under the base SqlDefaultClause type, with ON NULL and the default
        /// option both optional.
        /// </summary>
        protected virtual SqlDefaultClause CreateDefaultClause(Token def, OraOnNull on, SqlDefaultOption opt)
        => new OraDefaultClause(
            ToAtom(def, KeywordAlias.Default),
            (Option<OraOnNull>)on,
            (Option<SqlDefaultOption>)opt
        );

        /// <summary>
        /// The RETURNING SEQUENCE BY REF part is optional, and the column options keep their parsed
        /// order.
        /// </summary>
        protected virtual SqlXmlRegularColumnDefinition CreateXmlRegularColumnDefinition(
            SqlColumnDefinition cd,
            OraReturningSequenceByRef retSeq,
            IList<SqlXmlRegularColumnDefinitionOption> rcde)
        => new OraXmlRegularColumnDefinition(cd, (Option<OraReturningSequenceByRef>)retSeq, rcde.ToSeq());

        protected virtual OraMaterializedViewEnableDisableClause CreateMaterializedViewEnableDisableClause(IList<SqlClause> enableDisableClauses)
        => new OraMaterializedViewEnableDisableClause(enableDisableClauses.ToSeq());

        protected virtual OraOfObjectTypeClause CreateOfObjectTypeClause(Token of, SqlName name)
        => new OraOfObjectTypeClause(
            ToAtom(of, KeywordAlias.Of),
            name
        );

        /// <summary>
        /// Combines the column elements with their separating commas into one comma sequence
        /// between the required parentheses.
        /// </summary>
        protected virtual OraMaterializedViewColumnElementList CreateMaterializedViewColumnElementList(
            Token leftParenthesis,
            IList<OraMaterializedViewColumnElement> columnElements,
            IList<Token> commas,
            Token rightParenthesis)
        => new OraMaterializedViewColumnElementList(
            ToAtom(leftParenthesis, Miberia.AnsiSql.AST.Punctuator.Lpar),
            this.ToCommaSeq(columnElements, commas),
            ToAtom(rightParenthesis, Miberia.AnsiSql.AST.Punctuator.Rpar)
        );

        /// <summary>
        /// Column encryption is optional, and the alias name is stored as given.
        /// </summary>
        protected virtual OraMaterializedViewColumnAlias CreateMaterializedViewColumnAlias(
            SqlName columnAlias,
            OraColumnEncrypt columnEncrypt)
        => new OraMaterializedViewColumnAlias(
            columnAlias,
            (Option<OraColumnEncrypt>)columnEncrypt);

        /// <summary>
        /// Wraps whichever branch was parsed: either the ON PREBUILT TABLE clause or the physical
        /// and materialized-view properties.
        /// </summary>
        protected virtual OraOnPrebuiltTableOrMaterializedViewProps CreateOnPrebuiltTableOrMaterializedViewProps(
            Choice<
                OraOnPrebuiltTableClause,
                OraPhysicalAndMaterializedViewProperties
            > onPrebuiltOrProps
        ) => new OraOnPrebuiltTableOrMaterializedViewProps(
            onPrebuiltOrProps
        );
    }
}
