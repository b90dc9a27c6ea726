/*
 * Collectors keyed on the language a function is written in. One abstract base matches
 * TdSpecificLanguage nodes inside function definitions whose keyword equals the subclass's
 * Language, and the SQL collector uses it for SQL-bodied functions. The C, C++ and Java collectors
 * instead extend TdUnsupportedLanguageFunctionCollector. Each of them supplies only its language
 * keyword and the two key strings that base asks for, one for the number of code units and one for
 * lines of code.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.T12Data.Sql.Ast;
using Keyword = Miberia.T12Data.Sql.Ast.Keyword;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public abstract class TdBaseFunctionLanguageCollector : TdBaseAssessmentCollector<TdSpecificLanguage>
    {
        /// <summary>
        /// Both conditions must hold: the context must be a function, and the node's language kind
        /// must equal Language using ==, unlike the case-insensitive text comparison in the
        /// unsupported-language base.
        /// </summary>
        protected override bool IsApplicable(TdSpecificLanguage node, TdPreConversionAssessmentContext ctx)
        {
            return ctx.IsFunction && node.Languague.Kind == Language;
        }
        /// <summary>
        /// Subclasses choose which language keyword makes a function count.
        /// </summary>
        protected abstract Keyword Language { get; }
    }

    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdSqlFunctionCollector : TdBaseFunctionLanguageCollector
    {
        protected override string Key { get { return "FunctionsWithSQLBody"; } }
        protected override Keyword Language { get { return Keyword.SQL; } }
    }

#pragma warning disable CS0618 // Type or member is obsolete

    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdCLanguageFunctionCollector : TdUnsupportedLanguageFunctionCollector
    {
        /// <summary>
        /// Compared by the base against the function's language clause; a function declared in C
        /// reports under the two UnScopeCFunctions keys below.
        /// </summary>
        protected override Miberia.T12Data.Sql.Ast.Keyword FunctionLanguage => Keyword.C;

        /// <summary>
        /// Both key methods ignore their arguments and return fixed strings, so every matched C
        /// function reports under the same pair of keys.
        /// </summary>
        protected override string GetNumberOfCodeUnitsKey(SqlCreateFunction node,
            TdPreConversionAssessmentContext context)
        {
            return "UnScopeCFunctionsObjects";
        }

        protected override string GetLinesOfCodeKey(SqlCreateFunction node, TdPreConversionAssessmentContext context)
        {
            return "UnScopeCFunctionsLoC";
        }
    }

    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdCPlusPlusLanguageFunctionCollector : TdUnsupportedLanguageFunctionCollector
    {
        /// <summary>
        /// Same pattern with the C++ keyword and the Cpp keys.
        /// </summary>
        protected override Miberia.T12Data.Sql.Ast.Keyword FunctionLanguage => Keyword.CPP;

        protected override string GetNumberOfCodeUnitsKey(SqlCreateFunction node,
            TdPreConversionAssessmentContext context)
        {
            return "UnScopeCppFunctionsObjects";
        }

        protected override string GetLinesOfCodeKey(SqlCreateFunction node, TdPreConversionAssessmentContext context)
        {
            return "UnScopeCppFunctionsLoC";
        }
    }

    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdJavaLanguageFunctionCollector : TdUnsupportedLanguageFunctionCollector
    {
        /// <summary>
        /// Same pattern with the Java keyword and the Java keys.
        /// </summary>
        protected override Miberia.T12Data.Sql.Ast.Keyword FunctionLanguage => Keyword.Java;

        protected override string GetNumberOfCodeUnitsKey(SqlCreateFunction node,
            TdPreConversionAssessmentContext context)
        {
            return "UnScopeJavaFunctionsObjects";
        }

        protected override string GetLinesOfCodeKey(SqlCreateFunction node, TdPreConversionAssessmentContext context)
        {
            return "UnScopeJavaFunctionsLoC";
        }
    }
#pragma warning restore CS0618 // Type or member is obsolete
}
