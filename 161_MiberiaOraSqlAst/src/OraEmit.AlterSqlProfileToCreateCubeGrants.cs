/*
 * Builds Oracle GRANT privilege nodes for the syntax tree, from ALTER SESSION through CREATE CUBE,
 * as part of the partial OraEmit factory. Most privileges have two methods. A public builder makes
 * the keyword tokens itself and passes the same optional comments value to every token. An
 * internal Create method takes ready-made tokens and only forwards them to the node constructor.
 * ANSI keywords come from the SqlEmit singleton and Oracle-only keywords from the OraEmit
 * singleton, matching each SqlKeyword or OraKeyword parameter type. Optional words such as ANY or
 * DIMENSION are chosen by nullable flags that fall back to class-level default fields and become
 * an empty Option when off.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast;

public partial class OraEmit : Emit
{
    /// <summary>
    /// Takes ALTER and SESSION tokens the caller has already built and hands them unchanged to the
    /// node constructor; no keyword is created here. The coverage attribute on this and every
    /// method below keeps these one-line factories out of code coverage reports.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraAlterSessionGrant CreateAlterSessionGrant(SqlKeyword alter, SqlKeyword session)
    {
        return new OraAlterSessionGrant(alter, session);
    }

    /// <summary>
    /// Builds four tokens in order, ALTER, ANY, SQL and PROFILE, so the node holds an ANY token
    /// even though the method name leaves it out. All four receive the same comments argument,
    /// which is the default Comments value when omitted.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraAlterSqlProfileGrant AlterSqlProfileGrant(Zenletia.Common.AST.Comments comments=default(Zenletia.Common.AST.Comments))
    {
        return this.CreateAlterSqlProfileGrant(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Sql, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Profile, comments));
    }

    /// <summary>
    /// The public builder above funnels into this method, so any change to how the node is
    /// constructed belongs here rather than in the builder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraAlterSqlProfileGrant CreateAlterSqlProfileGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword sql, SqlKeyword profile)
    {
        return new OraAlterSqlProfileGrant(alter, any, sql, profile);
    }

    /// <summary>
    /// Only ALTER and ANY are made as keywords; the translation profile is a child node, not a
    /// keyword, and is the only part a caller can supply.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraAlterSqlTranslationProfileGrant AlterSqlTranslationProfileGrant(OraSqlTranslationProfileObject translationProfile=null, Zenletia.Common.AST.Comments comments=default(Zenletia.Common.AST.Comments))
    {
        SqlKeyword sqlKeyword = SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments);
        SqlKeyword sqlKeyword2 = SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments);
        // Copying the argument into a local lets the null check replace just the local; a non-null
        // profile is passed on as given.
        OraSqlTranslationProfileObject oraSqlTranslationProfileObject = translationProfile;
        if (oraSqlTranslationProfileObject == null)
        {
            // The default comes from the OraEmit singleton rather than this instance and is built
            // without the comments argument, so comments attach only to the ALTER and ANY tokens.
            oraSqlTranslationProfileObject = OraEmit.Instance.SqlTranslationProfileObject();
        }
        return this.CreateAlterSqlTranslationProfileGrant(sqlKeyword, sqlKeyword2, oraSqlTranslationProfileObject);
    }

    /// <summary>
    /// No null substitution happens here; the fresh default profile is supplied only when the call
    /// goes through the public builder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraAlterSqlTranslationProfileGrant CreateAlterSqlTranslationProfileGrant(SqlKeyword alter, SqlKeyword any, OraSqlTranslationProfileObject translationProfile)
    {
        return new OraAlterSqlTranslationProfileGrant(alter, any, translationProfile);
    }

    /// <summary>
    /// Two ANSI tokens, ALTER then SYSTEM, both carrying the given comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraAlterSystemGrant AlterSystemGrant(Zenletia.Common.AST.Comments comments=default(Zenletia.Common.AST.Comments))
    {
        return this.CreateAlterSystemGrant(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.System, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraAlterSystemGrant CreateAlterSystemGrant(SqlKeyword alter, SqlKeyword system)
    {
        return new OraAlterSystemGrant(alter, system);
    }

    /// <summary>
    /// Same two-token pattern as ALTER SYSTEM, with TABLESPACE as the second ANSI keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraAlterTablespaceGrant AlterTablespaceGrant(Zenletia.Common.AST.Comments comments=default(Zenletia.Common.AST.Comments))
    {
        return this.CreateAlterTablespaceGrant(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Tablespace, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraAlterTablespaceGrant CreateAlterTablespaceGrant(SqlKeyword alter, SqlKeyword tablespace)
    {
        return new OraAlterTablespaceGrant(alter, tablespace);
    }

    /// <summary>
    /// Same two-token pattern, with USER as the second ANSI keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraAlterUserGrant AlterUserGrant(Zenletia.Common.AST.Comments comments=default(Zenletia.Common.AST.Comments))
    {
        return this.CreateAlterUserGrant(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.User, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraAlterUserGrant CreateAlterUserGrant(SqlKeyword alter, SqlKeyword user)
    {
        return new OraAlterUserGrant(alter, user);
    }

    /// <summary>
    /// DICTIONARY is an Oracle-only keyword, so its token comes from OraEmit.Instance and the
    /// internal factory types that parameter as OraKeyword, while ANALYZE and ANY stay SqlKeyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraAnalyzeAnyDictionaryGrant AnalyzeAnyDictionaryGrant(Zenletia.Common.AST.Comments comments=default(Zenletia.Common.AST.Comments))
    {
        return this.CreateAnalyzeAnyDictionaryGrant(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Analyze, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments), OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Dictionary, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraAnalyzeAnyDictionaryGrant CreateAnalyzeAnyDictionaryGrant(SqlKeyword analyze, SqlKeyword any, OraKeyword dictionary)
    {
        return new OraAnalyzeAnyDictionaryGrant(analyze, any, dictionary);
    }

    /// <summary>
    /// Differs from the dictionary grant above only by dropping the third token; ANALYZE and ANY
    /// are both ANSI keywords.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraAnalyzeAnyGrant AnalyzeAnyGrant(Zenletia.Common.AST.Comments comments=default(Zenletia.Common.AST.Comments))
    {
        return this.CreateAnalyzeAnyGrant(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Analyze, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraAnalyzeAnyGrant CreateAnalyzeAnyGrant(SqlKeyword analyze, SqlKeyword any)
    {
        return new OraAnalyzeAnyGrant(analyze, any);
    }

    /// <summary>
    /// AUDIT is taken from the Oracle keyword set, unlike ANALYZE, so the first parameter of the
    /// internal factory is OraKeyword and the second, ANY, is SqlKeyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraAuditAnyGrant AuditAnyGrant(Zenletia.Common.AST.Comments comments=default(Zenletia.Common.AST.Comments))
    {
        return this.CreateAuditAnyGrant(OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Audit, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraAuditAnyGrant CreateAuditAnyGrant(OraKeyword audit, SqlKeyword any)
    {
        return new OraAuditAnyGrant(audit, any);
    }

    /// <summary>
    /// Shares the Oracle AUDIT token with the grant above but pairs it with the ANSI SYSTEM
    /// keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraAuditSystemGrant AuditSystemGrant(Zenletia.Common.AST.Comments comments=default(Zenletia.Common.AST.Comments))
    {
        return this.CreateAuditSystemGrant(OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Audit, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.System, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraAuditSystemGrant CreateAuditSystemGrant(OraKeyword audit, SqlKeyword system)
    {
        return new OraAuditSystemGrant(audit, system);
    }

    /// <summary>
    /// Three ANSI tokens in order, BACKUP, ANY, TABLE.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraBackupAnyTableGrant BackupAnyTableGrant(Zenletia.Common.AST.Comments comments=default(Zenletia.Common.AST.Comments))
    {
        return this.CreateBackupAnyTableGrant(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Backup, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraBackupAnyTableGrant CreateBackupAnyTableGrant(SqlKeyword backup, SqlKeyword any, SqlKeyword table)
    {
        return new OraBackupAnyTableGrant(backup, any, table);
    }

    /// <summary>
    /// BECOME is Oracle-only while USER is ANSI, so the two tokens come from different singletons.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraBecomeUserGrant BecomeUserGrant(Zenletia.Common.AST.Comments comments=default(Zenletia.Common.AST.Comments))
    {
        return this.CreateBecomeUserGrant(OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Become, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.User, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraBecomeUserGrant CreateBecomeUserGrant(OraKeyword become, SqlKeyword user)
    {
        return new OraBecomeUserGrant(become, user);
    }

    /// <summary>
    /// Both CHANGE and NOTIFICATION come from the Oracle keyword set, so neither parameter of the
    /// internal factory is a SqlKeyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraChangeNotificationGrant ChangeNotificationGrant(Zenletia.Common.AST.Comments comments=default(Zenletia.Common.AST.Comments))
    {
        return this.CreateChangeNotificationGrant(OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Change, comments), OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Notification, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraChangeNotificationGrant CreateChangeNotificationGrant(OraKeyword change, OraKeyword notification)
    {
        return new OraChangeNotificationGrant(change, notification);
    }

    /// <summary>
    /// Three ANSI tokens, COMMENT, ANY, TABLE, in that order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraCommentAnyTableGrant CommentAnyTableGrant(Zenletia.Common.AST.Comments comments=default(Zenletia.Common.AST.Comments))
    {
        return this.CreateCommentAnyTableGrant(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Comment, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraCommentAnyTableGrant CreateCommentAnyTableGrant(SqlKeyword comment, SqlKeyword any, SqlKeyword table)
    {
        return new OraCommentAnyTableGrant(comment, any, table);
    }

    /// <summary>
    /// Builds COMMENT, ANY, MINING, MODEL, so an ANY token is present although the name omits it.
    /// COMMENT and ANY are ANSI tokens, and MINING and MODEL are Oracle tokens.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraCommentMiningModelGrant CommentMiningModelGrant(Zenletia.Common.AST.Comments comments=default(Zenletia.Common.AST.Comments))
    {
        return this.CreateCommentMiningModelGrant(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Comment, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments), OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Mining, comments), OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Model, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraCommentMiningModelGrant CreateCommentMiningModelGrant(SqlKeyword comment, SqlKeyword any, OraKeyword mining, OraKeyword model)
    {
        return new OraCommentMiningModelGrant(comment, any, mining, model);
    }

    /// <summary>
    /// First builder with an optional word. The any flag decides whether an ANY token sits between
    /// CREATE and ANALYTIC. The other three tokens are always built.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraCreateAnalyticViewGrant CreateAnalyticViewGrant(bool? any=null, Zenletia.Common.AST.Comments comments=default(Zenletia.Common.AST.Comments))
    {
        // Example: any=true gives CREATE, ANY, ANALYTIC, VIEW; any=false passes an empty Option in
        // second place; any=null uses the class-level default field to choose between those two.
        return this.CreateCreateAnalyticViewGrant(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), (!any.HasValue ? createAnalyticViewGrantAnyDefaultValue : any.Value) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments) : Option<SqlKeyword>.Empty, OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Analytic, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.View, comments));
    }

    /// <summary>
    /// ANY is Option-wrapped, so the node must accept an empty second token; CREATE, ANALYTIC and
    /// VIEW are always present.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraCreateAnalyticViewGrant CreateCreateAnalyticViewGrant(SqlKeyword create, Option<SqlKeyword> any, OraKeyword analytic, SqlKeyword view)
    {
        return new OraCreateAnalyticViewGrant(create, any, analytic, view);
    }

    /// <summary>
    /// Unlike the analytic view grant, ANY here is mandatory and built unconditionally; CONTEXT is
    /// the Oracle-only token.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraCreateAnyContextGrant CreateAnyContextGrant(Zenletia.Common.AST.Comments comments=default(Zenletia.Common.AST.Comments))
    {
        return this.CreateCreateAnyContextGrant(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments), OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Context, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraCreateAnyContextGrant CreateCreateAnyContextGrant(SqlKeyword create, SqlKeyword any, OraKeyword context)
    {
        return new OraCreateAnyContextGrant(create, any, context);
    }

    /// <summary>
    /// Same mandatory-ANY shape as the context grant, with the Oracle keyword DIRECTORY last.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraCreateAnyDirectoryGrant CreateAnyDirectoryGrant(Zenletia.Common.AST.Comments comments=default(Zenletia.Common.AST.Comments))
    {
        return this.CreateCreateAnyDirectoryGrant(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments), OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Directory, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraCreateAnyDirectoryGrant CreateCreateAnyDirectoryGrant(SqlKeyword create, SqlKeyword any, OraKeyword directory)
    {
        return new OraCreateAnyDirectoryGrant(create, any, directory);
    }

    /// <summary>
    /// Same mandatory-ANY shape, with the Oracle keyword EDITION last.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraCreateAnyEditionGrant CreateAnyEditionGrant(Zenletia.Common.AST.Comments comments=default(Zenletia.Common.AST.Comments))
    {
        return this.CreateCreateAnyEditionGrant(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments), OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Edition, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraCreateAnyEditionGrant CreateCreateAnyEditionGrant(SqlKeyword create, SqlKeyword any, OraKeyword edition)
    {
        return new OraCreateAnyEditionGrant(create, any, edition);
    }

    /// <summary>
    /// All three tokens, CREATE, ANY, INDEX, are ANSI keywords and ANY cannot be left out.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraCreateAnyIndexGrant CreateAnyIndexGrant(Zenletia.Common.AST.Comments comments=default(Zenletia.Common.AST.Comments))
    {
        return this.CreateCreateAnyIndexGrant(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Index, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraCreateAnyIndexGrant CreateCreateAnyIndexGrant(SqlKeyword create, SqlKeyword any, SqlKeyword index)
    {
        return new OraCreateAnyIndexGrant(create, any, index);
    }

    /// <summary>
    /// Same all-ANSI three-token shape as CREATE ANY INDEX, ending in PROCEDURE.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraCreateAnyProcedureGrant CreateAnyProcedureGrant(Zenletia.Common.AST.Comments comments=default(Zenletia.Common.AST.Comments))
    {
        return this.CreateCreateAnyProcedureGrant(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Procedure, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraCreateAnyProcedureGrant CreateCreateAnyProcedureGrant(SqlKeyword create, SqlKeyword any, SqlKeyword procedure)
    {
        return new OraCreateAnyProcedureGrant(create, any, procedure);
    }

    /// <summary>
    /// Same all-ANSI three-token shape, ending in TABLE.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraCreateAnyTableGrant CreateAnyTableGrant(Zenletia.Common.AST.Comments comments=default(Zenletia.Common.AST.Comments))
    {
        return this.CreateCreateAnyTableGrant(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraCreateAnyTableGrant CreateCreateAnyTableGrant(SqlKeyword create, SqlKeyword any, SqlKeyword table)
    {
        return new OraCreateAnyTableGrant(create, any, table);
    }

    /// <summary>
    /// Same all-ANSI three-token shape, ending in TRIGGER.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraCreateAnyTriggerGrant CreateAnyTriggerGrant(Zenletia.Common.AST.Comments comments=default(Zenletia.Common.AST.Comments))
    {
        return this.CreateCreateAnyTriggerGrant(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Trigger, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraCreateAnyTriggerGrant CreateCreateAnyTriggerGrant(SqlKeyword create, SqlKeyword any, SqlKeyword trigger)
    {
        return new OraCreateAnyTriggerGrant(create, any, trigger);
    }

    /// <summary>
    /// Same all-ANSI three-token shape, ending in VIEW; compare the analytic view grant, where ANY
    /// is optional.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraCreateAnyViewGrant CreateAnyViewGrant(Zenletia.Common.AST.Comments comments=default(Zenletia.Common.AST.Comments))
    {
        return this.CreateCreateAnyViewGrant(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.View, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraCreateAnyViewGrant CreateCreateAnyViewGrant(SqlKeyword create, SqlKeyword any, SqlKeyword view)
    {
        return new OraCreateAnyViewGrant(create, any, view);
    }

    /// <summary>
    /// Optional ANY again, resolved through its own default field rather than one shared with other
    /// grants. ATTRIBUTE is ANSI and DIMENSION is Oracle-only.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraCreateAttributeDimensionGrant CreateAttributeDimensionGrant(bool? any=null, Zenletia.Common.AST.Comments comments=default(Zenletia.Common.AST.Comments))
    {
        // Example: any=false yields CREATE, empty, ATTRIBUTE, DIMENSION; the slot for ANY is still
        // passed, just empty, so the argument count never changes.
        return this.CreateCreateAttributeDimensionGrant(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), (!any.HasValue ? createAttributeDimensionGrantAnyDefaultValue : any.Value) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments) : Option<SqlKeyword>.Empty, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Attribute, comments), OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Dimension, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraCreateAttributeDimensionGrant CreateCreateAttributeDimensionGrant(SqlKeyword create, Option<SqlKeyword> any, SqlKeyword attribute, OraKeyword dimension)
    {
        return new OraCreateAttributeDimensionGrant(create, any, attribute, dimension);
    }

    /// <summary>
    /// The shortest optional-ANY grant: with the flag off the node holds only CREATE and CLUSTER as
    /// real tokens.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraCreateClusterGrant CreateClusterGrant(bool? any=null, Zenletia.Common.AST.Comments comments=default(Zenletia.Common.AST.Comments))
    {
        return this.CreateCreateClusterGrant(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), (!any.HasValue ? createClusterGrantAnyDefaultValue : any.Value) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments) : Option<SqlKeyword>.Empty, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Cluster, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraCreateClusterGrant CreateCreateClusterGrant(SqlKeyword create, Option<SqlKeyword> any, SqlKeyword cluster)
    {
        return new OraCreateClusterGrant(create, any, cluster);
    }

    /// <summary>
    /// Five slots in order, CREATE, optional ANY, CUBE, BUILD, PROCESS. PROCESS is the only Oracle
    /// keyword, and the flag falls back to this grant's own default field when null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraCreateCubeBuildProcessGrant CreateCubeBuildProcessGrant(bool? any=null, Zenletia.Common.AST.Comments comments=default(Zenletia.Common.AST.Comments))
    {
        return this.CreateCreateCubeBuildProcessGrant(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), (!any.HasValue ? createCubeBuildProcessGrantAnyDefaultValue : any.Value) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments) : Option<SqlKeyword>.Empty, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Cube, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Build, comments), OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Process, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraCreateCubeBuildProcessGrant CreateCreateCubeBuildProcessGrant(SqlKeyword create, Option<SqlKeyword> any, SqlKeyword cube, SqlKeyword build, OraKeyword process)
    {
        return new OraCreateCubeBuildProcessGrant(create, any, cube, build, process);
    }

    /// <summary>
    /// Two independent optional words. The any flag controls the token after CREATE, and the
    /// dimension flag controls a trailing DIMENSION token. Each falls back to its own class-level
    /// default field when null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraCreateCubeGrant CreateCubeGrant(bool? any=null, bool? dimension=null, Zenletia.Common.AST.Comments comments=default(Zenletia.Common.AST.Comments))
    {
        // Example: any=true, dimension=false gives CREATE, ANY, CUBE and an empty Option in the
        // last slot. Both flags false leave only CREATE and CUBE as real tokens. The empty value
        // for DIMENSION is typed Option of OraKeyword, not SqlKeyword, because that keyword comes
        // from the Oracle set.
        return this.CreateCreateCubeGrant(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), (!any.HasValue ? createCubeGrantAnyDefaultValue : any.Value) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments) : Option<SqlKeyword>.Empty, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Cube, comments), (!dimension.HasValue ? createCubeGrantDimensionDefaultValue : dimension.Value) ? OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Dimension, comments) : Option<OraKeyword>.Empty);
    }

    /// <summary>
    /// Both optional slots arrive already decided, so the defaults do not apply here. A caller
    /// passes an empty Option for any word it wants absent.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraCreateCubeGrant CreateCreateCubeGrant(SqlKeyword create, Option<SqlKeyword> any, SqlKeyword cube, Option<OraKeyword> dimension)
    {
        return new OraCreateCubeGrant(create, any, cube, dimension);
    }
}
