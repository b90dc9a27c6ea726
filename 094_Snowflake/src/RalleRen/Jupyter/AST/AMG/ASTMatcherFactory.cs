/*
 * Builds a matcher for each Jupyter node kind by wrapping the matchers for that node's properties.
 * Each Create method takes one or two child matchers and passes them unchanged to the constructor
 * of the matching node matcher. It returns a new instance typed as IMatcher, so callers build
 * patterns bottom-up: first the property matchers, then the node matcher around them. The factory
 * keeps no state, and its methods can be called in any order.
 */
namespace Snowflake.SnowConvert.Jupyter.AST.AMG;

using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Json.AST.AMG;

using static MatcherProcessor;

/// <summary>
/// Every method is virtual, so a subclass can replace the matcher for one node kind and inherit the
/// rest unchanged.
/// </summary>
[ExcludeFromCodeCoverage]
public class ASTMatcherFactory
{
    public virtual IMatcher CreateJupyterArrayPythonElementMatcher(
        IMatcher StringPythonElementPropMatcher
    )
    {
        return new JupyterArrayPythonElementMatcher(StringPythonElementPropMatcher);
    }
    public virtual IMatcher CreateJupyterArrayScalaElementMatcher(
        IMatcher StringScalaElementPropMatcher
    )
    {
        return new JupyterArrayScalaElementMatcher(StringScalaElementPropMatcher);
    }
    public virtual IMatcher CreateJupyterArraySqlElementMatcher(
        IMatcher StringSqlElementPropMatcher
    )
    {
        return new JupyterArraySqlElementMatcher(StringSqlElementPropMatcher);
    }
    public virtual IMatcher CreateJupyterMagicStringGeneralElementMatcher(
        IMatcher CommandPropMatcher
    )
    {
        return new JupyterMagicStringGeneralElementMatcher(CommandPropMatcher);
    }
    public virtual IMatcher CreateJupyterMagicStringPythonElementMatcher(
        IMatcher CommandPropMatcher
    )
    {
        return new JupyterMagicStringPythonElementMatcher(CommandPropMatcher);
    }
    public virtual IMatcher CreateJupyterMagicStringScalaElementMatcher(
        IMatcher CommandPropMatcher
    )
    {
        return new JupyterMagicStringScalaElementMatcher(CommandPropMatcher);
    }
    public virtual IMatcher CreateJupyterMagicStringSqlElementMatcher(
        IMatcher CommandPropMatcher
    )
    {
        return new JupyterMagicStringSqlElementMatcher(CommandPropMatcher);
    }
    /// <summary>
    /// The three plain string element creators give their only parameter different names (Program,
    /// Notebook, Text), but each passes its argument through unchanged.
    /// </summary>
    public virtual IMatcher CreateJupyterStringPythonElementMatcher(
        IMatcher ProgramPropMatcher
    )
    {
        return new JupyterStringPythonElementMatcher(ProgramPropMatcher);
    }
    public virtual IMatcher CreateJupyterStringScalaElementMatcher(
        IMatcher NotebookPropMatcher
    )
    {
        return new JupyterStringScalaElementMatcher(NotebookPropMatcher);
    }
    public virtual IMatcher CreateJupyterStringSqlElementMatcher(
        IMatcher TextPropMatcher
    )
    {
        return new JupyterStringSqlElementMatcher(TextPropMatcher);
    }
    /// <summary>
    /// Code cells and markdown cells take an ISeqMatcher over JsonMember values rather than a
    /// single IMatcher, so the cell's members are matched as a sequence.
    /// </summary>
    public virtual IMatcher CreateJupyterCodeCellMatcher(
        ISeqMatcher<Snowflake.SnowConvert.Json.AST.JsonMember> MemberPropMatcher
    )
    {
        return new JupyterCodeCellMatcher(MemberPropMatcher);
    }
    /// <summary>
    /// The text part is typed OptionMatcher rather than IMatcher, unlike the id part and every
    /// other parameter in this factory.
    /// </summary>
    public virtual IMatcher CreateJupyterMagicCommandMatcher(
        IMatcher MagicIdPropMatcher,
        OptionMatcher TextPropMatcher
    )
    {
        return new JupyterMagicCommandMatcher(MagicIdPropMatcher, TextPropMatcher);
    }
    /// <summary>
    /// Each of the three language-specific magic commands pairs a keyword matcher with a body
    /// matcher, which is named Program, Unit or Text depending on the language.
    /// </summary>
    public virtual IMatcher CreateJupyterMagicPythonCommandMatcher(
        IMatcher KeywordPropMatcher,
        IMatcher ProgramPropMatcher
    )
    {
        return new JupyterMagicPythonCommandMatcher(KeywordPropMatcher, ProgramPropMatcher);
    }
    public virtual IMatcher CreateJupyterMagicScalaCommandMatcher(
        IMatcher KeywordPropMatcher,
        IMatcher UnitPropMatcher
    )
    {
        return new JupyterMagicScalaCommandMatcher(KeywordPropMatcher, UnitPropMatcher);
    }
    public virtual IMatcher CreateJupyterMagicSqlCommandMatcher(
        IMatcher KeywordPropMatcher,
        IMatcher TextPropMatcher
    )
    {
        return new JupyterMagicSqlCommandMatcher(KeywordPropMatcher, TextPropMatcher);
    }
    public virtual IMatcher CreateJupyterMarkdownCellMatcher(
        ISeqMatcher<Snowflake.SnowConvert.Json.AST.JsonMember> MemberPropMatcher
    )
    {
        return new JupyterMarkdownCellMatcher(MemberPropMatcher);
    }
}
