/*
 * Defines the syntax-tree node for a multi-load LEADING or TRAILING statement, whose only child is
 * the leading-or-trailing keyword. Validating constructors reject a null keyword and then chain to
 * constructors that assign the field. The single child is exposed as slot 0. Copy and Replace
 * create new nodes through TdsEmit.Instance. The nested Serializer writes and reads the keyword
 * under this type's key. The Builder keeps only the keyword's kind as an enum value, not the
 * keyword node itself, so building from an origin always produces a fresh keyword.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Unlike the other statements here, it derives from TdsStat, so it has no point slot.
    /// </summary>
    public class TdsMLLeadingOrTrailing : TdsStat, IMLoadAst
    {
        public const string NodeName = "MLLeadingOrTrailing";
        /// <summary>
        /// The keyword node is readonly after construction; error-node constructors leave it null.
        /// </summary>
        public readonly TdsLeadingOrTrailingKeyword LeadingOrTrailingKeyword;
        private static TdsMLLeadingOrTrailing.NodeFactory factory;
        private const long uniqueKey = 639276723739023034L;
        /// <summary>
        /// Rejects a null keyword, then passes 0 to pick the unchecked overload that assigns the
        /// field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsMLLeadingOrTrailing(TdsLeadingOrTrailingKeyword leadingOrTrailingKeyword)
            : this(MemberValidation(leadingOrTrailingKeyword) ? leadingOrTrailingKeyword : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsLeadingOrTrailingKeyword leadingOrTrailingKeyword)
        {
            // Only one member can be missing, so the exception always names
            // "LeadingOrTrailingKeyword".
            string paramName = leadingOrTrailingKeyword == null ? "LeadingOrTrailingKeyword" : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "TdsMLLeadingOrTrailing must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only selects this unchecked overload; the serializer calls it
        /// directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLLeadingOrTrailing(TdsLeadingOrTrailingKeyword leadingOrTrailingKeyword, int __filler)
            : base(0)
        {
            LeadingOrTrailingKeyword = leadingOrTrailingKeyword;
        }

        /// <summary>
        /// Location-aware form of the validating constructor; after the null check it chains to the
        /// protected constructor that records the location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsMLLeadingOrTrailing(TdsLeadingOrTrailingKeyword leadingOrTrailingKeyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(leadingOrTrailingKeyword) ? leadingOrTrailingKeyword : null)
        {
        }

        /// <summary>
        /// Passes isError false to the base, marking a normal node, and then stores the keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLLeadingOrTrailing(ref LocationInfo locationInfo, TdsLeadingOrTrailingKeyword leadingOrTrailingKeyword)
            : base(ref locationInfo, false)
        {
            LeadingOrTrailingKeyword = leadingOrTrailingKeyword;
        }

        /// <summary>
        /// Error-node constructors do not set the keyword field, so it stays null on such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLLeadingOrTrailing(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsMLLeadingOrTrailing(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsMLLeadingOrTrailing(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLLeadingOrTrailing(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return global::Miberia.T12Data.Script.Ast.TdsConstants.MLLeadingOrTrailing; }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The keyword is the only child, so any index other than 0 throws.
            return index switch
            {
                0 => slot.Fill(LeadingOrTrailingKeyword),
                _ => throw new ArgumentException("Index out of bounds"),
            };
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must stay equal to the single GetSlot case.
            get { return 1; }
        }

        [ExcludeFromCodeCoverage]
        public static new Factory<TdsMLLeadingOrTrailing, Builder> Factory
        {
            // The factory is created on first access and then reused; it hides the base class's
            // factory with a typed one.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsMLLeadingOrTrailing, Builder>
        {
            /// <summary>
            /// The factory's error nodes come from the location and raw-text constructors.
            /// </summary>
            protected override TdsMLLeadingOrTrailing CreateErrorNode(ref LocationInfo location)
            {
                return new TdsMLLeadingOrTrailing(ref location);
            }
            protected override TdsMLLeadingOrTrailing CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsMLLeadingOrTrailing(text);
            }
            public override Builder CreateBuilder(TdsMLLeadingOrTrailing node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public TdsMLLeadingOrTrailing Copy(LeadingOrTrailingKeyword? leadingOrTrailingKeyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // With no kind given, the existing keyword node is reused. With a kind, a new keyword
            // is emitted for that kind with default comments; for example, passing a kind
            // different from the current one swaps the keyword and drops any comments the old one
            // carried.
            TdsMLLeadingOrTrailing copy = TdsEmit.Instance.CreateMLLeadingOrTrailing(!leadingOrTrailingKeyword.HasValue ? LeadingOrTrailingKeyword : TdsEmit.Instance.LeadingOrTrailingKeyword(kind: leadingOrTrailingKeyword.Value, default(Comments)));
            // The new node is recorded against this one through TrackCopy with the caller's token
            // source.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from the replacer's result for the keyword.
            return TdsEmit.Instance.CreateMLLeadingOrTrailing(ctx.Apply(LeadingOrTrailingKeyword));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsMLLeadingOrTrailing>
        {
            public override long Key
            {
                get { return TdsMLLeadingOrTrailing.uniqueKey; }
            }

            protected override void WriteChildren(TdsMLLeadingOrTrailing node, SerializerContext ctx)
            {
                // The keyword is the only child written, matching the single Read in CreateObject.
                ctx.Write(node.LeadingOrTrailingKeyword);
            }

            protected override TdsMLLeadingOrTrailing CreateObject(SerializerContext ctx)
            {
                // Uses the filler overload, so a null keyword read from a stream is not rejected
                // here.
                return new TdsMLLeadingOrTrailing((TdsLeadingOrTrailingKeyword)ctx.Read(), 0);
            }
        }

        #region AstBuilder
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdsMLLeadingOrTrailing>
        {
            /// <summary>
            /// Holds the keyword's kind as an enum, not the node; the keyword node is rebuilt from
            /// this value at build time.
            /// </summary>
            private Miberia.T12Data.Script.Ast.LeadingOrTrailingKeyword leadingOrTrailingKeyword;

            public Builder(TdsMLLeadingOrTrailing origin = null)
                :
                base(origin)
            {
                if (origin != null)
                {
                    // The origin's keyword Kind is cast to the enum, so the builder starts with
                    // the origin's kind.
                    this.leadingOrTrailingKeyword = (Miberia.T12Data.Script.Ast.LeadingOrTrailingKeyword)origin.LeadingOrTrailingKeyword.Kind;
                }
            }

            public override int TypeId
            {
                get { return global::Miberia.T12Data.Script.Ast.TdsConstants.MLLeadingOrTrailing; }
            }

            public Miberia.T12Data.Script.Ast.LeadingOrTrailingKeyword LeadingOrTrailingKeyword
            {
                get { return this.leadingOrTrailingKeyword; }
                set
                {
                    var _ = this.Origin;
                    this.leadingOrTrailingKeyword = value; this.SetModified();
                }
            }

            protected override TdsMLLeadingOrTrailing BuildImpl()
            {
                if (Origin != null)
                {
                    // The enum property is never null, so Copy always takes its branch that emits
                    // a new keyword with default comments, even when the kind is unchanged.
                    return Origin.Copy(this.LeadingOrTrailingKeyword, trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the node is emitted from the stored kind; if the kind was
                    // never set, the enum's default value is used.
                    return TdsEmit.Instance.MLLeadingOrTrailing(
                        this.leadingOrTrailingKeyword,
                        this.Comments);
                }
                catch (ArgumentNullException missingMember)
                {
                    // A null member raised by the emitter is turned into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(missingMember);
                }
            }
        }
        #endregion
    }
}
