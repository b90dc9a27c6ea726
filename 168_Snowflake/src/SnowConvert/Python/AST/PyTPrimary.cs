/*
 * Models a primary expression as one atom element followed by a sequence of suffixes, with the
 * same tree plumbing as the other node types: null-checking constructors, two child slots, copy
 * and replace, serialization and a builder. GetName rebuilds a dotted text name from the atom and
 * each suffix's own name. The builder keeps the suffixes either as a plain sequence or through a
 * sequence builder made on demand, and BuildImpl prefers that builder's result when one exists.
 * When the builder was started from an existing node, building copies that node instead of
 * creating a fresh one.
 */
using System;
using System.Collections.Immutable;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyTPrimary : PyCompound
    {
        public const string NodeName = "TPrimary";
        public readonly PyAtomElem AtomElem;
        public readonly Zenletia.Common.AST.Sequence<PyTPrimarySuffix> TPrimarySuffix;

        private static NodeFactory factory;
        private const long uniqueKey = 638309936253163340L;

        /// <summary>
        /// Builds the name from the atom followed by every suffix name. For an atom named x with
        /// suffix names y and z, the result is x.y.z if the first suffix is a PyTPSDotName and xy.z
        /// otherwise. With no suffixes the result is just x.
        /// </summary>
        public override string GetName() 
        {
            var result = AtomElem.GetName();
            if (TPrimarySuffix.Any())
            {
                // A dot goes between every pair of suffixes whatever their kind; only the first
                // suffix decides whether a dot follows the atom.
                var tprimarySuffix = string.Join("." , TPrimarySuffix.Select(x => x.GetName()));

                var prefix = TPrimarySuffix.First() is PyTPSDotName ? "." : string.Empty;


                result = $"{result}{prefix}{tprimarySuffix}";
            }

            return result;
        }

        /// <summary>
        /// Both members are checked before chaining; the conditional always passes atomElem on,
        /// because MemberValidation throws or returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyTPrimary(PyAtomElem atomElem, Zenletia.Common.AST.Sequence<PyTPrimarySuffix> tPrimarySuffix)
            : this(MemberValidation(atomElem, tPrimarySuffix) ? atomElem : null, tPrimarySuffix, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyAtomElem atomElem, Zenletia.Common.AST.Sequence<PyTPrimarySuffix> tPrimarySuffix)
        {
            // The atom is checked first, so when both are null the exception names AtomElem; an
            // empty suffix sequence is accepted, since only null is rejected.
            var missingMember = atomElem == null ? "AtomElem" : tPrimarySuffix == null ? "TPrimarySuffix" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "PyTPrimary must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The extra int only separates this unchecked overload from the validating one; the
        /// serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTPrimary(PyAtomElem atomElem, Zenletia.Common.AST.Sequence<PyTPrimarySuffix> tPrimarySuffix, int __filler)
            : base(0)
        {
            AtomElem = atomElem;
            TPrimarySuffix = tPrimarySuffix;
        }

        [ExcludeFromCodeCoverage]
        internal PyTPrimary(PyAtomElem atomElem, Zenletia.Common.AST.Sequence<PyTPrimarySuffix> tPrimarySuffix, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(atomElem, tPrimarySuffix) ? atomElem : null, tPrimarySuffix)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyTPrimary(ref LocationInfo locationInfo, PyAtomElem atomElem, Zenletia.Common.AST.Sequence<PyTPrimarySuffix> tPrimarySuffix)
            : base(ref locationInfo, false)
        {
            AtomElem = atomElem;
            TPrimarySuffix = tPrimarySuffix;
        }

        [ExcludeFromCodeCoverage]
        protected PyTPrimary(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyTPrimary(Zenletia.Common.AST.Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Creates an error node from a location alone: true sets the error flag and both members
        /// stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyTPrimary(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyTPrimary(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.TPrimary;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the atom and slot 1 is the whole suffix sequence, filled by the sequence
            // itself, matching SlotCount of 2.
            if (index == 0)
            {
                return slot.Fill((ICompound)AtomElem);
            }

            if (index == 1)
            {
                return TPrimarySuffix.Fill(ref slot);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<PyTPrimary, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps the current member, so Copy(atomElem: a) replaces only the atom
        /// and reuses the existing suffix sequence; Copy cannot clear a member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyTPrimary Copy(PyAtomElem atomElem = null, Zenletia.Common.AST.Sequence<PyTPrimarySuffix> tPrimarySuffix = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateTPrimary(atomElem ?? AtomElem, tPrimarySuffix ?? TPrimarySuffix);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through the replacer, the atom singly and the suffixes as a
            // sequence, and a new node is made from the results.
            return PyEmit.Instance.CreateTPrimary(ctx.Apply<PyAtomElem>(AtomElem), ctx.Apply<PyTPrimarySuffix>(TPrimarySuffix));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyTPrimary, Builder>
        {
            protected override PyTPrimary CreateErrorNode(ref LocationInfo location)
            {
                return new PyTPrimary(ref location);
            }

            protected override PyTPrimary CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new PyTPrimary(text);
            }

            public override Builder CreateBuilder(PyTPrimary node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyTPrimary>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// CreateObject reads the atom first and then the sequence, so these two writes must
            /// stay in this order.
            /// </summary>
            protected override void WriteChildren(PyTPrimary node, SerializerContext ctx)
            {
                ctx.Write<PyAtomElem>(node.AtomElem);
                SequenceExt.Serialize<PyTPrimarySuffix>(node.TPrimarySuffix, ctx);
            }

            protected override PyTPrimary CreateObject(SerializerContext ctx)
            {
                return new PyTPrimary((PyAtomElem)ctx.Read(), Zenletia.Common.AST.Sequence<PyTPrimarySuffix>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyTPrimary>
        {
            private BaseBuilder.Member<PyAtomElem> atomElem;
            /// <summary>
            /// The suffixes live in two fields: the plain sequence and a sequence builder made only
            /// on demand. BuildImpl uses the builder when it exists.
            /// </summary>
            private Zenletia.Common.AST.Sequence<PyTPrimarySuffix> tPrimarySuffix;
            private SequenceBuilder<PyTPrimarySuffix> tPrimarySuffixBuilder;

            public Builder(PyTPrimary origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    atomElem.Value = origin.AtomElem;
                    tPrimarySuffix = origin.TPrimarySuffix;
                }
            }

            public override int TypeId => PyConstants.TPrimary;

            public PyAtomElem AtomElem
            {
                get => atomElem.Value;
                set => atomElem.SetValue(value ?? throw new ArgumentNullException("value", "AtomElem value can't be null."), this);
            }

            public TBuilder GetAtomElemBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyAtomElem
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyAtomElem, TNode, TBuilder>(factory, ref atomElem);
            }

            public void SetAtomElemBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyAtomElem
            {
                atomElem.SetBuilder((IAstBuilder<PyAtomElem>)builder, this);
            }

            public MemberProxy<PyAtomElem> GetAtomElemSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, PyAtomElem>(this, new BaseBuilder.MemberAccessor<PyAtomElem, Builder>(builder => ref builder.atomElem));
            }

            /// <summary>
            /// The sequence builder is created on first access from whatever sequence is current,
            /// so edits made through it start from that sequence.
            /// </summary>
            public SequenceBuilder<PyTPrimarySuffix> TPrimarySuffixBuilder =>
                tPrimarySuffixBuilder ?? (tPrimarySuffixBuilder = CreateSequenceBuilder<PyTPrimarySuffix>(tPrimarySuffix));

            public Zenletia.Common.AST.Sequence<PyTPrimarySuffix> TPrimarySuffix
            {
                get => tPrimarySuffix;
                // Assigning a sequence drops any existing sequence builder, so earlier edits made
                // through it are discarded and the new sequence is used as it is.
                set
                {
                    tPrimarySuffix = value;
                    SetModified();
                    tPrimarySuffixBuilder = null;
                }
            }

            protected override PyTPrimary BuildImpl()
            {
                // With an origin, the result is a copy of that node carrying the builder's values
                // and its copy tracker token. This path is outside the try, so a missing member is
                // not converted to the builder's exception here.
                if (Origin != null)
                {
                    return Origin.Copy(atomElem.GetValue(), ((BaseBuilder<Zenletia.Common.AST.Sequence<PyTPrimarySuffix>>)tPrimarySuffixBuilder)?.Build() ?? tPrimarySuffix, CopyTrackerToken);
                }

                try
                {
                    // Without an origin a new node is created, and a missing member's
                    // ArgumentNullException is rethrown as the missing-member exception.
                    return PyEmit.Instance.TPrimary(atomElem.GetValue(), ((BaseBuilder<Zenletia.Common.AST.Sequence<PyTPrimarySuffix>>)tPrimarySuffixBuilder)?.Build() ?? tPrimarySuffix);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
