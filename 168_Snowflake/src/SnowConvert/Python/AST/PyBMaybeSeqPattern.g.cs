using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyBMaybeSeqPattern : PySequencePattern
    {
        public readonly PyPunctuator Lbracket;
        public readonly Option<PyMaybeSequencePattern> MaybeSequencePattern;
        public readonly PyPunctuator Rbracket;
        public new const string NodeName = "BMaybeSeqPattern";
        private static Factory412 factory;
        private const long uniqueKey = 638309936253279220L;

        public override string GetName()
        {
            return MaybeSequencePattern.Value?.GetName();
        }

        public override string[] GetNames()
        {
            return MaybeSequencePattern.Value?.GetNames() ?? new string[0];
        }

        [ExcludeFromCodeCoverage]
        internal PyBMaybeSeqPattern(PyPunctuator lbracket, Option<PyMaybeSequencePattern> maybeSequencePattern, PyPunctuator rbracket) : this(MemberValidation(lbracket, rbracket) ? lbracket : default, maybeSequencePattern, rbracket, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyPunctuator lbracket, PyPunctuator rbracket)
        {
            String errorMember = 
                (lbracket is null) ? nameof(Lbracket) :
                (rbracket is null) ? nameof(Rbracket) :
                null;
            if (errorMember != null) {
                throw new ArgumentNullException(errorMember, "PyBMaybeSeqPattern must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PyBMaybeSeqPattern(PyPunctuator lbracket, Option<PyMaybeSequencePattern> maybeSequencePattern, PyPunctuator rbracket, int __filler) : base(0)
        {
            this.Lbracket = lbracket;
            this.MaybeSequencePattern = maybeSequencePattern;
            this.Rbracket = rbracket;
        }

        [ExcludeFromCodeCoverage]
        internal PyBMaybeSeqPattern(PyPunctuator lbracket, Option<PyMaybeSequencePattern> maybeSequencePattern, PyPunctuator rbracket, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lbracket, rbracket) ? lbracket : default, maybeSequencePattern, rbracket)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyBMaybeSeqPattern(ref LocationInfo locationInfo, PyPunctuator lbracket, Option<PyMaybeSequencePattern> maybeSequencePattern, PyPunctuator rbracket) : base(ref locationInfo, false)
        {
            this.Lbracket = lbracket;
            this.MaybeSequencePattern = maybeSequencePattern;
            this.Rbracket = rbracket;
        }

        [ExcludeFromCodeCoverage]
        protected PyBMaybeSeqPattern(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyBMaybeSeqPattern(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyBMaybeSeqPattern(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyBMaybeSeqPattern(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PyConstants.BMaybeSeqPattern;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Lbracket);
                case 1:
                    return MaybeSequencePattern.Fill(ref slot);
                case 2:
                    return slot.Fill(Rbracket);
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
        public static Factory<PyBMaybeSeqPattern, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory412());
            }
        }

        [ExcludeFromCodeCoverage]
        public PyBMaybeSeqPattern Copy
        (
            Option<PyMaybeSequencePattern>? maybeSequencePattern = null, 
            ICopyTrackerTokenSource trackerTokenSource = null
        ) {
            var copy = PyEmit.Instance.CreateBMaybeSeqPattern(Lbracket, maybeSequencePattern ?? MaybeSequencePattern, Rbracket);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateBMaybeSeqPattern(ctx.Apply<PyPunctuator>(Lbracket), ctx.Apply<PyMaybeSequencePattern>(MaybeSequencePattern), ctx.Apply<PyPunctuator>(Rbracket));
        }

        [ExcludeFromCodeCoverage]
        private class Factory412 : Factory<PyBMaybeSeqPattern, Builder>
        {
            protected override PyBMaybeSeqPattern CreateErrorNode(ref LocationInfo location)
            {
                return new PyBMaybeSeqPattern(ref location);
            }

            protected override PyBMaybeSeqPattern CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyBMaybeSeqPattern(text);
            }

            public override Builder CreateBuilder(PyBMaybeSeqPattern node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyBMaybeSeqPattern>
        {
            public override long Key 
            { 
                get { return uniqueKey; } 
            }
            protected override void WriteChildren(PyBMaybeSeqPattern node, SerializerContext ctx)
            {
                ctx.Write(node.Lbracket);
                node.MaybeSequencePattern.Serialize(ctx);
                ctx.Write(node.Rbracket);
            }
            protected override PyBMaybeSeqPattern CreateObject(SerializerContext ctx)
            {
                return new PyBMaybeSeqPattern(
                    (PyPunctuator)ctx.Read(),
                    Option<PyMaybeSequencePattern>.Read(ctx) ,
                    (PyPunctuator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyBMaybeSeqPattern>
        {
            private Member<PyMaybeSequencePattern> maybeSequencePattern;

            public Builder(PyBMaybeSeqPattern origin = null) : base(origin)
            {
                if (origin != null) {
                    if (origin.MaybeSequencePattern.HasValue) {
                        this.maybeSequencePattern.Value = origin.MaybeSequencePattern.Value;
                    }
                }
            }
            public override int TypeId 
            { 
                get { return PyConstants.BMaybeSeqPattern; }
            }
            public PyMaybeSequencePattern MaybeSequencePattern
            {
                get
                {
                    return this.maybeSequencePattern.Value;
                }
                set
                {
                    maybeSequencePattern.SetValue(value, this);
                }
            }
            public TBuilder GetMaybeSequencePatternBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyMaybeSequencePattern where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<PyMaybeSequencePattern, TNode, TBuilder>(factory, ref this.maybeSequencePattern);
            }

            public PyMaybeSequencePattern.Builder GetMaybeSequencePatternBuilder()
            {
                return GetMaybeSequencePatternBuilder<PyMaybeSequencePattern, PyMaybeSequencePattern.Builder>(PyMaybeSequencePattern.Factory);
            }

            public void SetMaybeSequencePatternBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyMaybeSequencePattern
            {
                maybeSequencePattern.SetBuilder(builder, this);
            }
            public MemberProxy<PyMaybeSequencePattern> GetMaybeSequencePatternSlot()
            {
                return CreateMemberProxy(
                    this,
                    _this => ref _this.maybeSequencePattern);
            }
            protected override PyBMaybeSeqPattern BuildImpl()
            {
                if (Origin != null) {
                    return Origin.Copy(maybeSequencePattern: maybeSequencePattern.Builder?.Build() ?? maybeSequencePattern.Value, trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    return PyEmit.Instance.BMaybeSeqPattern(
                        maybeSequencePattern.Builder?.Build() ?? maybeSequencePattern.Value, this.Comments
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
