using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Removes the character data type of the "RETURNS ..." clause of a user-defined
/// function whose body is a RETURN expression.
/// </summary>
/// <remarks>
/// In T12 a UDF can declare its return type with a CHARACTER SET clause, e.g.
/// <c>CREATE FUNCTION F(x VARCHAR(3)) RETURNS VARCHAR(8) CHARACTER SET LATIN AS ...</c>.
/// Snowflake has no equivalent phrase, so the node is removed.
/// </remarks>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdFunctionReturnsCharacterSetPhraseReplacer 
    : BaseRemoveNodeReplacer<TdAbstractCharacterDataType, T12ToSnowReplacerContext>
{
    /// <inheritdoc />
    /// <remarks>
    /// Matches a character data type placed directly in the RETURNS clause of the
    /// enclosing <c>CREATE FUNCTION</c>, i.e. RETURNS VARCHAR(8) CHARACTER SET LATIN
    /// </remarks>
    protected override bool IsApplicable(TdAbstractCharacterDataType node, T12ToSnowReplacerContext context)
    {
        // Only functions whose body is a single RETURN expression qualify; other bodies keep their
        // RETURNS type.
        var parentCreateFunction = context.GetParents().FirstOfType<SqlCreateFunction>(context);
        if (parentCreateFunction?.Body.Value is not TdReturnExpr)
        {
            return false;
        }

        bool foundReturnSection = false;
        bool foundReturnClause = false;
        // Parents are walked innermost first and must read exactly TdReturnsDataType, then
        // SqlReturnsClause, then the CREATE FUNCTION itself.
        var parents = context.GetParents();

        foreach (var parent in parents)
        {
            if (parent is TdReturnsDataType)
            {
                // A second returns data type, or one above the clause, means the node is nested
                // deeper, for example inside a parameter type.
                if (foundReturnSection || foundReturnClause) return false;
                foundReturnSection = true;
            }
            else if (parent is SqlReturnsClause)
            {
                // The clause must come after the data type wrapper; meeting it first means the
                // character type is not the direct return type.
                if (!foundReturnSection || foundReturnClause) return false;
                foundReturnClause = true;
            }
            else
            {
                // The first other ancestor decides: it must be the same CREATE FUNCTION found
                // above, so types inside nested functions are not removed.
                return foundReturnSection && foundReturnClause && parent == parentCreateFunction;
            }
        }
        // Reached only when the parent chain ends before any other ancestor.
        return false;
    }
}
