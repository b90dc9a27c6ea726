/*
 * Lets the CAST node act as a value expression. A visitor gets the operand together with the
 * target printed as text. Evaluation first resolves the target's data type, then evaluates the
 * operand where it supports evaluation, and passes both to the context's Cast.
 */
using Miberia.Assessment.AssessmentMode.Attributes;
using System;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.Common.Serialization;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.AnsiSql.AST
{
    [Category("Functions & Expressions")]
    [GrammarElement("CAST")]
    public partial class SqlCastSpecification: SqlCast, ISqlEvaluableExpression
    {
        public override bool IsValueCall => true;

        /// <summary>
        /// The target is passed as printed text, not as a node, and the operand's Value1 is marked
        /// non-null.
        /// </summary>
        public override ValueNode Accept(IValueExpressionVisitor visitor) => visitor.Cast(this.CastOperand.Operand.Value1!, RenderTarget(this.Target));

        private static string RenderTarget(SqlCastTarget target)
        {
            // A null target gives an empty string, and the printer is never called.
            if(target == null)
            {
                return string.Empty;
            }
            
            using StringWriter writer = new();

            target.Services.PrettyPrinter.Print(
                    target!,
                    writer,
                    PrettyPrinterOptions.Spaced(3, 3, null, false, null, int.MaxValue, null, null), 
                    null!
            );

            writer.Flush();

            // Trim removes any leading or trailing whitespace that the printer adds around the
            // target text.
            return writer.ToString().Trim();
        }
        protected internal override Precedence Precedence => Precedence.Atomic;

        public IExpressionEvalResult Eval(IExpressionEvaluationContext context)
        {
            var targetType = this.Target.GetDataType();
            // If the target has no data type, the result is unresolvable and the operand is not
            // evaluated at all.
            if (targetType == null)
            {
                return context.Unresolvable();
            }

            // An operand that cannot be evaluated still goes to context.Cast as an unresolvable
            // result, so the context decides what that cast yields.
            var operand = this.CastOperand.Operand.Value1 is ISqlEvaluableExpression resolvableOperand
                ? resolvableOperand.Eval(context)
                : context.Unresolvable();

            return context.Cast(operand, targetType.Value);
        }
    }
}
