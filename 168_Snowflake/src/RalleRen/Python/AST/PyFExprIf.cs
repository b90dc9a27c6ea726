/*
 * Represents a syntax tree node made of a required FExpr child followed by an optional
 * PyIfFExprElse child. It also supplies what is needed to create, walk, copy, rewrite, serialize
 * and rebuild that node. Validating constructors reject a null FExpr, while protected storing
 * constructors skip the check and serve the serializer and the error paths. Tree walkers read the
 * children through GetSlot in a fixed order, and Copy and Replace produce new nodes through
 * PyEmit. The nested Builder collects member values or child builders and turns them into a node
 * in BuildImpl.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyFExprIf : PyExpr
    {
        /// <summary>
        /// Required child: the validating constructors throw if it is null, and both GetName and
        /// slot 0 read from it.
        /// </summary>
        public readonly PyFExpr FExpr;
        /// <summary>
        /// Optional trailing child, exposed as slot 1, and absence is carried by the Option.
        /// </summary>
        public readonly Option<PyIfFExprElse> IfFExprElse;

        public const string NodeName = "FExprIf";
        /// <summary>
        /// Set on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 638309936253228490L;

        /// <summary>
        /// Returns the first name FExpr reports, or null when it reports none, because
        /// FirstOrDefault yields the default for an empty sequence.
        /// </summary>
        public override string GetName() => FExpr.GetNames().FirstOrDefault();

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes fExpr
        /// through and serves only to run the check inside the constructor initializer; the
        /// trailing 0 selects the storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyFExprIf(PyFExpr fExpr, Option<PyIfFExprElse> ifFExprElse)
            : this(MemberValidation(fExpr) ? fExpr : null, ifFExprElse, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyFExpr fExpr)
        {
            // Only FExpr is checked, and IfFExprElse is optional and passes unchecked.
            string missing = fExpr is null ? "FExpr" : null;
            if (missing != null)
            {
                // The missing member's name becomes the exception's parameter name.
                throw new ArgumentNullException(missing, "PyFExprIf must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores members without validation, and the int parameter only separates this signature
        /// from the validating internal one. Deserialization calls it, so a null FExpr read from a
        /// stream is not rejected here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyFExprIf(PyFExpr fExpr, Option<PyIfFExprElse> ifFExprElse, int __filler) : base(0)
        {
            FExpr = fExpr;
            IfFExprElse = ifFExprElse;
        }

        /// <summary>
        /// Runs the same check as the first constructor, but also records the source location and
        /// passes false so the node is not marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyFExprIf(PyFExpr fExpr, Option<PyIfFExprElse> ifFExprElse, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(fExpr) ? fExpr : null, ifFExprElse)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyFExprIf(ref LocationInfo locationInfo, PyFExpr fExpr, Option<PyIfFExprElse> ifFExprElse)
            : base(ref locationInfo, false)
        {
            FExpr = fExpr;
            IfFExprElse = ifFExprElse;
        }

        /// <summary>
        /// Error node constructor: both members stay at their defaults, and isError is handed to
        /// the base unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyFExprIf(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms, used by NodeFactory when it creates an error node
        /// from text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyFExprIf(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node with only a location, where the base receives true for the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyFExprIf(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyFExprIf(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.FExprIf;

        /// <summary>
        /// Index 0 maps to FExpr and index 1 to the optional child, and any other index throws
        /// ArgumentException. The Option fills slot 1 itself, so the absent case is handled there.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((ICompound)FExpr);
            }
            if (index == 1)
            {
                return IfFExprElse.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must stay equal to the number of indices GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Creates the NodeFactory on first access and returns that same instance afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyFExprIf, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps this node's current value, so Copy can replace either child but
        /// cannot clear FExpr. An explicitly passed empty Option is non-null and therefore does
        /// replace the else part. The new node comes from PyEmit and is registered through
        /// TrackCopy with the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyFExprIf Copy(PyFExpr fExpr = null, Option<PyIfFExprElse>? ifFExprElse = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyFExprIf copy = PyEmit.Instance.CreateFExprIf(fExpr ?? FExpr, ifFExprElse ?? IfFExprElse);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child is passed through the context's Apply and a new node is built with PyEmit, so
        /// this node is left unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateFExprIf(ctx.Apply<PyFExpr>(FExpr), ctx.Apply<PyIfFExprElse>(IfFExprElse));
        }

        /// <summary>
        /// Creates error nodes and builders for this type, and Factory hands out a single instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyFExprIf, Builder>
        {
            protected override PyFExprIf CreateErrorNode(ref LocationInfo location)
            {
                return new PyFExprIf(ref location);
            }

            protected override PyFExprIf CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyFExprIf(text);
            }

            public override Builder CreateBuilder(PyFExprIf node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as ISerializerDelegate for composition discovery, and the key and child order
        /// below define the serialized form.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyFExprIf>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// FExpr is written first and the Option second, and CreateObject must read them back
            /// in the same order.
            /// </summary>
            protected override void WriteChildren(PyFExprIf node, SerializerContext ctx)
            {
                ctx.Write<PyFExpr>(node.FExpr);
                node.IfFExprElse.Serialize(ctx);
            }

            protected override PyFExprIf CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating storing constructor, so deserialization does not run
                // MemberValidation.
                return new PyFExprIf((PyFExpr)ctx.Read(), Option<PyIfFExprElse>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyFExprIf>
        {
            /// <summary>
            /// Each member holds either a direct value or a child builder, set through the
            /// accessors below.
            /// </summary>
            private BaseBuilder.Member<PyFExpr> fExpr;
            private BaseBuilder.Member<PyIfFExprElse> ifFExprElse;

            /// <summary>
            /// Copies the origin's children into the members, setting the optional one only when it
            /// is present so the member otherwise stays empty.
            /// </summary>
            public Builder(PyFExprIf origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    fExpr.Value = origin.FExpr;
                    if (origin.IfFExprElse.HasValue)
                    {
                        ifFExprElse.Value = origin.IfFExprElse.Value;
                    }
                }
            }

            public override int TypeId => PyConstants.FExprIf;

            public PyFExpr FExpr
            {
                get => fExpr.Value;
                // Null is rejected at assignment, so a builder without an origin can only lack
                // FExpr if FExpr was never set.
                set => fExpr.SetValue(value ?? throw new ArgumentNullException("value", "FExpr value can't be null."), this);
            }

            /// <summary>
            /// Obtains a builder of type TBuilder for the FExpr member through the factory, with
            /// the member passed by ref so the base class can attach that builder to it.
            /// </summary>
            public TBuilder GetFExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyFExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyFExpr, TNode, TBuilder>(factory, ref fExpr);
            }

            public void SetFExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyFExpr
            {
                // Attaches a child builder to the FExpr member in place of a fixed value.
                fExpr.SetBuilder((IAstBuilder<PyFExpr>)builder, this);
            }

            public MemberProxy<PyFExpr> GetFExprSlot()
            {
                // The ref-returning lambda lets the proxy read and write the builder's own member
                // field rather than a copy of it.
                return CreateMemberProxy<Builder, PyFExpr>(this, (Builder b) => ref b.fExpr);
            }

            public PyIfFExprElse IfFExprElse
            {
                get => ifFExprElse.Value;
                // Unlike the FExpr setter, null is accepted here, since this child is optional.
                set => ifFExprElse.SetValue(value, this);
            }

            public TBuilder GetIfFExprElseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyIfFExprElse
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyIfFExprElse, TNode, TBuilder>(factory, ref ifFExprElse);
            }

            public void SetIfFExprElseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyIfFExprElse
            {
                ifFExprElse.SetBuilder((IAstBuilder<PyIfFExprElse>)builder, this);
            }

            public MemberProxy<PyIfFExprElse> GetIfFExprElseSlot()
            {
                return CreateMemberProxy<Builder, PyIfFExprElse>(this, (Builder b) => ref b.ifFExprElse);
            }

            /// <summary>
            /// With an origin, the node is a Copy of it that takes the FExpr member and an else
            /// part converted to an Option. The else part is the nested builder's result when one
            /// is attached, otherwise the stored value. Without an origin, the node comes from
            /// PyEmit.FExprIf.
            /// </summary>
            protected override PyFExprIf BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(
                        fExpr.GetValue(),
                        (Option<PyIfFExprElse>)(((IBuilder<PyIfFExprElse>)ifFExprElse.Builder)?.Build() ?? ifFExprElse.Value),
                        CopyTrackerToken);
                }
                try
                {
                    return PyEmit.Instance.FExprIf(fExpr.GetValue(), ((IBuilder<PyIfFExprElse>)ifFExprElse.Builder)?.Build() ?? ifFExprElse.Value);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from PyEmit is rethrown as the builder's missing
                    // member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
