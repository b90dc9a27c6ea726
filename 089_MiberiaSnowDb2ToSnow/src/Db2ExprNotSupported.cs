/*
 * Comments out DB2 expressions that have no Snow translation and attaches an issue whose argument
 * names the construct. A node matches either by exact runtime type in classesNotSupported or, if
 * it is a function call, by unqualified name in functionsNotSupported. IssueToApply and
 * EwiArguments then derive the issue kind and the stub name from the same two sources.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2ExprNotSupported : BaseCommentOutEwiReplacer<SqlExpr, Db2ToSnowContext>
    {
        /// <summary>
        /// The lookup uses node.GetType(), so a subclass of a listed type does not match.
        /// </summary>
        private readonly Dictionary<Type, string> classesNotSupported = new Dictionary<Type, string>
        {
            { typeof(Db2XmlExistsFunction), "XMLEXISTS" },
            { typeof(SqlTypeExpression), "TYPE_EXPRESSION" },
            { typeof(Db2IsValidatedPredicate), "VALIDATED_PREDICATE" },
            { typeof(SqlOverlapsExpression), "OVERLAPS" },
            { typeof(Db2JsonExistsFunction), "JSON_EXISTS" },
        };

        /// <summary>
        /// Case-insensitive, so regexp_like also matches.
        /// </summary>
        private readonly HashSet<string> functionsNotSupported = new(StringComparer.OrdinalIgnoreCase)
        {
            "REGEXP_LIKE"
        };

        protected override void EnterNode(SqlExpr node, Db2ToSnowContext ctx)
        {
            ctx.Visitor.SkipChildren(false);
        }

        protected override bool IsApplicable(SqlExpr node, Db2ToSnowContext context)
        {
            // A function call is judged only by its name and never reaches the type table.
            if (node is SqlFunctionExpr functionExpr)
                return functionsNotSupported
                    .Contains(FunctionArgumentUtils.GetFunctionName(functionExpr,
                    NameFormat.OnlyName));

            return classesNotSupported.ContainsKey(node.GetType());
        }

        protected override IssueName IssueToApply(SqlExpr node, Db2ToSnowContext ctx)
        {
            return GetIssueName(node);
        }

        protected override string[] EwiArguments(SqlExpr node, Db2ToSnowContext ctx)
        {
            return new string[] { ObtainStubName(node) };
        }

        private static IssueName GetIssueName(SqlExpr node)
        {
            IssueName issueName;

            // The two listed function types and every call matched by name get the function issue;
            // the other listed types get a general warning.
            if (node is Db2XmlExistsFunction || node is Db2JsonExistsFunction || node is SqlFunctionExpr)
                issueName = IssueName.Detected_Function_NotSupported;
            else issueName = IssueName.GeneralWarning;

            return issueName;
        }

        private string ObtainStubName(SqlExpr node)
        {
            if (node is SqlFunctionExpr functionExpr)
                return FunctionArgumentUtils.GetFunctionName(functionExpr, NameFormat.OnlyName);

            return classesNotSupported[node.GetType()];
        }
    }
}
