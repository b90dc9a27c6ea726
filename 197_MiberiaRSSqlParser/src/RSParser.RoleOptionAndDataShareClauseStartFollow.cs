/*
 * Defines the recovery token sets for CREATE ROLE options and for data share clauses. The role
 * option sets are overrides that put the Redshift option tokens in front of the inherited Pg sets,
 * so base options are still recognised. The data share sets are new virtual properties with no
 * base to extend. DataShareClausesRecovery bundles them with StandardNesting.
 */
using Zenletia.Common.Tools.Parser;

namespace Miberia.RS.Sql.Parser;

public partial class RSParser
{
    /// <summary>
    /// <code>
    /// CREATE ROLE role_name
    /// [ WITH name [, ...] ]
    /// 
    /// where with_option can be:
    /// 
    /// EXTERNALID external_id
    /// | SESSION TIMEOUT timeout
    /// | SYSLOG ACCESS { RESTRICTED | UNRESTRICTED }
    /// 
    /// </code>
    /// </summary>
    protected static StartSet RSRoleOptionStart
    {
        get
        {
            // The start and follow sets hold the same three tokens, so recovery can stop on the
            // next role option as well as begin at one.
            StartSet.Builder builder = new StartSet.Builder();
            builder.Add(Tokens._EXTERNALID);
            builder.Add(Miberia.AnsiSql.Parser.Tokens._SESSION);
            builder.Add(Tokens._SYSLOG);
            return builder;
        }
    }

    protected static FollowSet RSRoleOptionFollows
    {
        get
        {
            FollowSet.Builder builder = new FollowSet.Builder();
            builder.Add(Tokens._EXTERNALID);
            builder.Add(Miberia.AnsiSql.Parser.Tokens._SESSION);
            builder.Add(Tokens._SYSLOG);
            return builder;
        }
    }

    /// <summary>
    /// The + operator joins the Redshift set with the base set, so subclasses of the Pg parser keep
    /// their own role options.
    /// </summary>
    protected override StartSet RoleOptionStart {
        get {
            return RSRoleOptionStart + base.RoleOptionStart;
        }
    }

    protected override FollowSet RoleOptionFollows {
        get {
            return RSRoleOptionFollows + base.RoleOptionFollows;
        }
    }

    protected static StartSet RSDataShareClauseStart
    {
        get
        {
            StartSet.Builder builder = new StartSet.Builder();
            builder.Add(Miberia.AnsiSql.Parser.Tokens._SET);
            builder.Add(Tokens._MANAGEDBY);
            builder.Add(Tokens._PUBLICACCESSIBLE);
            return builder;
        }
    }

    /// <summary>
    /// Only a comma or a statement terminator ends a data share clause during recovery, so parsing
    /// can resume at the next clause or at the end of the statement.
    /// </summary>
    protected static FollowSet RSDataShareClauseFollows
    {
        get
        {
            FollowSet.Builder builder = new FollowSet.Builder();
            builder.Add(Miberia.AnsiSql.Parser.Tokens._COMMA);
            return builder + SemicolonSet;
        }
    }

    /// <summary>
    /// These are declared virtual here, not overridden, so a derived parser can replace the data
    /// share sets.
    /// </summary>
    protected virtual StartSet DataShareClauseStart
    {
        get
        {
            return RSDataShareClauseStart;
        }
    }

    protected virtual FollowSet DataShareClauseFollows
    {
        get
        {
            return RSDataShareClauseFollows;
        }
    }

    /// <summary>
    /// The display name and the two virtual sets above go into a new RecoverySetup on each access.
    /// </summary>
    protected RecoverySetup DataShareClausesRecovery {
        get {
            return new RecoverySetup(70, "Create DataShare clauses", DataShareClauseStart, DataShareClauseFollows, StandardNesting, false);
        }
    }
}
