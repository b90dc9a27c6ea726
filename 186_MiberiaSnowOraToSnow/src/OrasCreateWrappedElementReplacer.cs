/*
 * Handles a wrapped Oracle create element, whose source is not available. It keeps the node,
 * decorates it with a SourceNotAvailable issue naming the wrapped kind, marks it migrated,
 * comments it out and adds its lines to the out-of-scope count. It runs at MoreThanVeryHigh
 * priority and tells the visitor not to skip the node's children.
 */
using System;
using System.ComponentModel.Composition;
using System.Buffers;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Ora.Script.Ast;
using Miberia.Snow.Common.Replacers;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OrasCreateWrappedElementReplacer : TopLevelUnitReplaceAstDelegate<OrasCreateWrappedElement, OrasCreateWrappedElement, OraToSnowContext>
    {
        private const string Package = "PACKAGE";
        private const string Type = "TYPE";
        private const string Function = "FUNCTION";
        private const string Procedure = "PROCEDURE";
        private const string Body = "BODY";
        public override Snow.Common.PriorityLevel SCPriority => Snow.Common.PriorityLevel.MoreThanVeryHigh;
        protected override void InitTopLevelDependencies(OrasCreateWrappedElement node, OraToSnowContext ctx)
        {
            ctx.Visitor.SkipChildren(false);
        }
        protected override bool ReplaceTopLevel(OrasCreateWrappedElement node, OraToSnowContext ctx, out OrasCreateWrappedElement result)
        {
            // The heading's runtime type picks the label; for example, an
            // OraWrappedPackageBodyHeading produces the issue argument "Wrapped PACKAGE BODY" and
            // an OraWrappedProcedureHeading produces "Wrapped PROCEDURE".
            string type = node.Declaration switch
            {
                Ora.Sql.Ast.OraWrappedFunctionHeading _ => Function,
                Ora.Sql.Ast.OraWrappedPackageBodyHeading _ => "PACKAGE BODY",
                Ora.Sql.Ast.OraWrappedPackageHeading _ => Package,
                Ora.Sql.Ast.OraWrappedProcedureHeading _ => Procedure,
                Ora.Sql.Ast.OraWrappedTypeBodyHeading _ => "TYPE BODY",
                Ora.Sql.Ast.OraWrappedTypeHeading _ => Type,
                _ => string.Empty
            };
            // The result is the same node instance, so the decoration, the migrated mark and the
            // comment-out all land on the original node.
            result = node;
            EwiProcessor.AddEwiDecoration(result, ctx, Snow.Issues.IssueName.SourceNotAvailable, CommentPos.Above, $"Wrapped {type}");
            node.MarkTransformation(ctx, AssessmentStatus.Migrated);
            PrettyPrinter.CommentOut(ctx.ItemInstance, result);
            OutOfScopeCodeUnitCalculator.AddOutOfScopeLinesOfCode(node, ctx.LocatorToken);

            return true;
        }
    }
}
