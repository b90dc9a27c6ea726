/*
 * Replaces a qualified asterisk with a JSON extraction in dot notation when it points at JSON
 * data. It handles two forms: an identifier chain such as a.b.*, and an all-fields reference whose
 * solved type is named "Json". IsApplicable must run before NewNode, because it fills the local
 * context whose IdentLinkedList NewNode reads. The extraction itself is built by an imported
 * JsonDotNotationHelper. If no helper is supplied, the replacer never applies.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Json;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary> 
    /// Replaces a qualified asterisk that refers to JSON data with a Snowflake JSON extraction expression.
    /// </summary> 
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdQualifiedAsteriskDisambiguationReplacer : TdSingleReplaceAstDelegate<SqlQualifiedAsterisk, SqlExpr, T12ToSnowReplacerContext, TdJsonEntityReferenceLocalContext>
    {
        /// <summary>
        /// This field may be null because the import allows a default. IsApplicable returns false
        /// in that case, so NewNode can use it without a check.
        /// </summary>
        private readonly JsonDotNotationHelper JsonRegexAccess;
        public override PriorityLevel SCPriority => PriorityLevel.TDTTT0_Very_Low;

        [ImportingConstructor]
        internal TdQualifiedAsteriskDisambiguationReplacer(
            [Import(AllowDefault = true)] JsonDotNotationHelper jsonRegexAccess)
        {
            JsonRegexAccess = jsonRegexAccess;
        }

        protected override bool IsApplicable(SqlQualifiedAsterisk node, T12ToSnowReplacerContext context, out TdJsonEntityReferenceLocalContext localCtx)
        {
            if (!base.IsApplicable(node, context, out localCtx))
                return false;

            if (JsonRegexAccess == null)
                return false;

            // For the all-fields form, the ident list is empty, and the check falls through to the
            // type test. For the identifier form, IsJsonIdentList fills localCtx by reference when
            // it matches.
            return JsonEntityReferenceUtils.IsJsonIdentList(GetSqlIdentifierPeriodAsteriskIdentList(node), context, ref localCtx) || VerifySqlAllFieldsReferenceType(node, context);
        }

        protected override SqlExpr NewNode(SqlQualifiedAsterisk node, T12ToSnowReplacerContext ctx, ref TdJsonEntityReferenceLocalContext localCtx)
        {
            // Wildcard access is requested here because the expression ends in an asterisk. The
            // non-asterisk qualified-name replacer omits this flag.
            var jsonAccessList = localCtx.IdentLinkedList.CreateJsonAccessList(hasWildCardAccess: true);
            if (node is SqlQualifiedAsterisk qualifiedAsterisk)
            {
                if (qualifiedAsterisk.QualifiedAsterisk is Choice<SqlIdentifierPeriodAsterisk, SqlAllFieldsReference> nodeAllFields && nodeAllFields.HasValue2)
                {
                    // For the all-fields form, the value expression is placed in localCtx, which
                    // the helper receives by reference. The identifier form leaves
                    // OutputExpression as IsApplicable set it.
                    localCtx.OutputExpression = nodeAllFields.Value2.ValueExpressionPrimary;
                }
            }
            return JsonRegexAccess.CreateJsonExtractDotNotation(jsonAccessList, ref localCtx, ctx);
        }

        // Obtains the identifiers of the qualified asterisk as a linked list
        private LinkedList<SqlIdent> GetSqlIdentifierPeriodAsteriskIdentList(SqlQualifiedAsterisk qualifiedAsterisk)
        {
            // Any form other than the identifier chain yields an empty list instead of null.
            if (qualifiedAsterisk.QualifiedAsterisk is not { HasValue1: true } nodeIdentifierPeriodAsterisk)
                return new LinkedList<SqlIdent>();
            
            // Identifiers are added left to right: the leading one first, then each
            // period-separated one. For example, a.b.* gives [a, b].
            var leftIdent = nodeIdentifierPeriodAsterisk.Value1.AsteriskedIdent.AsteristkedIdentifier.Ident;
            var periodAsteriskedIdentifierList = nodeIdentifierPeriodAsterisk.Value1.AsteriskedIdent.PeriodAsterisked.ToList();
            var nodeList = new LinkedList<SqlIdent>();
            nodeList.AddLast(leftIdent);
            foreach (var periodAsteriskedIdentifier in periodAsteriskedIdentifierList)
                nodeList.AddLast(periodAsteriskedIdentifier.AsteriskedIdenfitier.Ident);
            return nodeList;
        }

        private bool VerifySqlAllFieldsReferenceType(SqlQualifiedAsterisk qualifiedAsterisk, T12ToSnowReplacerContext context)
        {
            if (qualifiedAsterisk.QualifiedAsterisk is Choice<SqlIdentifierPeriodAsterisk, SqlAllFieldsReference> nodeAllFields && nodeAllFields.HasValue2)
            {
                var allFieldsReference = nodeAllFields.Value2.ValueExpressionPrimary;
                var allFieldsReferenceSolvedType = TdTypeSolver.Instance.GetType(allFieldsReference, symbolKey => context.SymbolResolver.GetSymbol(symbolKey));
                // The type name is compared with an ordinal, case-sensitive Equals, so only
                // exactly "Json" matches. A null solved type counts as no match.
                if (allFieldsReferenceSolvedType != null && allFieldsReferenceSolvedType.Name.Equals("Json"))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
