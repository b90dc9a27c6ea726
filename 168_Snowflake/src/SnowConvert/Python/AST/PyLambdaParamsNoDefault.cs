/*
 * Represents a Python lambda parameter list that begins with parameters lacking defaults, as a
 * syntax-tree node with readonly fields for three children: the no-default parameters, the
 * defaulted parameters and an optional star section. Nodes come from constructors that reject null
 * sequences, from error-node constructors the nested factory uses, or from the serializer, which
 * reads children in the order it writes them. A node is changed only by making a new one: Copy and
 * Replace rebuild through PyEmit, and the nested Builder gathers edits before BuildImpl produces
 * the node.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyLambdaParamsNoDefault: PyLambdaParams
    {
        /// <summary>
        /// The order of these three fields is the order used by GetSlot, WriteChildren and
        /// CreateObject, so reordering one place means reordering all of them.
        /// </summary>
        public readonly Sequence<PyLambdaParamNoDefault> LambdaParamNoDefault;
        public readonly Sequence<PyLambdaParamWithDefault> LambdaParamWithDefault;
        public readonly Option<PyLambdaStarEtc> LambdaStarEtc;

        public override string GetName()
        {
            // Select is lazy, so only the first no-default parameter's GetName runs; an empty
            // sequence gives null from FirstOrDefault.
            return LambdaParamNoDefault.Select(l => l.GetName()).FirstOrDefault();
        }

        
/// <summary>
/// Validation runs inside the chained call so a null sequence throws before any field is assigned;
/// the trailing 0 picks the protected overload that stores the values.
/// </summary>
[ExcludeFromCodeCoverage]
        internal PyLambdaParamsNoDefault(Sequence<PyLambdaParamNoDefault> lambdaParamNoDefault,Sequence<PyLambdaParamWithDefault> lambdaParamWithDefault,Option<PyLambdaStarEtc> lambdaStarEtc)
            : this(MemberValidation(lambdaParamNoDefault, lambdaParamWithDefault) ? lambdaParamNoDefault : null, lambdaParamWithDefault, lambdaStarEtc, 0)        {
        }

[ExcludeFromCodeCoverage]
private static bool MemberValidation(Sequence<PyLambdaParamNoDefault> lambdaParamNoDefault,Sequence<PyLambdaParamWithDefault> lambdaParamWithDefault){
// The no-default sequence is checked first, so when both are null the exception names
// LambdaParamNoDefault; LambdaStarEtc is an Option and is not checked here.
var arg = lambdaParamNoDefault == null ? "LambdaParamNoDefault" : lambdaParamWithDefault == null ? "LambdaParamWithDefault": null;if(arg!=null){
throw new ArgumentNullException(arg, "PyLambdaParamsNoDefault must not contain null members.");
}
// The method either throws or returns true, so the ternaries in the callers never take their null
// branch; the bool exists only to let validation sit in a constructor initializer.
return true;}

/// <summary>
/// The unused int only separates this overload from the validating internal one; the serializer
/// calls it directly, so deserialized nodes skip MemberValidation.
/// </summary>
[ExcludeFromCodeCoverage]
        protected PyLambdaParamsNoDefault(Sequence<PyLambdaParamNoDefault> lambdaParamNoDefault,Sequence<PyLambdaParamWithDefault> lambdaParamWithDefault,Option<PyLambdaStarEtc> lambdaStarEtc, int __filler) : base(0)
        {
            this.LambdaParamNoDefault = lambdaParamNoDefault;
            this.LambdaParamWithDefault = lambdaParamWithDefault;
            this.LambdaStarEtc = lambdaStarEtc;
        }

/// <summary>
/// Same validation as the plain constructor, but it also passes source location through, and the
/// chained constructor gives the base false for the isError flag.
/// </summary>
[ExcludeFromCodeCoverage]
internal PyLambdaParamsNoDefault(Sequence<PyLambdaParamNoDefault> lambdaParamNoDefault,Sequence<PyLambdaParamWithDefault> lambdaParamWithDefault,Option<PyLambdaStarEtc> lambdaStarEtc,ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lambdaParamNoDefault, lambdaParamWithDefault) ? lambdaParamNoDefault : null, lambdaParamWithDefault, lambdaStarEtc) { 
}

[ExcludeFromCodeCoverage]
protected PyLambdaParamsNoDefault(ref LocationInfo locationInfo,Sequence<PyLambdaParamNoDefault> lambdaParamNoDefault,Sequence<PyLambdaParamWithDefault> lambdaParamWithDefault,Option<PyLambdaStarEtc> lambdaStarEtc) : base(ref locationInfo, false) 
{
            this.LambdaParamNoDefault = lambdaParamNoDefault;
            this.LambdaParamWithDefault = lambdaParamWithDefault;
            this.LambdaStarEtc = lambdaStarEtc;
}

/// <summary>
/// Error-node constructors leave all three children unassigned, so their sequences are null and
/// their Option holds its default value.
/// </summary>
[ExcludeFromCodeCoverage]
protected PyLambdaParamsNoDefault(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

[ExcludeFromCodeCoverage]
protected internal PyLambdaParamsNoDefault(Sequence<PlainAtom> text) : base(text) { }

/// <summary>
/// Used by the factory's location-based CreateErrorNode; passes true as the base isError flag.
/// </summary>
[ExcludeFromCodeCoverage]
protected internal PyLambdaParamsNoDefault(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

[ExcludeFromCodeCoverage]
protected PyLambdaParamsNoDefault(PlainAtom node) : base(node) { } 
        public const string NodeName = "LambdaParamsNoDefault";

[ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.LambdaParamsNoDefault; }
        }

[ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 to 2 map to the three children in field order; SlotCount must stay 3 to
            // match, and any other index throws.
            switch (index)
            {
                case 0: return LambdaParamNoDefault.Fill(ref slot);
                case 1: return LambdaParamWithDefault.Fill(ref slot);
                case 2: return LambdaStarEtc.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

[ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        private static Factory322 factory;

[ExcludeFromCodeCoverage]
        public static Factory<PyLambdaParamsNoDefault, Builder> Factory
        {
            // The factory is created on first access and the same instance is returned afterwards.
            get { return PyLambdaParamsNoDefault.factory ?? (factory = new Factory322()); }
        }

[ExcludeFromCodeCoverage]
        private class Factory322 : Factory<PyLambdaParamsNoDefault, Builder>
        {
            protected override PyLambdaParamsNoDefault CreateErrorNode(ref LocationInfo location)
            {
                return new PyLambdaParamsNoDefault(ref location);
            }

            protected override PyLambdaParamsNoDefault CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyLambdaParamsNoDefault(text);
            }

            public override Builder CreateBuilder(PyLambdaParamsNoDefault node)
            {
                return new Builder(node);
            }
        }

/// <summary>
/// A null sequence argument keeps the current value; the star part is wrapped in Nullable so that
/// omitting it keeps the current Option while passing an empty Option explicitly replaces it.
/// </summary>
[ExcludeFromCodeCoverage]
        public PyLambdaParamsNoDefault Copy(Sequence<PyLambdaParamNoDefault> lambdaParamNoDefault = null,Sequence<PyLambdaParamWithDefault> lambdaParamWithDefault = null,System.Nullable<Option<PyLambdaStarEtc>> lambdaStarEtc = default(System.Nullable<Option<PyLambdaStarEtc>>),ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateLambdaParamsNoDefault(
                lambdaParamNoDefault ?? this.LambdaParamNoDefault,
                lambdaParamWithDefault ?? this.LambdaParamWithDefault,
                lambdaStarEtc.HasValue ? lambdaStarEtc.Value : this.LambdaStarEtc);

            // Links the new node to this one through the optional token source after PyEmit has
            // built it.
            this.TrackCopy(result, trackerTokenSource);
            
            return result;
        }

[ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context, and a fresh node is always built from
            // the results.
            return PyEmit.Instance.CreateLambdaParamsNoDefault(
                lambdaParamNoDefault: ctx.Apply(LambdaParamNoDefault),
                lambdaParamWithDefault: ctx.Apply(LambdaParamWithDefault),
                lambdaStarEtc: ctx.Apply(LambdaStarEtc));
        }

/// <summary>
/// Exported through MEF as an ISerializerDelegate; Key returns the constant uniqueKey that
/// identifies this node type's serializer.
/// </summary>
[ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyLambdaParamsNoDefault>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(PyLambdaParamsNoDefault node, SerializerContext ctx)
            {
                // Write order must match the Read calls in CreateObject exactly, since children
                // are read positionally.
                node.LambdaParamNoDefault.Serialize(ctx);
                node.LambdaParamWithDefault.Serialize(ctx);
                node.LambdaStarEtc.Serialize(ctx);
            }

            protected override PyLambdaParamsNoDefault CreateObject(SerializerContext ctx)
            {
                // Reads the three children in written order and uses the non-validating
                // constructor.
                return new PyLambdaParamsNoDefault(Sequence<PyLambdaParamNoDefault>.Read(ctx), Sequence<PyLambdaParamWithDefault>.Read(ctx), Option<PyLambdaStarEtc>.Read(ctx), 0);
            }
        }

        private const long uniqueKey = 638309936253187290L;

[ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyLambdaParamsNoDefault>
        {
            /// <summary>
            /// With an origin, both sequences are copied and the star part only when present;
            /// otherwise the member keeps its default.
            /// </summary>
            public Builder(PyLambdaParamsNoDefault origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.lambdaParamNoDefault = origin.LambdaParamNoDefault;
                    this.lambdaParamWithDefault = origin.LambdaParamWithDefault;
                    if (origin.LambdaStarEtc.HasValue)
                    {
                        this.lambdaStarEtc.Value = origin.LambdaStarEtc.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return PyConstants.LambdaParamsNoDefault; }
            }

            /// <summary>
            /// Each sequence is held either as a plain value or as a lazily made SequenceBuilder;
            /// at build time a builder, when present, wins over the plain value.
            /// </summary>
            private Sequence<PyLambdaParamNoDefault> lambdaParamNoDefault;

            private SequenceBuilder<PyLambdaParamNoDefault> lambdaParamNoDefaultBuilder;

            private Sequence<PyLambdaParamWithDefault> lambdaParamWithDefault;

            private SequenceBuilder<PyLambdaParamWithDefault> lambdaParamWithDefaultBuilder;

            private Member<PyLambdaStarEtc> lambdaStarEtc;

[ExcludeFromCodeCoverage]
            public SequenceBuilder<PyLambdaParamNoDefault> LambdaParamNoDefaultBuilder
            {
                get { return lambdaParamNoDefaultBuilder ?? (lambdaParamNoDefaultBuilder = CreateSequenceBuilder(this.lambdaParamNoDefault)); }
            }

[ExcludeFromCodeCoverage]
            public Sequence<PyLambdaParamNoDefault> LambdaParamNoDefault
            {
                get
                {
                    return this.lambdaParamNoDefault;
                }

                set
                {
                    this.lambdaParamNoDefault = value;
                    this.SetModified();
                    // Dropping the builder ensures the newly assigned sequence is what BuildImpl
                    // uses, since it prefers a builder's output.
                    this.lambdaParamNoDefaultBuilder = null;
                }
            }

[ExcludeFromCodeCoverage]
            public SequenceBuilder<PyLambdaParamWithDefault> LambdaParamWithDefaultBuilder
            {
                get { return lambdaParamWithDefaultBuilder ?? (lambdaParamWithDefaultBuilder = CreateSequenceBuilder(this.lambdaParamWithDefault)); }
            }

[ExcludeFromCodeCoverage]
            public Sequence<PyLambdaParamWithDefault> LambdaParamWithDefault
            {
                get
                {
                    return this.lambdaParamWithDefault;
                }

                set
                {
                    this.lambdaParamWithDefault = value;
                    this.SetModified();
                    this.lambdaParamWithDefaultBuilder = null;
                }
            }

[ExcludeFromCodeCoverage]
            public PyLambdaStarEtc LambdaStarEtc
            {
                get
                {
                    return this.lambdaStarEtc.Value;
                }

                set
                {
                    this.lambdaStarEtc.SetValue(value, this);
                }
            }

[ExcludeFromCodeCoverage]
            public TBuilder GetLambdaStarEtcBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode: PyLambdaStarEtc
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the member field by reference so the base builder can store the child
                // builder it creates in this builder's own field.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyLambdaStarEtc, TNode, TBuilder>(factory, ref lambdaStarEtc);
            }

[ExcludeFromCodeCoverage]
            public void SetLambdaStarEtcBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: PyLambdaStarEtc
            {
                this.lambdaStarEtc.SetBuilder(builder, this);
            }

[ExcludeFromCodeCoverage]
            public MemberProxy<PyLambdaStarEtc> GetLambdaStarEtcSlot()
            {
                // The ref-returning lambda lets the proxy read and write the lambdaStarEtc field
                // in place rather than a copy of it.
                return CreateMemberProxy<Builder, PyLambdaStarEtc>(this, x => ref x.lambdaStarEtc);
            }

[ExcludeFromCodeCoverage]
            protected override PyLambdaParamsNoDefault BuildImpl()
            {
                if (Origin != null)
                {
                    // When editing an existing node, Copy keeps tracking between origin and result
                    // via CopyTrackerToken; builder results override stored values.
                    return Origin.Copy(
                        lambdaParamNoDefault: this.lambdaParamNoDefaultBuilder?.Build() ?? this.lambdaParamNoDefault,
                        lambdaParamWithDefault: this.lambdaParamWithDefaultBuilder?.Build() ?? this.lambdaParamWithDefault,
                        lambdaStarEtc: this.lambdaStarEtc.Builder?.Build() ?? this.lambdaStarEtc.Value
                        ,trackerTokenSource: CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return PyEmit.Instance.LambdaParamsNoDefault(
                            lambdaParamNoDefault: this.lambdaParamNoDefaultBuilder?.Build() ?? this.lambdaParamNoDefault,
                            lambdaParamWithDefault: this.lambdaParamWithDefaultBuilder?.Build() ?? this.lambdaParamWithDefault,
                            lambdaStarEtc: this.lambdaStarEtc.Builder?.Build() ?? this.lambdaStarEtc.Value
                            );
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        // A null member reported by PyEmit is rethrown as the base builder's
                        // missing-member exception built from the original.
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
