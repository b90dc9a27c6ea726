/*
 * Models a double-star pattern made of an operator token followed by a capture pattern. The two
 * children appear in that order in validation, slots, serialization and GetName. The internal
 * constructors validate both children before storing them, while the filler constructor stores
 * them unchecked and is used by the serializer. The Builder edits only the capture pattern. With
 * an origin, it copies that node, keeping its operator and substituting the builder's pattern;
 * otherwise PyEmit builds a new node from the pattern and the comments.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyDoubleStarPattern : PyCompound
    {
        /// <summary>
        /// Operator token in slot 0; the Builder cannot edit it.
        /// </summary>
        public readonly PyOperator DoubleStar;

        /// <summary>
        /// Capture pattern in slot 1; the only child the Builder can change.
        /// </summary>
        public readonly PyCapturePattern Pattern;

        public const string NodeName = "DoubleStarPattern";

        /// <summary>
        /// Concatenates the two children's names with nothing between them. For example, if the
        /// operator reports "**" and the pattern reports "rest", the result is "**rest".
        /// </summary>
        override public string GetName()
        {
            return this.DoubleStar.GetName() + 
                    this.Pattern.GetName();

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyDoubleStarPattern(PyOperator doubleStar, PyCapturePattern pattern)
            : this(MemberValidation(doubleStar, pattern) ? doubleStar : null, pattern, 0)
        {

        }

        /// <summary>
        /// Checks members in order, so when both are null the exception names DoubleStar. When
        /// neither is null, it returns true so it can sit inside an initializer expression.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static private bool MemberValidation(PyOperator doubleStar, PyCapturePattern pattern)
        {
            string paramName =
                doubleStar == null ? "DoubleStar" :
                pattern == null ? "Pattern" :
                null;

            if (paramName != null)
                throw new ArgumentNullException(paramName, "PyDoubleStarPattern must not contain null members.");

            return true;
        }

        /// <summary>
        /// The int parameter only distinguishes this unchecked overload from the validating
        /// internal one with the same node parameters.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDoubleStarPattern(PyOperator doubleStar, PyCapturePattern pattern, int __filler)
            : base(0)
        {
            this.DoubleStar = doubleStar;
            this.Pattern = pattern;
        }

        /// <summary>
        /// Validates both members, then keeps the location and passes false as the error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyDoubleStarPattern(PyOperator doubleStar, PyCapturePattern pattern, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(doubleStar, pattern) ? doubleStar : null, pattern)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDoubleStarPattern(ref LocationInfo locationInfo, PyOperator doubleStar, PyCapturePattern pattern)
            : base(ref locationInfo, false)
        {
            this.DoubleStar = doubleStar;
            this.Pattern = pattern;
            
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDoubleStarPattern(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyDoubleStarPattern(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor used by Factory393; both children stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyDoubleStarPattern(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDoubleStarPattern(PlainAtom node)
            : base(node)
        {
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.DoubleStarPattern; }
        }

        /// <summary>
        /// Index 0 is the operator and index 1 is the pattern. Any other index throws
        /// ArgumentException, matching a SlotCount of 2.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(this.DoubleStar);
            if (index == 1)
                return slot.Fill(this.Pattern);
            throw new ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Built on the first access of Factory and reused after that.
        /// </summary>
        private static Factory393 factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PyDoubleStarPattern, PyDoubleStarPattern.Builder> Factory
        {
            get { return factory ?? (factory = new Factory393()); }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory393 : Factory<PyDoubleStarPattern, PyDoubleStarPattern.Builder>
        {
            protected override PyDoubleStarPattern CreateErrorNode(ref LocationInfo location)
            {
                return new PyDoubleStarPattern(ref location);
            }
            protected override PyDoubleStarPattern CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyDoubleStarPattern(text);
            }
            public override PyDoubleStarPattern.Builder CreateBuilder(PyDoubleStarPattern node)
            {
                return new PyDoubleStarPattern.Builder(node);
            }
        }

        /// <summary>
        /// Serializer.Key returns this constant to tag data for this node type.
        /// </summary>
        const long uniqueKey = 638309936253259690L;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyDoubleStarPattern>
        {
            public override long Key
            {
                get { return PyDoubleStarPattern.uniqueKey; }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject: operator first, then
            /// pattern.
            /// </summary>
            protected override void WriteChildren(PyDoubleStarPattern node, SerializerContext ctx)
            {
                ctx.Write(node.DoubleStar);
                ctx.Write(node.Pattern);
            }

            protected override PyDoubleStarPattern CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read yields the operator and
                // the second yields the pattern, mirroring WriteChildren.
                return new PyDoubleStarPattern((PyOperator)ctx.Read(), (PyCapturePattern)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// A null pattern argument keeps the current pattern, and the operator is reused as it is.
        /// TrackCopy then links the result to this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyDoubleStarPattern Copy(PyCapturePattern pattern = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateDoubleStarPattern(DoubleStar, (pattern ?? this.Pattern));
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Both children pass through the replacer context in slot order before the new node is
        /// built.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateDoubleStarPattern(ctx.Apply(this.DoubleStar), ctx.Apply(this.Pattern));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyDoubleStarPattern>
        {
            /// <summary>
            /// Only the pattern is tracked here; the builder never holds the operator.
            /// </summary>
            Member<PyCapturePattern> pattern;

            public Builder(PyDoubleStarPattern origin = null)
                : base(origin)
            {
               
                if (origin != null)
                {
                    this.pattern.Value = origin.Pattern;
                }
            }

            override public int TypeId
            {
                get { return PyConstants.DoubleStarPattern; }
            }

            public PyCapturePattern Pattern
            {
                get
                {
                    return this.pattern.Value;
                }
                set
                {
                    // Null is rejected at assignment with ArgumentNullException.
                    this.pattern.SetValue(value ?? throw new ArgumentNullException("value", "Pattern value can't be null."),
                        this);
                }
            }

            /// <summary>
            /// Returns a child builder from the given factory. It is tied to the same pattern
            /// member that BuildImpl later resolves.
            /// </summary>
            public TBuilder GetPatternBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyCapturePattern
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<PyCapturePattern, TNode, TBuilder>(factory, ref this.pattern);
            }

            public void SetPatternBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyCapturePattern
            {
                this.pattern.SetBuilder(builder, this);
            }

            public MemberProxy<PyCapturePattern> GetPatternSlot()
            {
                // The ref-returning lambda gives the proxy access to the pattern field itself.
                return CreateMemberProxy(this, (PyDoubleStarPattern.Builder builder) => ref builder.pattern);
            }

            /// <summary>
            /// With an origin, Copy receives the resolved pattern, so edits carry over while the
            /// origin's operator is kept. This path sits outside the try block, so only the
            /// fresh-node path converts an ArgumentNullException through GetMissingMemberException.
            /// </summary>
            protected override PyDoubleStarPattern BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(pattern.GetValue(), this.CopyTrackerToken);

                try
                {
                    return PyEmit.Instance.DoubleStarPattern(pattern.GetValue(), this.Comments);
                }
                catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }
    }
}
