/*
 * Represents a list of JVM flags as an expression node, holding a single child: a sequence of
 * IHvJvmFlag items. The internal constructors reject only a null sequence, and the error
 * constructors used by NodeFactory leave it null. GetSlot lets the sequence fill slot 0 itself,
 * and the Serializer lets the sequence write and read itself. The Builder keeps either a whole
 * sequence or a SequenceBuilder created on demand. When it builds, it prefers the
 * SequenceBuilder's result, then the stored sequence, then the origin's flags.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Hv.Sql.Ast
{
    /// <summary>
    /// Tags the node for the assessment attributes with the "Functions &amp; Expressions" category
    /// and the FLAG grammar element.
    /// </summary>
    [CategoryAttribute("Functions & Expressions", true, false)]
    [GrammarElement("FLAG", true, false)]
    public  class HvJvmFlagListExpr : SqlExpr
    {
#pragma warning disable 1591
        public readonly Sequence<IHvJvmFlag> Flags;
#pragma warning restore 1591

        protected override Precedence Precedence
        {
            get
            {
                return Precedence.Primary;
            }
        }

        public const string NodeName = "JvmFlagListExpr";
        /// <summary>
        /// Set once by the static constructor from HvLanguageServices.InitToken and read by each
        /// instance constructor.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// MemberValidation throws or returns true, so flags passes through unchanged before the
        /// unchecked overload stores it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal HvJvmFlagListExpr(Sequence<IHvJvmFlag> flags)
          : this(MemberValidation(flags) ? flags : null, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<IHvJvmFlag> flags)
        {
            // Only a null sequence is rejected; an empty sequence passes.
            string paramName = flags == null ? "Flags" : null;
            if (paramName != null)
                throw new ArgumentNullException(paramName, string.Format("{0} must not contain null members.", nameof(HvJvmFlagListExpr)));
            return true;
        }

        /// <summary>
        /// Stores flags without a check; Serializer.CreateObject uses this overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected HvJvmFlagListExpr(Sequence<IHvJvmFlag> flags, int __filler)
          : base(0)
          {
            object obj = HvJvmFlagListExpr.InitToken;
            this.Flags = flags;
        }

        /// <summary>
        /// Validates flags, then records the location through the ref overload with isError false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal HvJvmFlagListExpr(Sequence<IHvJvmFlag> flags, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(flags) ? flags : null)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected HvJvmFlagListExpr(ref LocationInfo locationInfo, Sequence<IHvJvmFlag> flags)
          : base(ref locationInfo, false)
          {
            object obj = HvJvmFlagListExpr.InitToken;
            this.Flags = flags;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected HvJvmFlagListExpr(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
          {
            object obj = HvJvmFlagListExpr.InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal HvJvmFlagListExpr(Sequence<PlainAtom> text)
          : base(text)
          {
            object obj = HvJvmFlagListExpr.InitToken;
        }

        /// <summary>
        /// Always an error node (isError true) with Flags null; NodeFactory uses it for failed
        /// parses at a location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal HvJvmFlagListExpr(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
          {
            object obj = HvJvmFlagListExpr.InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected HvJvmFlagListExpr(PlainAtom node)
          : base(node)
          {
            object obj = HvJvmFlagListExpr.InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return HvConstants.JvmFlagListExpr;
            }
        }

        /// <summary>
        /// The single slot is filled by the sequence itself, and its Fill result is returned. Any
        /// index other than 0 throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if (index == 0)
                return this.Flags.Fill(ref slot);
            throw new System.ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// One slot, for the whole sequence, not one slot per flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// The NodeFactory is created on first access and reused afterwards.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<HvJvmFlagListExpr, HvJvmFlagListExpr.Builder> Factory
        {
            get
            {
                return HvJvmFlagListExpr.factory ?? (HvJvmFlagListExpr.factory = new HvJvmFlagListExpr.NodeFactory());
            }
        }

        private static HvJvmFlagListExpr.NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<HvJvmFlagListExpr, HvJvmFlagListExpr.Builder>
        {
            protected override HvJvmFlagListExpr CreateErrorNode(ref LocationInfo location)
            {
                return new HvJvmFlagListExpr(ref location);
            }

            protected override HvJvmFlagListExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvJvmFlagListExpr(text);
            }

            public override HvJvmFlagListExpr.Builder CreateBuilder(HvJvmFlagListExpr node)
            {
                return new HvJvmFlagListExpr.Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<HvJvmFlagListExpr>
        {
            public override long Key
            {
                get
                {
                    return HvJvmFlagListExpr.uniqueKey;
                }
            }

            protected override void WriteChildren(HvJvmFlagListExpr node, SerializerContext ctx)
            {
                // The sequence serializes its own items; CreateObject reads them back with
                // Sequence.Read.
                node.Flags.Serialize(ctx);
            }

            protected override HvJvmFlagListExpr CreateObject(SerializerContext ctx)
            {
                return new HvJvmFlagListExpr(Sequence<IHvJvmFlag>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Returned by Serializer.Key; it must stay stable for data already written under it.
        /// </summary>
        private const long uniqueKey = 639276723729563684;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvJvmFlagListExpr>
        {
            /// <summary>
            /// Holds a whole replacement sequence; flagsBuilder, once created, takes precedence
            /// over it at build time.
            /// </summary>
            private Sequence<IHvJvmFlag> flags;
            private SequenceBuilder<IHvJvmFlag> flagsBuilder;

            public Builder(HvJvmFlagListExpr origin = null)
                : base(origin)
            {
                if (origin == null)
                    return;
                this.flags = origin.Flags;
            }

            public override int TypeId
            {
                get
                {
                    return HvConstants.JvmFlagListExpr;
                }
            }

            /// <summary>
            /// On first access, creates a sequence builder seeded with the current flags; item
            /// edits then go through it.
            /// </summary>
            public SequenceBuilder<IHvJvmFlag> FlagsBuilder
            {
                get
                {
                    return this.flagsBuilder ?? (this.flagsBuilder = this.CreateSequenceBuilder<IHvJvmFlag>((Sequence<IHvJvmFlag>) this.flags));
                }
            }

            public Sequence<IHvJvmFlag> Flags
            {
                get
                {
                    return this.flags;
                }

                // Discards any sequence builder so that its pending edits cannot override the
                // sequence assigned here.
                set
                {
                    this.flags = value;
                    this.SetModified();
                    this.flagsBuilder = null;
                }
            }

            protected override HvJvmFlagListExpr BuildImpl()
            {
                // Build order: the builder's result if it exists, otherwise the stored sequence.
                // If both are null, Copy keeps the origin's flags.
                if (this.Origin != null)
                    return this.Origin.Copy(this.flagsBuilder?.Build() ?? this.flags, this.CopyTrackerToken);
                try
                {
                    // Without an origin, a null sequence reaches HvEmit; its ArgumentNullException
                    // is rethrown as the builder's missing-member exception.
                    return HvEmit.Instance.JvmFlagListExpr(this.flagsBuilder?.Build() ?? this.flags);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }

#pragma warning disable 1591
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public HvJvmFlagListExpr Copy(Sequence<IHvJvmFlag> flags = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Null keeps this node's sequence, while an empty sequence replaces it. TrackCopy then
            // links the copy to this node.
            HvJvmFlagListExpr copy = HvEmit.Instance.CreateJvmFlagListExpr(flags ?? this.Flags);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
          // Runs the sequence through the replacer context and builds a new node from the result;
          // this node is left as it was.
          return HvEmit.Instance.CreateJvmFlagListExpr(ctx.Apply(this.Flags));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
          get
          {
            return HvLanguageServices.Instance;
          }
        }

        static HvJvmFlagListExpr()
        {
          HvJvmFlagListExpr.InitToken = HvLanguageServices.InitToken;
        }
    }
}
