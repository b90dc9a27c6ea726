using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Snowflake.SnowConvert.Python.AST
{
    public partial class PyNonLocalStat
#if !false
        : PySmallStat
#endif
    {
        public readonly PyKeyword Nonlocal;
        public readonly Sequence<PyName, PyComma> Names;

        new public const string NodeName = "NonLocalStat";

        private static Factory510 factory;

        private const long uniqueKey = 638309936253381420L;

        public override string GetName() => Names.FirstOrDefault()?.GetName();

        #region Nologs
        [ExcludeFromCodeCoverage]
        internal PyNonLocalStat(PyKeyword nonlocal, Sequence<PyName, PyComma> names)
            : this(MemberValidation(nonlocal, names) ? nonlocal : null, names, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKeyword nonlocal, Sequence<PyName, PyComma> names) {
            var invalidMember =
                nonlocal == null ? "Nonlocal" :
                names == null ? "Names" :
                null;
            if (invalidMember != null) throw new ArgumentNullException(invalidMember, "PyNonLocalStat must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PyNonLocalStat(PyKeyword nonlocal, Sequence<PyName, PyComma> names, int __filler)
            : base(0)
        {
            Nonlocal = nonlocal;
            Names = names;
        }

        [ExcludeFromCodeCoverage]
        internal PyNonLocalStat(PyKeyword nonlocal, Sequence<PyName, PyComma> names, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(nonlocal, names) ? nonlocal : null, names)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyNonLocalStat(ref LocationInfo locationInfo, PyKeyword nonlocal, Sequence<PyName, PyComma> names)
            : base(ref locationInfo, false)
        {
            Nonlocal = nonlocal;
            Names = names;
        }

        [ExcludeFromCodeCoverage]
        protected PyNonLocalStat(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyNonLocalStat(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyNonLocalStat(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyNonLocalStat(PlainAtom node)
            : base(node)
        {
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.NonLocalStat;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
#pragma warning disable SA1137 // Elements should have the same indentation
#pragma warning disable IDE1007 // The code can be simplified
            if (index == 0) return slot.Fill(Nonlocal);
            if (index == 1) return Names.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
#pragma warning restore IDE1007 // The code can be simplified
#pragma warning restore SA1137 // Elements should have the same indentation
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<PyNonLocalStat, Builder> Factory => factory ?? (factory = new Factory510());

        [ExcludeFromCodeCoverage]
        public PyNonLocalStat Copy(Sequence<PyName, PyComma> names = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateNonLocalStat(Nonlocal, names ?? Names);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateNonLocalStat(ctx.Apply(Nonlocal), ctx.Apply<PyName, PyComma>(Names));
        }

        [ExcludeFromCodeCoverage]
        private class Factory510 : Factory<PyNonLocalStat, Builder>
        {
            protected override PyNonLocalStat CreateErrorNode(ref LocationInfo location)
            {
                return new PyNonLocalStat(ref location);
            }

            protected override PyNonLocalStat CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyNonLocalStat(text);
            }

            public override Builder CreateBuilder(PyNonLocalStat node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        [SuppressMessage("CodeQuality", "IDE0079: Required to suppress IReflect warnings", Justification = "<Pending>")]
        internal class Serializer : CompoundSerializer<PyNonLocalStat>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyNonLocalStat node, SerializerContext ctx)
            {
                ctx.Write(node.Nonlocal);
                node.Names.Serialize(ctx);
            }

            protected override PyNonLocalStat CreateObject(SerializerContext ctx)
            {
                return new PyNonLocalStat((PyKeyword)ctx.Read(), Sequence<PyName, PyComma>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
#pragma warning disable IDE0079 // Remove unnecessary suppression
#pragma warning restore IDE0079 // Remove unnecessary suppression
        public class Builder : CompoundBuilder<PyNonLocalStat>
        {
            private Sequence<PyName, PyComma> names;
            private SequenceBuilder<PyName, PyComma> namesBuilder;

            public Builder(PyNonLocalStat origin = null)
                : base(origin)
            {
                if (origin != null) {
                    names = origin.Names;
                }
            }

            public override int TypeId => PyConstants.NonLocalStat;

            public SequenceBuilder<PyName, PyComma> NamesBuilder => namesBuilder ??= CreateSequenceBuilder(names);
            public Sequence<PyName, PyComma> Names
            {
                get => names;
                set
                {
                    names = value;
                    SetModified();
                    namesBuilder = null;
                }
            }

            protected override PyNonLocalStat BuildImpl()
            {
                if (Origin != null) {
                    return Origin.Copy(namesBuilder?.Build() ?? names, CopyTrackerToken);
                }
                try
                {
                    return PyEmit.Instance.NonLocalStat(namesBuilder?.Build() ?? names, Comments);
                } catch(ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    public partial class PyPass
#if !false
        : PySmallStat
#endif
    {
        public readonly PyKeyword Pass;

        new public const string NodeName = "Pass";

        private static Factory511 factory;

        private const long uniqueKey = 638309936253382330L;

        public override string GetName() => Pass.GetName();

        #region Nologs
        [ExcludeFromCodeCoverage]
        internal PyPass(PyKeyword pass)
            : this(MemberValidation(pass) ? pass : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKeyword pass) {
            var invalidMember =
                pass == null ? NodeName :
                null;
            if (invalidMember != null) throw new ArgumentNullException(invalidMember, "PyPass must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PyPass(PyKeyword pass, int __filler)
            : base(0)
        {
            Pass = pass;
        }

        [ExcludeFromCodeCoverage]
        internal PyPass(PyKeyword pass, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(pass) ? pass : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyPass(ref LocationInfo locationInfo, PyKeyword pass)
            : base(ref locationInfo, false)
        {
            Pass = pass;
        }

        [ExcludeFromCodeCoverage]
        protected PyPass(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyPass(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyPass(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyPass(PlainAtom node)
            : base(node)
        {
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.Pass;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
#pragma warning disable SA1137 // Elements should have the same indentation
#pragma warning disable IDE1007 // The code can be simplified
            if (index == 0) return slot.Fill(Pass);
            throw new ArgumentException("Index out of bounds");
#pragma warning restore IDE1007 // The code can be simplified
#pragma warning restore SA1137 // Elements should have the same indentation
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<PyPass, Builder> Factory => factory ?? (factory = new Factory511());

        [ExcludeFromCodeCoverage]
        public PyPass Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreatePass(Pass);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreatePass(ctx.Apply(Pass));
        }

        [ExcludeFromCodeCoverage]
        private class Factory511 : Factory<PyPass, Builder>
        {
            protected override PyPass CreateErrorNode(ref LocationInfo location)
            {
                return new PyPass(ref location);
            }

            protected override PyPass CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyPass(text);
            }

            public override Builder CreateBuilder(PyPass node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        [SuppressMessage("CodeQuality", "IDE0079: Required to suppress IReflect warnings", Justification = "<Pending>")]
        internal class Serializer : CompoundSerializer<PyPass>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyPass node, SerializerContext ctx)
            {
                ctx.Write(node.Pass);
            }

            protected override PyPass CreateObject(SerializerContext ctx)
            {
                return new PyPass((PyKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
#pragma warning disable IDE0079 // Remove unnecessary suppression
#pragma warning restore IDE0079 // Remove unnecessary suppression
        public class Builder : CompoundBuilder<PyPass>
        {
            public Builder(PyPass origin = null)
                : base(origin)
            {
            }

            public override int TypeId => PyConstants.Pass;

            protected override PyPass BuildImpl()
            {
                if (Origin != null) {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return PyEmit.Instance.Pass(Comments);
                } catch(ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    public partial class PyReturn
#if !false
        : PySmallStat
#endif
    {
        public readonly PyKeyword Return;
        public readonly Option<PyStarExprs> StarExprs;

        new public const string NodeName = "Return";

        private static Factory512 factory;

        private const long uniqueKey = 638309936253383400L;

        public override string GetName() => StarExprs.Value?.GetName();

        #region Nologs
        [ExcludeFromCodeCoverage]
        internal PyReturn(PyKeyword @return, Option<PyStarExprs> starExprs)
            : this(MemberValidation(@return) ? @return : null, starExprs, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKeyword @return) {
            var invalidMember =
                @return == null ? NodeName :
                null;
            if (invalidMember != null) throw new ArgumentNullException(invalidMember, "PyReturn must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PyReturn(PyKeyword @return, Option<PyStarExprs> starExprs, int __filler)
            : base(0)
        {
            Return = @return;
            StarExprs = starExprs;
        }

        [ExcludeFromCodeCoverage]
        internal PyReturn(PyKeyword @return, Option<PyStarExprs> starExprs, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@return) ? @return : null, starExprs)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyReturn(ref LocationInfo locationInfo, PyKeyword @return, Option<PyStarExprs> starExprs)
            : base(ref locationInfo, false)
        {
            Return = @return;
            StarExprs = starExprs;
        }

        [ExcludeFromCodeCoverage]
        protected PyReturn(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyReturn(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyReturn(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyReturn(PlainAtom node)
            : base(node)
        {
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.Return;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
#pragma warning disable SA1137 // Elements should have the same indentation
#pragma warning disable IDE1007 // The code can be simplified
            if (index == 0) return slot.Fill(Return);
            if (index == 1) return StarExprs.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
#pragma warning restore IDE1007 // The code can be simplified
#pragma warning restore SA1137 // Elements should have the same indentation
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<PyReturn, Builder> Factory => factory ?? (factory = new Factory512());

        [ExcludeFromCodeCoverage]
        public PyReturn Copy(Option<PyStarExprs>? starExprs = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateReturn(Return, starExprs ?? StarExprs);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateReturn(ctx.Apply(Return), ctx.Apply<PyStarExprs>(StarExprs));
        }

        [ExcludeFromCodeCoverage]
        private class Factory512 : Factory<PyReturn, Builder>
        {
            protected override PyReturn CreateErrorNode(ref LocationInfo location)
            {
                return new PyReturn(ref location);
            }

            protected override PyReturn CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyReturn(text);
            }

            public override Builder CreateBuilder(PyReturn node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        [SuppressMessage("CodeQuality", "IDE0079: Required to suppress IReflect warnings", Justification = "<Pending>")]
        internal class Serializer : CompoundSerializer<PyReturn>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyReturn node, SerializerContext ctx)
            {
                ctx.Write(node.Return);
                node.StarExprs.Serialize(ctx);
            }

            protected override PyReturn CreateObject(SerializerContext ctx)
            {
                return new PyReturn((PyKeyword)ctx.Read(), Option<PyStarExprs>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
#pragma warning disable IDE0079 // Remove unnecessary suppression
#pragma warning restore IDE0079 // Remove unnecessary suppression
        public class Builder : CompoundBuilder<PyReturn>
        {
            private Member<PyStarExprs> starExprs;

            public Builder(PyReturn origin = null)
                : base(origin)
            {
                if (origin != null) {
                    if (origin.StarExprs.HasValue) {
                        starExprs.Value = origin.StarExprs.Value;
                    }
                }
            }

            public override int TypeId => PyConstants.Return;

            public PyStarExprs StarExprs
            {
                get => starExprs.Value;
                set => starExprs.SetValue(value, this);
            }

            public TBuilder GetStarExprsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyStarExprs
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref starExprs);
            }

            public PyStarExprs.Builder GetStarExprsBuilder()
                => GetStarExprsBuilder(PyStarExprs.Factory);

            public void SetStarExprsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : PyStarExprs
            {
                starExprs.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<PyStarExprs> GetStarExprsSlot()
                => CreateMemberProxy<Builder, PyStarExprs>(this, builder => ref builder.starExprs);

            protected override PyReturn BuildImpl()
            {
                if (Origin != null) {
                    return Origin.Copy(starExprs.Builder?.Build() ?? starExprs.Value, CopyTrackerToken);
                }
                try
                {
                    return PyEmit.Instance.Return(starExprs.Builder?.Build() ?? starExprs.Value, Comments);
                } catch(ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
