/*
 * Defines an immutable syntax-tree node with exactly one child, the lambda star part of a lambda's
 * parameter list. It follows the same pattern as the other node types: validating constructors,
 * error constructors used by NodeFactory, a single traversal slot, a Serializer, a Builder, Copy
 * and Replace. The Serializer writes the single child and reads it back through an unvalidated
 * constructor. A Builder built from an existing node rebuilds through Copy, otherwise through
 * PyEmit.
 */
namespace Miberia.Python.AST {
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    public class PyLambdaParamsStarEtc : PyCompound {
        public const string NodeName = "LambdaParamsStarEtc";
        /// <summary>
        /// Non-null in nodes made by the validating constructors; null in error nodes.
        /// </summary>
        public readonly PyLambdaStarEtc LambdaStarEtc;

        [ExcludeFromCodeCoverage]
        internal PyLambdaParamsStarEtc(PyLambdaStarEtc lambdaStarEtc):this(PyLambdaParamsStarEtc.MemberValidation(lambdaStarEtc)?lambdaStarEtc: null, 0) {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyLambdaStarEtc lambdaStarEtc) {
            // With a null child the exception's parameter name is "LambdaStarEtc".
            var missing = lambdaStarEtc == null?"LambdaStarEtc":null;
            if(missing != null) throw new ArgumentNullException(missing, "PyLambdaParamsStarEtc must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PyLambdaParamsStarEtc(PyLambdaStarEtc lambdaStarEtc, int __filler):base(0) {
            this.LambdaStarEtc = lambdaStarEtc;
        }

        [ExcludeFromCodeCoverage]
        internal PyLambdaParamsStarEtc(PyLambdaStarEtc lambdaStarEtc, ref LocationInfo locationInfo):this(ref locationInfo, PyLambdaParamsStarEtc.MemberValidation(lambdaStarEtc)?lambdaStarEtc: null) {
        }

        [ExcludeFromCodeCoverage]
        protected PyLambdaParamsStarEtc(ref LocationInfo locationInfo, PyLambdaStarEtc lambdaStarEtc):base(ref locationInfo, false) {
            this.LambdaStarEtc = lambdaStarEtc;
        }

        [ExcludeFromCodeCoverage]
        protected PyLambdaParamsStarEtc(ref LocationInfo locationInfo, bool isError):base(ref locationInfo, isError) {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyLambdaParamsStarEtc(Sequence<PlainAtom> text):base(text) {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyLambdaParamsStarEtc(ref LocationInfo locationInfo):base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected PyLambdaParamsStarEtc(PlainAtom node):base(node) {
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get {
                return 1;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get {
                return PyConstants.LambdaParamsStarEtc;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Only index 0 is valid, matching SlotCount of 1; index 1 or above throws.
            switch(index) {
                case 0: return slot.Fill(this.LambdaStarEtc);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<PyLambdaParamsStarEtc, Builder> Factory { get {
                // Lazily creates the NodeFactory once and reuses it.
                return PyLambdaParamsStarEtc.factory ?? (PyLambdaParamsStarEtc.factory = new NodeFactory());
            }
        }

        static NodeFactory factory;

        /// <summary>
        /// Reported as Key by the nested Serializer.
        /// </summary>
        const long uniqueKey = 637825480535338113;

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PyLambdaParamsStarEtc, Builder> {
            protected override PyLambdaParamsStarEtc CreateErrorNode(ref LocationInfo location) {
                return new PyLambdaParamsStarEtc(ref location);
            }

            protected override PyLambdaParamsStarEtc CreateErrorNode(Sequence<PlainAtom> text) {
                return new PyLambdaParamsStarEtc(text);
            }

            public override Builder CreateBuilder(PyLambdaParamsStarEtc node) {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyLambdaParamsStarEtc> {
            public override long Key { get {
                    return PyLambdaParamsStarEtc.uniqueKey;
                }
            }

            protected override void WriteChildren(PyLambdaParamsStarEtc node, SerializerContext ctx) {
                ctx.Write<PyLambdaStarEtc>(node.LambdaStarEtc);
            }

            protected override PyLambdaParamsStarEtc CreateObject(SerializerContext ctx) {
                // Reads back the one child written by WriteChildren; the filler overload skips
                // null validation.
                var result = new PyLambdaParamsStarEtc((PyLambdaStarEtc) ctx.Read(), 0);
                return result;
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PyLambdaParamsStarEtc> {
            BaseBuilder.Member<PyLambdaStarEtc> lambdaStarEtc;

            public Builder(PyLambdaParamsStarEtc origin = null):base(origin) {
                if(origin != null) {
                    // Copies the origin's child into the member so BuildImpl can reuse it
                    // unchanged.
                    this.lambdaStarEtc.Value = origin.LambdaStarEtc;
                }
            }

            public override int TypeId { get {
                    return PyConstants.LambdaParamsStarEtc;
                }
            }

            public PyLambdaStarEtc LambdaStarEtc { get {
                    return this.lambdaStarEtc.Value;
                }
                set {
                    // A null is rejected immediately, so an unset child is caught at assignment
                    // rather than at build time.
                    this.lambdaStarEtc.SetValue(value ?? throw new System.ArgumentNullException("value", "LambdaStarEtc value can't be null."), this);
                }
            }

            public TBuilder GetLambdaStarEtcBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyLambdaStarEtc where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return this.GetBuilder<PyLambdaStarEtc, TNode, TBuilder>(factory, ref this.lambdaStarEtc);
            }

            public void SetLambdaStarEtcBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyLambdaStarEtc {
                this.lambdaStarEtc.SetBuilder(builder, this);
            }

            public MemberProxy<PyLambdaStarEtc> GetLambdaStarEtcSlot() {
                return CreateMemberProxy<PyLambdaParamsStarEtc.Builder, PyLambdaStarEtc>(this, (PyLambdaParamsStarEtc.Builder z) => ref z.lambdaStarEtc);
            }

            protected override PyLambdaParamsStarEtc BuildImpl() {
                if(this.Origin != null) {
                    // With an origin, builds through Copy so the copy is tracked; otherwise emits
                    // a new node, and an ArgumentNullException for a missing child becomes the
                    // builder's missing-member exception.
                    return this.Origin.Copy(this.lambdaStarEtc.GetValue(), this.CopyTrackerToken);
                } else {
                    try {
                        return PyEmit.Instance.LambdaParamsStarEtc(this.lambdaStarEtc.GetValue());
                    } catch(ArgumentNullException e) {
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public new PyLambdaParamsStarEtc Copy(PyLambdaStarEtc lambdaStarEtc = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            // A null argument keeps the current child, so Copy can never produce a node without
            // one.
            var node = PyEmit.Instance.CreateLambdaParamsStarEtc(lambdaStarEtc ?? this.LambdaStarEtc);
            // Links the new node to this one through the optional tracker token source.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateLambdaParamsStarEtc(ctx.Apply<PyLambdaStarEtc>(this.LambdaStarEtc));
    }
}
