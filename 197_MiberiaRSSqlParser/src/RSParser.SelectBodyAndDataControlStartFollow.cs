/*
 * Adds Redshift tokens to the inherited recovery sets for select bodies and data control
 * statements. The select body gains LIMIT and OFFSET, and data control statements gain FOR. In
 * each pair the start and follow sets hold the same tokens. The overrides join each Redshift set
 * with the base set using the + operator.
 */
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;

namespace Miberia.RS.Sql.Parser;

public partial class RSParser
{
    protected static StartSet RSSelectBodyStart
    {
        get
        {
            StartSet.Builder builder = new StartSet.Builder();
            builder.Add(Miberia.AnsiSql.Parser.Tokens._LIMIT);
            builder.Add(Miberia.AnsiSql.Parser.Tokens._OFFSET);
            return builder;
        }
    }

    protected static FollowSet RSSelectBodyFollows
    {
        get
        {
            FollowSet.Builder builder = new FollowSet.Builder();
            builder.Add(Miberia.AnsiSql.Parser.Tokens._LIMIT);
            builder.Add(Miberia.AnsiSql.Parser.Tokens._OFFSET);
            return builder;
        }
    }



    protected static StartSet RSDataControlStatementStart
    {
        get
        {
            StartSet.Builder builder = new StartSet.Builder();
            builder.Add(Miberia.AnsiSql.Parser.Tokens._FOR);
            return builder;
        }
    }

    protected static FollowSet RSDataControlStatementFollows
    {
        get
        {
            FollowSet.Builder builder = new FollowSet.Builder();
            builder.Add(Miberia.AnsiSql.Parser.Tokens._FOR);
            return builder;
        }
    }
    

    /// <summary>
    /// Joining the base set, rather than replacing it, keeps the clauses that the Pg parser already
    /// recovers on.
    /// </summary>
    protected override StartSet SelectBodyStart {
        get {
            return RSSelectBodyStart + base.SelectBodyStart;
        }
    }

    protected override FollowSet SelectBodyFollows {
        get {
            return RSSelectBodyFollows + base.SelectBodyFollows;
        }
    }

    /// <summary>
    /// FOR is added to both the start and follow sets of data control statements, so recovery can
    /// begin or stop on it.
    /// </summary>
    protected override StartSet DataControlStatementStart {
        get {
            return RSDataControlStatementStart + base.DataControlStatementStart;
        }
    }

    protected override FollowSet DataControlStatementFollows {
        get {
            return RSDataControlStatementFollows + base.DataControlStatementFollows;
        }
    }
}
