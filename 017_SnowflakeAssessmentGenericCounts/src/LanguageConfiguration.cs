using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Snowflake.Assessment.GenericCounts
{
    /// <summary>
    /// Holds one language's counting rules and builds KeywordDictionary from Keywords, the block
    /// start markers and LineComment when constructed.
    /// </summary>
    internal class LanguageConfiguration
    {
        /// <summary>
        /// Name of the language
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Content Type of the language
        /// </summary>
        public string ContentType { get; }
        /// <summary>
        /// Source extensions. Example: [procedure.sql], the Source extension would be [sql]
        /// </summary>
        public HashSet<string> SourceExtensions { get; }
        /// <summary>
        /// Binary extensions. Example: [file.png], the binary extension would be [png] 
        /// </summary>
        public HashSet<string> BinaryExtensions { get; }
        /// <summary>
        /// Whether or not to treat keywords as case sensitive
        /// </summary>
        public bool CaseSensitive { get; }
        /// <summary>
        /// List of keywords to use when counting this language
        /// </summary>
        public HashSet<string> Keywords { get;}
        /// <summary>
        /// Dictionary based on Keywords that maps each keyword (or phrase) to other keywords that start with the same words
        /// </summary>
        public Dictionary<string, List<Keyword>> KeywordDictionary {get; private set;}
        /// <summary>
        /// Characters to consider as word separators (sorted)
        /// </summary>
        public string SeparatorChars { get; }
        /// <summary>
        /// Characters to consider as symbols (sorted)
        /// </summary>
        public string SymbolChars { get; }
        /// <summary>
        /// Characters to consider as words.  Remaining characters
        /// not in SeparatorChars, not in SymbolChars, and not in WordChars
        /// are ignored. (Sorted)
        /// </summary>
        public string WordChars { get; }
        /// <summary>
        ///  Descriptors for blocks of test that should be ignored
        ///  (ex. Inline strings and Block Comments)
        /// </summary>
        public IgnoreBlockDescriptor[] IgnoreBlockDescriptors { get; }
        public string LineComment { get; }

        public LanguageConfiguration(
            string name,
            string contentType,
            HashSet<string> sourceExtensions,
            HashSet<string> binaryExtensions,
            bool caseSensitive,
            HashSet<string> keywords,
            Dictionary<string, List<Keyword>> keywordDictionary,
            string separatorChars,
            string symbolChars,
            string wordChars,
            IgnoreBlockDescriptor[] ignoreBlockDescriptors,
            string lineComment)
        {
            Name = name;
            ContentType = contentType;
            SourceExtensions = sourceExtensions;
            BinaryExtensions = binaryExtensions;
            CaseSensitive = caseSensitive;
            Keywords = keywords;
            SeparatorChars = separatorChars;
            SymbolChars = symbolChars;
            WordChars = wordChars;
            IgnoreBlockDescriptors = ignoreBlockDescriptors;
            LineComment = lineComment;
            // Runs last because the tokenizer is handed this instance, so every property it may
            // read must already be assigned.
            Initialize();
        }

        private void Initialize()
        {
            KeywordDictionary = new Dictionary<string, List<Keyword>>();
            var blockIgnoreKeywords = IgnoreBlockDescriptors.Select(b => b.Start);
            var extendedKeywords = Keywords;
            // A null or empty LineComment adds nothing, since AddKeywords filters those out.
            var commentKeyword = new[] {LineComment};
            // Order matters: duplicates are skipped later, so a block start or comment marker that
            // tokenizes like a listed keyword keeps the earlier non-ignore entry.
            AddKeywords(extendedKeywords, 
                        ignore: false);
            AddKeywords(blockIgnoreKeywords, 
                        ignore: true);
            AddKeywords(commentKeyword, 
                        ignore: true);
            InitializeBlockDescriptors();
        }

        /// <summary>
        /// Null and empty strings are skipped; each remaining string is tokenized and filed under
        /// its first token.
        /// </summary>
        private void AddKeywords(IEnumerable<string> extendedKeywords, bool ignore)
        {
            foreach (string ignoreKeyword in 
                extendedKeywords.Where(k => !string.IsNullOrEmpty(k)))
            {
                Token[] newToken = GetTokensFromString(ignoreKeyword);
                AddKeywordToDictionary(KeywordDictionary, newToken, ignore);
            }
        }

        private void InitializeBlockDescriptors()
        {
            foreach (IgnoreBlockDescriptor descriptor in IgnoreBlockDescriptors)
            {
                // A null End gives an empty token array.
                descriptor.EndTokens = GetTokensFromString(descriptor.End);
                descriptor.IgnoreTokens = 
                    descriptor.Ignore.Select(x => GetTokensFromString(x)).ToArray();
            }
        }
        
        /// <summary>
        /// Returns an empty array for null; other input is trimmed before tokenizing.
        /// </summary>
        private Token[] GetTokensFromString(string? s)
        {
            if (s == null)
            {
                return Array.Empty<Token>();
            }
            
            using var sr = new StringReader(s.Trim());
            var tokenizer = new Tokenizer(sr, this);
            return tokenizer.GetTokens().ToArray(); 
        }

        /// <summary>
        /// Keyed by the first token's text, so phrases sharing a first word share one list, e.g.
        /// "END IF" and "END LOOP" both sit under "END". Lookup uses the dictionary's default
        /// case-sensitive comparison.
        /// </summary>
        private static void AddKeywordToDictionary(
            Dictionary<string, List<Keyword>> keywordDict, 
            Token[] newToken, 
            bool ignore)
        {
            string textToMatch = newToken[0].Text;
            var newKeyword = new Keyword(newToken, ignore);
            if (!keywordDict.TryGetValue(textToMatch, out List<Keyword>? keywords))
            {
                keywords = new List<Keyword>();
                keywordDict.Add(textToMatch, keywords);
            }
            
            // An entry whose ToString matches an existing one is dropped, so the first added wins;
            // the list is re-sorted after each insertion.
            if (!keywords.Any(kw => kw.ToString() == newKeyword.ToString()))
            {
                keywords.Add(newKeyword);
                keywords.Sort();
            }
        }
    }
}
