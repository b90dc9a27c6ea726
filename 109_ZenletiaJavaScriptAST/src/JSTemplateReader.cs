/*
 * Supplies the JavaScript type table for the pretty printer's TemplateReader: Setup builds a
 * dictionary keyed by type name, mapping each name to the JSConstants values of the node kinds
 * filed under it. The keys read like AST class names, and "BinaryOperation`1" uses the CLR
 * spelling for a generic type with one type parameter, which keeps it distinct from the plain
 * "BinaryOperation" key. One constant can appear under several keys, so the table is many-to-many.
 * Plus, for example, is listed under BinaryOperation`1, BinaryOperation, Compound and Expr. Each
 * call to Setup returns a newly built dictionary.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.PrettyPrinter;

namespace Zenletia.JavaScript.AST
{
    /// <summary>
    /// Excluded from coverage because the class consists of a single table-building override.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class JSTemplateReader : TemplateReader
    {
        /// <summary>
        /// The collection initializer calls Add, so a repeated key would throw ArgumentException
        /// while the table is built; keys must stay unique. BinaryOperation`1 differs from
        /// BinaryOperation only by including Assign. UnaryExpr and OperatorUnaryExpr carry the same
        /// nine constants. Compound lists nearly every kind but leaves out Ident, TemplateText,
        /// VarDeclarationKeyword, AsgOperator, Comma and BtickLiteral. Stat holds Class and
        /// YieldStat, while Expr holds ClassExpr and no YieldStat. Adding a node kind means listing
        /// it under each key that should include it.
        /// </summary>
        protected override Dictionary<string, int[]> Setup() =>
            new() {
                {
                    "ArgumentList", [JSConstants.ArgList]
                },
                {
                    "Atom", [
                    JSConstants.Ident,
                    JSConstants.TemplateText
                    ]
                },
                {
                    "BinaryOperation`1", [
                    JSConstants.Assign,
                    JSConstants.CommaExpr,
                    JSConstants.Mult,
                    JSConstants.Div,
                    JSConstants.Mod,
                    JSConstants.Plus,
                    JSConstants.Minus,
                    JSConstants.LeftShift,
                    JSConstants.RightShift,
                    JSConstants.UnsignedRightShift,
                    JSConstants.Gt,
                    JSConstants.GtEq,
                    JSConstants.Lt,
                    JSConstants.LtEq,
                    JSConstants.Eql,
                    JSConstants.NotEql,
                    JSConstants.ExactEql,
                    JSConstants.NotExactEql,
                    JSConstants.InstanceOf,
                    JSConstants.In,
                    JSConstants.BitOr,
                    JSConstants.BitAnd,
                    JSConstants.BitXor,
                    JSConstants.And,
                    JSConstants.Or
                    ]
                },
                {
                    "BinaryOperation", [
                    JSConstants.CommaExpr,
                    JSConstants.Mult,
                    JSConstants.Div,
                    JSConstants.Mod,
                    JSConstants.Plus,
                    JSConstants.Minus,
                    JSConstants.LeftShift,
                    JSConstants.RightShift,
                    JSConstants.UnsignedRightShift,
                    JSConstants.Gt,
                    JSConstants.GtEq,
                    JSConstants.Lt,
                    JSConstants.LtEq,
                    JSConstants.Eql,
                    JSConstants.NotEql,
                    JSConstants.ExactEql,
                    JSConstants.NotExactEql,
                    JSConstants.InstanceOf,
                    JSConstants.In,
                    JSConstants.BitOr,
                    JSConstants.BitAnd,
                    JSConstants.BitXor,
                    JSConstants.And,
                    JSConstants.Or
                    ]
                },
                {
                    "ClassMember", [
                    JSConstants.ClassGetterOrSetter,
                    JSConstants.Field,
                    JSConstants.Method
                    ]
                },
                {
                    "Compound", [
                    JSConstants.ArgList,
                    JSConstants.ArrayLiteral,
                    JSConstants.ArrowFunction,
                    JSConstants.Assign,
                    JSConstants.CommaExpr,
                    JSConstants.Mult,
                    JSConstants.Div,
                    JSConstants.Mod,
                    JSConstants.Plus,
                    JSConstants.Minus,
                    JSConstants.LeftShift,
                    JSConstants.RightShift,
                    JSConstants.UnsignedRightShift,
                    JSConstants.Gt,
                    JSConstants.GtEq,
                    JSConstants.Lt,
                    JSConstants.LtEq,
                    JSConstants.Eql,
                    JSConstants.NotEql,
                    JSConstants.ExactEql,
                    JSConstants.NotExactEql,
                    JSConstants.InstanceOf,
                    JSConstants.In,
                    JSConstants.BitOr,
                    JSConstants.BitAnd,
                    JSConstants.BitXor,
                    JSConstants.And,
                    JSConstants.Or,
                    JSConstants.Block,
                    JSConstants.Break,
                    JSConstants.Call,
                    JSConstants.Class,
                    JSConstants.ClassBody,
                    JSConstants.ClassExpr,
                    JSConstants.ClassGetterOrSetter,
                    JSConstants.Cond,
                    JSConstants.Continue,
                    JSConstants.DebuggerStat,
                    JSConstants.DeleteExpr,
                    JSConstants.Do,
                    JSConstants.EmptyStat,
                    JSConstants.ExprElementAccess,
                    JSConstants.ExpressionStat,
                    JSConstants.ExprMemberAccess,
                    JSConstants.Extends,
                    JSConstants.Field,
                    JSConstants.For,
                    JSConstants.ForIn,
                    JSConstants.ForVarIn,
                    JSConstants.ForOf,
                    JSConstants.ForVarOf,
                    JSConstants.ForVar,
                    JSConstants.Function,
                    JSConstants.FunctionExpr,
                    JSConstants.GetterPropertyAssignment,
                    JSConstants.If,
                    JSConstants.Else,
                    JSConstants.LabeledStat,
                    JSConstants.Method,
                    JSConstants.NameValuePropertyAssignment,
                    JSConstants.Nested,
                    JSConstants.NewObject,
                    JSConstants.ObjectLiteral,
                    JSConstants.Param,
                    JSConstants.ParamList,
                    JSConstants.Program,
                    JSConstants.Return,
                    JSConstants.SetterPropertyAssignment,
                    JSConstants.SimpleLiteralExpr,
                    JSConstants.SingleAccess,
                    JSConstants.Super,
                    JSConstants.Switch,
                    JSConstants.SwitchSection,
                    JSConstants.Case,
                    JSConstants.DefaultCase,
                    JSConstants.TemplateLiteral,
                    JSConstants.InterpolatedText,
                    JSConstants.InterpolatedExpression,
                    JSConstants.This,
                    JSConstants.Throw,
                    JSConstants.Try,
                    JSConstants.Catch,
                    JSConstants.Finally,
                    JSConstants.TypeOf,
                    JSConstants.Inc,
                    JSConstants.Dec,
                    JSConstants.PreDec,
                    JSConstants.PreInc,
                    JSConstants.Negate,
                    JSConstants.Positive,
                    JSConstants.Not,
                    JSConstants.BitNot,
                    JSConstants.Spread,
                    JSConstants.VarDeclarator,
                    JSConstants.VarInit,
                    JSConstants.VarStat,
                    JSConstants.VoidExpr,
                    JSConstants.While,
                    JSConstants.With,
                    JSConstants.YieldStat
                    ]
                },
                {
                    "Expr", [
                    JSConstants.ArrayLiteral,
                    JSConstants.ArrowFunction,
                    JSConstants.Assign,
                    JSConstants.CommaExpr,
                    JSConstants.Mult,
                    JSConstants.Div,
                    JSConstants.Mod,
                    JSConstants.Plus,
                    JSConstants.Minus,
                    JSConstants.LeftShift,
                    JSConstants.RightShift,
                    JSConstants.UnsignedRightShift,
                    JSConstants.Gt,
                    JSConstants.GtEq,
                    JSConstants.Lt,
                    JSConstants.LtEq,
                    JSConstants.Eql,
                    JSConstants.NotEql,
                    JSConstants.ExactEql,
                    JSConstants.NotExactEql,
                    JSConstants.InstanceOf,
                    JSConstants.In,
                    JSConstants.BitOr,
                    JSConstants.BitAnd,
                    JSConstants.BitXor,
                    JSConstants.And,
                    JSConstants.Or,
                    JSConstants.Call,
                    JSConstants.ClassExpr,
                    JSConstants.Cond,
                    JSConstants.DeleteExpr,
                    JSConstants.ExprElementAccess,
                    JSConstants.ExprMemberAccess,
                    JSConstants.FunctionExpr,
                    JSConstants.Nested,
                    JSConstants.NewObject,
                    JSConstants.ObjectLiteral,
                    JSConstants.SimpleLiteralExpr,
                    JSConstants.SingleAccess,
                    JSConstants.Super,
                    JSConstants.TemplateLiteral,
                    JSConstants.This,
                    JSConstants.TypeOf,
                    JSConstants.Inc,
                    JSConstants.Dec,
                    JSConstants.PreDec,
                    JSConstants.PreInc,
                    JSConstants.Negate,
                    JSConstants.Positive,
                    JSConstants.Not,
                    JSConstants.BitNot,
                    JSConstants.Spread,
                    JSConstants.VoidExpr
                    ]
                },
                {
                    "BaseFor", [
                    JSConstants.For,
                    JSConstants.ForIn,
                    JSConstants.ForVarIn,
                    JSConstants.ForOf,
                    JSConstants.ForVarOf,
                    JSConstants.ForVar
                    ]
                },
                {
                    "Keyword", [
                    JSConstants.VarDeclarationKeyword
                    ]
                },
                {
                    "Operator", [
                    JSConstants.AsgOperator
                    ]
                },
                {
                    "PropertyAssignment", [
                    JSConstants.GetterPropertyAssignment,
                    JSConstants.NameValuePropertyAssignment,
                    JSConstants.SetterPropertyAssignment
                    ]
                },
                {
                    "Punctuator", [
                    JSConstants.Comma
                    ]
                },
                {
                    "SimpleLiteral", [
                    JSConstants.BtickLiteral
                    ]
                },
                {
                    "Stat", [
                    JSConstants.Block,
                    JSConstants.Break,
                    JSConstants.Class,
                    JSConstants.Continue,
                    JSConstants.DebuggerStat,
                    JSConstants.Do,
                    JSConstants.EmptyStat,
                    JSConstants.ExpressionStat,
                    JSConstants.For,
                    JSConstants.ForIn,
                    JSConstants.ForVarIn,
                    JSConstants.ForOf,
                    JSConstants.ForVarOf,
                    JSConstants.ForVar,
                    JSConstants.If,
                    JSConstants.LabeledStat,
                    JSConstants.Return,
                    JSConstants.Switch,
                    JSConstants.Throw,
                    JSConstants.Try,
                    JSConstants.VarStat,
                    JSConstants.While,
                    JSConstants.With,
                    JSConstants.YieldStat
                    ]
                },
                {
                    "SwitchLabel", [
                    JSConstants.Case,
                    JSConstants.DefaultCase
                    ]
                },
                {
                    "InterpolatedContent", [
                    JSConstants.InterpolatedText,
                    JSConstants.InterpolatedExpression
                    ]
                },
                {
                    "UnaryExpr", [
                    JSConstants.Inc,
                    JSConstants.Dec,
                    JSConstants.PreDec,
                    JSConstants.PreInc,
                    JSConstants.Negate,
                    JSConstants.Positive,
                    JSConstants.Not,
                    JSConstants.BitNot,
                    JSConstants.Spread
                    ]
                },
                {
                    "OperatorUnaryExpr", [
                    JSConstants.Inc,
                    JSConstants.Dec,
                    JSConstants.PreDec,
                    JSConstants.PreInc,
                    JSConstants.Negate,
                    JSConstants.Positive,
                    JSConstants.Not,
                    JSConstants.BitNot,
                    JSConstants.Spread
                    ]
                },
                {
                    "VarDecl", [
                    JSConstants.VarDeclarator
                    ]
                }
	        };
    }
}
