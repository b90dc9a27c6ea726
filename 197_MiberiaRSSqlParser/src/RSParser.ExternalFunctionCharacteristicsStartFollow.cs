/*
 * Builds the error-recovery sets for the clause that lists external-function characteristics. The
 * start set holds every token that can open a characteristic, taken from the ANSI, Pg and Redshift
 * token tables. The follow set repeats those tokens and adds SemicolonSet and SqlTloInitializer,
 * so resynchronisation can stop at the next characteristic, at the end of the statement or at a
 * following top-level statement. The recovery property joins both sets with StandardNesting. Each
 * getter builds new sets on every access.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.RS.Sql.Ast;
using Miberia.RS.Sql.KeywordMapping;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.Parser;

namespace Miberia.RS.Sql.Parser;

public partial class RSParser
{
    #region FunctionDeclarationRegion

    /// <summary>
    /// <code>
    /// &lt;external function characteristics>
    ///    ::= [ VOLATILE | STABLE]
    ///     |  IMMUTABLE 
    ///     |  LAMBDA '&lt;endpoint url>'
    ///     |  [IAM_ROLE  { DEFAULT | ' iam_role_arn '}]
    ///     |  [ RETRY_TIMEOUT milliseconds ] 
    ///     |  [ MAX_BATCH_ROWS count ] 
    ///     |  [ MAX_BATCH_SIZE KB ] 
    ///     |  SAGEMAKER '&lt;endpoint name>'[ RETURN CURSOR] 
    /// </code>
    /// </summary>

    protected static StartSet ExternalFunctionCharacteristicsStart
    {
        get
        {
                // A new builder is filled on every read, so callers never share one mutable set.
                StartSet.Builder builder = new StartSet.Builder();
                builder.Add(Miberia.AnsiSql.Parser.Tokens._VOLATILE);
                builder.Add(Miberia.Pg.Sql.Parser.Tokens._STABLE);
                builder.Add(Miberia.Pg.Sql.Parser.Tokens._IMMUTABLE);
                builder.Add(Tokens._LAMBDA);
                builder.Add(Tokens._IAM_ROLE);
                builder.Add(Tokens._RETRY_TIMEOUT);
                builder.Add(Tokens._MAX_BATCH_ROWS);
                builder.Add(Tokens._MAX_BATCH_SIZE);
                builder.Add(Tokens._SAGEMAKER);
                builder.Add(Miberia.AnsiSql.Parser.Tokens._RETURNS);
                return builder;
        }
    }
    
    protected static FollowSet ExternalFunctionCharacteristicsFollows
    {
        get
        {
            FollowSet.Builder builder = new FollowSet.Builder();
            builder.Add(Miberia.AnsiSql.Parser.Tokens._VOLATILE);
            builder.Add(Miberia.Pg.Sql.Parser.Tokens._STABLE);
            builder.Add(Miberia.Pg.Sql.Parser.Tokens._IMMUTABLE);
            builder.Add(Tokens._LAMBDA);
            builder.Add(Tokens._IAM_ROLE);
            builder.Add(Tokens._RETRY_TIMEOUT);
            builder.Add(Tokens._MAX_BATCH_ROWS);
            builder.Add(Tokens._MAX_BATCH_SIZE);
            builder.Add(Tokens._SAGEMAKER);
            builder.Add(Miberia.AnsiSql.Parser.Tokens._RETURNS);
            // The builder is cast to FollowSet so that the + operator joins the statement
            // terminators and top-level initializers onto the characteristic tokens.
            return (FollowSet) builder + SemicolonSet + SqlTloInitializer;
        }
    }

    

    protected Zenletia.Common.Tools.Parser.RecoverySetup ExternalFunctionCharacteristicsRecovery {
        get {
            // The recovery setup is built again on each access, with the display name and the two
            // sets above passed to RecoverySetup.
            return new RecoverySetup(69, "External Function Characteristics", ExternalFunctionCharacteristicsStart, ExternalFunctionCharacteristicsFollows, StandardNesting, false);
        }
    }

    #endregion FunctionDeclarationRegion
}
