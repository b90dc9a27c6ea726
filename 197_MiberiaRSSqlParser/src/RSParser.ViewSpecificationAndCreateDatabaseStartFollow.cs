/*
 * Adds Redshift tokens to the recovery sets for view specifications and for CREATE DATABASE. Each
 * static property builds a new set from the ANSI or Redshift token tables, and the start and
 * follow sets list the same tokens. The overrides join each Redshift set with the base parser's
 * set through the + operator, so recovery in these statements can stop at either dialect's
 * clauses.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.RS.Sql.Ast;
using Miberia.RS.Sql.KeywordMapping;
using Miberia.Pg.Sql.Parser;

namespace Miberia.RS.Sql.Parser;

public partial class RSParser
{
    /// <summary>
    /// this partial contains overridden functionality for Create Statements
    /// </summary>
    
    
    #region CreateStatements
    #region CreateViewStatements
    #region ViewSpecification

    #region RSViewSpecification
    protected static StartSet RSViewSpecificationStart
    {
        get
        {
            StartSet.Builder builder = new StartSet.Builder();

            // BACKUP comes from the ANSI token table, and AUTO and the distribution and sort
            // keywords come from the Redshift table.
            builder.Add(Miberia.AnsiSql.Parser.Tokens._BACKUP);
            builder.Add(Tokens._AUTO);

            builder.Add(Tokens._DISTSTYLE);
            builder.Add(Tokens._DISTKEY);
            builder.Add(Tokens._SORTKEY);
            builder.Add(Tokens._COMPOUND);
            builder.Add(Tokens._INTERLEAVED);
            return builder;
        }
    }

    protected static FollowSet RSViewSpecificationFollows
    {
        get
        {
            FollowSet.Builder builder = new FollowSet.Builder();

            builder.Add(Miberia.AnsiSql.Parser.Tokens._BACKUP);
            builder.Add(Tokens._AUTO);

            builder.Add(Tokens._DISTSTYLE);
            builder.Add(Tokens._DISTKEY);
            builder.Add(Tokens._SORTKEY);
            builder.Add(Tokens._COMPOUND);
            builder.Add(Tokens._INTERLEAVED);
            return builder;
        }
    }
    #endregion RSViewSpecification

    /// <summary>
    /// The base view specification set is kept by adding it after the Redshift set, so existing
    /// view clauses still resynchronise.
    /// </summary>
    protected override StartSet ViewSpecificationStart
    {
        get
        {
            return RSViewSpecificationStart+base.ViewSpecificationStart;
        }
    }

    protected override FollowSet ViewSpecificationFollows
    {
        get
        {
            return (RSViewSpecificationFollows+base.ViewSpecificationFollows);
        }
    }
    #endregion ViewSpecification
    
    #endregion CreateViewStatements

    #region CreateDatabaseStatements

    /// <summary>
    /// COLLATE, ISOLATION and FROM_ all come from the ANSI token table, even though the set is
    /// specific to Redshift.
    /// </summary>
    protected static StartSet RSCreateDatabaseStart
    {
        get
        {
            StartSet.Builder builder = new StartSet.Builder();

            builder.Add(Miberia.AnsiSql.Parser.Tokens._COLLATE);
            builder.Add(Miberia.AnsiSql.Parser.Tokens._ISOLATION);
            builder.Add(Miberia.AnsiSql.Parser.Tokens._FROM_);
            
            return builder;
        }
    }

    protected static FollowSet RSCreateDatabaseFollows
    {
        get
        {
            FollowSet.Builder builder = new FollowSet.Builder();

            builder.Add(Miberia.AnsiSql.Parser.Tokens._COLLATE);
            builder.Add(Miberia.AnsiSql.Parser.Tokens._ISOLATION);
            builder.Add(Miberia.AnsiSql.Parser.Tokens._FROM_);

            return builder;
        }
    }

    /// <summary>
    /// The base CREATE DATABASE start tokens stay in the result, joined after the three tokens
    /// above.
    /// </summary>
    protected override StartSet CreateDatabaseStart
    {
        get
        {
            return RSCreateDatabaseStart+base.CreateDatabaseStart;
        }
    }

    /// <summary>
    /// The follow set mirrors the start set, so recovery can stop before any of these clauses as
    /// well as begin at one.
    /// </summary>
    protected override FollowSet CreateDatabaseFollows
    {
        get
        {
            return (RSCreateDatabaseFollows+base.CreateDatabaseFollows);
        }
    }

    #endregion CreateDatabaseStatements
    #endregion CreateStatements
}
