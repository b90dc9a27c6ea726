/*
 * Turns tokens and sub-nodes handed over by the grammar into dialect-specific AST nodes, extending
 * the ANSI SQL parser's factory methods. A few base factories are overridden (literal kinds, name
 * expressions, dotted name sequences, CALL statements); each checks for a dialect case and
 * otherwise defers to the base implementation. The keyword region holds small helpers, each
 * turning one token into a typed keyword atom. Each asks the `mapper` field for the matching enum
 * value and attaches metadata from CreateAtomMetadata. Every keyword helper and ToLiteralN return
 * null for a null token, so optional grammar pieces flow through as null children instead of
 * failing.
 */
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using System.Collections.Generic;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {
        /// <summary>
        /// Builds the primary time index from its keyword, parentheses and numeric literal. The
        /// keyword goes through CreateTdCurrentSequencedKeyword, which yields null when the keyword
        /// token is null, so the index can carry a null keyword. The two parenthesis tokens become
        /// Lpar/Rpar punctuator atoms, and the literal is stored as given.
        /// </summary>
        protected virtual TdTimeSeriesPrimaryTimeIndex CreateTimeSeriesPrimaryTimeIndex(Token currentSequenceKeyword,
            Token tklpar, SqlSignedNumericLiteral literal, Token tkrpar)
        {
            return new TdTimeSeriesPrimaryTimeIndex(CreateTdCurrentSequencedKeyword(currentSequenceKeyword),
                ToAtom(tklpar, Punctuator.Lpar), literal, ToAtom(tkrpar, Punctuator.Rpar));
        }

        /// <summary>
        /// previousExpr is the already-parsed left operand; the remaining arguments follow token
        /// order, as in expr IS NOT IN (start TO end). Each keyword token becomes an ANSI keyword
        /// atom and the parentheses become punctuator atoms. The two range bounds are kept as
        /// arbitrary expressions.
        /// </summary>
        protected TdInRange CreateInRange(SqlExpr previousExpr, Token @is, Token @not, Token @in, Token lpar,
            SqlExpr rangeStart, Token to,
            SqlExpr rangeEnd, Token rpar)
        {
            return new TdInRange(previousExpr, ToAtom(@is, global::Miberia.AnsiSql.AST.Keyword.Is), ToAtom(@not, global::Miberia.AnsiSql.AST.Keyword.Not), ToAtom(@in, global::Miberia.AnsiSql.AST.Keyword.In),
                ToAtom(lpar, Punctuator.Lpar),
                rangeStart, ToAtom(to, global::Miberia.AnsiSql.AST.Keyword.To), rangeEnd, ToAtom(rpar, Punctuator.Rpar));
        }

        /// <summary>
        /// Both the N-prefixed string token and the character-set-suffixed string token are
        /// classified as plain String literals, so later stages see them like ordinary strings. Any
        /// other token kind is decided by the base parser.
        /// </summary>
        protected override global::Miberia.AnsiSql.AST.LiteralKind ToLiteral(Token tk)
        {
            if (tk.kind == Tokens._STRINGN)
                return global::Miberia.AnsiSql.AST.LiteralKind.String;
            if (tk.kind == Tokens._CHARSETSUFFIXEDSTRING)
                return global::Miberia.AnsiSql.AST.LiteralKind.String;
            return base.ToLiteral(tk);
        }

        /// <summary>
        /// A null token returns null rather than throwing, which lets callers pass an optional
        /// token straight through. Otherwise the token text is kept verbatim with the kind the
        /// caller supplies.
        /// </summary>
        protected virtual TdLiteralN ToLiteralN(Token tk, Ast.LiteralKind kind)
        {
            if (tk == null)
                return null;
            return new TdLiteralN(tk.val, kind, ref CreateAtomMetadata(tk));
        }

        /// <summary>
        /// Always tags the literal as LiteralKind.LiteralN, whatever token kind arrives. A null
        /// token produces an expression wrapping a null literal, because ToLiteralN returns null.
        /// </summary>
        protected virtual TdLiteralNExpr CreateLiteralNExpr(Token tkIdent)
        {
            return new TdLiteralNExpr(ToLiteralN(tkIdent, Ast.LiteralKind.LiteralN));
        }

        /// <summary>
        /// Pairs the AS keyword atom with the expression that follows it; CreateExprAsLiteral then
        /// attaches this pair to the expression it applies to.
        /// </summary>
        protected virtual TdAsLiteral CreateAsLiteral(Token tkas, SqlExpr expr)
        {
            return new TdAsLiteral(ToAtom(tkas, global::Miberia.AnsiSql.AST.Keyword.Aas), expr);
        }

        protected virtual TdExprAsLiteral CreateExprAsLiteral(SqlExpr expr, TdAsLiteral al)
        {
            return new TdExprAsLiteral(expr, al);
        }

        /// <summary>
        /// Wraps a literal-N expression so it can stand where a name is expected; CreateAstNameExpr
        /// uses it for N-string tokens.
        /// </summary>
        protected virtual TdLiteralNameNExpr CreateLiteralNName(TdLiteralNExpr literalN)
        {
            return new TdLiteralNameNExpr(literalN);
        }

        /// <summary>
        /// The first token is mapped to the Sets keyword and the second to TimeColumn; the node
        /// holds only these two atoms.
        /// </summary>
        protected virtual TdGeneratedAsTimeColumn CreateGeneratedAsTimeColumn(Token ts, Token ttc)
        {
            return new TdGeneratedAsTimeColumn(ToAtom(ts, global::Miberia.AnsiSql.AST.Keyword.Sets), ToAtom(ttc, Ast.Keyword.TimeColumn));
        }

        /// <summary>
        /// name is dereferenced here, so a null token throws. An N-string token used in name
        /// position is built as CreateLiteralNExpr wrapped by CreateLiteralNName, keeping its
        /// literal nature. Every other token kind becomes an ordinary name through the base parser.
        /// </summary>
        protected override SqlExprName CreateAstNameExpr(Token name)
        {
            if (name.kind.Equals(Tokens._STRINGN))
            {
                return CreateLiteralNName(CreateLiteralNExpr(name));
            }

            return base.CreateAstNameExpr(name);
        }

        /// <summary>
        /// The option list is converted with ToSeq in its original order, between the USING keyword
        /// and the parenthesis atoms.
        /// </summary>
        protected virtual TdUsingExternalTable CreateUsingExternalTable(Token usToken, Token lpar,
            IList<TdUsingExternalTableOption> options, Token rpar)
        {
            return new TdUsingExternalTable(ToAtom(usToken, global::Miberia.AnsiSql.AST.Keyword.Using), ToAtom(lpar, Punctuator.Lpar),
                options.ToSeq(), ToAtom(rpar, Punctuator.Rpar));
        }

        /// <summary>
        /// The option key token becomes a single-part name expression and the separator becomes an
        /// Equal operator atom. The value can be any expression.
        /// </summary>
        protected virtual TdUsingExternalTableOption CreateUsingExternalTableOption(Token key, Token eq, SqlExpr value)
        {
            return new TdUsingExternalTableOption(CreateSingleNameExpr(key), ToAtom(eq, global::Miberia.AnsiSql.AST.Operator.Equal), value);
        }

        /// <summary>
        /// Declared to return SqlCreateRole but always builds a TdCreateRole. The role name and the
        /// option list (via ToSeq) are passed through unchanged.
        /// </summary>
        protected virtual SqlCreateRole CreateRole(Token create, Token external, Token role, SqlName roleName,
            IList<ISqlCreateRoleOption> options)
        {
            return new TdCreateRole(ToAtom(create, global::Miberia.AnsiSql.AST.Keyword.Create), ToAtom(external, global::Miberia.AnsiSql.AST.Keyword.External),
                ToAtom(role, global::Miberia.AnsiSql.AST.Keyword.Role), roleName, options.ToSeq());
        }

        /// <summary>
        /// Declared to return TdOption but always builds a TdExternalSecurity from its keywords,
        /// the privilege and the trailing name.
        /// </summary>
        protected virtual TdOption CreateExternalSecurity(Token external, Token security, SqlSecurityPrivilege privilege,
            Token trusted, SqlName name)
        {
            return new TdExternalSecurity(ToAtom(external, global::Miberia.AnsiSql.AST.Keyword.External), ToAtom(security, global::Miberia.AnsiSql.AST.Keyword.Security),
                privilege, ToAtom(trusted, global::Miberia.AnsiSql.AST.Keyword.Trusted), name);
        }

        /// <summary>
        /// The dialect path runs only when dots is non-null and at least one separator is not the
        /// ANSI _DOT token kind. An empty or null dots list, or one made only of plain dots, goes
        /// to the base parser.
        /// </summary>
        protected override SqlName CreateNameSeq(IList<SqlName> names, IList<Token> dots)
        {
            if (dots != null && !dots.All(dot => dot.kind == Miberia.AnsiSql.Parser.Tokens._DOT))
            {
                // names is folded from the left, with the separator at i-1 joining names[i] to
                // everything before it. Example: names [a, b, c] with dots [d0, d1] give
                // Dot(Dot(a, d0, b), d1, c). names must be non-empty and dots must hold at least
                // names.Count - 1 entries, or indexing fails.
                var left = names[0];
                for (int i = 1; i < names.Count; i++)
                {
                    left = new TdSetVariablesDotName(left, ToDotOperator(dots[i - 1]), names[i]);
                }

                return left;
            }
            return base.CreateNameSeq(names, dots);
        }

        protected override SqlCall CreateCallStatement(Token call, SqlRoutineInvocation ri)
        {
            // The routine name is rendered in simple qualified form and compared to
            // DBC.SysExecSQL, ignoring case, so dbc.sysexecsql also matches. A null invocation or
            // routine name makes the chain null, and ?? false sends it to the base CALL node.
            if (ri?.RoutineName?.GetName(NameFormat.SimpleQualified).Equals("DBC.SysExecSQL", System.StringComparison.OrdinalIgnoreCase) ?? false)
            {
                // Only the CALL keyword atom and the invocation are kept; the arguments stay
                // inside ri.
                return new TdSysExecSqlCall(ToAtom(call,global::Miberia.AnsiSql.AST.Keyword.Call),ri);
            }
            return base.CreateCallStatement(call, ri);
        }

        

        #region keywords section

        /// <summary>
        /// Every helper in this region follows the same pattern. A null token returns null.
        /// tokenName is the enum type's name as a string, matching the type argument given to
        /// mapper.GetKeyword here. The token text is stored verbatim next to the mapped enum value,
        /// and the atom metadata is passed by ref.
        /// </summary>
        private TdAfterJournalValuesKeyword CreateTdAfterJournalValuesKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "AfterJournalValues";
            var keyEnumType = mapper.GetKeyword<AfterJournalValues>(token, tokenName);
            return new TdAfterJournalValuesKeyword(token.val, keyEnumType, ref CreateAtomMetadata(token));
        }

        /// <summary>
        /// The string here carries the Enum suffix because the enum type itself is named
        /// AsOrToKeywordEnum.
        /// </summary>
        private TdAsOrToKeyword CreateTdAsOrToKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "AsOrToKeywordEnum";
            var keyEnumType = mapper.GetKeyword<AsOrToKeywordEnum>(token, tokenName);
            return new TdAsOrToKeyword(token.val, keyEnumType, ref CreateAtomMetadata(token));
        }

        private TdBinaryJsonKeyword CreateTdBinaryJsonKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "BinaryJson";
            var keyEnumType = mapper.GetKeyword<BinaryJson>(token, tokenName);
            return new TdBinaryJsonKeyword(token.val, keyEnumType, ref CreateAtomMetadata(token));
        }

        private TdBlockCompressionValueKeyword CreateTdBlockCompressionValueKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "BlockCompressionValue";
            var keyEnumType = mapper.GetKeyword<BlockCompressionValue>(token, tokenName);
            return new TdBlockCompressionValueKeyword(token.val, keyEnumType, ref CreateAtomMetadata(token));
        }

        /// <summary>
        /// The method name ends in Values, but the node built is a TdCalendarValueKeyword mapped
        /// through the CalendarValues enum.
        /// </summary>
        private TdCalendarValueKeyword CreateTdCalendarValues(Token token)
        {
            if(token == null) return null;
            var tokenName = "CalendarValues";
            var keyEnumType = mapper.GetKeyword<CalendarValues>(token, tokenName);
            return new TdCalendarValueKeyword(token.val, keyEnumType, ref CreateAtomMetadata(token));
        }

        /// <summary>
        /// Unlike its neighbours, this method name has no Td prefix, but it follows the same null
        /// check and mapping steps.
        /// </summary>
        private TdCharacterSetKeyword CreateCharacterSetKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "CharacterSetKeyword";
            var keyEnumType = mapper.GetKeyword<CharacterSetKeyword>(token, tokenName);
            return new TdCharacterSetKeyword(token.val, keyEnumType, ref CreateAtomMetadata(token));
        }

        private TdCollationValueKeyword CreateTdCollationValueKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "CollationValues";
            var keyEnumType = mapper.GetKeyword<CollationValues>(token, tokenName);
            return new TdCollationValueKeyword(token.val, keyEnumType, ref CreateAtomMetadata(token));
        }

        private TdCommentOnAlias CreateTdCommentOnAlias(Token token)
        {
            if(token == null) return null;
            var tokenName = "CommentOnKind";
            var keyEnumType = mapper.GetKeyword<CommentOnKind>(token, tokenName);
            return new TdCommentOnAlias(token.val, keyEnumType, ref CreateAtomMetadata(token));
        }

        /// <summary>
        /// The enum is T12ComputationalOperationAlias, and its name string keeps the T12 prefix
        /// while the node type uses Td.
        /// </summary>
        private TdComputationalOperationAlias CreateTdComputationalOperationAlias(Token token)
        {
            if(token == null) return null;
            var tokenName = "T12ComputationalOperationAlias";
            var keyEnumType = mapper.GetKeyword<T12ComputationalOperationAlias>(token, tokenName);
            return new TdComputationalOperationAlias(token.val, keyEnumType, ref CreateAtomMetadata(token));
        }

        /// <summary>
        /// CreateTimeSeriesPrimaryTimeIndex calls this helper, so a null keyword token leaves that
        /// index with a null keyword child.
        /// </summary>
        private TdCurrentSequencedKeyword CreateTdCurrentSequencedKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "CurrentSequencedKeyword";
            var keyEnumType = mapper.GetKeyword<CurrentSequencedKeyword>(token, tokenName);
            return new TdCurrentSequencedKeyword(token.val, keyEnumType, ref CreateAtomMetadata(token));
        }

        private TdDateformKeyword CreateTdDateformKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "DateformValues";
            var keyEnumType = mapper.GetKeyword<DateformValues>(token, tokenName);
            return new TdDateformKeyword(token.val, keyEnumType, ref CreateAtomMetadata(token));
        }

        private TdDocumentContentSequenceKeyword CreateTdDocumentContentSequenceKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "DocumentContentSequenceKeyword";
            var keyEnumType = mapper.GetKeyword<DocumentContentSequenceKeyword>(token, tokenName);
            return new TdDocumentContentSequenceKeyword(token.val, keyEnumType, ref CreateAtomMetadata(token));
        }

        /// <summary>
        /// The method name drops the Keyword suffix, but the node built is a TdFlushOptionsKeyword
        /// over the FlushOptions enum.
        /// </summary>
        private TdFlushOptionsKeyword CreateTdFlushOptions(Token token)
        {
            if(token == null) return null;
            var tokenName = "FlushOptions";
            var keyEnumType = mapper.GetKeyword<FlushOptions>(token, tokenName);
            return new TdFlushOptionsKeyword(token.val, keyEnumType, ref CreateAtomMetadata(token));
        }

        private TdFunctionValuesKeyword CreateTdFunctionValuesKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "FunctionValues";
            var keyEnumType = mapper.GetKeyword<FunctionValues>(token, tokenName);
            return new TdFunctionValuesKeyword(token.val, keyEnumType, ref CreateAtomMetadata(token));
        }

        private TdHexadecimalLiteralAlias CreateTdHexadecimalLiteralAlias(Token token)
        {
            if(token == null) return null;
            var tokenName = "HexadecimalLiteralTypeKind";
            var keyEnumType = mapper.GetKeyword<HexadecimalLiteralTypeKind>(token, tokenName);
            return new TdHexadecimalLiteralAlias(token.val, keyEnumType, ref CreateAtomMetadata(token));
        }

        /// <summary>
        /// The enum and node type spell the word InExCluding, while the method name spells it
        /// InExcluding; the tokenName string follows the enum spelling.
        /// </summary>
        private TdInExCludingKeyword CreateTdInExcludingKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "InExCludingKeyword";
            var keyEnumType = mapper.GetKeyword<InExCludingKeyword>(token, tokenName);
            return new TdInExCludingKeyword(token.val, keyEnumType, ref CreateAtomMetadata(token));
        }

        private TdIOUnitsKeyword CreateTdIOUnitsKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "IOUnitsKeyword";
            var keyEnumType = mapper.GetKeyword<IOUnitsKeyword>(token, tokenName);
            return new TdIOUnitsKeyword(token.val, keyEnumType, ref CreateAtomMetadata(token));
        }

        private TdInsInsertKeyword CreateTdInsInsertKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "InsInsertKeyword";
            var keyEnumType = mapper.GetKeyword<InsInsertKeyword>(token, tokenName);
            return new TdInsInsertKeyword(token.val, keyEnumType, ref CreateAtomMetadata(token));
        }

        /// <summary>
        /// The enum T12JsonAggOrComposeKind keeps its T12 prefix in the name string, and the result
        /// is a TdJsonAggOrComposeAlias.
        /// </summary>
        private TdJsonAggOrComposeAlias CreateTdJsonAggOrComposeAlias(Token token)
        {
            if(token == null) return null;
            var tokenName = "T12JsonAggOrComposeKind";
            var keyEnumType = mapper.GetKeyword<T12JsonAggOrComposeKind>(token, tokenName);
            return new TdJsonAggOrComposeAlias(token.val, keyEnumType, ref CreateAtomMetadata(token));
        }

        private TdJsonShredBatchAlias CreateTdJsonShredBatchAlias(Token token)
        {
            if(token == null) return null;
            var tokenName = "JsonShredBatchKind";
            var keyEnumType = mapper.GetKeyword<JsonShredBatchKind>(token, tokenName);
            return new TdJsonShredBatchAlias(token.val, keyEnumType, ref CreateAtomMetadata(token));
        }

        private TdLanguageNameKeyword CreateTdLanguageNameKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "LanguageNameKeyword";
            var keyEnumType = mapper.GetKeyword<LanguageNameKeyword>(token, tokenName);
            return new TdLanguageNameKeyword(token.val, keyEnumType, ref CreateAtomMetadata(token));
        }

        private TdLoggingOptionKeyword CreateTdLoggingOptionKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "LoggingOptionKeyword";
            var keyEnumType = mapper.GetKeyword<LoggingOptionKeyword>(token, tokenName);
            return new TdLoggingOptionKeyword(token.val, keyEnumType, ref CreateAtomMetadata(token));
        }

        private TdNoReadsModifiesKeyword CreateTdNoReadsModifiesKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "NoReadsModifiesKeyword";
            var keyEnumType = mapper.GetKeyword<NoReadsModifiesKeyword>(token, tokenName);
            return new TdNoReadsModifiesKeyword(token.val, keyEnumType, ref CreateAtomMetadata(token));
        }

        /// <summary>
        /// The method name ends in Values after the enum, but the node built is the singular
        /// TdNotationValueKeyword.
        /// </summary>
        private TdNotationValueKeyword CreateTdNotationValues(Token token)
        {
            if(token == null) return null;
            var tokenName = "NotationValues";
            var keyEnumType = mapper.GetKeyword<NotationValues>(token, tokenName);
            return new TdNotationValueKeyword(token.val, keyEnumType, ref CreateAtomMetadata(token));
        }

        private TdParameterStyleKeyword CreateTdParameterStyleKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "ParameterStyleKeyword";
            var keyEnumType = mapper.GetKeyword<ParameterStyleKeyword>(token, tokenName);
            return new TdParameterStyleKeyword(token.val, keyEnumType, ref CreateAtomMetadata(token));
        }

        /// <summary>
        /// The mapped enum is ServerCharacterSetValue, and the returned node is a
        /// TdServerCharacterSetKeyword.
        /// </summary>
        private TdServerCharacterSetKeyword CreateTdServerCharacterSet(Token token)
        {
            if(token == null) return null;
            var tokenName = "ServerCharacterSetValue";
            var keyEnumType = mapper.GetKeyword<ServerCharacterSetValue>(token, tokenName);
            return new TdServerCharacterSetKeyword(token.val, keyEnumType, ref CreateAtomMetadata(token));
        }

        private TdSessionDebugTypeKeyword CreateTdSessionDebugType(Token token)
        {
            if(token == null) return null;
            var tokenName = "SessionDebugType";
            var keyEnumType = mapper.GetKeyword<SessionDebugType>(token, tokenName);
            return new TdSessionDebugTypeKeyword(token.val, keyEnumType, ref CreateAtomMetadata(token));
        }

        /// <summary>
        /// The method says SetReset, but the enum and node are named SetOrResetKeyword; tokenName
        /// follows the enum.
        /// </summary>
        private TdSetOrResetKeyword CreateTdSetResetKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "SetOrResetKeyword";
            var keyEnumType = mapper.GetKeyword<SetOrResetKeyword>(token, tokenName);
            return new TdSetOrResetKeyword(token.val, keyEnumType, ref CreateAtomMetadata(token));
        }

        #endregion
    }
}
