using System.Linq;
using Zenletia.Parsers.Coco;
using System.Collections.Generic;
using Miberia.AnsiSql.Exceptions;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {
        /// <summary>
        /// The sequence keyword is mapped through the keyword factory, which returns null when that
        /// token is absent.
        /// </summary>
        protected virtual TdTimeSeriesPrimaryTimeIndex CreateTimeSeriesPrimaryTimeIndex(Token currentSequenceKeyword,
            Token tklpar, SqlSignedNumericLiteral literal, Token tkrpar)
        {
            return new TdTimeSeriesPrimaryTimeIndex(CreateTdCurrentSequencedKeyword(currentSequenceKeyword),
                ToAtom(tklpar, Punctuator.LeftParen), literal, ToAtom(tkrpar, Punctuator.RightParen));
        }

        /// <summary>
        /// Builds the IS [NOT] IN (start TO end) range test over the preceding expression. Each
        /// token becomes an atom tagged with its keyword or punctuator, so tokens the grammar
        /// leaves out, such as NOT, can be passed as null.
        /// </summary>
        protected TdInRange CreateInRange(SqlExpr previousExpr, Token @is, Token @not, Token @in, Token lpar,
            SqlExpr rangeStart, Token to,
            SqlExpr rangeEnd, Token rpar)
        {
            return new TdInRange(previousExpr, ToAtom(@is, Keyword.Is), ToAtom(@not, Keyword.Not), ToAtom(@in, Keyword.In),
                ToAtom(lpar, Punctuator.LeftParen),
                rangeStart, ToAtom(to, Keyword.To), rangeEnd, ToAtom(rpar, Punctuator.RightParen));
        }

        /// <summary>
        /// Dialect string tokens are mapped before the base mapping: national strings count as
        /// plain strings, and character-set-suffixed strings as character-string concatenation.
        /// </summary>
        protected override LiteralKind ToLiteral(Token tk)
        {
            if (tk.kind == Tokens._STRINGN)
                return LiteralKind.String;
            if (tk.kind == Tokens._CHARSETSUFFIXEDSTRING)
                return LiteralKind.CharStringConcat;
            return base.ToLiteral(tk);
        }

        /// <summary>
        /// Returns null for a missing token so optional national literals can pass through without
        /// a check at each call site.
        /// </summary>
        protected virtual TdLiteralN ToLiteralN(Token tk, Ast.LiteralKind kind)
        {
            if (tk == null)
                return null;
            return new TdLiteralN(tk.val, kind, CreateAtomMetadata(tk));
        }

        protected virtual TdLiteralNExpr CreateLiteralNExpr(Token tkIdent)
        {
            return new TdLiteralNExpr(ToLiteralN(tkIdent, Ast.LiteralKind.N));
        }

        protected virtual TdAsLiteral CreateAsLiteral(Token tkas, SqlExpr expr)
        {
            return new TdAsLiteral(ToAtom(tkas, Keyword.As), expr);
        }

        protected virtual TdExprAsLiteral CreateExprAsLiteral(SqlExpr expr, TdAsLiteral al)
        {
            return new TdExprAsLiteral(expr, al);
        }

        protected virtual TdLiteralNameNExpr CreateLiteralNName(TdLiteralNExpr literalN)
        {
            return new TdLiteralNameNExpr(literalN);
        }

        /// <summary>
        /// Wraps the SETS and TRANSACTIONTIME COLUMN tokens of a generated-as time column as tagged
        /// atoms.
        /// </summary>
        protected virtual TdGeneratedAsTimeColumn CreateGeneratedAsTimeColumn(Token ts, Token ttc)
        {
            return new TdGeneratedAsTimeColumn(ToAtom(ts, Keyword.Sets), ToAtom(ttc, Ast.Keyword.TransactiontimeColumn));
        }

        /// <summary>
        /// A national string token used as a name becomes a literal-name node wrapping the N
        /// literal instead of an ordinary name.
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
        /// The option list is turned into a sequence node, keeping the options in their source
        /// order between the parentheses.
        /// </summary>
        protected virtual TdUsingExternalTable CreateUsingExternalTable(Token usToken, Token lpar,
            IList<TdUsingExternalTableOption> options, Token rpar)
        {
            return new TdUsingExternalTable(ToAtom(usToken, Keyword.Using), ToAtom(lpar, Punctuator.LeftParen),
                options.ToSeq(), ToAtom(rpar, Punctuator.RightParen));
        }

        /// <summary>
        /// The option key is stored as a single name node and the value as any expression, so
        /// values are not limited to literals.
        /// </summary>
        protected virtual TdUsingExternalTableOption CreateUsingExternalTableOption(Token key, Token eq, SqlExpr value)
        {
            return new TdUsingExternalTableOption(CreateSingleNameExpr(key), ToAtom(eq, Operator.Eq), value);
        }

        /// <summary>
        /// Returns the dialect role node through the base role type; the EXTERNAL token is wrapped
        /// like the others, so it can be null when the grammar does not see it.
        /// </summary>
        protected virtual SqlCreateRole CreateRole(Token create, Token external, Token role, SqlName roleName,
            IList<ISqlCreateRoleOption> options)
        {
            return new TdCreateRole(ToAtom(create, Keyword.Create), ToAtom(external, Keyword.External),
                ToAtom(role, Keyword.Role), roleName, options.ToSeq());
        }

        /// <summary>
        /// Builds the EXTERNAL SECURITY option; the privilege and trusted parts are passed on as
        /// given.
        /// </summary>
        protected virtual TdOption CreateExternalSecurity(Token external, Token security, SqlSecurityPrivilege privilege,
            Token trusted, SqlName name)
        {
            return new TdExternalSecurity(ToAtom(external, Keyword.External), ToAtom(security, Keyword.Security),
                privilege, ToAtom(trusted, Keyword.Trusted), name);
        }

        /// <summary>
        /// When any separator is not a plain dot, the names are folded left into nested
        /// set-variable dot nodes; with only dots, or no separators, the base builder handles them.
        /// Example: names a, b, c with separators d1, d2 give ((a d1 b) d2 c).
        /// </summary>
        protected override SqlName CreateNameSeq(IList<SqlName> names, IList<Token> dots)
        {
            if (dots != null && !dots.All(dot => dot.kind == Miberia.AnsiSql.Parser.Tokens._DOT))
            {
                // Assumes at least one name, and one separator before each name after the first:
                // separator i-1 joins name i to the chain built so far.
                var left = names[0];
                for (int i = 1; i < names.Count; i++)
                {
                    left = new TdSetVariablesDotName(left, ToDotOperator(dots[i - 1]), names[i]);
                }

                return left;
            }
            return base.CreateNameSeq(names, dots);
        }

        /// <summary>
        /// A CALL whose routine name, unquoted, equals DBC.SysExecSQL in any letter case becomes a
        /// dedicated system SQL call node; every other call, including one with no invocation or no
        /// routine name, goes to the base builder.
        /// </summary>
        protected override SqlCall CreateCallStatement(Token call, SqlRoutineInvocation ri)
        {
            // The null-conditional chain yields null when the invocation or its name is missing,
            // and ?? false turns that into a normal call.
            if (ri?.RoutineName?.GetName(NameFormat.UnquotedValue).Equals("DBC.SysExecSQL", System.StringComparison.OrdinalIgnoreCase) ?? false)
            {
                return new TdSysExecSqlCall(ToAtom(call,Keyword.Call),ri);
            }
            return base.CreateCallStatement(call, ri);
        }

        

        #region keywords section

        private TdAfterJournalValuesKeyword CreateTdAfterJournalValuesKeyword(Token token)
        {
            if(token == null) return null;
            // The group name passed to the mapper has to match the enum type argument on the next
            // line.
            var tokenName = "AfterJournalValues";
            var keyEnumType = mapper.GetKeyword<AfterJournalValues>(token, tokenName);
            return new TdAfterJournalValuesKeyword(token.val, keyEnumType, CreateAtomMetadata(token).ToValueTypeRef());
        }

        private TdAsOrToKeyword CreateTdAsOrToKeyword(Token token)
        {
            if(token == null) return null;
            // This group name carries an Enum suffix, unlike most others, so it must stay matched
            // to what the mapper expects for this group.
            var tokenName = "AsOrToKeywordEnum";
            var keyEnumType = mapper.GetKeyword<AsOrToKeywordEnum>(token, tokenName);
            return new TdAsOrToKeyword(token.val, keyEnumType, CreateAtomMetadata(token).ToValueTypeRef());
        }

        private TdBinaryJsonKeyword CreateTdBinaryJsonKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "BinaryJson";
            var keyEnumType = mapper.GetKeyword<BinaryJson>(token, tokenName);
            return new TdBinaryJsonKeyword(token.val, keyEnumType, CreateAtomMetadata(token).ToValueTypeRef());
        }

        private TdBlockCompressionValueKeyword CreateTdBlockCompressionValueKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "BlockCompressionValue";
            var keyEnumType = mapper.GetKeyword<BlockCompressionValue>(token, tokenName);
            return new TdBlockCompressionValueKeyword(token.val, keyEnumType, CreateAtomMetadata(token).ToValueTypeRef());
        }

        private TdCalendarValueKeyword CreateTdCalendarValues(Token token)
        {
            if(token == null) return null;
            var tokenName = "CalendarValues";
            var keyEnumType = mapper.GetKeyword<CalendarValues>(token, tokenName);
            return new TdCalendarValueKeyword(token.val, keyEnumType, CreateAtomMetadata(token).ToValueTypeRef());
        }

        private TdCharacterSetKeyword CreateCharacterSetKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "CharacterSetKeyword";
            var keyEnumType = mapper.GetKeyword<CharacterSetKeyword>(token, tokenName);
            return new TdCharacterSetKeyword(token.val, keyEnumType, CreateAtomMetadata(token).ToValueTypeRef());
        }

        private TdCollationValueKeyword CreateTdCollationValueKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "CollationValues";
            var keyEnumType = mapper.GetKeyword<CollationValues>(token, tokenName);
            return new TdCollationValueKeyword(token.val, keyEnumType, CreateAtomMetadata(token).ToValueTypeRef());
        }

        private TdCommentOnAlias CreateTdCommentOnAlias(Token token)
        {
            if(token == null) return null;
            var tokenName = "CommentOnKind";
            var keyEnumType = mapper.GetKeyword<CommentOnKind>(token, tokenName);
            return new TdCommentOnAlias(token.val, keyEnumType, CreateAtomMetadata(token).ToValueTypeRef());
        }

        private TdComputationalOperationAlias CreateTdComputationalOperationAlias(Token token)
        {
            if(token == null) return null;
            // The group name and the enum type both keep their prefix here and in the JSON
            // aggregate alias below.
            var tokenName = "T12ComputationalOperationAlias";
            var keyEnumType = mapper.GetKeyword<T12ComputationalOperationAlias>(token, tokenName);
            return new TdComputationalOperationAlias(token.val, keyEnumType, CreateAtomMetadata(token).ToValueTypeRef());
        }

        private TdCurrentSequencedKeyword CreateTdCurrentSequencedKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "CurrentSequencedKeyword";
            var keyEnumType = mapper.GetKeyword<CurrentSequencedKeyword>(token, tokenName);
            return new TdCurrentSequencedKeyword(token.val, keyEnumType, CreateAtomMetadata(token).ToValueTypeRef());
        }

        private TdDateformKeyword CreateTdDateformKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "DateformValues";
            var keyEnumType = mapper.GetKeyword<DateformValues>(token, tokenName);
            return new TdDateformKeyword(token.val, keyEnumType, CreateAtomMetadata(token).ToValueTypeRef());
        }

        private TdDocumentContentSequenceKeyword CreateTdDocumentContentSequenceKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "DocumentContentSequenceKeyword";
            var keyEnumType = mapper.GetKeyword<DocumentContentSequenceKeyword>(token, tokenName);
            return new TdDocumentContentSequenceKeyword(token.val, keyEnumType, CreateAtomMetadata(token).ToValueTypeRef());
        }

        private TdFlushOptionsKeyword CreateTdFlushOptions(Token token)
        {
            if(token == null) return null;
            var tokenName = "FlushOptions";
            var keyEnumType = mapper.GetKeyword<FlushOptions>(token, tokenName);
            return new TdFlushOptionsKeyword(token.val, keyEnumType, CreateAtomMetadata(token).ToValueTypeRef());
        }

        private TdFunctionValuesKeyword CreateTdFunctionValuesKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "FunctionValues";
            var keyEnumType = mapper.GetKeyword<FunctionValues>(token, tokenName);
            return new TdFunctionValuesKeyword(token.val, keyEnumType, CreateAtomMetadata(token).ToValueTypeRef());
        }

        private TdHexadecimalLiteralAlias CreateTdHexadecimalLiteralAlias(Token token)
        {
            if(token == null) return null;
            var tokenName = "HexadecimalLiteralTypeKind";
            var keyEnumType = mapper.GetKeyword<HexadecimalLiteralTypeKind>(token, tokenName);
            return new TdHexadecimalLiteralAlias(token.val, keyEnumType, CreateAtomMetadata(token).ToValueTypeRef());
        }

        private TdInExCludingKeyword CreateTdInExcludingKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "InExCludingKeyword";
            var keyEnumType = mapper.GetKeyword<InExCludingKeyword>(token, tokenName);
            return new TdInExCludingKeyword(token.val, keyEnumType, CreateAtomMetadata(token).ToValueTypeRef());
        }

        private TdIOUnitsKeyword CreateTdIOUnitsKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "IOUnitsKeyword";
            var keyEnumType = mapper.GetKeyword<IOUnitsKeyword>(token, tokenName);
            return new TdIOUnitsKeyword(token.val, keyEnumType, CreateAtomMetadata(token).ToValueTypeRef());
        }

        private TdInsInsertKeyword CreateTdInsInsertKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "InsInsertKeyword";
            var keyEnumType = mapper.GetKeyword<InsInsertKeyword>(token, tokenName);
            return new TdInsInsertKeyword(token.val, keyEnumType, CreateAtomMetadata(token).ToValueTypeRef());
        }

        private TdJsonAggOrComposeAlias CreateTdJsonAggOrComposeAlias(Token token)
        {
            if(token == null) return null;
            var tokenName = "T12JsonAggOrComposeKind";
            var keyEnumType = mapper.GetKeyword<T12JsonAggOrComposeKind>(token, tokenName);
            return new TdJsonAggOrComposeAlias(token.val, keyEnumType, CreateAtomMetadata(token).ToValueTypeRef());
        }

        private TdJsonShredBatchAlias CreateTdJsonShredBatchAlias(Token token)
        {
            if(token == null) return null;
            var tokenName = "JsonShredBatchKind";
            var keyEnumType = mapper.GetKeyword<JsonShredBatchKind>(token, tokenName);
            return new TdJsonShredBatchAlias(token.val, keyEnumType, CreateAtomMetadata(token).ToValueTypeRef());
        }

        private TdLanguageNameKeyword CreateTdLanguageNameKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "LanguageNameKeyword";
            var keyEnumType = mapper.GetKeyword<LanguageNameKeyword>(token, tokenName);
            return new TdLanguageNameKeyword(token.val, keyEnumType, CreateAtomMetadata(token).ToValueTypeRef());
        }

        private TdLoggingOptionKeyword CreateTdLoggingOptionKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "LoggingOptionKeyword";
            var keyEnumType = mapper.GetKeyword<LoggingOptionKeyword>(token, tokenName);
            return new TdLoggingOptionKeyword(token.val, keyEnumType, CreateAtomMetadata(token).ToValueTypeRef());
        }

        private TdNoReadsModifiesKeyword CreateTdNoReadsModifiesKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "NoReadsModifiesKeyword";
            var keyEnumType = mapper.GetKeyword<NoReadsModifiesKeyword>(token, tokenName);
            return new TdNoReadsModifiesKeyword(token.val, keyEnumType, CreateAtomMetadata(token).ToValueTypeRef());
        }

        private TdNotationValueKeyword CreateTdNotationValues(Token token)
        {
            if(token == null) return null;
            var tokenName = "NotationValues";
            var keyEnumType = mapper.GetKeyword<NotationValues>(token, tokenName);
            return new TdNotationValueKeyword(token.val, keyEnumType, CreateAtomMetadata(token).ToValueTypeRef());
        }

        private TdParameterStyleKeyword CreateTdParameterStyleKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "ParameterStyleKeyword";
            var keyEnumType = mapper.GetKeyword<ParameterStyleKeyword>(token, tokenName);
            return new TdParameterStyleKeyword(token.val, keyEnumType, CreateAtomMetadata(token).ToValueTypeRef());
        }

        private TdServerCharacterSetKeyword CreateTdServerCharacterSet(Token token)
        {
            if(token == null) return null;
            var tokenName = "ServerCharacterSetValue";
            var keyEnumType = mapper.GetKeyword<ServerCharacterSetValue>(token, tokenName);
            return new TdServerCharacterSetKeyword(token.val, keyEnumType, CreateAtomMetadata(token).ToValueTypeRef());
        }

        private TdSessionDebugTypeKeyword CreateTdSessionDebugType(Token token)
        {
            if(token == null) return null;
            var tokenName = "SessionDebugType";
            var keyEnumType = mapper.GetKeyword<SessionDebugType>(token, tokenName);
            return new TdSessionDebugTypeKeyword(token.val, keyEnumType, CreateAtomMetadata(token).ToValueTypeRef());
        }

        private TdSetOrResetKeyword CreateTdSetResetKeyword(Token token)
        {
            if(token == null) return null;
            var tokenName = "SetOrResetKeyword";
            var keyEnumType = mapper.GetKeyword<SetOrResetKeyword>(token, tokenName);
            return new TdSetOrResetKeyword(token.val, keyEnumType, CreateAtomMetadata(token).ToValueTypeRef());
        }

        #endregion

        #region private static field

        /// <summary>
        /// Static, so one mapper is shared by every parser instance; it is not assigned anywhere in
        /// this code.
        /// </summary>
        private static TdKeywordMapper mapper;

        #endregion
    }
}
