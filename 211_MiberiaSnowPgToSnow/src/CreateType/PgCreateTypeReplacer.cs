/*
 * Rewrites CREATE TYPE with a composite element list into a Snowflake object type. ReplaceTopLevel
 * returns false and leaves the node unchanged unless the body, its type definition and an element
 * list are all present. Each typed column element becomes a parameter with that name and type. The
 * parameters form a list that is copied onto an object type, and the object type is wrapped in a
 * predefined type definition. The result is copied back into the node with a fresh create-type
 * start.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow.CreateType
{
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class PgCreateTypeReplacer : PgTopLevelObjectReplaceAstDelegate<SqlCreateType, SqlCreateType>
    {
        protected override bool ReplaceTopLevel(SqlCreateType node, PgToSnowContext ctx, out SqlCreateType result)
        {
            // The out value must be assigned on every path, so the unchanged node is preset for
            // the early return.
            result = node;

            // Each test narrows the type for the next one. A missing body, another body kind, an
            // absent type definition, or a definition body that is not an element list all end
            // here.
            if (!node.CreateTypeBody.HasValue
                || node.CreateTypeBody.Value is not SqlCreateTypeBody createTypeBody
                || createTypeBody.TypeDefinition.Value
                    is not { } typeDefinition
                    || typeDefinition.DefinitionBody is not SqlCreateTypeElementList defList)
            {
                return false;
            }

            var parameters = new List<SqlParameterDeclaration>();

            foreach (var element in defList.Elements)
            {
                // Elements whose TypeElement holds its second alternative, or something other than
                // a column definition, are skipped silently.
                if (!element.TypeElement.HasValue1 || element.TypeElement.Value1 is not SqlColumnDefinition columnDef)
                    continue;

                // Columns without a declared type produce no parameter. Elements a int, b and c
                // text give two parameters, a and c.
                if (columnDef.ColumnType.HasValue)
                {
                    parameters.Add(Sql.ParameterDeclarationValue(
                        columnDef.ColumnType.Value!,
                        null,
                        columnDef.ColumnName
                    ));
                }
            }

            // An empty parameter list is still built when no element qualified.
            var paramList = Sql.ParameterList(true, parameters, rpar: true);

            // The parameter list is copied onto an empty object type, so the fields come only from
            // the parameters.
            var sfObjectType = Sf.ObjectType(null).Copy(paramList);

            var resultCreateTypeBody = Sql.CreateTypeBody(
                null,
                Sql.CreateTypeDefinition(
                    Sql.CreateTypePredefinedDefinition(sfObjectType)
                )
            );

            // The node keeps its other parts, but it gets a new start, a null second part and the
            // rebuilt body.
            result = node.Copy(Sql.CreateTypeStart(), null, resultCreateTypeBody, ctx);
            return true;
        }
    }


}
