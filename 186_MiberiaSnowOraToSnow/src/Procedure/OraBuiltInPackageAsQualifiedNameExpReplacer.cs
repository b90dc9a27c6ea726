/*
 * Replaces dotted member references in SQL with one of two things: a column reference into a
 * correlated JSON_TABLE plan, or a translation of a built-in package member. IsApplicable and
 * NewNode both run IsCorrelatedJsonColumnRef first. It reads the plan decorated on the innermost
 * select and matches the reference's qualifier and member against it. Only when that fails do they
 * fall back to the built-in package path. There, backtrace or call-stack members of the utility
 * package get a dedicated builder, and other members go to the general package transformation. The
 * class runs at low priority.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.BuiltInPackages;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;

namespace Miberia.Snow.OraToSnow.Procedure
{   
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraBuiltInPackageAsQualifiedNameExpReplacer : OraSingleReplaceAstDelegate<SqlMemberAccessExpr, SqlExpr, OraToSnowContext>
    {
        private readonly IOraBuiltInPackageUtils OraBuiltInPackageUtils;
        private readonly IOraBuiltInPackageTransformationUtils OraBuiltInPackageTransformationUtils;
        /// <summary>
        /// Used only on the JSON plan path, both to check that the plan's column types can be
        /// mapped and to build the column reference.
        /// </summary>
        private readonly ISqlDataTypeMapper dataTypeMapper;
        public override PriorityLevel SCPriority => PriorityLevel.Low;
        
        [ImportingConstructor]
        public OraBuiltInPackageAsQualifiedNameExpReplacer(
            [Import(AllowDefault = true)] IOraBuiltInPackageUtils oraBuiltInPackageUtils,
            [Import(AllowDefault = true)] IOraBuiltInPackageTransformationUtils oraBuiltInPackageTransformationUtils,
            [Import("Ora->Snow", AllowDefault = true)] ISqlDataTypeMapper dataTypeMapper)
        {
            OraBuiltInPackageUtils = oraBuiltInPackageUtils;
            OraBuiltInPackageTransformationUtils = oraBuiltInPackageTransformationUtils;
            this.dataTypeMapper = dataTypeMapper;
        }

        protected override bool IsApplicable(SqlMemberAccessExpr node, OraToSnowContext context)
        {
            if (IsCorrelatedJsonColumnRef(node, context, out _, out _))
            {
                return true;
            }

            var ownerName = node.GetOwnerName(NameFormat.Default);
            var packageName = OraBuiltInPackageUtils.GetBuiltInPackageName(ownerName);
            // A member access directly under a function expression is left alone, as is one whose
            // owner resolves to a range variable rather than the package.
            return context.Parent is not SqlFunctionExpr &&
                   OraBuiltInPackageUtils.IsBuiltInPkg(packageName, context) &&
                   !OraBuiltInPackageUtils.OwnerIsFromRangeVariable(packageName, context);
        }
        
        protected override SqlExpr NewNode(SqlMemberAccessExpr node, OraToSnowContext ctx)
        {
            if (IsCorrelatedJsonColumnRef(node, ctx, out var plan, out var columnDef))
            {
                var raw = OraJsonTableTransformationUtils.BuildCorrelatedColumnRef(
                    columnDef, plan.Alias, dataTypeMapper, ctx);

                // If no reference can be built, the original node is kept.
                if (raw is null) return node;

                // In a select list, the column reference gets an AS alias carrying the JSON
                // column's name, so the projected column keeps that name. Elsewhere the bare
                // reference is returned.
                if (ctx.Parent is OraSelectBody)
                {
                    var columnName = OraJsonTableTransformationUtils.GetColumnName(columnDef);
                    if (columnName is not null)
                        return Sql.ExprAlias(raw, Sql.AsClause(columnName));
                }

                return raw;
            }
            
            var memberName = node.Member.GetName();
            if (OraDbmsUtilityFormatErrorBuilder.IsBacktraceOrCallStackMember(memberName) &&
                OraDbmsUtilityFormatErrorBuilder.IsDbmsUtility(OraBuiltInPackageUtils, node.GetOwnerName(NameFormat.Default), ctx))
            {
                return OraDbmsUtilityFormatErrorBuilder.Build(memberName, EwiProcessor, ctx);
            }

            var qualifiedExpression = node.GetName(NameFormat.Default);
            return OraBuiltInPackageTransformationUtils.TransformBuiltInPackageSqlExpr(
                node,
                qualifiedExpression,
                ctx);
        }

        private bool IsCorrelatedJsonColumnRef(
            SqlMemberAccessExpr node, OraToSnowContext context,
            out OraJsonTableCorrelatedPlan plan,
            out SqlJsonTableColumnDefinition columnDef)
        {
            // The outputs are cleared first, so every false return leaves both null.
            plan = null;
            columnDef = null;
            
            var activePlan = GetReadyPlan(context);
            if (activePlan is null) return false;
            
            var qualifier = OraJsonTableTransformationUtils.GetOwnerSimpleName(node);
            // The alias match ignores case: with plan alias jt, a reference JT.price passes this
            // check.
            if (string.IsNullOrEmpty(qualifier) ||
                !qualifier.Equals(activePlan.Alias, StringComparison.OrdinalIgnoreCase))
                return false;
            
            var memberName = OraJsonTableTransformationUtils.GetMemberSimpleName(node);
            if (string.IsNullOrEmpty(memberName) ||
                !activePlan.ColumnDefsByName.TryGetValue(memberName, out var colDef))
                return false;
            
            // The check takes the whole plan, not just the matched column. An unsupported type
            // anywhere in the plan therefore sends every reference on to the package path.
            if (!OraJsonTableTransformationUtils.CorrelatedTypesAllSupported(activePlan, dataTypeMapper, context))
                return false;

            plan = activePlan;
            columnDef = colDef;
            return true;
        }

        private OraJsonTableCorrelatedPlan GetReadyPlan(OraToSnowContext ctx)
        {
            // With no select on the stack there is no plan. Otherwise only the top select's
            // decoration is consulted, and a plan not yet marked ready counts as absent.
            if (ctx.CurrentSelect is null || ctx.CurrentSelect.Count == 0)
                return null;

            var plan = OraDecorations.GetDecorationJsonTableCorrelatedPlan(ctx.CurrentSelect.Peek(), ctx.ItemInstance);
            if (plan is null || !plan.IsReady) return null;

            return plan;
        }
    }
}
