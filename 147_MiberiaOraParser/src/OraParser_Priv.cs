#pragma warning disable CS0105, CS1591
using System.Collections.Immutable;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Moq;
using Zenletia.Matchine.Runtime.Coders;
using Zenletia.Matchine.Runtime.Tokenizers;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using Keyword = Miberia.Ora.Sql.Ast.Keyword;
using static Miberia.Ora.Sql.Ast.OraSqlFactory;
namespace Miberia.Ora.Parser
{
    public partial class OraParser
    {

        /// <summary>
        /// DropAnyRoleGrant
        /// </summary>
        protected virtual OraDropAnyRoleGrant CreateDropAnyRoleGrant(Token drop, Token any, Token role)
        {
            // Each token is wrapped by ToAtom together with the keyword it must stand for. The
            // atoms are passed in source order: DROP, ANY, ROLE.
            return new OraDropAnyRoleGrant(ToAtom(drop, AST.Keyword.DROP), ToAtom(any, AST.Keyword.ANY), ToAtom(role, AST.Keyword.ROLE));
        }
        /// <summary>
        /// GrantAnyRoleGrant
        /// </summary>
        protected virtual OraGrantAnyRoleGrant CreateGrantAnyRoleGrant(Token grant, Token any, Token role)
        {
            // The order is GRANT, ANY, ROLE, the same as the order of the tokens in the grant
            // text.
            return new OraGrantAnyRoleGrant(ToAtom(grant, AST.Keyword.GRANT), ToAtom(any, AST.Keyword.ANY), ToAtom(role, AST.Keyword.ROLE));
        }
        /// <summary>
        /// CreateRollbackSegmentGrant
        /// </summary>
        protected virtual OraCreateRollbackSegmentGrant CreateRollbackSegmentGrant(Token create, Token rollback, Token segment)
        {
            // SEGMENT is tagged from the Oracle-specific Keyword enum (the alias), while CREATE
            // and ROLLBACK come from the shared AST.Keyword set. Keep each token on the enum it
            // already uses, because the same name in the other enum is a different value.
            return new OraCreateRollbackSegmentGrant(ToAtom(create, AST.Keyword.CREATE), ToAtom(rollback, AST.Keyword.ROLLBACK), ToAtom(segment, Keyword.SEGMENT));
        }
        /// <summary>
        /// AlterRollbackSegmentGrant
        /// </summary>
        protected virtual OraAlterRollbackSegmentGrant CreateAlterRollbackSegmentGrant(Token alter, Token rollback, Token segment)
        {
            // Like the create form, this grant has no ANY token. The three atoms are ALTER,
            // ROLLBACK and SEGMENT.
            return new OraAlterRollbackSegmentGrant(ToAtom(alter, AST.Keyword.ALTER), ToAtom(rollback, AST.Keyword.ROLLBACK), ToAtom(segment, Keyword.SEGMENT));
        }
        /// <summary>
        /// DropRollbackSegmentGrant
        /// </summary>
        protected virtual OraDropRollbackSegmentGrant CreateDropRollbackSegmentGrant(Token drop, Token rollback, Token segment)
        {
            // DROP and ROLLBACK use AST.Keyword, and SEGMENT uses the Oracle-specific alias.
            return new OraDropRollbackSegmentGrant(ToAtom(drop, AST.Keyword.DROP), ToAtom(rollback, AST.Keyword.ROLLBACK), ToAtom(segment, Keyword.SEGMENT));
        }
        /// <summary>
        /// CreateSequenceGrant
        /// </summary>
        protected virtual OraCreateSequenceGrant CreateSequenceGrant(Token create, Token any, Token sequence)
        {
            // The method name has no Any, but the grant still takes and tags an ANY token between
            // CREATE and SEQUENCE.
            return new OraCreateSequenceGrant(ToAtom(create, AST.Keyword.CREATE), ToAtom(any, AST.Keyword.ANY), ToAtom(sequence, AST.Keyword.SEQUENCE));
        }
        /// <summary>
        /// AlterSequenceGrant
        /// </summary>
        protected virtual OraAlterSequenceGrant CreateAlterSequenceGrant(Token alter, Token any, Token sequence)
        {
            return new OraAlterSequenceGrant(ToAtom(alter, AST.Keyword.ALTER), ToAtom(any, AST.Keyword.ANY), ToAtom(sequence, AST.Keyword.SEQUENCE));
        }
        /// <summary>
        /// DropSequenceGrant
        /// </summary>
        protected virtual OraDropSequenceGrant CreateDropSequenceGrant(Token drop, Token any, Token sequence)
        {
            return new OraDropSequenceGrant(ToAtom(drop, AST.Keyword.DROP), ToAtom(any, AST.Keyword.ANY), ToAtom(sequence, AST.Keyword.SEQUENCE));
        }
        /// <summary>
        /// SelectSequenceGrant
        /// </summary>
        protected virtual OraSelectSequenceGrant CreateSelectSequenceGrant(Token select, Token any, Token sequence)
        {
            return new OraSelectSequenceGrant(ToAtom(select, AST.Keyword.SELECT), ToAtom(any, AST.Keyword.ANY), ToAtom(sequence, AST.Keyword.SEQUENCE));
        }
        /// <summary>
        /// CreateSessionGrant
        /// </summary>
        protected virtual OraCreateSessionGrant CreateSessionGrant(Token create, Token session)
        {
            // Only two tokens are taken, with no ANY, so the node has two atoms.
            return new OraCreateSessionGrant(ToAtom(create, AST.Keyword.CREATE), ToAtom(session, AST.Keyword.SESSION));
        }
        /// <summary>
        /// AlterResourceCostGrant
        /// </summary>
        protected virtual OraAlterResourceCostGrant CreateAlterResourceCostGrant(Token alter, Token resource, Token cost)
        {
            // ALTER, RESOURCE and COST are all tagged from the shared AST.Keyword set.
            return new OraAlterResourceCostGrant(ToAtom(alter, AST.Keyword.ALTER), ToAtom(resource, AST.Keyword.RESOURCE), ToAtom(cost, AST.Keyword.COST));
        }
        /// <summary>
        /// AlterSessionGrant
        /// </summary>
        protected virtual OraAlterSessionGrant CreateAlterSessionGrant(Token alter, Token session)
        {
            // This is a two-token grant, like the create-session form.
            return new OraAlterSessionGrant(ToAtom(alter, AST.Keyword.ALTER), ToAtom(session, AST.Keyword.SESSION));
        }
        /// <summary>
        /// RestrictedSessionGrant
        /// </summary>
        protected virtual OraRestrictedSessionGrant CreateRestrictedSessionGrant(Token restricted, Token session)
        {
            // RESTRICTED is taken from the Oracle-specific Keyword alias, and SESSION from the
            // shared AST.Keyword set. Switching the prefix would tag the token with the other
            // enum's value.
            return new OraRestrictedSessionGrant(ToAtom(restricted, Keyword.RESTRICTED), ToAtom(session, AST.Keyword.SESSION));
        }
        /// <summary>
        /// CreateTranslationProfileGrant
        /// </summary>
        protected virtual OraCreateSqlTranslationProfileGrant CreateTranslationProfileGrant(Token create, Token any, OraSqlTranslationProfileObject profile)
        {
            // The profile part is passed in as an already built OraSqlTranslationProfileObject,
            // not a raw token, so it gets no keyword tag here. It goes into the node unchanged,
            // after the CREATE and ANY atoms.
            return new OraCreateSqlTranslationProfileGrant(ToAtom(create, AST.Keyword.CREATE), ToAtom(any, AST.Keyword.ANY), profile);
        }
        /// <summary>
        /// AlterTranslationProfileGrant
        /// </summary>
        protected virtual OraAlterSqlTranslationProfileGrant CreateAlterTranslationProfileGrant(Token alter, Token any, OraSqlTranslationProfileObject profile)
        {
            // As with the create form, only ALTER and ANY are turned into atoms here. The profile
            // object comes from the caller and is stored as given.
            return new OraAlterSqlTranslationProfileGrant(ToAtom(alter, AST.Keyword.ALTER), ToAtom(any, AST.Keyword.ANY), profile);
        }
        /// <summary>
        /// UseTranslationProfileGrant
        /// </summary>
        protected virtual OraUseSqlTranslationProfileGrant CreateUseTranslationProfileGrant(Token use, Token any, OraSqlTranslationProfileObject profile)
        {
            // USE and ANY are tagged from the shared AST.Keyword set. The translation profile
            // object is passed through as the third child without conversion.
            return new OraUseSqlTranslationProfileGrant(ToAtom(use, AST.Keyword.USE), ToAtom(any, AST.Keyword.ANY), profile);
        }
        /// <summary>
        /// DropTranslationProfileGrant
        /// </summary>
        protected virtual OraDropSqlTranslationProfileGrant CreateDropTranslationProfileGrant(Token drop, Token any, OraSqlTranslationProfileObject profile)
        {
            // DROP and ANY become atoms, and the caller's profile object is passed through
            // unchanged. This matches the other three translation-profile grants.
            return new OraDropSqlTranslationProfileGrant(ToAtom(drop, AST.Keyword.DROP), ToAtom(any, AST.Keyword.ANY), profile);
        }
        /// <summary>
        /// TranslateSqlGrant
        /// </summary>
        protected virtual OraTranslateSqlGrant CreateTranslateSqlGrant(Token translate, Token any, Token sql)
        {
            // The third token is tagged SQL. It is a token, not a profile object.
            return new OraTranslateSqlGrant(ToAtom(translate, AST.Keyword.TRANSLATE), ToAtom(any, AST.Keyword.ANY), ToAtom(sql, AST.Keyword.SQL));
        }
        /// <summary>
        /// CreateSynonymGrant
        /// </summary>
        protected virtual OraCreateSynonymGrant CreateSynonymGrant(Token create, Token any, Token synonym)
        {
            return new OraCreateSynonymGrant(ToAtom(create, AST.Keyword.CREATE), ToAtom(any, AST.Keyword.ANY), ToAtom(synonym, AST.Keyword.SYNONYM));
        }
        /// <summary>
        /// DropSynonymGrant
        /// </summary>
        protected virtual OraDropSynonymGrant CreateDropSynonymGrant(Token drop, Token any, Token synonym)
        {
            return new OraDropSynonymGrant(ToAtom(drop, AST.Keyword.DROP), ToAtom(any, AST.Keyword.ANY), ToAtom(synonym, AST.Keyword.SYNONYM));
        }
        /// <summary>
        /// CreatePublicSynonymGrant
        /// </summary>
        protected virtual OraCreatePublicSynonymGrant CreatePublicSynonymGrant(Token create, Token public_, Token synonym)
        {
            // The parameter is named public_ because public is a C# keyword. The middle token here
            // is PUBLIC, not ANY.
            return new OraCreatePublicSynonymGrant(ToAtom(create, AST.Keyword.CREATE), ToAtom(public_, AST.Keyword.PUBLIC), ToAtom(synonym, AST.Keyword.SYNONYM));
        }
        /// <summary>
        /// DropPublicSynonymGrant
        /// </summary>
        protected virtual OraDropPublicSynonymGrant CreateDropPublicSynonymGrant(Token drop, Token public_, Token synonym)
        {
            // As in the create form, the middle token is tagged PUBLIC.
            return new OraDropPublicSynonymGrant(ToAtom(drop, AST.Keyword.DROP), ToAtom(public_, AST.Keyword.PUBLIC), ToAtom(synonym, AST.Keyword.SYNONYM));
        }
        /// <summary>
        /// CreateAnyTableGrant
        /// </summary>
        protected virtual OraCreateAnyTableGrant CreateAnyTableGrant(Token create, Token any, Token table)
        {
            // The method name leaves out Create because the class already has a
            // CreateTableGrant-style prefix pattern. The tokens are CREATE, ANY, TABLE.
            return new OraCreateAnyTableGrant(ToAtom(create, AST.Keyword.CREATE), ToAtom(any, AST.Keyword.ANY), ToAtom(table, AST.Keyword.TABLE));
        }
        /// <summary>
        /// AlterAnyTableGrant
        /// </summary>
        protected virtual OraAlterAnyTableGrant CreateAlterAnyTableGrant(Token alter, Token any, Token table)
        {
            return new OraAlterAnyTableGrant(ToAtom(alter, AST.Keyword.ALTER), ToAtom(any, AST.Keyword.ANY), ToAtom(table, AST.Keyword.TABLE));
        }
        /// <summary>
        /// BackupAnyTableGrant
        /// </summary>
        protected virtual OraBackupAnyTableGrant CreateBackupAnyTableGrant(Token backup, Token any, Token table)
        {
            return new OraBackupAnyTableGrant(ToAtom(backup, AST.Keyword.BACKUP), ToAtom(any, AST.Keyword.ANY), ToAtom(table, AST.Keyword.TABLE));
        }
        /// <summary>
        /// DeleteAnyTableGrant
        /// </summary>
        protected virtual OraDeleteAnyTableGrant CreateDeleteAnyTableGrant(Token delete, Token any, Token table)
        {
            return new OraDeleteAnyTableGrant(ToAtom(delete, AST.Keyword.DELETE), ToAtom(any, AST.Keyword.ANY), ToAtom(table, AST.Keyword.TABLE));
        }
        /// <summary>
        /// DropAnyTableGrant
        /// </summary>
        protected virtual OraDropAnyTableGrant CreateDropAnyTableGrant(Token drop, Token any, Token table)
        {
            return new OraDropAnyTableGrant(ToAtom(drop, AST.Keyword.DROP), ToAtom(any, AST.Keyword.ANY), ToAtom(table, AST.Keyword.TABLE));
        }
        /// <summary>
        /// InsertAnyTableGrant
        /// </summary>
        protected virtual OraInsertAnyTableGrant CreateInsertAnyTableGrant(Token insert, Token any, Token table)
        {
            return new OraInsertAnyTableGrant(ToAtom(insert, AST.Keyword.INSERT), ToAtom(any, AST.Keyword.ANY), ToAtom(table, AST.Keyword.TABLE));
        }
        /// <summary>
        /// LockAnyTableGrant
        /// </summary>
        protected virtual OraLockAnyTableGrant CreateLockAnyTableGrant(Token lock_, Token any, Token table)
        {
            // The parameter is named lock_ because lock is a C# keyword. The LOCK tag comes from
            // the Oracle-specific Keyword alias, not from AST.Keyword.
            return new OraLockAnyTableGrant(ToAtom(lock_, Keyword.LOCK), ToAtom(any, AST.Keyword.ANY), ToAtom(table, AST.Keyword.TABLE));
        }
        /// <summary>
        /// ReadAnyTableGrant
        /// </summary>
        protected virtual OraReadAnyTableGrant CreateReadAnyTableGrant(Token read, Token any, Token table)
        {
            return new OraReadAnyTableGrant(ToAtom(read, AST.Keyword.READ), ToAtom(any, AST.Keyword.ANY), ToAtom(table, AST.Keyword.TABLE));
        }
        /// <summary>
        /// SelectAnyTableGrant
        /// </summary>
        protected virtual OraSelectAnyTableGrant CreateSelectAnyTableGrant(Token select, Token any, Token table)
        {
            return new OraSelectAnyTableGrant(ToAtom(select, AST.Keyword.SELECT), ToAtom(any, AST.Keyword.ANY), ToAtom(table, AST.Keyword.TABLE));
        }
        /// <summary>
        /// UpdateAnyTableGrant
        /// </summary>
        protected virtual OraUpdateAnyTableGrant CreateUpdateAnyTableGrant(Token update, Token any, Token table)
        {
            return new OraUpdateAnyTableGrant(ToAtom(update, AST.Keyword.UPDATE), ToAtom(any, AST.Keyword.ANY), ToAtom(table, AST.Keyword.TABLE));
        }
        /// <summary>
        /// RedefineAnyTableGrant
        /// </summary>
        protected virtual OraRedefineAnyTableGrant CreateRedefineAnyTableGrant(Token redefine, Token any, Token table)
        {
            // REDEFINE is tagged from the Oracle-specific Keyword alias. ANY and TABLE use the
            // shared AST.Keyword set, like the other table grants.
            return new OraRedefineAnyTableGrant(ToAtom(redefine, Keyword.REDEFINE), ToAtom(any, AST.Keyword.ANY), ToAtom(table, AST.Keyword.TABLE));
        }
        /// <summary>
        /// CreateTablespaceGrant
        /// </summary>
        protected virtual OraCreateTablespaceGrant CreateTablespaceGrant(Token create, Token tablespace)
        {
            // Tablespace grants take no ANY token, so each node has two atoms.
            return new OraCreateTablespaceGrant(ToAtom(create, AST.Keyword.CREATE), ToAtom(tablespace, AST.Keyword.TABLESPACE));
        }
        /// <summary>
        /// AlterTablespaceGrant
        /// </summary>
        protected virtual OraAlterTablespaceGrant CreateAlterTablespaceGrant(Token alter, Token tablespace)
        {
            return new OraAlterTablespaceGrant(ToAtom(alter, AST.Keyword.ALTER), ToAtom(tablespace, AST.Keyword.TABLESPACE));
        }
        /// <summary>
        /// DropTablespaceGrant
        /// </summary>
        protected virtual OraDropTablespaceGrant CreateDropTablespaceGrant(Token drop, Token tablespace)
        {
            return new OraDropTablespaceGrant(ToAtom(drop, AST.Keyword.DROP), ToAtom(tablespace, AST.Keyword.TABLESPACE));
        }
        /// <summary>
        /// ManageTablespaceGrant
        /// </summary>
        protected virtual OraManageTablespaceGrant CreateManageTablespaceGrant(Token manage, Token tablespace)
        {
            // MANAGE comes from the Oracle-specific Keyword alias. TABLESPACE comes from
            // AST.Keyword.
            return new OraManageTablespaceGrant(ToAtom(manage, Keyword.MANAGE), ToAtom(tablespace, AST.Keyword.TABLESPACE));
        }
        /// <summary>
        /// UnlimitedTablespaceGrant
        /// </summary>
        protected virtual OraUnlimitedTablespaceGrant CreateUnlimitedTablespaceGrant(Token unlimited, Token tablespace)
        {
            // UNLIMITED is an Oracle-specific Keyword value. This grant has only two tokens and no
            // ANY.
            return new OraUnlimitedTablespaceGrant(ToAtom(unlimited, Keyword.UNLIMITED), ToAtom(tablespace, AST.Keyword.TABLESPACE));
        }
        /// <summary>
        /// CreateAnyTriggerGrant
        /// </summary>
        protected virtual OraCreateAnyTriggerGrant CreateAnyTriggerGrant(Token create, Token any, Token trigger)
        {
            // The node gets the atoms CREATE, ANY and TRIGGER, in source order.
            return new OraCreateAnyTriggerGrant(ToAtom(create, AST.Keyword.CREATE), ToAtom(any, AST.Keyword.ANY), ToAtom(trigger, AST.Keyword.TRIGGER));
        }
        /// <summary>
        /// AlterAnyTriggerGrant
        /// </summary>
        protected virtual OraAlterAnyTriggerGrant CreateAlterAnyTriggerGrant(Token alter, Token any, Token trigger)
        {
            return new OraAlterAnyTriggerGrant(ToAtom(alter, AST.Keyword.ALTER), ToAtom(any, AST.Keyword.ANY), ToAtom(trigger, AST.Keyword.TRIGGER));
        }
        /// <summary>
        /// DropAnyTriggerGrant
        /// </summary>
        protected virtual OraDropAnyTriggerGrant CreateDropAnyTriggerGrant(Token drop, Token any, Token trigger)
        {
            return new OraDropAnyTriggerGrant(ToAtom(drop, AST.Keyword.DROP), ToAtom(any, AST.Keyword.ANY), ToAtom(trigger, AST.Keyword.TRIGGER));
        }
        /// <summary>
        /// AdministerTriggerGrant
        /// </summary>
        protected virtual OraAdministerDatabaseTriggerGrant CreateAdministerTriggerGrant(Token administer, Token database, Token trigger)
        {
            // ADMINISTER is tagged from the Oracle-specific Keyword alias. The middle token is
            // DATABASE rather than ANY, which is why the node type is
            // OraAdministerDatabaseTriggerGrant even though the method name leaves out Database.
            return new OraAdministerDatabaseTriggerGrant(ToAtom(administer, Keyword.ADMINISTER), ToAtom(database, AST.Keyword.DATABASE), ToAtom(trigger, AST.Keyword.TRIGGER));
        }
    }
}
#pragma warning restore CS0105, CS1591
