/*
 * Supplies the JavaScript settings that the LanguageServices base asks for: the language name,
 * comment markers, end-of-line detection, template reading and pretty-printer hooks. A static
 * constructor builds the one shared Instance and then runs Init, which registers twelve
 * non-compound node types, so Instance is set before that registration happens.
 * CreateLanguageSetup fills a LanguageSetup through its out parameter with three tables that must
 * agree index by index: tag-set rows, compound names and a name-to-index map. It then returns a
 * reference to that same caller variable. The pretty-printer template is read from "JSTemplate.pp"
 * on first request and cached, and each setup update resets JSPrettyPrinter.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.JavaScript.Tools.PrettyPrinter;
using Miberia.Common.Text;

using System.Collections.Generic;
using System.Collections.Immutable;

namespace Zenletia.JavaScript.AST
{
    /// <summary>
    /// Only overrides hooks of LanguageServices and adds static setup members; most hooks are
    /// expression-bodied and build a new value on each call, while the pretty-printer template is
    /// read once and then cached.
    /// </summary>
    public class JSLanguageServices: LanguageServices
    {
        /// <summary>
        /// The display name of the language, returned as the same constant string on every access.
        /// </summary>
        protected override string InitName => "JavaScript";

        /// <summary>
        /// One line-comment marker, "//"; the collection expression builds a new one-element
        /// ImmutableArray each time the method runs.
        /// </summary>
        protected override ImmutableArray<string> InitLineCommentMarks() => ["//"];

        protected override ImmutableArray<(string, string)> InitBlockCommentMarks() => [("/*", "*/")];

        /// <summary>
        /// The first two marks both reuse the line-comment token "//", and the third slot of the
        /// tuple is left null rather than given a marker.
        /// </summary>
        protected override (string, string, string) InitCommentedAstMarks() => ("//", "//", null);

        /// <summary>
        /// Passes checkForCrLf as true and skipEols as false, with '\r' and '\n' as the end-of-line
        /// characters; a new EolFinder is built on every call, so no finder state is shared between
        /// callers.
        /// </summary>
        protected override EolFinder CreateEolFinder() => new EolFinder(checkForCrLf: true, skipEols: false, new [] { '\r', '\n' });

        /// <summary>
        /// Builds the JavaScript LanguageSetup in the caller's own variable and returns a ref to
        /// it; UnscopedRef on the out parameter is what lets that ref escape the method. Excluded
        /// from coverage measurement.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static ref LanguageServices.LanguageSetup CreateLanguageSetup([System.Diagnostics.CodeAnalysis.UnscopedRef] out LanguageServices.LanguageSetup setup)
        {
            // Each row is one tag set, and its position in the array is its index. Rows 0 to 99
            // each hold the single tag of the compound kind whose name sits at the same index in
            // naming and canonical; for example row 3 holds Assign, naming[3] is "Assign" and
            // canonical["Assign"] is 3. Rows 100 to 111 each hold one of the twelve non-compound
            // tags, AccessorKind through VarDeclarationKeyword. From row 112 on, rows group
            // several tags: row 112 repeats ArgList, row 113 pairs Ident with TemplateText, row
            // 114 holds the 25 tags from Assign to Or (canonical 3 to 27).
            int[][] jagged = new int[][]
            {
                new [] {JSTaggedConstants.ArgList},
                new [] {JSTaggedConstants.ArrayLiteral},
                new [] {JSTaggedConstants.ArrowFunction},
                new [] {JSTaggedConstants.Assign},
                new [] {JSTaggedConstants.CommaExpr},
                new [] {JSTaggedConstants.Mult},
                new [] {JSTaggedConstants.Div},
                new [] {JSTaggedConstants.Mod},
                new [] {JSTaggedConstants.Plus},
                new [] {JSTaggedConstants.Minus},
                new [] {JSTaggedConstants.LeftShift},
                new [] {JSTaggedConstants.RightShift},
                new [] {JSTaggedConstants.UnsignedRightShift},
                new [] {JSTaggedConstants.Gt},
                new [] {JSTaggedConstants.GtEq},
                new [] {JSTaggedConstants.Lt},
                new [] {JSTaggedConstants.LtEq},
                new [] {JSTaggedConstants.Eql},
                new [] {JSTaggedConstants.NotEql},
                new [] {JSTaggedConstants.ExactEql},
                new [] {JSTaggedConstants.NotExactEql},
                new [] {JSTaggedConstants.InstanceOf},
                new [] {JSTaggedConstants.In},
                new [] {JSTaggedConstants.BitOr},
                new [] {JSTaggedConstants.BitAnd},
                new [] {JSTaggedConstants.BitXor},
                new [] {JSTaggedConstants.And},
                new [] {JSTaggedConstants.Or},
                new [] {JSTaggedConstants.Block},
                new [] {JSTaggedConstants.Break},
                new [] {JSTaggedConstants.Call},
                new [] {JSTaggedConstants.Class},
                new [] {JSTaggedConstants.ClassBody},
                new [] {JSTaggedConstants.ClassExpr},
                new [] {JSTaggedConstants.ClassGetterOrSetter},
                new [] {JSTaggedConstants.Cond},
                new [] {JSTaggedConstants.Continue},
                new [] {JSTaggedConstants.DebuggerStat},
                new [] {JSTaggedConstants.DeleteExpr},
                new [] {JSTaggedConstants.Do},
                new [] {JSTaggedConstants.EmptyStat},
                new [] {JSTaggedConstants.ExprElementAccess},
                new [] {JSTaggedConstants.ExpressionStat},
                new [] {JSTaggedConstants.ExprMemberAccess},
                new [] {JSTaggedConstants.Extends},
                new [] {JSTaggedConstants.Field},
                new [] {JSTaggedConstants.For},
                new [] {JSTaggedConstants.ForIn},
                new [] {JSTaggedConstants.ForVarIn},
                new [] {JSTaggedConstants.ForOf},
                new [] {JSTaggedConstants.ForVarOf},
                new [] {JSTaggedConstants.ForVar},
                new [] {JSTaggedConstants.Function},
                new [] {JSTaggedConstants.FunctionExpr},
                new [] {JSTaggedConstants.GetterPropertyAssignment},
                new [] {JSTaggedConstants.If},
                new [] {JSTaggedConstants.Else},
                new [] {JSTaggedConstants.LabeledStat},
                new [] {JSTaggedConstants.Method},
                new [] {JSTaggedConstants.NameValuePropertyAssignment},
                new [] {JSTaggedConstants.Nested},
                new [] {JSTaggedConstants.NewObject},
                new [] {JSTaggedConstants.ObjectLiteral},
                new [] {JSTaggedConstants.Param},
                new [] {JSTaggedConstants.ParamList},
                new [] {JSTaggedConstants.Program},
                new [] {JSTaggedConstants.Return},
                new [] {JSTaggedConstants.SetterPropertyAssignment},
                new [] {JSTaggedConstants.SimpleLiteralExpr},
                new [] {JSTaggedConstants.SingleAccess},
                new [] {JSTaggedConstants.Super},
                new [] {JSTaggedConstants.Switch},
                new [] {JSTaggedConstants.SwitchSection},
                new [] {JSTaggedConstants.Case},
                new [] {JSTaggedConstants.DefaultCase},
                new [] {JSTaggedConstants.TemplateLiteral},
                new [] {JSTaggedConstants.InterpolatedText},
                new [] {JSTaggedConstants.InterpolatedExpression},
                new [] {JSTaggedConstants.This},
                new [] {JSTaggedConstants.Throw},
                new [] {JSTaggedConstants.Try},
                new [] {JSTaggedConstants.Catch},
                new [] {JSTaggedConstants.Finally},
                new [] {JSTaggedConstants.TypeOf},
                new [] {JSTaggedConstants.Inc},
                new [] {JSTaggedConstants.Dec},
                new [] {JSTaggedConstants.PreDec},
                new [] {JSTaggedConstants.PreInc},
                new [] {JSTaggedConstants.Negate},
                new [] {JSTaggedConstants.Positive},
                new [] {JSTaggedConstants.Not},
                new [] {JSTaggedConstants.BitNot},
                new [] {JSTaggedConstants.Spread},
                new [] {JSTaggedConstants.VarDeclarator},
                new [] {JSTaggedConstants.VarInit},
                new [] {JSTaggedConstants.VarStat},
                new [] {JSTaggedConstants.VoidExpr},
                new [] {JSTaggedConstants.While},
                new [] {JSTaggedConstants.With},
                new [] {JSTaggedConstants.YieldStat},
                new [] {JSTaggedConstants.AccessorKind},
                new [] {JSTaggedConstants.AsgOperator},
                new [] {JSTaggedConstants.Comma},
                new [] {JSTaggedConstants.Ident},
                new [] {JSTaggedConstants.Keyword},
                new [] {JSTaggedConstants.Operator},
                new [] {JSTaggedConstants.PropertyName},
                new [] {JSTaggedConstants.Punctuator},
                new [] {JSTaggedConstants.SimpleLiteral},
                new [] {JSTaggedConstants.BtickLiteral},
                new [] {JSTaggedConstants.TemplateText},
                new [] {JSTaggedConstants.VarDeclarationKeyword},
                new [] {JSTaggedConstants.ArgList},
                new []
                {
                    JSTaggedConstants.Ident,
                    JSTaggedConstants.TemplateText
                },
                new []
                {
                    JSTaggedConstants.Assign,
                    JSTaggedConstants.CommaExpr,
                    JSTaggedConstants.Mult,
                    JSTaggedConstants.Div,
                    JSTaggedConstants.Mod,
                    JSTaggedConstants.Plus,
                    JSTaggedConstants.Minus,
                    JSTaggedConstants.LeftShift,
                    JSTaggedConstants.RightShift,
                    JSTaggedConstants.UnsignedRightShift,
                    JSTaggedConstants.Gt,
                    JSTaggedConstants.GtEq,
                    JSTaggedConstants.Lt,
                    JSTaggedConstants.LtEq,
                    JSTaggedConstants.Eql,
                    JSTaggedConstants.NotEql,
                    JSTaggedConstants.ExactEql,
                    JSTaggedConstants.NotExactEql,
                    JSTaggedConstants.InstanceOf,
                    JSTaggedConstants.In,
                    JSTaggedConstants.BitOr,
                    JSTaggedConstants.BitAnd,
                    JSTaggedConstants.BitXor,
                    JSTaggedConstants.And,
                    JSTaggedConstants.Or
                },
                new []
                {
                    JSTaggedConstants.CommaExpr,
                    JSTaggedConstants.Mult,
                    JSTaggedConstants.Div,
                    JSTaggedConstants.Mod,
                    JSTaggedConstants.Plus,
                    JSTaggedConstants.Minus,
                    JSTaggedConstants.LeftShift,
                    JSTaggedConstants.RightShift,
                    JSTaggedConstants.UnsignedRightShift,
                    JSTaggedConstants.Gt,
                    JSTaggedConstants.GtEq,
                    JSTaggedConstants.Lt,
                    JSTaggedConstants.LtEq,
                    JSTaggedConstants.Eql,
                    JSTaggedConstants.NotEql,
                    JSTaggedConstants.ExactEql,
                    JSTaggedConstants.NotExactEql,
                    JSTaggedConstants.InstanceOf,
                    JSTaggedConstants.In,
                    JSTaggedConstants.BitOr,
                    JSTaggedConstants.BitAnd,
                    JSTaggedConstants.BitXor,
                    JSTaggedConstants.And,
                    JSTaggedConstants.Or
                },
                new []
                {
                    JSTaggedConstants.ClassGetterOrSetter,
                    JSTaggedConstants.Field,
                    JSTaggedConstants.Method
                },
                new []
                {
                    JSTaggedConstants.ArgList,
                    JSTaggedConstants.ArrayLiteral,
                    JSTaggedConstants.ArrowFunction,
                    JSTaggedConstants.Assign,
                    JSTaggedConstants.CommaExpr,
                    JSTaggedConstants.Mult,
                    JSTaggedConstants.Div,
                    JSTaggedConstants.Mod,
                    JSTaggedConstants.Plus,
                    JSTaggedConstants.Minus,
                    JSTaggedConstants.LeftShift,
                    JSTaggedConstants.RightShift,
                    JSTaggedConstants.UnsignedRightShift,
                    JSTaggedConstants.Gt,
                    JSTaggedConstants.GtEq,
                    JSTaggedConstants.Lt,
                    JSTaggedConstants.LtEq,
                    JSTaggedConstants.Eql,
                    JSTaggedConstants.NotEql,
                    JSTaggedConstants.ExactEql,
                    JSTaggedConstants.NotExactEql,
                    JSTaggedConstants.InstanceOf,
                    JSTaggedConstants.In,
                    JSTaggedConstants.BitOr,
                    JSTaggedConstants.BitAnd,
                    JSTaggedConstants.BitXor,
                    JSTaggedConstants.And,
                    JSTaggedConstants.Or,
                    JSTaggedConstants.Block,
                    JSTaggedConstants.Break,
                    JSTaggedConstants.Call,
                    JSTaggedConstants.Class,
                    JSTaggedConstants.ClassBody,
                    JSTaggedConstants.ClassExpr,
                    JSTaggedConstants.ClassGetterOrSetter,
                    JSTaggedConstants.Cond,
                    JSTaggedConstants.Continue,
                    JSTaggedConstants.DebuggerStat,
                    JSTaggedConstants.DeleteExpr,
                    JSTaggedConstants.Do,
                    JSTaggedConstants.EmptyStat,
                    JSTaggedConstants.ExprElementAccess,
                    JSTaggedConstants.ExpressionStat,
                    JSTaggedConstants.ExprMemberAccess,
                    JSTaggedConstants.Extends,
                    JSTaggedConstants.Field,
                    JSTaggedConstants.For,
                    JSTaggedConstants.ForIn,
                    JSTaggedConstants.ForVarIn,
                    JSTaggedConstants.ForOf,
                    JSTaggedConstants.ForVarOf,
                    JSTaggedConstants.ForVar,
                    JSTaggedConstants.Function,
                    JSTaggedConstants.FunctionExpr,
                    JSTaggedConstants.GetterPropertyAssignment,
                    JSTaggedConstants.If,
                    JSTaggedConstants.Else,
                    JSTaggedConstants.LabeledStat,
                    JSTaggedConstants.Method,
                    JSTaggedConstants.NameValuePropertyAssignment,
                    JSTaggedConstants.Nested,
                    JSTaggedConstants.NewObject,
                    JSTaggedConstants.ObjectLiteral,
                    JSTaggedConstants.Param,
                    JSTaggedConstants.ParamList,
                    JSTaggedConstants.Program,
                    JSTaggedConstants.Return,
                    JSTaggedConstants.SetterPropertyAssignment,
                    JSTaggedConstants.SimpleLiteralExpr,
                    JSTaggedConstants.SingleAccess,
                    JSTaggedConstants.Super,
                    JSTaggedConstants.Switch,
                    JSTaggedConstants.SwitchSection,
                    JSTaggedConstants.Case,
                    JSTaggedConstants.DefaultCase,
                    JSTaggedConstants.TemplateLiteral,
                    JSTaggedConstants.InterpolatedText,
                    JSTaggedConstants.InterpolatedExpression,
                    JSTaggedConstants.This,
                    JSTaggedConstants.Throw,
                    JSTaggedConstants.Try,
                    JSTaggedConstants.Catch,
                    JSTaggedConstants.Finally,
                    JSTaggedConstants.TypeOf,
                    JSTaggedConstants.Inc,
                    JSTaggedConstants.Dec,
                    JSTaggedConstants.PreDec,
                    JSTaggedConstants.PreInc,
                    JSTaggedConstants.Negate,
                    JSTaggedConstants.Positive,
                    JSTaggedConstants.Not,
                    JSTaggedConstants.BitNot,
                    JSTaggedConstants.Spread,
                    JSTaggedConstants.VarDeclarator,
                    JSTaggedConstants.VarInit,
                    JSTaggedConstants.VarStat,
                    JSTaggedConstants.VoidExpr,
                    JSTaggedConstants.While,
                    JSTaggedConstants.With,
                    JSTaggedConstants.YieldStat
                },
                new []
                {
                    JSTaggedConstants.ArrayLiteral,
                    JSTaggedConstants.ArrowFunction,
                    JSTaggedConstants.Assign,
                    JSTaggedConstants.CommaExpr,
                    JSTaggedConstants.Mult,
                    JSTaggedConstants.Div,
                    JSTaggedConstants.Mod,
                    JSTaggedConstants.Plus,
                    JSTaggedConstants.Minus,
                    JSTaggedConstants.LeftShift,
                    JSTaggedConstants.RightShift,
                    JSTaggedConstants.UnsignedRightShift,
                    JSTaggedConstants.Gt,
                    JSTaggedConstants.GtEq,
                    JSTaggedConstants.Lt,
                    JSTaggedConstants.LtEq,
                    JSTaggedConstants.Eql,
                    JSTaggedConstants.NotEql,
                    JSTaggedConstants.ExactEql,
                    JSTaggedConstants.NotExactEql,
                    JSTaggedConstants.InstanceOf,
                    JSTaggedConstants.In,
                    JSTaggedConstants.BitOr,
                    JSTaggedConstants.BitAnd,
                    JSTaggedConstants.BitXor,
                    JSTaggedConstants.And,
                    JSTaggedConstants.Or,
                    JSTaggedConstants.Call,
                    JSTaggedConstants.ClassExpr,
                    JSTaggedConstants.Cond,
                    JSTaggedConstants.DeleteExpr,
                    JSTaggedConstants.ExprElementAccess,
                    JSTaggedConstants.ExprMemberAccess,
                    JSTaggedConstants.FunctionExpr,
                    JSTaggedConstants.Nested,
                    JSTaggedConstants.NewObject,
                    JSTaggedConstants.ObjectLiteral,
                    JSTaggedConstants.SimpleLiteralExpr,
                    JSTaggedConstants.SingleAccess,
                    JSTaggedConstants.Super,
                    JSTaggedConstants.TemplateLiteral,
                    JSTaggedConstants.This,
                    JSTaggedConstants.TypeOf,
                    JSTaggedConstants.Inc,
                    JSTaggedConstants.Dec,
                    JSTaggedConstants.PreDec,
                    JSTaggedConstants.PreInc,
                    JSTaggedConstants.Negate,
                    JSTaggedConstants.Positive,
                    JSTaggedConstants.Not,
                    JSTaggedConstants.BitNot,
                    JSTaggedConstants.Spread,
                    JSTaggedConstants.VoidExpr
                },
                new []
                {
                    JSTaggedConstants.For,
                    JSTaggedConstants.ForIn,
                    JSTaggedConstants.ForVarIn,
                    JSTaggedConstants.ForOf,
                    JSTaggedConstants.ForVarOf,
                    JSTaggedConstants.ForVar
                },
                new []
                {
                    JSTaggedConstants.GetterPropertyAssignment,
                    JSTaggedConstants.NameValuePropertyAssignment,
                    JSTaggedConstants.SetterPropertyAssignment
                },
                new []
                {
                    JSTaggedConstants.Block,
                    JSTaggedConstants.Break,
                    JSTaggedConstants.Class,
                    JSTaggedConstants.Continue,
                    JSTaggedConstants.DebuggerStat,
                    JSTaggedConstants.Do,
                    JSTaggedConstants.EmptyStat,
                    JSTaggedConstants.ExpressionStat,
                    JSTaggedConstants.For,
                    JSTaggedConstants.ForIn,
                    JSTaggedConstants.ForVarIn,
                    JSTaggedConstants.ForOf,
                    JSTaggedConstants.ForVarOf,
                    JSTaggedConstants.ForVar,
                    JSTaggedConstants.If,
                    JSTaggedConstants.LabeledStat,
                    JSTaggedConstants.Return,
                    JSTaggedConstants.Switch,
                    JSTaggedConstants.Throw,
                    JSTaggedConstants.Try,
                    JSTaggedConstants.VarStat,
                    JSTaggedConstants.While,
                    JSTaggedConstants.With,
                    JSTaggedConstants.YieldStat
                },
                new []
                {
                    JSTaggedConstants.Case,
                    JSTaggedConstants.DefaultCase
                },
                new []
                {
                    JSTaggedConstants.InterpolatedText,
                    JSTaggedConstants.InterpolatedExpression
                },
                new []
                {
                    JSTaggedConstants.Inc,
                    JSTaggedConstants.Dec,
                    JSTaggedConstants.PreDec,
                    JSTaggedConstants.PreInc,
                    JSTaggedConstants.Negate,
                    JSTaggedConstants.Positive,
                    JSTaggedConstants.Not,
                    JSTaggedConstants.BitNot,
                    JSTaggedConstants.Spread
                },
                new []
                {
                    JSTaggedConstants.Inc,
                    JSTaggedConstants.Dec,
                    JSTaggedConstants.PreDec,
                    JSTaggedConstants.PreInc,
                    JSTaggedConstants.Negate,
                    JSTaggedConstants.Positive,
                    JSTaggedConstants.Not,
                    JSTaggedConstants.BitNot,
                    JSTaggedConstants.Spread
                },
                new []
                {
                    JSTaggedConstants.VarDeclarator
                },
            };

            // No descendant table is built here; the null goes straight into
            // setup.DescendantsInfo, so that field is null after this method returns.
            int[]? djagged = null;

            // Names of the 100 compound kinds, indexed 0 to 99 in the same order as the first 100
            // rows of jagged, so naming[i] is the name of the tag held alone in jagged[i]. The
            // twelve non-compound tags at rows 100 to 111 get no name here, which is why the array
            // stops at YieldStat, index 99. Adding a compound kind means adding its name at the
            // matching position.
            string[] naming = new string[]
            {
      "ArgList",
      "ArrayLiteral",
      "ArrowFunction",
      "Assign",
      "CommaExpr",
      "Mult",
      "Div",
      "Mod",
      "Plus",
      "Minus",
      "LeftShift",
      "RightShift",
      "UnsignedRightShift",
      "Gt",
      "GtEq",
      "Lt",
      "LtEq",
      "Eql",
      "NotEql",
      "ExactEql",
      "NotExactEql",
      "InstanceOf",
      "In",
      "BitOr",
      "BitAnd",
      "BitXor",
      "And",
      "Or",
      "Block",
      "Break",
      "Call",
      "Class",
      "ClassBody",
      "ClassExpr",
      "ClassGetterOrSetter",
      "Cond",
      "Continue",
      "DebuggerStat",
      "DeleteExpr",
      "Do",
      "EmptyStat",
      "ExprElementAccess",
      "ExpressionStat",
      "ExprMemberAccess",
      "Extends",
      "Field",
      "For",
      "ForIn",
      "ForVarIn",
      "ForOf",
      "ForVarOf",
      "ForVar",
      "Function",
      "FunctionExpr",
      "GetterPropertyAssignment",
      "If",
      "Else",
      "LabeledStat",
      "Method",
      "NameValuePropertyAssignment",
      "Nested",
      "NewObject",
      "ObjectLiteral",
      "Param",
      "ParamList",
      "Program",
      "Return",
      "SetterPropertyAssignment",
      "SimpleLiteralExpr",
      "SingleAccess",
      "Super",
      "Switch",
      "SwitchSection",
      "Case",
      "DefaultCase",
      "TemplateLiteral",
      "InterpolatedText",
      "InterpolatedExpression",
      "This",
      "Throw",
      "Try",
      "Catch",
      "Finally",
      "TypeOf",
      "Inc",
      "Dec",
      "PreDec",
      "PreInc",
      "Negate",
      "Positive",
      "Not",
      "BitNot",
      "Spread",
      "VarDeclarator",
      "VarInit",
      "VarStat",
      "VoidExpr",
      "While",
      "With",
      "YieldStat",
            };

            // The inverse of naming: each name maps back to its index, so canonical[naming[i]] ==
            // i for every i from 0 to 99; for example "Else" maps to 56 and naming[56] is "Else".
            // The dictionary uses the default string comparer, so keys match case-sensitively and
            // "else" is not found. Keep it in step with naming and the first 100 rows of jagged,
            // or lookups by name land on the wrong row.
            Dictionary<string, int> canonical = new Dictionary<string, int>()
            {
                ["ArgList"] = 0,
                ["ArrayLiteral"] = 1,
                ["ArrowFunction"] = 2,
                ["Assign"] = 3,
                ["CommaExpr"] = 4,
                ["Mult"] = 5,
                ["Div"] = 6,
                ["Mod"] = 7,
                ["Plus"] = 8,
                ["Minus"] = 9,
                ["LeftShift"] = 10,
                ["RightShift"] = 11,
                ["UnsignedRightShift"] = 12,
                ["Gt"] = 13,
                ["GtEq"] = 14,
                ["Lt"] = 15,
                ["LtEq"] = 16,
                ["Eql"] = 17,
                ["NotEql"] = 18,
                ["ExactEql"] = 19,
                ["NotExactEql"] = 20,
                ["InstanceOf"] = 21,
                ["In"] = 22,
                ["BitOr"] = 23,
                ["BitAnd"] = 24,
                ["BitXor"] = 25,
                ["And"] = 26,
                ["Or"] = 27,
                ["Block"] = 28,
                ["Break"] = 29,
                ["Call"] = 30,
                ["Class"] = 31,
                ["ClassBody"] = 32,
                ["ClassExpr"] = 33,
                ["ClassGetterOrSetter"] = 34,
                ["Cond"] = 35,
                ["Continue"] = 36,
                ["DebuggerStat"] = 37,
                ["DeleteExpr"] = 38,
                ["Do"] = 39,
                ["EmptyStat"] = 40,
                ["ExprElementAccess"] = 41,
                ["ExpressionStat"] = 42,
                ["ExprMemberAccess"] = 43,
                ["Extends"] = 44,
                ["Field"] = 45,
                ["For"] = 46,
                ["ForIn"] = 47,
                ["ForVarIn"] = 48,
                ["ForOf"] = 49,
                ["ForVarOf"] = 50,
                ["ForVar"] = 51,
                ["Function"] = 52,
                ["FunctionExpr"] = 53,
                ["GetterPropertyAssignment"] = 54,
                ["If"] = 55,
                ["Else"] = 56,
                ["LabeledStat"] = 57,
                ["Method"] = 58,
                ["NameValuePropertyAssignment"] = 59,
                ["Nested"] = 60,
                ["NewObject"] = 61,
                ["ObjectLiteral"] = 62,
                ["Param"] = 63,
                ["ParamList"] = 64,
                ["Program"] = 65,
                ["Return"] = 66,
                ["SetterPropertyAssignment"] = 67,
                ["SimpleLiteralExpr"] = 68,
                ["SingleAccess"] = 69,
                ["Super"] = 70,
                ["Switch"] = 71,
                ["SwitchSection"] = 72,
                ["Case"] = 73,
                ["DefaultCase"] = 74,
                ["TemplateLiteral"] = 75,
                ["InterpolatedText"] = 76,
                ["InterpolatedExpression"] = 77,
                ["This"] = 78,
                ["Throw"] = 79,
                ["Try"] = 80,
                ["Catch"] = 81,
                ["Finally"] = 82,
                ["TypeOf"] = 83,
                ["Inc"] = 84,
                ["Dec"] = 85,
                ["PreDec"] = 86,
                ["PreInc"] = 87,
                ["Negate"] = 88,
                ["Positive"] = 89,
                ["Not"] = 90,
                ["BitNot"] = 91,
                ["Spread"] = 92,
                ["VarDeclarator"] = 93,
                ["VarInit"] = 94,
                ["VarStat"] = 95,
                ["VoidExpr"] = 96,
                ["While"] = 97,
                ["With"] = 98,
                ["YieldStat"] = 99
            };
            // Starting from default zeroes every field, so any field not set below keeps its
            // default; it also assigns the out parameter before any member is written, as the
            // language requires.
            setup = default;
            // Parent and Extent receive the same values default already gave them, null and 0,
            // written out so the whole setup reads in one place.
            setup.Parent = null;
            setup.Extent = 0;
            // The 100 compound kinds take indices 0 to 99 and the 12 non-compound tags take 100 to
            // 111, so the last single-tag row is 100 + 12 - 1 = 111; the 12 is the same count that
            // Init registers.
            setup.LastNodeType = 111;
            // After row 114, row 115 holds the same tags without Assign (CommaExpr to Or, 24
            // tags), 116 the three class member tags, 117 all 100 compound tags again in canonical
            // order, 118 a mix of literal, access, call, operator and unary tags, 119 the six
            // for-loop tags, 120 the three property-assignment tags, 121 the statement tags from
            // Block to YieldStat, 122 Case and DefaultCase, 123 the two interpolation parts, 124
            // and 125 the same nine unary tags, 126 VarDeclarator alone. Inserting or removing any
            // row shifts every index after it.
            setup.CompoundSets = jagged;
            setup.DescendantsInfo = djagged;
            // CompoundNames and CompoundMap are the two halves of one mapping, index to name and
            // name to index, so they must be stored together and stay mutually consistent.
            setup.CompoundNames = naming;
            setup.CompoundMap = canonical;

            // The same two letters that open the type names used here, such as JSTaggedConstants
            // and JSPrettyPrinter.
            setup.Prefix = "JS";

            // Returns a reference to the caller's variable, not a copy, so writing through the
            // returned ref also changes the variable passed as setup.
            return ref setup;
        }
        /// <summary>
        /// Returns a Nil only so the call can be used as the value of the static field InitToken,
        /// which makes the registration run during static construction. Excluded from coverage
        /// measurement.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static Nil Init()
        {
            // Twelve matches the twelve single-tag rows 100 to 111 in CreateLanguageSetup
            // (AccessorKind to VarDeclarationKeyword); changing the number of non-compound tags
            // there means changing this count, LastNodeType and the row positions together.
            RegisterNonCompoundCount(12);

            return default;
        }

        /// <summary>
        /// Returns a new JSTemplateReader on each call, so no reader state is shared between
        /// template reads.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override TemplateReader GetTemplateReader() => new JSTemplateReader();

        /// <summary>
        /// The ??= assignment reads "JSTemplate.pp" through ReadTemplate only while template is
        /// null; every later call returns the cached SingleLanguageTemplate without reading again.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override SingleLanguageTemplate GetPrettyPrinterTemplate() => template ??= ReadTemplate<JSPrettyPrinter>("JSTemplate.pp");

        /// <summary>
        /// Each time this hook runs, JSPrettyPrinter.Reset is called so the printer does not keep
        /// working from the setup it had before the update.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override void OnLanguageSetUpdated() => JSPrettyPrinter.Reset();

        /// <summary>
        /// Every access returns the shared JSPrettyPrinter.Instance; no printer is created per
        /// language-services object.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override IPrettyPrinter PrettyPrinter => JSPrettyPrinter.Instance;

        /// <summary>
        /// The single shared object, assigned in the static constructor before Init runs.
        /// </summary>
        public static JSLanguageServices Instance;
        /// <summary>
        /// Holds the Nil returned by Init; its only job is to make the static constructor call Init
        /// and keep the result.
        /// </summary>
        internal static Zenletia.Common.Nil InitToken;

        /// <summary>
        /// Runs once, before the first use of the type, and fixes the order of setup: the instance
        /// first, then the non-compound registration.
        /// </summary>
        static JSLanguageServices() 
        {
            // Assigned first, so Instance is already non-null by the time Init calls
            // RegisterNonCompoundCount.
            Instance = new JSLanguageServices();
             // Runs the registration of the twelve non-compound types; because it sits in the
             // static constructor it happens at most once per application domain.
             InitToken = Init();
        }
    }
}
