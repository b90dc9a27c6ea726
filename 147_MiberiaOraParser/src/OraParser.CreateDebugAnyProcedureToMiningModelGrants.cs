/*
 * Turns the keyword tokens of Oracle system-privilege phrases, such as DEBUG ANY PROCEDURE or
 * CREATE ANY MINING MODEL, into AST grant nodes, with one factory method per phrase. Each method
 * calls ToAtom on each of its tokens in the phrase's word order, pairing the token with the
 * keyword it must stand for. It then passes the resulting atoms to the matching node constructor
 * in that same order. Keywords come from two enums: SqlKeyword, aliased from the ANSI SQL AST, and
 * OraKeyword from the Oracle AST, so each call must name the enum that declares its word. The
 * methods keep no state and are protected virtual, so a subclass can override any one of them to
 * build a different node.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Parsers;
using Zenletia.Parsers.Coco;
using Miberia.Ora.Sql.Ast;
using OraKeyword = Miberia.Ora.Sql.Ast.Keyword;
using SqlKeyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.Ora.Parser
{
	public partial class OraParser
	{
		/// <summary>
		/// Each parameter is the token matched for one word of the phrase. DEBUG, ANY and PROCEDURE
		/// all map to SqlKeyword members, and the three atoms reach the node in source order.
		/// </summary>
		protected virtual OraDebugAnyProcedureGrant CreateDebugAnyProcedureGrant(Token debug, Token any, Token procedure)
		{
			var debug_token = ToAtom(debug, SqlKeyword.Debug);

			var any_token = ToAtom(any, SqlKeyword.Any);

			var procedure_token = ToAtom(procedure, SqlKeyword.Procedure);
			//' DEBUG ANY PROCEDURE '--

			return new OraDebugAnyProcedureGrant(debug_token, any_token, procedure_token);
		}
	}
	public partial class OraParser
	{
		/// <summary>
		/// This method mixes the two enums: ANALYZE and ANY come from SqlKeyword, while DICTIONARY
		/// is taken from OraKeyword.
		/// </summary>
		protected virtual OraAnalyzeAnyDictionaryGrant CreateAnalyzeAnyDictionaryGrant(Token analyze, Token any, Token dictionary)
		{
			var analyze_token = ToAtom(analyze, SqlKeyword.Analyze);

			var any_token = ToAtom(any, SqlKeyword.Any);

			var dictionary_token = ToAtom(dictionary, OraKeyword.Dictionary);
			//' ANALYZE ANY DICTIONARY '--

			return new OraAnalyzeAnyDictionaryGrant(analyze_token, any_token, dictionary_token);
		}
	}
	public partial class OraParser
	{
		/// <summary>
		/// Builds the CREATE form of the dimension privileges. The ALTER and DROP forms below
		/// differ only in the first token's keyword and the node type, and all three use
		/// OraKeyword.Dimension for the object word.
		/// </summary>
		protected virtual OraCreateDimensionGrant CreateDimensionGrant(Token create, Token any, Token dimension)
		{
			var create_token = ToAtom(create, SqlKeyword.Create);

			var any_token = ToAtom(any, SqlKeyword.Any);

			var dimension_token = ToAtom(dimension, OraKeyword.Dimension);
			//' CREATE ANY DIMENSION '--

			return new OraCreateDimensionGrant(create_token, any_token, dimension_token);
		}
		/// <summary>
		/// Same verb, ANY, DIMENSION layout as the CREATE form above, with SqlKeyword.Alter in the
		/// first slot.
		/// </summary>
		protected virtual OraAlterDimensionGrant CreateAlterDimensionGrant(Token alter, Token any, Token dimension)
		{
			var alter_token = ToAtom(alter, SqlKeyword.Alter);

			var any_token = ToAtom(any, SqlKeyword.Any);

			var dimension_token = ToAtom(dimension, OraKeyword.Dimension);
			//' ALTER ANY DIMENSION '--

			return new OraAlterDimensionGrant(alter_token, any_token, dimension_token);
		}
		protected virtual OraDropDimensionGrant CreateDropDimensionGrant(Token drop, Token any, Token dimension)
		{
			var drop_token = ToAtom(drop, SqlKeyword.Drop);

			var any_token = ToAtom(any, SqlKeyword.Any);

			var dimension_token = ToAtom(dimension, OraKeyword.Dimension);
			//' DROP ANY DIMENSION '--

			return new OraDropDimensionGrant(drop_token, any_token, dimension_token);
		}
	}
	public partial class OraParser
	{
		/// <summary>
		/// The directory pair keeps Any in the method names, but its tokens follow the same verb,
		/// ANY, object layout as the dimension methods.
		/// </summary>
		protected virtual OraCreateAnyDirectoryGrant CreateAnyDirectoryGrant(Token create, Token any, Token directory)
		{
			var create_token = ToAtom(create, SqlKeyword.Create);

			var any_token = ToAtom(any, SqlKeyword.Any);

			var directory_token = ToAtom(directory, OraKeyword.Directory);
			//' CREATE ANY DIRECTORY '--

			return new OraCreateAnyDirectoryGrant(create_token, any_token, directory_token);
		}
		/// <summary>
		/// DIRECTORY comes from OraKeyword, and DROP and ANY come from SqlKeyword.
		/// </summary>
		protected virtual OraDropAnyDirectoryGrant CreateDropAnyDirectoryGrant(Token drop, Token any, Token directory)
		{
			var drop_token = ToAtom(drop, SqlKeyword.Drop);

			var any_token = ToAtom(any, SqlKeyword.Any);

			var directory_token = ToAtom(directory, OraKeyword.Directory);
			//' DROP ANY DIRECTORY '--

			return new OraDropAnyDirectoryGrant(drop_token, any_token, directory_token);
		}
	}
	public partial class OraParser
	{
		/// <summary>
		/// The edition privileges follow the same three-token pattern, with OraKeyword.Edition as
		/// the object word.
		/// </summary>
		protected virtual OraCreateAnyEditionGrant CreateAnyEditionGrant(Token create, Token any, Token edition)
		{
			var create_token = ToAtom(create, SqlKeyword.Create);

			var any_token = ToAtom(any, SqlKeyword.Any);

			var edition_token = ToAtom(edition, OraKeyword.Edition);
			//' CREATE ANY EDITION '--

			return new OraCreateAnyEditionGrant(create_token, any_token, edition_token);
		}
		/// <summary>
		/// Mirrors CreateAnyEditionGrant, with SqlKeyword.Drop as the verb.
		/// </summary>
		protected virtual OraDropAnyEditionGrant CreateDropAnyEditionGrant(Token drop, Token any, Token edition)
		{
			var drop_token = ToAtom(drop, SqlKeyword.Drop);

			var any_token = ToAtom(any, SqlKeyword.Any);

			var edition_token = ToAtom(edition, OraKeyword.Edition);
			//' DROP ANY EDITION '--

			return new OraDropAnyEditionGrant(drop_token, any_token, edition_token);
		}
	}
	public partial class OraParser
	{
		/// <summary>
		/// No ANY token here: the three words are FLASHBACK, ARCHIVE and ADMINISTER, and all three
		/// atoms are built from OraKeyword.
		/// </summary>
		protected virtual OraFlashbackArchiveGrant CreateFlashbackArchiveGrant(Token flashback, Token archive, Token administer)
		{
			var flashback_token = ToAtom(flashback, OraKeyword.Flashback);

			var archive_token = ToAtom(archive, OraKeyword.Archive);

			var administer_token = ToAtom(administer, OraKeyword.Administer);
			//' FLASHBACK ARCHIVE ADMINISTER '--

			return new OraFlashbackArchiveGrant(flashback_token, archive_token, administer_token);
		}
	}
	public partial class OraParser
	{
		/// <summary>
		/// The CREATE forms for hierarchy, indextype, job, library, materialized view and mining
		/// model cast the ANY atom to Option&lt;Miberia.AnsiSql.AST.SqlKeyword&gt;, so their nodes
		/// receive ANY as an Option value. Their ALTER, DROP and EXECUTE siblings pass the atom
		/// uncast.
		/// </summary>
		protected virtual OraCreateHierarchyGrant CreateHierarchyGrant(Token create, Token any, Token hierarchy)
		{
			var create_token = ToAtom(create, SqlKeyword.Create);

			// The cast gives the OraCreateHierarchyGrant constructor ANY in the Option form it is
			// handed for that slot.
			var any_token = (Option<Miberia.AnsiSql.AST.SqlKeyword>)ToAtom(any, SqlKeyword.Any);

			// HIERARCHY comes from SqlKeyword, unlike DIMENSION and DIRECTORY, which come from
			// OraKeyword.
			var hierarchy_token = ToAtom(hierarchy, SqlKeyword.Hierarchy);
			//' CREATE ANY HIERARCHY '--

			return new OraCreateHierarchyGrant(create_token, any_token, hierarchy_token);
		}
		protected virtual OraAlterHierarchyGrant CreateAlterHierarchyGrant(Token alter, Token any, Token hierarchy)
		{
			var alter_token = ToAtom(alter, SqlKeyword.Alter);

			var any_token = ToAtom(any, SqlKeyword.Any);

			var hierarchy_token = ToAtom(hierarchy, SqlKeyword.Hierarchy);
			//' ALTER ANY HIERARCHY '--

			return new OraAlterHierarchyGrant(alter_token, any_token, hierarchy_token);
		}
		protected virtual OraDropHierarchyGrant CreateDropHierarchyGrant(Token drop, Token any, Token hierarchy)
		{
			var drop_token = ToAtom(drop, SqlKeyword.Drop);

			var any_token = ToAtom(any, SqlKeyword.Any);

			var hierarchy_token = ToAtom(hierarchy, SqlKeyword.Hierarchy);
			//' DROP ANY HIERARCHY '--

			return new OraDropHierarchyGrant(drop_token, any_token, hierarchy_token);
		}
	}
	public partial class OraParser
	{
		/// <summary>
		/// The index privileges use SqlKeyword for all three words. The method names leave out Any,
		/// while the node types keep it, for example OraCreateAnyIndexGrant.
		/// </summary>
		protected virtual OraCreateAnyIndexGrant CreateIndexGrant(Token create, Token any, Token index)
		{
			var create_token = ToAtom(create, SqlKeyword.Create);

			var any_token = ToAtom(any, SqlKeyword.Any);

			var index_token = ToAtom(index, SqlKeyword.Index);
			//' CREATE ANY INDEX '--

			return new OraCreateAnyIndexGrant(create_token, any_token, index_token);
		}
		/// <summary>
		/// Same layout as CreateIndexGrant, with SqlKeyword.Alter as the verb.
		/// </summary>
		protected virtual OraAlterAnyIndexGrant CreateAlterIndexGrant(Token alter, Token any, Token index)
		{
			var alter_token = ToAtom(alter, SqlKeyword.Alter);

			var any_token = ToAtom(any, SqlKeyword.Any);

			var index_token = ToAtom(index, SqlKeyword.Index);
			//' ALTER ANY INDEX '--

			return new OraAlterAnyIndexGrant(alter_token, any_token, index_token);
		}
		protected virtual OraDropAnyIndexGrant CreateDropIndexGrant(Token drop, Token any, Token index)
		{
			var drop_token = ToAtom(drop, SqlKeyword.Drop);

			var any_token = ToAtom(any, SqlKeyword.Any);

			var index_token = ToAtom(index, SqlKeyword.Index);
			//' DROP ANY INDEX '--

			return new OraDropAnyIndexGrant(drop_token, any_token, index_token);
		}
	}
	public partial class OraParser
	{
		/// <summary>
		/// The indextype family has four verbs, including EXECUTE. INDEXTYPE is
		/// OraKeyword.Indextype, and only this CREATE form wraps ANY in Option.
		/// </summary>
		protected virtual OraCreateIndexTypeGrant CreateIndextypeGrant(Token create, Token any, Token indextype)
		{
			var create_token = ToAtom(create, SqlKeyword.Create);

			var any_token = (Option<Miberia.AnsiSql.AST.SqlKeyword>)ToAtom(any, SqlKeyword.Any);

			var indextype_token = ToAtom(indextype, OraKeyword.Indextype);
			//' CREATE ANY INDEXTYPE '--

			return new OraCreateIndexTypeGrant(create_token, any_token, indextype_token);
		}
		/// <summary>
		/// ANY is passed as a plain atom here, unlike in CreateIndextypeGrant.
		/// </summary>
		protected virtual OraAlterIndexTypeGrant CreateAlterIndextypeGrant(Token alter, Token any, Token indextype)
		{
			var alter_token = ToAtom(alter, SqlKeyword.Alter);

			var any_token = ToAtom(any, SqlKeyword.Any);

			var indextype_token = ToAtom(indextype, OraKeyword.Indextype);
			//' ALTER ANY INDEXTYPE '--

			return new OraAlterIndexTypeGrant(alter_token, any_token, indextype_token);
		}
		protected virtual OraDropIndexTypeGrant CreateDropIndextypeGrant(Token drop, Token any, Token indextype)
		{
			var drop_token = ToAtom(drop, SqlKeyword.Drop);

			var any_token = ToAtom(any, SqlKeyword.Any);

			var indextype_token = ToAtom(indextype, OraKeyword.Indextype);
			//' DROP ANY INDEXTYPE '--

			return new OraDropIndexTypeGrant(drop_token, any_token, indextype_token);
		}
		/// <summary>
		/// EXECUTE uses SqlKeyword.Execute, the same keyword as the class, program and library
		/// EXECUTE methods below.
		/// </summary>
		protected virtual OraExecuteIndexTypeGrant CreateExecuteIndextypeGrant(Token execute, Token any, Token indextype)
		{
			var execute_token = ToAtom(execute, SqlKeyword.Execute);

			var any_token = ToAtom(any, SqlKeyword.Any);

			var indextype_token = ToAtom(indextype, OraKeyword.Indextype);
			//' EXECUTE ANY INDEXTYPE '--

			return new OraExecuteIndexTypeGrant(execute_token, any_token, indextype_token);
		}
	}
	public partial class OraParser
	{
		/// <summary>
		/// CREATE ANY JOB wraps ANY in Option. The next method shares CREATE and JOB but puts
		/// EXTERNAL in the middle slot.
		/// </summary>
		protected virtual OraCreateJobGrant CreateJobGrant(Token create, Token any, Token job)
		{
			var create_token = ToAtom(create, SqlKeyword.Create);

			var any_token = (Option<Miberia.AnsiSql.AST.SqlKeyword>)ToAtom(any, SqlKeyword.Any);

			var job_token = ToAtom(job, OraKeyword.Job);
			//' CREATE ANY JOB '--

			return new OraCreateJobGrant(create_token, any_token, job_token);
		}
		/// <summary>
		/// EXTERNAL takes the position that ANY holds elsewhere and is passed uncast, as a plain
		/// SqlKeyword atom.
		/// </summary>
		protected virtual OraCreateExternalJobGrant CreateExternalJobGrant(Token create, Token external, Token job)
		{
			var create_token = ToAtom(create, SqlKeyword.Create);

			var external_token = ToAtom(external, SqlKeyword.External);

			var job_token = ToAtom(job, OraKeyword.Job);
			//' CREATE EXTERNAL JOB '--

			return new OraCreateExternalJobGrant(create_token, external_token, job_token);
		}
	}
	public partial class OraParser
	{
		/// <summary>
		/// CLASS and PROGRAM come from OraKeyword, while EXECUTE and ANY stay SqlKeyword.
		/// </summary>
		protected virtual OraExecuteAnyClassGrant CreateExecuteAnyClassGrant(Token execute, Token any, Token class_)
		{
			var execute_token = ToAtom(execute, SqlKeyword.Execute);

			var any_token = ToAtom(any, SqlKeyword.Any);

			var class_token = ToAtom(class_, OraKeyword.Class);
			//' EXECUTE ANY CLASS '--

			return new OraExecuteAnyClassGrant(execute_token, any_token, class_token);
		}
		/// <summary>
		/// Same shape as CreateExecuteAnyClassGrant, with OraKeyword.Program as the object word.
		/// </summary>
		protected virtual OraExecuteAnyProgramGrant CreateExecuteAnyProgramGrant(Token execute, Token any, Token program)
		{
			var execute_token = ToAtom(execute, SqlKeyword.Execute);

			var any_token = ToAtom(any, SqlKeyword.Any);

			var program_token = ToAtom(program, OraKeyword.Program);
			//' EXECUTE ANY PROGRAM '--

			return new OraExecuteAnyProgramGrant(execute_token, any_token, program_token);
		}
	}
	public partial class OraParser
	{
		/// <summary>
		/// A two-token phrase with no ANY; both words are OraKeyword members.
		/// </summary>
		protected virtual OraManageSchedulerGrant CreateManageSchedulerGrant(Token manage, Token scheduler)
		{
			var manage_token = ToAtom(manage, OraKeyword.Manage);

			var scheduler_token = ToAtom(scheduler, OraKeyword.Scheduler);
			//' MANAGE SCHEDULER '--

			return new OraManageSchedulerGrant(manage_token, scheduler_token);
		}
	}
	public partial class OraParser
	{
		/// <summary>
		/// Four tokens in source order. JOB is OraKeyword.Job, while USE, ANY and RESOURCE come
		/// from SqlKeyword.
		/// </summary>
		protected virtual OraUseAnyJobResourceGrant CreateUseJobResourceGrant(Token use, Token any, Token job, Token resource)
		{
			var use_token = ToAtom(use, SqlKeyword.Use);

			var any_token = ToAtom(any, SqlKeyword.Any);

			var job_token = ToAtom(job, OraKeyword.Job);

			var resource_token = ToAtom(resource, SqlKeyword.Resource);
			//' USE ANY JOB RESOURCE '--

			return new OraUseAnyJobResourceGrant(use_token, any_token, job_token, resource_token);
		}
	}
	public partial class OraParser
	{
		/// <summary>
		/// KEY is taken from SqlKeyword, while ADMINISTER and MANAGEMENT are OraKeyword members.
		/// </summary>
		protected virtual OraAdministerKeyManagementGrant CreateAdministerKeyManagementGrant(Token administer, Token key, Token management)
		{
			var administer_token = ToAtom(administer, OraKeyword.Administer);

			var key_token = ToAtom(key, SqlKeyword.Key);

			var management_token = ToAtom(management, OraKeyword.Management);
			//' ADMINISTER KEY MANAGEMENT '--

			return new OraAdministerKeyManagementGrant(administer_token, key_token, management_token);
		}
	}
	public partial class OraParser
	{
		/// <summary>
		/// The library family mirrors the indextype one: four verbs, OraKeyword.Library as the
		/// object word, and only CREATE wraps ANY in Option.
		/// </summary>
		protected virtual OraCreateLibraryGrant CreateLibraryGrant(Token create, Token any, Token library)
		{
			var create_token = ToAtom(create, SqlKeyword.Create);

			var any_token = (Option<Miberia.AnsiSql.AST.SqlKeyword>)ToAtom(any, SqlKeyword.Any);

			var library_token = ToAtom(library, OraKeyword.Library);
			//' CREATE ANY LIBRARY '--

			return new OraCreateLibraryGrant(create_token, any_token, library_token);
		}
		/// <summary>
		/// ALTER, DROP and EXECUTE on libraries all pass ANY uncast.
		/// </summary>
		protected virtual OraAlterLibraryGrant CreateAlterLibraryGrant(Token alter, Token any, Token library)
		{
			var alter_token = ToAtom(alter, SqlKeyword.Alter);

			var any_token = ToAtom(any, SqlKeyword.Any);

			var library_token = ToAtom(library, OraKeyword.Library);
			//' ALTER ANY LIBRARY '--

			return new OraAlterLibraryGrant(alter_token, any_token, library_token);
		}
		protected virtual OraDropLibraryGrant CreateDropLibraryGrant(Token drop, Token any, Token library)
		{
			var drop_token = ToAtom(drop, SqlKeyword.Drop);

			var any_token = ToAtom(any, SqlKeyword.Any);

			var library_token = ToAtom(library, OraKeyword.Library);
			//' DROP ANY LIBRARY '--

			return new OraDropLibraryGrant(drop_token, any_token, library_token);
		}
		protected virtual OraExecuteLibraryGrant CreateExecuteLibraryGrant(Token execute, Token any, Token library)
		{
			var execute_token = ToAtom(execute, SqlKeyword.Execute);

			var any_token = ToAtom(any, SqlKeyword.Any);

			var library_token = ToAtom(library, OraKeyword.Library);
			//' EXECUTE ANY LIBRARY '--

			return new OraExecuteLibraryGrant(execute_token, any_token, library_token);
		}
	}
	public partial class OraParser
	{
		/// <summary>
		/// Four-token phrase in which MATERIALIZED and VIEW are separate tokens. Each becomes its
		/// own SqlKeyword atom, and the node takes them after ANY.
		/// </summary>
		protected virtual OraCreateMaterializedViewGrant CreateMaterializedViewGrant(Token create, Token any, Token materialized, Token view)
		{
			var create_token = ToAtom(create, SqlKeyword.Create);

			// Option cast, as in the other CREATE forms.
			var any_token = (Option<Miberia.AnsiSql.AST.SqlKeyword>)ToAtom(any, SqlKeyword.Any);

			var materialized_token = ToAtom(materialized, SqlKeyword.Materialized);

			var view_token = ToAtom(view, SqlKeyword.View);
			//' CREATE ANY MATERIALIZED VIEW '--

			return new OraCreateMaterializedViewGrant(create_token, any_token, materialized_token, view_token);
		}
		/// <summary>
		/// Same four-token layout, with ALTER first and ANY passed as a plain atom.
		/// </summary>
		protected virtual OraAlterMaterializedViewGrant CreateAlterMaterializedViewGrant(Token alter, Token any, Token materialized, Token view)
		{
			var alter_token = ToAtom(alter, SqlKeyword.Alter);

			var any_token = ToAtom(any, SqlKeyword.Any);

			var materialized_token = ToAtom(materialized, SqlKeyword.Materialized);

			var view_token = ToAtom(view, SqlKeyword.View);
			//' ALTER ANY MATERIALIZED VIEW '--

			return new OraAlterMaterializedViewGrant(alter_token, any_token, materialized_token, view_token);
		}
		protected virtual OraDropMaterializedViewGrant CreateDropMaterializedViewGrant(Token drop, Token any, Token materialized, Token view)
		{
			var drop_token = ToAtom(drop, SqlKeyword.Drop);

			var any_token = ToAtom(any, SqlKeyword.Any);

			var materialized_token = ToAtom(materialized, SqlKeyword.Materialized);

			var view_token = ToAtom(view, SqlKeyword.View);
			//' DROP ANY MATERIALIZED VIEW '--

			return new OraDropMaterializedViewGrant(drop_token, any_token, materialized_token, view_token);
		}
	}
	public partial class OraParser
	{
		/// <summary>
		/// The first slot here is GLOBAL, cast to Option like ANY in the CREATE forms, so the node
		/// receives GLOBAL as an Option value. QUERY and REWRITE are passed as plain atoms, and
		/// REWRITE comes from OraKeyword.
		/// </summary>
		protected virtual OraQueryRewriteGrant CreateQueryRewriteGrant(Token global, Token query, Token rewrite)
		{
			var global_token = (Option<Miberia.AnsiSql.AST.SqlKeyword>)ToAtom(global, SqlKeyword.Global);

			var query_token = ToAtom(query, SqlKeyword.Query);

			var rewrite_token = ToAtom(rewrite, OraKeyword.Rewrite);
			//' QUERY REWRITE '--

			return new OraQueryRewriteGrant(global_token, query_token, rewrite_token);
		}
		/// <summary>
		/// ON, COMMIT and REFRESH all map to SqlKeyword, and none of them is cast to Option.
		/// </summary>
		protected virtual OraOnCommitRefreshGrant CreateOnCommitRefreshGrant(Token on, Token commit, Token refresh)
		{
			var on_token = ToAtom(on, SqlKeyword.On);

			var commit_token = ToAtom(commit, SqlKeyword.Commit);

			var refresh_token = ToAtom(refresh, SqlKeyword.Refresh);
			//' ON COMMIT REFRESH '--

			return new OraOnCommitRefreshGrant(on_token, commit_token, refresh_token);
		}
	}
	public partial class OraParser
	{
		/// <summary>
		/// FLASHBACK comes from OraKeyword, while ANY and TABLE are SqlKeyword members.
		/// </summary>
		protected virtual OraFlashbackAnyTableGrant CreateFlashbackAnyTableGrant(Token flashback, Token any, Token table)
		{
			var flashback_token = ToAtom(flashback, OraKeyword.Flashback);

			var any_token = ToAtom(any, SqlKeyword.Any);

			var table_token = ToAtom(table, SqlKeyword.Table);
			//' FLASHBACK ANY TABLE '--

			return new OraFlashbackAnyTableGrant(flashback_token, any_token, table_token);
		}
	}
	public partial class OraParser
	{
		/// <summary>
		/// MINING and MODEL are both OraKeyword members. This CREATE form wraps ANY in Option; the
		/// ALTER form below does not.
		/// </summary>
		protected virtual OraCreateMiningModelGrant CreateMiningModelGrant(Token create, Token any, Token mining, Token model)
		{
			var create_token = ToAtom(create, SqlKeyword.Create);

			var any_token = (Option<Miberia.AnsiSql.AST.SqlKeyword>)ToAtom(any, SqlKeyword.Any);

			var mining_token = ToAtom(mining, OraKeyword.Mining);

			var model_token = ToAtom(model, OraKeyword.Model);
			//' CREATE ANY MINING MODEL '--

			return new OraCreateMiningModelGrant(create_token, any_token, mining_token, model_token);
		}
		/// <summary>
		/// Same four-token layout as CreateMiningModelGrant, with ALTER in the first slot and ANY
		/// passed uncast.
		/// </summary>
		protected virtual OraAlterMiningModelGrant CreateAlterMiningModelGrant(Token alter, Token any, Token mining, Token model)
		{
			var alter_token = ToAtom(alter, SqlKeyword.Alter);

			var any_token = ToAtom(any, SqlKeyword.Any);

			var mining_token = ToAtom(mining, OraKeyword.Mining);

			var model_token = ToAtom(model, OraKeyword.Model);
			//' ALTER ANY MINING MODEL '--

			return new OraAlterMiningModelGrant(alter_token, any_token, mining_token, model_token);
		}
	}
}
