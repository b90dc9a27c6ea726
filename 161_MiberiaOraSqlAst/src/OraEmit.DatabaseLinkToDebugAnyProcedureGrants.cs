/*
 * Builds the syntax-tree nodes for privilege grants whose wording starts with CREATE, plus the
 * DEBUG ANY PROCEDURE grant. Each public method turns its arguments into keyword tokens, then
 * hands them to an internal CreateCreateX or CreateX method that only calls the node constructor.
 * Keywords from the ANSI set come from SqlEmit.Instance.Keyword, and dialect keywords from
 * Instance.Keyword over the Ast.Keyword enum. The same comments value goes to every keyword call
 * in one grant. Keywords are passed in the order they are written in the grant.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraEmit : Emit
	{
		[ExcludeFromCodeCoverage]
		public OraCreateDatabaseLinkGrant CreateDatabaseLinkGrant(bool? @public = null, Comments comments = null)
			=> CreateCreateDatabaseLinkGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), (@public ?? createDatabaseLinkGrantPublicDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Public, comments) : Option<SqlKeyword>.Empty, SqlEmit.Instance.Keyword(AnsiKeyword.Database, comments), Instance.Keyword(Ast.Keyword.Link, comments));

		/// <summary>
		/// Takes tokens that are already built and passes them straight to the constructor without
		/// checking them, so the caller must supply them in grant order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraCreateDatabaseLinkGrant CreateCreateDatabaseLinkGrant(SqlKeyword create, Option<SqlKeyword> @public, SqlKeyword database, OraKeyword link)
			=> new OraCreateDatabaseLinkGrant(create, @public, database, link);

		/// <summary>
		/// Uses the same optional-ANY pattern as the other grants: a null any reads
		/// createDimensionGrantAnyDefaultValue, true adds ANY between CREATE and DIMENSION, and
		/// false leaves the Option empty. DIMENSION comes from the dialect keyword set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreateDimensionGrant CreateDimensionGrant(bool? any = null, Comments comments = null)
			=> CreateCreateDimensionGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), (any ?? createDimensionGrantAnyDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments) : Option<SqlKeyword>.Empty, Instance.Keyword(Ast.Keyword.Dimension, comments));

		/// <summary>
		/// Keeps the slot order CREATE, optional ANY, DIMENSION.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraCreateDimensionGrant CreateCreateDimensionGrant(SqlKeyword create, Option<SqlKeyword> any, OraKeyword dimension)
			=> new OraCreateDimensionGrant(create, any, dimension);

		/// <summary>
		/// Has no optional part, so it takes only comments and always yields CREATE EXTERNAL JOB.
		/// EXTERNAL is an ANSI keyword and JOB a dialect keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreateExternalJobGrant CreateExternalJobGrant(Comments comments = null)
			=> CreateCreateExternalJobGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), SqlEmit.Instance.Keyword(AnsiKeyword.External, comments), Instance.Keyword(Ast.Keyword.Job, comments));

		[ExcludeFromCodeCoverage]
		internal OraCreateExternalJobGrant CreateCreateExternalJobGrant(SqlKeyword create, SqlKeyword external, OraKeyword job)
			=> new OraCreateExternalJobGrant(create, external, job);

		/// <summary>
		/// Every keyword here, HIERARCHY included, comes from the ANSI set. Only ANY depends on the
		/// argument, with createHierarchyGrantAnyDefaultValue used when it is null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreateHierarchyGrant CreateHierarchyGrant(bool? any = null, Comments comments = null)
			=> CreateCreateHierarchyGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), (any ?? createHierarchyGrantAnyDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments) : Option<SqlKeyword>.Empty, SqlEmit.Instance.Keyword(AnsiKeyword.Hierarchy, comments));

		[ExcludeFromCodeCoverage]
		internal OraCreateHierarchyGrant CreateCreateHierarchyGrant(SqlKeyword create, Option<SqlKeyword> any, SqlKeyword hierarchy)
			=> new OraCreateHierarchyGrant(create, any, hierarchy);

		/// <summary>
		/// INDEXTYPE is one dialect keyword, not two. ANY is optional, and a null any uses
		/// createIndexTypeGrantAnyDefaultValue.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreateIndexTypeGrant CreateIndexTypeGrant(bool? any = null, Comments comments = null)
			=> CreateCreateIndexTypeGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), (any ?? createIndexTypeGrantAnyDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments) : Option<SqlKeyword>.Empty, Instance.Keyword(Ast.Keyword.Indextype, comments));

		[ExcludeFromCodeCoverage]
		internal OraCreateIndexTypeGrant CreateCreateIndexTypeGrant(SqlKeyword create, Option<SqlKeyword> any, OraKeyword indextype)
			=> new OraCreateIndexTypeGrant(create, any, indextype);

		/// <summary>
		/// Shares the dialect JOB keyword with the external job grant but adds an optional ANY
		/// instead of EXTERNAL. A null any uses createJobGrantAnyDefaultValue.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreateJobGrant CreateJobGrant(bool? any = null, Comments comments = null)
			=> CreateCreateJobGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), (any ?? createJobGrantAnyDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments) : Option<SqlKeyword>.Empty, Instance.Keyword(Ast.Keyword.Job, comments));

		[ExcludeFromCodeCoverage]
		internal OraCreateJobGrant CreateCreateJobGrant(SqlKeyword create, Option<SqlKeyword> any, OraKeyword job)
			=> new OraCreateJobGrant(create, any, job);

		/// <summary>
		/// Follows the same pattern: a null any reads createLibraryGrantAnyDefaultValue, and
		/// LIBRARY comes from the dialect set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreateLibraryGrant CreateLibraryGrant(bool? any = null, Comments comments = null)
			=> CreateCreateLibraryGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), (any ?? createLibraryGrantAnyDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments) : Option<SqlKeyword>.Empty, Instance.Keyword(Ast.Keyword.Library, comments));

		[ExcludeFromCodeCoverage]
		internal OraCreateLibraryGrant CreateCreateLibraryGrant(SqlKeyword create, Option<SqlKeyword> any, OraKeyword library)
			=> new OraCreateLibraryGrant(create, any, library);

		/// <summary>
		/// Has no option and always yields CREATE LOCKDOWN PROFILE. LOCKDOWN is a dialect keyword
		/// and PROFILE an ANSI one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreateLockdownProfileGrant CreateLockdownProfileGrant(Comments comments = null)
			=> CreateCreateLockdownProfileGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), Instance.Keyword(Ast.Keyword.Lockdown, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Profile, comments));

		[ExcludeFromCodeCoverage]
		internal OraCreateLockdownProfileGrant CreateCreateLockdownProfileGrant(SqlKeyword create, OraKeyword lockdown, SqlKeyword profile)
			=> new OraCreateLockdownProfileGrant(create, lockdown, profile);

		/// <summary>
		/// The object name takes two ANSI tokens, MATERIALIZED then VIEW, after the optional ANY. A
		/// null any uses createMaterializedViewGrantAnyDefaultValue.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreateMaterializedViewGrant CreateMaterializedViewGrant(bool? any = null, Comments comments = null)
			=> CreateCreateMaterializedViewGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), (any ?? createMaterializedViewGrantAnyDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments) : Option<SqlKeyword>.Empty, SqlEmit.Instance.Keyword(AnsiKeyword.Materialized, comments), SqlEmit.Instance.Keyword(AnsiKeyword.View, comments));

		[ExcludeFromCodeCoverage]
		internal OraCreateMaterializedViewGrant CreateCreateMaterializedViewGrant(SqlKeyword create, Option<SqlKeyword> any, SqlKeyword materialized, SqlKeyword view)
			=> new OraCreateMaterializedViewGrant(create, any, materialized, view);

		/// <summary>
		/// MEASURE and FOLDER are two separate dialect tokens placed after the optional ANY.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreateMeasureFolderGrant CreateMeasureFolderGrant(bool? any = null, Comments comments = null)
			=> CreateCreateMeasureFolderGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), (any ?? createMeasureFolderGrantAnyDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments) : Option<SqlKeyword>.Empty, Instance.Keyword(Ast.Keyword.Measure, comments), Instance.Keyword(Ast.Keyword.Folder, comments));

		[ExcludeFromCodeCoverage]
		internal OraCreateMeasureFolderGrant CreateCreateMeasureFolderGrant(SqlKeyword create, Option<SqlKeyword> any, OraKeyword measure, OraKeyword folder)
			=> new OraCreateMeasureFolderGrant(create, any, measure, folder);

		/// <summary>
		/// MINING and MODEL are two dialect tokens. A null any falls back to
		/// createMiningModelGrantAnyDefaultValue.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreateMiningModelGrant CreateMiningModelGrant(bool? any = null, Comments comments = null)
			=> CreateCreateMiningModelGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), (any ?? createMiningModelGrantAnyDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments) : Option<SqlKeyword>.Empty, Instance.Keyword(Ast.Keyword.Mining, comments), Instance.Keyword(Ast.Keyword.Model, comments));

		[ExcludeFromCodeCoverage]
		internal OraCreateMiningModelGrant CreateCreateMiningModelGrant(SqlKeyword create, Option<SqlKeyword> any, OraKeyword mining, OraKeyword model)
			=> new OraCreateMiningModelGrant(create, any, mining, model);

		[ExcludeFromCodeCoverage]
		public OraCreateOperatorGrant CreateOperatorGrant(bool? any = null, Comments comments = null)
			=> CreateCreateOperatorGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), (any ?? createOperatorGrantAnyDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments) : Option<SqlKeyword>.Empty, Instance.Keyword(Ast.Keyword.Operator, comments));

		[ExcludeFromCodeCoverage]
		internal OraCreateOperatorGrant CreateCreateOperatorGrant(SqlKeyword create, Option<SqlKeyword> any, OraKeyword @operator)
			=> new OraCreateOperatorGrant(create, any, @operator);

		/// <summary>
		/// ANY is required here: it is built every time and passed as a plain SqlKeyword, not as an
		/// Option, so there is no any parameter and the result is always CREATE ANY OUTLINE.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreateOutlineGrant CreateOutlineGrant(Comments comments = null)
			=> CreateCreateOutlineGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments), Instance.Keyword(Ast.Keyword.Outline, comments));

		[ExcludeFromCodeCoverage]
		internal OraCreateOutlineGrant CreateCreateOutlineGrant(SqlKeyword create, SqlKeyword any, OraKeyword outline)
			=> new OraCreateOutlineGrant(create, any, outline);

		/// <summary>
		/// Always yields CREATE PLUGGABLE DATABASE. PLUGGABLE is a dialect keyword and DATABASE the
		/// ANSI one also used by the database link grant.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreatePluggableDatabaseGrant CreatePluggableDatabaseGrant(Comments comments = null)
			=> CreateCreatePluggableDatabaseGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), Instance.Keyword(Ast.Keyword.Pluggable, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Database, comments));

		[ExcludeFromCodeCoverage]
		internal OraCreatePluggableDatabaseGrant CreateCreatePluggableDatabaseGrant(SqlKeyword create, OraKeyword pluggable, SqlKeyword database)
			=> new OraCreatePluggableDatabaseGrant(create, pluggable, database);

		/// <summary>
		/// PUBLIC is fixed here as a plain SqlKeyword. In the database link grant PUBLIC is
		/// optional, and in the synonym grant the optional word is ANY.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreatePublicSynonymGrant CreatePublicSynonymGrant(Comments comments = null)
			=> CreateCreatePublicSynonymGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Public, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Synonym, comments));

		[ExcludeFromCodeCoverage]
		internal OraCreatePublicSynonymGrant CreateCreatePublicSynonymGrant(SqlKeyword create, SqlKeyword @public, SqlKeyword synonym)
			=> new OraCreatePublicSynonymGrant(create, @public, synonym);

		/// <summary>
		/// Always yields CREATE ROLLBACK SEGMENT. ROLLBACK is ANSI and SEGMENT is a dialect
		/// keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreateRollbackSegmentGrant CreateRollbackSegmentGrant(Comments comments = null)
			=> CreateCreateRollbackSegmentGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Rollback, comments), Instance.Keyword(Ast.Keyword.Segment, comments));

		[ExcludeFromCodeCoverage]
		internal OraCreateRollbackSegmentGrant CreateCreateRollbackSegmentGrant(SqlKeyword create, SqlKeyword rollback, OraKeyword segment)
			=> new OraCreateRollbackSegmentGrant(create, rollback, segment);

		/// <summary>
		/// The ANSI keyword member is named Sequence_, and the constructor argument keeps that
		/// spelling. ANY is optional, with createSequenceGrantAnyDefaultValue used when any is
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreateSequenceGrant CreateSequenceGrant(bool? any = null, Comments comments = null)
			=> CreateCreateSequenceGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), (any ?? createSequenceGrantAnyDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments) : Option<SqlKeyword>.Empty, SqlEmit.Instance.Keyword(AnsiKeyword.Sequence_, comments));

		[ExcludeFromCodeCoverage]
		internal OraCreateSequenceGrant CreateCreateSequenceGrant(SqlKeyword create, Option<SqlKeyword> any, SqlKeyword sequence_)
			=> new OraCreateSequenceGrant(create, any, sequence_);

		/// <summary>
		/// Carries only two tokens, CREATE and SESSION, both ANSI, and has no option.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreateSessionGrant CreateSessionGrant(Comments comments = null)
			=> CreateCreateSessionGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Session, comments));

		/// <summary>
		/// Takes no Option slot, because this grant has no optional word.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraCreateSessionGrant CreateCreateSessionGrant(SqlKeyword create, SqlKeyword session)
			=> new OraCreateSessionGrant(create, session);

		/// <summary>
		/// ANY is mandatory, as in the outline grant, so the node always holds CREATE ANY SQL
		/// PROFILE as four ANSI tokens.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreateSqlProfileGrant CreateSqlProfileGrant(Comments comments = null)
			=> CreateCreateSqlProfileGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Sql, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Profile, comments));

		[ExcludeFromCodeCoverage]
		internal OraCreateSqlProfileGrant CreateCreateSqlProfileGrant(SqlKeyword create, SqlKeyword any, SqlKeyword sql, SqlKeyword profile)
			=> new OraCreateSqlProfileGrant(create, any, sql, profile);

		/// <summary>
		/// The last slot is a translation profile object node, not a keyword. When
		/// translationProfile is null, a default one is built with
		/// Instance.SqlTranslationProfileObject() with no arguments, so comments reach only the
		/// CREATE and optional ANY tokens. A null any uses
		/// createSqlTranslationProfileGrantAnyDefaultValue.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreateSqlTranslationProfileGrant CreateSqlTranslationProfileGrant(bool? any = null, OraSqlTranslationProfileObject translationProfile = null, Comments comments = null)
			=> CreateCreateSqlTranslationProfileGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), (any ?? createSqlTranslationProfileGrantAnyDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments) : Option<SqlKeyword>.Empty, translationProfile ?? Instance.SqlTranslationProfileObject());

		/// <summary>
		/// Receives either the caller's translation profile object or the default built above.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraCreateSqlTranslationProfileGrant CreateCreateSqlTranslationProfileGrant(SqlKeyword create, Option<SqlKeyword> any, OraSqlTranslationProfileObject translationProfile)
			=> new OraCreateSqlTranslationProfileGrant(create, any, translationProfile);

		/// <summary>
		/// Unlike the public synonym grant, the word before SYNONYM here is an optional ANY, taken
		/// from any or, when that is null, from createSynonymGrantAnyDefaultValue.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreateSynonymGrant CreateSynonymGrant(bool? any = null, Comments comments = null)
			=> CreateCreateSynonymGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), (any ?? createSynonymGrantAnyDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments) : Option<SqlKeyword>.Empty, SqlEmit.Instance.Keyword(AnsiKeyword.Synonym, comments));

		[ExcludeFromCodeCoverage]
		internal OraCreateSynonymGrant CreateCreateSynonymGrant(SqlKeyword create, Option<SqlKeyword> any, SqlKeyword synonym)
			=> new OraCreateSynonymGrant(create, any, synonym);

		/// <summary>
		/// Has no option and always yields CREATE TABLESPACE from two ANSI tokens.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreateTablespaceGrant CreateTablespaceGrant(Comments comments = null)
			=> CreateCreateTablespaceGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Tablespace, comments));

		[ExcludeFromCodeCoverage]
		internal OraCreateTablespaceGrant CreateCreateTablespaceGrant(SqlKeyword create, SqlKeyword tablespace)
			=> new OraCreateTablespaceGrant(create, tablespace);

		/// <summary>
		/// TYPE is the ANSI keyword. A null any reads createTypeGrantAnyDefaultValue, and true puts
		/// ANY between CREATE and TYPE.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreateTypeGrant CreateTypeGrant(bool? any = null, Comments comments = null)
			=> CreateCreateTypeGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), (any ?? createTypeGrantAnyDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments) : Option<SqlKeyword>.Empty, SqlEmit.Instance.Keyword(AnsiKeyword.Type, comments));

		[ExcludeFromCodeCoverage]
		internal OraCreateTypeGrant CreateCreateTypeGrant(SqlKeyword create, Option<SqlKeyword> any, SqlKeyword type)
			=> new OraCreateTypeGrant(create, any, type);

		/// <summary>
		/// This is the only grant in the group that does not start with CREATE. It always yields
		/// DEBUG ANY PROCEDURE, with ANY fixed rather than optional, and all three tokens come from
		/// the ANSI set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraDebugAnyProcedureGrant DebugAnyProcedureGrant(Comments comments = null)
			=> CreateDebugAnyProcedureGrant(SqlEmit.Instance.Keyword(AnsiKeyword.Debug, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Procedure, comments));

		/// <summary>
		/// Named CreateDebugAnyProcedureGrant, not CreateCreate, because the grant's first keyword
		/// is DEBUG, but like the others it only forwards the tokens to the constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraDebugAnyProcedureGrant CreateDebugAnyProcedureGrant(SqlKeyword debug, SqlKeyword any, SqlKeyword procedure)
			=> new OraDebugAnyProcedureGrant(debug, any, procedure);
	}
}
