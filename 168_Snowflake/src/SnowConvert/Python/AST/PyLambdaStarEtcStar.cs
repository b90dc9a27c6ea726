/*
 * Represents the starred form of the lambda star-etc element, which holds a star operator, a
 * required parameter without a default, a sequence of parameters that may have defaults, and
 * optional keyword arguments. Positions are fixed in this order: Star, LambdaParamNoDefault, the
 * sequence, then the option. GetSlot, WriteChildren and CreateObject all follow that order. The
 * internal constructors validate the three required members before chaining. Copy keeps Star and
 * replaces the other members only when an argument is given. The Builder tracks the three members
 * other than Star. Its BuildImpl either copies Origin, which keeps the original Star, or emits a
 * fresh node through PyEmit.LambdaStarEtcStar.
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
    public class PyLambdaStarEtcStar : PyLambdaStarEtc
    {
        public readonly PyOperator Star;                          /* can not be null */
        public readonly PyLambdaParamNoDefault LambdaParamNoDefault; /* can not be null */
        public readonly Sequence<PyLambdaParamMaybeDefault> LambdaParamMaybeDefaults; /* can not be null */
        /// <summary>
        /// Optional member that MemberValidation does not check; the Builder tests HasValue before
        /// reading it.
        /// </summary>
        public readonly Option<PyLambdaKwds> LambdaKwds;
        public new const string NodeName = "LambdaStarEtcStar";

        /// <summary>
        /// The node takes its name from its required parameter without a default.
        /// </summary>
        public override string GetName()
        {
            return LambdaParamNoDefault.GetName();
        }

        #region Constructors
        /// <summary>
        /// Validation runs in the chaining arguments, so a null required member throws before
        /// assignment; the trailing 0 selects the unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyLambdaStarEtcStar(PyOperator star, PyLambdaParamNoDefault lambdaParamNoDefault, Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults, Option<PyLambdaKwds> lambdaKwds)
          : this (
            MemberValidation(star, lambdaParamNoDefault, lambdaParamMaybeDefaults)
? star 
: null, 
              lambdaParamNoDefault, lambdaParamMaybeDefaults, lambdaKwds, 
              0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyOperator star, PyLambdaParamNoDefault lambdaParamNoDefault, Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults)
        {
            {
                // Members are checked in declaration order, and the first null one is reported.
                // For example, if both star and lambdaParamNoDefault are null, the exception names
                // "Star".
                var memberName = (star == null) ? "Star" : ((lambdaParamNoDefault == null) ? "LambdaParamNoDefault" : ((lambdaParamMaybeDefaults == null) ? "LambdaParamMaybeDefaults" : null));
                if (memberName != null)
                    throw new System.ArgumentNullException(memberName, "PyLambdaStarEtcStar must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Assigns all four members without validation; Serializer.CreateObject uses this path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyLambdaStarEtcStar(PyOperator star, PyLambdaParamNoDefault lambdaParamNoDefault, Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults, Option<PyLambdaKwds> lambdaKwds, int __filler)
              : base(0)
        {
            this.Star = star;
            this.LambdaParamNoDefault = lambdaParamNoDefault;
            this.LambdaParamMaybeDefaults = lambdaParamMaybeDefaults;
            this.LambdaKwds = lambdaKwds;
        }

        /// <summary>
        /// Validates, then chains to the location overload, which passes isError as false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyLambdaStarEtcStar(PyOperator star, PyLambdaParamNoDefault lambdaParamNoDefault, Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults, Option<PyLambdaKwds> lambdaKwds, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(star, lambdaParamNoDefault, lambdaParamMaybeDefaults)
        ? star 
        : null, lambdaParamNoDefault, lambdaParamMaybeDefaults, lambdaKwds)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyLambdaStarEtcStar(ref LocationInfo locationInfo, PyOperator star, PyLambdaParamNoDefault lambdaParamNoDefault, Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults, Option<PyLambdaKwds> lambdaKwds)
          : base(ref locationInfo, false)
        {
            this.Star = star;
            this.LambdaParamNoDefault = lambdaParamNoDefault;
            this.LambdaParamMaybeDefaults = lambdaParamMaybeDefaults;
            this.LambdaKwds = lambdaKwds;
        }

        [ExcludeFromCodeCoverage]
        protected PyLambdaStarEtcStar(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyLambdaStarEtcStar(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// This single-argument location overload always creates an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyLambdaStarEtcStar(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyLambdaStarEtcStar(PlainAtom node) : base(node)
        {
        }

        #endregion

        #region Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.LambdaStarEtcStar;

        #endregion

        /// <summary>
        /// Slots 2 and 3 delegate to the Fill of the sequence and the option, so those containers
        /// decide what they contribute to the slot; indexes 4 and above throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Star);
                case 1: return slot.Fill(this.LambdaParamNoDefault);
                case 2: return LambdaParamMaybeDefaults.Fill(ref slot);
                case 3: return LambdaKwds.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// Cached factory, created on the first read of the Factory property.
        /// </summary>
        private static Factory331 factory = null;
        [ExcludeFromCodeCoverage]
        private class Factory331 : Factory<PyLambdaStarEtcStar, Builder>
        {
            protected override PyLambdaStarEtcStar CreateErrorNode(ref LocationInfo location) { return new PyLambdaStarEtcStar(ref location); }

            protected override PyLambdaStarEtcStar CreateErrorNode(Sequence<PlainAtom> text) { return new PyLambdaStarEtcStar(text); }

            public override Builder CreateBuilder(PyLambdaStarEtcStar node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<PyLambdaStarEtcStar, Builder> Factory
        {
            get { return PyLambdaStarEtcStar.factory ?? (PyLambdaStarEtcStar.factory = new Factory331()); }
        }

        #region Methods
        /// <summary>
        /// Each null argument keeps this node's current member, and Star is always reused from this
        /// node. For example, Copy(lambdaKwds: x) keeps Star, LambdaParamNoDefault and the
        /// sequence. Members are passed by reference, not deep-copied.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyLambdaStarEtcStar Copy(PyLambdaParamNoDefault lambdaParamNoDefault = null, Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults = null, Option<PyLambdaKwds>? lambdaKwds = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateLambdaStarEtcStar(
                Star
,
lambdaParamNoDefault ?? LambdaParamNoDefault
,
lambdaParamMaybeDefaults ?? LambdaParamMaybeDefaults
, lambdaKwds ?? LambdaKwds
);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to every member, including Star, which Copy never
            // replaces.
            return PyEmit.Instance.CreateLambdaStarEtcStar(
ctx.Apply<PyOperator>(Star)
,
ctx.Apply<PyLambdaParamNoDefault>(LambdaParamNoDefault)
,
ctx.Apply<PyLambdaParamMaybeDefault>(LambdaParamMaybeDefaults)
, ctx.Apply<PyLambdaKwds>(LambdaKwds)
);
        }
        #endregion
        #region Serialization
        /// <summary>
        /// Serializer for <see cref="PyLambdaStarEtcStar"/> instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyLambdaStarEtcStar>
        {
             public sealed override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject: two single nodes, then
            /// the sequence, then the option.
            /// </summary>
            protected override void WriteChildren(PyLambdaStarEtcStar node, SerializerContext ctx)
            {
            ctx.Write(node.Star);
            ctx.Write(node.LambdaParamNoDefault);
            node.LambdaParamMaybeDefaults.Serialize(ctx);
            node.LambdaKwds.Serialize(ctx);
            }

            protected override PyLambdaStarEtcStar CreateObject(SerializerContext ctx)
            {
                // The reads mirror WriteChildren; the final 0 selects the unchecked constructor.
                return new PyLambdaStarEtcStar(
                    (PyOperator)ctx.Read(),
                    (PyLambdaParamNoDefault)ctx.Read(),
                    Sequence<PyLambdaParamMaybeDefault>.Read(ctx),
                    Option<PyLambdaKwds>.Read(ctx), 
                    0);
            }
        }
        private const long uniqueKey = 638309936253197530L;
        #endregion

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyLambdaStarEtcStar>
        {
            private Member<PyLambdaParamNoDefault> lambdaParamNoDefault;
            private Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults;
            private SequenceBuilder<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaultsBuilder;
            private Member<PyLambdaKwds> lambdaKwds;

            /// <summary>
            /// Copies the origin's members into the builder; the keyword member is set only when
            /// the origin has one. Star is not held here and comes back from Origin at build time.
            /// </summary>
            public Builder(PyLambdaStarEtcStar origin = null)
              : base(origin)
            {
                if (origin != null)
                {
                    lambdaParamNoDefault.Value = origin.LambdaParamNoDefault;
                    this.lambdaParamMaybeDefaults = origin.LambdaParamMaybeDefaults;
                    if (origin.LambdaKwds.HasValue)
                    {
                        lambdaKwds.Value = origin.LambdaKwds.Value;
                    }

                }
            }
            public override int TypeId
            {
                get { return PyConstants.LambdaStarEtcStar; }
            }

            public PyLambdaParamNoDefault LambdaParamNoDefault
            {
                get { return lambdaParamNoDefault.Value; }
                set
                {
                    // Null is rejected because this parameter is required.
                    lambdaParamNoDefault.SetValue((value) ?? throw new System.ArgumentNullException(nameof(value), "LambdaParamNoDefault value can't be null."), this);
                }
            }
            public TBuilder GetLambdaParamNoDefaultBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : PyLambdaParamNoDefault
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref lambdaParamNoDefault);
            }

            public void SetLambdaParamNoDefaultBuilder<TNode>(IAstBuilder<TNode> builder)
              where TNode : PyLambdaParamNoDefault
            {
                lambdaParamNoDefault.SetBuilder(builder, this);
            }

            public MemberProxy<PyLambdaParamNoDefault> GetLambdaParamNoDefaultSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.lambdaParamNoDefault);
            }

            //lambdaParamMaybeDefaults

            public SequenceBuilder<PyLambdaParamMaybeDefault> LambdaParamMaybeDefaultsBuilder
            {
                // The sequence builder is created lazily from the current sequence and reused
                // afterwards.
                get
                {
                    return lambdaParamMaybeDefaultsBuilder = lambdaParamMaybeDefaultsBuilder ?? CreateSequenceBuilder(lambdaParamMaybeDefaults);
                }
            }

            public Sequence<PyLambdaParamMaybeDefault> LambdaParamMaybeDefaults
            {
                get
                {
                    return lambdaParamMaybeDefaults;
                }
                set
                {
                    // Assigning a sequence marks the builder modified and drops any pending
                    // sequence builder, so edits made through an earlier
                    // LambdaParamMaybeDefaultsBuilder are discarded.
                    lambdaParamMaybeDefaults = value;
                    this.SetModified();
                    lambdaParamMaybeDefaultsBuilder = null;
                }
            }
            public PyLambdaKwds LambdaKwds
            {
                get { return lambdaKwds.Value; }
                set
                {
                    // Unlike the required parameter's setter, this one accepts null because the
                    // member is optional.
                    lambdaKwds.SetValue(value, this);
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
            /// For the sequence and the keyword member, a value built from a pending sub-builder
            /// takes precedence over the stored value.
            /// </summary>
            protected override PyLambdaStarEtcStar BuildImpl()
            {
                // With an origin, the node is produced through Origin.Copy, which keeps the
                // original Star and records the copy with CopyTrackerToken.
                if (Origin != null)
                {
                    return Origin.Copy(

                        lambdaParamNoDefault.GetValue()
                , ((IBuilder<Sequence<PyLambdaParamMaybeDefault>>)lambdaParamMaybeDefaultsBuilder)?.Build() ?? lambdaParamMaybeDefaults
                , ((IBuilder<PyLambdaKwds>)lambdaKwds.Builder)?.Build() ?? lambdaKwds.Value, CopyTrackerToken);
                }

                try
                {
                    // Without an origin, a new node is emitted from the builder's members and
                    // Comments; a missing required member surfaces as an ArgumentNullException and
                    // is converted below.
                    return PyEmit.Instance.LambdaStarEtcStar(

                        lambdaParamNoDefault.GetValue()

, ((IBuilder<Sequence<PyLambdaParamMaybeDefault>>)lambdaParamMaybeDefaultsBuilder)?.Build() ?? lambdaParamMaybeDefaults

, ((IBuilder<PyLambdaKwds>)lambdaKwds.Builder)?.Build() ?? lambdaKwds.Value

, Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
