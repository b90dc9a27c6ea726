/*
 * Field declarations of the function-definition node in source order. Option marks parts that may
 * be absent. Def, Name, Lpar, Rpar, Colon and Block are required and are checked by
 * MemberValidation on the internal constructors.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    public partial class PyFuncDef : PyCompoundStat
    {
        public readonly Option<PyDecorators> Decorators;
        public readonly Option<PyAsync> Async;
        public readonly PyKeyword Def;
        public readonly PyName Name;
        public readonly PyPunctuator Lpar;
        public readonly Option<PyParams> Params;
        public readonly PyPunctuator Rpar;
        public readonly Option<PyArrowExpr> ArrowExpr;
        public readonly PyPunctuator Colon;
        public readonly Option<PyFuncTypeComment> FuncTypeComment;
        public readonly PyBlock Block;
        public const string NodeName = "FuncDef";
    }
}
