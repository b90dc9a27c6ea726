/*
 * Links record field assignments to INSERT VALUES constructors that insert a whole record. After a
 * routine body's children are visited, it gathers the fields assigned through member access
 * anywhere in the body for each record or row-type variable. It then decorates every single-name
 * values constructor that names such a record with that field list.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraRecordFieldAssignmentsPreProcess
    : BaseSearchAstDelegate<OraPlProcedureDeclareSectionBody, OraPreprocessContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override void AfterChildren(OraPlProcedureDeclareSectionBody node, OraPreprocessContext ctx)
    {
        // Nothing happens unless ShouldMigrateToSnowScript is set and the body is an ICompound.
        if (!ctx.ShouldMigrateToSnowScript || node.Body is not ICompound body)
        {
            return;
        }

        var assignments = CollectRecordFieldAssignments(body, ctx.SymbolResolver);
        if (assignments.Count == 0)
        {
            return;
        }

        // A constructor whose record was never field-assigned gets no decoration.
        foreach (var valuesCtor in body.Descendants(false).OfType<SqlInsertValuesConstructor>())
        {
            var recordName = GetRecordValueName(valuesCtor);
            if (recordName != null
                && assignments.TryGetValue(recordName, out var fields))
            {
                OraDecorations.SetDecorationRecordFieldsFromAssignments(valuesCtor, ctx.ItemInstance, fields);
            }
        }
    }

    private static Dictionary<string, List<string>> CollectRecordFieldAssignments(
        ICompound body,
        IAnsiSymbolResolver symbolResolver)
    {
        // Record names are keyed case-insensitively and keep the first spelling seen; field names
        // are uppercased and kept once each in first-assignment order, so r.a := 1; R.b := 2; r.A
        // := 3 yields r with [A, B].
        var assignments = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        foreach (var assignment in body.Descendants(false).OfType<OraPlAssignmentStatement>())
        {
            // Only assignments of the form owner.member := ... whose owner resolves to a record or
            // row type are counted.
            if (assignment.AssigmentTarget is not OraPlExpressionTarget target
                || target.Expr is not SqlMemberAccessExpr memberAccess
                || memberAccess.Owner is not ISqlName owner
                || !OraRecordsUtils.IsRecordOrRowType(owner, symbolResolver, out _))
            {
                continue;
            }

            var recordName = owner.GetName(NameFormat.OriginalInstanceCaseSensitive);
            var fieldName = memberAccess.Member.GetName(NameFormat.OriginalInstanceCaseSensitive).ToUpperInvariant();
            if (string.IsNullOrEmpty(recordName) || string.IsNullOrEmpty(fieldName))
            {
                continue;
            }

            if (!assignments.TryGetValue(recordName, out var fields))
            {
                fields = new List<string>();
                assignments[recordName] = fields;
            }

            if (!fields.Contains(fieldName))
            {
                fields.Add(fieldName);
            }
        }

        return assignments;
    }

    private static string? GetRecordValueName(SqlInsertValuesConstructor valuesCtor)
    {
        // Only a constructor holding exactly one value that is a bare name yields a record name;
        // anything else returns null and is not decorated.
        if (valuesCtor.TableValueConstructor.Count != 1)
        {
            return null;
        }

        return valuesCtor.TableValueConstructor[0] switch
        {
            SqlSingleNameExpr singleName => singleName.GetName(NameFormat.OriginalInstanceCaseSensitive),
            SqlExprName exprName => exprName.GetName(NameFormat.OriginalInstanceCaseSensitive),
            _ => null
        };
    }
}
