/*
 * Extends the shared SQL parser with Hive rules: a GLOBAL start option, extra binary operators at
 * the multiplicative level, SET/UNSET table properties and the LOAD DATA statement. Each rule is a
 * chain of && steps that reads tokens from the fragment's cursor, matches them against token
 * kinds, and runs sub-rules on fragments created between Save and Sync/Commit. The first chain
 * whose steps all succeed builds its node through a Create or To factory. When none succeeds, the
 * overrides defer to the SqlParser base rule, while the Hive-only rules return null.
 */
namespace Miberia.Hv.Sql.Parser;

using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser.KeywordMapping;
using Miberia.Hv.Sql.Ast;
using static Miberia.AnsiSql.Parser.SqlParser;
using static Miberia.AnsiSql.Parser.Tokens;
using SqlParser = Miberia.AnsiSql.Parser.SqlParser;

public partial class HvParser : SqlParser
{
    /// <summary>
    /// Checks for a single GLOBAL token before the base start options are tried.
    /// </summary>
    protected override SqlStartOption StartOption(in Fragment<Token> s)
    {
        // SyncParent is the last step, so it runs only once the token has matched GLOBAL.
        if (s is { c: var c } && c.MoveNext() && c.Value is { } globalToken && globalToken.MλMatch(Miberia.AnsiSql.Parser.Tokens._GLOBAL, this, default(RObjectType)) && c.SyncParent())
        {
            return CreateGlobalStartOption(globalToken);
        }

        // Both non-GLOBAL input and a GLOBAL match whose SyncParent call returns false end here,
        // with the base rule given the same fragment s.
        return base.StartOption(in s);
    }


    /// <summary>
    /// Tries six Hive operators after the already parsed left operand l, in a fixed order: DIV,
    /// CIRCUMFLEX, DOUBLEEQUAL, HVEQUAL, REGEXP, PERC. Each right operand is parsed by Expression,
    /// and the first operator whose right side parses yields the node. For example, with l for a
    /// and the tokens DIV b remaining, the first chain matches DIV, parses b and returns
    /// CreateIntegerDivision(l, DIV token, b).
    /// </summary>
    protected override SqlExpr MultiplicativeExpression(SqlExpr l, in Fragment<Token> s)
    {
        // If IsFail() is true for the right operand, the chain stops before Sync and Commit, and
        // the next operator's chain is tried.
        if (s is { c: var c } && c.MoveNext() && c.Value is { } divToken && divToken.MλMatch(Tokens._DIV, this, default(RObjectType)) && c.Save() && Expression(c.CreateFragment()) is var divResult && !divResult.IsFail() && c.Sync() && c.Commit())
        {
            return CreateIntegerDivision(l, divToken, divResult);
        }

        if (s is { c: var c2 } && c2.MoveNext() && c2.Value is { } circumflexToken && circumflexToken.MλMatch(Miberia.AnsiSql.Parser.Tokens._CIRCUMFLEX, this, default(RObjectType)) && c2.Save() && Expression(c2.CreateFragment()) is var circumflexResult && !circumflexResult.IsFail() && c2.Sync() && c2.Commit())
        {
            return CreateBitwiseExpr(l, circumflexToken, circumflexResult);
        }

        if (s is { c: var c3 } && c3.MoveNext() && c3.Value is { } doubleEqualToken && doubleEqualToken.MλMatch(Tokens._DOUBLEEQUAL, this, default(RObjectType)) && c3.Save() && Expression(c3.CreateFragment()) is var doubleEqualResult && !doubleEqualResult.IsFail() && c3.Sync() && c3.Commit())
        {
            return CreateDoubleEqualExpr(l, doubleEqualToken, doubleEqualResult);
        }

        if (s is { c: var c4 } && c4.MoveNext() && c4.Value is { } hvEqualToken && hvEqualToken.MλMatch(Tokens._HVEQUAL, this, default(RObjectType)) && c4.Save() && Expression(c4.CreateFragment()) is var hvEqualResult && !hvEqualResult.IsFail() && c4.Sync() && c4.Commit())
        {
            return CreateHvEquals(l, hvEqualToken, hvEqualResult);
        }

        if (s is { c: var c5 } && c5.MoveNext() && c5.Value is { } regexpToken && regexpToken.MλMatch(Tokens._REGEXP, this, default(RObjectType)) && c5.Save() && Expression(c5.CreateFragment()) is var regexpResult && !regexpResult.IsFail() && c5.Sync() && c5.Commit())
        {
            return CreateRegexpExpr(l, regexpToken, regexpResult);
        }

        if (s is { c: var c6 } && c6.MoveNext() && c6.Value is { } percToken && percToken.MλMatch(Miberia.AnsiSql.Parser.Tokens._PERC, this, default(RObjectType)) && c6.Save() && Expression(c6.CreateFragment()) is var percResult && !percResult.IsFail() && c6.Sync() && c6.Commit())
        {
            return CreateRemainderExpr(l, percToken, percResult);
        }

        // Reached when none of the six operators is followed by a right operand that parses; the
        // base parser then continues with the same l and s.
        return base.MultiplicativeExpression(l, in s);
    }


    /// <summary>
    /// This function parses a specific part `SetTableProperties` of hive alter
    /// statements.
    /// </summary>
    /// <param name="s">The fragment of tokens that is being analyzed.</param>
    /// <returns>
    /// An <see cref="HvSetTableProperties"/> tree, or <c>null</c> if the token
    /// fragment couldn't match this grammatical construction.
    /// </returns>
    protected virtual HvSetTableProperties SetTableProperties(in Fragment<Token> s)
    {
        // Both parts are required and run in order. TableProperties runs only after the keyword
        // has succeeded and been committed.
        if (s is { c: var c }
        && c.Save()
        && SetUnsetKeyword(c.CreateFragment()) is var keywordResult
        && !keywordResult.IsFail()
        && c.Sync()
        && c.Commit()
        && c.Save()
        && TableProperties(c.CreateFragment()) is var propertiesResult
        && !propertiesResult.IsFail()
        && c.Sync()
        && c.Commit())
        {
            return CreateSetTableProperties(keywordResult, propertiesResult);
        }

        // A missing keyword or a failed property list ends here, so no partial node is built.
        return null;
    }

    /// <summary>
    /// This function parses specific differentiation between the set and
    /// unset keywords.
    /// </summary>
    /// <param name="s">The fragment of tokens that is being analyzed.</param>
    /// <returns>
    /// A <see cref="HvSetUnsetKeyword"/> leaf node, or <c>null</c> if the
    /// token fragment couldn't match this grammatical construction.
    /// </returns>
    protected virtual HvSetUnsetKeyword SetUnsetKeyword(in Fragment<Token> s)
    {
        // SET is tested before UNSET. Both are single-token matches that end with SyncParent.
        if (s is { c: var c } && c.MoveNext() && c.Value is { } setToken && setToken.MλMatch(Miberia.AnsiSql.Parser.Tokens._SET, this, default(RObjectType)) && c.SyncParent())
        {
            return ToSetUnsetKeyword(setToken);
        }

        if (s is { c: var c2 } && c2.MoveNext() && c2.Value is { } unsetToken && unsetToken.MλMatch(Tokens._UNSET, this, default(RObjectType)) && c2.SyncParent())
        {
            // Both keywords go to the same factory. It receives the matched token itself, which is
            // the only thing that tells SET from UNSET here.
            return ToSetUnsetKeyword(unsetToken);
        }

        // Any token other than SET or UNSET gives null, and SetTableProperties then fails as well.
        return null;
    }

    /// <summary>
    /// This function parses `load` syntax of the Hive version of SqlParser
    /// </summary>
    /// <param name="s">The fragment of tokens that is being analyzed.</param>
    /// <returns>
    /// A <see cref="HvLoadData"/> tree, or <c>null</c> if the token fragment
    /// couldn't match this grammatical construction.
    /// </returns>
    protected virtual HvLoadData LoadData(in Fragment<Token> s)
    {
        // Four alternatives cover the two optional keywords, LOCAL after DATA and OVERWRITE after
        // the path. They are ordered from most to fewest tokens: both keywords, LOCAL only,
        // OVERWRITE only, neither. The path is any Expression, and the target is a Name.
        if (s is { c: var c }
        && c.MoveNext() && c.Value is { } load && load.MλMatch(Tokens._LOAD, this, default(RObjectType))
        && c.MoveNext() && c.Value is { } data && data.MλMatch(Miberia.AnsiSql.Parser.Tokens._DATA, this, default(RObjectType))
        && c.MoveNext() && c.Value is { } local && local.MλMatch(Miberia.AnsiSql.Parser.Tokens._LOCAL, this, default(RObjectType))
        && c.MoveNext() && c.Value is { } inpath && inpath.MλMatch(Tokens._INPATH, this, default(RObjectType))
        && c.Save() && Expression(c.CreateFragment()) is var pathResult && !pathResult.IsFail() && c.Sync() && c.Commit()
        && c.MoveNext() && c.Value is { } overwrite && overwrite.MλMatch(Miberia.AnsiSql.Parser.Tokens._OVERWRITE, this, default(RObjectType))
        && c.MoveNext() && c.Value is { } into && into.MλMatch(Miberia.AnsiSql.Parser.Tokens._INTO, this, default(RObjectType))
        && c.MoveNext() && c.Value is { } table && table.MλMatch(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(RObjectType))
        && c.Save() && Name(c.CreateFragment()) is var nameResult && !nameResult.IsFail() && c.Sync() && c.Commit())
        {
            return CreateLoadData(load, data, local, inpath, pathResult, overwrite, into, table, nameResult);
        }

        // LOCAL without OVERWRITE, so INTO follows the path directly.
        if (s is { c: var c2 }
        && c2.MoveNext() && c2.Value is { } load2 && load2.MλMatch(Tokens._LOAD, this, default(RObjectType))
        && c2.MoveNext() && c2.Value is { } data2 && data2.MλMatch(Miberia.AnsiSql.Parser.Tokens._DATA, this, default(RObjectType))
        && c2.MoveNext() && c2.Value is { } local2 && local2.MλMatch(Miberia.AnsiSql.Parser.Tokens._LOCAL, this, default(RObjectType))
        && c2.MoveNext() && c2.Value is { } inpath2 && inpath2.MλMatch(Tokens._INPATH, this, default(RObjectType))
        && c2.Save() && Expression(c2.CreateFragment()) is var pathResult2 && !pathResult2.IsFail() && c2.Sync() && c2.Commit()
        && c2.MoveNext() && c2.Value is { } into2 && into2.MλMatch(Miberia.AnsiSql.Parser.Tokens._INTO, this, default(RObjectType))
        && c2.MoveNext() && c2.Value is { } table2 && table2.MλMatch(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(RObjectType))
        && c2.Save() && Name(c2.CreateFragment()) is var nameResult2 && !nameResult2.IsFail() && c2.Sync() && c2.Commit())
        {
            // The missing OVERWRITE is passed as null, in the same slot the full form fills.
            return CreateLoadData(load2, data2, local2, inpath2, pathResult2, null, into2, table2, nameResult2);
        }

        // OVERWRITE without LOCAL, so INPATH follows DATA directly.
        if (s is { c: var c3 }
        && c3.MoveNext() && c3.Value is { } load3 && load3.MλMatch(Tokens._LOAD, this, default(RObjectType))
        && c3.MoveNext() && c3.Value is { } data3 && data3.MλMatch(Miberia.AnsiSql.Parser.Tokens._DATA, this, default(RObjectType))
        && c3.MoveNext() && c3.Value is { } inpath3 && inpath3.MλMatch(Tokens._INPATH, this, default(RObjectType))
        && c3.Save() && Expression(c3.CreateFragment()) is var pathResult3 && !pathResult3.IsFail() && c3.Sync() && c3.Commit()
        && c3.MoveNext() && c3.Value is { } overwrite3 && overwrite3.MλMatch(Miberia.AnsiSql.Parser.Tokens._OVERWRITE, this, default(RObjectType))
        && c3.MoveNext() && c3.Value is { } into3 && into3.MλMatch(Miberia.AnsiSql.Parser.Tokens._INTO, this, default(RObjectType))
        && c3.MoveNext() && c3.Value is { } table3 && table3.MλMatch(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(RObjectType))
        && c3.Save() && Name(c3.CreateFragment()) is var nameResult3 && !nameResult3.IsFail() && c3.Sync() && c3.Commit())
        {
            return CreateLoadData(load3, data3, null, inpath3, pathResult3, overwrite3, into3, table3, nameResult3);
        }

        // The shortest form. For LOAD DATA INPATH p INTO TABLE t, the first two alternatives fail
        // at the third token (LOCAL expected, INPATH found), the third fails after the path
        // (OVERWRITE expected, INTO found), and this one matches.
        if (s is { c: var c4 }
        && c4.MoveNext() && c4.Value is { } load4 && load4.MλMatch(Tokens._LOAD, this, default(RObjectType))
        && c4.MoveNext() && c4.Value is { } data4 && data4.MλMatch(Miberia.AnsiSql.Parser.Tokens._DATA, this, default(RObjectType))
        && c4.MoveNext() && c4.Value is { } inpath4 && inpath4.MλMatch(Tokens._INPATH, this, default(RObjectType))
        && c4.Save() && Expression(c4.CreateFragment()) is var pathResult4 && !pathResult4.IsFail() && c4.Sync() && c4.Commit()
        && c4.MoveNext() && c4.Value is { } into4 && into4.MλMatch(Miberia.AnsiSql.Parser.Tokens._INTO, this, default(RObjectType))
        && c4.MoveNext() && c4.Value is { } table4 && table4.MλMatch(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(RObjectType))
        && c4.Save() && Name(c4.CreateFragment()) is var nameResult4 && !nameResult4.IsFail() && c4.Sync() && c4.Commit())
        {
            // Both optional keywords are passed as null.
            return CreateLoadData(load4, data4, null, inpath4, pathResult4, null, into4, table4, nameResult4);
        }

        // Input that does not fit any of the four token orders, or whose path or table name fails
        // to parse, yields null.
        return null;
    }
}
