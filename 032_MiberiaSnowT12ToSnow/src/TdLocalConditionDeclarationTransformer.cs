using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdLocalConditionDeclarationTransformer : TdBaseTransformAstDelegate<SqlDeclareStatement, T12ToJsTransformerContext>
    {
        public override PriorityLevel SCPriority
        {
            get { return PriorityLevel.OptionalQueryConcern; }
        }

        protected override bool IsApplicable(SqlDeclareStatement delegator, T12ToJsTransformerContext context)
        {
            // Only declarations whose body is a condition declaration are taken here; other
            // DECLARE forms are left to other delegates.
            return delegator.Value.Value is TdDeclareStamentBody;
        }

        protected override void Transform(SqlDeclareStatement node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            // is this a local declaration
            if (!(node.Value.Value is TdDeclareStamentBody tdDeclareStamentBody))
                return;
            var localCondition = tdDeclareStamentBody.Body;

            // build node comments
            var comments = CommentUtils.CopyNodeComments(ctx.Parent, behavior: EmbeddedCommentsBehavior.Move);

            // The casts assume the condition name is a TdConditionHandler and that any FOR value
            // is an SqlExceptionOrSequence whose exception is an SqlErrorStateCondition; any other
            // shape throws InvalidCastException.
            var conditionName = ((TdConditionHandler)localCondition.ConditionName).ConditionName.GetName(NameFormat.AsTSqlSource);
            // With no FOR clause the value is null, and the sqlstate property falls back to the
            // condition name itself.
            SqlExpr varExpr = localCondition.ForValue.HasValue ? ((SqlErrorStateCondition)((SqlExceptionOrSequence)localCondition.ForValue.Value).Exception).StateCode : null;
            var varDeclaration = VarDeclarationWithObject(conditionName, varExpr, ctx);

            // A declaration with comments is appended at the current position; one without
            // comments is inserted at the context's current local-declaration index, which keeps
            // it among the other local declarations.
            if (comments != null)
                target.Add(js.VarStat(varDeclaration).AddOriginalComments(comments));
            else target.Insert(js.VarStat(varDeclaration), ctx.GetCurrentIndexLocalDeclaration());
        }

        /// <summary>
        ///        let $*variableName* =  {
        ///                       sqlstate: '*valueExpr*'
        ///        }
        ///        
        /// This is used to declare a local variable that is updated accordingly when catching an exception
        /// e.g. var a = exception 1234;
        /// let a = {
        ///             sqlstate: '1234'
        ///         }
        /// </summary>
        /// <param name="varName">The name of the variable to be declared</param>
        /// <param name="value">The value to assign to the sqlstate property of the variable</param>
        /// <param name="ctx">Translation context</param>
        /// <returns></returns>
        private JSVarDeclarator VarDeclarationWithObject(string varName, SqlExpr value, T12ToJsTransformerContext ctx)
        {
            var transformer = new TdEmbeddedTransformer<T12ToJsTransformerContext>(ctx, value);
            // A non-null value must be a SqlLiteralExpr or the cast throws; e.g. a FOR value of
            // '1234' gives { sqlstate: '1234' }, and no value for condition C gives { sqlstate:
            // 'C' }.
            JSSimpleLiteralExpr literalExpression = value != null
                                                  ? LiteralEmitterUtils.EmitSimpleLiteralExpr((SqlLiteralExpr)value, transformer)
                                                  : js.Literal(varName);

            // The property name is emitted in lower case, "sqlstate".
            JSNameValuePropertyAssignment nameValueAssignment = js.NameValuePropertyAssignment(js.PropertyName("SQLSTATE".ToLower()), literalExpression);

            JSObjectLiteral literal = js.ObjectLiteral(nameValueAssignment);
            return js.VarDeclarator(varName, literal);
        }

        private readonly JSEmit js = JSEmit.Instance;
    }
}
