/*
 * Decides which Oracle expressions must be replaced because their custom-type usage has no direct
 * translation, then builds the replacement. IsApplicable delegates to IsAnExceptionCase, which
 * rejects plain names, calculations, evaluations and percent numerics and screens member accesses
 * and function calls with the helper predicates below. Replace first tries three folding
 * translations, in order, and keeps the first that succeeds. If none applies, it emits a
 * placeholder literal, attaches the printed original as a comment and adds an EWI. The
 * CustomTypeCategoryNames table is shared by the applicability check and by the EWI label.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities;
using LiteralValue = Miberia.AnsiSql.AST.LiteralValue;
namespace Miberia.Snow.OraToSnow;

[Export]
public class NotSupportedTypeExpressionManager
{
    /// <summary>
    /// Shared emitter used to build the placeholder literals.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// Injected through the MEF importing constructor; used both for size-method translation and
    /// for the EWI decoration on placeholders.
    /// </summary>
    private readonly IEwiProcessor ewiProcessor;
    [ImportingConstructor]
    public NotSupportedTypeExpressionManager(
        IEwiProcessor ewiProcessor)
    {
        this.ewiProcessor = ewiProcessor;
    }

    /// <summary>
    /// The body is an expression, so each access builds a new dictionary. Its keys decide which
    /// decoration values count as unsupported custom types, and its values are the EWI labels
    /// returned by GetNodeName.
    /// </summary>
    private static Dictionary<OraCustomTypeUsageTransformationUtils.CustomTypeCategory, string> CustomTypeCategoryNames => new()
    {
        { OraCustomTypeUsageTransformationUtils.CustomTypeCategory.SUBTYPE,"STRUCTURED CUSTOM SUBTYPE EXPRESSION"},
        { OraCustomTypeUsageTransformationUtils.CustomTypeCategory.STRUCTURED,"STRUCTURED CUSTOM TYPE EXPRESSION"},
        { OraCustomTypeUsageTransformationUtils.CustomTypeCategory.VARRAY,"VARRAY CUSTOM TYPE EXPRESSION"},
        { OraCustomTypeUsageTransformationUtils.CustomTypeCategory.ASSOCIATIVEARRAY,"ASSOCIATIVE ARRAY CUSTOM TYPE EXPRESSION"},
        { OraCustomTypeUsageTransformationUtils.CustomTypeCategory.NESTEDTABLE,"NESTED TABLE CUSTOM TYPE EXPRESSION"},
        { OraCustomTypeUsageTransformationUtils.CustomTypeCategory.UNDEFINED,"UNDEFINED CUSTOM TYPE EXPRESSION"},
    };
    public bool IsApplicable(SqlExpr node, OraToSnowContext context)
    {
        return IsAnExceptionCase(node, context);
    }

    /// <summary>
    /// Returns true on every path, so result is always set: either a folded translation or a
    /// decorated placeholder.
    /// </summary>
    public bool Replace(SqlExpr node, OraToSnowContext ctx, out SqlExpr result)
    {
        SqlExpr transformed;
        // The collection size-method translation is tried first, with the empty-collection guard
        // enabled.
        if (OraCollectionSizeMethodUtils.TryTranslate(node, ctx, ewiProcessor, guardEmpty: true, out transformed))
        {
            result = transformed;
            return true;
        }

        SqlExpr associativeCountLiteral;
        if (OraCollectionSizeMethodUtils.TryTranslateAssociativeCount(node, ctx, out associativeCountLiteral))
        {
            result = associativeCountLiteral;
            return true;
        }

        // Integer-indexed associative-array key bounds (FIRST / LAST) are folded everywhere
        // except inside stepped loop controls.
        SqlExpr keyBoundLiteral;
        if (TryTranslateIntegerIndexedKeyBoundExceptForLoop(node, ctx, out keyBoundLiteral))
        {
            result = keyBoundLiteral;
            return true;
        }

        // otherwise null (or an empty string inside a concatenation) to avoid syntax errors
        if (IsDeclinedAssociativeBoundInsideConcatenation(node, ctx))
        {
            // Substitute an empty string literal rather than NULL, which would turn the surrounding concatenation NULL.
            result = Sql.LiteralExpr(string.Empty);
        }
        else
        {
            result = Sql.LiteralExpr(Sql.Literal(LiteralValue.Null));
        }
        // The original expression, pretty-printed with spaces, is kept as a block comment to the
        // right of the placeholder, so the source text stays visible in the output.
        result = NodeCommentsUtils.ApplyBlockCommentToSqlNodeRight(result, CommonUtils.PrettyPrint(node, ctx.CurrentFileLocator, withSpaces: true));
        // The EWI label comes from GetNodeName; for example, a member access decorated as an
        // associative array gets "ASSOCIATIVE ARRAY CUSTOM TYPE EXPRESSION".
        ewiProcessor.AddEwiDecoration(result, ctx, IssueName.OraTypeNotSupported4X, CommentPos.Right, GetNodeName(node, ctx));
        return true;
    }

    private static bool TryTranslateIntegerIndexedKeyBoundExceptForLoop(
        SqlExpr node,
        OraToSnowContext ctx,
        [NotNullWhen(true)] out SqlExpr? result)
    {
        // Bounds of a stepped loop control (`FOR k IN lower .. upper LOOP`) keep the
        // historical emission; elsewhere associative key bounds are folded.
        if (ctx.Parent is OraPlSteppedControl)
        {
            // Returning false here makes Replace fall through to the NULL placeholder for loop
            // bounds.
            result = null;
            return false;
        }
        return OraCollectionSizeMethodUtils.TryTranslateAssociativeKeyBound(node, ctx, out result);
    }

    private bool IsDeclinedAssociativeBoundInsideConcatenation(SqlExpr node, OraToSnowContext ctx)
    {
        // Only a member access whose direct parent is a concatenation can take the empty-string
        // substitute.
        if (ctx.Parent is not SqlConcatenation
            || node is not SqlMemberAccessExpr memberAccessExpr)
        {
            return false;
        }

        // A missing decoration also fails this comparison, so undecorated accesses get NULL.
        var customType = OraDecorations.GetDecorationCustomTypeKindWithinExpression(memberAccessExpr, ctx.ItemInstance);
        if (customType != (int)OraCustomTypeUsageTransformationUtils.CustomTypeCategory.ASSOCIATIVEARRAY)
        {
            return false;
        }

        // Comparing in invariant upper case matches first, First and FIRST alike.
        string memberName = memberAccessExpr.Member.GetName(NameFormat.FullyQualified).ToUpperInvariant();
        return memberName is "FIRST" or "LAST";
    }

    /// <summary>
    /// Any node kind not listed here falls to the default arm and is reported as applicable.
    /// </summary>
    private bool IsAnExceptionCase(SqlExpr node, OraToSnowContext context)
    {
        return node switch
        {
            // cases that should not be translated as variables
            SqlSingleNameExpr => false,
            SqlCalculationOperation => false,
            SqlEvaluationOperation => false,
            OraPlSqlPercentNumeric => false,
            // size methods and non object-like members of unsupported custom types
            SqlMemberAccessExpr name => context.Parent is not SqlFunctionExpr && IsUnsupportedCustomType(context, name)
                && (OraCollectionSizeMethodUtils.IsSizeMethod(name, context)
                    || !IsObjectLikeMemberAccess(name, context)),
            SqlFunctionExpr name => IsCollectionFunction(name, context),
            _ => true
        };
    }

    private bool IsObjectLikeMemberAccess(SqlMemberAccessExpr name, OraToSnowContext context)
    {
        return OraRecordsUtils.IsObjectLikeMemberAccess(name, context.SymbolResolver, out _);
    }

    private bool IsUnsupportedCustomType(OraToSnowContext context, SqlMemberAccessExpr name)
    {
        // A missing decoration means the expression is not a recognised custom type.
        var decoration = OraDecorations.GetDecorationCustomTypeKindWithinExpression(name, context.ItemInstance);

        if (!decoration.HasValue)
        {
            return false;
        }

        var customTypeCategoryNames = CustomTypeCategoryNames.Keys;

        // Every category in the table matches, UNDEFINED included, so any decoration value that
        // appears there counts as unsupported.
        foreach (var customTypeCategoryName in customTypeCategoryNames)
        {
            if ((int)customTypeCategoryName == decoration)
            {
                return true;
            }
        }

        return false;
    }

    private bool IsCollectionProperty(SqlMemberAccessExpr node, OraToSnowContext context)
    {
        // The type name is empty when the owner's type cannot be resolved, and IsCollection then
        // receives an empty name.
        string typeName = OraTypeSolver.Instance.GetType(node.Owner, key => context.SymbolResolver.GetSymbol(key))?.Name ?? string.Empty;
        bool isQualified = Common.NameManipulationUtils.IsMemberAccessAQualifiedName(node);
        // An unqualified member access is accepted without a type check; a qualified one needs its
        // owner's type to be a collection.
        return !isQualified || OraCollectionHelper.IsCollection(context.SymbolResolver, typeName);
    }

    private bool IsCollectionFunction(SqlFunctionExpr node, OraToSnowContext context)
    {
        return node.Name is SqlMemberAccessExpr memberAccessExpr && IsCollectionProperty(memberAccessExpr, context);
    }

    private string GetNodeName(ICompound node, OraToSnowContext context)
    {
        var decoration = OraDecorations.GetDecorationCustomTypeKindWithinExpression(node, context.ItemInstance);

        // Non-member nodes and undecorated accesses fall back to the node's friendly name.
        if (node is not SqlMemberAccessExpr || decoration is null)
        {
            return node.GetFriendlyName();
        }

        foreach (var customTypeCategoryName in CustomTypeCategoryNames)
        {
            if ((int)customTypeCategoryName.Key == decoration)
            {
                return customTypeCategoryName.Value;
            }
        }
        // This is reached when the decoration value has no entry in the table.
        return node.GetFriendlyName();
    }
}
