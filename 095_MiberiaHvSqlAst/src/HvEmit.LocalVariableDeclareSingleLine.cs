/*
 * Builds the single-line form of a local variable declaration: names, an optional AAS keyword, an
 * optional type and an optional assignment expression, without the CONSTANT and NOT NULL parts of
 * LocalVariableDeclare. The public method fills defaults, and the internal method picks the
 * constructor.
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
        public HvLocalVariableDeclareSingleLine LocalVariableDeclareSingleLine(SqlNameList? variablesNames = null, bool? aas = null, SqlTypeAttribute? dataType = null, SqlLocalVariableAssignExpression? assignExpression = null, Comments comments = default)
        {
            // A null name list becomes SqlEmit.Instance.NameList(), and a null aas falls back to
            // localVariableDeclareSingleLineAasDefaultValue.
            return CreateLocalVariableDeclareSingleLine
            (
                variablesNames: variablesNames ?? SqlEmit.Instance.NameList(),
                aas: (aas ?? this.localVariableDeclareSingleLineAasDefaultValue)
                    ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Aas, comments)
                    : Option<SqlKeyword>.Empty,
                dataType: Option.New(dataType),
                assignExpression: Option.New(assignExpression)
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvLocalVariableDeclareSingleLine CreateLocalVariableDeclareSingleLine
        (
            SqlNameList variablesNames, Option<SqlKeyword> aas, Option<SqlTypeAttribute> dataType,
            Option<SqlLocalVariableAssignExpression> assignExpression
        )
        { 
            // If the names have no start and aas, dataType and assignExpression are all empty, the
            // node is built with a default LocationInfo. A single present option, such as aas:
            // true, sends it to the plain constructor instead.
            if (variablesNames.GetStart() == null && !aas.HasValue && !dataType.HasValue && !assignExpression.HasValue)
            {
                LocationInfo location = default;
                return new HvLocalVariableDeclareSingleLine
                (
                    variablesNames,
                    aas, 
                    dataType, 
                    assignExpression,
                    ref location
                );
            }
            return new HvLocalVariableDeclareSingleLine
            (
                variablesNames: variablesNames,
                aas: aas,
                dataType: dataType, 
                assignExpression: assignExpression
            );
        }
    }
}
