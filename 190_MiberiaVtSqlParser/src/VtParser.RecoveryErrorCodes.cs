using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Miberia.Vt.Sql.Parser;

public partial class VtParser
{
    private static readonly HashSet<int> NotIdents = new HashSet<int>() { Tokens._FOR, Tokens._TIMESERIES };
    private static HashSet<int> NamesValidation = new HashSet<int>() {Tokens._GROUPED, Tokens._ENCODED, Tokens._LIMIT, Tokens._LEFT,Tokens._SEGMENTED,Tokens._UNSEGMENTED,Tokens._ENCODED};
    /// <summary>
    /// Tokens that can begin a statement; recovery can use them to find where the next statement
    /// starts.
    /// </summary>
    private static StartSet StatementStart = new StartSet.Builder()
    {		Tokens._ALLOCATE,
		Tokens._ALTER,
		Tokens._BEGIN,
		Tokens._CALL,
		Tokens._CASE,
		Tokens._CLOSE,
		Tokens._COLLECT,
		Tokens._COMMA,
		Tokens._CREATE,
		Tokens._DEALLOCATE,
		Tokens._DECLARE,
		Tokens._DELETE,
		Tokens._DROP,
		Tokens._EXEC,
		Tokens._EXECUTE,
		Tokens._FETCH,
		Tokens._FOR,
		Tokens._FROM_,
		Tokens._IDENT,
		Tokens._IF_,
		Tokens._INSERT,
		Tokens._LOOP,
		Tokens._MERGE,
		Tokens._OPEN,
		Tokens._POSITION,
		Tokens._PREPARE,
		Tokens._ROLLBACK,
		Tokens._SELECT,
		Tokens._SET,
		Tokens._UPDATE,
		Tokens._VALUES,
		Tokens._WHILE,
    };
    /// <summary>
    /// This object contains the information about the expected token found
    /// on the fragment and the method to do the search/parsing for the token and the semicolon after it.
    /// </summary>
    private static readonly ExpectedTokenSetup EndExpect = new(
        RecoveryErrorCodes._END_EXPECT,
        "End",
        Tokens._END_,
        "END",
        ImmutableHashSet<int>.Empty
    );

    /// <summary>
    /// This object contains the information about the semi-colon expected found on the fragment
    /// and the method to do the search/parsing for the semi-colon token.
    /// </summary>
    private static readonly ExpectedTokenSetup SemicolonExpect = new(
        RecoveryErrorCodes._SEMICOLON_EXPECT,
        "Semicolon",
        Tokens._SCOLON,
        ";",
        ImmutableHashSet<int>.Empty
    );
    /// <summary>
    /// An IF statement is recognised only by the IF token from the ANSI SQL token table.
    /// </summary>
    private static StartSet IfStart = new StartSet.Builder()
    {
        Miberia.AnsiSql.Parser.Tokens._IF_
    };
    /// <summary>
    /// Recovery for an IF statement, keyed on error code 67, starting at IfStart and using the END
    /// IF follow set and nesting rules.
    /// </summary>
    private static RecoverySetup IfStatRecovery = new RecoverySetup(
        RecoveryErrorCodes._IF_STATEMENT,
        "IF Statement",
        IfStart,
        EndIfUnNestedFollow,
        IfStatNesting,
        true
    );
    /// <summary>
    /// Codes run consecutively from 63 to 67, and _LAST_ERROR_CODE is one above the highest code in
    /// use.
    /// </summary>
    public static class RecoveryErrorCodes
    {
        // Recovery Error Codes

            public const int _FORCED_RECOVERY = 63;

        public const int _STATEMENT_RECOVERY = 64;
        public const int _END_EXPECT = 65;
        public const int _SEMICOLON_EXPECT = 66;
        public const int _IF_STATEMENT = 67;
        public const int _LAST_ERROR_CODE = 68;
    }
}
