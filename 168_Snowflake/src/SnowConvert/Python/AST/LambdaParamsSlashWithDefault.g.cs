using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    [SuppressMessage(
        "Microsoft.Maintainability",
        "CA1506:AvoidExcessiveClassCoupling",
        Justification = "Class is machine generated."
        )
    ]
    public class PyLambdaParamsSlashWithDefault : PyLambdaParams
    {
        public readonly PyLambdaSlashWithDefault LambdaSlashWithDefault;
        public readonly Sequence<PyLambdaParamWithDefault> LambdaParamWithDefault;
        public readonly Option<PyLambdaStarEtc> LambdaStarEtc;
        public const string NodeName = "LambdaParamsSlashWithDefault";
        private static Factory324 factory;
        private const long uniqueKey = 638309936253189770L;
    
    
        [ExcludeFromCodeCoverage]
        internal PyLambdaParamsSlashWithDefault(PyLambdaSlashWithDefault lambdaSlashWithDefault, Sequence<PyLambdaParamWithDefault> lambdaParamWithDefault, Option<PyLambdaStarEtc> lambdaStarEtc) : this(MemberValidation(lambdaSlashWithDefault, lambdaParamWithDefault) ? lambdaSlashWithDefault : null, lambdaParamWithDefault, lambdaStarEtc, 0)
        {
        }


        public override string GetName()
        {
            return LambdaSlashWithDefault.GetName();
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyLambdaSlashWithDefault lambdaSlashWithDefault, Sequence<PyLambdaParamWithDefault> lambdaParamWithDefault)
        {
            string member = (lambdaSlashWithDefault == null) ? "LambdaSlashWithDefault" : (lambdaParamWithDefault == null) ? "LambdaParamWithDefault" : null;
            
            if (member != null)
            {
                throw new System.ArgumentNullException(member, "PyLambdaParamsSlashWithDefault must not contain null members.");
            }
    
            return true;
        }
        
        [ExcludeFromCodeCoverage]
        protected PyLambdaParamsSlashWithDefault(PyLambdaSlashWithDefault lambdaSlashWithDefault, Sequence<PyLambdaParamWithDefault> lambdaParamWithDefault, Option<PyLambdaStarEtc> lambdaStarEtc, int __filler) : base(0)
        {
            LambdaSlashWithDefault = lambdaSlashWithDefault;
            LambdaParamWithDefault = lambdaParamWithDefault;
            LambdaStarEtc = lambdaStarEtc;
        }

        [ExcludeFromCodeCoverage]
        internal PyLambdaParamsSlashWithDefault(PyLambdaSlashWithDefault lambdaSlashWithDefault, Sequence<PyLambdaParamWithDefault> lambdaParamWithDefault, Option<PyLambdaStarEtc> lambdaStarEtc, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lambdaSlashWithDefault, lambdaParamWithDefault) ? lambdaSlashWithDefault : null, lambdaParamWithDefault, lambdaStarEtc)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyLambdaParamsSlashWithDefault(ref LocationInfo locationInfo, PyLambdaSlashWithDefault lambdaSlashWithDefault, Sequence<PyLambdaParamWithDefault> lambdaParamWithDefault, Option<PyLambdaStarEtc> lambdaStarEtc) : base(ref locationInfo, false)
        {
            LambdaSlashWithDefault = lambdaSlashWithDefault;
            LambdaParamWithDefault = lambdaParamWithDefault;
            LambdaStarEtc = lambdaStarEtc;
        }

        [ExcludeFromCodeCoverage]
        protected PyLambdaParamsSlashWithDefault(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyLambdaParamsSlashWithDefault(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyLambdaParamsSlashWithDefault(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyLambdaParamsSlashWithDefault(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get 
            {
                return PyConstants.LambdaParamsSlashWithDefault;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(LambdaSlashWithDefault);
                case 1: return LambdaParamWithDefault.Fill(ref slot);
                case 2: return LambdaStarEtc.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<PyLambdaParamsSlashWithDefault, Builder> Factory
        {
            get
            {
                return factory != null ? factory : factory = new Factory324();
            }
        }

        [ExcludeFromCodeCoverage]
        public PyLambdaParamsSlashWithDefault Copy(PyLambdaSlashWithDefault lambdaSlashWithDefault = null, Sequence<PyLambdaParamWithDefault> lambdaParamWithDefault = null, Option<PyLambdaStarEtc>? lambdaStarEtc = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyLambdaParamsSlashWithDefault copy = PyEmit.Instance.CreateLambdaParamsSlashWithDefault(lambdaSlashWithDefault != null ? lambdaSlashWithDefault : LambdaSlashWithDefault, lambdaParamWithDefault != null ? lambdaParamWithDefault : LambdaParamWithDefault, lambdaStarEtc != null ? lambdaStarEtc.Value : LambdaStarEtc);
            TrackCopy(copy, trackerTokenSource);
        
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateLambdaParamsSlashWithDefault
            (
                ctx.Apply<PyLambdaSlashWithDefault>(LambdaSlashWithDefault),
                ctx.Apply<PyLambdaParamWithDefault>(LambdaParamWithDefault),
                ctx.Apply<PyLambdaStarEtc>(LambdaStarEtc)
            );
        }

        
        [ExcludeFromCodeCoverage]
        private class Factory324 : Factory<PyLambdaParamsSlashWithDefault, Builder>
        {
            protected override PyLambdaParamsSlashWithDefault CreateErrorNode(ref LocationInfo location)
            {
                return new PyLambdaParamsSlashWithDefault(ref location);
            }
            
            protected override PyLambdaParamsSlashWithDefault CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyLambdaParamsSlashWithDefault(text);
            }

            public override Builder CreateBuilder(PyLambdaParamsSlashWithDefault node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyLambdaParamsSlashWithDefault>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(PyLambdaParamsSlashWithDefault node, SerializerContext ctx)
            {
                ctx.Write(node.LambdaSlashWithDefault);
                SequenceExt.Serialize(node.LambdaParamWithDefault, ctx);
                node.LambdaStarEtc.Serialize(ctx);
            }

            protected override PyLambdaParamsSlashWithDefault CreateObject(SerializerContext ctx)
            {
                return new PyLambdaParamsSlashWithDefault((PyLambdaSlashWithDefault)ctx.Read(), Sequence<PyLambdaParamWithDefault>.Read(ctx), Option<PyLambdaStarEtc>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyLambdaParamsSlashWithDefault>
        {
            BaseBuilder.Member<PyLambdaSlashWithDefault> lambdaSlashWithDefault;
            Sequence<PyLambdaParamWithDefault> lambdaParamWithDefault;
            SequenceBuilder<PyLambdaParamWithDefault> lambdaParamWithDefaultBuilder;
            BaseBuilder.Member<PyLambdaStarEtc> lambdaStarEtc;

            public Builder(PyLambdaParamsSlashWithDefault origin = null) : base(origin)
            {
                if (origin != null)
                {
                    lambdaSlashWithDefault.Value = origin.LambdaSlashWithDefault;
                    lambdaParamWithDefault = origin.LambdaParamWithDefault;
                    if (origin.LambdaStarEtc.HasValue) lambdaStarEtc.Value = origin.LambdaStarEtc.Value;
                }
            }

            public override int TypeId { get { return PyConstants.LambdaParamsSlashWithDefault; } }
            
            public PyLambdaSlashWithDefault LambdaSlashWithDefault 
            {
                get 
                {
                    return lambdaSlashWithDefault.Value;
                }

                set
                {
                   lambdaSlashWithDefault.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "LambdaSlashWithDefault value can't be null."), this);
                }
            }

            public TBuilder GetLambdaSlashWithDefaultBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyLambdaSlashWithDefault
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref lambdaSlashWithDefault);
            }

            public PyLambdaSlashWithDefault.Builder GetLambdaSlashWithDefaultBuilder()
            {
                return GetLambdaSlashWithDefaultBuilder(PyLambdaSlashWithDefault.Factory);
            }

            public void SetLambdaSlashWithDefaultBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyLambdaSlashWithDefault
            {
                lambdaSlashWithDefault.SetBuilder(builder, this);
            }
            
            public MemberProxy<PyLambdaSlashWithDefault> GetLambdaSlashWithDefaultSlot() 
            {
                return CreateMemberProxy(this, x => ref x.lambdaSlashWithDefault);
            }

            public SequenceBuilder<PyLambdaParamWithDefault> LambdaParamWithDefaultBuilder
            {
                get
                {
                    return lambdaParamWithDefaultBuilder ?? (lambdaParamWithDefaultBuilder = CreateSequenceBuilder(lambdaParamWithDefault));
                }
            }
            
            public Sequence<PyLambdaParamWithDefault> LambdaParamWithDefault
            {
                get
                {
                    return lambdaParamWithDefault;
                }
                set
                {
                    lambdaParamWithDefault = value;
                    SetModified();
                    lambdaParamWithDefaultBuilder = null;
                }
            }
            
            public PyLambdaStarEtc LambdaStarEtc 
            {
                get 
                {
                    return lambdaStarEtc.Value;
                }

                set
                {
                   lambdaStarEtc.SetValue(value, this);
                }
            }

            public TBuilder GetLambdaStarEtcBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyLambdaStarEtc
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref lambdaStarEtc);
            }

            public void SetLambdaStarEtcBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyLambdaStarEtc
            {
                lambdaStarEtc.SetBuilder(builder, this);
            }
            
            public MemberProxy<PyLambdaStarEtc> GetLambdaStarEtcSlot() 
            {
                return CreateMemberProxy(this, x => ref x.lambdaStarEtc);
            }

            protected override PyLambdaParamsSlashWithDefault BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(lambdaSlashWithDefault.GetValue(), lambdaParamWithDefaultBuilder?.Build() ?? lambdaParamWithDefault, lambdaStarEtc.Builder?.Build() ?? lambdaStarEtc.Value, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return PyEmit.Instance.LambdaParamsSlashWithDefault(lambdaSlashWithDefault.GetValue(), lambdaParamWithDefaultBuilder?.Build() ?? lambdaParamWithDefault, lambdaStarEtc.Builder?.Build() ?? lambdaStarEtc.Value);
                    } catch (System.ArgumentNullException ex) {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
