/*
 * Builds the recovery sets for table options in CREATE TABLE and adds extra tokens to the recovery
 * set used after trailing optional clauses. The Redshift table option sets mix ANSI, Pg and
 * Redshift token tables, and their start and follow sets list the same eleven tokens. Each
 * override adds the inherited set after the Redshift one, so options the base parser handles keep
 * working.
 */
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.RS.Sql.Ast;
using Miberia.RS.Sql.KeywordMapping;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.Parser;

namespace Miberia.RS.Sql.Parser;

public partial class RSParser
{
    /// <summary>
    ///     this partial contains overridden functionality for Data Types
    /// </summary>
    #region TableColumnsRegion

    #region TableOptionsRegion

    protected static StartSet RSTableOptionsStart
    {
        get
        {
            StartSet.Builder builder = new StartSet.Builder();

            // BACKUP comes from the ANSI token table, while the distribution, sort, encoding and
            // partition attributes come from the Redshift table.
            builder.Add(Miberia.AnsiSql.Parser.Tokens._BACKUP);

            // Table attributes
            builder.Add(Tokens._DISTSTYLE);
            builder.Add(Tokens._DISTKEY);
            builder.Add(Tokens._SORTKEY);
            builder.Add(Tokens._COMPOUND);
            builder.Add(Tokens._ENCODE);
            builder.Add(Tokens._PARTITIONED);
            
            
            // These four tokens come from the Pg and ANSI tables and are kept in the same set as
            // the Redshift attributes, so recovery treats all of them as table options.
            builder.Add(Miberia.Pg.Sql.Parser.Tokens._STORED);
            builder.Add(Miberia.AnsiSql.Parser.Tokens._ROW);
            builder.Add(Miberia.AnsiSql.Parser.Tokens._LOCATION);
            builder.Add(Miberia.AnsiSql.Parser.Tokens._TABLE);
            
            return builder;
        }
    }

    protected static FollowSet RSTableOptionsFollows
    {
        get
        {
            FollowSet.Builder builder = new FollowSet.Builder();

            builder.Add(Miberia.AnsiSql.Parser.Tokens._BACKUP);
            builder.Add(Tokens._DISTSTYLE);
            builder.Add(Tokens._DISTKEY);
            builder.Add(Tokens._SORTKEY);
            builder.Add(Tokens._COMPOUND);
            builder.Add(Tokens._ENCODE);
            builder.Add(Tokens._PARTITIONED);
            builder.Add(Miberia.Pg.Sql.Parser.Tokens._STORED);
            builder.Add(Miberia.AnsiSql.Parser.Tokens._ROW);
            builder.Add(Miberia.AnsiSql.Parser.Tokens._LOCATION);
            
            builder.Add(Miberia.AnsiSql.Parser.Tokens._TABLE);
            
            
            return builder;
        }
    }

    /// <summary>
    /// BINDING, RESET, SHOW and UNLOAD form a follow set that exists only so it can be added to
    /// OptionalsLastRecovery below.
    /// </summary>
    protected static FollowSet RSInitializerTokens
    {
        get
        {
            FollowSet.Builder builder = new FollowSet.Builder();
            builder.Add(Tokens._BINDING);
            builder.Add(Miberia.Pg.Sql.Parser.Tokens._RESET);
            builder.Add(Miberia.AnsiSql.Parser.Tokens._SHOW);
            builder.Add(Tokens._UNLOAD);
            return builder;
        }
    }

    /// <summary>
    /// Recovery after the last optional clause can now also stop at these four tokens, as well as
    /// at whatever the base set already holds.
    /// </summary>
    protected override FollowSet OptionalsLastRecovery
    {
        get
        {
            return RSInitializerTokens + base.OptionalsLastRecovery;
        }
    }

    /// <summary>
    /// The Redshift set is joined with the base set, so table options inherited from the Pg parser
    /// stay recognised.
    /// </summary>
    protected override StartSet TableOptionsStart
    {
        get
        {
            return RSTableOptionsStart+base.TableOptionsStart;
        }
    }

    protected override FollowSet TableOptionsFollows
    {
        get
        {
            return (RSTableOptionsFollows+base.TableOptionsFollows);
        }
    }

    #endregion TableOptionsRegion
    
    #endregion TableColumnsRegion
}
