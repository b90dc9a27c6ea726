/*
 * Construction and structural access for the function-definition node. The internal constructors
 * first run MemberValidation on the six required tokens and nodes, then chain to the protected
 * constructors that assign the fields. GetSlot exposes the eleven children by index in source
 * order. Copy and Replace both rebuild through PyEmit.Instance.CreateFuncDef. A lazily created
 * factory supplies error nodes and builders.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using System;
using System.Collections.Immutable;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    public partial class PyFuncDef
    {
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKeyword def, PyName name, PyPunctuator lpar, PyPunctuator rpar, PyPunctuator colon, PyBlock block)
        {
            // Checks run in source order, and only the first null is reported. For example, if Def
            // is set but Name and Block are both null, the exception names "Name".
            var invalidMemberName =
                def == null ? "Def" :
                name == null ? "Name" :
                lpar == null ? "Lpar" :
                rpar == null ? "Rpar" :
                colon == null ? "Colon" :
                block == null ? "Block" :
                null;
            if (invalidMemberName != null)
                throw new ArgumentNullException(invalidMemberName, "PyFuncDef must not contain null members.");
            return true;
        }
        [ExcludeFromCodeCoverage]
        internal PyFuncDef(Option<PyDecorators> decorators, Option<PyAsync> async, PyKeyword def, PyName name, PyPunctuator lpar, Option<PyParams> @params, PyPunctuator rpar, Option<PyArrowExpr> arrowExpr, PyPunctuator colon, Option<PyFuncTypeComment> funcTypeComment, PyBlock block) : this(MemberValidation(def, name, lpar, rpar, colon, block) ? decorators : default, async, def, name, lpar, @params, rpar, arrowExpr, colon, funcTypeComment, block, 0) { }

        [ExcludeFromCodeCoverage]
        internal PyFuncDef(Option<PyDecorators> decorators, Option<PyAsync> async, PyKeyword def, PyName name, PyPunctuator lpar, Option<PyParams> @params, PyPunctuator rpar, Option<PyArrowExpr> arrowExpr, PyPunctuator colon, Option<PyFuncTypeComment> funcTypeComment, PyBlock block, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(def, name, lpar, rpar, colon, block) ? decorators : default, async, def, name, lpar, @params, rpar, arrowExpr, colon, funcTypeComment, block) { }

        [ExcludeFromCodeCoverage]
        protected PyFuncDef(Option<PyDecorators> decorators, Option<PyAsync> async, PyKeyword def, PyName name, PyPunctuator lpar, Option<PyParams> @params, PyPunctuator rpar, Option<PyArrowExpr> arrowExpr, PyPunctuator colon, Option<PyFuncTypeComment> funcTypeComment, PyBlock block, int __filler) : base(0)
        {
            Decorators = decorators;
            Async = async;
            Def = def;
            Name = name;
            Lpar = lpar;
            Params = @params;
            Rpar = rpar;
            ArrowExpr = arrowExpr;
            Colon = colon;
            FuncTypeComment = funcTypeComment;
            Block = block;
        }
        [ExcludeFromCodeCoverage]
        protected PyFuncDef(ref LocationInfo locationInfo, Option<PyDecorators> decorators, Option<PyAsync> async, PyKeyword def, PyName name, PyPunctuator lpar, Option<PyParams> @params, PyPunctuator rpar, Option<PyArrowExpr> arrowExpr, PyPunctuator colon, Option<PyFuncTypeComment> funcTypeComment, PyBlock block) : base(ref locationInfo, false)
        {
            Decorators = decorators;
            Async = async;
            Def = def;
            Name = name;
            Lpar = lpar;
            Params = @params;
            Rpar = rpar;
            ArrowExpr = arrowExpr;
            Colon = colon;
            FuncTypeComment = funcTypeComment;
            Block = block;
        }
        [ExcludeFromCodeCoverage]
        protected PyFuncDef(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {

        }
        [ExcludeFromCodeCoverage]
        internal protected PyFuncDef(Sequence<PlainAtom> text) : base(text)
        {

        }
        /// <summary>
        /// Builds an error node from a location alone. Every field keeps its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal protected PyFuncDef(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {

        }
        [ExcludeFromCodeCoverage]
        protected PyFuncDef(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.FuncDef;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return Decorators.Fill(ref slot);
                case 1: return Async.Fill(ref slot);
                case 2: return slot.Fill(Def);
                case 3: return slot.Fill(Name);
                case 4: return slot.Fill(Lpar);
                case 5: return Params.Fill(ref slot);
                case 6: return slot.Fill(Rpar);
                case 7: return ArrowExpr.Fill(ref slot);
                case 8: return slot.Fill(Colon);
                case 9: return FuncTypeComment.Fill(ref slot);
                case 10: return slot.Fill(Block);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 11;
        [ExcludeFromCodeCoverage]
        public static Factory<PyFuncDef,Builder> Factory => factory ?? (factory = new NodeFactory());
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public PyFuncDef Copy(Option<PyDecorators>? decorators = null, bool? async = null, PyName name = null, Option<PyParams>? @params = null, Option<PyArrowExpr>? arrowExpr = null, Option<PyFuncTypeComment>? funcTypeComment = null, PyBlock block = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateFuncDef(decorators ?? Decorators, async != null ? (async.Value ? PyEmit.Instance.Async() : Option.Empty) : Async, Def, name ?? Name, Lpar, @params ?? Params, Rpar, arrowExpr ?? ArrowExpr, Colon, funcTypeComment ?? FuncTypeComment, block ?? Block);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateFuncDef(ctx.Apply(Decorators), ctx.Apply(Async), ctx.Apply(Def), ctx.Apply(Name), ctx.Apply(Lpar), ctx.Apply(Params), ctx.Apply(Rpar), ctx.Apply(ArrowExpr), ctx.Apply(Colon), ctx.Apply(FuncTypeComment), ctx.Apply(Block));
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyFuncDef,Builder>
        {
            /// <summary>
            /// Both overloads produce error nodes, through the constructors that mark the node as
            /// an error or build it from text.
            /// </summary>
            protected override PyFuncDef CreateErrorNode(ref LocationInfo location) => new PyFuncDef(ref location);
            protected override PyFuncDef CreateErrorNode(Sequence<PlainAtom> text) => new PyFuncDef(text);
            public override Builder CreateBuilder(PyFuncDef node) => new Builder(node);
        }
    }
}
