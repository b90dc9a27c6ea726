using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

    /// <summary>
    /// Ora -> Snow:
    /// PRAGMA EXCEPTION_INIT(name, code) inside a SqlDeclarationItemWithSemiColon
    /// is commented out and EWI1042 is emitted with the exception name.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSExceptionInitReplacer
        : BaseCommentOutEwiReplacer<SqlDeclarationItemWithSemiColon, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        /// <summary>
        /// The cast and the ! on ExceptionName in EwiArguments both depend on a node that passed
        /// this test.
        /// </summary>
        protected override bool IsApplicable(SqlDeclarationItemWithSemiColon node, OraToSnowContext context)
            => node.Item is OraPlPragmaExceptionInit p && p.ExceptionName != null;

        protected override IssueName IssueToApply(SqlDeclarationItemWithSemiColon node, OraToSnowContext ctx)
            => IssueName.OraExceptionInitPragma;

        protected override string[] EwiArguments(SqlDeclarationItemWithSemiColon node, OraToSnowContext ctx)
        {
            var p = (OraPlPragmaExceptionInit)node.Item;
            var name = p.ExceptionName!.GetName(NameFormat.All);
            return new[] { name };
        }

        protected override void BeforeNodeReplaced(ref SqlDeclarationItemWithSemiColon result, OraToSnowContext ctx)
        {
            // The marker keeps a node from being commented out a second time if this step is
            // reached again for the same node.
            if (!Decorations.HasCommentOutMarker(result, ctx.ItemInstance))
            {
                PrettyPrinter.CommentOut(ctx.ItemInstance, result);
                Decorations.SetHasCommentOutMarker(result, ctx.ItemInstance);
            }
        }
    }
