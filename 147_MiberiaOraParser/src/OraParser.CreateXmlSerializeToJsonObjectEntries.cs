/*
 * Turns tokens from the Coco scanner, plus subtrees the grammar has already built, into
 * Oracle-specific AST nodes. It covers XMLSERIALIZE options, JSON_VALUE and JSON_OBJECT calls,
 * VERSIONS and AGGREGATE clauses, DROP SYNONYM and caret comparison operators. Each fixed token is
 * wrapped by ToAtom with the keyword, punctuator or operator kind it stands for. Tokens that may
 * be one of several words go through small To…Keyword helpers instead: these classify the word
 * with mapper.GetKeyword for a keyword category and attach metadata from base.CreateAtomMetadata.
 * Inner nodes are always passed in already built, so callers create child clauses before the node
 * that holds them.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Oracle.Sql.Parser;
using Ast = Miberia.Ora.Sql.Ast;
using Atom = Zenletia.Common.AST.Atom;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using Operator = Miberia.AnsiSql.AST.Operator;
using Option = Zenletia.Common.AST.Option;
using Tokens = Miberia.Ora.Parser.Tokens;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;

namespace Miberia.Ora.Parser
{
    #region Parser

    //@PARSER.CLASS.BEGIN
    public partial class OraParser : SqlParser
    {
        #region Override AST methods

        /// <summary>
        /// Returns null for an absent token, so an optional DOCUMENT/CONTENT word gives a null
        /// child instead of an empty node. Otherwise the node keeps the raw token text, the
        /// category value the mapper picks for it and metadata taken from the token. The local meta
        /// is passed by reference into CreateAtomMetadata, and the reference that call returns goes
        /// straight to the constructor.
        /// </summary>
        protected virtual OraXmlSerializeDocumentContentKeyword ToXmlSerializeDocumentContentKeyword( Zenletia.Parsers.Coco.Token token )
        {
            if ( token == null )
            {
                return null;
            }
            var kwName = "XmlSerializeDocumentContent";
            AtomMetadata meta = default;
            return new OraXmlSerializeDocumentContentKeyword( token.val, mapper.GetKeyword<XmlSerializeDocumentContent>( token, kwName ), ref base.CreateAtomMetadata( token, ref meta ) );
        }

        /// <summary>
        /// The AS part exists only when its token was read: with tkas null the method returns null
        /// and ignores dataType.
        /// </summary>
        protected virtual OraXmlSerializeAsType CreateOraXmlSerializeAsType( Zenletia.Parsers.Coco.Token tkas, SqlDataType dataType )
        {
            if ( tkas == null )
            {
                return null;
            }
            return new OraXmlSerializeAsType( ToAtom( tkas, Keyword.Aas ), dataType );
        }

        /// <summary>
        /// Example: "NO INDENT" passes NO and INDENT with tks null, so the size part is null.
        /// "INDENT SIZE = 2" passes tkn null, INDENT, SIZE, '=' and the expression 2, giving a node
        /// with no NO atom and a filled size assignment.
        /// </summary>
        protected virtual OraXmlSerializeIndent CreateOraXmlSerializeIndent(
            Zenletia.Parsers.Coco.Token tkn,
            Zenletia.Parsers.Coco.Token tki,
            Zenletia.Parsers.Coco.Token tks,
            Zenletia.Parsers.Coco.Token eq,
            SqlExpr sizeExpr )
        {
            return new OraXmlSerializeIndent( ToAtom( tkn, Keyword.No ), ToAtom( tki, Ast.Keyword.Indent ), CreateOraXmlSerializeSizeAssign( tks, eq, sizeExpr ) );
        }

        /// <summary>
        /// Only the SIZE token decides whether the assignment exists; if it is null, eq and
        /// sizeExpr are dropped even when they are given.
        /// </summary>
        protected virtual OraXmlSerializeSizeAssign CreateOraXmlSerializeSizeAssign( Zenletia.Parsers.Coco.Token tks, Zenletia.Parsers.Coco.Token eq, SqlExpr sizeExpr )
        {
            if ( tks == null )
            {
                return null;
            }
            return new OraXmlSerializeSizeAssign( ToAtom( tks, Keyword.Size ), ToAtom( eq, Operator.Equal ), sizeExpr );
        }

        #region JSON

        /// <summary>
        /// Arguments follow source order: JSON_VALUE ( expr [FORMAT JSON] , path [returning] [on
        /// error] [on empty] [on mismatch…] ). The on-mismatch clauses arrive as a list and are
        /// stored as a sequence through ToSeq, so several clauses keep their order.
        /// </summary>
        protected virtual OraJsonValueFunction CreateJsonValueFunction(
            Zenletia.Parsers.Coco.Token jsonValueTk,
            Zenletia.Parsers.Coco.Token lpar,
            SqlExpr jsonExpr,
            Zenletia.Parsers.Coco.Token formatTk,
            Zenletia.Parsers.Coco.Token jsonTk,
            Zenletia.Parsers.Coco.Token comma,
            SqlExpr jsonPathExpr,
            OraJsonValueReturningClause returningClause,
            OraJsonValueOnErrorEmptyClause onErrorClause,
            OraJsonValueOnErrorEmptyClause onEmptyClause,
            System.Collections.Generic.IList<OraJsonValueOnMismatchClause> onMismatchClause,
            Zenletia.Parsers.Coco.Token rpar
        )
        {
            return new OraJsonValueFunction(
                ToAtom( jsonValueTk, Ast.Keyword.Json_value ),
                ToAtom( lpar, Miberia.AnsiSql.AST.Punctuator.Lpar ),
                jsonExpr,
                ToAtom( formatTk, Keyword.Format ),
                ToAtom( jsonTk, AnsiSql.AST.Keyword.Json ),
                ToAtom( comma, Punctuator.Comma ),
                jsonPathExpr,
                returningClause,
                onErrorClause,
                onEmptyClause,
                onMismatchClause.ToSeq(),
                ToAtom( rpar, Miberia.AnsiSql.AST.Punctuator.Rpar )
            );
        }

        /// <summary>
        /// The returning clause wraps an already built return type between the RETURNING token and
        /// an optional ASCII token.
        /// </summary>
        protected virtual OraJsonValueReturningClause CreateJsonValueReturningClause( Zenletia.Parsers.Coco.Token returningTk, OraJsonValueReturnType returnType, Zenletia.Parsers.Coco.Token asciiTk )
        {
            return new OraJsonValueReturningClause( ToAtom( returningTk, Keyword.Returning ), returnType, ToAtom( asciiTk, Keyword.Ascii ) );
        }

        protected virtual OraJsonValueReturnType CreateJsonValueReturnType( SqlDataType dataType )
        {
            return new OraJsonValueReturnType( dataType );
        }

        /// <summary>
        /// Varchar return types add an optional TRUNCATE word after the data type.
        /// </summary>
        protected virtual OraJsonValueReturnVarchar CreateJsonValueReturnVarchar( SqlDataType dataType, Zenletia.Parsers.Coco.Token truncate )
        {
            return new OraJsonValueReturnVarchar( dataType, ToAtom( truncate, AnsiSql.AST.Keyword.Truncate ) );
        }

        /// <summary>
        /// The hyphen in CASE-SENSITIVE is read as its own minus operator token, so the node holds
        /// the spelling as four atoms after USING: CASE, minus, SENSITIVE, MAPPING.
        /// </summary>
        protected virtual OraJsonValueReturnUserDefinedType CreateJsonValueReturnUserDefinedType( SqlDataType dataType, Zenletia.Parsers.Coco.Token usingTk, Zenletia.Parsers.Coco.Token caseTk, Zenletia.Parsers.Coco.Token minus, Zenletia.Parsers.Coco.Token sensitive, Zenletia.Parsers.Coco.Token mapping )
        {
            return new OraJsonValueReturnUserDefinedType( dataType, ToAtom( usingTk, Keyword.Using ), ToAtom( caseTk, AnsiSql.AST.Keyword.Case ), ToAtom( minus, Operator.Minus ), ToAtom( sensitive, AnsiSql.AST.Keyword.Sensitive ), ToAtom( mapping, Ast.Keyword.Mapping ) );
        }

        /// <summary>
        /// ON ERROR and ON EMPTY share one node type. This method and the next differ only in the
        /// name of the last token, and both send it through ToEmptyErrorKeyword. The literal
        /// carries the value of a DEFAULT choice.
        /// </summary>
        protected virtual OraJsonValueOnErrorEmptyClause CreateJsonValueOnErrorClause( Zenletia.Parsers.Coco.Token errorNullDefault, SqlLiteral literal, Zenletia.Parsers.Coco.Token onTk, Zenletia.Parsers.Coco.Token errorTk )
        {
            return new OraJsonValueOnErrorEmptyClause(
                ToErrorNullDefaultKeyword( errorNullDefault ),
                literal,
                ToAtom( onTk, Keyword.On ),
                ToEmptyErrorKeyword( errorTk )
            );
        }

        protected virtual OraJsonValueOnErrorEmptyClause CreateJsonValueOnEmptyClause( Zenletia.Parsers.Coco.Token errorNullDefault, SqlLiteral literal, Zenletia.Parsers.Coco.Token onTk, Zenletia.Parsers.Coco.Token emptyTk )
        {
            return new OraJsonValueOnErrorEmptyClause(
                ToErrorNullDefaultKeyword( errorNullDefault ),
                literal,
                ToAtom( onTk, Keyword.On ),
                ToEmptyErrorKeyword( emptyTk )
            );
        }

        /// <summary>
        /// First word of an ON ERROR / ON EMPTY clause; a null token yields null. The category name
        /// comes from typeof(...).Name, so renaming the ErrorNullDefault type also changes the name
        /// passed to the mapper.
        /// </summary>
        OraErrorNullDefaultKeyword ToErrorNullDefaultKeyword(
          Zenletia.Parsers.Coco.Token token
        )
        {
            if ( token != null )
            {
                var kwName = typeof( ErrorNullDefault ).Name;
                AtomMetadata meta = default;
                return new OraErrorNullDefaultKeyword( token.val, mapper.GetKeyword<ErrorNullDefault>( token, kwName ), ref base.CreateAtomMetadata( token, ref meta ) );
            }
            return null;
        }

        /// <summary>
        /// Builds one ON MISMATCH clause: the leading word is classified by
        /// ToIgnoreErrorNullKeyword, and the optional parenthesised list of mismatch kinds comes in
        /// as values.
        /// </summary>
        protected virtual OraJsonValueOnMismatchClause CreateJsonValueOnMismatchClause( Zenletia.Parsers.Coco.Token ignoreErrorNull, Zenletia.Parsers.Coco.Token onTk, Zenletia.Parsers.Coco.Token mismatchTk, OraJsonValueOnMismatchValues values )
        {
            return new OraJsonValueOnMismatchClause( ToIgnoreErrorNullKeyword( ignoreErrorNull ), ToAtom( onTk, Keyword.On ), ToAtom( mismatchTk, Ast.Keyword.Mismatch ), values );
        }

        /// <summary>
        /// ToCommaSeq joins the items and the separators that lie between them. For "(MISSING DATA,
        /// TYPE ERROR)" values holds two items and commas holds one token.
        /// </summary>
        protected virtual OraJsonValueOnMismatchValues CreateJsonValueOnMismatchValues( Zenletia.Parsers.Coco.Token lpar, IList<OraOnMismatchValue> values, IList<Zenletia.Parsers.Coco.Token> commas, Zenletia.Parsers.Coco.Token rpar )
        {
            return new OraJsonValueOnMismatchValues( ToAtom( lpar, Miberia.AnsiSql.AST.Punctuator.Lpar ), ToCommaSeq( values, commas ), ToAtom( rpar, Miberia.AnsiSql.AST.Punctuator.Rpar ) );
        }


        protected virtual OraOnMismatchValue CreateMissingData( Zenletia.Parsers.Coco.Token missing, Zenletia.Parsers.Coco.Token data )
        {
            return new OraMissingData( ToAtom( missing, Ast.Keyword.Missing ), ToAtom( data, Keyword.Data ) );
        }

        protected virtual OraOnMismatchValue CreateExtraData( Zenletia.Parsers.Coco.Token extra, Zenletia.Parsers.Coco.Token data )
        {
            return new OraMissingData( ToAtom( extra, Ast.Keyword.Extra ), ToAtom( data, Keyword.Data ) );
        }

        /// <summary>
        /// TYPE ERROR becomes a two-atom node, the same shape the MISSING DATA factory uses.
        /// </summary>
        protected virtual OraOnMismatchValue CreateTypeError( Zenletia.Parsers.Coco.Token type, Zenletia.Parsers.Coco.Token error )
        {
            return new OraTypeError( ToAtom( type, Keyword.Type ), ToAtom( error, Keyword.Error ) );
        }

        /// <summary>
        /// Leading word of an ON MISMATCH clause, with the same null-in, null-out rule as the other
        /// keyword helpers.
        /// </summary>
        OraIgnoreErrorNullKeyword ToIgnoreErrorNullKeyword( Zenletia.Parsers.Coco.Token token )
        {
            if ( token != null )
            {
                var kwName = typeof( IgnoreErrorNull ).Name;
                AtomMetadata meta = default;
                return new OraIgnoreErrorNullKeyword( token.val, mapper.GetKeyword<IgnoreErrorNull>( token, kwName ), ref base.CreateAtomMetadata( token, ref meta ) );
            }
            return null;
        }

        /// <summary>
        /// Classifies a token in the CompileSpecification category; null token gives null.
        /// </summary>
        OraCompileSpecificationKeyword ToCompileSpecificationKeyword( Zenletia.Parsers.Coco.Token token )
        {
            if ( token != null )
            {
                var kwName = typeof( CompileSpecification ).Name;
                AtomMetadata meta = default;
                return new OraCompileSpecificationKeyword( token.val, mapper.GetKeyword<CompileSpecification>( token, kwName ), ref base.CreateAtomMetadata( token, ref meta ) );
            }
            return null;
        }

        /// <summary>
        /// Each bound is a Choice: either a MINVALUE/MAXVALUE keyword node or a general expression.
        /// Both bounds are passed through unchanged, and ToScnOrTimestampKeyword classifies the
        /// word that selects the kind of bound.
        /// </summary>
        protected virtual OraVersionsClause CreateVersionsClause( Zenletia.Parsers.Coco.Token tkversions, Zenletia.Parsers.Coco.Token tkbetween, Zenletia.Parsers.Coco.Token scnOrTimestamp, Choice<SqlMinMaxValueKeyword, SqlExpr> startValue, Zenletia.Parsers.Coco.Token tkand, Choice<SqlMinMaxValueKeyword, SqlExpr> endValue )
        {
            return new OraVersionsClause( ToAtom( tkversions, Ast.Keyword.Versions ), ToAtom( tkbetween, Keyword.Between ), ToScnOrTimestampKeyword( scnOrTimestamp ), startValue, ToAtom( tkand, Keyword.And ), endValue );
        }

        /// <summary>
        /// Holds AGGREGATE USING followed by the name of the implementing type; CreateAggregateBody
        /// below only wraps this clause.
        /// </summary>
        protected virtual OraAggregateClause CreateAggregateClause( Zenletia.Parsers.Coco.Token tkaggregate, Zenletia.Parsers.Coco.Token tkusing, SqlName name )
        {
            return new OraAggregateClause( ToAtom( tkaggregate, Ast.Keyword.Aggregate ), ToAtom( tkusing, Keyword.Using ), name );
        }

        protected virtual OraAggregateBody CreateAggregateBody( OraAggregateClause aggregateClause )
        {
            return new OraAggregateBody( aggregateClause );
        }

        /// <summary>
        /// STRING type keyword paired with an optional size node built by the caller.
        /// </summary>
        protected virtual OraStringType CreateStringType( Zenletia.Parsers.Coco.Token tkstring, SqlDataTypeSize size )
        {
            return new OraStringType( ToAtom( tkstring, Keyword.String ), size );
        }

        /// <summary>
        /// These category helpers are protected but not virtual, unlike the Create… factories, so
        /// subclasses can call them but not replace them. Each returns null for a null token and
        /// otherwise maps the token into its own keyword category.
        /// </summary>
        protected OraObjectNameKeyword ToObjectNameKeyword( Zenletia.Parsers.Coco.Token alias )
        {
            if ( alias == null )
            {
                return null;
            }
            var kwName = "ObjectNameKeywords";
            AtomMetadata meta = default;
            return new OraObjectNameKeyword( alias.val, mapper.GetKeyword<ObjectNameKeywords>( alias, kwName ), ref base.CreateAtomMetadata( alias, ref meta ) );
        }

        protected OraPrivilegeKeyword ToPrivilegeKeyword( Zenletia.Parsers.Coco.Token alias )
        {
            if ( alias == null )
            {
                return null;
            }
            var kwName = "PrivilegesKeywords";
            AtomMetadata meta = default;
            return new OraPrivilegeKeyword( alias.val, mapper.GetKeyword<PrivilegesKeywords>( alias, kwName ), ref base.CreateAtomMetadata( alias, ref meta ) );
        }

        protected OraAllCurrentKeyword toAllCurrentKeyword( Zenletia.Parsers.Coco.Token alias )
        {
            if ( alias == null )
            {
                return null;
            }
            var kwName = "AllCurrent";
            AtomMetadata meta = default;
            return new OraAllCurrentKeyword( alias.val, mapper.GetKeyword<AllCurrent>( alias, kwName ), ref base.CreateAtomMetadata( alias, ref meta ) );
        }

        protected OraScalarTableKeyword ToScalarTableKeyword( Zenletia.Parsers.Coco.Token alias )
        {
            if ( alias == null )
            {
                return null;
            }
            var kwName = "ScalarTable";
            AtomMetadata meta = default;
            return new OraScalarTableKeyword( alias.val, mapper.GetKeyword<ScalarTable>( alias, kwName ), ref base.CreateAtomMetadata( alias, ref meta ) );
        }

        protected OraProcedureOrFunctionKeyword ToProcedureOrFunctionKeyword( Zenletia.Parsers.Coco.Token alias )
        {
            if ( alias == null )
            {
                return null;
            }
            var kwName = "ProcedureOrFunction";
            AtomMetadata meta = default;
            return new OraProcedureOrFunctionKeyword( alias.val, mapper.GetKeyword<ProcedureOrFunction>( alias, kwName ), ref base.CreateAtomMetadata( alias, ref meta ) );
        }

        /// <summary>
        /// Example: "DROP SYNONYM s" has no PUBLIC token and a null options list, so it falls back
        /// to the base generic node. "DROP PUBLIC SYNONYM s FORCE" builds the Oracle node. A
        /// non-null but empty options list still takes the Oracle path.
        /// </summary>
        protected virtual SqlDropSynonym CreateDropSynonym( Zenletia.Parsers.Coco.Token drop, Zenletia.Parsers.Coco.Token publicToken, Zenletia.Parsers.Coco.Token synonymToken, SqlName synonymName, IList<IOraDropSynonymOption> options )
        {
            if ( publicToken == null && options == null )
            {
                return base.CreateDropSynonym( drop, synonymToken, synonymName );
            }
            // The name is wrapped by ToReferencedName, so here it is stored as a reference to an
            // existing object rather than a bare name.
            return new OraDropSynonym( ToAtom( drop, Keyword.Drop ), ToAtom( publicToken, Keyword.Public ), ToAtom( synonymToken, Keyword.Synonym ), ToReferencedName( synonymName ), options.ToSeq() );
        }

        /// <summary>
        /// Each option is created as a separate node and later collected into the options list that
        /// CreateDropSynonym receives.
        /// </summary>
        protected virtual IOraDropSynonymOption CreateDropSynonymForceOption( Zenletia.Parsers.Coco.Token forceToken )
        {
            return new OraDropSynonymForceOption( ToAtom( forceToken, Keyword.Force ) );
        }

        /// <summary>
        /// A single caret operator token is built as the base "different" (not-equal) operation.
        /// Every other operator keeps the base behaviour.
        /// </summary>
        protected override SqlComparisonOperation CreateNormalComparisonOperation( SqlExpr l, Zenletia.Parsers.Coco.Token co, SqlQuantifierAlias quant, SqlExpr r )
        {
            if ( co.kind.Equals( Tokens._CARET ) )
            {
                return base.CreateSqlDifferent( l, co, quant, r );

            }
            return base.CreateNormalComparisonOperation( l, co, quant, r );
        }

        /// <summary>
        /// Both tokens are checked: only a caret followed by an '=' token, the two-token "^=" form,
        /// becomes the legacy not-equal node. A caret followed by anything else goes on to the base
        /// method.
        /// </summary>
        protected override SqlExpr CreateLegacyComparisonOperation( SqlExpr l, Zenletia.Parsers.Coco.Token co, Zenletia.Parsers.Coco.Token co2, SqlQuantifierAlias quant, SqlExpr r )
        {
            if ( co.kind == Tokens._CARET && co2.kind == Miberia.AnsiSql.Parser.Tokens._EQ )
            {
                return base.CreateSqlLegacyDifferent( l, co, co2, quant, r );
            }
            return base.CreateLegacyComparisonOperation( l, co, co2, quant, r );
        }

        /// <summary>
        /// JSON_OBJECT ( … ) keeps its parentheses as atoms around one content node that holds the
        /// entries and trailing clauses.
        /// </summary>
        protected virtual OraJsonObjectFunction CreateJsonObjectFunction( Zenletia.Parsers.Coco.Token jsonObject, Zenletia.Parsers.Coco.Token lpar, OraJsonObjectContent jsonObjectContent, Zenletia.Parsers.Coco.Token rpar )
        {
            return new OraJsonObjectFunction( ToAtom( jsonObject, Ast.Keyword.Json_Object ), ToAtom( lpar, Miberia.AnsiSql.AST.Punctuator.Lpar ), jsonObjectContent, ToAtom( rpar, Miberia.AnsiSql.AST.Punctuator.Rpar ) );
        }

        /// <summary>
        /// The RETURNING clause type is the same one JSON_VALUE uses, so both functions share one
        /// return-type model. STRICT is optional, and the unique-keys clause is built by the
        /// caller.
        /// </summary>
        protected virtual OraJsonObjectContent CreateJsonObjectContent( IOraJsonObjectExpr jsonObjectExpr, OraJsonOnNullClause onNullClause, OraJsonValueReturningClause returningClause, Zenletia.Parsers.Coco.Token strict, OraJsonObjectWithUniqueKeysClause withUniqueKeysClause )
        {
            return new OraJsonObjectContent( jsonObjectExpr, onNullClause, returningClause, ToAtom( strict, Keyword.Strict ), withUniqueKeysClause );
        }

        /// <summary>
        /// Classifies the first word of an ON NULL clause in the AbsentNull category; a null token
        /// gives null.
        /// </summary>
        OraAbsentOrNullKeyword ToAbsentOrNulllKeyword(
          Zenletia.Parsers.Coco.Token token
        )
        {
            if ( token != null )
            {
                var kwName = typeof( AbsentNull ).Name;
                AtomMetadata meta = default;
                return new OraAbsentOrNullKeyword( token.val, mapper.GetKeyword<AbsentNull>( token, kwName ), ref base.CreateAtomMetadata( token, ref meta ) );
            }
            return null;
        }

        /// <summary>
        /// Example: "ABSENT ON NULL" passes ABSENT, ON and NULL. Only the first word is mapped
        /// through a category; the last two are fixed atoms.
        /// </summary>
        protected virtual OraJsonOnNullClause CreateJsonOnNullClause( Zenletia.Parsers.Coco.Token nullOrAbsent, Zenletia.Parsers.Coco.Token on, Zenletia.Parsers.Coco.Token nullKeyw )
        {
            return new OraJsonOnNullClause( ToAbsentOrNulllKeyword( nullOrAbsent ), ToAtom( on, Keyword.On ), ToAtom( nullKeyw, Keyword.Null ) );
        }

        protected virtual OraJsonPrettyClause CreateJsonPrettyClause( Zenletia.Parsers.Coco.Token pretty )
        {
            return new OraJsonPrettyClause( ToAtom( pretty, Ast.Keyword.Pretty ) );
        }

        /// <summary>
        /// A varchar return type followed by WITH TYPENAME, each as its own atom.
        /// </summary>
        protected virtual OraJsonObjectReturnVarcharWithTypename CreateJsonObjectReturnVarcharWithTypename( SqlDataType dataType, Zenletia.Parsers.Coco.Token with, Zenletia.Parsers.Coco.Token typeName )
        {
            return new OraJsonObjectReturnVarcharWithTypename( dataType, ToAtom( with, Keyword.With ), ToAtom( typeName, Ast.Keyword.Typename ) );
        }

        /// <summary>
        /// A wildcard entry such as a qualified asterisk is stored as it is, with no key or value
        /// tokens.
        /// </summary>
        protected virtual OraWildCardEntry CreateWildCardEntry( SqlQualifiedAsterisk id )
        {
            return new OraWildCardEntry( id );
        }

        /// <summary>
        /// The two overloads differ only in the key's static type; C# picks between them at compile
        /// time from the argument type at the call site. Both wrap the optional KEY word and
        /// classify the separator word with ToValueOrIsKeyword.
        /// </summary>
        protected virtual OraKeyValueRegularEntry CreateKeyValueRegularEntry( Zenletia.Parsers.Coco.Token key, SqlLiteralExpr literalExpr, Zenletia.Parsers.Coco.Token value, SqlExpr expr )
        {
            return new OraKeyValueRegularEntry( ToAtom( key, Keyword.Key ), literalExpr, ToValueOrIsKeyword( value ), expr );
        }

        protected virtual OraKeyValueRegularEntry CreateKeyValueRegularEntry( Zenletia.Parsers.Coco.Token key, SqlExpr keyExpr, Zenletia.Parsers.Coco.Token value, SqlExpr expr )
        {
            return new OraKeyValueRegularEntry( ToAtom( key, Keyword.Key ), keyExpr, ToValueOrIsKeyword( value ), expr );
        }

        /// <summary>
        /// Unlike the other category helpers this one is virtual, so a subclass can change how the
        /// word between key and value is classified. A null token gives null.
        /// </summary>
        protected virtual OraValueOrIsKeyword ToValueOrIsKeyword( Zenletia.Parsers.Coco.Token token )
        {
            if ( token != null )
            {
                var kwName = typeof( ValueIs ).Name;
                AtomMetadata meta = default;
                return new OraValueOrIsKeyword( token.val, mapper.GetKeyword<ValueIs>( token, kwName ), ref base.CreateAtomMetadata( token, ref meta ) );
            }
            return null;
        }

        #endregion

        #endregion
    }

    #endregion
}
