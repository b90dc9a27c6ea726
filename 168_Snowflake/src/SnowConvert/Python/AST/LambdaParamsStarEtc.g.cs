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
    public class PyLambdaParamsStarEtc : PyLambdaParams
    {
        public readonly PyLambdaStarEtc LambdaStarEtc;
        public const string NodeName = "LambdaParamsStarEtc";
        private static Factory325 factory;
        private const long uniqueKey = 638309936253190720L;
    
    
        [ExcludeFromCodeCoverage]
        internal PyLambdaParamsStarEtc(PyLambdaStarEtc lambdaStarEtc) : this(MemberValidation(lambdaStarEtc) ? lambdaStarEtc : null, 0)
        {
        }


        public override string GetName()
        {
            return LambdaStarEtc.GetName();
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyLambdaStarEtc lambdaStarEtc)
        {
            string member = (lambdaStarEtc == null) ? "LambdaStarEtc" : null;
            
            if (member != null)
            {
                throw new System.ArgumentNullException(member, "PyLambdaParamsStarEtc must not contain null members.");
            }
    
            return true;
        }
        
        [ExcludeFromCodeCoverage]
        protected PyLambdaParamsStarEtc(PyLambdaStarEtc lambdaStarEtc, int __filler) : base(0)
        {
            LambdaStarEtc = lambdaStarEtc;
        }

        [ExcludeFromCodeCoverage]
        internal PyLambdaParamsStarEtc(PyLambdaStarEtc lambdaStarEtc, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lambdaStarEtc) ? lambdaStarEtc : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyLambdaParamsStarEtc(ref LocationInfo locationInfo, PyLambdaStarEtc lambdaStarEtc) : base(ref locationInfo, false)
        {
            LambdaStarEtc = lambdaStarEtc;
        }

        [ExcludeFromCodeCoverage]
        protected PyLambdaParamsStarEtc(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyLambdaParamsStarEtc(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyLambdaParamsStarEtc(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyLambdaParamsStarEtc(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get 
            {
                return PyConstants.LambdaParamsStarEtc;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(LambdaStarEtc);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<PyLambdaParamsStarEtc, Builder> Factory
        {
            get
            {
                return factory != null ? factory : factory = new Factory325();
            }
        }

        [ExcludeFromCodeCoverage]
        public PyLambdaParamsStarEtc Copy(PyLambdaStarEtc lambdaStarEtc = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyLambdaParamsStarEtc copy = PyEmit.Instance.CreateLambdaParamsStarEtc(lambdaStarEtc != null ? lambdaStarEtc : LambdaStarEtc);
            TrackCopy(copy, trackerTokenSource);
        
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateLambdaParamsStarEtc
            (
                ctx.Apply<PyLambdaStarEtc>(LambdaStarEtc)
            );
        }

        
        [ExcludeFromCodeCoverage]
        private class Factory325 : Factory<PyLambdaParamsStarEtc, Builder>
        {
            protected override PyLambdaParamsStarEtc CreateErrorNode(ref LocationInfo location)
            {
                return new PyLambdaParamsStarEtc(ref location);
            }
            
            protected override PyLambdaParamsStarEtc CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyLambdaParamsStarEtc(text);
            }

            public override Builder CreateBuilder(PyLambdaParamsStarEtc node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyLambdaParamsStarEtc>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(PyLambdaParamsStarEtc node, SerializerContext ctx)
            {
                ctx.Write(node.LambdaStarEtc);
            }

            protected override PyLambdaParamsStarEtc CreateObject(SerializerContext ctx)
            {
                return new PyLambdaParamsStarEtc((PyLambdaStarEtc)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyLambdaParamsStarEtc>
        {
            BaseBuilder.Member<PyLambdaStarEtc> lambdaStarEtc;

            public Builder(PyLambdaParamsStarEtc origin = null) : base(origin)
            {
                if (origin != null)
                {
                    lambdaStarEtc.Value = origin.LambdaStarEtc;
                }
            }

            public override int TypeId { get { return PyConstants.LambdaParamsStarEtc; } }
            
            public PyLambdaStarEtc LambdaStarEtc 
            {
                get 
                {
                    return lambdaStarEtc.Value;
                }

                set
                {
                   lambdaStarEtc.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "LambdaStarEtc value can't be null."), this);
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

            protected override PyLambdaParamsStarEtc BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(lambdaStarEtc.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return PyEmit.Instance.LambdaParamsStarEtc(lambdaStarEtc.GetValue());
                    } catch (System.ArgumentNullException ex) {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
