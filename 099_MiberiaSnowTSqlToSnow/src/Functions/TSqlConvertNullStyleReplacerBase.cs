/*
 * Decides whether a three-argument conversion call whose last argument is a bare NULL can be
 * replaced by a typed NULL, and gives subclasses BuildTypedNull to produce CAST(NULL AS target).
 * IsApplicable first runs structural checks on the argument list. It then resolves the target type
 * from the first argument and walks the source expression with the type solver and symbol
 * resolver. Only after all of that does it ask the subclass through AcceptsOperand.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using CommonAST = Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.PreProcessRules;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    public abstract class TSqlConvertNullStyleReplacerBase : TSqlConvertFunctionReplacer
    {
        private const int ArgumentCount = 3;
        private const string NullLiteralText = "NULL";

        private readonly ITSqlDeclaredTypeReader declaredTypeReader;

        /// <summary>
        /// The first argument must resolve to one of these types exactly, while operand types are
        /// also let through by the broader categories in IsNullResultOperandCategory.
        /// </summary>
        private static readonly HashSet<CommonAST.SqlType> NullResultTypes = new HashSet<CommonAST.SqlType>
        {
            CommonAST.SqlType.Bit,
            CommonAST.SqlType.Binary,
            CommonAST.SqlType.BinaryVarying,
            CommonAST.SqlType.VariantType,
            CommonAST.SqlType.Integer,
            CommonAST.SqlType.Int,
            CommonAST.SqlType.Smallint,
            CommonAST.SqlType.Tinyint,
            CommonAST.SqlType.Char,
            CommonAST.SqlType.CharVarying,
            CommonAST.SqlType.SysName,
            CommonAST.SqlType.NChar,
            CommonAST.SqlType.NCharVarying,
            CommonAST.SqlType.Date,
            CommonAST.SqlType.Time,
            CommonAST.SqlType.Timestamp,
            CommonAST.SqlType.Datetime,
            CommonAST.SqlType.DateTime2,
            CommonAST.SqlType.DateTimeOffset,
            CommonAST.SqlType.Text,
            CommonAST.SqlType.NText,
            CommonAST.SqlType.Image,
            CommonAST.SqlType.Double,
            CommonAST.SqlType.Float8,
            CommonAST.SqlType.Real,
            CommonAST.SqlType.Float4,
            CommonAST.SqlType.Xml,
            CommonAST.SqlType.Geography,
            CommonAST.SqlType.Geometry,
            CommonAST.SqlType.HierarchyId,
            CommonAST.SqlType.Numeric,
            CommonAST.SqlType.Decimal,
            CommonAST.SqlType.Money,
            CommonAST.SqlType.SmallMoney,
            CommonAST.SqlType.Varchar,
            CommonAST.SqlType.UNIQUEIDENTIFIER
        };

        /// <summary>
        /// Type categories an operand may resolve to when the solver gives no concrete type,
        /// accepted alongside NullResultTypes: the numeric, string and date/time kinds of T-SQL,
        /// and the approximate numeric the solver gives a literal such as 1E3.
        /// </summary>
        private static bool IsNullResultOperandCategory(CommonAST.SqlType type)
            => type.IsIsNumeric() || type.IsString() || type.IsDateTime() || type == CommonAST.SqlType.AproxNumeric;

        /// <summary>
        /// The names a type can arrive as, either as a user-defined type or as a plain identifier,
        /// mapped to built-in types; lookup ignores case, so SYSNAME and sysname both give SysName.
        /// </summary>
        private static readonly Dictionary<string, CommonAST.SqlType> BuiltInAliasTypes = new Dictionary<string, CommonAST.SqlType>(StringComparer.OrdinalIgnoreCase)
        {
            ["Sysname"] = CommonAST.SqlType.SysName,
            ["UniqueIdentifier"] = CommonAST.SqlType.UNIQUEIDENTIFIER
        };

        protected TSqlConvertNullStyleReplacerBase(ITSqlDeclaredTypeReader declaredTypeReader)
        {
            this.declaredTypeReader = declaredTypeReader;
        }

        public override PriorityLevel SCPriority => PriorityLevel.High;

        /// <summary>
        /// Subclass hook, called last, with the source operand already stripped of outer
        /// parentheses and type-checked; returning false makes IsApplicable false.
        /// </summary>
        protected abstract bool AcceptsOperand(CommonAST.SqlExpr operand);

        protected override bool IsApplicable(CommonAST.SqlFunctionExpr node, TSqlToSnowContext context)
        {
            Sequence<CommonAST.SqlArgumentBase, CommonAST.SqlComma> arguments = node.ArgumentList.Arguments;
            if (arguments.Count != ArgumentCount)
            {
                return false;
            }

            // The source and the NULL must both be plain arguments that carry an expression; a
            // data-type argument or an empty slot in either position rejects the call.
            if (!(arguments[1] is CommonAST.SqlArgument source) || source.Expr == null)
            {
                return false;
            }

            if (!(arguments[2] is CommonAST.SqlArgument nullResult) || nullResult.Expr == null)
            {
                return false;
            }

            // Parentheses are removed first, so (NULL) and ((NULL)) count the same as NULL.
            if (!ExpressionUtils.IsUntypedNullLiteral(WithoutParentheses(nullResult.Expr)))
            {
                return false;
            }

            // The target check needs no symbol lookups, so it runs before the operand walk, which
            // queries the type solver for each leaf.
            if (!HasNullResultTargetType(arguments[0]))
            {
                return false;
            }

            if (!HasNullResultOperandType(source.Expr, context))
            {
                return false;
            }

            return AcceptsOperand(WithoutParentheses(source.Expr));
        }

        protected static CommonAST.SqlCastSpecification BuildTypedNull(
            CommonAST.SqlFunctionExpr node,
            TSqlToSnowContext ctx)
        {
            // The result is CAST(NULL AS target), with the target from ResolveTargetType, so the
            // replacement keeps the converted type instead of being an untyped NULL.
            return Sql.CastSpecification(
                Sql.CastOperand(Sql.LiteralExpr(CommonAST.SqlEmitExt.Literal(Sql, NullLiteralText, CommonAST.LiteralKind.Null))),
                ResolveTargetType(node, ctx));
        }

        private bool HasNullResultTargetType(CommonAST.SqlArgumentBase target)
        {
            // A null here, from an unknown alias or an unreadable declared type, makes the call
            // inapplicable.
            CommonAST.SqlType? targetType = GetSourceTargetType(target);
            return targetType.HasValue &&
                NullResultTypes.Contains(targetType.Value);
        }

        private static bool HasNullResultOperandType(CommonAST.SqlExpr operand, TSqlToSnowContext ctx)
        {
            // Walks the tree with an explicit stack. The operand qualifies only if every leaf
            // does, and any rejected node ends the walk at once. For (@a + 1) * -2, the product
            // pushes both sides, the negation pushes 2, and the sum pushes @a and 1; each of @a, 1
            // and 2 must then pass its type check.
            Stack<CommonAST.SqlExpr> expressions = new Stack<CommonAST.SqlExpr>();
            expressions.Push(operand);

            while (expressions.TryPop(out CommonAST.SqlExpr current))
            {
                CommonAST.SqlExpr expr = WithoutParentheses(current);
                // Bare NULL leaves are accepted without a type, so @a + NULL is judged by @a
                // alone.
                if (ExpressionUtils.IsUntypedNullLiteral(expr))
                {
                    continue;
                }

                switch (expr)
                {
                    case CommonAST.SqlCalculationOperation operation:
                        // Only +, -, *, / and % are walked into; any other calculation, or one
                        // missing a side, rejects the operand.
                        if (operation.Left is null || operation.Right is null || !IsArithmetic(operation))
                        {
                            return false;
                        }

                        expressions.Push(operation.Left);
                        expressions.Push(operation.Right);
                        continue;
                    case CommonAST.SqlUnaryExpr unary when unary.Expr is not null &&
                        unary is CommonAST.SqlNegate or CommonAST.SqlPositive:
                        expressions.Push(unary.Expr);
                        continue;
                    // The when clause covers all three patterns, so a literal or cast passes only
                    // if the solver gives it an accepted type.
                    case CommonAST.SqlLiteralExpr or
                        CommonAST.SqlNLiteralExpr or
                        CommonAST.SqlCastSpecification when HasNullResultType(expr, ctx):
                        continue;
                    case CommonAST.SqlExprName name when IsDeclaredValue(name, ctx) && HasNullResultType(name, ctx):
                        continue;
                    // Any other node kind, such as a function call, rejects the whole operand.
                    default:
                        return false;
                }
            }

            return true;
        }

        private static bool IsArithmetic(CommonAST.SqlCalculationOperation operation)
        {
            return operation is
                CommonAST.SqlPlus or
                CommonAST.SqlMinus or
                CommonAST.SqlMult or
                CommonAST.SqlDiv or
                CommonAST.SqlMod;
        }

        private static bool IsDeclaredValue(CommonAST.SqlExprName name, TSqlToSnowContext ctx)
        {
            var key = ctx.TypeSolver.KeyFactory.CreateKey(name.GetName(CommonAST.NameFormat.Normal));
            var symbol = ctx.SymbolResolver.GetSymbol(key);

            // ILazyColumn is tested before IColumnSymbol, so a symbol implementing both is
            // rejected. Columns are accepted only outside a WITH clause. An unresolved null symbol
            // falls to the discard arm and is rejected.
            return symbol switch
            {
                Miberia.AnsiSql.SymbolTable.Interfaces.ILazyColumn => false,
                Miberia.AnsiSql.SymbolTable.Interfaces.IColumnSymbol => !IsUnderCommonTableExpression(ctx),
                Miberia.AnsiSql.SymbolTable.Interfaces.ILocalVariableSymbol => true,
                Miberia.AnsiSql.SymbolTable.Interfaces.IParameterSymbol => true,
                _ => false
            };
        }

        private static bool IsUnderCommonTableExpression(TSqlToSnowContext ctx)
        {
            // Any ancestor WITH that holds at least one common table expression counts, however
            // far up it is.
            foreach (var parent in ctx.GetParents())
            {
                if (parent is CommonAST.SqlWithCte withCte && withCte.CTEs.Any(element => element is CommonAST.SqlCommonTableExpression))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool HasNullResultType(CommonAST.SqlExpr expr, TSqlToSnowContext ctx)
        {
            // A null type from the solver rejects the expression; otherwise the type passes if it
            // is in NullResultTypes or in one of the broader categories.
            return ctx.TypeSolver.GetType(
                expr,
                key => ctx.SymbolResolver.GetSymbol(key),
                null,
                true)?.Value is { } type &&
                (NullResultTypes.Contains(type) || IsNullResultOperandCategory(type));
        }

        private CommonAST.SqlType? GetSourceTargetType(CommonAST.SqlArgumentBase target)
        {
            // A user-defined type is matched before the general data-type arm and resolves only
            // through BuiltInAliasTypes, so other aliases give null. Other data types go to the
            // declared-type reader, and a bare identifier argument is also mapped through the
            // alias table.
            return target switch
            {
                TSqlDataTypeArgument { DataType: CommonAST.SqlUserDefinedType userDefinedType } =>
                    GetBuiltInAliasType(userDefinedType.TypeName.GetName(CommonAST.NameFormat.Normal)),
                TSqlDataTypeArgument { DataType: not null } dataTypeArgument =>
                    declaredTypeReader.Read(dataTypeArgument.DataType)?.Value,
                CommonAST.SqlArgument { Expr: TSqlSingleNameExpr singleName } =>
                    GetBuiltInAliasType(singleName.GetName(CommonAST.NameFormat.Normal)),
                _ => null
            };
        }

        private static CommonAST.SqlType? GetBuiltInAliasType(string typeName)
        {
            return BuiltInAliasTypes.TryGetValue(typeName.StripIdentifierDelimiters(), out CommonAST.SqlType type)
                ? type
                : null;
        }

        private static CommonAST.SqlExpr WithoutParentheses(CommonAST.SqlExpr expr)
        {
            // Unwraps only parentheses holding exactly one expression: ((x)) becomes x, while a
            // parenthesized list of two items is returned as is.
            while (expr is CommonAST.SqlParenthesizedExpr { Expr: { Count: 1 } })
            {
                expr = ((CommonAST.SqlParenthesizedExpr)expr).Expr.First;
            }

            return expr;
        }
    }
}
