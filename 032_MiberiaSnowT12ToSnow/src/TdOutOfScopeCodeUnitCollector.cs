/*
 * Bases for collectors of code units judged out of scope. One is a thin generic binding to the T12
 * context. The other is a function collector that matches on the declared language and also
 * increments a shared unsupported-language counter.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.PreConversionAssessment;
using Miberia.T12Data.Sql.Ast;
using Keyword = Miberia.T12Data.Sql.Ast.Keyword;

namespace Miberia.Snow.T12ToSnow
{
    public abstract class TdOutOfScopeCodeUnitCollector<TNode> : SqlOutOfScopeCodeUnitCollector<TNode, TdPreConversionAssessmentContext> where TNode : class, ICompound
    {
    }
    
    #pragma warning disable CS0618 // Type or member is obsolete
    public abstract class TdUnsupportedLanguageFunctionCollector : TdOutOfScopeCodeUnitCollector<SqlCreateFunction>
    {
        protected abstract Keyword FunctionLanguage { get; }

        /// <summary>
        /// Walks Specs in order and decides on the first SqlLanguageClause whose name is a
        /// TdSpecificLanguage, without looking at later specs. The two ToText values are compared
        /// ignoring case. A function with no such clause returns false.
        /// </summary>
        protected override bool IsApplicable(SqlCreateFunction node, TdPreConversionAssessmentContext ctx)
        {
            foreach (var spec in node.Specs)
            {
                if (spec is SqlLanguageClause sq && sq.LanguageName is TdSpecificLanguage td)
                {
                    return td.Languague.Kind.ToText().Equals(FunctionLanguage.ToText(), StringComparison.OrdinalIgnoreCase);
                }
            }

            return false;
        }

        /// <summary>
        /// Adds exactly 1 per call to FunctionsWithUnsupportedLanguages, whichever language
        /// subclass matched.
        /// </summary>
        protected override void PerformExtendedCalculations(SqlCreateFunction node,
            TdPreConversionAssessmentContext context)
        {
            SourceCalculator.Add("FunctionsWithUnsupportedLanguages", 1);
        }
    }
    #pragma warning restore CS0618 // Type or member is obsolete
}
