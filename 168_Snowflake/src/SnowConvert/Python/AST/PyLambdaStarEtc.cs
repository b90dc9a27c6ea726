/*
 * Defines an abstract base node for the lambda star-etc element and one concrete variant that
 * wraps a single required keyword-arguments child. The internal constructors run MemberValidation
 * inside their chaining call, so a null child throws before any field is assigned; the protected
 * overloads store the child without checks. The error-node constructors build nodes without a
 * child. GetSlot and SlotCount expose the child to generic traversal. Copy and Replace rebuild the
 * node through PyEmit, the nested Serializer writes and reads the child, and the nested Builder
 * edits the child and emits a new node from it.
 */
using System;
using System.Data;
using Zenletia.Common;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Python.AST
{
    public abstract class PyLambdaStarEtc : PyCompound
    {
        /// <summary>
        /// The new modifier hides the inherited constant, so code that reads NodeName through this
        /// type gets this value.
        /// </summary>
        public new const string NodeName = "LambdaStarEtc";
        /// <summary>
        /// The int parameter is never read; it picks this overload, which passes 0 on to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyLambdaStarEtc(int __filler)
            : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyLambdaStarEtc(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyLambdaStarEtc(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// This single-argument location overload always marks the node as an error by passing
        /// true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyLambdaStarEtc(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyLambdaStarEtc(PlainAtom node) : base(node)
        {
        }
    }

    public class PyLambdaStarEtcKwds : PyLambdaStarEtc
    {
        /// <summary>
        /// Assigned only by the constructors that take a child; the error-node constructors leave
        /// it at its default.
        /// </summary>
        public readonly PyLambdaKwds LambdaKwds;                  /* can not be null */
        public new const string NodeName = "LambdaStarEtcKwds";

        /// <summary>
        /// The node takes its name from its keyword-arguments child.
        /// </summary>
        public override string GetName()
        {
            return LambdaKwds.GetName();
        }

        #region Constructors
        /// <summary>
        /// Validation runs in the chaining arguments, so it throws before any field is set; because
        /// it returns true or throws, the conditional always passes lambdaKwds, and the trailing 0
        /// selects the unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyLambdaStarEtcKwds(PyLambdaKwds lambdaKwds)
          : this (
            MemberValidation(lambdaKwds)
? lambdaKwds 
: null, 
              0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyLambdaKwds lambdaKwds)
        {
            {
                // Yields the name of the null member for the exception message, or null when the
                // child is present.
                var memberName = (lambdaKwds == null) ? "LambdaKwds" : null;
                if (memberName != null)
                    throw new System.ArgumentNullException(memberName, "PyLambdaStarEtcKwds must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Stores the child without validation; Serializer.CreateObject uses this path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyLambdaStarEtcKwds(PyLambdaKwds lambdaKwds, int __filler)
              : base(0)
        {
            this.LambdaKwds = lambdaKwds;
        }

        /// <summary>
        /// Validates first, then chains to the location overload, which passes isError as false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyLambdaStarEtcKwds(PyLambdaKwds lambdaKwds, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(lambdaKwds)
        ? lambdaKwds 
        : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyLambdaStarEtcKwds(ref LocationInfo locationInfo, PyLambdaKwds lambdaKwds)
          : base(ref locationInfo, false)
        {
            this.LambdaKwds = lambdaKwds;
        }

        [ExcludeFromCodeCoverage]
        protected PyLambdaStarEtcKwds(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyLambdaStarEtcKwds(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyLambdaStarEtcKwds(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyLambdaStarEtcKwds(PlainAtom node) : base(node)
        {
        }

        #endregion

        #region Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.LambdaStarEtcKwds;

        #endregion

        /// <summary>
        /// Slot 0 is the only valid index, matching SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(this.LambdaKwds);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Cached factory instance, created on the first read of the Factory property.
        /// </summary>
        private static Factory330 factory = null;
        [ExcludeFromCodeCoverage]
        private class Factory330 : Factory<PyLambdaStarEtcKwds, Builder>
        {
            protected override PyLambdaStarEtcKwds CreateErrorNode(ref LocationInfo location) { return new PyLambdaStarEtcKwds(ref location); }

            protected override PyLambdaStarEtcKwds CreateErrorNode(Sequence<PlainAtom> text) { return new PyLambdaStarEtcKwds(text); }

            public override Builder CreateBuilder(PyLambdaStarEtcKwds node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<PyLambdaStarEtcKwds, Builder> Factory
        {
            // Creates Factory330 on first access and reuses the stored instance afterwards.
            get { return PyLambdaStarEtcKwds.factory ?? (PyLambdaStarEtcKwds.factory = new Factory330()); }
        }

        #region Methods
        /// <summary>
        /// The child is deep-copied with both arguments passed through; lambdaParamNoDefault is not
        /// used by this node itself. The new node is then recorded against the tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyLambdaStarEtcKwds Copy(PyLambdaParamNoDefault lambdaParamNoDefault = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateLambdaStarEtcKwds(
                (LambdaKwds.Copy(lambdaParamNoDefault, trackerTokenSource)
));
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer context to the child and emits a new node around the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateLambdaStarEtcKwds(
(ctx.Apply<PyLambdaKwds>(LambdaKwds)
));
        }
        #endregion
        #region Serialization
        /// <summary>
        /// Serializer for <see cref="PyLambdaStarEtcKwds"/> instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyLambdaStarEtcKwds>
        {
             public sealed override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the single child; CreateObject must read it back in the same position.
            /// </summary>
            protected override void WriteChildren(PyLambdaStarEtcKwds node, SerializerContext ctx)
            {
                ctx.Write(node.LambdaKwds);
            }

            protected override PyLambdaStarEtcKwds CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a deserialized node skips the null check.
                return new PyLambdaStarEtcKwds((PyLambdaKwds)ctx.Read(), 0);
            }
        }
        private const long uniqueKey = 638309936253196300L;
        #endregion

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyLambdaStarEtcKwds>
        {
            private Member<PyLambdaKwds> lambdaKwds;

            /// <summary>
            /// When built from an existing node, the builder starts with that node's child.
            /// </summary>
            public Builder(PyLambdaStarEtcKwds origin = null)
              : base(origin)
            {
                if (origin != null)
                {
                    lambdaKwds.Value = origin.LambdaKwds;
                }

            }
            public override int TypeId
            {
                get { return PyConstants.LambdaStarEtcKwds; }
            }

            public PyLambdaKwds LambdaKwds
            {
                get { return lambdaKwds.Value; }
                set
                {
                    // Null is rejected here, so the child can only be cleared through another
                    // builder path.
                    lambdaKwds.SetValue((value) ?? throw new System.ArgumentNullException(nameof(value), "LambdaKwds value can't be null."), this);
                }
            }
            public TBuilder GetLambdaKwdsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : PyLambdaKwds
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref lambdaKwds);
            }

            public void SetLambdaKwdsBuilder<TNode>(IAstBuilder<TNode> builder)
              where TNode : PyLambdaKwds
            {
                lambdaKwds.SetBuilder(builder, this);
            }

            public MemberProxy<PyLambdaKwds> GetLambdaKwdsSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.lambdaKwds);
            }

            /// <summary>
            /// An ArgumentNullException raised for a missing child is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override PyLambdaStarEtcKwds BuildImpl()
            {
                try
                {
                    return PyEmit.Instance.LambdaStarEtcKwds(

                        lambdaKwds.GetValue()

                    );
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
