using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow;

[Export(typeof(IOraJsonValueHelper))]
public class OraJsonValueHelper : IOraJsonValueHelper

{
    /// <summary>
    /// It's is a sqlcloner name representing an UDF that mimics the JSON_VALUE
    /// function. This is required to correctly emulate the amongst other functionalities,
    /// default output type of JSON_VALUE function which is nvarchar(4000)
    /// See https://docs.oracle.com/en/database/oracle/oracle-database/19/sqlrf/JSON_VALUE.html
    /// </summary>
    private const string JsonValueUdf = "JSON_VALUE_UDF";

    private readonly IEwiProcessor ewiProcessor;

    private readonly Dictionary<string, string> returningTypeMappings = new(StringComparer.OrdinalIgnoreCase) { { "CLOB", "string" }, { "VARCHAR2", "string" }, { "NUMBER", "number" } };

    [ImportingConstructor]
    public OraJsonValueHelper(IEwiProcessor ewiProcessor)
    {
        this.ewiProcessor = ewiProcessor;
    }

    private static SqlEmit Sql => SqlEmit.Instance;

    private static SfEmit Sf => SfEmit.Instance;

    /// <summary>
    /// Builds the ON EMPTY argument for the UDF: absent clause yields a bare NULL, ERROR and NULL
    /// become marker literals cast to VARIANT, and DEFAULT passes its literal cast to VARIANT.
    /// </summary>
    public SqlArgument ReplaceEmptyClause(OraJsonValueFunction node)
    {
        if (!node.OnEmptyClause.HasValue)
        {
            return AddNullToArgumentList();
        }

        var emptyClause = node.OnEmptyClause.Value;
        var type = emptyClause.ErrorNullDefault.Text;
        if (type == "ERROR")
        {
            return AddLiteralCastToArgumentList("SSC_ERROR_ON_EMPTY");
        }
        else if (type == "NULL")
        {
            return AddLiteralCastToArgumentList("SSC_NULL_ON_EMPTY");
        }
        else
        {
            return AddLiteralCastToArgumentList(emptyClause.Literal.Value);
        }
    }

    /// <summary>
    /// Same mapping as the ON EMPTY argument but for ON ERROR, with its own marker literals so the
    /// UDF can tell the two clauses apart.
    /// </summary>
    public SqlArgument ReplaceErrorClause(OraJsonValueFunction node)
    {
        if (!node.OnErrorClause.HasValue)
        {
            return AddNullToArgumentList();
        }

        var errorClause = node.OnErrorClause.Value;
        var type = errorClause.ErrorNullDefault.Text;
        if (type == "ERROR")
        {
            return AddLiteralCastToArgumentList("SSC_ERROR_ON_ERROR");
        }
        else if (type == "NULL")
        {
            return AddLiteralCastToArgumentList("SSC_NULL_ON_ERROR");
        }
        else
        {
            return AddLiteralCastToArgumentList(errorClause.Literal.Value);
        }
    }

    /// <summary>
    /// Inserts the returning-type argument at index 2 of the UDF argument list, so the caller's
    /// list must already hold at least two arguments; without a RETURNING clause or with a
    /// non-simple type, NULL fills that slot.
    /// </summary>
    public SqlExpr AddResultClauseParameter(OraJsonValueFunction node, OraToSnowContext ctx, List<SqlArgumentBase> argumentBaseList)
    {
        /*NOTE: Snowflake native function JSON_EXTRACT_PATH_TEXT() is not used because it has constraints. Particularly JSON_EXTRACT_PATH_TEXT() will fail if no values are not
        found inside the json, whereas the requirement is to return NULL. Some of the tests show behaviors like those*/
        if (node.ReturningClause.HasValue)
        {
            if (node.ReturningClause.Value.ReturnType.DataType is SqlSimpleDataType dataType)
            {
                var result = AddDataTypeToUdf(dataType, ctx, argumentBaseList);
                //Output type is used to truncate the JSON source node result since the UDF returns the result in
                //string type and the output shows all the value inside the node (including any json fragment).
                if (dataType.DataTypeSize.HasValue && dataType.TypeAlias.Text.Equals("VARCHAR2", StringComparison.OrdinalIgnoreCase))
                {
                    // The declared VARCHAR2 size becomes the LEFT length, e.g. VARCHAR2(20) wraps
                    // the call as LEFT(udf(...), 20).
                    var elementNumber = dataType.DataTypeSize.Value.Precision.Value;
                    return CreateLeftFunction(result, elementNumber);
                }

                return result;
            }
        }

        // The parameter "RETURNING <type>" was not found, therefore the NULL argument must be added as required.
        argumentBaseList.Insert(2, AddNullToArgumentList());

        return CreateJasonValueUdf(ctx, argumentBaseList);
    }

    public void CommentNotSupportedNode(OraToSnowContext ctx, SqlExpr result, string arguments)
    {
        ewiProcessor.AddEwiDecoration(result, ctx, IssueName.OraJsonValueReturningClauseNotSupported, CommentPos.Above, arguments);
    }

    /// <summary>
    /// Mutates the caller's list by inserting at position 2, shifting any later arguments right;
    /// calling it twice on one list would insert two type arguments.
    /// </summary>
    private SqlFunctionExpr AddDataTypeToUdf(SqlSimpleDataType dataType, OraToSnowContext ctx, List<SqlArgumentBase> argumentBaseList)
    {
        SqlArgument result;

        // Lookup ignores case, so "varchar2" and "VARCHAR2" both map to "string"; any unmapped
        // type falls back to NULL.
        if (returningTypeMappings.TryGetValue(dataType.TypeAlias.Text, out var returningType))
        {
            // ORA outputs NUMBER as number, CLOB and VARCHAR2 as string
            result = Sql.Argument(
                Sql.LiteralExpr(returningType));
        }
        else
        {
            /*Sql2Sf doesn't support ORA VARIANT type that is used to model the returning type list of PL/SQL as SqlSimpleDataType. Since JSON_VALUE only support scalar output types,
             * NULL is added  to the UDF structure to represent the undefined output type argument.
             ORA VARIANT type -> https://docs.oracle.com/cd/E14072_01/appdev.112/e10472/date_time_datatypes.htm#i1017368
                */
            result = AddNullToArgumentList();
        }

        argumentBaseList.Insert(2, result);

        return CreateJasonValueUdf(ctx, argumentBaseList);
    }

    private SqlFunctionExpr CreateJasonValueUdf(OraToSnowContext ctx, List<SqlArgumentBase> argumentBaseList)
    {
        return ctx.UdfManager.GetUdfInvocation(JsonValueUdf, Sql.ArgumentList(argumentBaseList), ctx);
    }

    /// <summary>
    /// The length is emitted as a bare identifier built from the precision text rather than a
    /// numeric literal.
    /// </summary>
    private SqlFunctionExpr CreateLeftFunction(SqlExpr result, SqlDataTypeSizeArgument num)
    {
        var args = new List<SqlArgumentBase>
        {
            Sql.Argument(result),
            Sql.Argument(Sql.SingleNameExpr(Sql.Ident(num.GetPrecisionValue())))
        };

        return Sql.FunctionExpr(Sql.SingleNameExpr("LEFT"), Sql.ArgumentList(args));
    }

    /// <summary>
    /// NULL is emitted as a plain name, not a literal, so it stays uncast unlike the clause
    /// markers.
    /// </summary>
    private SqlArgument AddNullToArgumentList()
    {
        var nullExpr = Sql.SingleNameExpr(Sql.Ident("NULL"));

        return Sql.Argument(nullExpr);
    }

    /// <summary>
    /// Casting to VARIANT gives marker strings and DEFAULT literals of any type a single argument
    /// type in the UDF signature.
    /// </summary>
    private SqlArgument AddLiteralCastToArgumentList(SqlLiteral literal)
    {
        var nullExpr = Sql.LiteralExpr(literal);
        var castExpr = Sql.ExplicitCast(nullExpr, Sql.VariantType());

        return Sql.Argument(castExpr);
    }
}
