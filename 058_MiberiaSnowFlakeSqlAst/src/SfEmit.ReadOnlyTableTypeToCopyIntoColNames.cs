/*
 * Builds Snowflake syntax-tree nodes for table scopes and types, search optimization, masking
 * policies, time travel, view columns and constraints, copy grants, CREATE TASK and COPY INTO.
 * Most nodes have a pair of builders. The public builder creates the fixed keyword and punctuator
 * tokens, all carrying the same caller-supplied comments. It resolves each optional bool flag
 * against a per-builder default field, wraps nullable arguments with Option.New and replaces null
 * sequences with Empty. It then hands everything to an internal Create method, which only calls
 * the node constructor. ANSI tokens come from AnsiSql.AST.SqlEmit.Instance or SqlEmit.Instance,
 * and Snowflake-only tokens come from this emitter's own Instance tables.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
    public partial class SfEmit : Emit
    {
        /// <summary>
        /// Creates the READ and ONLY keywords from the ANSI keyword table, both with the same
        /// comments, and passes them to CreateReadOnlyTableType in that order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfReadOnlyTableType ReadOnlyTableType
        (
            Comments comments = default
        )
        {
            return CreateReadOnlyTableType
            (
                AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Read, comments),
                AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Only, comments)
            );
        }

        /// <summary>
        /// Accepts already-built tokens and does no defaulting or validation, so a caller that
        /// holds its own tokens can use it in place of the public builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfReadOnlyTableType CreateReadOnlyTableType
        (
            SqlKeyword read,
            SqlKeyword only
        )
        {
            return new SfReadOnlyTableType(read, only);
        }

        /// <summary>
        /// ADD and SEARCH come from the ANSI table, but OPTIMIZATION comes from this emitter's
        /// Ast.Keyword table, so the third argument is an SfKeyword rather than a SqlKeyword.
        /// Moving a keyword to the other table changes the parameter type it must match.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfSearchOptimizationClause SearchOptimizationClause
        (
            Comments comments = default
        )
        {
            return CreateSearchOptimizationClause
            (
                AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Add, comments),
                AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Search, comments),
                Instance.Keyword(Ast.Keyword.Optimization, comments)
            );
        }

        /// <summary>
        /// The parameter order add, search, optimization matches the argument order used by
        /// SearchOptimizationClause and is passed unchanged to the constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfSearchOptimizationClause CreateSearchOptimizationClause
        (
            SqlKeyword add,
            SqlKeyword search,
            SfKeyword optimization
        )
        {
            return new SfSearchOptimizationClause(add, search, optimization);
        }

        /// <summary>
        /// The policy name is required, and the optional using clause is wrapped with Option.New.
        /// SET and POLICY come from the ANSI table, while MASKING comes from the Snowflake table
        /// between them; all three share the comments argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfSetMaskingPolicy SetMaskingPolicy
        (
            SqlName policyName,
            SqlUsing? usingClause = null,
            Comments comments = default
        )
        {
            return CreateSetMaskingPolicy
            (
                AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Set, comments),
                Instance.Keyword(Ast.Keyword.Masking, comments),
                AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Policy, comments),
                policyName,
                Option.New(usingClause)
            );
        }

        /// <summary>
        /// Receives the three keyword tokens in SET, MASKING, POLICY order, followed by the name
        /// and the optional using clause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfSetMaskingPolicy CreateSetMaskingPolicy
        (
            SqlKeyword set,
            SfKeyword masking,
            SqlKeyword policy,
            SqlName policyName,
            Option<SqlUsing> usingClause
        )
        {
            return new SfSetMaskingPolicy(set, masking, policy, policyName, usingClause);
        }

        /// <summary>
        /// Creates no tokens, so it takes no comments. The ANSI table-contents source is passed
        /// through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfTableContentsSourceOption TableContentsSourceOption
        (
            SqlTableContentsSource asSubqueryClause
        )
        {
            return CreateTableContentsSourceOption(asSubqueryClause);
        }

        [ExcludeFromCodeCoverage]
        internal SfTableContentsSourceOption CreateTableContentsSourceOption
        (
            SqlTableContentsSource asSubqueryClause
        )
        {
            return new SfTableContentsSourceOption(asSubqueryClause);
        }

        /// <summary>
        /// The caller supplies both the timestamp-offset keyword node and the expression. Only the
        /// Arrow punctuator is created here, from this emitter's punctuator table, and it is the
        /// only token that receives the comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfTimeTravelOption TimeTravelOption
        (
            SfTimestampOffsetStatementKeyword keyword,
            SqlExpr expression,
            Comments comments = default
        )
        {
            return CreateTimeTravelOption
            (
                keyword,
                Instance.Punctuator(Ast.Punctuator.Arrow, comments),
                expression
            );
        }

        /// <summary>
        /// Takes the arrow as an SfPunctuator, so a punctuator built from the ANSI table would not
        /// fit this parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfTimeTravelOption CreateTimeTravelOption
        (
            SfTimestampOffsetStatementKeyword keyword,
            SfPunctuator arrow,
            SqlExpr expression
        )
        {
            return new SfTimeTravelOption(keyword, arrow, expression);
        }

        /// <summary>
        /// Builds a one-token scope from the Snowflake TRANSIENT keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfTransientTableScope TransientTableScope
        (
            Comments comments = default
        )
        {
            return CreateTransientTableScope
            (
                 Instance.Keyword(Ast.Keyword.Transient, comments)
            );
        }

        [ExcludeFromCodeCoverage]
        internal SfTransientTableScope CreateTransientTableScope
        (
            SfKeyword transient
        )
        {
            return new SfTransientTableScope(transient);
        }

        /// <summary>
        /// Unlike TransientTableScope, the VOLATILE keyword comes from the ANSI table, so the node
        /// holds a SqlKeyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfVolatileTableScope VolatileTableScope
        (
            Comments comments = default
        )
        {
            return CreateVolatileTableScope
            (
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Volatile, comments)
            );
        }

        [ExcludeFromCodeCoverage]
        internal SfVolatileTableScope CreateVolatileTableScope
        (
            SqlKeyword @volatile
        )
        {
            return new SfVolatileTableScope(@volatile);
        }

        /// <summary>
        /// The with flag is tri-state. True yields an option holding a WITH keyword, false yields
        /// Option&lt;SqlKeyword&gt;.Empty, and null falls back to withPriorNamesWithDefaultValue.
        /// PRIOR, NAMES and both parentheses are always created, and a null name list becomes an
        /// empty sequence. For example, WithPriorNames(false) gives no WITH, then PRIOR, NAMES,
        /// Lpar, an empty list and Rpar, so the parentheses appear even with no names.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfWithPriorNames WithPriorNames
        (
            bool? with = null,
            Sequence<SqlName, SqlComma>? objectNames = null,
            Comments comments = default
        )
        {
            return CreateWithPriorNames
            (
                (with ?? withPriorNamesWithDefaultValue) ? Option.New(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.With, comments)) : Option<SqlKeyword>.Empty,
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Prior, comments),
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Names, comments),
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
                objectNames ?? Sequence<SqlName, SqlComma>.Empty,
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments)
            );
        }

        /// <summary>
        /// The with option is already resolved here; no default field is consulted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfWithPriorNames CreateWithPriorNames
        (
            Option<SqlKeyword> with,
            SqlKeyword prior,
            SqlKeyword names,
            SqlPunctuator lpar,
            Sequence<SqlName, SqlComma> objectNames,
            SqlPunctuator rpar
        )
        {
            return new SfWithPriorNames(with, prior, names, lpar, objectNames, rpar);
        }

        /// <summary>
        /// Builds no tokens and has no comments parameter. The optional comment clause is wrapped
        /// with Option.New beside the required name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfColumnNameComment ColumnNameComment
        (
            SqlName name,
            SfCommentClause? commentClause = null
        )
        {
            return CreateColumnNameComment
            (
                name,
                Option.New(commentClause)
            );
        }

        [ExcludeFromCodeCoverage]
        internal SfColumnNameComment CreateColumnNameComment
        (
            SqlName name,
            Option<SfCommentClause> commentClause
        )
        {
            return new SfColumnNameComment(name, commentClause);
        }

        /// <summary>
        /// The constraint flag alone decides whether a CONSTRAINT keyword is emitted, falling back
        /// to inlineViewUniqueConstraintConstraintDefaultValue when null. The constraint name is
        /// wrapped separately, so the two are not checked against each other here. UNIQUE is always
        /// created.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfInlineViewUniqueConstraint InlineViewUniqueConstraint
        (
            bool? constraint = null,
            SqlName? constraintName = null,
            SfViewConstraintProperties? properties = null,
            Comments comments = default
        )
        {
            return CreateInlineViewUniqueConstraint
            (
                (constraint ?? inlineViewUniqueConstraintConstraintDefaultValue) ? Option.New(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Constraint, comments)) : Option<SqlKeyword>.Empty,
                Option.New(constraintName),
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Unique, comments),
                Option.New(properties)
            );
        }

        /// <summary>
        /// All optional parts arrive as Options, and UNIQUE is the only required token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfInlineViewUniqueConstraint CreateInlineViewUniqueConstraint
        (
            Option<SqlKeyword> constraint,
            Option<SqlName> constraintName,
            SqlKeyword unique,
            Option<SfViewConstraintProperties> properties
        )
        {
            return new SfInlineViewUniqueConstraint(constraint, constraintName, unique, properties);
        }

        /// <summary>
        /// Follows the same pattern as InlineViewUniqueConstraint with its own default field.
        /// PRIMARY and KEY are always created as two separate tokens with the same comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfInlineViewPrimaryKeyConstraint InlineViewPrimaryKeyConstraint
        (
            bool? constraint = null,
            SqlName? constraintName = null,
            SfViewConstraintProperties? properties = null,
            Comments comments = default
        )
        {
            return CreateInlineViewPrimaryKeyConstraint
            (
                (constraint ?? inlineViewPrimaryKeyConstraintConstraintDefaultValue) ? Option.New(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Constraint, comments)) : Option<SqlKeyword>.Empty,
                Option.New(constraintName),
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Primary, comments),
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Key, comments),
                Option.New(properties)
            );
        }

        /// <summary>
        /// The parameter order is constraint, name, PRIMARY, KEY, properties, matching the public
        /// builder's argument order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfInlineViewPrimaryKeyConstraint CreateInlineViewPrimaryKeyConstraint
        (
            Option<SqlKeyword> constraint,
            Option<SqlName> constraintName,
            SqlKeyword primary,
            SqlKeyword key,
            Option<SfViewConstraintProperties> properties
        )
        {
            return new SfInlineViewPrimaryKeyConstraint(constraint, constraintName, primary, key, properties);
        }

        /// <summary>
        /// The lpar and rpar flags are resolved independently, each against its own default field,
        /// and columnName is wrapped on its own. Whether parentheses appear is therefore not tied
        /// to whether a column name is given. For example, lpar true with rpar null makes the
        /// closing parenthesis depend on inlineViewReferencesConstraintRparDefaultValue. REFERENCES
        /// and the required table name are always present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfInlineViewReferencesConstraint InlineViewReferencesConstraint
        (
            SqlName tableName,
            bool? constraint = null,
            SqlName? constraintName = null,
            bool? lpar = null,
            SqlName? columnName = null,
            bool? rpar = null,
            SfViewConstraintProperties? properties = null,
            Comments comments = default
        )
        {
            return CreateInlineViewReferencesConstraint
            (
                (constraint ?? inlineViewReferencesConstraintConstraintDefaultValue) ? Option.New(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Constraint, comments)) : Option<SqlKeyword>.Empty,
                Option.New(constraintName),
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.References, comments),
                tableName,
                (lpar ?? inlineViewReferencesConstraintLparDefaultValue) ? Option.New(SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments)) : Option<SqlPunctuator>.Empty,
                Option.New(columnName),
                (rpar ?? inlineViewReferencesConstraintRparDefaultValue) ? Option.New(SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments)) : Option<SqlPunctuator>.Empty,
                Option.New(properties)
            );
        }

        /// <summary>
        /// Takes eight parts in the order the public builder produces them. The parentheses are
        /// Option&lt;SqlPunctuator&gt; because either may be absent.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfInlineViewReferencesConstraint CreateInlineViewReferencesConstraint
        (
            Option<SqlKeyword> constraint,
            Option<SqlName> constraintName,
            SqlKeyword references,
            SqlName tableName,
            Option<SqlPunctuator> lpar,
            Option<SqlName> columnName,
            Option<SqlPunctuator> rpar,
            Option<SfViewConstraintProperties> properties
        )
        {
            return new SfInlineViewReferencesConstraint(constraint, constraintName, references, tableName, lpar, columnName, rpar, properties);
        }

        /// <summary>
        /// The constraint body is a caller-built SqlExpr. Only the optional CONSTRAINT keyword is
        /// created here, so the comments reach only that token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfOutOfLineViewConstraint OutOfLineViewConstraint
        (
            SqlExpr constraintBody,
            bool? constraint = null,
            SqlName? constraintName = null,
            Comments comments = default
        )
        {
            return CreateOutOfLineViewConstraint
            (
                (constraint ?? outOfLineViewConstraintConstraintDefaultValue) ? Option.New(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Constraint, comments)) : Option<SqlKeyword>.Empty,
                Option.New(constraintName),
                constraintBody
            );
        }

        /// <summary>
        /// Passes constraint, name and body straight to the constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfOutOfLineViewConstraint CreateOutOfLineViewConstraint
        (
            Option<SqlKeyword> constraint,
            Option<SqlName> constraintName,
            SqlExpr constraintBody
        )
        {
            return new SfOutOfLineViewConstraint(constraint, constraintName, constraintBody);
        }

        /// <summary>
        /// Wraps an existing ANSI cluster-by node without creating tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfViewClusterBy ViewClusterBy
        (
            SqlClusterBy clusterBy
        )
        {
            return CreateViewClusterBy(clusterBy);
        }

        [ExcludeFromCodeCoverage]
        internal SfViewClusterBy CreateViewClusterBy
        (
            SqlClusterBy clusterBy
        )
        {
            return new SfViewClusterBy(clusterBy);
        }

        /// <summary>
        /// Every clause except the column name is optional and wrapped with Option.New. A null
        /// inline-constraint list becomes Sequence&lt;SfInlineViewConstraint&gt;.Empty. There is no
        /// comments parameter because no token is created here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfViewColumnSpecification ViewColumnSpecification
        (
            SqlName columnName,
            SfColumnWithProjectionPolicy? projectionPolicy = null,
            SfColumnWithMaskingPolicy? maskingPolicy = null,
            SfWithTagOption? tagClause = null,
            SfWithPrivacyDomain? privacyDomain = null,
            SfCommentClause? commentClause = null,
            Sequence<SfInlineViewConstraint>? inlineConstraints = null
        )
        {
            return CreateViewColumnSpecification
            (
                columnName,
                Option.New(projectionPolicy),
                Option.New(maskingPolicy),
                Option.New(tagClause),
                Option.New(privacyDomain),
                Option.New(commentClause),
                inlineConstraints ?? Sequence<SfInlineViewConstraint>.Empty
            );
        }

        /// <summary>
        /// The argument order is projection policy, masking policy, tag, privacy domain, comment
        /// and inline constraints, which must match the constructor's parameter order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfViewColumnSpecification CreateViewColumnSpecification
        (
            SqlName columnName,
            Option<SfColumnWithProjectionPolicy> projectionPolicy,
            Option<SfColumnWithMaskingPolicy> maskingPolicy,
            Option<SfWithTagOption> tagClause,
            Option<SfWithPrivacyDomain> privacyDomain,
            Option<SfCommentClause> commentClause,
            Sequence<SfInlineViewConstraint> inlineConstraints
        )
        {
            return new SfViewColumnSpecification(columnName, projectionPolicy, maskingPolicy, tagClause, privacyDomain, commentClause, inlineConstraints);
        }

        /// <summary>
        /// Each of the five flags is resolved on its own against its matching default field and
        /// becomes either an option holding the keyword or Option&lt;SqlKeyword&gt;.Empty. No check
        /// is made between flags, so any combination can be produced.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfViewConstraintProperties ViewConstraintProperties
        (
            bool? rely = null,
            bool? norely = null,
            bool? disable = null,
            bool? not = null,
            bool? enforced = null,
            Comments comments = default
        )
        {
            return CreateViewConstraintProperties
            (
                (rely ?? viewConstraintPropertiesRelyDefaultValue) ? Option.New(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Rely, comments)) : Option<SqlKeyword>.Empty,
                (norely ?? viewConstraintPropertiesNorelyDefaultValue) ? Option.New(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Norely, comments)) : Option<SqlKeyword>.Empty,
                (disable ?? viewConstraintPropertiesDisableDefaultValue) ? Option.New(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Disable, comments)) : Option<SqlKeyword>.Empty,
                (not ?? viewConstraintPropertiesNotDefaultValue) ? Option.New(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Not, comments)) : Option<SqlKeyword>.Empty,
                (enforced ?? viewConstraintPropertiesEnforcedDefaultValue) ? Option.New(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Enforced, comments)) : Option<SqlKeyword>.Empty
            );
        }

        /// <summary>
        /// The constructor overload depends on whether any keyword is present. This decides which
        /// of two SfViewConstraintProperties constructors builds the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfViewConstraintProperties CreateViewConstraintProperties
        (
            Option<SqlKeyword> rely,
            Option<SqlKeyword> norely,
            Option<SqlKeyword> disable,
            Option<SqlKeyword> not,
            Option<SqlKeyword> enforced
        )
        {
            // For example, if all five flags resolve to false, every argument is
            // Option<SqlKeyword>.Empty. No HasValue is true, so the branch below runs.
            if (!(rely.HasValue || norely.HasValue || disable.HasValue || not.HasValue || enforced.HasValue))
            {
                // A default LocationInfo is created in a local because this constructor overload
                // takes the location by reference.
                LocationInfo location = default;
                return new SfViewConstraintProperties(rely, norely, disable, not, enforced, ref location);
            }
            // At least one keyword is present, so the overload without a location argument is
            // used.
            return new SfViewConstraintProperties(rely, norely, disable, not, enforced);
        }

        /// <summary>
        /// When copyGrants is null, a default one is built through Instance.CopyGrants with a
        /// target-typed new() argument. The internal builder therefore always receives a non-null
        /// value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfViewCopyGrants ViewCopyGrants
        (
            SfCopyGrants? copyGrants = null
        )
        {
            return CreateViewCopyGrants(copyGrants ?? Instance.CopyGrants(new()));
        }

        [ExcludeFromCodeCoverage]
        internal SfViewCopyGrants CreateViewCopyGrants
        (
            SfCopyGrants copyGrants
        )
        {
            return new SfViewCopyGrants(copyGrants);
        }

        /// <summary>
        /// WITH and the parentheses come from the ANSI tables, while TAG comes from the Snowflake
        /// keyword table. A null name/value list becomes an empty sequence, so the parentheses are
        /// emitted even when no tags are given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfWithTagOption WithTagOption
        (
            Sequence<SqlNameExprValue, SqlComma>? nameExprList = null,
            Comments comments = default
        )
        {
            return CreateWithTagOption
            (
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.With, comments),
                Instance.Keyword(Ast.Keyword.Tag, comments),
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
                nameExprList ?? Sequence<SqlNameExprValue, SqlComma>.Empty,
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments)
            );
        }

        /// <summary>
        /// The parameter types mirror the token sources: with is a SqlKeyword and tag is an
        /// SfKeyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfWithTagOption CreateWithTagOption
        (
            SqlKeyword with,
            SfKeyword tag,
            SqlPunctuator lpar,
            Sequence<SqlNameExprValue, SqlComma> nameExprList,
            SqlPunctuator rpar
        )
        {
            return new SfWithTagOption(with, tag, lpar, nameExprList, rpar);
        }

        /// <summary>
        /// The name and the statement are required, while OR REPLACE and IF NOT EXISTS are optional
        /// caller-built nodes wrapped with Option.New. CREATE and Aas come from the ANSI table, and
        /// TASK comes from the Snowflake table. A null options list becomes
        /// Sequence&lt;ISfCreateTaskOption&gt;.Empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfCreateTask CreateTask
        (
            ISqlName name,
            ISqlStatement statement,
            AnsiSql.AST.SqlOrReplace? orReplace = null,
            AnsiSql.AST.SqlIfNotExists? ifNotExists = null,
            Sequence<ISfCreateTaskOption>? options = null,
            Comments comments = default
        )
        {
            return CreateCreateTask
            (
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Create, comments),
                Option.New(orReplace),
                Instance.Keyword(Ast.Keyword.Task, comments),
                Option.New(ifNotExists),
                name,
                options ?? Sequence<ISfCreateTaskOption>.Empty,
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Aas, comments),
                statement
            );
        }

        /// <summary>
        /// The eight parts are passed unchanged in the order create, orReplace, task, ifNotExists,
        /// name, options, aas, statement.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfCreateTask CreateCreateTask
        (
            SqlKeyword create,
            Option<AnsiSql.AST.SqlOrReplace> orReplace,
            SfKeyword task,
            Option<AnsiSql.AST.SqlIfNotExists> ifNotExists,
            ISqlName name,
            Sequence<ISfCreateTaskOption> options,
            SqlKeyword aas,
            ISqlStatement statement
        )
        {
            return new SfCreateTask(create, orReplace, task, ifNotExists, name, options, aas, statement);
        }

        /// <summary>
        /// Copy_, Into and From all come from the ANSI table and share the comments. The optional
        /// column-name list is wrapped with Option.New, and null options become an empty sequence.
        /// The target name and the source element are required.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfCopyInto CopyInto
        (
            SqlName targetName,
            SfCopyIntoSourceElement source,
            SfCopyIntoColNames? colNames = null,
            Sequence<ISfCopyIntoOption>? options = null,
            Comments comments = default
        )
        {
            return CreateCopyInto
            (
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Copy_, comments),
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Into, comments),
                targetName,
                Option.New(colNames),
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.From, comments),
                source,
                options ?? Sequence<ISfCopyIntoOption>.Empty
            );
        }

        /// <summary>
        /// The parameter order is copy_, into, target, column names, from, source, options,
        /// matching the public builder's arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfCopyInto CreateCopyInto
        (
            SqlKeyword copy_,
            SqlKeyword into,
            SqlName targetName,
            Option<SfCopyIntoColNames> colNames,
            SqlKeyword from,
            SfCopyIntoSourceElement source,
            Sequence<ISfCopyIntoOption> options
        )
        {
            return new SfCopyInto(copy_, into, targetName, colNames, from, source, options);
        }

        /// <summary>
        /// Both parentheses are always created, and a null column list becomes Sequence&lt;SqlExpr,
        /// SqlComma&gt;.Empty. CopyIntoColNames() with no arguments therefore yields Lpar, an empty
        /// list and Rpar.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfCopyIntoColNames CopyIntoColNames
        (
            Sequence<SqlExpr, SqlComma>? columns = null,
            Comments comments = default
        )
        {
            return CreateCopyIntoColNames
            (
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
                columns ?? Sequence<SqlExpr, SqlComma>.Empty,
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments)
            );
        }
    }
}
