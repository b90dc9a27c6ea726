using Zenletia.Common.AST;
using Zenletia.Parsers.Common;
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
        /// Builds a PostgreSQL simple data type. Both bracket tokens are mapped to punctuator atoms
        /// and surround the type alias, and the size is attached after them.
        /// </summary>
        protected virtual SqlDataType CreateSimpleDataType(Token lbracket, SqlTypeAliasKeywordBase typeAlias, Token rbracker,
            SqlDataTypeSize datatypeSize)
        {
            return new PgSimpleDataType(ToAtom(lbracket, Punctuator.LeftBracket),
                typeAlias, ToAtom(rbracker, Punctuator.RightBracket), datatypeSize);
        }

        protected override SqlTypeAliasKeywordBase ToSqlTypeAlias(Token tk)
        {
            // The mapper returns PgTypeAlias.None when the token is not a PostgreSQL type alias.
            var token = mapper.GetKeyword<PgTypeAlias>(tk, nameof(PgTypeAlias));
            // Only a recognised PostgreSQL alias becomes a PgTypeAliasKeyword. Anything else falls
            // through to the standard SQL alias mapping, so PostgreSQL aliases are checked first.
            if (token is not PgTypeAlias.None)
                return new PgTypeAliasKeyword(tk.val, token, ref CreateAtomMetadata(tk, out var _));
            
            return base.ToSqlTypeAlias(tk);
        }

        /// <summary>
        /// Builds an array dimension. The size expression may be null, as in an unsized bracket
        /// pair.
        /// </summary>
        protected virtual PgArraySizeType CreateArraySizeType(Token lBracket, SqlExpr? expr, Token rBracket)
        {
            return new PgArraySizeType(ToAtom(lBracket, Punctuator.LeftBracket), expr,
                ToAtom(rBracket, Punctuator.RightBracket));
        }

        #region commune rules
        /// <summary>
        /// Builds the VARIADIC parameter mode from its keyword token.
        /// </summary>
        protected virtual PgVariadicParameterMode CreateVariadicParameterMode(Token token)
        {
            return new PgVariadicParameterMode(ToAtom(token, PgKeywords.VARIADIC, false));
        }
        #endregion

        #region Operators
        /// <summary>
        /// Modulo does not get a PostgreSQL-specific node. It is built through the general
        /// multiplicative expression, so it is handled like the other multiplicative operators.
        /// </summary>
        protected SqlExpr CreateModuloOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return CreateGeneralMultiplicativeExpression(left, oper, right);
        }

        /// <summary>
        /// Each binary factory below pairs a PostgreSQL operator node with the operator atom taken
        /// from its token. The left and right operands are passed through unchanged.
        /// </summary>
        protected SqlExpr CreateExclusiveOrOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgExclusiveOrOperator(left, ToAtom(oper, PgOperators.PgExclusiveOr), right);
        }

        protected SqlExpr CreateExponentiationOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgExponentiationOperator(left, ToAtom(oper, PgOperators.PgCaretSign), right);
        }

        protected SqlExpr CreateLeftContainedOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgLeftContainedOperator(left, ToAtom(oper, PgOperators.PgLeftContaindSign), right);
        }

        protected SqlExpr CreateRightContainedOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgRightContainedOperator(left, ToAtom(oper, PgOperators.PgRightContaindSign), right);
        }

        protected SqlExpr CreateExtendLeftOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgExtendLeftOperator(left, ToAtom(oper, PgOperators.PgExtendLeftSign), right);
        }

        protected SqlExpr CreateExtendRightOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgExtendRightOperator(left, ToAtom(oper, PgOperators.PgExtendRightSign), right);
        }

        protected SqlExpr CreateAdjacentOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgAdjacentOperator(left, ToAtom(oper, PgOperators.PgAdyacentSign), right);
        }

        protected SqlExpr CreateSubNetRightEqualOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgSubNetRightEqualOperator(left, ToAtom(oper, PgOperators.PgSubNetRightEqualSign), right);
        }

        protected SqlExpr CreateSubNetLeftEqualOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgSubNetLeftEqualOperator(left, ToAtom(oper, PgOperators.PgSubNetLeftEqualSign), right);
        }

        protected SqlExpr CreateExtractNOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgExtractNOperator(left, ToAtom(oper, PgOperators.PgExtractNSign), right);
        }

        protected SqlExpr CreateExtractNTextOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgExtractNTextOperator(left, ToAtom(oper, PgOperators.PgExtractNText), right);
        }

        protected SqlExpr CreateExtractSubObjectOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgExtractSubObjectOperator(left, ToAtom(oper, PgOperators.PgExtracSunObject), right);
        }

        protected SqlExpr CreateExtractSubObjectTextOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgExtractSubObjectTextOperator(left, ToAtom(oper, PgOperators.PgExtractSubObjecText), right);
        }

        protected SqlExpr CreateIsTopKeyOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgIsTopKeyOperator(left, ToAtom(oper, PgOperators.PgIsTopKey), right);
        }

        protected SqlExpr CreateAnyTopKeyOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgAnyTopKeyOperator(left, ToAtom(oper, PgOperators.PgAnyTopKey), right);
        }

        protected SqlExpr CreateAllTopKeyOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgAllTopKeyOperator(left, ToAtom(oper, PgOperators.PgAllTopKey), right);
        }

        protected SqlExpr CreateDeleteFieldOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgDeleteFieldOperator(left, ToAtom(oper, PgOperators.PgDeleteField), right);
        }

        protected SqlExpr CreatePathAnyItemOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgPathAnyItemOperator(left, ToAtom(oper, PgOperators.PgPathAnyItem), right);
        }

        protected SqlExpr CreatePathCheckOperatorr(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgPathCheckOperator(left, ToAtom(oper, PgOperators.PgPathCheck), right);
        }

        protected SqlExpr CreateClosestPointOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgClosestPointOperator(left, ToAtom(oper, PgOperators.PgClosedPoint), right);
        }

        protected SqlExpr CreateDistanceBetweenOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgDistanceBetweenOperator(left, ToAtom(oper, PgOperators.PgDistanceBetween), right);
        }

        protected SqlExpr CreateStrictBelowOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgStrictBelowOperator(left, ToAtom(oper, PgOperators.PgStrictBelow), right);
        }

        protected SqlExpr CreateStrictAboveOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgStrictAboveOperator(left, ToAtom(oper, PgOperators.PgStrictAbove), right);
        }

        protected SqlExpr CreateExtendAboveOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgExtendAboveOperator(left, ToAtom(oper, PgOperators.PgExtendAbove), right);
        }

        protected SqlExpr CreateExtendBelowOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgExtendBelowOperator(left, ToAtom(oper, PgOperators.PgExtendBelow), right);
        }

        protected SqlExpr CreateIsBelowOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgIsBelowOperator(left, ToAtom(oper, PgOperators.PgIsBelow), right);
        }

        protected SqlExpr CreateIsAboveOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgIsAboveOperator(left, ToAtom(oper, PgOperators.PgIsAbove), right);
        }

        protected SqlExpr CreateObjectIntersectOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgObjectIntersectOperator(left, ToAtom(oper, PgOperators.PgObjecIntersect), right);
        }

        protected SqlExpr CreateArePararellOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgArePararellOperator(left, ToAtom(oper, PgOperators.PgArePararell), right);
        }

        protected SqlExpr CreateAreTheSameOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgAreTheSameOperator(left, ToAtom(oper, PgOperators.PgAreTheSame), right);
        }

        protected SqlExpr CreateArePerpendicularOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgArePerpendicularOperator(left, ToAtom(oper, PgOperators.PgAreARePerpendicular), right);
        }

        protected SqlExpr CreateMatchQueryOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgMatchQueryOperator(left, ToAtom(oper, PgOperators.PgMatchQuery), right);
        }

        protected SqlExpr CreateAndQueryOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgAndQueryOperator(left, ToAtom(oper, PgOperators.PgAndQuery), right);
        }

        protected SqlExpr CreateMatchSensitiveOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgMatchSensitiveOperator(left, ToAtom(oper, PgOperators.PgMatchSensitive), right);
        }

        protected SqlExpr CreateMatchInsensitiveOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgMatchInsensitiveOperator(left, ToAtom(oper, PgOperators.PgMatchInsensitive), right);
        }

        protected SqlExpr CreateNotMatchSensitiveOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgNotMatchSensitiveOperator(left, ToAtom(oper, PgOperators.PgNotMatchSensitive), right);
        }

        protected SqlExpr CreateNotMatchInsensitiveOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgNotMatchInsensitiveOperator(left, ToAtom(oper, PgOperators.PgNotMatchInsensitive), right);
        }

        /// <summary>
        /// Operators that have no dedicated node are kept as a user-defined operation, and the
        /// operator's token text is preserved in the atom.
        /// </summary>
        protected SqlExpr CreateUserDefinedOperator(SqlExpr left, Token oper, SqlExpr right)
        {
            return new PgUserDefinedOperation(left, ToAtom(oper, PgOperators.PgUserDefinedOperator), right);
        }

        /// <summary>
        /// Prefix operators are matched by token kind before falling back to the standard parser.
        /// Several kinds here also have a binary meaning: _ANYTOPKEY, _PATHCHECK and _EXCLUSIVEOR
        /// build a different node in prefix position than in infix position. Any kind not listed
        /// here goes to base.ToUnaryOperation.
        /// </summary>
        protected override SqlExpr ToUnaryOperation(Token op, SqlExpr expr)
        {
            if (op.kind == _ARROBA)
            {
                return new PgAbsoluteOperator(ToAtom(op, PgOperators.PgAbsoluteSign), expr);
            }
            if (op.kind == _SQUAREROOT)
            {
                return new PgSquareRootOperator(ToAtom(op, PgOperators.PgQuareRootSign), expr);
            }
            if (op.kind == _CUBEROOT)
            {
                return new PgCubeRootOperator(ToAtom(op, PgOperators.PgCubeSquareSign), expr);
            }
            if (op.kind == _TOTALLENGTH)
            {
                return new PgTotalLengthOperator(ToAtom(op, PgOperators.PgTotalLength), expr);
            }
            if (op.kind == _ISHORIZONTAL)
            {
                return new PgIsHorizontalOperator(ToAtom(op, PgOperators.PgIsHorizontal), expr);
            }
            // The same token kind as the binary any-top-key operator produces a vertical-test node
            // when it is used as a prefix, and the node keeps the PgAnyTopKey operator atom.
            if (op.kind == _ANYTOPKEY)
            {
                return new PgIsVerticalOperator(ToAtom(op, PgOperators.PgAnyTopKey), expr);
            }
            // In prefix position the path-check token builds a center-point node, and the node
            // keeps the PgPathCheck operator atom.
            if (op.kind == _PATHCHECK)
            {
                return new PgCenterPointOperator(ToAtom(op, PgOperators.PgPathCheck), expr);
            }
            // In prefix position the exclusive-or token builds a number-of-points node. Unlike the
            // two cases above, it gets its own PgNumberOfPoints atom.
            if (op.kind == _EXCLUSIVEOR)
            {
                return new PgNumberOfPointsOperator(ToAtom(op, PgOperators.PgNumberOfPoints), expr);
            }
            if (op.kind == _NEGATESQUERY)
            {
                return new PgNegatesQueryOperator(ToAtom(op, PgOperators.PgNegatesQueryOperator), expr);
            }

            // Every unary operator that is not PostgreSQL-specific is handled by the standard SQL
            // parser.
            return base.ToUnaryOperation(op, expr);
        }
        #endregion
        #region Rules

        /* Predicate functions */
        protected virtual PgPredicate CreatePredicate(SqlExpr expr, Token? isTk, Token? notTk, Token? predicateTk)
        {
            // Builds a PostgreSQL predicate. IS and NOT are optional tokens, and the trailing
            // predicate keyword is mapped separately.
            return new PgPredicate(expr, ToAtom(isTk, Keyword.IS), ToAtom(notTk, Keyword.NOT), ToPredicateKeyword(predicateTk));
        }

        /* BETWEEN_PREDICATE_PART_2 : */
        protected virtual SqlBetweenPredicatePart2 CreateBetweenPredicatePart2(Token notToken,
            Token between, Token? symmetric, SqlExpr leftExpr, Token andToken, SqlExpr rightExpr)
        {
            // A missing NOT token gives a null NOT keyword instead of an empty atom. SYMMETRIC is
            // optional and goes through ToAtom as a possibly null token.
            return new PgBetweenPredicatePart2(
                notToken == null ? null : CreateNotKeyword(notToken),
                ToAtom(between, Keyword.BETWEEN),
                ToAtom(symmetric, Keyword.SYMMETRIC),
                leftExpr,
                ToAtom(andToken, Keyword.AND),
                rightExpr);
        }

        /// <summary>
        /// Pseudo-types carry only the keyword mapped from the alias token.
        /// </summary>
        protected virtual PgPseudoTypes CreatePseudoType(Token alias)
        {
            return new PgPseudoTypes(ToPseudoTypeKeyword(alias));
        }

        /// <summary>
        /// Object identifier types carry only the mapped alias keyword.
        /// </summary>
        protected virtual PgObjectIdentifierType CreateObjectIdentifierType(Token alias)
        {
            return new PgObjectIdentifierType(ToObjectIdentifierType(alias));
        }

        /// <summary>
        /// Builds BIT VARYING from its two separate keyword tokens.
        /// </summary>
        protected virtual PgBitVaryingType CreateBitVaryingType(Token tkbit, Token tkvarying, SqlDataTypeSize dataTypeSize)
        {
            return new PgBitVaryingType(ToAtom(tkbit, Keyword.BIT), ToAtom(tkvarying, Keyword.VARYING), dataTypeSize);
        }

        /// <summary>
        /// Builds the single-word VARBIT form, which has the same size part as BIT VARYING.
        /// </summary>
        protected virtual PgVarbitType CreateVarbitType(Token tkVarbit, SqlDataTypeSize dataTypeSize)
        {
            return new PgVarbitType(ToAtom(tkVarbit, PgKeywords.VARBIT, false), dataTypeSize);
        }
        #endregion

        #region like option

        private PgLikeOptionKeyword? ToLikeOptionKeyword(Token? likeOptionKeyword)
        {
            // When no option keyword is given, the result is null instead of an empty keyword, and
            // the LIKE option is then built without an option keyword.
            if (likeOptionKeyword is null)
            {
                return null;
            }
            // The original token text is kept alongside the mapped enum value, so the source
            // spelling is preserved in the tree.
            return new PgLikeOptionKeyword(likeOptionKeyword.val, 
                mapper.GetKeyword<PgLikeOptionKeywords>(likeOptionKeyword, nameof(PgLikeOptionKeywords)),
                ref CreateAtomMetadata(likeOptionKeyword, out var _));
        }

        /// <summary>
        /// Builds an INCLUDING or EXCLUDING entry of a table LIKE clause from the direction keyword
        /// and the option keyword that follows it.
        /// </summary>
        protected virtual SqlTableLikeClauseOption CreateLikeOption(Token incOrExc, Token likeOption)
        {
            return new PgLikeOption(ToIncludingOrExcludingKeyword(incOrExc), ToLikeOptionKeyword(likeOption));
        }
        #endregion
        #region CURSOR DECLARE
        protected virtual ISqlTopLevelStatement CreateCursorDeclare(Token declareTk, SqlName name, 
            SqlCursorProperties? cursorProperties, SqlParameterList? parameterList, SqlKeyword tkForOrIs, 
            SqlCursorSetQueryOrName cursorSetQueryOrName, SqlUpdatabilityClause? updatabilityClause)
        {
            // FOR and IS share one incoming keyword, and the node has a separate slot for each. A
            // keyword whose kind is FOR goes only into the first slot, and a kind of IS goes only
            // into the second. Any other kind leaves both slots null.
            return new PgCursorDeclare(ToAtom(declareTk, Keyword.DECLARE), name, cursorProperties, parameterList,
                tkForOrIs.Kind.Equals(Keyword.FOR) ? tkForOrIs : null, 
                tkForOrIs.Kind.Equals(Keyword.IS) ? tkForOrIs : null, 
                cursorSetQueryOrName, updatabilityClause);
        }


        /// <summary>
        /// The reference keyword keeps its source text together with the value mapped from
        /// PgReferenceKeywords.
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
            // The cursor name is wrapped as a referenced name because OPEN refers to a cursor
            // declared elsewhere. The final argument is always Option.Empty here.
            return new PgCursorOpen
                (
                ToAtom(openTk, Keyword.OPEN),
                ToReferencedName(name),
                cursorScrollability,
                forQueryOrExecute,
                Option.Empty
                );
        }

        /* FOR_QUERY_OR_EXECUTE ::= FOR_QUERY | FOR_EXECUTE */
        protected virtual PgForQueryOrExecute CreateForQueryOrExecute(Token forTk, ISqlQuery queryOrExecute)
        {
            // The same node serves both the query form and the EXECUTE form, since both arrive as
            // an ISqlQuery after FOR.
            return new PgForQueryOrExecute(ToAtom(forTk, Keyword.FOR), queryOrExecute);
        }
        #endregion 
    }
}
