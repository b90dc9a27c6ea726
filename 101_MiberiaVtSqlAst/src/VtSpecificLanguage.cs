/*
 * Defines a language-name node that wraps one VtLanguageNameKeyword child and reports
 * VtLanguageServices as its services. It uses the same construction scheme as the other generated
 * nodes. Validating internal constructors reject a null keyword, protected overloads serve
 * serialization and error nodes, and every constructor reads InitToken. Copy and the Builder both
 * let the keyword be swapped, and a null argument means keep the current keyword. Replace and the
 * nested Serializer rebuild the single child or write and read it back.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast
{
    public class VtSpecificLanguage : SqlLanguageName
    {
        #region GENERATED

        public const string NodeName = "SpecificLanguage";
        /// <summary>
        /// Static copy of VtLanguageServices.InitToken. Reading it in every constructor forces this
        /// static field to be initialized before any instance exists, and that initializer reads
        /// VtLanguageServices.InitToken.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken = VtLanguageServices.InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// The only child, in slot 0; it is null only on error nodes.
        /// </summary>
        public readonly VtLanguageNameKeyword Keyword;
        [ExcludeFromCodeCoverage]
        internal VtSpecificLanguage(VtLanguageNameKeyword keyword)
            : this(MemberValidation(keyword) ? keyword : null, 0)
        {
        }

        /// <summary>
        /// Returns true or throws, so the caller's conditional always forwards the keyword. Because
        /// it runs in the this(...) initializer, the check comes before any base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(VtLanguageNameKeyword keyword)
        {
            string nullMemberName = keyword is null ? "Keyword" : null;
            if (nullMemberName != null)
            {
                throw new System.ArgumentNullException(nullMemberName, "VtSpecificLanguage must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked overload, selected by the unused int. The serializer uses it, so deserialized
        /// nodes bypass the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtSpecificLanguage(VtLanguageNameKeyword keyword, int __filler)
            : base(0)
        {
            // The value is discarded; the read exists only to force static initialization of
            // InitToken.
            _ = InitToken;
            this.Keyword = keyword;
        }

        [ExcludeFromCodeCoverage]
        internal VtSpecificLanguage(VtLanguageNameKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected VtSpecificLanguage(ref LocationInfo locationInfo, VtLanguageNameKeyword keyword)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Keyword = keyword;
        }

        [ExcludeFromCodeCoverage]
        protected VtSpecificLanguage(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            // The error-node constructors assign no keyword, so Keyword stays null on them.
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal VtSpecificLanguage(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal VtSpecificLanguage(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected VtSpecificLanguage(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override System.Int32 AstType
        {
            get { return VtConstants.SpecificLanguage; }
        }

        [ExcludeFromCodeCoverage]
        protected override System.Int32 GetSlot(System.Int32 index, ref Slot slot)
        {
            // Index 0 is Keyword and any other index throws, consistent with a SlotCount of 1.
            if (index == 0)
                return slot.Fill(this.Keyword);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override System.Int32 SlotCount
        {
            get { return 1; }
        }

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<VtSpecificLanguage, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<VtSpecificLanguage, Builder>
        {
            protected override VtSpecificLanguage CreateErrorNode(ref LocationInfo location)
            {
                return new VtSpecificLanguage(ref location);
            }

            protected override VtSpecificLanguage CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtSpecificLanguage(text);
            }

            public override Builder CreateBuilder(VtSpecificLanguage node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public VtSpecificLanguage Copy(VtLanguageNameKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null keyword keeps this node's keyword: Copy() duplicates the node, while Copy(k)
            // gives a node with k in slot 0. Either way the new node comes from VtEmit and is
            // registered through TrackCopy.
            VtSpecificLanguage copy = VtEmit.Instance.CreateSpecificLanguage(keyword is null ? this.Keyword : keyword);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        #region Replace

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Always emits a new node whose keyword is the context's result for the current one.
            return VtEmit.Instance.CreateSpecificLanguage(ctx.Apply<VtLanguageNameKeyword>(this.Keyword));
        }
        #endregion

        #region Languages

        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            // Overrides the inherited services with the VT language services.
            get { return VtLanguageServices.Instance; }
        }
        #endregion

        #region Serialization
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<VtSpecificLanguage>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            protected override void WriteChildren(VtSpecificLanguage node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The keyword is the only value written, so CreateObject reads exactly one value
                // back.
                ctx.Write(node.Keyword);
            }
            protected override VtSpecificLanguage CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Casts the single value read to VtLanguageNameKeyword and uses the unchecked
                // constructor.
                return new VtSpecificLanguage((VtLanguageNameKeyword)ctx.Read(), 0);
            }
        }
        private
         const long uniqueKey = 639276723730805688L;
        #endregion

        #region Builder
        /// <summary>
        ///  Builder class for VtSpecificLanguage.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<VtSpecificLanguage>
        {
            public Builder(VtSpecificLanguage origin = null)
                : base(origin)
            {
                // Seeds the editable keyword from the origin, so reading Keyword on a new builder
                // shows the node being edited.
                if (origin != null)
                {
                    this.keyword = origin.Keyword;
                }
            }



            public override System.Int32 TypeId
            {
                get { return VtConstants.SpecificLanguage; }
            }

            public VtLanguageNameKeyword Keyword
            {
                get { return this.keyword; }
                // Null is rejected only when the builder has no origin. With an origin, null is
                // stored and BuildImpl passes it to Copy, which then keeps the origin's keyword.
                // Every assignment calls SetModified, even when the value does not change.
                set
                {
                    if (this.Origin is null && value is null)
                    {
                        throw new ArgumentNullException("value", "Keyword value can't be null.");
                    }
                    this.keyword = value;
                    SetModified();
                }
            }

            protected override VtSpecificLanguage BuildImpl()
            {
                // With an origin, the node is built through Copy so the copy is tracked, and a
                // null keyword falls back to the origin's.
                if (Origin != null)
                {
                    return Origin.Copy(this.keyword, CopyTrackerToken);
                }

                try
                {
                    // Without an origin, VtEmit receives the stored keyword; an
                    // ArgumentNullException from creation becomes the framework's missing-member
                    // exception.
                    return VtEmit.Instance.SpecificLanguage(this.keyword);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

            /// <summary>
            /// Backing field for Keyword; null until it is set or seeded from an origin.
            /// </summary>
            private VtLanguageNameKeyword keyword;
        }
        #endregion
        #endregion GENERATED

    }
}
