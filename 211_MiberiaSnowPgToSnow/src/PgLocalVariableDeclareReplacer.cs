/*
 * Lowers Pg local variable declarations for Pg, GP, Nz and RS sources. IsApplicable fills a
 * LocalVariableDeclarationContext that NewNode then reads. Refcursor variables become resultset
 * declarations, and record variables go through RenderRecordDeclaration. Other declarations lose
 * their CONSTANT and NOT NULL markers. BeforeChildren stops the visitor from descending into
 * record lowering candidates when the record classifier is enabled. RenderRecordDeclaration picks
 * its output from the usage kind: a resultset, a typed capture variable, a node marked for
 * removal, or a commented-out copy with an issue.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Zenletia.Common.Tools.PrettyPrinter;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow;

[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class PgLocalVariableDeclareReplacer : SingleReplaceAstDelegate<PgLocalVariableDeclare, ISqlDeclarationItem, PgToSnowContext, LocalVariableDeclarationContext>
{
    protected override bool IsApplicable(PgLocalVariableDeclare node, PgToSnowContext context, out LocalVariableDeclarationContext localContext)
    {
        localContext = new LocalVariableDeclarationContext();

        // The record check depends on this flag. When it is on, the classifier's
        // lowering-candidate test marks a record. When it is off, a resolved Rowtype marks one.
        var recordEnabled = PgRecordUsageClassifier.IsEnabledFor(context);
        if (recordEnabled && PgRecordUsageClassifier.IsLoweringCandidate(node))
        {
            localContext.IsRecordType = true;
        }

        if (node.DataType.HasValue)
        {
            // The type is resolved from the first variable name only, with symbols looked up
            // through the context's resolver.
            var sqlTypeName = PgTypeSolver.Instance.GetTypeByName(
                node.VariablesNames.Names.First,
                key => context.SymbolResolver.GetSymbol(key, null, default),
                null,
                false);

            if (!recordEnabled && sqlTypeName == SqlType.Rowtype)
            {
                localContext.IsRecordType = true;
            }
            else if (!localContext.IsRecordType && sqlTypeName == (SqlType)PgType.Refcursor)
            {
                localContext.IsRefcursorType = true;
            }
        }

        // A declaration with neither flag set is still handled if it carries CONSTANT or NOT NULL.
        // Otherwise the delegate returns false and leaves the declaration as it is.
        return (localContext.IsRefcursorType || localContext.IsRecordType) || node.Constant.HasValue || node.NotNull.HasValue;
    }

    protected override ISqlDeclarationItem NewNode(PgLocalVariableDeclare node, PgToSnowContext context, ref LocalVariableDeclarationContext localContext)
    {
        // Refcursor wins over everything else, and only the first variable name is carried into
        // the resultset declaration.
        if (localContext.IsRefcursorType)
        {
            var varName = node.VariablesNames.Names.First.GetName(NameFormat.Simple);
            return Sf.ResultsetDeclaration(Sql.SimpleName(varName));
        }

        if (localContext.IsRecordType)
        {
            return RenderRecordDeclaration(node, context);
        }

        // A plain declaration keeps everything except its CONSTANT and NOT NULL markers.
        var result = node.Copy(
            constant: false
            , notNull: Option.Empty
            , trackerTokenSource: context
        );

        // The original node is checked because the copy has NOT NULL cleared. The issue records
        // that the constraint was dropped.
        if (node.NotNull.HasValue)
        {
            this.EwiProcessor.AddEwiDecoration(result, context, IssueName.PlSqlNotNullFunctionalEquivalence);
        }
        return result;
    }

    protected override void BeforeChildren(PgLocalVariableDeclare node, PgToSnowContext ctx, ref LocalVariableDeclarationContext localCtx)
    {
        base.BeforeChildren(node, ctx, ref localCtx);
        // This is the same condition IsApplicable uses to mark records when the classifier is
        // enabled. For such declarations the visitor does not descend into child nodes.
        if (PgRecordUsageClassifier.IsEnabledFor(ctx)
            && PgRecordUsageClassifier.IsLoweringCandidate(node))
        {
            ctx.Visitor.SkipChildren();
        }
    }

    private ISqlDeclarationItem RenderRecordDeclaration(PgLocalVariableDeclare node, PgToSnowContext context)
    {
        var kind = PgRecordUsageClassifier.ClassificationOf(node, context);
        var varName = node.VariablesNames.Names.First.GetName(NameFormat.Simple);

        // AsResultset produces the same output as the refcursor path, built from the first
        // variable name.
        if (kind == PgRecordUsageKind.AsResultset)
        {
            return Sf.ResultsetDeclaration(Sql.SimpleName(varName));
        }

        if (kind == PgRecordUsageKind.CaptureHandlerField)
        {
            // A captured handler field is redeclared under the resolved capture name, with a type
            // built from the captured field's data type description. Its initializer, CONSTANT and
            // NOT NULL are dropped.
            var capturedField = PgDecorations.GetCapturedRecordField(node, context.ItemInstance);
            var captureName = PgDecorations.ResolveCapturedRecordCaptureName(node, context.ItemInstance, capturedField);
            var cdt = PgDecorations.GetCapturedRecordDataType(node, context.ItemInstance);
            var bind = PgRecordFieldDmlBind.FromDescription(cdt);
            var declaredType = Sql.DataTypeAttribute(bind);
            return node.Copy(
                notNull: Option.Empty
                , constant: false
                , variablesNames: Sql.NameList(Sequence.Create<SqlName, SqlComma>(Sql.SimpleName(captureName)))
                , trackerTokenSource: context
                , dataType: declaredType
                , assignExpression: Option.Empty
            );
        }

        var result = node.Copy(
            constant: false
            , notNull: Option.Empty
            , trackerTokenSource: context
        );
        if (result is null)
        {
            return result;
        }
        // Elide and DynamicFor keep the copy but mark it for removal.
        // PgRecordDeclareStatementReplacer then drops such items from the DECLARE list.
        if (kind == PgRecordUsageKind.Elide || kind == PgRecordUsageKind.DynamicFor)
        {
            Decorations.SetShouldBeRemoved(result, context.ItemInstance);
            return result;
        }

        // Every other kind becomes a commented-out copy carrying the record-to-struct issue. The
        // marker is set so that PgRecordDeclareStatementReplacer does not comment the item out a
        // second time.
        this.EwiProcessor.AddEwiDecoration(result, context, IssueName.PlSqlRecordToStructLowering);
        Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter.CommentOut(context.ItemInstance, result);
        Decorations.SetHasCommentOutMarker(result, context.ItemInstance);
        return result;
    }
}
