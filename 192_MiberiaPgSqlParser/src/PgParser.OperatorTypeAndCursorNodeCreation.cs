/*
 * Builds PostgreSQL-specific AST nodes from the tokens and already-built child nodes that the
 * caller passes in. Most methods turn each raw token into an atom tagged with a keyword, operator
 * or punctuator enum, through ToAtom or a lookup in the shared mapper, and then construct one Pg
 * node around those atoms and the children. The two overrides, ToSqlTypeAlias and
 * ToUnaryOperation, try the PostgreSQL cases first and hand anything else to the base SqlParser.
 * The methods keep no state of their own beyond reading the mapper, so they need no particular
 * order of calls.
 */
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.KeywordMapping;
using static Miberia.AnsiSql.Parser.Tokens;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using PgKeywords = Miberia.Pg.Sql.Ast.Keyword;
using PgOperators = Miberia.Pg.Sql.Ast.Operator;

namespace Miberia.Pg.Sql.Parser
{
    /// <summary>
    /// PgParser class.
    /// Is the class that represents the parser for PostgreSQL.
    /// <remarks>This class contains all the functions that are used to create all the <see cref="ISqlStatement" /> objects
    /// to transform a PostgreSQL code to AST code.</remarks>
    /// </summary>
    public partial class PgParser : SqlParser
    {
        /// <summary>
        /// Builds a simple data type whose optional bracketed size is kept as separate atoms. The
        /// brackets are tagged with the ANSI Lbracket and Rbracket punctuators, so the node can
        /// reproduce the source text around datatypeSize.
        /// </summary>
        protected virtual SqlDataType CreateSimpleDataType(Token lbracket, SqlTypeAliasKeywordBase typeAlias, Token rbracker,
            SqlDataTypeSize datatypeSize)
        {
            return new PgSimpleDataType(ToAtom(lbracket, Miberia.AnsiSql.AST.Punctuator.Lbracket),
                typeAlias, ToAtom(rbracker, Miberia.AnsiSql.AST.Punctuator.Rbracket), datatypeSize);
        }

        /// <summary>
        /// Resolves a type alias token to a PostgreSQL alias keyword when the mapper knows it, and
        /// otherwise defers to the ANSI resolution.
        /// </summary>
        protected override SqlTypeAliasKeywordBase ToSqlTypeAlias(Token tk)
        {
            // The mapper looks the token up in the PgTypeAlias enum, using the enum's name as the
            // lookup category.
            var token = mapper.GetKeyword<PgTypeAlias>(tk, nameof(PgTypeAlias));
            // A result equal to default(PgTypeAlias) is treated as "not a PostgreSQL alias". This
            // means an alias that maps to the enum's default member also falls through to the base
            // method.
            if (token is not default(PgTypeAlias))
                return new PgTypeAliasKeyword(tk.val, token, ref CreateAtomMetadata(tk, out var _));
            
            return base.ToSqlTypeAlias(tk);
        }

        /// <summary>
        /// expr is nullable, so an array dimension can be written with or without a size between
        /// the brackets; the bracket atoms are recorded either way.
        /// </summary>
        protected virtual PgArraySizeType CreateArraySizeType(Token lBracket, SqlExpr? expr, Token rBracket)
        {
            return new PgArraySizeType(ToAtom(lBracket, Miberia.AnsiSql.AST.Punctuator.Lbracket), expr,
                ToAtom(rBracket, Miberia.AnsiSql.AST.Punctuator.Rbracket));
        }

        #region commune rules
        /// <summary>
        /// Wraps the VARIADIC token as a PostgreSQL keyword atom for a parameter mode.
        /// </summary>
        protected virtual PgVariadicParameterMode CreateVariadicParameterMode(Token token)
        {
            return new PgVariadicParameterMode(ToAtom(token, PgKeywords.Variadic, false));
        }
        #endregion

        #region Operators
        /// <summary>
        /// Modulo does not get a dedicated Pg node. It is built by the general multiplicative
        /// factory, so it takes the same node shape as the other multiplicative operators.
        /// </summary>
        protected SqlExpr CreateModuloOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return CreateGeneralMultiplicativeExpression(left, oper, right);
        }

        /// <summary>
        /// Each binary factory from here on has the same shape. The operator token becomes an atom
        /// tagged with one PgOperators member, and the left and right operands are stored unchanged
        /// in a node type specific to that operator.
        /// </summary>
        protected SqlExpr CreateExclusiveOrOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgExclusiveOrOperator(left, ToAtom(oper, PgOperators.ExclusiveOr), right);
        }

        protected SqlExpr CreateExponentiationOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgExponentiationOperator(left, ToAtom(oper, PgOperators.Circumflex), right);
        }

        protected SqlExpr CreateLeftContainedOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgLeftContainedOperator(left, ToAtom(oper, PgOperators.LeftContained), right);
        }

        protected SqlExpr CreateRightContainedOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgRightContainedOperator(left, ToAtom(oper, PgOperators.RightContained), right);
        }

        protected SqlExpr CreateExtendLeftOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgExtendLeftOperator(left, ToAtom(oper, PgOperators.ExtendLeft), right);
        }

        protected SqlExpr CreateExtendRightOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgExtendRightOperator(left, ToAtom(oper, PgOperators.ExtendRight), right);
        }

        protected SqlExpr CreateAdjacentOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgAdjacentOperator(left, ToAtom(oper, PgOperators.Adjacent), right);
        }

        protected SqlExpr CreateSubNetRightEqualOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgSubNetRightEqualOperator(left, ToAtom(oper, PgOperators.SubNetRightEqual), right);
        }

        protected SqlExpr CreateSubNetLeftEqualOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgSubNetLeftEqualOperator(left, ToAtom(oper, PgOperators.SubNetLeftEqual), right);
        }

        protected SqlExpr CreateExtractNOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgExtractNOperator(left, ToAtom(oper, PgOperators.ExtractN), right);
        }

        protected SqlExpr CreateExtractNTextOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgExtractNTextOperator(left, ToAtom(oper, PgOperators.ExtractNText), right);
        }

        protected SqlExpr CreateExtractSubObjectOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgExtractSubObjectOperator(left, ToAtom(oper, PgOperators.ExtractSubObject), right);
        }

        protected SqlExpr CreateExtractSubObjectTextOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgExtractSubObjectTextOperator(left, ToAtom(oper, PgOperators.ExtractSubObjectText), right);
        }

        /// <summary>
        /// The ? token is tagged with the QuestionMark operator member rather than a name matching
        /// the node type.
        /// </summary>
        protected SqlExpr CreateIsTopKeyOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgIsTopKeyOperator(left, ToAtom(oper, PgOperators.QuestionMark), right);
        }

        protected SqlExpr CreateAnyTopKeyOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgAnyTopKeyOperator(left, ToAtom(oper, PgOperators.AnyTopKey), right);
        }

        protected SqlExpr CreateAllTopKeyOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgAllTopKeyOperator(left, ToAtom(oper, PgOperators.AllTopKey), right);
        }

        protected SqlExpr CreateDeleteFieldOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgDeleteFieldOperator(left, ToAtom(oper, PgOperators.DeleteField), right);
        }

        protected SqlExpr CreatePathAnyItemOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgPathAnyItemOperator(left, ToAtom(oper, PgOperators.PathAnyItem), right);
        }

        protected SqlExpr CreatePathCheckOperatorr(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgPathCheckOperator(left, ToAtom(oper, PgOperators.PathCheck), right);
        }

        protected SqlExpr CreateClosestPointOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgClosestPointOperator(left, ToAtom(oper, PgOperators.ClosestPoint), right);
        }

        protected SqlExpr CreateDistanceBetweenOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgDistanceBetweenOperator(left, ToAtom(oper, PgOperators.DistanceBetween), right);
        }

        protected SqlExpr CreateStrictBelowOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgStrictBelowOperator(left, ToAtom(oper, PgOperators.StrictBelow), right);
        }

        protected SqlExpr CreateStrictAboveOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgStrictAboveOperator(left, ToAtom(oper, PgOperators.StrictAbove), right);
        }

        protected SqlExpr CreateExtendAboveOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgExtendAboveOperator(left, ToAtom(oper, PgOperators.ExtendAbove), right);
        }

        protected SqlExpr CreateExtendBelowOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgExtendBelowOperator(left, ToAtom(oper, PgOperators.ExtendBelow), right);
        }

        protected SqlExpr CreateIsBelowOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgIsBelowOperator(left, ToAtom(oper, PgOperators.IsBelow), right);
        }

        protected SqlExpr CreateIsAboveOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgIsAboveOperator(left, ToAtom(oper, PgOperators.IsAbove), right);
        }

        protected SqlExpr CreateObjectIntersectOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgObjectIntersectOperator(left, ToAtom(oper, PgOperators.ObjectIntersect), right);
        }

        /// <summary>
        /// The Pararell spelling is used consistently in the method, node and enum member, so all
        /// three must be renamed together.
        /// </summary>
        protected SqlExpr CreateArePararellOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgArePararellOperator(left, ToAtom(oper, PgOperators.ArePararell), right);
        }

        protected SqlExpr CreateAreTheSameOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgAreTheSameOperator(left, ToAtom(oper, PgOperators.AreTheSame), right);
        }

        protected SqlExpr CreateArePerpendicularOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgArePerpendicularOperator(left, ToAtom(oper, PgOperators.ArePerpendicular), right);
        }

        protected SqlExpr CreateMatchQueryOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgMatchQueryOperator(left, ToAtom(oper, PgOperators.MatchQuery), right);
        }

        protected SqlExpr CreateAndQueryOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgAndQueryOperator(left, ToAtom(oper, PgOperators.Overlap), right);
        }

        protected SqlExpr CreateMatchSensitiveOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgMatchSensitiveOperator(left, ToAtom(oper, PgOperators.MatchSensitive), right);
        }

        protected SqlExpr CreateMatchInsensitiveOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgMatchInsensitiveOperator(left, ToAtom(oper, PgOperators.MatchInsensitive), right);
        }

        protected SqlExpr CreateNotMatchSensitiveOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgNotMatchSensitiveOperator(left, ToAtom(oper, PgOperators.NotMatchSensitive), right);
        }

        protected SqlExpr CreateNotMatchInsensitiveOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgNotMatchInsensitiveOperator(left, ToAtom(oper, PgOperators.NotMatchInsensitive), right);
        }

        /// <summary>
        /// Any operator the grammar classifies as user-defined is collapsed into one node kind. The
        /// token's own text is carried by the atom, and the tag is only UserDefinedOperator.
        /// </summary>
        protected SqlExpr CreateUserDefinedOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgUserDefinedOperation(left, ToAtom(oper, PgOperators.UserDefinedOperator), right);
        }

        /// <summary>
        /// Maps a prefix operator token to a PostgreSQL unary node by comparing token kinds. Each
        /// branch tests a different kind, so the order of checks does not change the result, and
        /// any unmatched kind goes to the ANSI base implementation.
        /// </summary>
        protected override SqlExpr ToUnaryOperation(Token op, SqlExpr expr)
        {
            if (op.kind == _ARROBA)
            {
                return new PgAbsoluteOperator(ToAtom(op, PgOperators.Arroba), expr);
            }
            if (op.kind == Tokens._SQUAREROOT)
            {
                return new PgSquareRootOperator(ToAtom(op, PgOperators.SquareRoot), expr);
            }
            if (op.kind == Tokens._CUBEROOT)
            {
                return new PgCubeRootOperator(ToAtom(op, PgOperators.CubeRoot), expr);
            }
            if (op.kind == Tokens._TOTALLENGTH)
            {
                return new PgTotalLengthOperator(ToAtom(op, PgOperators.TotalLength), expr);
            }
            if (op.kind == Tokens._ISHORIZONTAL)
            {
                return new PgIsHorizontalOperator(ToAtom(op, PgOperators.IsHorizontal), expr);
            }
            // The same token kinds that build binary nodes above produce different nodes in prefix
            // position. For example, an _ANYTOPKEY token gives PgAnyTopKeyOperator between two
            // operands but PgIsVerticalOperator before one.
            if (op.kind == Tokens._ANYTOPKEY)
            {
                return new PgIsVerticalOperator(ToAtom(op, PgOperators.AnyTopKey), expr);
            }
            // _PATHCHECK as a prefix builds PgCenterPointOperator, yet it is still tagged
            // PathCheck, so the atom records the token rather than the meaning.
            if (op.kind == Tokens._PATHCHECK)
            {
                return new PgCenterPointOperator(ToAtom(op, PgOperators.PathCheck), expr);
            }
            // _EXCLUSIVEOR as a prefix builds PgNumberOfPointsOperator, while between operands it
            // builds PgExclusiveOrOperator.
            if (op.kind == Tokens._EXCLUSIVEOR)
            {
                return new PgNumberOfPointsOperator(ToAtom(op, PgOperators.ExclusiveOr), expr);
            }
            if (op.kind == Tokens._NEGATESQUERY)
            {
                return new PgNegatesQueryOperator(ToAtom(op, PgOperators.NegatesQuery), expr);
            }

            // Operators shared with ANSI SQL, or not recognised here, are resolved by the base
            // parser.
            return base.ToUnaryOperation(op, expr);
        }
        #endregion
        #region Rules

        /* Predicate functions */
        protected virtual PgPredicate CreatePredicate(SqlExpr expr, Token? isTk, Token? notTk, Token? predicateTk)
        {
            // The IS, NOT and predicate tokens are all nullable and are passed straight to the
            // atom and keyword converters. The node therefore reflects whichever of them were
            // actually written.
            return new PgPredicate(expr, ToAtom(isTk, Keyword.Is), ToAtom(notTk, Keyword.Not), ToPredicateKeyword(predicateTk));
        }

        /* BETWEEN_PREDICATE_PART_2 : */
        protected virtual SqlBetweenPredicatePart2 CreateBetweenPredicatePart2(Token notToken,
            Token between, Token? symmetric, SqlExpr leftExpr, Token andToken, SqlExpr rightExpr)
        {
            // The NOT keyword is created only when a token is present; a null notToken leaves the
            // slot null. SYMMETRIC is optional and is handed to ToAtom as given.
            return new PgBetweenPredicatePart2(
                notToken == null ? null : CreateNotKeyword(notToken),
                ToAtom(between, Keyword.Between),
                ToAtom(symmetric, Keyword.Symmetric),
                leftExpr,
                ToAtom(andToken, Keyword.And),
                rightExpr);
        }

        protected virtual PgPseudoTypes CreatePseudoType(Token alias)
        {
            // Pseudo-type resolution happens in ToPseudoTypeKeyword; this method only wraps the
            // result in a node.
            return new PgPseudoTypes(ToPseudoTypeKeyword(alias));
        }

        protected virtual PgObjectIdentifierType CreateObjectIdentifierType(Token alias)
        {
            // The conversion of the alias token is delegated to ToObjectIdentifierType.
            return new PgObjectIdentifierType(ToObjectIdentifierType(alias));
        }

        protected virtual PgBitVaryingType CreateBitVaryingType(Token tkbit, Token tkvarying, SqlDataTypeSize dataTypeSize)
        {
            // BIT VARYING is kept as two separate keyword atoms plus its size, so that it remains
            // distinct from the single-word VARBIT form built below.
            return new PgBitVaryingType(ToAtom(tkbit, Keyword.Bit), ToAtom(tkvarying, Keyword.Varying), dataTypeSize);
        }

        protected virtual PgVarbitType CreateVarbitType(Token tkVarbit, SqlDataTypeSize dataTypeSize)
        {
            // VARBIT is tagged with the PostgreSQL keyword enum rather than the ANSI one, because
            // it is a single token.
            return new PgVarbitType(ToAtom(tkVarbit, PgKeywords.Varbit, false), dataTypeSize);
        }
        #endregion

        #region like option

        /// <summary>
        /// Returns null for an absent option token, so callers can pass an optional token straight
        /// through. Otherwise it builds a keyword from the token text, its PgLikeOptionKeywords
        /// mapping and the token metadata.
        /// </summary>
        private PgLikeOptionKeyword? ToLikeOptionKeyword(Token? likeOptionKeyword)
        {
            if (likeOptionKeyword is null)
            {
                return null;
            }
            return new PgLikeOptionKeyword(likeOptionKeyword.val, 
                mapper.GetKeyword<PgLikeOptionKeywords>(likeOptionKeyword, nameof(PgLikeOptionKeywords)),
                ref CreateAtomMetadata(likeOptionKeyword, out var _));
        }

        protected virtual SqlTableLikeClauseOption CreateLikeOption(Token incOrExc, Token likeOption)
        {
            // Combines the INCLUDING or EXCLUDING keyword with the option keyword into one LIKE
            // clause option.
            return new PgLikeOption(ToIncludingOrExcludingKeyword(incOrExc), ToLikeOptionKeyword(likeOption));
        }
        #endregion
        #region CURSOR DECLARE
        protected virtual ISqlTopLevelStatement CreateCursorDeclare(Token declareTk, SqlName name, 
            SqlCursorProperties? cursorProperties, SqlParameterList? parameterList, SqlKeyword tkForOrIs, 
            SqlCursorSetQueryOrName cursorSetQueryOrName, SqlUpdatabilityClause? updatabilityClause)
        {
            // The single FOR-or-IS keyword is routed into one of two constructor slots by its
            // Kind. A FOR keyword fills the first slot and leaves the second null, and IS does the
            // opposite. A keyword of any other kind leaves both slots null.
            return new PgCursorDeclare(ToAtom(declareTk, Keyword.Declare), name, cursorProperties, parameterList,
                tkForOrIs.Kind.Equals(Keyword.For) ? tkForOrIs : null, 
                tkForOrIs.Kind.Equals(Keyword.Is) ? tkForOrIs : null, 
                cursorSetQueryOrName, updatabilityClause);
        }


        /// <summary>
        /// Builds a reference node from one token whose keyword value comes from the mapper's
        /// PgReferenceKeywords lookup; the raw text is kept as well.
        /// </summary>
        protected virtual SqlReference CreatePgReference(Token refenreceTk)
        {
            return new PgReference( new PgReferenceKeyword(refenreceTk.val,
            mapper.GetKeyword<PgReferenceKeywords>(refenreceTk, nameof(PgReferenceKeywords)),
                ref CreateAtomMetadata(refenreceTk, out var _)));
        }

        /* OPEN_CURSOR : */
        protected virtual PgCursorOpen CreateCursorOpen(Token openTk, SqlName name, 
            SqlCursorScrollability? cursorScrollability, PgForQueryOrExecute forQueryOrExecute)
        {
            // The cursor name is converted with ToReferencedName, because OPEN refers to an
            // existing cursor instead of declaring one. The final argument is always Option.Empty.
            return new PgCursorOpen
                (
                ToAtom(openTk, Keyword.Open),
                ToReferencedName(name),
                cursorScrollability,
                forQueryOrExecute,
                Option.Empty
                );
        }

        /* FOR_QUERY_OR_EXECUTE ::= FOR_QUERY | FOR_EXECUTE */
        protected virtual PgForQueryOrExecute CreateForQueryOrExecute(Token forTk, ISqlQuery queryOrExecute)
        {
            // Pairs the FOR keyword atom with the query; the grammar comment above covers both the
            // query and the EXECUTE forms, which both arrive here as an ISqlQuery.
            return new PgForQueryOrExecute(ToAtom(forTk, Keyword.For), queryOrExecute);
        }
        #endregion 
    }
}
