/*
 * Converts Oracle cursor statements into their SnowFlake forms. For an implicit cursor FOR loop
 * over a SELECT, the shared base declares a temporary cursor on that SELECT and emits a FOR loop
 * over it, with issue decorations attached. Derived classes only say where the loop sits; here
 * that is the labeled-statement form, which also flags labels used as qualifiers. The OPEN
 * replacer first lets BeforeChildren fill a local context from the cursor arguments. When
 * parameter symbols exist, NewNode reads that context to rebuild the OPEN with a USING argument
 * list.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Issues;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Shared behavior for turning an Oracle implicit cursor FOR loop into a SnowFlake FOR loop consuming
    /// a cursor declaration. Derived classes select the Ora loop node from their parent.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public abstract class OraToSSImplicitCursorForLoopAbstractReplacer<T> :
        OraMultiReplaceAstDelegate<T, SqlStat, OraToSnowContext>
        where T: SqlStat
    {
        /// <summary>
        /// Each derived implementations needs to extract the relevant OraPlCursorForLoop from their respective node type.
        /// </summary>
        protected abstract OraPlCursorForLoop GetCursorForLoopStatement(T node);

        /// <summary>
        /// Returns two statements in a fixed order, the cursor declaration and then the FOR loop.
        /// Callers rely on index 1 being the loop.
        /// </summary>
        protected override SqlStat[] NewNodes(T node, OraToSnowContext ctx)
        {
            var cursorForLoopStatement = GetCursorForLoopStatement(node);

            // Declare and use an implicit temporary cursor.
            var tmpCursorName = $"temporary_for_cursor_{ctx.TemporaryCursorCounter++}";
            // Value2 is the SELECT side of CursorOrSelect, which the labeled variant checks for
            // with HasValue2 before applying.
            var cursorDeclaration = Sf.CursorDeclaration(Sql.SimpleName(tmpCursorName), Sql.CursorSetQueryOrName(cursorForLoopStatement.CursorOrSelect.Value2));

            // A null rename decoration keeps the loop's original index name.
            var renameTo = OraDecorations.GetLoopIndexRenameTo(cursorForLoopStatement, ctx.ItemInstance);
            var varName = renameTo != null
                ? Sql.SimpleName(renameTo)
                : cursorForLoopStatement.CursorName;

            var loopStatements = new List<ISqlStatement>();

            // The optional row-locator binding is added first, so it is declared before any of the
            // original body statements run.
            if (OraRowIdCursorLocatorBind.TryBuildLoopBindingDeclaration(cursorForLoopStatement, ctx) is
                { } rowLocatorBinding)
            {
                loopStatements.Add(Sf.Stat(Sf.InlineDeclaration(rowLocatorBinding)));
            }

            loopStatements.AddRange(cursorForLoopStatement.Loop.Statements);

            var forStatement = Sql.ForStatement(AsInKeyword.In,
                Sf.ForCursorBody(Sql.SimpleName(tmpCursorName)),
                Sql.ForDoLoopBody(OraProcedureCallCaptureHelper.WithHoistedBindsAndCaptures(
                    loopStatements, ctx.ItemInstance)),
                Sql.NameList(Sequence.Create<SqlName, SqlComma>(varName)));

            // Every generated loop carries the RemoveForCursorLoop issue; nested cursors get a
            // second issue as well.
            EwiProcessor.AddEwiDecoration(forStatement, ctx, IssueName.RemoveForCursorLoop);

            if (Miberia.Snow.Common.Decorations.GetNestedCursor(GetCursorForLoopStatement(node), ctx.ItemInstance))
            {
                EwiProcessor.AddEwiDecoration(forStatement, ctx, IssueName.NestedCursorFixTemporaryFor);
            }

            return new []
            {
                Sf.Stat(Sf.InlineDeclaration(cursorDeclaration)),
                Sf.Stat(forStatement)
            };
        }

        /// <summary>
        /// True only for cursor FOR loops whose source is an inline SELECT rather than a declared
        /// cursor name.
        /// </summary>
        protected bool IsCusorForLoopWithSelect(ISqlStatement innerStat)
            => innerStat is OraPlCursorForLoop cursorForLoop &&
               cursorForLoop.CursorOrSelect.HasValue2;
    }


    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSImplicitLabeledCursorForLoopReplacer :
        OraToSSImplicitCursorForLoopAbstractReplacer<OraLabeledStat>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        /// <summary>
        /// Matches only when the label's first statement wraps such a SELECT-based cursor FOR loop.
        /// </summary>
        protected override bool IsApplicable(OraLabeledStat node, OraToSnowContext context)
            => node.Statement.First is OraStat stat &&
               IsCusorForLoopWithSelect(stat.Stat);

        protected override bool ReplaceNode(OraLabeledStat node, OraToSnowContext ctx, out SqlStat[] result)
        {
            // The base fills result from NewNodes, so result[1] below is the FOR statement.
            base.ReplaceNode(node, ctx, out result);

            // When the label is used as a qualifier, the issue goes on the loop and carries the
            // formatted label names.
            if (node.GetDecorationLabelReferencedAsQualifier(ctx.ItemInstance))
            {
                EwiProcessor.AddEwiDecoration(result[1], ctx,
                    IssueName.LabelReferencedAsQualifier, default,
                    OraToSSLabeledStatReplacer.FormatLabels(node.Labels));
            }

            return true;
        }

        /// <summary>
        /// The casts depend on the shape that IsApplicable has already checked.
        /// </summary>
        protected override OraPlCursorForLoop GetCursorForLoopStatement(OraLabeledStat node)
            => (OraPlCursorForLoop) (((OraStat) node.Statement.First)).Stat;
    }



    /// <summary>
    /// Replaces OpenStatement w/ OpenStatement from SnowFlake
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSOpenCursorReplacer :
        OraToSSBaseReplaceAstDelegate<OraPlOpenStatement, SqlOpenStatement, OraToSnowContext, OraCursorOpenLocalContext>
    {
        /// <summary>
        /// Used to test whether the opened cursor is a known intra-package cursor.
        /// </summary>
        private readonly IdentifierConverter proceduralIdentifierConverter;

        [ImportingConstructor]
        public OraToSSOpenCursorReplacer(
            [Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter)
        {
            this.proceduralIdentifierConverter = proceduralIdentifierConverter;
        }

        /// <summary>
        ///     Initializes the local context from the arguments of the open statement before its children are visited.
        /// </summary>
        protected override void BeforeChildren(OraPlOpenStatement node, OraToSnowContext ctx,
            ref OraCursorOpenLocalContext localCtx)
        {
            var argumentList = node.ArgumentList;

            // When the OPEN has no argument list, null is passed as the argument sequence.
            OraCursorArgumentsUtils.InitializeLocalContext(argumentList.Value?.Arguments, ctx, ref localCtx);
        }

        protected override bool IsApplicable(OraPlOpenStatement node, OraToSnowContext context,
            out OraCursorOpenLocalContext localCtx)
        {
            // A referenced name is unwrapped, so the qualification and package checks run on the
            // inner name.
            var openedCursorName = node.CursorName is SqlReferencedName sqlReferencedName
                ? sqlReferencedName.Name
                : node.CursorName;
            var isApplicable = base.IsApplicable(node, context, out localCtx);

            return isApplicable &&
                   // Qualified cursor references are skipped from the dynamic-open path.
                   !NameManipulationUtils.IsQualifiedName(openedCursorName) &&
                   // Cursors known as intra-package cursors are skipped as well.
                   !OraPackageVariablesTransformationUtils.IsKnownIntraPackageCursor(openedCursorName, context, proceduralIdentifierConverter);

        }

        protected override SqlOpenStatement NewNode(OraPlOpenStatement node, OraToSnowContext ctx,
            ref OraCursorOpenLocalContext localCtx)
        {
            SqlOpenStatement openStatement = node;
            // Without parameter symbols, the OPEN node itself is returned as the result.
            if (ctx.ParameterSymbols != null)
            {
                var argumentList = node.ArgumentList;
                var newArgumentsList =
                    OraCursorArgumentsUtils.BuildNewArgumentList(argumentList.Value?.Arguments, ctx, localCtx);

                var openedCursorName = CommonUtils.EmitSqlName(node.CursorName.GetName());
                var usingSqlArguments =
                    OraCursorArgumentsUtils.BuildUsingArgumentsList(newArgumentsList);
                // The rebuilt OPEN passes the converted arguments through its USING list.
                openStatement = Sql.OpenStatement(openedCursorName, usingSqlArguments);
            }

            // A nested cursor adds the same temporary-FOR issue that the loop replacer uses.
            if (Miberia.Snow.Common.Decorations.GetNestedCursor(node, ctx.ItemInstance))
            {
                EwiProcessor.AddEwiDecoration(openStatement, ctx, IssueName.NestedCursorFixTemporaryFor);
            }

            return openStatement;
        }
    }
}
