/*
 * Builds ANSI SQL syntax-tree nodes for synonyms, referential and check constraints, table
 * constraints, triggers and a WHILE-DO body, through paired factory methods. Each public method
 * takes the meaningful parts and creates the fixed keyword and punctuator tokens through Instance,
 * passing the caller's comments value to each one. It turns default arguments into Option values
 * or empty sequences and resolves Boolean? punctuation flags against per-instance *DefaultValue
 * fields. It then calls its internal Create* counterpart, which takes every part already built and
 * forwards it unchanged to the node constructor.
 */
using System;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit : Emit
    {
        /// <summary>
        /// Takes already-built tokens and passes them straight to the constructor in the order do,
        /// statements, optional end, while, optional end label; no tokens are created here.
        /// ExcludeFromCodeCoverage keeps this factory, and every other one in this class, out of
        /// code-coverage results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlWhileDoBody CreateWhileDoBody(SqlKeyword @do, Sequence<ISqlStatement> statements, Option<SqlKeyword> end_, SqlKeyword @while, Option<SqlName> endLabelName) =>
            new SqlWhileDoBody(@do, statements, end_, @while, endLabelName);

        /// <summary>
        /// Builds CREATE SYNONYM name FOR object. The same comments value is passed to all three
        /// keyword tokens, so a non-default comments argument reaches CREATE, SYNONYM and FOR
        /// alike.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCreateSynonym CreateSynonym(
            SqlName synonymName,
            SqlSynonymObjectName objectName, Comments comments = default) =>
            CreateCreateSynonym(
                create: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments),
                synonym: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Synonym, comments),
                synonymName: synonymName,
                @for: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments),
                objectName: objectName);

        /// <summary>
        /// Internal counterpart of CreateSynonym. It does not check that the three tokens really
        /// are CREATE, SYNONYM and FOR, so the node holds whatever keywords the caller supplies.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCreateSynonym CreateCreateSynonym(
            SqlKeyword create,
            SqlKeyword synonym,
            SqlName synonymName,
            SqlKeyword @for,
            SqlSynonymObjectName objectName) =>
            new SqlCreateSynonym(
                create: create,
                synonym: synonym,
                synonymName: synonymName,
                @for: @for,
                objectName: objectName);

        /// <summary>
        /// Builds DROP SYNONYM name. There is no target object, so only two keyword tokens are
        /// created, both with the caller's comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlDropSynonym DropSynonym(
            SqlName synonymName, Comments comments = default) =>
            CreateDropSynonym(
                drop: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments),
                synonym: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Synonym, comments),
                synonymName: synonymName);

        /// <summary>
        /// Packs prebuilt DROP and SYNONYM tokens with the synonym name, without checking which
        /// keywords they are.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDropSynonym CreateDropSynonym(
            SqlKeyword drop,
            SqlKeyword synonym,
            SqlName synonymName) =>
            new SqlDropSynonym(
                drop: drop,
                synonym: synonym,
                synonymName: synonymName);

        /// <summary>
        /// Wraps a bare SqlName as the synonym target. No tokens are created, which is why there is
        /// no comments parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlSynonymObjectName SynonymObjectName(
            SqlName objectName) =>
            CreateSynonymObjectName(
                objectName: objectName);

        /// <summary>
        /// Apart from name and visibility it is the same as SynonymObjectName, and it keeps the
        /// public/Create* pairing used throughout the class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlSynonymObjectName CreateSynonymObjectName(
            SqlName objectName) =>
            new SqlSynonymObjectName(
                objectName: objectName);

        /// <summary>
        /// CASCADE referential action: a node holding a single keyword token built with the
        /// caller's comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlReferentialActionCascade ReferentialActionCascade(
            Comments comments = default) =>
            CreateReferentialActionCascade(
                cascade: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Cascade, comments));

        /// <summary>
        /// Stores the given token as the cascade keyword as is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlReferentialActionCascade CreateReferentialActionCascade(
            SqlKeyword cascade) =>
            new SqlReferentialActionCascade(
                cascade: cascade);

        /// <summary>
        /// NO ACTION referential action: two keyword tokens, NO then ACTION, each given the same
        /// comments value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlReferentialActionNoAction ReferentialActionNoAction(
            Comments comments = default) =>
            CreateReferentialActionNoAction(
                no: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.No, comments),
                action: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Action, comments));

        /// <summary>
        /// Takes the NO and ACTION tokens in that order and stores them unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlReferentialActionNoAction CreateReferentialActionNoAction(
            SqlKeyword no,
            SqlKeyword action) =>
            new SqlReferentialActionNoAction(
                no: no,
                action: action);

        /// <summary>
        /// RESTRICT referential action, built from one keyword token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlReferentialActionRestrict ReferentialActionRestrict(
            Comments comments = default) =>
            CreateReferentialActionRestrict(
                restrict: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Restrict, comments));

        /// <summary>
        /// Stores the given token as the restrict keyword as is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlReferentialActionRestrict CreateReferentialActionRestrict(
            SqlKeyword restrict) =>
            new SqlReferentialActionRestrict(
                restrict: restrict);

        [ExcludeFromCodeCoverage]
        public SqlReferentialActionSetDefault ReferentialActionSetDefault(
            Comments comments = default) =>
            CreateReferentialActionSetDefault(
                set: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments),
                @default: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Default, comments));

        /// <summary>
        /// Takes prebuilt SET and DEFAULT tokens in that order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlReferentialActionSetDefault CreateReferentialActionSetDefault(
            SqlKeyword set,
            SqlKeyword @default) =>
            new SqlReferentialActionSetDefault(
                set: set,
                @default: @default);

        /// <summary>
        /// SET NULL referential action. It uses the same SET keyword kind as SetDefault, but each
        /// call creates its own token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlReferentialActionSetNull ReferentialActionSetNull(
            Comments comments = default) =>
            CreateReferentialActionSetNull(
                set: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments),
                @null: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Null, comments));

        [ExcludeFromCodeCoverage]
        internal SqlReferentialActionSetNull CreateReferentialActionSetNull(
            SqlKeyword set,
            SqlKeyword @null) =>
            new SqlReferentialActionSetNull(
                set: set,
                @null: @null);

        /// <summary>
        /// Builds FOREIGN KEY [columns] REFERENCES target [options]. The optional column list goes
        /// through Option.New. A null options sequence is replaced by Sequence.Empty, so calling
        /// with only the referenced table yields the three keywords and an empty option sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlForeignKeyReferencesSpecification ForeignKeyReferencesSpecification(
            SqlReferencedTableAndColumns referencedTableAndColumns,
            SqlColumnNameList columnReference = default,
            Sequence<ISqlColumnDefinitionOption> options = default, Comments comments = default) =>
            CreateForeignKeyReferencesSpecification(
                foreign: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Foreign, comments),
                key: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Key, comments),
                columnReference: Zenletia.Common.AST.Option.New(columnReference),
                references: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.References, comments),
                referencedTableAndColumns: referencedTableAndColumns,
                options: options == null ? Sequence<ISqlColumnDefinitionOption>.Empty : options);

        /// <summary>
        /// Node parts in syntax order: FOREIGN, KEY, optional column list, REFERENCES, referenced
        /// table and columns, options; everything is forwarded as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlForeignKeyReferencesSpecification CreateForeignKeyReferencesSpecification(
            SqlKeyword foreign,
            SqlKeyword key,
            Option<SqlColumnNameList> columnReference,
            SqlKeyword references,
            SqlReferencedTableAndColumns referencedTableAndColumns,
            Sequence<ISqlColumnDefinitionOption> options) =>
            new SqlForeignKeyReferencesSpecification(
                foreign: foreign,
                key: key,
                columnReference: columnReference,
                references: references,
                referencedTableAndColumns: referencedTableAndColumns,
                options: options);

        /// <summary>
        /// MATCH followed by a match alias. Only the MATCH token is created here; the alias arrives
        /// already built.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlMatchMatchType MatchMatchType(
            SqlMatchAlias matchAlias,
            Comments comments = default) =>
            CreateMatchMatchType(
                match: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Match, comments),
                matchAlias: matchAlias);

        /// <summary>
        /// Takes the MATCH token and the alias and stores them unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlMatchMatchType CreateMatchMatchType(
            SqlKeyword match,
            SqlMatchAlias matchAlias) =>
            new SqlMatchMatchType(
                match: match,
                matchAlias: matchAlias);

        /// <summary>
        /// Each Boolean? flag is resolved on its own. For example, a null lpar falls back to
        /// referencedTableAndColumnsLparDefaultValue, and if that is true a Lpar punctuator is
        /// created and converted implicitly to an Option; otherwise Option.Empty is used. An
        /// explicit false omits the punctuator whatever the field says. Because lpar and rpar are
        /// resolved separately, overriding only one of them can give an unbalanced pair, so
        /// override both together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlReferencedTableAndColumns ReferencedTableAndColumns(
            SqlName tableName,
            Boolean? lpar = default,
            SqlNameList referencedColumnList = default,
            Boolean? comma = default,
            SqlReferencePeriodSpecification referencedPeriodSpecification = default,
            Boolean? rpar = default, Comments comments = default) =>
            CreateReferencedTableAndColumns(
                tableName: tableName,
                lpar: (lpar ?? this.referencedTableAndColumnsLparDefaultValue) ? Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty,
                referencedColumnList: Zenletia.Common.AST.Option.New(referencedColumnList),
                comma: (comma ?? this.referencedTableAndColumnsCommaDefaultValue) ? Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments) : Option<SqlPunctuator>.Empty,
                referencedPeriodSpecification: Zenletia.Common.AST.Option.New(referencedPeriodSpecification),
                rpar: (rpar ?? this.referencedTableAndColumnsRparDefaultValue) ? Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty);

        /// <summary>
        /// Every punctuator arrives as an Option already resolved by the public method, so this
        /// only forwards the six parts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlReferencedTableAndColumns CreateReferencedTableAndColumns(
            SqlName tableName,
            Option<SqlPunctuator> lpar,
            Option<SqlNameList> referencedColumnList,
            Option<SqlPunctuator> comma,
            Option<SqlReferencePeriodSpecification> referencedPeriodSpecification,
            Option<SqlPunctuator> rpar) =>
            new SqlReferencedTableAndColumns(
                tableName: tableName,
                lpar: lpar,
                referencedColumnList: referencedColumnList,
                comma: comma,
                referencedPeriodSpecification: referencedPeriodSpecification,
                rpar: rpar);

        /// <summary>
        /// PERIOD followed by an application-time period name; one keyword token is created.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlReferencePeriodSpecification ReferencePeriodSpecification(
            SqlName applicationTimePeriodName, Comments comments = default) =>
            CreateReferencePeriodSpecification(
                period: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Period, comments),
                applicationTimePeriodName: applicationTimePeriodName);

        /// <summary>
        /// Takes the PERIOD token and the period name and stores them unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlReferencePeriodSpecification CreateReferencePeriodSpecification(
            SqlKeyword period,
            SqlName applicationTimePeriodName) =>
            new SqlReferencePeriodSpecification(
                period: period,
                applicationTimePeriodName: applicationTimePeriodName);

        /// <summary>
        /// REFERENCES target [options]. A null options sequence becomes Sequence.Empty before the
        /// node is built.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlReferencesSpecification ReferencesSpecification(
            SqlReferencedTableAndColumns referencedTableAndColumns,
            Sequence<ISqlColumnDefinitionOption> options = default,
            Comments comments = default) =>
            CreateReferencesSpecification(
                references: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.References, comments),
                referencedTableAndColumns: referencedTableAndColumns,
                options: options == null ? Sequence<ISqlColumnDefinitionOption>.Empty : options);

        /// <summary>
        /// Forwards the REFERENCES token, the target and the option sequence as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlReferencesSpecification CreateReferencesSpecification(
            SqlKeyword references,
            SqlReferencedTableAndColumns referencedTableAndColumns,
            Sequence<ISqlColumnDefinitionOption> options) =>
            new SqlReferencesSpecification(
                references: references,
                referencedTableAndColumns: referencedTableAndColumns,
                options: options);

        /// <summary>
        /// Builds FOREIGN KEY ( columns [, PERIOD p] ) followed by the references part. Unlike
        /// ReferencedTableAndColumns, both parentheses are always created; only the comma follows a
        /// flag, falling back to referentialConstraintDefinitionCommaDefaultValue. The comma flag
        /// is independent of whether a period specification is given. A null referencing column
        /// list is replaced by Instance.NameList(default), so the node receives a SqlNameList
        /// object rather than null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlReferentialConstraintDefinition ReferentialConstraintDefinition(
            SqlReferencesSpecification referencesSpecification,
            SqlNameList referencingColumnList = default,
            Boolean? comma = default,
            SqlReferencePeriodSpecification referencingPeriodSpecification = default,
            Comments comments = default) =>
            CreateReferentialConstraintDefinition(
                foreign: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Foreign, comments),
                key: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Key, comments),
                lpar: Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
                referencingColumnList: referencingColumnList ?? Instance.NameList(default),
                comma: (comma ?? this.referentialConstraintDefinitionCommaDefaultValue) ? Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments) : Option<SqlPunctuator>.Empty,
                referencingPeriodSpecification: Zenletia.Common.AST.Option.New(referencingPeriodSpecification),
                rpar: Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments),
                referencesSpecification: referencesSpecification);

        /// <summary>
        /// Here lpar and rpar are required SqlPunctuator values, not Option, matching the
        /// always-present parentheses of the public method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlReferentialConstraintDefinition CreateReferentialConstraintDefinition(
            SqlKeyword foreign,
            SqlKeyword key,
            SqlPunctuator lpar,
            SqlNameList referencingColumnList,
            Option<SqlPunctuator> comma,
            Option<SqlReferencePeriodSpecification> referencingPeriodSpecification,
            SqlPunctuator rpar,
            SqlReferencesSpecification referencesSpecification) =>
            new SqlReferentialConstraintDefinition(
                foreign: foreign,
                key: key,
                lpar: lpar,
                referencingColumnList: referencingColumnList,
                comma: comma,
                referencingPeriodSpecification: referencingPeriodSpecification,
                rpar: rpar,
                referencesSpecification: referencesSpecification);

        /// <summary>
        /// One required and one optional update/delete rule. No tokens are created, so there is no
        /// comments parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlReferentialTriggeredAction ReferentialTriggeredAction(
            SqlUpdateDeleteRule actionRule,
            SqlUpdateDeleteRule optionalActionRule = default) =>
            CreateReferentialTriggeredAction(
                actionRule: actionRule,
                optionalActionRule: Zenletia.Common.AST.Option.New(optionalActionRule));

        /// <summary>
        /// Takes the first rule and the already-wrapped optional second rule and forwards them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlReferentialTriggeredAction CreateReferentialTriggeredAction(
            SqlUpdateDeleteRule actionRule,
            Option<SqlUpdateDeleteRule> optionalActionRule) =>
            new SqlReferentialTriggeredAction(
                actionRule: actionRule,
                optionalActionRule: optionalActionRule);

        /// <summary>
        /// Builds ON UPDATE|DELETE action. The enum value is turned into a token by
        /// Instance.UpdateDeleteKeyword with the same comments as ON. The referential action comes
        /// prebuilt, for example from ReferentialActionCascade.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlUpdateDeleteRule UpdateDeleteRule(
            UpdateDeleteKeyword updateDeleteAlias,
            SqlReferentialAction referentialAction,
            Comments comments = default) =>
            CreateUpdateDeleteRule(
                on: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments),
                updateDeleteAlias: Instance.UpdateDeleteKeyword(updateDeleteAlias, comments),
                referentialAction: referentialAction);

        /// <summary>
        /// Forwards the ON token, the update/delete keyword token and the action unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlUpdateDeleteRule CreateUpdateDeleteRule(
            SqlKeyword on,
            SqlUpdateDeleteKeyword updateDeleteAlias,
            SqlReferentialAction referentialAction) =>
            new SqlUpdateDeleteRule(
                on: on,
                updateDeleteAlias: updateDeleteAlias,
                referentialAction: referentialAction);

        /// <summary>
        /// CHECK ( condition ). Both parentheses are created even when searchCondition is left at
        /// its default, in which case only the condition goes through Option.New.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCheckConstraintDefinition CheckConstraintDefinition(
            SqlSearchCondition searchCondition = default, Comments comments = default) =>
            CreateCheckConstraintDefinition(
                check: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Check, comments),
                lpar: Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
                searchCondition: Zenletia.Common.AST.Option.New(searchCondition),
                rpar: Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));

        /// <summary>
        /// Parts in syntax order: CHECK, (, optional condition, ).
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCheckConstraintDefinition CreateCheckConstraintDefinition(
            SqlKeyword check,
            SqlPunctuator lpar,
            Option<SqlSearchCondition> searchCondition,
            SqlPunctuator rpar) =>
            new SqlCheckConstraintDefinition(
                check: check,
                lpar: lpar,
                searchCondition: searchCondition,
                rpar: rpar);

        /// <summary>
        /// A single column name used as an element of a unique constraint's column list; no tokens
        /// or comments are involved.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlColumnNameElement ColumnNameElement(
            SqlName columnName) =>
            CreateColumnNameElement(
                columnName: columnName);

        /// <summary>
        /// Stores the column name as is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlColumnNameElement CreateColumnNameElement(
            SqlName columnName) =>
            new SqlColumnNameElement(
                columnName: columnName);

        /// <summary>
        /// [NOT] ENFORCED. NOT arrives as a prebuilt SqlNotKeywordBase and is wrapped through
        /// Option.New; only the ENFORCED token is created here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlEnforcedKeyword EnforcedKeyword(
            SqlNotKeywordBase not = default, Comments comments = default) =>
            CreateEnforcedKeyword(
                not: Zenletia.Common.AST.Option.New(not),
                enforced: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Enforced, comments));

        /// <summary>
        /// Takes the optional NOT and the ENFORCED token in that order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlEnforcedKeyword CreateEnforcedKeyword(
            Option<SqlNotKeywordBase> not,
            SqlKeyword enforced) =>
            new SqlEnforcedKeyword(
                not: not,
                enforced: enforced);

        /// <summary>
        /// INITIALLY followed by DEFERRED or IMMEDIATE. The enum value is converted by
        /// Instance.DeferredImmediateKeyword with the same comments as INITIALLY.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlInitiallyDeferredImmediate InitiallyDeferredImmediate(
            DeferredImmediateKeyword keyword,
            Comments comments = default) =>
            CreateInitiallyDeferredImmediate(
                initially: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Initially, comments),
                keyword: Instance.DeferredImmediateKeyword(keyword, comments));

        /// <summary>
        /// Forwards the INITIALLY token and the converted keyword token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlInitiallyDeferredImmediate CreateInitiallyDeferredImmediate(
            SqlKeyword initially,
            SqlDeferredImmediateKeyword keyword) =>
            new SqlInitiallyDeferredImmediate(
                initially: initially,
                keyword: keyword);

        /// <summary>
        /// [constraint name] constraint [characteristics]. No tokens are created. A null
        /// characteristics sequence becomes Sequence.Empty, and the name goes through Option.New.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlTableConstraintDefinition TableConstraintDefinition(
            SqlTableConstraint tableConstraint,
            SqlConstraintNameDefinition constraintNameDefinition = default,
            Sequence<ISqlConstraintCharacteristics> constraintCharacteristics = default) =>
            CreateTableConstraintDefinition(
                constraintNameDefinition: Zenletia.Common.AST.Option.New(constraintNameDefinition),
                tableConstraint: tableConstraint,
                constraintCharacteristics: constraintCharacteristics == null ? Sequence<ISqlConstraintCharacteristics>.Empty : constraintCharacteristics);

        /// <summary>
        /// Takes the parts in order: optional name, constraint, characteristics.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlTableConstraintDefinition CreateTableConstraintDefinition(
            Option<SqlConstraintNameDefinition> constraintNameDefinition,
            SqlTableConstraint tableConstraint,
            Sequence<ISqlConstraintCharacteristics> constraintCharacteristics) =>
            new SqlTableConstraintDefinition(
                constraintNameDefinition: constraintNameDefinition,
                tableConstraint: tableConstraint,
                constraintCharacteristics: constraintCharacteristics);

        /// <summary>
        /// Unique specification with optional parentheses around a comma-separated column list. A
        /// null lpar or rpar falls back to uniqueConstraintDefinitionLparDefaultValue or
        /// uniqueConstraintDefinitionRparDefaultValue, each resolved separately. A null column list
        /// becomes Sequence.Empty, so with both fields true and every argument defaulted the result
        /// is an empty pair of parentheses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlUniqueConstraintDefinition UniqueConstraintDefinition(
            SqlUniqueSpecification unique,
            Boolean? lpar = default,
            Sequence<SqlColumnNameElement, SqlComma> columnList = default,
            SqlWithoutOverlapSpecification overlapsSpecification = default,
            Boolean? rpar = default, Comments comments = default) =>
            CreateUniqueConstraintDefinition(
                unique: unique,
                lpar: (lpar ?? this.uniqueConstraintDefinitionLparDefaultValue) ? Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty,
                columnList: columnList == null ? Sequence<SqlColumnNameElement, SqlComma>.Empty : columnList,
                overlapsSpecification: Zenletia.Common.AST.Option.New(overlapsSpecification),
                rpar: (rpar ?? this.uniqueConstraintDefinitionRparDefaultValue) ? Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty);

        /// <summary>
        /// Forwards the unique specification, optional parentheses, column list and optional
        /// WITHOUT OVERLAPS part unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlUniqueConstraintDefinition CreateUniqueConstraintDefinition(
            SqlUniqueSpecification unique,
            Option<SqlPunctuator> lpar,
            Sequence<SqlColumnNameElement, SqlComma> columnList,
            Option<SqlWithoutOverlapSpecification> overlapsSpecification,
            Option<SqlPunctuator> rpar) =>
            new SqlUniqueConstraintDefinition(
                unique: unique,
                lpar: lpar,
                columnList: columnList,
                overlapsSpecification: overlapsSpecification,
                rpar: rpar);

        /// <summary>
        /// AFTER action time for a trigger, built from a single keyword token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlAfterActionTime AfterActionTime(
            Comments comments = default) =>
            CreateAfterActionTime(
                after: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.After, comments));

        /// <summary>
        /// Stores the AFTER token as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAfterActionTime CreateAfterActionTime(
            SqlKeyword after) =>
            new SqlAfterActionTime(
                after: after);

        /// <summary>
        /// BEFORE action time, built from a single keyword token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlBeforeActionTime BeforeActionTime(
            Comments comments = default) =>
            CreateBeforeActionTime(
                before: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Before, comments));

        /// <summary>
        /// Stores the BEFORE token as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlBeforeActionTime CreateBeforeActionTime(
            SqlKeyword before) =>
            new SqlBeforeActionTime(
                before: before);

        /// <summary>
        /// INSTEAD OF action time: two keyword tokens, each given the same comments value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlInsteadOfActionTime InsteadOfActionTime(
            Comments comments = default) =>
            CreateInsteadOfActionTime(
                instead: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Instead, comments),
                of: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Of, comments));

        /// <summary>
        /// Takes the INSTEAD and OF tokens in that order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlInsteadOfActionTime CreateInsteadOfActionTime(
            SqlKeyword instead,
            SqlKeyword of) =>
            new SqlInsteadOfActionTime(
                instead: instead,
                of: of);

        /// <summary>
        /// BEGIN ATOMIC statements END. All three keywords receive the same comments. A null
        /// statement sequence becomes Sequence.Empty, so a call with no statements yields BEGIN
        /// ATOMIC END with nothing in between.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlBeginAtomicTriggeredStatement BeginAtomicTriggeredStatement(
            Sequence<SqlStatementWithTermination> procedureStatements = default,
            Comments comments = default) =>
            CreateBeginAtomicTriggeredStatement(
                begin: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Begin, comments),
                atomic: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Atomic, comments),
                procedureStatements: procedureStatements == null ? Sequence<SqlStatementWithTermination>.Empty : procedureStatements,
                end_: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.End_, comments));

        /// <summary>
        /// Forwards BEGIN, ATOMIC, the statements and END in syntax order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlBeginAtomicTriggeredStatement CreateBeginAtomicTriggeredStatement(
            SqlKeyword begin,
            SqlKeyword atomic,
            Sequence<SqlStatementWithTermination> procedureStatements,
            SqlKeyword end_) =>
            new SqlBeginAtomicTriggeredStatement(
                begin: begin,
                atomic: atomic,
                procedureStatements: procedureStatements,
                end_: end_);

        /// <summary>
        /// A trigger is its start part followed by a sequence of trigger clauses; a null body
        /// becomes Sequence.Empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCreateTrigger CreateTrigger(
            SqlTriggerStart triggerStart,
            Sequence<ISqlTriggerClause> body = default) =>
            CreateCreateTrigger(
                triggerStart: triggerStart,
                body: body == null ? Sequence<ISqlTriggerClause>.Empty : body);

        /// <summary>
        /// Forwards the start part and the clause sequence unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCreateTrigger CreateCreateTrigger(
            SqlTriggerStart triggerStart,
            Sequence<ISqlTriggerClause> body) =>
            new SqlCreateTrigger(
                triggerStart: triggerStart,
                body: body);

        /// <summary>
        /// CREATE TRIGGER name; both keyword tokens get the caller's comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCreateTriggerStart CreateTriggerStart(
            SqlName name,
            Comments comments = default) =>
            CreateCreateTriggerStart(
                create: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments),
                trigger: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Trigger, comments),
                name: name);

        /// <summary>
        /// Takes the CREATE and TRIGGER tokens and the trigger name in that order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCreateTriggerStart CreateCreateTriggerStart(
            SqlKeyword create,
            SqlKeyword trigger,
            SqlName name) =>
            new SqlCreateTriggerStart(
                create: create,
                trigger: trigger,
                name: name);

        /// <summary>
        /// FOR EACH ROW|STATEMENT. The enum value is converted by Instance.RowStatementKeyword with
        /// the same comments as FOR and EACH.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlForEachTriggeredAction ForEachTriggeredAction(
            RowStatementKeyword rowOrStatement,
            Comments comments = default) =>
            CreateForEachTriggeredAction(
                @for: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments),
                each: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Each, comments),
                rowOrStatement: Instance.RowStatementKeyword(rowOrStatement, comments));

        /// <summary>
        /// Forwards FOR, EACH and the row-or-statement token unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlForEachTriggeredAction CreateForEachTriggeredAction(
            SqlKeyword @for,
            SqlKeyword each,
            SqlRowStatementKeyword rowOrStatement) =>
            new SqlForEachTriggeredAction(
                @for: @for,
                each: each,
                rowOrStatement: rowOrStatement);

        /// <summary>
        /// Wraps a top-level statement as the trigger's triggered statement; no tokens are created.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlProcedureTriggeredStatement ProcedureTriggeredStatement(
            ISqlTopLevelStatement procedure) =>
            CreateProcedureTriggeredStatement(
                procedure: procedure);

        /// <summary>
        /// Stores the wrapped statement as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlProcedureTriggeredStatement CreateProcedureTriggeredStatement(
            ISqlTopLevelStatement procedure) =>
            new SqlProcedureTriggeredStatement(
                procedure: procedure);

        /// <summary>
        /// The required statement comes first in the parameter list so the optional FOR EACH and
        /// WHEN parts can default. The internal call reorders the parts to syntax order: FOR EACH,
        /// WHEN, statement.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlTriggeredAction TriggeredAction(
            SqlTriggeredStatement triggeredStatement,
            SqlForEachTriggeredAction forEach = default,
            SqlTriggeredWhen whenClause = default) =>
            CreateTriggeredAction(
                forEach: Zenletia.Common.AST.Option.New(forEach),
                whenClause: Zenletia.Common.AST.Option.New(whenClause),
                triggeredStatement: triggeredStatement);

        /// <summary>
        /// Takes the optional FOR EACH, the optional WHEN and the statement, already in syntax
        /// order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlTriggeredAction CreateTriggeredAction(
            Option<SqlForEachTriggeredAction> forEach,
            Option<SqlTriggeredWhen> whenClause,
            SqlTriggeredStatement triggeredStatement) =>
            new SqlTriggeredAction(
                forEach: forEach,
                whenClause: whenClause,
                triggeredStatement: triggeredStatement);

        /// <summary>
        /// WHEN ( condition ). The condition is required and both parentheses are always created
        /// with the caller's comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlTriggeredWhen TriggeredWhen(
            SqlExpr condition, Comments comments = default) =>
            CreateTriggeredWhen(
                when: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.When, comments),
                lpar: Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
                condition: condition,
                rpar: Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));

        /// <summary>
        /// Parts in syntax order: WHEN, (, condition, ).
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlTriggeredWhen CreateTriggeredWhen(
            SqlKeyword when,
            SqlPunctuator lpar,
            SqlExpr condition,
            SqlPunctuator rpar) =>
            new SqlTriggeredWhen(
                when: when,
                lpar: lpar,
                condition: condition,
                rpar: rpar);

        /// <summary>
        /// Trigger events separated by SqlOrPunctuator tokens. A null sequence becomes
        /// Sequence.Empty before CreateTriggerEventsList runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlTriggerEventsList TriggerEventsList(
            Sequence<SqlTriggerEvent, SqlOrPunctuator> triggerEvents = default) =>
            CreateTriggerEventsList(
                triggerEvents: triggerEvents == null ? Sequence<SqlTriggerEvent, SqlOrPunctuator>.Empty : triggerEvents);

        /// <summary>
        /// Unlike the other Create* methods, this one picks between two constructors depending on
        /// whether the event sequence is empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlTriggerEventsList CreateTriggerEventsList(
            Sequence<SqlTriggerEvent, SqlOrPunctuator> triggerEvents)
        {
            // An empty sequence is built with an explicit default LocationInfo; a non-empty one
            // uses the constructor that takes only the events.
            if (triggerEvents.IsEmpty && triggerEvents.IsEmpty)
            {
                // A ref argument needs an assignable variable, so the default location is stored
                // in a local before the call.
                LocationInfo locationInfo = default;
                // Passes the empty sequence positionally together with the location reference.
                return new SqlTriggerEventsList(
                    triggerEvents,
                    ref locationInfo);
            }

            // The non-empty path supplies no location argument.
            return new SqlTriggerEventsList(
                triggerEvents: triggerEvents);
        }

        /// <summary>
        /// ON followed by the table or view the trigger is attached to; one keyword token is
        /// created.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlTriggerOnNameClause TriggerOnNameClause(
            SqlName tableOrViewName,
            Comments comments = default) =>
            CreateTriggerOnNameClause(
                on: Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments),
                tableOrViewName: tableOrViewName);

        /// <summary>
        /// Forwards the ON token and the table or view name unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlTriggerOnNameClause CreateTriggerOnNameClause(
            SqlKeyword on,
            SqlName tableOrViewName) =>
            new SqlTriggerOnNameClause(
                on: on,
                tableOrViewName: tableOrViewName);
    }
}
