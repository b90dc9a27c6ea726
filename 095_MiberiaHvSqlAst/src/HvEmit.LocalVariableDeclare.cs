/*
 * Builds a local variable declaration from variable names, an optional CONSTANT keyword, an
 * optional type, an optional NOT NULL clause and an optional assignment expression. The public
 * method fills defaults and wraps the optional parts. The internal method chooses between two
 * constructors depending on whether the node has any content.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvLocalVariableDeclare LocalVariableDeclare(SqlNameList? variablesNames = null, bool? constant = null, SqlTypeAttribute? dataType = null, SqlNotNullClause? notNull = null, SqlLocalVariableAssignExpression? assignExpression = null, Comments comments = default)
        {
            // A null name list is replaced by SqlEmit.Instance.NameList() and never left null. A
            // null constant falls back to localVariableDeclareConstantDefaultValue.
            return CreateLocalVariableDeclare
            (
                variablesNames: variablesNames ?? SqlEmit.Instance.NameList(),
                constant: (constant ?? this.localVariableDeclareConstantDefaultValue)
                    ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Constant, comments)
                    : Option<SqlKeyword>.Empty,
                dataType: Option.New(dataType),
                notNull: Option.New(notNull),
                assignExpression: Option.New(assignExpression)
            );
        }

        [ExcludeFromCodeCoverage]
        internal HvLocalVariableDeclare CreateLocalVariableDeclare
        (
            SqlNameList variablesNames, Option<SqlKeyword> constant, Option<SqlTypeAttribute> dataType,
            Option<SqlNotNullClause> notNull, Option<SqlLocalVariableAssignExpression> assignExpression
        )
        {
            // The LocationInfo constructor, with a default location, is used only when the name
            // list reports no start and none of the four options has a value.
            // LocalVariableDeclare() with the flag field false meets the option half of that test.
            if (variablesNames.GetStart() == null && !constant.HasValue && !dataType.HasValue && !notNull.HasValue && !assignExpression.HasValue)
            {
                LocationInfo location = default;
                return new HvLocalVariableDeclare
                (
                    variablesNames,
                    constant,
                    dataType, 
                    notNull, 
                    assignExpression,
                    ref location
                );
            }
            return new HvLocalVariableDeclare
            (
                variablesNames: variablesNames,
                constant: constant,
                dataType: dataType, 
                notNull: notNull, 
                assignExpression: assignExpression
            );
        }
    }
}
