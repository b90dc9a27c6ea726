/*
 * Factory methods that build PostgreSQL syntax tree nodes: the table lock modes from ACCESS SHARE
 * to SHARE UPDATE EXCLUSIVE, the IN ... MODE clause, the LOCK statement, the MERGE DO NOTHING
 * action, and a long run of binary operator nodes. Each public method creates the keyword or
 * operator tokens its node needs and passes the same comments value to every one of them.
 * Postgres-level tokens come from this class's Instance, and keywords shared with ANSI SQL come
 * from SqlEmit.Instance. The tokens then go to an internal Create method, which only forwards its
 * ready-made tokens and child nodes to the node's constructor, unchanged and in the same order.
 * Nodes are built bottom-up, so a PgLockMode must exist before LockTable can take it, and operand
 * expressions must exist before an operator node wraps them.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Pg.Sql.Ast
{
    public partial class PgEmit: Emit
    {
        [ExcludeFromCodeCoverage]
        internal PgAccessShare/*!*/ CreateAccessShare(
            SqlKeyword/*!*/access,
            PgKeyword/*!*/share)
        {
            return new PgAccessShare(
                access,
                share
            );
        }

        /// <summary>
        /// Single-keyword lock mode: one EXCLUSIVE token is made and receives the comments
        /// argument. When the caller omits comments, the token gets the default value of the
        /// Comments type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgExclusive/*!*/ Exclusive(
            Comments comments = default)
        {
            return CreateExclusive(
                Instance.Keyword(Ast.Keyword.Exclusive, comments)
            );
        }



        /// <summary>
        /// Takes an EXCLUSIVE token that already exists and wraps it without change, for callers
        /// that have built or kept their own token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgExclusive/*!*/ CreateExclusive(
            PgKeyword/*!*/exclusive)
        {
            return new PgExclusive(
                exclusive
            );
        }

        /// <summary>
        /// ROW is an AnsiSql keyword and so comes from SqlEmit, while EXCLUSIVE comes from this
        /// emitter. Both calls receive the same comments value, so a comment passed here is
        /// attached to each of the two tokens rather than split between them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgRowExclusive/*!*/ RowExclusive(
            Comments comments = default)
        {
            return CreateRowExclusive(
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Row, comments),
                Instance.Keyword(Ast.Keyword.Exclusive, comments)
            );
        }



        /// <summary>
        /// The parameter types follow the token sources: SqlKeyword for ROW, PgKeyword for
        /// EXCLUSIVE. Passing the two in swapped order does not compile, which keeps the node's
        /// token order fixed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgRowExclusive/*!*/ CreateRowExclusive(
            SqlKeyword/*!*/row,
            PgKeyword/*!*/exclusive)
        {
            return new PgRowExclusive(
                row,
                exclusive
            );
        }

        /// <summary>
        /// Same shape as RowExclusive, but the second token is SHARE. ROW again comes from SqlEmit
        /// and SHARE from this emitter, and both carry the same comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgRowShare/*!*/ RowShare(
            Comments comments = default)
        {
            return CreateRowShare(
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Row, comments),
                Instance.Keyword(Ast.Keyword.Share, comments)
            );
        }



        /// <summary>
        /// Forwards a ready-made ROW token and SHARE token to the PgRowShare constructor, in that
        /// order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgRowShare/*!*/ CreateRowShare(
            SqlKeyword/*!*/row,
            PgKeyword/*!*/share)
        {
            return new PgRowShare(
                row,
                share
            );
        }

        /// <summary>
        /// Single-keyword SHARE mode, built the same way as Exclusive: one token that carries the
        /// comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgShare/*!*/ Share(
            Comments comments = default)
        {
            return CreateShare(
                Instance.Keyword(Ast.Keyword.Share, comments)
            );
        }



        /// <summary>
        /// Wraps an existing SHARE token into a PgShare node without creating anything new.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgShare/*!*/ CreateShare(
            PgKeyword/*!*/share)
        {
            return new PgShare(
                share
            );
        }

        /// <summary>
        /// Three tokens, SHARE, ROW and EXCLUSIVE. C# evaluates arguments left to right, so they
        /// are created in that order, and all three get the same comments value. Only ROW comes
        /// from SqlEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgShareRowExclusive/*!*/ ShareRowExclusive(
            Comments comments = default)
        {
            return CreateShareRowExclusive(
                Instance.Keyword(Ast.Keyword.Share, comments),
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Row, comments),
                Instance.Keyword(Ast.Keyword.Exclusive, comments)
            );
        }



        /// <summary>
        /// The types alternate PgKeyword, SqlKeyword, PgKeyword. Two PgKeyword tokens given in
        /// swapped order would still compile, so callers must keep SHARE first and EXCLUSIVE last
        /// themselves.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgShareRowExclusive/*!*/ CreateShareRowExclusive(
            PgKeyword/*!*/share,
            SqlKeyword/*!*/row,
            PgKeyword/*!*/exclusive)
        {
            return new PgShareRowExclusive(
                share,
                row,
                exclusive
            );
        }

        /// <summary>
        /// Like ShareRowExclusive, but the middle token is the ANSI UPDATE keyword from SqlEmit
        /// instead of ROW. SHARE and EXCLUSIVE come from this emitter, and every token gets the
        /// same comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgShareUpdateExclusive/*!*/ ShareUpdateExclusive(
            Comments comments = default)
        {
            return CreateShareUpdateExclusive(
                Instance.Keyword(Ast.Keyword.Share, comments),
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Update, comments),
                Instance.Keyword(Ast.Keyword.Exclusive, comments)
            );
        }



        /// <summary>
        /// Forwards SHARE, UPDATE and EXCLUSIVE as given. As in CreateShareRowExclusive, the two
        /// PgKeyword parameters can be swapped without a compile error, so their order rests on the
        /// caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgShareUpdateExclusive/*!*/ CreateShareUpdateExclusive(
            PgKeyword/*!*/share,
            SqlKeyword/*!*/update,
            PgKeyword/*!*/exclusive)
        {
            return new PgShareUpdateExclusive(
                share,
                update,
                exclusive
            );
        }

        /// <summary>
        /// Builds the clause that wraps a lock mode: an ANSI IN keyword before optsMode and a
        /// Postgres MODE keyword after it. optsMode is the caller's node, passed through unchanged,
        /// and the comments go only to the two new keyword tokens, not into optsMode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgLockMode/*!*/ LockMode(
            IPgLockOptions/*!*/optsMode,
            Comments comments = default)
        {
            return CreateLockMode(
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.In, comments),
                optsMode,
                Instance.Keyword(Ast.Keyword.Mode, comments)
            );
        }



        /// <summary>
        /// Takes in_, optsMode and mode in clause order. The trailing underscore in in_ is needed
        /// because in is a reserved C# word.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgLockMode/*!*/ CreateLockMode(
            SqlKeyword/*!*/in_,
            IPgLockOptions/*!*/optsMode,
            PgKeyword/*!*/mode)
        {
            return new PgLockMode(
                in_,
                optsMode,
                mode
            );
        }

        /// <summary>
        /// Every part of the LOCK statement is optional here. Each nullable flag that is left as
        /// null falls back to its matching lockTable...DefaultValue field, so those fields decide
        /// whether TABLE, ONLY and NOWAIT appear when the caller passes nothing. An explicit true
        /// or false always overrides the field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgLockTable/*!*/ LockTable(
            bool? table = default,
            bool? only = default,
            Sequence<SqlName, SqlComma> tableName = null,
            PgLockMode lockMode = null,
            bool? nowait = default,
            Comments comments = default)
        {
            // Example: LockTable(only: true, lockMode: m) gives a LOCK token and an ONLY token.
            // TABLE and NOWAIT each depend on their default fields. A null tableName becomes
            // Sequence.Empty, m goes to Option.New, and every token made here carries the same
            // comments value.
            return CreateLockTable(
                Instance.Keyword(Ast.Keyword.Lock, comments),
                (table ?? lockTableTableDefaultValue) ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Table, comments) : Option<SqlKeyword>.Empty,
                (only ?? lockTableOnlyDefaultValue) ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Only, comments) : Option<SqlKeyword>.Empty,
                tableName is null ? Sequence<SqlName, SqlComma>.Empty : tableName,
                Option.New<PgLockMode>(lockMode),
                (nowait ?? lockTableNowaitDefaultValue) ? Instance.Keyword(Ast.Keyword.Nowait, comments) : Option<PgKeyword>.Empty
            );
        }

        /// <summary>
        /// Takes the already resolved Option and Sequence values and passes all six straight to the
        /// constructor. Callers of this method supply those values themselves, so the default flags
        /// and the null-to-empty step in LockTable do not apply on this path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgLockTable/*!*/ CreateLockTable(
            PgKeyword/*!*/lock_,
            Option<SqlKeyword>/*!*/table,
            Option<SqlKeyword>/*!*/only,
            Sequence<SqlName, SqlComma>/*!*/tableName,
            Option<PgLockMode>/*!*/lockMode,
            Option<PgKeyword>/*!*/nowait)
        {
            return new PgLockTable(
                lock_,
                table,
                only,
                tableName,
                lockMode,
                nowait
            );
        }

        /// <summary>
        /// Builds the DO NOTHING action: DO is an ANSI keyword from SqlEmit, NOTHING a Postgres
        /// keyword from this emitter, and both get the same comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgMergeDoNothingSpecification/*!*/ MergeDoNothingSpecification(
            Comments comments = default)
        {
            return CreateMergeDoNothingSpecification(
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Do, comments),
                Instance.Keyword(Ast.Keyword.Nothing, comments)
            );
        }



        /// <summary>
        /// do_ carries a trailing underscore because do is a reserved C# word. The node keeps DO
        /// first and NOTHING second.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgMergeDoNothingSpecification/*!*/ CreateMergeDoNothingSpecification(
            SqlKeyword/*!*/do_,
            PgKeyword/*!*/nothing)
        {
            return new PgMergeDoNothingSpecification(
                do_,
                nothing
            );
        }

        /// <summary>
        /// Every operator method from here to the end has this form: the left and right expressions
        /// go in unchanged around a new operator token. The comments attach only to the operator
        /// token, never to the operands. Any SqlExpr is accepted on either side, with no check of
        /// the operand kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAdjacentOperator/*!*/ AdjacentOperator(
            SqlExpr/*!*/left,
            SqlExpr/*!*/right,
            Comments comments = default)
        {
            return CreateAdjacentOperator(
                left,
                Instance.Operator(Ast.Operator.Adjacent, comments),
                right
            );
        }



        /// <summary>
        /// Receives the three parts in infix order, left, operator, right, and keeps that order in
        /// the constructor call. All operator Create methods below do the same.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAdjacentOperator/*!*/ CreateAdjacentOperator(
            SqlExpr/*!*/left,
            PgOperator/*!*/adjacent,
            SqlExpr/*!*/right)
        {
            return new PgAdjacentOperator(
                left,
                adjacent,
                right
            );
        }

        /// <summary>
        /// Same form, with an operator token of kind AllTopKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAllTopKeyOperator/*!*/ AllTopKeyOperator(
            SqlExpr/*!*/left,
            SqlExpr/*!*/right,
            Comments comments = default)
        {
            return CreateAllTopKeyOperator(
                left,
                Instance.Operator(Ast.Operator.AllTopKey, comments),
                right
            );
        }



        /// <summary>
        /// Forwards the AllTopKey token and both operands without change.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAllTopKeyOperator/*!*/ CreateAllTopKeyOperator(
            SqlExpr/*!*/left,
            PgOperator/*!*/allTopKey,
            SqlExpr/*!*/right)
        {
            return new PgAllTopKeyOperator(
                left,
                allTopKey,
                right
            );
        }

        /// <summary>
        /// The token kind here is Overlap, not a kind named after this node, so the node holds
        /// whatever token Instance.Operator produces for Overlap. Only the node type carries the
        /// AndQuery meaning.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAndQueryOperator/*!*/ AndQueryOperator(
            SqlExpr/*!*/left,
            SqlExpr/*!*/right,
            Comments comments = default)
        {
            return CreateAndQueryOperator(
                left,
                Instance.Operator(Ast.Operator.Overlap, comments),
                right
            );
        }



        /// <summary>
        /// The parameter is named overlap after the token kind it carries. The AndQuery meaning
        /// comes only from the PgAndQueryOperator type that is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAndQueryOperator/*!*/ CreateAndQueryOperator(
            SqlExpr/*!*/left,
            PgOperator/*!*/overlap,
            SqlExpr/*!*/right)
        {
            return new PgAndQueryOperator(
                left,
                overlap,
                right
            );
        }

        /// <summary>
        /// Same form, with an operator token of kind AnyTopKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAnyTopKeyOperator/*!*/ AnyTopKeyOperator(
            SqlExpr/*!*/left,
            SqlExpr/*!*/right,
            Comments comments = default)
        {
            return CreateAnyTopKeyOperator(
                left,
                Instance.Operator(Ast.Operator.AnyTopKey, comments),
                right
            );
        }



        [ExcludeFromCodeCoverage]
        internal PgAnyTopKeyOperator/*!*/ CreateAnyTopKeyOperator(
            SqlExpr/*!*/left,
            PgOperator/*!*/anyTopKey,
            SqlExpr/*!*/right)
        {
            return new PgAnyTopKeyOperator(
                left,
                anyTopKey,
                right
            );
        }

        /// <summary>
        /// Builds the node with an ArePararell token. The names are spelled ArePararell in both the
        /// method and the token kind, and they must stay matched to the declared enum member for
        /// this to compile.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgArePararellOperator/*!*/ ArePararellOperator(
            SqlExpr/*!*/left,
            SqlExpr/*!*/right,
            Comments comments = default)
        {
            return CreateArePararellOperator(
                left,
                Instance.Operator(Ast.Operator.ArePararell, comments),
                right
            );
        }



        [ExcludeFromCodeCoverage]
        internal PgArePararellOperator/*!*/ CreateArePararellOperator(
            SqlExpr/*!*/left,
            PgOperator/*!*/arePararell,
            SqlExpr/*!*/right)
        {
            return new PgArePararellOperator(
                left,
                arePararell,
                right
            );
        }

        /// <summary>
        /// Same form, with an operator token of kind ArePerpendicular.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgArePerpendicularOperator/*!*/ ArePerpendicularOperator(
            SqlExpr/*!*/left,
            SqlExpr/*!*/right,
            Comments comments = default)
        {
            return CreateArePerpendicularOperator(
                left,
                Instance.Operator(Ast.Operator.ArePerpendicular, comments),
                right
            );
        }



        [ExcludeFromCodeCoverage]
        internal PgArePerpendicularOperator/*!*/ CreateArePerpendicularOperator(
            SqlExpr/*!*/left,
            PgOperator/*!*/arePerpendicular,
            SqlExpr/*!*/right)
        {
            return new PgArePerpendicularOperator(
                left,
                arePerpendicular,
                right
            );
        }

        /// <summary>
        /// Same form, with an AreTheSame token between the two operands.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAreTheSameOperator/*!*/ AreTheSameOperator(
            SqlExpr/*!*/left,
            SqlExpr/*!*/right,
            Comments comments = default)
        {
            return CreateAreTheSameOperator(
                left,
                Instance.Operator(Ast.Operator.AreTheSame, comments),
                right
            );
        }



        [ExcludeFromCodeCoverage]
        internal PgAreTheSameOperator/*!*/ CreateAreTheSameOperator(
            SqlExpr/*!*/left,
            PgOperator/*!*/areTheSame,
            SqlExpr/*!*/right)
        {
            return new PgAreTheSameOperator(
                left,
                areTheSame,
                right
            );
        }

        /// <summary>
        /// Same form, with a ClosestPoint token. Left and right keep their positions, which matters
        /// for any operator whose result depends on operand order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgClosestPointOperator/*!*/ ClosestPointOperator(
            SqlExpr/*!*/left,
            SqlExpr/*!*/right,
            Comments comments = default)
        {
            return CreateClosestPointOperator(
                left,
                Instance.Operator(Ast.Operator.ClosestPoint, comments),
                right
            );
        }



        [ExcludeFromCodeCoverage]
        internal PgClosestPointOperator/*!*/ CreateClosestPointOperator(
            SqlExpr/*!*/left,
            PgOperator/*!*/closestPoint,
            SqlExpr/*!*/right)
        {
            return new PgClosestPointOperator(
                left,
                closestPoint,
                right
            );
        }

        /// <summary>
        /// Same form, with a DeleteField token. The right operand is passed as given, with no check
        /// that it names a field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgDeleteFieldOperator/*!*/ DeleteFieldOperator(
            SqlExpr/*!*/left,
            SqlExpr/*!*/right,
            Comments comments = default)
        {
            return CreateDeleteFieldOperator(
                left,
                Instance.Operator(Ast.Operator.DeleteField, comments),
                right
            );
        }



        [ExcludeFromCodeCoverage]
        internal PgDeleteFieldOperator/*!*/ CreateDeleteFieldOperator(
            SqlExpr/*!*/left,
            PgOperator/*!*/deleteField,
            SqlExpr/*!*/right)
        {
            return new PgDeleteFieldOperator(
                left,
                deleteField,
                right
            );
        }

        /// <summary>
        /// Same form, with a DistanceBetween token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgDistanceBetweenOperator/*!*/ DistanceBetweenOperator(
            SqlExpr/*!*/left,
            SqlExpr/*!*/right,
            Comments comments = default)
        {
            return CreateDistanceBetweenOperator(
                left,
                Instance.Operator(Ast.Operator.DistanceBetween, comments),
                right
            );
        }



        [ExcludeFromCodeCoverage]
        internal PgDistanceBetweenOperator/*!*/ CreateDistanceBetweenOperator(
            SqlExpr/*!*/left,
            PgOperator/*!*/distanceBetween,
            SqlExpr/*!*/right)
        {
            return new PgDistanceBetweenOperator(
                left,
                distanceBetween,
                right
            );
        }

        /// <summary>
        /// Same form, with an ExclusiveOr token. This is a binary operator node, separate from the
        /// EXCLUSIVE lock keyword built by Exclusive above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgExclusiveOrOperator/*!*/ ExclusiveOrOperator(
            SqlExpr/*!*/left,
            SqlExpr/*!*/right,
            Comments comments = default)
        {
            return CreateExclusiveOrOperator(
                left,
                Instance.Operator(Ast.Operator.ExclusiveOr, comments),
                right
            );
        }



        [ExcludeFromCodeCoverage]
        internal PgExclusiveOrOperator/*!*/ CreateExclusiveOrOperator(
            SqlExpr/*!*/left,
            PgOperator/*!*/exclusiveOr,
            SqlExpr/*!*/right)
        {
            return new PgExclusiveOrOperator(
                left,
                exclusiveOr,
                right
            );
        }

        /// <summary>
        /// The token kind is Circumflex, named after its symbol rather than its meaning, so this
        /// node holds whatever token Instance.Operator produces for Circumflex.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgExponentiationOperator/*!*/ ExponentiationOperator(
            SqlExpr/*!*/left,
            SqlExpr/*!*/right,
            Comments comments = default)
        {
            return CreateExponentiationOperator(
                left,
                Instance.Operator(Ast.Operator.Circumflex, comments),
                right
            );
        }



        /// <summary>
        /// The parameter is named circumflex after the token kind. The Exponentiation meaning is
        /// carried by the returned node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgExponentiationOperator/*!*/ CreateExponentiationOperator(
            SqlExpr/*!*/left,
            PgOperator/*!*/circumflex,
            SqlExpr/*!*/right)
        {
            return new PgExponentiationOperator(
                left,
                circumflex,
                right
            );
        }

        /// <summary>
        /// Same form, with an ExtendAbove token. It is paired with ExtendBelow below, and the two
        /// differ only in the token kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgExtendAboveOperator/*!*/ ExtendAboveOperator(
            SqlExpr/*!*/left,
            SqlExpr/*!*/right,
            Comments comments = default)
        {
            return CreateExtendAboveOperator(
                left,
                Instance.Operator(Ast.Operator.ExtendAbove, comments),
                right
            );
        }



        [ExcludeFromCodeCoverage]
        internal PgExtendAboveOperator/*!*/ CreateExtendAboveOperator(
            SqlExpr/*!*/left,
            PgOperator/*!*/extendAbove,
            SqlExpr/*!*/right)
        {
            return new PgExtendAboveOperator(
                left,
                extendAbove,
                right
            );
        }

        /// <summary>
        /// Same form, with an ExtendBelow token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgExtendBelowOperator/*!*/ ExtendBelowOperator(
            SqlExpr/*!*/left,
            SqlExpr/*!*/right,
            Comments comments = default)
        {
            return CreateExtendBelowOperator(
                left,
                Instance.Operator(Ast.Operator.ExtendBelow, comments),
                right
            );
        }



        [ExcludeFromCodeCoverage]
        internal PgExtendBelowOperator/*!*/ CreateExtendBelowOperator(
            SqlExpr/*!*/left,
            PgOperator/*!*/extendBelow,
            SqlExpr/*!*/right)
        {
            return new PgExtendBelowOperator(
                left,
                extendBelow,
                right
            );
        }

        /// <summary>
        /// Same form, with an ExtendLeft token. It is paired with ExtendRight below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgExtendLeftOperator/*!*/ ExtendLeftOperator(
            SqlExpr/*!*/left,
            SqlExpr/*!*/right,
            Comments comments = default)
        {
            return CreateExtendLeftOperator(
                left,
                Instance.Operator(Ast.Operator.ExtendLeft, comments),
                right
            );
        }



        [ExcludeFromCodeCoverage]
        internal PgExtendLeftOperator/*!*/ CreateExtendLeftOperator(
            SqlExpr/*!*/left,
            PgOperator/*!*/extendLeft,
            SqlExpr/*!*/right)
        {
            return new PgExtendLeftOperator(
                left,
                extendLeft,
                right
            );
        }

        /// <summary>
        /// Same form, with an ExtendRight token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgExtendRightOperator/*!*/ ExtendRightOperator(
            SqlExpr/*!*/left,
            SqlExpr/*!*/right,
            Comments comments = default)
        {
            return CreateExtendRightOperator(
                left,
                Instance.Operator(Ast.Operator.ExtendRight, comments),
                right
            );
        }



        [ExcludeFromCodeCoverage]
        internal PgExtendRightOperator/*!*/ CreateExtendRightOperator(
            SqlExpr/*!*/left,
            PgOperator/*!*/extendRight,
            SqlExpr/*!*/right)
        {
            return new PgExtendRightOperator(
                left,
                extendRight,
                right
            );
        }

        /// <summary>
        /// Same form, with an ExtractN token. The right operand is any SqlExpr and is not checked
        /// here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgExtractNOperator/*!*/ ExtractNOperator(
            SqlExpr/*!*/left,
            SqlExpr/*!*/right,
            Comments comments = default)
        {
            return CreateExtractNOperator(
                left,
                Instance.Operator(Ast.Operator.ExtractN, comments),
                right
            );
        }



        [ExcludeFromCodeCoverage]
        internal PgExtractNOperator/*!*/ CreateExtractNOperator(
            SqlExpr/*!*/left,
            PgOperator/*!*/extractN,
            SqlExpr/*!*/right)
        {
            return new PgExtractNOperator(
                left,
                extractN,
                right
            );
        }

        /// <summary>
        /// Same form, with an ExtractNText token. It differs from ExtractNOperator only in the
        /// token kind and the node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgExtractNTextOperator/*!*/ ExtractNTextOperator(
            SqlExpr/*!*/left,
            SqlExpr/*!*/right,
            Comments comments = default)
        {
            return CreateExtractNTextOperator(
                left,
                Instance.Operator(Ast.Operator.ExtractNText, comments),
                right
            );
        }



        [ExcludeFromCodeCoverage]
        internal PgExtractNTextOperator/*!*/ CreateExtractNTextOperator(
            SqlExpr/*!*/left,
            PgOperator/*!*/extractNText,
            SqlExpr/*!*/right)
        {
            return new PgExtractNTextOperator(
                left,
                extractNText,
                right
            );
        }

        /// <summary>
        /// Same form, with an ExtractSubObject token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgExtractSubObjectOperator/*!*/ ExtractSubObjectOperator(
            SqlExpr/*!*/left,
            SqlExpr/*!*/right,
            Comments comments = default)
        {
            return CreateExtractSubObjectOperator(
                left,
                Instance.Operator(Ast.Operator.ExtractSubObject, comments),
                right
            );
        }



        [ExcludeFromCodeCoverage]
        internal PgExtractSubObjectOperator/*!*/ CreateExtractSubObjectOperator(
            SqlExpr/*!*/left,
            PgOperator/*!*/extractSubObject,
            SqlExpr/*!*/right)
        {
            return new PgExtractSubObjectOperator(
                left,
                extractSubObject,
                right
            );
        }

        /// <summary>
        /// Same form, with an ExtractSubObjectText token. It differs from ExtractSubObjectOperator
        /// only in the token kind and the node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgExtractSubObjectTextOperator/*!*/ ExtractSubObjectTextOperator(
            SqlExpr/*!*/left,
            SqlExpr/*!*/right,
            Comments comments = default)
        {
            return CreateExtractSubObjectTextOperator(
                left,
                Instance.Operator(Ast.Operator.ExtractSubObjectText, comments),
                right
            );
        }



        [ExcludeFromCodeCoverage]
        internal PgExtractSubObjectTextOperator/*!*/ CreateExtractSubObjectTextOperator(
            SqlExpr/*!*/left,
            PgOperator/*!*/extractSubObjectText,
            SqlExpr/*!*/right)
        {
            return new PgExtractSubObjectTextOperator(
                left,
                extractSubObjectText,
                right
            );
        }

        /// <summary>
        /// Same form, with an IsAbove token. It is paired with IsBelow below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgIsAboveOperator/*!*/ IsAboveOperator(
            SqlExpr/*!*/left,
            SqlExpr/*!*/right,
            Comments comments = default)
        {
            return CreateIsAboveOperator(
                left,
                Instance.Operator(Ast.Operator.IsAbove, comments),
                right
            );
        }



        [ExcludeFromCodeCoverage]
        internal PgIsAboveOperator/*!*/ CreateIsAboveOperator(
            SqlExpr/*!*/left,
            PgOperator/*!*/isAbove,
            SqlExpr/*!*/right)
        {
            return new PgIsAboveOperator(
                left,
                isAbove,
                right
            );
        }

        /// <summary>
        /// Same form, with an IsBelow token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgIsBelowOperator/*!*/ IsBelowOperator(
            SqlExpr/*!*/left,
            SqlExpr/*!*/right,
            Comments comments = default)
        {
            return CreateIsBelowOperator(
                left,
                Instance.Operator(Ast.Operator.IsBelow, comments),
                right
            );
        }



        [ExcludeFromCodeCoverage]
        internal PgIsBelowOperator/*!*/ CreateIsBelowOperator(
            SqlExpr/*!*/left,
            PgOperator/*!*/isBelow,
            SqlExpr/*!*/right)
        {
            return new PgIsBelowOperator(
                left,
                isBelow,
                right
            );
        }

        /// <summary>
        /// The token kind is QuestionMark, named after the symbol, so the node holds whatever token
        /// Instance.Operator produces for QuestionMark. Only the PgIsTopKeyOperator type carries
        /// the top-key meaning.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgIsTopKeyOperator/*!*/ IsTopKeyOperator(
            SqlExpr/*!*/left,
            SqlExpr/*!*/right,
            Comments comments = default)
        {
            return CreateIsTopKeyOperator(
                left,
                Instance.Operator(Ast.Operator.QuestionMark, comments),
                right
            );
        }



        /// <summary>
        /// The parameter is named questionMark after the token kind, and it is forwarded between
        /// left and right like every other operator token in this file.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgIsTopKeyOperator/*!*/ CreateIsTopKeyOperator(
            SqlExpr/*!*/left,
            PgOperator/*!*/questionMark,
            SqlExpr/*!*/right)
        {
            return new PgIsTopKeyOperator(
                left,
                questionMark,
                right
            );
        }

        /// <summary>
        /// Same form, with a LeftContained token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgLeftContainedOperator/*!*/ LeftContainedOperator(
            SqlExpr/*!*/left,
            SqlExpr/*!*/right,
            Comments comments = default)
        {
            return CreateLeftContainedOperator(
                left,
                Instance.Operator(Ast.Operator.LeftContained, comments),
                right
            );
        }



        [ExcludeFromCodeCoverage]
        internal PgLeftContainedOperator/*!*/ CreateLeftContainedOperator(
            SqlExpr/*!*/left,
            PgOperator/*!*/leftContained,
            SqlExpr/*!*/right)
        {
            return new PgLeftContainedOperator(
                left,
                leftContained,
                right
            );
        }

        /// <summary>
        /// Same form, with a MatchInsensitive token. It differs from MatchSensitiveOperator at the
        /// end of the file only in the token kind and the node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgMatchInsensitiveOperator/*!*/ MatchInsensitiveOperator(
            SqlExpr/*!*/left,
            SqlExpr/*!*/right,
            Comments comments = default)
        {
            return CreateMatchInsensitiveOperator(
                left,
                Instance.Operator(Ast.Operator.MatchInsensitive, comments),
                right
            );
        }



        [ExcludeFromCodeCoverage]
        internal PgMatchInsensitiveOperator/*!*/ CreateMatchInsensitiveOperator(
            SqlExpr/*!*/left,
            PgOperator/*!*/matchInsensitive,
            SqlExpr/*!*/right)
        {
            return new PgMatchInsensitiveOperator(
                left,
                matchInsensitive,
                right
            );
        }

        /// <summary>
        /// Same form, with a MatchQuery token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgMatchQueryOperator/*!*/ MatchQueryOperator(
            SqlExpr/*!*/left,
            SqlExpr/*!*/right,
            Comments comments = default)
        {
            return CreateMatchQueryOperator(
                left,
                Instance.Operator(Ast.Operator.MatchQuery, comments),
                right
            );
        }



        [ExcludeFromCodeCoverage]
        internal PgMatchQueryOperator/*!*/ CreateMatchQueryOperator(
            SqlExpr/*!*/left,
            PgOperator/*!*/matchQuery,
            SqlExpr/*!*/right)
        {
            return new PgMatchQueryOperator(
                left,
                matchQuery,
                right
            );
        }

        /// <summary>
        /// Same form, with a MatchSensitive token, the case-sensitive partner of
        /// MatchInsensitiveOperator above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgMatchSensitiveOperator/*!*/ MatchSensitiveOperator(
            SqlExpr/*!*/left,
            SqlExpr/*!*/right,
            Comments comments = default)
        {
            return CreateMatchSensitiveOperator(
                left,
                Instance.Operator(Ast.Operator.MatchSensitive, comments),
                right
            );
        }



        /// <summary>
        /// Forwards left, the MatchSensitive token and right to the constructor in infix order,
        /// like every operator Create method in this file.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgMatchSensitiveOperator/*!*/ CreateMatchSensitiveOperator(
            SqlExpr/*!*/left,
            PgOperator/*!*/matchSensitive,
            SqlExpr/*!*/right)
        {
            return new PgMatchSensitiveOperator(
                left,
                matchSensitive,
                right
            );
        }
    }

}
