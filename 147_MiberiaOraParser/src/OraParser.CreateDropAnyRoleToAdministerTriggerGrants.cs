#pragma warning disable CS0105, CS1591
using System.Collections.Immutable;
using Zenletia.Matchine.Runtime;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using Keyword = Miberia.Ora.Sql.Ast.Keyword;
using AST = Miberia.AnsiSql.AST;
namespace Miberia.Ora.Parser
{
    public partial class OraParser
    {

        /// <summary>
        /// DropAnyRoleGrant
        /// </summary>
        protected virtual OraDropAnyRoleGrant CreateDropAnyRoleGrant(Token drop, Token any, Token role)
        {
            // The three atoms reach the node in phrase order: DROP, ANY, ROLE. C# evaluates
            // arguments left to right, so ToAtom sees the tokens in that same order.
            return new OraDropAnyRoleGrant(ToAtom(drop, AST.Keyword.Drop), ToAtom(any, AST.Keyword.Any), ToAtom(role, AST.Keyword.Role));
        }
        /// <summary>
        /// GrantAnyRoleGrant
        /// </summary>
        protected virtual OraGrantAnyRoleGrant CreateGrantAnyRoleGrant(Token grant, Token any, Token role)
        {
            // This has the same shape as the DROP ANY ROLE factory. Only the leading keyword,
            // Grant, and the node type differ.
            return new OraGrantAnyRoleGrant(ToAtom(grant, AST.Keyword.Grant), ToAtom(any, AST.Keyword.Any), ToAtom(role, AST.Keyword.Role));
        }
        /// <summary>
        /// CreateRollbackSegmentGrant
        /// </summary>
        protected virtual OraCreateRollbackSegmentGrant CreateRollbackSegmentGrant(Token create, Token rollback, Token segment)
        {
            // Segment comes from the Oracle-only Keyword alias, while Create and Rollback come
            // from the ANSI enum through AST.Keyword. Writing AST.Keyword.Segment instead would
            // name a member of a different enum.
            return new OraCreateRollbackSegmentGrant(ToAtom(create, AST.Keyword.Create), ToAtom(rollback, AST.Keyword.Rollback), ToAtom(segment, Keyword.Segment));
        }
        /// <summary>
        /// AlterRollbackSegmentGrant
        /// </summary>
        protected virtual OraAlterRollbackSegmentGrant CreateAlterRollbackSegmentGrant(Token alter, Token rollback, Token segment)
        {
            // This is ALTER ROLLBACK SEGMENT. It pairs an ANSI Alter with the Oracle-only Segment
            // keyword, as the CREATE variant does.
            return new OraAlterRollbackSegmentGrant(ToAtom(alter, AST.Keyword.Alter), ToAtom(rollback, AST.Keyword.Rollback), ToAtom(segment, Keyword.Segment));
        }
        /// <summary>
        /// DropRollbackSegmentGrant
        /// </summary>
        protected virtual OraDropRollbackSegmentGrant CreateDropRollbackSegmentGrant(Token drop, Token rollback, Token segment)
        {
            // DROP ROLLBACK SEGMENT has no ANY slot. Rollback sits in the middle position where
            // other factories put Any.
            return new OraDropRollbackSegmentGrant(ToAtom(drop, AST.Keyword.Drop), ToAtom(rollback, AST.Keyword.Rollback), ToAtom(segment, Keyword.Segment));
        }
        /// <summary>
        /// CreateSequenceGrant
        /// </summary>
        protected virtual OraCreateSequenceGrant CreateSequenceGrant(Token create, Token any, Token sequence)
        {
            // The phrase is CREATE ANY SEQUENCE even though the method name omits Any. The
            // sequence word maps to the Sequence_ member, with its trailing underscore kept as the
            // enum spells it.
            return new OraCreateSequenceGrant(ToAtom(create, AST.Keyword.Create), ToAtom(any, AST.Keyword.Any), ToAtom(sequence, AST.Keyword.Sequence_));
        }
        /// <summary>
        /// AlterSequenceGrant
        /// </summary>
        protected virtual OraAlterSequenceGrant CreateAlterSequenceGrant(Token alter, Token any, Token sequence)
        {
            // This is ALTER ANY SEQUENCE, and it takes the same Sequence_ member as the CREATE
            // variant.
            return new OraAlterSequenceGrant(ToAtom(alter, AST.Keyword.Alter), ToAtom(any, AST.Keyword.Any), ToAtom(sequence, AST.Keyword.Sequence_));
        }
        /// <summary>
        /// DropSequenceGrant
        /// </summary>
        protected virtual OraDropSequenceGrant CreateDropSequenceGrant(Token drop, Token any, Token sequence)
        {
            // DROP ANY SEQUENCE follows the same three-atom pattern, with Drop first.
            return new OraDropSequenceGrant(ToAtom(drop, AST.Keyword.Drop), ToAtom(any, AST.Keyword.Any), ToAtom(sequence, AST.Keyword.Sequence_));
        }
        /// <summary>
        /// SelectSequenceGrant
        /// </summary>
        protected virtual OraSelectSequenceGrant CreateSelectSequenceGrant(Token select, Token any, Token sequence)
        {
            // Select here is the same ANSI keyword used for queries, and the node type alone marks
            // it as a privilege.
            return new OraSelectSequenceGrant(ToAtom(select, AST.Keyword.Select), ToAtom(any, AST.Keyword.Any), ToAtom(sequence, AST.Keyword.Sequence_));
        }
        /// <summary>
        /// CreateSessionGrant
        /// </summary>
        protected virtual OraCreateSessionGrant CreateSessionGrant(Token create, Token session)
        {
            // CREATE SESSION is a two-word phrase, so this factory takes two tokens and the node
            // gets only two atoms.
            return new OraCreateSessionGrant(ToAtom(create, AST.Keyword.Create), ToAtom(session, AST.Keyword.Session));
        }
        /// <summary>
        /// AlterResourceCostGrant
        /// </summary>
        protected virtual OraAlterResourceCostGrant CreateAlterResourceCostGrant(Token alter, Token resource, Token cost)
        {
            // ALTER RESOURCE COST has three keywords and no Any. Resource and Cost both come from
            // the ANSI enum.
            return new OraAlterResourceCostGrant(ToAtom(alter, AST.Keyword.Alter), ToAtom(resource, AST.Keyword.Resource), ToAtom(cost, AST.Keyword.Cost));
        }
        /// <summary>
        /// AlterSessionGrant
        /// </summary>
        protected virtual OraAlterSessionGrant CreateAlterSessionGrant(Token alter, Token session)
        {
            // ALTER SESSION is a two-atom node, like CREATE SESSION.
            return new OraAlterSessionGrant(ToAtom(alter, AST.Keyword.Alter), ToAtom(session, AST.Keyword.Session));
        }
        /// <summary>
        /// RestrictedSessionGrant
        /// </summary>
        protected virtual OraRestrictedSessionGrant CreateRestrictedSessionGrant(Token restricted, Token session)
        {
            // Restricted comes from the Oracle enum and Session from the ANSI enum, so the two
            // atoms draw on different keyword sets.
            return new OraRestrictedSessionGrant(ToAtom(restricted, Keyword.Restricted), ToAtom(session, AST.Keyword.Session));
        }
        /// <summary>
        /// CreateTranslationProfileGrant
        /// </summary>
        protected virtual OraCreateSqlTranslationProfileGrant CreateTranslationProfileGrant(Token create, Token any, OraSqlTranslationProfileObject profile)
        {
            // The profile argument is passed straight to the node without ToAtom, because it
            // arrives already built. Whatever the caller supplies, including null, reaches the
            // node unchanged.
            return new OraCreateSqlTranslationProfileGrant(ToAtom(create, AST.Keyword.Create), ToAtom(any, AST.Keyword.Any), profile);
        }
        /// <summary>
        /// AlterTranslationProfileGrant
        /// </summary>
        protected virtual OraAlterSqlTranslationProfileGrant CreateAlterTranslationProfileGrant(Token alter, Token any, OraSqlTranslationProfileObject profile)
        {
            // This has the same pass-through profile as CREATE ANY SQL TRANSLATION PROFILE. Only
            // the leading Alter atom differs.
            return new OraAlterSqlTranslationProfileGrant(ToAtom(alter, AST.Keyword.Alter), ToAtom(any, AST.Keyword.Any), profile);
        }
        /// <summary>
        /// UseTranslationProfileGrant
        /// </summary>
        protected virtual OraUseSqlTranslationProfileGrant CreateUseTranslationProfileGrant(Token use, Token any, OraSqlTranslationProfileObject profile)
        {
            // Use is an ANSI keyword, and the profile object again is not wrapped.
            return new OraUseSqlTranslationProfileGrant(ToAtom(use, AST.Keyword.Use), ToAtom(any, AST.Keyword.Any), profile);
        }
        /// <summary>
        /// DropTranslationProfileGrant
        /// </summary>
        protected virtual OraDropSqlTranslationProfileGrant CreateDropTranslationProfileGrant(Token drop, Token any, OraSqlTranslationProfileObject profile)
        {
            // DROP ANY SQL TRANSLATION PROFILE follows the same two-atoms-plus-object pattern as
            // the three factories above.
            return new OraDropSqlTranslationProfileGrant(ToAtom(drop, AST.Keyword.Drop), ToAtom(any, AST.Keyword.Any), profile);
        }
        /// <summary>
        /// TranslateSqlGrant
        /// </summary>
        protected virtual OraTranslateSqlGrant CreateTranslateSqlGrant(Token translate, Token any, Token sql)
        {
            // TRANSLATE ANY SQL builds all three atoms from the ANSI enum, and no object argument
            // is involved.
            return new OraTranslateSqlGrant(ToAtom(translate, AST.Keyword.Translate), ToAtom(any, AST.Keyword.Any), ToAtom(sql, AST.Keyword.Sql));
        }
        /// <summary>
        /// CreateSynonymGrant
        /// </summary>
        protected virtual OraCreateSynonymGrant CreateSynonymGrant(Token create, Token any, Token synonym)
        {
            // CREATE ANY SYNONYM maps its tokens to Create, Any and Synonym.
            return new OraCreateSynonymGrant(ToAtom(create, AST.Keyword.Create), ToAtom(any, AST.Keyword.Any), ToAtom(synonym, AST.Keyword.Synonym));
        }
        /// <summary>
        /// DropSynonymGrant
        /// </summary>
        protected virtual OraDropSynonymGrant CreateDropSynonymGrant(Token drop, Token any, Token synonym)
        {
            // DROP ANY SYNONYM differs from the create factory only in its first keyword.
            return new OraDropSynonymGrant(ToAtom(drop, AST.Keyword.Drop), ToAtom(any, AST.Keyword.Any), ToAtom(synonym, AST.Keyword.Synonym));
        }
        /// <summary>
        /// CreatePublicSynonymGrant
        /// </summary>
        protected virtual OraCreatePublicSynonymGrant CreatePublicSynonymGrant(Token create, Token public_, Token synonym)
        {
            // The parameter is named public_ because public is reserved in C#. It still maps to
            // AST.Keyword.Public, and Public takes the middle slot that other factories give to
            // Any.
            return new OraCreatePublicSynonymGrant(ToAtom(create, AST.Keyword.Create), ToAtom(public_, AST.Keyword.Public), ToAtom(synonym, AST.Keyword.Synonym));
        }
        /// <summary>
        /// DropPublicSynonymGrant
        /// </summary>
        protected virtual OraDropPublicSynonymGrant CreateDropPublicSynonymGrant(Token drop, Token public_, Token synonym)
        {
            // DROP PUBLIC SYNONYM mirrors the CREATE PUBLIC SYNONYM factory with Drop first.
            return new OraDropPublicSynonymGrant(ToAtom(drop, AST.Keyword.Drop), ToAtom(public_, AST.Keyword.Public), ToAtom(synonym, AST.Keyword.Synonym));
        }
        /// <summary>
        /// CreateAnyTableGrant
        /// </summary>
        protected virtual OraCreateAnyTableGrant CreateAnyTableGrant(Token create, Token any, Token table)
        {
            // CREATE ANY TABLE starts the run of table privileges, which all end in the ANSI Table
            // keyword.
            return new OraCreateAnyTableGrant(ToAtom(create, AST.Keyword.Create), ToAtom(any, AST.Keyword.Any), ToAtom(table, AST.Keyword.Table));
        }
        /// <summary>
        /// AlterAnyTableGrant
        /// </summary>
        protected virtual OraAlterAnyTableGrant CreateAlterAnyTableGrant(Token alter, Token any, Token table)
        {
            // ALTER ANY TABLE follows the same three-atom table pattern.
            return new OraAlterAnyTableGrant(ToAtom(alter, AST.Keyword.Alter), ToAtom(any, AST.Keyword.Any), ToAtom(table, AST.Keyword.Table));
        }
        /// <summary>
        /// BackupAnyTableGrant
        /// </summary>
        protected virtual OraBackupAnyTableGrant CreateBackupAnyTableGrant(Token backup, Token any, Token table)
        {
            // Backup here is the ANSI keyword, unlike Lock and Redefine further down.
            return new OraBackupAnyTableGrant(ToAtom(backup, AST.Keyword.Backup), ToAtom(any, AST.Keyword.Any), ToAtom(table, AST.Keyword.Table));
        }
        /// <summary>
        /// DeleteAnyTableGrant
        /// </summary>
        protected virtual OraDeleteAnyTableGrant CreateDeleteAnyTableGrant(Token delete, Token any, Token table)
        {
            // DELETE ANY TABLE reuses the ANSI Delete keyword as the first atom.
            return new OraDeleteAnyTableGrant(ToAtom(delete, AST.Keyword.Delete), ToAtom(any, AST.Keyword.Any), ToAtom(table, AST.Keyword.Table));
        }
        /// <summary>
        /// DropAnyTableGrant
        /// </summary>
        protected virtual OraDropAnyTableGrant CreateDropAnyTableGrant(Token drop, Token any, Token table)
        {
            // DROP ANY TABLE has the same shape as DROP ANY ROLE and DROP ANY SYNONYM, with Table
            // as the last atom.
            return new OraDropAnyTableGrant(ToAtom(drop, AST.Keyword.Drop), ToAtom(any, AST.Keyword.Any), ToAtom(table, AST.Keyword.Table));
        }
        /// <summary>
        /// InsertAnyTableGrant
        /// </summary>
        protected virtual OraInsertAnyTableGrant CreateInsertAnyTableGrant(Token insert, Token any, Token table)
        {
            // INSERT ANY TABLE takes Insert from the ANSI enum.
            return new OraInsertAnyTableGrant(ToAtom(insert, AST.Keyword.Insert), ToAtom(any, AST.Keyword.Any), ToAtom(table, AST.Keyword.Table));
        }
        /// <summary>
        /// LockAnyTableGrant
        /// </summary>
        protected virtual OraLockAnyTableGrant CreateLockAnyTableGrant(Token lock_, Token any, Token table)
        {
            // The parameter is named lock_ because lock is a C# keyword. Its atom uses the Oracle
            // enum's Lock rather than the ANSI one.
            return new OraLockAnyTableGrant(ToAtom(lock_, Keyword.Lock), ToAtom(any, AST.Keyword.Any), ToAtom(table, AST.Keyword.Table));
        }
        /// <summary>
        /// ReadAnyTableGrant
        /// </summary>
        protected virtual OraReadAnyTableGrant CreateReadAnyTableGrant(Token read, Token any, Token table)
        {
            // READ ANY TABLE takes Read from the ANSI enum.
            return new OraReadAnyTableGrant(ToAtom(read, AST.Keyword.Read), ToAtom(any, AST.Keyword.Any), ToAtom(table, AST.Keyword.Table));
        }
        /// <summary>
        /// SelectAnyTableGrant
        /// </summary>
        protected virtual OraSelectAnyTableGrant CreateSelectAnyTableGrant(Token select, Token any, Token table)
        {
            // SELECT ANY TABLE shares the Select keyword with SELECT ANY SEQUENCE, and only the
            // node type tells them apart.
            return new OraSelectAnyTableGrant(ToAtom(select, AST.Keyword.Select), ToAtom(any, AST.Keyword.Any), ToAtom(table, AST.Keyword.Table));
        }
        /// <summary>
        /// UpdateAnyTableGrant
        /// </summary>
        protected virtual OraUpdateAnyTableGrant CreateUpdateAnyTableGrant(Token update, Token any, Token table)
        {
            // UPDATE ANY TABLE takes Update from the ANSI enum.
            return new OraUpdateAnyTableGrant(ToAtom(update, AST.Keyword.Update), ToAtom(any, AST.Keyword.Any), ToAtom(table, AST.Keyword.Table));
        }
        /// <summary>
        /// RedefineAnyTableGrant
        /// </summary>
        protected virtual OraRedefineAnyTableGrant CreateRedefineAnyTableGrant(Token redefine, Token any, Token table)
        {
            // Redefine comes from the Oracle enum, while Any and Table stay ANSI.
            return new OraRedefineAnyTableGrant(ToAtom(redefine, Keyword.Redefine), ToAtom(any, AST.Keyword.Any), ToAtom(table, AST.Keyword.Table));
        }
        /// <summary>
        /// CreateTablespaceGrant
        /// </summary>
        protected virtual OraCreateTablespaceGrant CreateTablespaceGrant(Token create, Token tablespace)
        {
            // CREATE TABLESPACE is a two-word phrase with no Any, so the node gets two atoms.
            return new OraCreateTablespaceGrant(ToAtom(create, AST.Keyword.Create), ToAtom(tablespace, AST.Keyword.Tablespace));
        }
        /// <summary>
        /// AlterTablespaceGrant
        /// </summary>
        protected virtual OraAlterTablespaceGrant CreateAlterTablespaceGrant(Token alter, Token tablespace)
        {
            // ALTER TABLESPACE is a two-atom node with Tablespace from the ANSI enum.
            return new OraAlterTablespaceGrant(ToAtom(alter, AST.Keyword.Alter), ToAtom(tablespace, AST.Keyword.Tablespace));
        }
        /// <summary>
        /// DropTablespaceGrant
        /// </summary>
        protected virtual OraDropTablespaceGrant CreateDropTablespaceGrant(Token drop, Token tablespace)
        {
            // DROP TABLESPACE has the same two-atom shape.
            return new OraDropTablespaceGrant(ToAtom(drop, AST.Keyword.Drop), ToAtom(tablespace, AST.Keyword.Tablespace));
        }
        /// <summary>
        /// ManageTablespaceGrant
        /// </summary>
        protected virtual OraManageTablespaceGrant CreateManageTablespaceGrant(Token manage, Token tablespace)
        {
            // Manage comes from the Oracle enum, and Tablespace from the ANSI enum.
            return new OraManageTablespaceGrant(ToAtom(manage, Keyword.Manage), ToAtom(tablespace, AST.Keyword.Tablespace));
        }
        /// <summary>
        /// UnlimitedTablespaceGrant
        /// </summary>
        protected virtual OraUnlimitedTablespaceGrant CreateUnlimitedTablespaceGrant(Token unlimited, Token tablespace)
        {
            // Unlimited is also an Oracle-only keyword, which gives two atoms from two different
            // enums.
            return new OraUnlimitedTablespaceGrant(ToAtom(unlimited, Keyword.Unlimited), ToAtom(tablespace, AST.Keyword.Tablespace));
        }
        /// <summary>
        /// CreateAnyTriggerGrant
        /// </summary>
        protected virtual OraCreateAnyTriggerGrant CreateAnyTriggerGrant(Token create, Token any, Token trigger)
        {
            // CREATE ANY TRIGGER starts the trigger privileges, which all end in the ANSI Trigger
            // keyword.
            return new OraCreateAnyTriggerGrant(ToAtom(create, AST.Keyword.Create), ToAtom(any, AST.Keyword.Any), ToAtom(trigger, AST.Keyword.Trigger));
        }
        /// <summary>
        /// AlterAnyTriggerGrant
        /// </summary>
        protected virtual OraAlterAnyTriggerGrant CreateAlterAnyTriggerGrant(Token alter, Token any, Token trigger)
        {
            // ALTER ANY TRIGGER follows the same three-atom pattern.
            return new OraAlterAnyTriggerGrant(ToAtom(alter, AST.Keyword.Alter), ToAtom(any, AST.Keyword.Any), ToAtom(trigger, AST.Keyword.Trigger));
        }
        /// <summary>
        /// DropAnyTriggerGrant
        /// </summary>
        protected virtual OraDropAnyTriggerGrant CreateDropAnyTriggerGrant(Token drop, Token any, Token trigger)
        {
            // DROP ANY TRIGGER differs from the create and alter factories only in its first
            // keyword.
            return new OraDropAnyTriggerGrant(ToAtom(drop, AST.Keyword.Drop), ToAtom(any, AST.Keyword.Any), ToAtom(trigger, AST.Keyword.Trigger));
        }
        /// <summary>
        /// AdministerTriggerGrant
        /// </summary>
        protected virtual OraAdministerDatabaseTriggerGrant CreateAdministerTriggerGrant(Token administer, Token database, Token trigger)
        {
            // The method name omits Database, but the node covers ADMINISTER DATABASE TRIGGER.
            // Administer comes from the Oracle enum, and Database takes the middle slot.
            return new OraAdministerDatabaseTriggerGrant(ToAtom(administer, Keyword.Administer), ToAtom(database, AST.Keyword.Database), ToAtom(trigger, AST.Keyword.Trigger));
        }
    }
}
#pragma warning restore CS0105, CS1591
