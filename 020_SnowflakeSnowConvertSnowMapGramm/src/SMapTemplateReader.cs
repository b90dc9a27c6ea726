using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.PrettyPrinter;

namespace Snowflake.SnowConvert.SnowMapGrammar.AST
{
    /// <summary>
    /// Maps the group names of the pretty-printer template to the SnowMap node kinds they stand for:
    /// the abstract kinds of SMapConstants (Atom, Compound, NameSuffix), as the language setup
    /// (SMapLanguageServices.CreateLanguageSetup) groups them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SMapTemplateReader : TemplateReader
    {
        protected override Dictionary<string, int[]> Setup()
        {
            return new Dictionary<string, int[]>
            {
                ["Atom"] = new[] { SMapConstants.Keyword, SMapConstants.Punctuator, SMapConstants.Comma, SMapConstants.Dot, SMapConstants.Name, SMapConstants.RuleKind },
                ["Compound"] = new[] { SMapConstants.FullName, SMapConstants.FullNameSeq, SMapConstants.OriginName, SMapConstants.Rule, SMapConstants.TargetName, SMapConstants.Unit, SMapConstants.DotNameSuffix, SMapConstants.GenericSuffix, SMapConstants.ParamSuffix },
                ["NameSuffix"] = new[] { SMapConstants.DotNameSuffix, SMapConstants.GenericSuffix, SMapConstants.ParamSuffix },
            };
        }
    }
}
