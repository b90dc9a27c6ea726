using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyPOpenSeqPattern : PySequencePattern
    {
        public readonly PyPunctuator Lpar;
        public readonly Option<PyOpenSequencePattern> OpenSequencePattern;
        public readonly PyPunctuator Rpar;
        public new const string NodeName = "POpenSeqPattern";
        private static Factory413 factory;
        private const long uniqueKey = 638309936253280270L;

        public override string GetName()
        {
            return OpenSequencePattern.Value?.GetName();
        }

        public override string[] GetNames()
        {
            return OpenSequencePattern.Value?.GetNames() ?? new string[0];
        }

        [ExcludeFromCodeCoverage]
        internal PyPOpenSeqPattern(PyPunctuator lpar, Option<PyOpenSequencePattern> openSequencePattern, PyPunctuator rpar) : this(MemberValidation(lpar, rpar) ? lpar : default, openSequencePattern, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyPunctuator lpar, PyPunctuator rpar)
        {
            String errorMember = 
                (lpar is null) ? nameof(Lpar) :
                (rpar is null) ? nameof(Rpar) :
                null;
            if (errorMember != null) {
                throw new ArgumentNullException(errorMember, "PyPOpenSeqPattern must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PyPOpenSeqPattern(PyPunctuator lpar, Option<PyOpenSequencePattern> openSequencePattern, PyPunctuator rpar, int __filler) : base(0)
        {
            this.Lpar = lpar;
            this.OpenSequencePattern = openSequencePattern;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal PyPOpenSeqPattern(PyPunctuator lpar, Option<PyOpenSequencePattern> openSequencePattern, PyPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, rpar) ? lpar : default, openSequencePattern, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyPOpenSeqPattern(ref LocationInfo locationInfo, PyPunctuator lpar, Option<PyOpenSequencePattern> openSequencePattern, PyPunctuator rpar) : base(ref locationInfo, false)
        {
            this.Lpar = lpar;
            this.OpenSequencePattern = openSequencePattern;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected PyPOpenSeqPattern(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyPOpenSeqPattern(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyPOpenSeqPattern(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyPOpenSeqPattern(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PyConstants.POpenSeqPattern;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Lpar);
                case 1:
                    return OpenSequencePattern.Fill(ref slot);
                case 2:
                    return slot.Fill(Rpar);
                default:
                    throw new System.ArgumentException("Index out of bounds");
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
        public static Factory<PyPOpenSeqPattern, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory413());
            }
        }

        [ExcludeFromCodeCoverage]
        public PyPOpenSeqPattern Copy
        (
            Option<PyOpenSequencePattern>? openSequencePattern = null, 
            ICopyTrackerTokenSource trackerTokenSource = null
        ) {
            var copy = PyEmit.Instance.CreatePOpenSeqPattern(Lpar, openSequencePattern ?? OpenSequencePattern, Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreatePOpenSeqPattern(ctx.Apply<PyPunctuator>(Lpar), ctx.Apply<PyOpenSequencePattern>(OpenSequencePattern), ctx.Apply<PyPunctuator>(Rpar));
        }

        [ExcludeFromCodeCoverage]
        private class Factory413 : Factory<PyPOpenSeqPattern, Builder>
        {
            protected override PyPOpenSeqPattern CreateErrorNode(ref LocationInfo location)
            {
                return new PyPOpenSeqPattern(ref location);
            }

            protected override PyPOpenSeqPattern CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyPOpenSeqPattern(text);
            }

            public override Builder CreateBuilder(PyPOpenSeqPattern node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyPOpenSeqPattern>
        {
            public override long Key 
            { 
                get { return uniqueKey; } 
            }
            protected override void WriteChildren(PyPOpenSeqPattern node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                node.OpenSequencePattern.Serialize(ctx);
                ctx.Write(node.Rpar);
            }
            protected override PyPOpenSeqPattern CreateObject(SerializerContext ctx)
            {
                return new PyPOpenSeqPattern(
                    (PyPunctuator)ctx.Read(),
                    Option<PyOpenSequencePattern>.Read(ctx) ,
                    (PyPunctuator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyPOpenSeqPattern>
        {
            private Member<PyOpenSequencePattern> openSequencePattern;

            public Builder(PyPOpenSeqPattern origin = null) : base(origin)
            {
                if (origin != null) {
                    if (origin.OpenSequencePattern.HasValue) {
                        this.openSequencePattern.Value = origin.OpenSequencePattern.Value;
                    }
                }
            }
            public override int TypeId 
            { 
                get { return PyConstants.POpenSeqPattern; }
            }
            public PyOpenSequencePattern OpenSequencePattern
            {
                get
                {
                    return this.openSequencePattern.Value;
                }
                set
                {
                    openSequencePattern.SetValue(value, this);
                }
            }
            public TBuilder GetOpenSequencePatternBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyOpenSequencePattern where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<PyOpenSequencePattern, TNode, TBuilder>(factory, ref this.openSequencePattern);
            }

            public void SetOpenSequencePatternBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyOpenSequencePattern
            {
                openSequencePattern.SetBuilder(builder, this);
            }
            public MemberProxy<PyOpenSequencePattern> GetOpenSequencePatternSlot()
            {
                return CreateMemberProxy(
                    this,
                    _this => ref _this.openSequencePattern);
            }
            protected override PyPOpenSeqPattern BuildImpl()
            {
                if (Origin != null) {
                    return Origin.Copy(openSequencePattern: openSequencePattern.Builder?.Build() ?? openSequencePattern.Value, trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    return PyEmit.Instance.POpenSeqPattern(
                        openSequencePattern.Builder?.Build() ?? openSequencePattern.Value, this.Comments
                    );
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
