/*
 * Represents a comma-separated list of full names as a syntax tree node. The list is stored as one
 * Sequence member, which tree walkers see as a single slot. Valid nodes come from constructors
 * that reject a null sequence. Error nodes come from constructors that keep unparsed text or only
 * a location. Copy and Replace build new nodes through SMapEmit.Instance. The nested Builder edits
 * a node without changing it: it holds either a plain sequence or a lazily made sequence builder
 * and turns them into a node in BuildImpl.
 */
#pragma warning disable

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.SnowMapGrammar.AST
{
    public class SMapFullNameSeq : SMapCompound
    {
        /// <summary>
        /// The separated names, set once in a constructor and read by GetSlot, the serializer, Copy
        /// and Replace; error constructors never assign it, so it stays null on error nodes.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<SMapFullName, SMapComma> FullNames;

        /// <summary>
        /// Joins the name of every element with no separator, so elements named "a" and "b" give
        /// "ab"; the commas are not part of the result, and an empty sequence gives an empty
        /// string.
        /// </summary>
        public string GetNames()
        {
            return String.Join(String.Empty, FullNames.Select(x => x.GetName()));
        }

        public const string NodeName = "FullNameSeq";

        /// <summary>
        /// MemberValidation runs inside the constructor chain, so a null sequence throws before any
        /// field is set; otherwise the value passes through the ternary to the filler overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SMapFullNameSeq(Zenletia.Common.AST.Sequence<SMapFullName, SMapComma> fullNames)
            : this((MemberValidation(fullNames) ? fullNames : null), 0)
        {
        }

        /// <summary>
        /// Returns true only so it can sit in a constructor-chain expression; on null it throws
        /// ArgumentNullException with the member name FullNames as the parameter name, which
        /// BuildImpl catches and passes to GetMissingMemberException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Zenletia.Common.AST.Sequence<SMapFullName, SMapComma> fullNames)
        {
            String memberNull = (fullNames == null) ? "FullNames" : null;
            if (memberNull != null) {
                throw new System.ArgumentNullException(memberNull, "SMapFullNameSeq must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int only tells this overload apart from the validating one; it stores the
        /// sequence without a null check, and the serializer's CreateObject calls it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SMapFullNameSeq(Zenletia.Common.AST.Sequence<SMapFullName, SMapComma> fullNames, int __filler)
            : base(0)
        {
            this.FullNames = fullNames;
        }
        /// <summary>
        /// Same validation as the location-free constructor, then forwards to the overload that
        /// passes isError false to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SMapFullNameSeq(Zenletia.Common.AST.Sequence<SMapFullName, SMapComma> fullNames, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(fullNames) ? fullNames : null))
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SMapFullNameSeq(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Sequence<SMapFullName, SMapComma> fullNames)
            : base(ref locationInfo, false)
        {
            this.FullNames = fullNames;
        }

        /// <summary>
        /// Leaves FullNames unassigned and hands isError straight to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SMapFullNameSeq(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node holding raw text that could not be parsed; the factory's CreateErrorNode uses
        /// it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SMapFullNameSeq(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node with only a location; the base is told isError is true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SMapFullNameSeq(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SMapFullNameSeq(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Same id as Builder.TypeId, so a node and its builder report the same kind.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SMapConstants.FullNameSeq;
            }
        }

        /// <summary>
        /// Slot 0 is the whole sequence, filled by the sequence itself rather than by slot.Fill;
        /// any other index throws, in step with SlotCount of 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if (index == 0)
            {
                return this.FullNames.Fill(ref slot);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Connects this node to the generic factory: both error kinds map to the error
        /// constructors, and a builder starts from an existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory1 : Zenletia.Common.AST.Factory<SMapFullNameSeq, Builder>
        {
            protected override SMapFullNameSeq CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SMapFullNameSeq(ref location);
            }

            protected override SMapFullNameSeq CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SMapFullNameSeq(text);
            }

            public override Builder CreateBuilder(SMapFullNameSeq node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static Factory1 factory;

        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 638651888972317100L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SMapFullNameSeq, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory1());
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so it can be discovered; CreateObject
        /// reads back exactly what WriteChildren writes, here the one sequence.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SMapFullNameSeq>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(SMapFullNameSeq node, SerializerContext ctx)
            {
                node.FullNames.Serialize(ctx);
            }

            protected override SMapFullNameSeq CreateObject(SerializerContext ctx)
            {
                return new SMapFullNameSeq(Zenletia.Common.AST.Sequence<SMapFullName, SMapComma>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// A null sequence argument keeps the current one, so Copy() with no arguments builds a
        /// node with the same names; the result and token source then go to TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SMapFullNameSeq Copy(Zenletia.Common.AST.Sequence<SMapFullName, SMapComma> fullNames = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SMapFullNameSeq result = SMapEmit.Instance.CreateFullNameSeq(fullNames ?? FullNames);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node from the replacer's result for the sequence; unlike Copy, it does not
        /// call TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return SMapEmit.Instance.CreateFullNameSeq(ctx.Apply(FullNames));
        }

        /// <summary>
        /// A builder made from an origin starts with the origin's sequence and later finishes
        /// through Origin.Copy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SMapFullNameSeq>
        {
            Zenletia.Common.AST.Sequence<SMapFullName, SMapComma> fullNames;
            /// <summary>
            /// Made on the first use of FullNamesBuilder; once it exists, BuildImpl takes its
            /// output instead of fullNames.
            /// </summary>
            Zenletia.Common.AST.SequenceBuilder<SMapFullName, SMapComma> fullNamesBuilder;


            public Builder(SMapFullNameSeq origin = null)
                : base(origin)
            {
                if (origin != null) {
                    this.fullNames = origin.FullNames;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SMapConstants.FullNameSeq;
                }
            }

            /// <summary>
            /// Creates the sequence builder from the current fullNames on first access and returns
            /// that same builder afterwards.
            /// </summary>
            public Zenletia.Common.AST.SequenceBuilder<SMapFullName, SMapComma> FullNamesBuilder
            {
                get
                {
                    return fullNamesBuilder ?? (fullNamesBuilder = CreateSequenceBuilder(fullNames));
                }
            }

            public Zenletia.Common.AST.Sequence<SMapFullName, SMapComma> FullNames
            {
                get
                {
                    return fullNames;
                }
                // Setting a sequence discards the sequence builder, so edits made earlier through
                // FullNamesBuilder are dropped and the new value wins in BuildImpl.
                set
                {
                    fullNames = value;
                    SetModified();
                    fullNamesBuilder = null;
                }
            }

            /// <summary>
            /// Uses the sequence builder's output first, then the stored sequence. With an origin
            /// it copies, so a null value keeps the origin's names. Without one, an
            /// ArgumentNullException from FullNameSeq is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override SMapFullNameSeq BuildImpl()
            {
                if (this.Origin != null) {
                    return Origin.Copy(fullNamesBuilder?.Build() ?? fullNames, CopyTrackerToken);
                }
                try {
                    return SMapEmit.Instance.FullNameSeq(fullNamesBuilder?.Build() ?? fullNames);
                }
                catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
