/*
 * Factory methods on the partial OraEmit class that assemble grant nodes for DROP, EXECUTE,
 * EXEMPT, FLASHBACK, FORCE, GRANT, INHERIT and INSERT privileges, almost all made only of keyword
 * tokens. Each public method builds its keywords, hands one shared Comments value to every keyword
 * call, then passes the tokens in order to an internal Create method that only calls the node
 * constructor. ANSI-level words come from SqlEmit.Instance.Keyword as SqlKeyword and dialect words
 * from Instance.Keyword as OraKeyword. The parameter types of each Create method record which
 * source each slot needs. Optional words are chosen by a nullable bool whose null falls back to a
 * per-grant default field on this instance.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Linq;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraEmit : Emit
	{
		/// <summary>
		/// Callers must supply DROP and ANY as SqlKeyword and OPERATOR as OraKeyword, and they
		/// reach the OraDropOperatorGrant constructor unchanged and in that order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraDropOperatorGrant CreateDropOperatorGrant(
			SqlKeyword drop,
			SqlKeyword any,
			OraKeyword @operator)
		{
		    return new OraDropOperatorGrant(
		        drop,
		        any,
		        @operator);
		}


		/// <summary>
		/// DROP and ANY come from the ANSI keyword set but OUTLINE comes from the dialect set,
		/// because CreateDropOutlineGrant types its third slot as OraKeyword. With no comments
		/// argument, default is passed to all three keyword calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraDropOutlineGrant DropOutlineGrant(
			Comments comments = default)
		{
		    return this.CreateDropOutlineGrant(
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments),
		        Instance.Keyword(Ast.Keyword.Outline, comments));
		}
			

		/// <summary>
		/// Stores the three tokens as given, with no checks, so whatever the caller passes reaches
		/// the OraDropOutlineGrant constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraDropOutlineGrant CreateDropOutlineGrant(
			SqlKeyword drop,
			SqlKeyword any,
			OraKeyword outline)
		{
		    return new OraDropOutlineGrant(
		        drop,
		        any,
		        outline);
		}


		/// <summary>
		/// Uses PUBLIC where the neighbouring drop grants have ANY. All three words come from the
		/// ANSI set, matching the three SqlKeyword parameters of CreateDropPublicSynonymGrant.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraDropPublicSynonymGrant DropPublicSynonymGrant(
			Comments comments = default)
		{
		    return this.CreateDropPublicSynonymGrant(
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Public, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Synonym, comments));
		}
			

		/// <summary>
		/// Positional pass-through; the argument order here is the token order DROP PUBLIC SYNONYM.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraDropPublicSynonymGrant CreateDropPublicSynonymGrant(
			SqlKeyword drop,
			SqlKeyword @public,
			SqlKeyword synonym)
		{
		    return new OraDropPublicSynonymGrant(
		        drop,
		        @public,
		        synonym);
		}


		/// <summary>
		/// ROLLBACK is an ANSI keyword while SEGMENT is a dialect keyword, so the two words of the
		/// object name come from different emitters.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraDropRollbackSegmentGrant DropRollbackSegmentGrant(
			Comments comments = default)
		{
		    return this.CreateDropRollbackSegmentGrant(
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Rollback, comments),
		        Instance.Keyword(Ast.Keyword.Segment, comments));
		}
			

		/// <summary>
		/// The third parameter is OraKeyword, which is why DropRollbackSegmentGrant must build
		/// SEGMENT with Instance.Keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraDropRollbackSegmentGrant CreateDropRollbackSegmentGrant(
			SqlKeyword drop,
			SqlKeyword rollback,
			OraKeyword segment)
		{
		    return new OraDropRollbackSegmentGrant(
		        drop,
		        rollback,
		        segment);
		}


		/// <summary>
		/// The third word comes from the ANSI enum member Keyword.Sequence_, trailing underscore
		/// included, and the Create method keeps the same spelling in its parameter name.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraDropSequenceGrant DropSequenceGrant(
			Comments comments = default)
		{
		    return this.CreateDropSequenceGrant(
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Sequence_, comments));
		}
			

		[ExcludeFromCodeCoverage]
		internal OraDropSequenceGrant CreateDropSequenceGrant(
			SqlKeyword drop,
			SqlKeyword any,
			SqlKeyword sequence_)
		{
		    return new OraDropSequenceGrant(
		        drop,
		        any,
		        sequence_);
		}


		/// <summary>
		/// Builds four tokens, DROP ANY SQL PROFILE, every one from the ANSI set, and
		/// CreateDropSqlProfileGrant takes them positionally in that same order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraDropSqlProfileGrant DropSqlProfileGrant(
			Comments comments = default)
		{
		    return this.CreateDropSqlProfileGrant(
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Sql, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Profile, comments));
		}
			

		/// <summary>
		/// The only drop grant here whose Create method takes four keyword slots; all four are
		/// SqlKeyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraDropSqlProfileGrant CreateDropSqlProfileGrant(
			SqlKeyword drop,
			SqlKeyword any,
			SqlKeyword sql,
			SqlKeyword profile)
		{
		    return new OraDropSqlProfileGrant(
		        drop,
		        any,
		        sql,
		        profile);
		}


		/// <summary>
		/// Unlike the other drop grants, the third slot is an object node, not a keyword. A null
		/// translationProfile, which is also the default, is replaced by a fresh
		/// Instance.SqlTranslationProfileObject(), so this path never hands the node a null object.
		/// The comments value reaches only DROP and ANY, not that object.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraDropSqlTranslationProfileGrant DropSqlTranslationProfileGrant(
			OraSqlTranslationProfileObject translationProfile = null,
			Comments comments = default)
		{
		    return this.CreateDropSqlTranslationProfileGrant(
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments),
		        (translationProfile) ?? (Instance.SqlTranslationProfileObject()));
		}
			

		/// <summary>
		/// Accepts the object node as given; the null replacement happens only in the public
		/// DropSqlTranslationProfileGrant.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraDropSqlTranslationProfileGrant CreateDropSqlTranslationProfileGrant(
			SqlKeyword drop,
			SqlKeyword any,
			OraSqlTranslationProfileObject translationProfile)
		{
		    return new OraDropSqlTranslationProfileGrant(
		        drop,
		        any,
		        translationProfile);
		}


		/// <summary>
		/// Has the same shape as DropPublicSynonymGrant but with ANY in the second slot, so the two
		/// synonym grants differ only in that word and in the node type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraDropSynonymGrant DropSynonymGrant(
			Comments comments = default)
		{
		    return this.CreateDropSynonymGrant(
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Synonym, comments));
		}
			

		[ExcludeFromCodeCoverage]
		internal OraDropSynonymGrant CreateDropSynonymGrant(
			SqlKeyword drop,
			SqlKeyword any,
			SqlKeyword synonym)
		{
		    return new OraDropSynonymGrant(
		        drop,
		        any,
		        synonym);
		}


		/// <summary>
		/// The only grant in this file with two tokens: DROP TABLESPACE, with no ANY between them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraDropTablespaceGrant DropTablespaceGrant(
			Comments comments = default)
		{
		    return this.CreateDropTablespaceGrant(
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Tablespace, comments));
		}
			

		/// <summary>
		/// Two-slot constructor call matching the two keywords built above.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraDropTablespaceGrant CreateDropTablespaceGrant(
			SqlKeyword drop,
			SqlKeyword tablespace)
		{
		    return new OraDropTablespaceGrant(
		        drop,
		        tablespace);
		}


		/// <summary>
		/// EXECUTE and ANY come from the ANSI set and CLASS from the dialect set. The execute
		/// grants that follow keep these first two words and vary only the third, and that word's
		/// source decides whether its Create parameter is SqlKeyword or OraKeyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraExecuteAnyClassGrant ExecuteAnyClassGrant(
			Comments comments = default)
		{
		    return this.CreateExecuteAnyClassGrant(
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Execute, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments),
		        Instance.Keyword(Ast.Keyword.Class, comments));
		}
			

		[ExcludeFromCodeCoverage]
		internal OraExecuteAnyClassGrant CreateExecuteAnyClassGrant(
			SqlKeyword execute,
			SqlKeyword any,
			OraKeyword @class)
		{
		    return new OraExecuteAnyClassGrant(
		        execute,
		        any,
		        @class);
		}


		/// <summary>
		/// PROCEDURE is an ANSI keyword, so all three slots of CreateExecuteAnyProcedureGrant are
		/// SqlKeyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraExecuteAnyProcedureGrant ExecuteAnyProcedureGrant(
			Comments comments = default)
		{
		    return this.CreateExecuteAnyProcedureGrant(
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Execute, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Procedure, comments));
		}
			

		[ExcludeFromCodeCoverage]
		internal OraExecuteAnyProcedureGrant CreateExecuteAnyProcedureGrant(
			SqlKeyword execute,
			SqlKeyword any,
			SqlKeyword procedure)
		{
		    return new OraExecuteAnyProcedureGrant(
		        execute,
		        any,
		        procedure);
		}


		/// <summary>
		/// PROGRAM comes from the dialect set, so the third slot is OraKeyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraExecuteAnyProgramGrant ExecuteAnyProgramGrant(
			Comments comments = default)
		{
		    return this.CreateExecuteAnyProgramGrant(
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Execute, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments),
		        Instance.Keyword(Ast.Keyword.Program, comments));
		}
			

		[ExcludeFromCodeCoverage]
		internal OraExecuteAnyProgramGrant CreateExecuteAnyProgramGrant(
			SqlKeyword execute,
			SqlKeyword any,
			OraKeyword program)
		{
		    return new OraExecuteAnyProgramGrant(
		        execute,
		        any,
		        program);
		}


		/// <summary>
		/// TYPE is taken from the ANSI set, making this an all-SqlKeyword grant like the procedure
		/// one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraExecuteAnyTypeGrant ExecuteAnyTypeGrant(
			Comments comments = default)
		{
		    return this.CreateExecuteAnyTypeGrant(
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Execute, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Type, comments));
		}
			

		[ExcludeFromCodeCoverage]
		internal OraExecuteAnyTypeGrant CreateExecuteAnyTypeGrant(
			SqlKeyword execute,
			SqlKeyword any,
			SqlKeyword type)
		{
		    return new OraExecuteAnyTypeGrant(
		        execute,
		        any,
		        type);
		}


		/// <summary>
		/// The node is named ExecuteIndexType, but its third token is the single dialect keyword
		/// Indextype, not two words.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraExecuteIndexTypeGrant ExecuteIndexTypeGrant(
			Comments comments = default)
		{
		    return this.CreateExecuteIndexTypeGrant(
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Execute, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments),
		        Instance.Keyword(Ast.Keyword.Indextype, comments));
		}
			

		[ExcludeFromCodeCoverage]
		internal OraExecuteIndexTypeGrant CreateExecuteIndexTypeGrant(
			SqlKeyword execute,
			SqlKeyword any,
			OraKeyword indextype)
		{
		    return new OraExecuteIndexTypeGrant(
		        execute,
		        any,
		        indextype);
		}


		/// <summary>
		/// LIBRARY is a dialect keyword; EXECUTE ANY stay ANSI as in the other execute grants.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraExecuteLibraryGrant ExecuteLibraryGrant(
			Comments comments = default)
		{
		    return this.CreateExecuteLibraryGrant(
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Execute, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments),
		        Instance.Keyword(Ast.Keyword.Library, comments));
		}
			

		[ExcludeFromCodeCoverage]
		internal OraExecuteLibraryGrant CreateExecuteLibraryGrant(
			SqlKeyword execute,
			SqlKeyword any,
			OraKeyword library)
		{
		    return new OraExecuteLibraryGrant(
		        execute,
		        any,
		        library);
		}


		/// <summary>
		/// OPERATOR is a dialect keyword here, the same source the OPERATOR slot of
		/// CreateDropOperatorGrant expects.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraExecuteOperatorGrant ExecuteOperatorGrant(
			Comments comments = default)
		{
		    return this.CreateExecuteOperatorGrant(
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Execute, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments),
		        Instance.Keyword(Ast.Keyword.Operator, comments));
		}
			

		[ExcludeFromCodeCoverage]
		internal OraExecuteOperatorGrant CreateExecuteOperatorGrant(
			SqlKeyword execute,
			SqlKeyword any,
			OraKeyword @operator)
		{
		    return new OraExecuteOperatorGrant(
		        execute,
		        any,
		        @operator);
		}


		/// <summary>
		/// Leads with a dialect keyword, EXEMPT, so the first Create parameter is OraKeyword here,
		/// while ACCESS and POLICY come from the ANSI set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraExemptAccessPolicyGrant ExemptAccessPolicyGrant(
			Comments comments = default)
		{
		    return this.CreateExemptAccessPolicyGrant(
		        Instance.Keyword(Ast.Keyword.Exempt, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Access, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Policy, comments));
		}
			

		[ExcludeFromCodeCoverage]
		internal OraExemptAccessPolicyGrant CreateExemptAccessPolicyGrant(
			OraKeyword exempt,
			SqlKeyword access,
			SqlKeyword policy)
		{
		    return new OraExemptAccessPolicyGrant(
		        exempt,
		        access,
		        policy);
		}


		/// <summary>
		/// Differs from ExemptAccessPolicyGrant only in its middle word, REDACTION, which is a
		/// dialect keyword, so two of the three slots are OraKeyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraExemptRedactionPolicyGrant ExemptRedactionPolicyGrant(
			Comments comments = default)
		{
		    return this.CreateExemptRedactionPolicyGrant(
		        Instance.Keyword(Ast.Keyword.Exempt, comments),
		        Instance.Keyword(Ast.Keyword.Redaction, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Policy, comments));
		}
			

		[ExcludeFromCodeCoverage]
		internal OraExemptRedactionPolicyGrant CreateExemptRedactionPolicyGrant(
			OraKeyword exempt,
			OraKeyword redaction,
			SqlKeyword policy)
		{
		    return new OraExemptRedactionPolicyGrant(
		        exempt,
		        redaction,
		        policy);
		}


		/// <summary>
		/// FLASHBACK is a dialect keyword, while ANY and TABLE are ANSI, giving an OraKeyword,
		/// SqlKeyword, SqlKeyword parameter list.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraFlashbackAnyTableGrant FlashbackAnyTableGrant(
			Comments comments = default)
		{
		    return this.CreateFlashbackAnyTableGrant(
		        Instance.Keyword(Ast.Keyword.Flashback, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments));
		}
			

		[ExcludeFromCodeCoverage]
		internal OraFlashbackAnyTableGrant CreateFlashbackAnyTableGrant(
			OraKeyword flashback,
			SqlKeyword any,
			SqlKeyword table)
		{
		    return new OraFlashbackAnyTableGrant(
		        flashback,
		        any,
		        table);
		}


		/// <summary>
		/// ADMINISTER is optional and comes last. A non-null administer argument wins; when it is
		/// null, the instance field flashbackArchiveGrantAdministerDefaultValue decides.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraFlashbackArchiveGrant FlashbackArchiveGrant(
			bool? administer = default,
			Comments comments = default)
		{
		    // For example, administer: true yields FLASHBACK ARCHIVE plus an ADMINISTER keyword,
		    // administer: false yields Option<OraKeyword>.Empty whatever the field holds, and
		    // administer: null copies the field's choice. The ADMINISTER keyword is built, and
		    // receives comments, only on the true branch.
		    return this.CreateFlashbackArchiveGrant(
		        Instance.Keyword(Ast.Keyword.Flashback, comments),
		        Instance.Keyword(Ast.Keyword.Archive, comments),
		        ((administer) ?? (this.flashbackArchiveGrantAdministerDefaultValue))
		            ? (Instance.Keyword(Ast.Keyword.Administer, comments))
		            : (Zenletia.Common.AST.Option<OraKeyword>.Empty));
		}


		/// <summary>
		/// administer is an Option rather than a plain keyword, so an absent word arrives as
		/// Option.Empty and is passed on unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraFlashbackArchiveGrant CreateFlashbackArchiveGrant(
			OraKeyword flashback,
			OraKeyword archive,
			Zenletia.Common.AST.Option<OraKeyword> administer)
		{
		    return new OraFlashbackArchiveGrant(
		        flashback,
		        archive,
		        administer);
		}


		/// <summary>
		/// Here the optional word sits in the middle: FORCE, then ANY only when any (or, if null,
		/// forceTransactionGrantAnyDefaultValue) is true, then TRANSACTION. All three are ANSI
		/// keywords, so the empty case is Option&lt;SqlKeyword&gt;.Empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraForceTransactionGrant ForceTransactionGrant(
			bool? any = default,
			Comments comments = default)
		{
		    return this.CreateForceTransactionGrant(
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Force, comments),
		        ((any) ?? (this.forceTransactionGrantAnyDefaultValue))
		            ? (Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments))
		            : (Zenletia.Common.AST.Option<SqlKeyword>.Empty),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Transaction, comments));
		}


		/// <summary>
		/// The middle slot is an Option that may be Empty; the first and last slots are always
		/// keywords.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraForceTransactionGrant CreateForceTransactionGrant(
			SqlKeyword force,
			Zenletia.Common.AST.Option<SqlKeyword> any,
			SqlKeyword transaction)
		{
		    return new OraForceTransactionGrant(
		        force,
		        any,
		        transaction);
		}


		[ExcludeFromCodeCoverage]
		public OraGrantAnyPrivilegeGrant GrantAnyPrivilegeGrant(
			bool? @object = default,
			Comments comments = default)
		{
		    return this.CreateGrantAnyPrivilegeGrant(
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Grant, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments),
		        ((@object) ?? (this.grantAnyPrivilegeGrantObjectDefaultValue))
		            ? (Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Object, comments))
		            : (Zenletia.Common.AST.Option<SqlKeyword>.Empty),
		        Instance.Keyword(Ast.Keyword.Privilege, comments));
		}


		/// <summary>
		/// Four slots in token order, where the third is an Option that is Empty when OBJECT was
		/// not chosen.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraGrantAnyPrivilegeGrant CreateGrantAnyPrivilegeGrant(
			SqlKeyword grant,
			SqlKeyword any,
			Zenletia.Common.AST.Option<SqlKeyword> @object,
			OraKeyword privilege)
		{
		    return new OraGrantAnyPrivilegeGrant(
		        grant,
		        any,
		        @object,
		        privilege);
		}


		/// <summary>
		/// GRANT ANY ROLE, all ANSI and with no optional word, unlike GrantAnyPrivilegeGrant just
		/// above.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraGrantAnyRoleGrant GrantAnyRoleGrant(
			Comments comments = default)
		{
		    return this.CreateGrantAnyRoleGrant(
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Grant, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Role, comments));
		}
			

		[ExcludeFromCodeCoverage]
		internal OraGrantAnyRoleGrant CreateGrantAnyRoleGrant(
			SqlKeyword grant,
			SqlKeyword any,
			SqlKeyword role)
		{
		    return new OraGrantAnyRoleGrant(
		        grant,
		        any,
		        role);
		}


		/// <summary>
		/// INHERIT is a dialect keyword and PRIVILEGES an ANSI one. ANY between them follows any,
		/// or inheritPrivilegesGrantAnyDefaultValue when any is null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraInheritPrivilegesGrant InheritPrivilegesGrant(
			bool? any = default,
			Comments comments = default)
		{
		    return this.CreateInheritPrivilegesGrant(
		        Instance.Keyword(Ast.Keyword.Inherit, comments),
		        ((any) ?? (this.inheritPrivilegesGrantAnyDefaultValue))
		            ? (Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments))
		            : (Zenletia.Common.AST.Option<SqlKeyword>.Empty),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Privileges, comments));
		}


		[ExcludeFromCodeCoverage]
		internal OraInheritPrivilegesGrant CreateInheritPrivilegesGrant(
			OraKeyword inherit,
			Zenletia.Common.AST.Option<SqlKeyword> any,
			SqlKeyword privileges)
		{
		    return new OraInheritPrivilegesGrant(
		        inherit,
		        any,
		        privileges);
		}


		/// <summary>
		/// Reads its own default field, inheritRemotePrivilegesGrantAnyDefaultValue, separate from
		/// InheritPrivilegesGrant's, so the two grants can default differently for ANY even though
		/// both place it right after INHERIT. REMOTE is a dialect keyword placed before PRIVILEGES.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraInheritRemotePrivilegesGrant InheritRemotePrivilegesGrant(
			bool? any = default,
			Comments comments = default)
		{
		    return this.CreateInheritRemotePrivilegesGrant(
		        Instance.Keyword(Ast.Keyword.Inherit, comments),
		        ((any) ?? (this.inheritRemotePrivilegesGrantAnyDefaultValue))
		            ? (Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments))
		            : (Zenletia.Common.AST.Option<SqlKeyword>.Empty),
		        Instance.Keyword(Ast.Keyword.Remote, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Privileges, comments));
		}


		/// <summary>
		/// Takes four slots: two dialect keywords, one optional ANSI ANY, and the ANSI PRIVILEGES,
		/// in token order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraInheritRemotePrivilegesGrant CreateInheritRemotePrivilegesGrant(
			OraKeyword inherit,
			Zenletia.Common.AST.Option<SqlKeyword> any,
			OraKeyword remote,
			SqlKeyword privileges)
		{
		    return new OraInheritRemotePrivilegesGrant(
		        inherit,
		        any,
		        remote,
		        privileges);
		}


		/// <summary>
		/// INSERT ANY TABLE, all three from the ANSI set with no optional word.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraInsertAnyTableGrant InsertAnyTableGrant(
			Comments comments = default)
		{
		    return this.CreateInsertAnyTableGrant(
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Insert, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments));
		}
			

		[ExcludeFromCodeCoverage]
		internal OraInsertAnyTableGrant CreateInsertAnyTableGrant(
			SqlKeyword insert,
			SqlKeyword any,
			SqlKeyword table)
		{
		    return new OraInsertAnyTableGrant(
		        insert,
		        any,
		        table);
		}


		/// <summary>
		/// The optional DIMENSION is the last token and a dialect keyword, so its empty case is
		/// Option&lt;OraKeyword&gt;.Empty, while INSERT ANY CUBE are always present. For example,
		/// dimension: false gives three keywords plus an empty option, and null follows
		/// insertCubeGrantDimensionDefaultValue.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraInsertCubeGrant InsertCubeGrant(
			bool? dimension = default,
			Comments comments = default)
		{
		    return this.CreateInsertCubeGrant(
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Insert, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Cube, comments),
		        ((dimension) ?? (this.insertCubeGrantDimensionDefaultValue))
		            ? (Instance.Keyword(Ast.Keyword.Dimension, comments))
		            : (Zenletia.Common.AST.Option<OraKeyword>.Empty));
		}


		/// <summary>
		/// The fourth slot is the only optional one; the three fixed SqlKeyword tokens come first.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraInsertCubeGrant CreateInsertCubeGrant(
			SqlKeyword insert,
			SqlKeyword any,
			SqlKeyword cube,
			Zenletia.Common.AST.Option<OraKeyword> dimension)
		{
		    return new OraInsertCubeGrant(
		        insert,
		        any,
		        cube,
		        dimension);
		}


		/// <summary>
		/// Builds four fixed tokens, INSERT and ANY from the ANSI set and MEASURE and FOLDER from
		/// the dialect set, and passes them in that order to CreateInsertMeasureFolderGrant. There
		/// is no optional word, so only comments can vary between calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraInsertMeasureFolderGrant InsertMeasureFolderGrant(
			Comments comments = default)
		{
		    return this.CreateInsertMeasureFolderGrant(
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Insert, comments),
		        Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments),
		        Instance.Keyword(Ast.Keyword.Measure, comments),
		        Instance.Keyword(Ast.Keyword.Folder, comments));
		}
			

	}
}
