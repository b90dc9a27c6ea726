/*
 * Builds Snowflake-dialect syntax-tree nodes from parser tokens for policy, contact, tag and
 * prior-name clauses, and for DROP SCHEMA/FUNCTION/PROCEDURE, COMMENT ON, DELETE, TRUNCATE and
 * ALTER TABLE statements. Each factory wraps raw tokens as keyword, operator or punctuator atoms
 * through ToAtom with a fixed kind. Item lists are joined with their separating comma tokens
 * through ToCommaSeq, and the results go straight into a node constructor. Only the
 * CASCADE/RESTRICT keyword takes its kind from the token itself, and an unexpected kind raises an
 * exception.
 */
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Sql.Ast;
using SnowFlake.Common;
using SnowFlake.Common.Script;
using SnowFlake.Common.Script.Ast;
using System;
using System.Collections.Generic;
using System.Linq;
using Keyword = Miberia.SnowFlake.Sql.Ast.Keyword;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;
using Operator = Miberia.AnsiSql.AST.Operator;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;

namespace Miberia.SnowFlake.Parser
{
    public partial class SfParser : SqlParser
    {
        /// <summary>
        /// AGGREGATION comes from the Snowflake keyword set, while WITH and POLICY use the ANSI
        /// keyword set.
        /// </summary>
        private SfWithAggregationPolicy CreateWithAggregationPolicy(Token @with, Token aggregation, Token policy, SqlName policyName)
        {
            return new SfWithAggregationPolicy(
                @ToAtom(@with, AnsiKeyword.With),
                @ToAtom(aggregation, Keyword.Aggregation),
                @ToAtom(policy, AnsiKeyword.Policy),
                policyName);
        }

        /// <summary>
        /// Here JOIN, like WITH and POLICY, comes from the ANSI keyword set, so only the node type
        /// marks this as a join policy.
        /// </summary>
        private SfWithJoinPolicy CreateWithJoinPolicy(Token @with, Token join, Token policy, SqlName policyName)
        {
            return new SfWithJoinPolicy(
                @ToAtom(@with, AnsiKeyword.With),
                @ToAtom(join, AnsiKeyword.Join),
                @ToAtom(policy, AnsiKeyword.Policy),
                policyName);
        }

        /// <summary>
        /// The entity key clause arrives already built, for example by
        /// CreatePrivacyPolicyEntityKey, and is stored as given alongside the policy name.
        /// </summary>
        private SfWithPrivacyPolicy CreateWithPrivacyPolicy(Token @with, Token privacy, Token policy, SqlName policyName, SfPrivacyPolicyEntityKey entityKey)
        {
            return new SfWithPrivacyPolicy(
                @ToAtom(@with, AnsiKeyword.With),
                @ToAtom(privacy, Keyword.Privacy),
                @ToAtom(policy, AnsiKeyword.Policy),
                policyName, entityKey);
        }

        /// <summary>
        /// Builds the ENTITY KEY ( column ) part, keeping both parentheses as punctuator atoms
        /// around the single column name.
        /// </summary>
        private SfPrivacyPolicyEntityKey CreatePrivacyPolicyEntityKey(Token entity, Token key, Token lpar, SqlName columnName, Token rpar)
        {
            return
                new SfPrivacyPolicyEntityKey(
                    @ToAtom(entity, Keyword.Entity),
                    @ToAtom(key, AnsiKeyword.Key),
                    @ToAtom(lpar, Punctuator.Lpar),
                    columnName,
                    @ToAtom(rpar, Punctuator.Rpar));
        }

        /// <summary>
        /// The column list after ON goes to the node as the already parsed SqlColumnNameList, and
        /// the keyword chain STORAGE LIFECYCLE POLICY mixes Snowflake and ANSI keyword kinds.
        /// </summary>
        private SfWithStorageLifecyclePolicy CreateWithStorageLifecyclePolicy(
            Token @with,
            Token storage,
            Token lifecycle,
            Token policy,
            SqlName policyName,
            Token on,
            Token lpar,
            SqlColumnNameList columnNames,
            Token rpar
        )
        {
            return new SfWithStorageLifecyclePolicy(
                @ToAtom(@with, AnsiKeyword.With),
                @ToAtom(storage, Keyword.Storage),
                @ToAtom(lifecycle, Keyword.Lifecycle),
                @ToAtom(policy, AnsiKeyword.Policy),
                policyName,
                @ToAtom(on, AnsiKeyword.On),
                columnNames
            );
        }

        /// <summary>
        /// For CONTACT (a = x, b = y) the parser passes two pairs and one comma token, and
        /// ToCommaSeq joins them into a single separated sequence inside the parentheses.
        /// </summary>
        private SfWithContactClause CreateWithContactClause(
            Token @with,
            Token contact,
            Token lpar,
            IList<SfContactPurposePair> pairs,
            IList<Token> commas,
            Token rpar)
        {
            return new SfWithContactClause(
                @ToAtom(@with, AnsiKeyword.With),
                @ToAtom(contact, Keyword.Contact),
                @ToAtom(lpar, Punctuator.Lpar),
                this.ToCommaSeq(pairs, commas),
                @ToAtom(rpar, Punctuator.Rpar)
                );
        }

        /// <summary>
        /// The '=' token becomes an Operator.Equals atom; the purpose and contact names pass
        /// through unchanged.
        /// </summary>
        private SfContactPurposePair CreateContactPurposePair(SqlName purpose, Token assign, SqlName contactName)
        {
            return new SfContactPurposePair(
                purpose,
                @ToAtom(assign, Operator.Equals),
                contactName
            );
        }

        /// <summary>
        /// Same shape as the contact clause, but each item is a name-expression value such as a tag
        /// name with its value.
        /// </summary>
        private SfWithTagOption CreateWithTagOption(
            Token @with,
            Token tag,
            Token lpar,
            IList<SqlNameExprValue> pairs,
            IList<Token> commas,
            Token rpar)
        {
            return new SfWithTagOption(
                @ToAtom(@with, AnsiKeyword.With),
                @ToAtom(tag, Keyword.Tag),
                @ToAtom(lpar, Punctuator.Lpar),
                this.ToCommaSeq(pairs, commas),
                @ToAtom(rpar, Punctuator.Rpar)
            );
        }

        /// <summary>
        /// PRIOR and NAMES both come from the ANSI keyword set; the object names and their commas
        /// form one comma sequence.
        /// </summary>
        private SfWithPriorNames CreateWithPriorNames(
            Token @with,
            Token prior,
            Token names,
            Token lpar,
            IList<SqlName> objectNames,
            IList<Token> commas,
            Token rpar)
        {
            return new SfWithPriorNames(
                @ToAtom(@with, AnsiKeyword.With),
                @ToAtom(prior, AnsiKeyword.Prior),
                @ToAtom(names, AnsiKeyword.Names),
                @ToAtom(lpar, Punctuator.Lpar),
                this.ToCommaSeq(objectNames, commas),
                @ToAtom(rpar, Punctuator.Rpar)
            );
        }

        /// <summary>
        /// The USING clause is stored as passed, after the policy name.
        /// </summary>
        private SfColumnWithMaskingPolicy CreateColumnMaskingPolicy(
            Token @with, Token masking, Token policy, SqlName policyName, SqlUsing usingClause)
        {
            return new SfColumnWithMaskingPolicy(
                @ToAtom(@with, AnsiKeyword.With),
                @ToAtom(masking, Keyword.Masking),
                @ToAtom(policy, AnsiKeyword.Policy),
                policyName,
                usingClause
            );
        }

        private SfColumnWithProjectionPolicy CreateColumnProjectionPolicy(
            Token @with, Token projection, Token policy, SqlName policyName)
        {
            return new SfColumnWithProjectionPolicy(
                @ToAtom(@with, AnsiKeyword.With),
                @ToAtom(projection, Keyword.Projection),
                @ToAtom(policy, AnsiKeyword.Policy),
                policyName
            );
        }

        /// <summary>
        /// Mirrors the masking policy factory, differing only in the TOKENIZATION keyword and the
        /// node type.
        /// </summary>
        private SfColumnWithTokenizationPolicy CreateColumnTokenizationPolicy(
            Token @with, Token tokenization, Token policy, SqlName policyName, SqlUsing usingClause)
        {
            return new SfColumnWithTokenizationPolicy(
                @ToAtom(@with, AnsiKeyword.With),
                @ToAtom(tokenization, Keyword.Tokenization),
                @ToAtom(policy, AnsiKeyword.Policy),
                policyName,
                usingClause
            );
        }

        /// <summary>
        /// Unlike the policy clauses, the value after PRIVACY DOMAIN is an expression, not a name.
        /// </summary>
        private SfWithPrivacyDomain CreateColumnPrivacyDomain(Token @with, Token privacy, Token domain, SqlExpr property)
        {
            return new SfWithPrivacyDomain(
               @ToAtom(@with, AnsiKeyword.With),
               @ToAtom(privacy, Keyword.Privacy),
               @ToAtom(domain, AnsiKeyword.Domain),
               property
           );
        }

        /// <summary>
        /// The IF EXISTS part arrives typed as SqlIfNotExists and is stored as given; the trailing
        /// CASCADE or RESTRICT keyword is optional.
        /// </summary>
        private SfDropSchema CreateDropSchemaStatement(
            Token drop, Token schema, SqlIfNotExists ifExists, SqlName schemaName, Token cascadeRestrict)
        {
            var sqlDropToken = @ToAtom(drop, AnsiKeyword.Drop);
            var schemaToken = @ToAtom(schema, AnsiKeyword.Schema);
            // The null check has to come first because GetCascadeRestrictKind reads the token
            // kind; with no keyword the node gets a null atom.
            var cascadeRestrictAtom = cascadeRestrict != null
                    ? ToAtom(cascadeRestrict, GetCascadeRestrictKind(cascadeRestrict))
                    : null;

            return new SfDropSchema(
                sqlDropToken, schemaToken, ifExists, schemaName, cascadeRestrictAtom
            );
        }

        /// <summary>
        /// Maps the token kind to the enum: a _CASCADE token gives Cascade, a _RESTRICT token gives
        /// Restrict, and any other kind throws NotImplementedException.
        /// </summary>
        private CascadeRestrict GetCascadeRestrictKind(Token cascadeRestrictKeyword)
        {
            if (cascadeRestrictKeyword.kind == Tokens._CASCADE)
            {
                return CascadeRestrict.Cascade;
            }
            if (cascadeRestrictKeyword.kind == Tokens._RESTRICT)
            {
                return CascadeRestrict.Restrict;
            }
            throw new NotImplementedException("ReturnFirstAll " + cascadeRestrictKeyword.kind + " is not supported.");
        }

        /// <summary>
        /// Overload used for CASCADE/RESTRICT so the atom carries the keyword kind chosen above; a
        /// null token yields null.
        /// </summary>
        private SfCascadeRestrictKeyword ToAtom(Token tk, CascadeRestrict kind)
        {
            if (tk == null)
                return null;
            // The local only serves as the out target; the reference CreateAtomMetadata returns is
            // what the constructor receives by ref.
            AtomMetadata metadata;
            return new SfCascadeRestrictKeyword(tk.val, kind, ref CreateAtomMetadata(tk, out metadata));
        }

        /// <summary>
        /// Each function name is first turned into a referenced name and then paired with its
        /// commas; the argument data types use the second comma list inside the parentheses.
        /// </summary>
        private SqlDropFunction CreateDropFunction(Token drop, Token functionToken, SqlIfNotExists ifExists,
            IList<SqlName> procedureNames, IList<Token> commas, Token lpar, IList<SqlDataType> datatypes, IList<Token> commas2,
            Token rpar)
        {
            return new SfDropFunction(@ToAtom(drop, AnsiKeyword.Drop), ToAtom(functionToken, AnsiKeyword.Function), ifExists,
                ToCommaSeq(procedureNames.Select(ToReferencedName).ToList(), commas), ToAtom(lpar, Punctuator.Lpar),
                ToCommaSeq(datatypes, commas2), ToAtom(rpar, Punctuator.Rpar));
        }

        /// <summary>
        /// Same layout as DROP FUNCTION, but the DROP PROCEDURE keywords are combined by
        /// CreateDropProcedureStart instead of being passed as two atoms.
        /// </summary>
        private SqlDropProcedure CreateDropProcedure(Token drop, Token procedureToken, SqlIfNotExists ifExists, IList<SqlName> procedureNames, IList<Token> commas, Token lpar, IList<SqlDataType> datatypes, IList<Token> commas2, Token rpar)
        {
            return new SfDropProcedure(
                CreateDropProcedureStart(drop, procedureToken),
                ifExists, ToCommaSeq(procedureNames.Select(ToReferencedName).ToList(), commas), ToAtom(lpar, Punctuator.Lpar),
                ToCommaSeq(datatypes, commas2), ToAtom(rpar, Punctuator.Rpar));
        }

        private SqlCommentOn CreateSfCommentOnStatement(Token comment, SqlIfNotExists ifExists, Token on, ISqlCommentType commentedObjectType, SqlAsIsComment asIsComment)
        {
            // The commented object type is wrapped with Option.New because the node holds it as an
            // optional part.
            return new SfCommentOn(ToAtom(comment, AnsiKeyword.Comment), ifExists, ToAtom(on, AnsiKeyword.On), Option.New(commentedObjectType), asIsComment);
        }

        public ISqlDml CreateDelete(Token deleteToken, SqlFromClause from, SqlUsing @using, SqlWhereClause @where)
        {
            // The last constructor argument is Option.Empty, so a delete built here never fills
            // that optional slot.
            return new SfDelete(ToAtom(deleteToken, AnsiKeyword.Delete), from, @using, @where, Option.Empty);
        }

        /// <summary>
        /// Builds USING ( items ) with an optional alias; the items and commas become one comma
        /// sequence between the parenthesis atoms.
        /// </summary>
        private SfUsing CreateDeleteUsing(Token tk, Token lpar, IList<ISqlUsingItem> expr, IList<Token> commas, Token rpar, SqlAsCorrelationName alias)
        {
            return new SfUsing(ToAtom(tk, AnsiKeyword.Using), ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(expr, commas), ToAtom(rpar, Punctuator.Rpar), alias);
        }

        private SqlTruncateTableStatement CreateTruncateTableStatement(Token truncateToken, Token tableToken, SqlIfNotExists ifExists, IList<SqlName> names, IList<Token> commas, IList<ISqlTruncateTableOption> options)
        {
            var truncateTK = ToAtom(truncateToken, AnsiKeyword.Truncate);
            // The TABLE keyword is stored as Option<SqlKeyword> because the node treats it as
            // optional; the atom converts implicitly.
            Option<SqlKeyword> tableTK = ToAtom(tableToken, AnsiKeyword.Table);

            // Without IF EXISTS the call goes to the overload that takes no ifExists and builds
            // from the raw tokens, so the two atoms above are used only in the IF EXISTS path
            // below.
            if (ifExists == null)
            {
                return CreateTruncateTableStatement(truncateToken, tableToken, names, commas, options);
            }
            return new SfTruncateTableStatement(truncateTK, tableTK, ifExists, ToCommaSeq(names, commas),
                options.ToSeq());
        }

        private SfAlterTableStatement CreateSfAlterTableStatement(Token alterToken, Token tableToken, SqlIfNotExists ifExists, SqlName tableName, IList<SqlAlterTableAction> actions)
        {
            var alterTableToken = ToAtom(alterToken, AnsiKeyword.Alter);
            var tableTK = ToAtom(tableToken, AnsiKeyword.Table);
            // ALTER TABLE names a single table, so it is wrapped in a one-element list and paired
            // with null commas, since one item has no separators.
            var refTableNames = new List<SqlName>() { ToReferencedName(tableName) };
            return new SfAlterTableStatement(alterTableToken, tableTK, ifExists, ToCommaSeq(refTableNames, null), actions.ToSeq());
        }
    }
}
