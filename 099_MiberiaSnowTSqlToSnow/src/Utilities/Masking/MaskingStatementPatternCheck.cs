/*
 * Recognizes an ALTER COLUMN action that carries a masked option and turns its masking-function
 * string literal into a normalized signature. AnalyzeAlter goes from the statement's first action
 * through CheckColumnAction and CheckMaskingClause to GatherMaskingFunction, which fills
 * FunctionSignature and MaskOptionNode. MatchFound then reports whether both were set.
 * ExtractSignature derives the same signature without touching instance state, and
 * AlterHasMaskingStatement only hands back the masked-option node.
 */
using System.Text;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities.Masking
{
    public class MaskingStatementPatternCheck
    {
        /// <summary>
        /// Tokens are runs of word characters or a double-quoted span; the quoted alternative is
        /// greedy, so it runs to the last double quote in the text.
        /// </summary>
        static private Regex MaskingRegex = new Regex("\\w+|\\\".+\\\"");
        public string FunctionSignature { get; set; }
        public TSqlAlterColumnAddDropColumnMaskedOption MaskOptionNode { get; private set; }
        /// <summary>
        /// Both parts are checked because GatherMaskingFunction stores the node even when no tokens
        /// were found and the signature is left null.
        /// </summary>
        public bool MatchFound => !string.IsNullOrEmpty(FunctionSignature) && MaskOptionNode is not null;

        protected bool SaveMaskingStatementDefinition(
            TSqlAlterColumnAddDropColumnMaskedOption maskingStatement,
            out TSqlAlterColumnAddDropColumnMaskedOption masking)
        {
            masking = maskingStatement;
            return true;
        }

        public static string ExtractSignature(Option<SqlExpr> maskFunction)
        {
            // Returns null when the option is empty, is not a literal, or yields no tokens; for
            // example, email() gives "email".
            if (maskFunction.HasValue
                && maskFunction.Value is SqlLiteralExpr { Literal.Text: var maskFunctionLiteral })
            {
                var matches = MaskingRegex.Matches(maskFunctionLiteral);
                
                if (matches.Count == 0)
                {
                    return null;
                }

                return BuildSignature(matches);
            }

            return null;
        }
        protected bool GatherMaskingFunction(Option<SqlExpr> maskFunction, TSqlAlterColumnAddDropColumnMaskedOption maskOption)
        {
            if(!maskFunction.HasValue
                || maskFunction.Value is not SqlLiteralExpr { Literal.Text: var maskFunctionLiteral })
            {
                // An empty or non-literal mask function still returns true but leaves both
                // properties unchanged, so MatchFound keeps its previous value.
                return true;
            }

            var matches = MaskingRegex.Matches(maskFunctionLiteral);
            FunctionSignature = matches.Count == 0 ? null : BuildSignature(matches);
            MaskOptionNode = maskOption;
            return true;
        }

        /// <summary>
        /// The first token is lowercased and later tokens keep their case, joined by the separator
        /// marker, then every double quote is removed; partial(2,"XX",1) yields the tokens partial,
        /// 2, "XX" and 1, giving partial, 2, XX and 1 joined by the marker.
        /// </summary>
        private static string BuildSignature(MatchCollection matches)
        {
            var signatureBuilder = new StringBuilder(matches[0].Value.ToLowerInvariant());
            for (int i = 1; i < matches.Count; i++)
                signatureBuilder.Append($"<sc-masking-separator>{matches[i].Value}");

            return signatureBuilder.ToString().Replace("\"",string.Empty);
        }

        public bool AnalyzeAlter(SqlAlterTableStatement alterTable)
        {
            // Only the first action of the ALTER TABLE is examined; later actions never reach the
            // masking check.
            if(
                alterTable.AlterTableAction.First is SqlAlterColumnDefinition columnDefinition)
            {
                return CheckColumnAction(columnDefinition.AlterColumnAction);
            }
            return false;
        }

        private bool CheckColumnAction(SqlAlterColumnAction action)
        {
            if (action is TSqlAlterColumnAddDropColumnMaskedOption option
                && !option.Masked.MλIsFail())
            {
                return CheckMaskingClause(option.Masked, option);
            }
            return false;
        }
        public bool CheckMaskingClause(TSqlColumnMaskedOption maskingClause,TSqlAlterColumnAddDropColumnMaskedOption maskOption)
        {
            Option<SqlExpr> maskFunctionOption = maskingClause.MaskFunction;
            if (!maskFunctionOption.MλIsFail())
            {
                return GatherMaskingFunction(maskFunctionOption, maskOption);
            }
            return false;
        }

        
        public bool AlterHasMaskingStatement(SqlAlterColumnDefinition columnDefinition, out TSqlAlterColumnAddDropColumnMaskedOption maskingAction)
        {
            // Cleared first so the out value is null whenever false is returned.
            maskingAction = null;
            if (columnDefinition.AlterColumnAction is TSqlAlterColumnAddDropColumnMaskedOption option)
            {
                return SaveMaskingStatementDefinition(option, out maskingAction);
            }
            return false;
        }
    }
}
