/*
 * Turns tokens and already-built subtrees from the PostgreSQL grammar into AST nodes for the
 * parser. Keyword and punctuation tokens are wrapped with ToAtom, each tagged with the keyword or
 * punctuator it must stand for. Delimited lists are built with ToCommaSeq, which takes the items
 * and their separating comma tokens as two parallel lists. Tokens from small keyword families
 * become typed keyword nodes in one of two ways. Some go through the shared mapper, looked up by
 * enum type name. Others use an explicit check of the token kind that throws on any other kind.
 */
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.KeywordMapping;
using System;
using System.Collections.Generic;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using _Keyword = Miberia.Pg.Sql.Ast.Keyword;

namespace Miberia.Pg.Sql.Parser
{
    public partial class PgParser : SqlParser
    {
        /// <summary>
        /// Spreads the two-way Choice over two Options so that only the chosen side holds a value.
        /// For example, SET x = 1 fills the assignment and leaves FROM CURRENT empty, while SET x
        /// FROM CURRENT does the reverse.
        /// </summary>
        protected virtual PgConfigurationParameterClause CreateConfigurationParameterClause(SqlName name, Choice<PgAssignmentExpression, PgFromCurrentClause> value)
        {
            Option<PgAssignmentExpression> first;
            Option<PgFromCurrentClause> second;
            if (value.HasValue1)
            {
                first = value.Value1;
                second = Option.Empty;
            }
            else
            {
                first = Option.Empty;
                second = value.Value2;
            }
            return new PgConfigurationParameterClause(name, first, second);
        }

        protected virtual PgFromCurrentClause CreateFromCurrentClause(Token fromTk, Token current)
        {
            PgFromCurrentClause result;
            // FROM is tagged with the shared ANSI keyword and CURRENT with its own keyword, so
            // that each token keeps its position and spelling in the tree.
            result = new PgFromCurrentClause(ToAtom(fromTk, Keyword.From), ToAtom(current, Keyword.Current));
            return result;
        }
        //AssignmentExpr COMMA AssignmentExpr
        protected virtual PgAssignmentExpression CreateToOrEqualAssignmentExpression(Choice<SqlKeyword, SqlOperator> assignmentClause, IList<SqlExpr> expr, IList<Token> commas)
        {
            // The expressions and the comma tokens arrive as separate lists from the grammar. For
            // example, TO a, b gives expr [a, b] and commas [,]. ToCommaSeq joins them into one
            // sequence that keeps every separator.
            return new PgAssignmentExpression(assignmentClause, ToCommaSeq(expr, commas));
        }

        /// <summary>
        /// Returns null for a null token so that an optional grammar token can be passed straight
        /// through. Otherwise the enum member comes from the mapper, while alias.val keeps the
        /// source spelling of the token.
        /// </summary>
        protected PgRoleSpecificationKeyword ToRoleSpecificationKeyword(Token alias)
        {
            if ((alias) == null)
                return null;

            // The enum's type name is the lookup key given to the mapper together with the token,
            // so renaming the enum type changes which table is consulted.
            var keyword_type_name = typeof(PgRoleSpecificationKeywords).Name;

            AtomMetadata metadata = new AtomMetadata();
            // A fresh AtomMetadata is filled from the token by CreateAtomMetadata and handed to
            // the constructor by reference, together with the raw text and the mapped enum value.
            return new PgRoleSpecificationKeyword(alias.val, mapper.GetKeyword<PgRoleSpecificationKeywords>(alias, keyword_type_name), ref CreateAtomMetadata(alias, ref metadata, false));
        }

        /// <summary>
        /// Follows the same mapper pattern as the role-specification helper, but resolves against
        /// PgAllSchemaObjectKeywords. A null token still yields null.
        /// </summary>
        protected PgAllSchemaObjectKeyword ToAllSchemaObjectKeyword(Token alias)
        {
            if ((alias) == null)
                return null;

            var keyword_type_name = typeof(PgAllSchemaObjectKeywords).Name;

            AtomMetadata metadata = new AtomMetadata();
            return new PgAllSchemaObjectKeyword(alias.val, mapper.GetKeyword<PgAllSchemaObjectKeywords>(alias, keyword_type_name), ref CreateAtomMetadata(alias, ref metadata, false));
        }
        //---------------------------------------
        //    PREDICATE IS [ NOT ] NULL
        //--------------------------------------- 
        protected virtual PgNullPredicateIsOrNotNull CreateNullPredicateIsOrNotNull(Token isornot)
        {
            return new PgNullPredicateIsOrNotNull(ToIsOrNotKeyword(isornot));
        }
        /// <summary>
        /// Resolves a privilege-action token through the mapper against PgActionKeywords, returning
        /// null when the token is null.
        /// </summary>
        protected PgActionKeyword ToActionPrivilegeKeyword(Token alias)
        {
            if ((alias) == null)
                return null;

            var keyword_type_name = typeof(PgActionKeywords).Name;

            AtomMetadata metadata = new AtomMetadata();
            return new PgActionKeyword(alias.val, mapper.GetKeyword<PgActionKeywords>(alias, keyword_type_name), ref CreateAtomMetadata(alias, ref metadata, false));
        }

        /// <summary>
        /// Resolves the keyword of a SELECT INTO form through the mapper against
        /// PgSelectIntoKeywords, returning null for a null token.
        /// </summary>
        protected PgSelectIntoKeyword ToSelectIntoKeyword(Token alias)
        {
            if ((alias) == null)
                return null;

            var keyword_type_name = typeof(PgSelectIntoKeywords).Name;

            AtomMetadata metadata = new AtomMetadata();
            return new PgSelectIntoKeyword(alias.val, mapper.GetKeyword<PgSelectIntoKeywords>(alias, keyword_type_name), ref CreateAtomMetadata(alias, ref metadata, false));
        }

        /// <summary>
        /// Resolves a language-name keyword through the mapper against PgLanguageNameKeywords,
        /// returning null for a null token.
        /// </summary>
        protected PgLanguageNameKeyword ToLanguageNameKeyword(Token alias)
        {
            if ((alias) == null)
                return null;

            var keyword_type_name = typeof(PgLanguageNameKeywords).Name;

            AtomMetadata metadata = new AtomMetadata();
            return new PgLanguageNameKeyword(alias.val, mapper.GetKeyword<PgLanguageNameKeywords>(alias, keyword_type_name), ref CreateAtomMetadata(alias, ref metadata, false));
        }

        protected PgParallelKeyword ToParallelKeyword(Token alias)
        {
            // The null test is written the other way round here, with the work inside the if
            // block, but the behaviour matches the other mapper helpers: a null token gives null.
            if ((alias) != null)
            {
                var keyword_type_name = typeof(PgParallelKeywords).Name;

                AtomMetadata metadata = new AtomMetadata();
                return new PgParallelKeyword(alias.val, mapper.GetKeyword<PgParallelKeywords>(alias, keyword_type_name), ref CreateAtomMetadata(alias, ref metadata, false));
            }
            return null;
        }

        /// <summary>
        /// Resolves a predicate keyword through the mapper against PgPredicateKeywords, returning
        /// null for a null token.
        /// </summary>
        protected PgPredicateKeyword ToPredicateKeyword(Token alias)
        {
            if ((alias) == null)
                return null;

            var keyword_type_name = typeof(PgPredicateKeywords).Name;

            AtomMetadata metadata = new AtomMetadata();
            return new PgPredicateKeyword(alias.val, mapper.GetKeyword<PgPredicateKeywords>(alias, keyword_type_name), ref CreateAtomMetadata(alias, ref metadata, false));
        }

        /// <summary>
        /// Resolves a pseudo-type keyword through the mapper against PgPseudoTypeKeywords,
        /// returning null for a null token.
        /// </summary>
        protected PgPseudoTypeKeyword ToPseudoTypeKeyword(Token alias)
        {
            if ((alias) == null)
                return null;

            var keyword_type_name = typeof(PgPseudoTypeKeywords).Name;

            AtomMetadata metadata = new AtomMetadata();
            return new PgPseudoTypeKeyword(alias.val, mapper.GetKeyword<PgPseudoTypeKeywords>(alias, keyword_type_name), ref CreateAtomMetadata(alias, ref metadata, false));
        }

        /// <summary>
        /// Resolves an object-identifier type keyword through the mapper against
        /// PgObjectIdentifierTypeKeywords, returning null for a null token.
        /// </summary>
        protected PgObjectIdentifierTypeKeyword ToObjectIdentifierType(Token alias)
        {
            if ((alias) == null)
                return null;

            var keyword_type_name = typeof(PgObjectIdentifierTypeKeywords).Name;

            AtomMetadata metadata = new AtomMetadata();
            return new PgObjectIdentifierTypeKeyword(alias.val, mapper.GetKeyword<PgObjectIdentifierTypeKeywords>(alias, keyword_type_name), ref CreateAtomMetadata(alias, ref metadata, false));
        }

        private PgRangeOrListOrHashKeyword ToRangeOrListOrHash(Token tk)
        {
            if (tk == null)
                return null;

            // Picks RANGE, LIST or HASH for a PARTITION BY clause through the mapper, using the
            // same type-name lookup as the protected helpers.
            PgRangeOrListOrHashKeywords keyword = mapper.GetKeyword<PgRangeOrListOrHashKeywords>(tk, typeof(PgRangeOrListOrHashKeywords).Name);

            AtomMetadata metadata = new AtomMetadata();
            return new PgRangeOrListOrHashKeyword(tk.val, keyword, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        /// <summary>
        /// Unlike the mapper helpers, this method chooses the enum value by comparing the token
        /// kind directly. Only GLOBAL and LOCAL are accepted. Any other kind throws
        /// InvalidOperationException carrying the token text, so a grammar rule that routes the
        /// wrong token here fails at once.
        /// </summary>
        private PgGlobalOrLocalKeyword ToGlobalOrLocalKeyword(Token tk)
        {
            if (tk == null)
                return null;

            PgGlobalOrLocalKeywords keyword;

            if (tk.kind == Tokens._GLOBAL)
                keyword = PgGlobalOrLocalKeywords.Global;
            else if (tk.kind == Tokens._LOCAL)
                keyword = PgGlobalOrLocalKeywords.Local;
            else
                throw new InvalidOperationException("Invalid Token " + tk.val);

            AtomMetadata metadata = new AtomMetadata();
            return new PgGlobalOrLocalKeyword(tk.val, keyword, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        /// <summary>
        /// Only MAXVALUE and MINVALUE token kinds are accepted, and anything else throws.
        /// CreateBoundExpr uses this for the keyword side of a partition bound.
        /// </summary>
        private PgMaxvalueOrMinvalueKeyword ToMaxvalueOrMinvalueKeyword(Token tk)
        {
            if (tk == null)
                return null;

            PgMaxvalueOrMinvalueKeywords keyword;

            if (tk.kind == Tokens._MAXVALUE)
                keyword = PgMaxvalueOrMinvalueKeywords.MaxValue;
            else if (tk.kind == Tokens._MINVALUE)
                keyword = PgMaxvalueOrMinvalueKeywords.MinValue;
            else
                throw new InvalidOperationException("Invalid Token " + tk.val);

            AtomMetadata metadata = new AtomMetadata();
            return new PgMaxvalueOrMinvalueKeyword(tk.val, keyword, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        /// <summary>
        /// Only DEFERRED and IMMEDIATE token kinds map to a value. Any other kind throws
        /// InvalidOperationException naming the token text.
        /// </summary>
        private PgDeferredOrImmediateKeyword ToDeferredOrImmediateKeyword(Token tk)
        {
            if (tk == null)
                return null;

            PgDeferredOrImmediateKeywords keyword;

            if (tk.kind == Tokens._DEFERRED)
                keyword = PgDeferredOrImmediateKeywords.Deferred;
            else if (tk.kind == Tokens._IMMEDIATE)
                keyword = PgDeferredOrImmediateKeywords.Immediate;
            else
                throw new InvalidOperationException("Invalid Token " + tk.val);

            AtomMetadata metadata = new AtomMetadata();
            return new PgDeferredOrImmediateKeyword(tk.val, keyword, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        /// <summary>
        /// Only FIRST and LAST token kinds map to a value. Any other kind throws
        /// InvalidOperationException naming the token text.
        /// </summary>
        private PgFirstOrLastKeyword ToFirstOrLastKeyword(Token tk)
        {
            if (tk == null)
                return null;

            PgFirstOrLastKeywords keyword;

            if (tk.kind == Tokens._FIRST)
                keyword = PgFirstOrLastKeywords.First;
            else if (tk.kind == Tokens._LAST)
                keyword = PgFirstOrLastKeywords.Last;
            else
                throw new InvalidOperationException("Invalid Token " + tk.val);

            AtomMetadata metadata = new AtomMetadata();
            return new PgFirstOrLastKeyword(tk.val, keyword, ref CreateAtomMetadata(tk, ref metadata, false));
        }


        /// <summary>
        /// Builds the NO KEY UPDATE lock strength from its three tokens. Each token is tagged with
        /// the matching shared ANSI keyword.
        /// </summary>
        protected virtual SqlLockStrengthBase CreateLockNoKeyUpdate(Token noup, Token key, Token u)
        {
            return new PgLockNoKeyUpdate(ToAtom(noup, Keyword.No), ToAtom(key, Keyword.Key), ToAtom(u, Keyword.Update));
        }

        protected virtual SqlLockStrengthBase CreateLockShare(Token sh)
        {
            // SHARE comes from the PostgreSQL keyword set, and like the other PostgreSQL-only
            // keywords it is passed with an extra false argument. Keywords from the ANSI set use
            // the two-argument form.
            return new PgLockShare(ToAtom(sh, _Keyword.Share, false));
        }

        protected virtual SqlLockStrengthBase CreateLockKeyShare(Token key, Token sh)
        {
            // KEY SHARE mixes the two keyword sets: KEY uses the ANSI form and SHARE the
            // PostgreSQL form with false.
            return new PgLockKeyShare(ToAtom(key, Keyword.Key), ToAtom(sh, _Keyword.Share, false));
        }

        protected virtual PgNoWait CreateNowait(Token nowait)
        {
            return new PgNoWait(ToAtom(nowait, _Keyword.Nowait, false));
        }

        protected virtual PgWaitOption CreateSkipLocked(Token skip, Token lck)
        {
            // SKIP is an ANSI keyword and LOCKED a PostgreSQL one, hence the two different ToAtom
            // forms for the two tokens.
            return new PgSkipLocked(ToAtom(skip, Keyword.Skip), ToAtom(lck, _Keyword.Locked, false));
        }

        protected virtual PgForLockingClause CreateForLockingClause(Token f, SqlLockStrengthBase u, Token of, IList<SqlName> items, IList<Token> commas, PgWaitOption wait)
        {
            //[ FOR lock_strength [ OF table_name [, ...] ] [ NOWAIT | SKIP LOCKED ] [...] ]
            return new PgForLockingClause(ToAtom(f, Keyword.For), u, ToAtom(of, Keyword.Of), Option.Empty, ToCommaSeq(items, commas), wait);
        }


        protected virtual PgOnlyTableClause CreateTableOnlyClause(Token only, SqlName name, Token asterisk)
        {
            // The trailing asterisk is the same token as multiplication, so it is tagged with the
            // Multiply operator rather than with a punctuator.
            return new PgOnlyTableClause(ToAtom(only, Keyword.Only), name, ToAtom(asterisk, Miberia.AnsiSql.AST.Operator.Multiply));
        }

        protected virtual PgTableClause CreateTableClause(Token table, PgOnlyTableClause argument)
        {
            // The ONLY clause is built first by CreateTableOnlyClause and is only wrapped here
            // behind the TABLE keyword.
            return new PgTableClause(ToAtom(table, Keyword.Table), argument);
        }

        /*
        CREATE [ [ GLOBAL | LOCAL ] { TEMPORARY | TEMP } | UNLOGGED ] TABLE [ IF NOT EXISTS ] table_name ( ColumnList ) 
        
        [ INHERITS ( parent_table [, ... ] ) ] 
        [ PARTITION BY { RANGE | LIST | HASH } ( { column_name | ( expression ) } {,  ... } ) ]
        [ USING method ] 
        [ WITH ( storage_parameter [= value] [, ... ] ) | WITH OIDS | WITHOUT OIDS ] 
        [ ON COMMIT { PRESERVE ROWS | DELETE ROWS | DROP } ] 
        [ TABLESPACE tablespace_name ]
        */

        protected virtual PgUnloggedTableScope CreateUnloggedTableScope(Token unlogged)
        {
            // UNLOGGED is a PostgreSQL-only keyword, so it uses the ToAtom form with false.
            return new PgUnloggedTableScope(ToAtom(unlogged, _Keyword.Unlogged, false));
        }


        /*
CREATE TABLE [ IF NOT EXISTS ] table_name OF type_name [ (
  { column_name WITH OPTIONS [ column_constraint [ ... ] ]
    | table_constraint } [, ... ]
) ]
        */
        protected virtual PgOfTypeName CreateOfTypeName(Token ofToken, SqlName userDefinedTypeName, SqlTableElementList typedElements)
        {
            // The element list is built before this call, and this method only adds the OF keyword
            // atom in front of the type name.
            return new PgOfTypeName(ToAtom(ofToken, Keyword.Of), userDefinedTypeName, typedElements);
        }

        /*
CREATE TABLE [ IF NOT EXISTS ] table_name PARTITION OF parent_table [ (
  { column_name WITH OPTIONS [ column_constraint [ ... ] ]
    | table_constraint } [, ... ]
) ] { FOR VALUES partition_bound_spec | DEFAULT }
        */
        protected virtual PgPartitionOf CreatePartitionOf(Token partitionToken, Token ofToken, SqlName tableName, SqlTableElementList typedElements, PgForValuesOrDefault forValuesOrDefault)
        {
            // PARTITION and OF are kept as separate atoms. The FOR VALUES or DEFAULT tail comes in
            // already built as a PgForValuesOrDefault.
            return new PgPartitionOf(ToAtom(partitionToken, Keyword.Partition), ToAtom(ofToken, Keyword.Of), tableName, typedElements, forValuesOrDefault);
        }

        protected virtual PgForValues CreateForValues(Token forToken, Token valueToken, PgPartitionBoundySpec boundSpec)
        {
            // Wraps FOR and VALUES around a bound spec that has already been built, such as IN,
            // FROM…TO or WITH.
            return new PgForValues(ToAtom(forToken, Keyword.For), ToAtom(valueToken, Keyword.Values), boundSpec);
        }

        protected virtual PgDefault CreateDefault(Token defaultToken)
        {
            // Makes the DEFAULT alternative of a partition bound, which holds only its single
            // keyword atom.
            return new PgDefault(ToAtom(defaultToken, Keyword.Default));
        }


        /*
        CREATE TABLE [ IF NOT EXISTS ] table_name [ (
  { column_name data_type [ STORAGE { PLAIN | EXTERNAL | EXTENDED | MAIN } ] [ COMPRESSION compression_method ] [ COLLATE collation ] [ column_constraint [ ... ] ]
    | table_constraint
    | LIKE source_table [ like_option ... ] }
    [, ... ]
) ]
[ INHERITS ( parent_table [, ... ] ) ]
[ PARTITION BY { RANGE | LIST | HASH } ( { column_name | ( expression ) } [ COLLATE collation ] [ opclass ] [, ... ] ) ]
[ USING method ]
[ WITH ( storage_parameter [= value] [, ... ] ) | WITH OIDS | WITHOUT OIDS ]
[ ON COMMIT { PRESERVE ROWS | DELETE ROWS | DROP } ]
[ TABLESPACE tablespace_name ]

Where column_constraint is:

[ CONSTRAINT constraint_name ]
{ NOT NULL |
  NULL |
  CHECK ( expression ) [ NO INHERIT ] |
  DEFAULT default_expr |
  GENERATED ALWAYS AS ( generation_expr ) STORED |
  GENERATED { ALWAYS | BY DEFAULT } AS IDENTITY [ ( sequence_options ) ] |
  UNIQUE [ INCLUDE ( column_name [, ... ] ) ] index_parameters |
  PRIMARY KEY [ INCLUDE ( column_name [, ... ] ) ] index_parameters |
  REFERENCES reftable [ ( refcolumn [, ... ] ) ]
    [ MATCH FULL | MATCH PARTIAL | MATCH SIMPLE ]
    [ ON DELETE referential_action ] [ ON UPDATE referential_action ] }
[ DEFERRABLE | NOT DEFERRABLE ] [ INITIALLY DEFERRED | INITIALLY IMMEDIATE ]

Where table_constraint is:

[ CONSTRAINT constraint_name ]
{ CHECK ( expression ) [ NO INHERIT ] |
  UNIQUE ( column_name [, ... ] ) [ INCLUDE ( column_name [, ... ] ) ] index_parameters |
  PRIMARY KEY ( column_name [, ... ] ) [ INCLUDE ( column_name [, ... ] ) ] index_parameters |
  EXCLUDE [ USING index_method ] ( exclude_element WITH operator [, ... ] ) index_parameters [ WHERE ( predicate ) ] |
  FOREIGN KEY ( column_name [, ... ] ) REFERENCES reftable [ ( refcolumn [, ... ] ) ]
    [ MATCH FULL | MATCH PARTIAL | MATCH SIMPLE ]
    [ ON DELETE referential_action ] [ ON UPDATE referential_action ] }
[ DEFERRABLE | NOT DEFERRABLE ] [ INITIALLY DEFERRED | INITIALLY IMMEDIATE ]

 

        */

        protected virtual PgColumnStorage CreateColumnStorage(Token tkstorage, Token tk)
        {
            // Only the STORAGE token is atomized here. The following token, such as PLAIN or MAIN,
            // is turned into a node by CreateSetStorageKeywordAST.
            return new PgColumnStorage(ToAtom(tkstorage, _Keyword.Storage, false), CreateSetStorageKeywordAST(tk));
        }

        protected virtual PgColumnCompression CreateColumnCompression(Token tkcompression, SqlName compressionMethod) {
            // The compression method arrives as an already parsed SqlName, so only the COMPRESSION
            // keyword needs an atom.
            return new PgColumnCompression(ToAtom(tkcompression, _Keyword.Compression, false), compressionMethod);
        }


        /*
        | PARTITION OF parent_table [ (
            { column_name WITH OPTIONS [ column_constraint [ ... ] ]
                | table_constraint } [, ... ]

) ] { FOR VALUES partition_bound_spec | DEFAULT }
        */
        /*
        FOR VALUES partition_bound_spec
        
        where partition_bound_spec is one of:

  IN ( partition_bound_expr [, ...] ) |
  FROM ( { partition_bound_expr | MINVALUE | MAXVALUE } [, ...] )
    TO ( { partition_bound_expr | MINVALUE | MAXVALUE } [, ...] ) |
  WITH ( MODULUS numeric_literal, REMAINDER numeric_literal )

and partition_bound_expr is any r_expr value not containing any column references

        */


        protected PgBoundSpecIn CreateBoundSpecIn(Token inToken, SqlParenthesizedExpr ep)
        {
            // The parenthesized value list is parsed beforehand, so only the IN keyword is
            // atomized here.
            return new PgBoundSpecIn(ToAtom(inToken, Keyword.In), ep);
        }


        protected virtual PgBoundSpecFromTo CreateBoundSpecFromTo(Token fromToken, PgBoundSpecFromToBody body, Token toToken, PgBoundSpecFromToBody body2)
        {
            // Both bodies have the same shape, a parenthesized comma list of bound expressions.
            // The FROM and TO atoms mark which body is the lower bound and which is the upper.
            return new PgBoundSpecFromTo(ToAtom(fromToken, Keyword.From), body, ToAtom(toToken, Keyword.To), body2);
        }

        protected virtual PgBoundSpecFromToBody CreateBoundSpecFromToBody(Token lparToken, IList<PgBoundExpr> expr, IList<Token> commas, Token rparToken)
        {
            // The parentheses are kept as Lpar and Rpar atoms around the comma sequence, so that
            // the body records its full text.
            return new PgBoundSpecFromToBody(ToAtom(lparToken, Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq(expr, commas), ToAtom(rparToken, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }


        protected virtual PgBoundSpecWith CreateBoundSpecWith(Token withToken, Token lparToken, Token modulusToken, SqlLiteralExpr expr, Token comm, Token remainderToken, SqlLiteralExpr expr2, Token rparToken)
        {
            // WITH (MODULUS m, REMAINDER r) always has exactly two parts. A single comma atom
            // therefore stands between them instead of a comma sequence.
            return new PgBoundSpecWith(ToAtom(withToken, Keyword.With), ToAtom(lparToken, Miberia.AnsiSql.AST.Punctuator.Lpar), ToAtom(modulusToken, _Keyword.Modulus, false), expr, ToAtom(comm, Miberia.AnsiSql.AST.Punctuator.Comma), ToAtom(remainderToken, _Keyword.Remainder, false), expr2, ToAtom(rparToken, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }


        /*
           partition_bound_expr is 
                expr | 
                MINVALUE | 
                MAXVALUE
        */
        protected virtual PgBoundExpr CreateBoundExpr(Token tk, SqlExpr expr)
        {
            // A non-null token means the bound was MINVALUE or MAXVALUE, and in that case expr is
            // ignored. Otherwise the bound is the expression. For example, FROM (MINVALUE) takes
            // the keyword branch, while FROM (10) has a null tk and keeps the literal 10. The cast
            // gives both branches of the conditional the common Choice type.
            return new PgBoundExpr
                (tk != null ? ToMaxvalueOrMinvalueKeyword(tk) : (Choice<PgMaxvalueOrMinvalueKeyword, SqlExpr>)(expr));
        }

        /*
           INHERITS ( table_name [, ...] )
        */
        protected virtual PgInherits CreateInherits(Token inheritsToken, Token lparToken, IList<SqlName> tables, IList<Token> commas, Token rparToken)
        {
            // The parent table names and their commas are joined into one sequence, which is
            // enclosed by the INHERITS atom and the two parenthesis atoms.
            return new PgInherits(ToAtom(inheritsToken, _Keyword.Inherits, false), ToAtom(lparToken, Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq(tables, commas), ToAtom(rparToken, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        /*
             USING method
        */
        protected virtual PgUsing CreateUsing(Token usingToken, SqlName methodName)
        {
            // USING is an ANSI keyword, and the access-method name arrives already parsed.
            return new PgUsing(ToAtom(usingToken, Keyword.Using), methodName);
        }

        /*
            WITH ( storage_parameter [= value] [, ... ] ) | WITH OIDS | WITHOUT OIDS 
        */
        protected virtual PgWithClause CreateWithClause(Token withToken, Token lparToken, IList<SqlNameExprValue> parameters, IList<Token> commas, Token rparToken)
        {
            // Covers only the parenthesized WITH (param = value, …) form. The OPTIONS and WITHOUT
            // forms are built by the two methods below.
            return new PgWithClause(ToAtom(withToken, Keyword.With), ToAtom(lparToken, Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq(parameters, commas), ToAtom(rparToken, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }
        protected virtual PgWithOptions CreateWithOptions(Token withToken, Token optionsToken)
        {
            // Builds WITH OPTIONS. OPTIONS is a PostgreSQL keyword, so it takes the ToAtom form
            // with false.
            return new PgWithOptions(ToAtom(withToken, Keyword.With), ToAtom(optionsToken, _Keyword.Options, false));
        }
        protected virtual PgWithOutClause CreateWithOutClause(Token withOutToken, Token iodsToken)
        {
            // Builds WITHOUT OIDS. WITHOUT is tagged as an ANSI keyword and OIDS as a PostgreSQL
            // keyword.
            return new PgWithOutClause(ToAtom(withOutToken, Keyword.Without), ToAtom(iodsToken, _Keyword.Oids, false));
        }
    }
}
