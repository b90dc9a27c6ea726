/*
 * Looks up which member of a keyword enum a scanned token stands for. The key is the token kind
 * paired with the enum type's name. One token kind can belong to several enums, such as INCLUDE
 * and EXCLUDE under both the view-privilege and materialize keywords, so the enum name decides
 * which member comes back. The table also covers non-word tokens: regex quantifier and pipe
 * operators, and the LIKE-family operators including LIKEB and ILIKEB. Encoding names, type
 * aliases and language names map to their dialect enums. A kind that is not listed for the
 * requested enum gives back the default value.
 */
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser.KeywordMapping;
using Miberia.Vt.Sql.Ast;
using System.Collections.Generic;

namespace Miberia.Vt.Sql.Parser
{
  /// <summary>
  /// The lookup table is built when the instance is created and is exposed to subclasses as
  /// read-only-by-rule. Adding a token to an enum means adding one (kind, enum name) entry. The
  /// same kind may reappear under a different enum name but not twice under the same one, since the
  /// dictionary initializer rejects a duplicate key.
  /// </summary>
  public class VtKeywordMapper : SqlKeywordMapperBase<VtKeywordMapper>
  {
    /// <summary>
    /// Callers pass the enum's type name, typically via nameof, so the key matches the table's
    /// keys. A name that differs, even in spelling only, is never found.
    /// </summary>
    public override E GetKeyword<E>(Token token, string enumName)
    {
      if (!TokenToKeyword.TryGetValue((token.kind, enumName), out var keyword))
      {
        // Missing pairs are not an error. The caller receives default(E) and must tell it apart
        // from a real keyword if the enum's zero value is also a member.
        return default;
      }

      // The stored value is a boxed enum member, so this cast unboxes it to the type the caller
      // asked for.
      return (E)keyword;
    }

    /// <summary>
    /// Maps tuple of token value and enum class name to a keyword enum.
    /// </summary>
    /// <remarks>
    /// This dictionary should NOT be modified outside this class.
    /// </remarks>
    protected override Dictionary<(int tokenKind, string enumName), System.Enum> TokenToKeyword { get; } = new Dictionary<(int, string), System.Enum>
      {
        // InheritedViewPrivilegesKeyword
        {(Tokens._EXCLUDE, nameof(InheritedViewPrivilegesKeyword)), InheritedViewPrivilegesKeyword.Exclude},
        {(Tokens._INCLUDE, nameof(InheritedViewPrivilegesKeyword)), InheritedViewPrivilegesKeyword.Include},

        // VtLanguageNameKeywords
        {(Tokens._PLPGSQL, nameof(VtLanguageNameKeywords)), VtLanguageNameKeywords.Plpgsql},
        {(Tokens._PLVSQL, nameof(VtLanguageNameKeywords)), VtLanguageNameKeywords.Plvsql},

        // VtEncodingKeywords
        {(Tokens._AUTO, nameof(VtEncodingKeywords)), VtEncodingKeywords.Auto},
        {(Tokens._BLOCK_DICT, nameof(VtEncodingKeywords)), VtEncodingKeywords.Block_Dict},
        {(Tokens._BLOCKDICT_COMP, nameof(VtEncodingKeywords)), VtEncodingKeywords.BlockDict_Comp},
        {(Tokens._BZIP_COMP, nameof(VtEncodingKeywords)), VtEncodingKeywords.Bzip_Comp},
        {(Tokens._COMMONDELTA_COMP, nameof(VtEncodingKeywords)), VtEncodingKeywords.Commondelta_Comp},
        {(Tokens._DELTARANGE_COMP, nameof(VtEncodingKeywords)), VtEncodingKeywords.Deltarange_Comp},
        {(Tokens._DELTAVAL, nameof(VtEncodingKeywords)), VtEncodingKeywords.Deltaval},
        {(Tokens._GCDDELTA, nameof(VtEncodingKeywords)), VtEncodingKeywords.Gcddelta},
        {(Tokens._GZIP_COMP, nameof(VtEncodingKeywords)), VtEncodingKeywords.Gzip_Comp},
        {(Tokens._RLE, nameof(VtEncodingKeywords)), VtEncodingKeywords.Rle},
        {(Tokens._ZSTD_COMP, nameof(VtEncodingKeywords)), VtEncodingKeywords.Zstd_Comp},
        {(Tokens._ZSTD_FAST_COMP, nameof(VtEncodingKeywords)), VtEncodingKeywords.Zstd_Fast_Comp},
        {(Tokens._ZSTD_HIGH_COMP, nameof(VtEncodingKeywords)), VtEncodingKeywords.Zstd_High_Comp},

        // VtTypeAlias
        {(Tokens._MONEY, nameof(VtTypeAlias)), VtTypeAlias.Money},
        {(Tokens._NUMBER, nameof(VtTypeAlias)), VtTypeAlias.Number},
        {(Tokens._RAW, nameof(VtTypeAlias)), VtTypeAlias.Raw},
        {(Tokens._UUID, nameof(VtTypeAlias)), VtTypeAlias.Uuid},
        {(Tokens._BYTEA, nameof(VtTypeAlias)), VtTypeAlias.Bytea},

        {(Tokens._DELETE, nameof(VtDeletePreserve)), VtDeletePreserve.Delete},
        {(Tokens._PRESERVE, nameof(VtDeletePreserve)), VtDeletePreserve.Preserve},

        {(Tokens._LOCAL, nameof(VtLocalGlobal)), VtLocalGlobal.Local},
        {(Tokens._GLOBAL, nameof(VtLocalGlobal)), VtLocalGlobal.Global},

        {(Tokens._EVENT, nameof(VtEventEventsKeywords)), VtEventEventsKeywords.Event},
        {(Tokens._EVENTS, nameof(VtEventEventsKeywords)), VtEventEventsKeywords.Events},

        {(Tokens._ALL, nameof(AllFirstKeyword)), AllFirstKeyword.All},
        {(Tokens._FIRST, nameof(AllFirstKeyword)), AllFirstKeyword.First},

        {(Tokens._DOUBLEQUESTION, nameof(RegexOperator)), RegexOperator.DOUBLEQUESTION },
        {(Tokens._PLUSQUESTION, nameof(RegexOperator)), RegexOperator.PLUSQUESTION},
        {(Tokens._TIMESQUESTION, nameof(RegexOperator)), RegexOperator.TIMESQUESTION },

        {(Tokens._DOUBLEPLUS, nameof(RegexOperator)), RegexOperator.DOUBLEPLUS },
        {(Tokens._TIMESPLUS, nameof(RegexOperator)), RegexOperator.TIMESPLUS },
        {(Tokens._QUESTIONPLUS, nameof(RegexOperator)), RegexOperator.QUESTIONPLUS},
        {(Tokens._PLUS, nameof(RegexOperator)), RegexOperator.PLUS},

        {(Tokens._QUESTION, nameof(RegexOperator)), RegexOperator.QUESTION },
        {(Tokens._TIMES, nameof(RegexOperator)), RegexOperator.TIMES },
        {(Tokens._PIPE, nameof(RegexOperator)), RegexOperator.PIPE },


		// VtLikeOperators
		{(Tokens._LIKEB, nameof(VtLikeOperators)), VtLikeOperators.LIKEB},
		{(Tokens._ILIKEB, nameof(VtLikeOperators)), VtLikeOperators.ILIKEB},
		{(Tokens._LIKEOP, nameof(VtLikeOperators)), VtLikeOperators.LIKEOP},
		{(Tokens._LIKEBOP, nameof(VtLikeOperators)), VtLikeOperators.LIKEBOP},
        {(Tokens._ILIKEOP, nameof(VtLikeOperators)), VtLikeOperators.ILIKEOP},
        {(Tokens._ILIKEBOP, nameof(VtLikeOperators)), VtLikeOperators.ILIKEBOP},
		{(Tokens._NOTLIKEOP, nameof(VtLikeOperators)), VtLikeOperators.NOTLIKEOP },
		{(Tokens._NOTLIKEBOP, nameof(VtLikeOperators)), VtLikeOperators.NOTLIKEBOP},
		{(Tokens._NOTILIKEOP, nameof(VtLikeOperators)), VtLikeOperators.NOTILIKEOP},
		{(Tokens._NOTILIKEBOP, nameof(VtLikeOperators)), VtLikeOperators.NOTILIKEBOP},

		{(Tokens._SET, nameof(SetDropKeyword)), SetDropKeyword.Set},
        {(Tokens._DROP, nameof(SetDropKeyword)), SetDropKeyword.Drop},

		{(Tokens._INCLUDE, nameof(IncludeExcludeMaterializeKeyword)), IncludeExcludeMaterializeKeyword.Include},
		{(Tokens._EXCLUDE, nameof(IncludeExcludeMaterializeKeyword)), IncludeExcludeMaterializeKeyword.Exclude},
        {(Tokens._MATERIALIZE, nameof(IncludeExcludeMaterializeKeyword)), IncludeExcludeMaterializeKeyword.Materialize},

        {(Tokens._FLEX, nameof(VtFlexibleKeywords)), VtFlexibleKeywords.Flex},
        {(Tokens._FLEXIBLE, nameof(VtFlexibleKeywords)), VtFlexibleKeywords.Flexible}
	  };
  }
}
