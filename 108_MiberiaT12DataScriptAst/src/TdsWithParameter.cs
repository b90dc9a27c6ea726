/*
 * Syntax node for a WITH parameter clause in BTEQ scripts: a required WITH keyword optionally
 * followed by an SPL keyword. The validating constructors reject a null WITH keyword, while the
 * serializer's filler constructor assigns without checking. The two children are exposed as slots
 * in order and serialized in the same order. Changes are made through Copy, Replace or the nested
 * Builder; each of them produces a new node through TdsEmit. The lazily created NodeFactory
 * supplies error nodes and builders.
 */
#pragma warning disable 1591
namespace Miberia.T12Data.Script.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;

    using Miberia.T12Data.Sql.Ast;
    using Miberia.Assessment.AssessmentMode.Attributes;


    using static Miberia.T12Data.Script.Ast.TdsConstants;

    using AST = Zenletia.Common.AST;

    /// <summary>
    ///  Contains the withParameter information
    /// </summary>
    public class TdsWithParameter : TdsCompound, IBteqAst
    {
        /// <summary>
        /// Slot 0; Copy always reuses this keyword node.
        /// </summary>
        public readonly TdsKeyword With;
        /// <summary>
        /// Slot 1; an empty option means the clause has no SPL keyword.
        /// </summary>
        public Option<TdsKeyword> SPL;

        public const string NodeName = "WithParameter";

        /// <summary>
        /// Filled on first access to the Factory property.
        /// </summary>
        static Factory<TdsWithParameter, TdsWithParameter.Builder> factory;

        /// <summary>
        /// Validating constructor: MemberValidation runs in the initializer, so a null WITH keyword
        /// throws before the base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsWithParameter(
            TdsKeyword with
            , Option<TdsKeyword> sPL)
            : this(MemberValidation(with) ? with : null
             , sPL
             , 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsKeyword with)
        {
            string missing;
            if (with == null)
                missing = nameof(With);
            else
                return true;
            throw new ArgumentNullException(missing, $"{nameof(TdsWithParameter)} must not contain null members.");
        }

        // Initializing constructor
        [ExcludeFromCodeCoverage]
        protected TdsWithParameter(
              TdsKeyword with
            , Option<TdsKeyword> sPL
            , int __filler)
            : base(0)
        {
            this.With = with;
            this.SPL = sPL;
        }

        // Initializing constructor
        [ExcludeFromCodeCoverage]
        internal TdsWithParameter(
              TdsKeyword with
            , Option<TdsKeyword> sPL
            , ref AST.LocationInfo locationInfo)
            : this(ref locationInfo
             , MemberValidation(with) ? with : null
             , sPL)
        {
        }

        // Initializing constructor
        [ExcludeFromCodeCoverage]
        protected TdsWithParameter(
              ref AST.LocationInfo locationInfo
            , TdsKeyword with
            , Option<TdsKeyword> sPL)
            : base(ref locationInfo, false)
        {
            this.With = with;
            this.SPL = sPL;
        }

        // Error node constructor
        [ExcludeFromCodeCoverage]
        protected TdsWithParameter(ref AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        // Error node constructor
        [ExcludeFromCodeCoverage]
        protected internal TdsWithParameter(Sequence<PlainAtom> text)
            : base(text) { }

        // Error node constructor
        [ExcludeFromCodeCoverage]
        protected internal TdsWithParameter(ref AST.LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        // Reconstructor
        [ExcludeFromCodeCoverage]
        protected TdsWithParameter(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.WithParameter; } }

        /// <summary>
        /// Slot 0 is the WITH keyword and slot 1 the SPL option; Fill handles the case where the
        /// option is empty. Indexes beyond 1 throw, matching SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.With);
                case 1: return this.SPL.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        public static Factory<TdsWithParameter, TdsWithParameter.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null sPL keeps the current option, true creates a new SPL keyword, and false empties
        /// it. For example, Copy(sPL: false) on "WITH SPL" yields "WITH".
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsWithParameter Copy(
              bool? sPL = null
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdsEmit.Instance.CreateWithParameter(this.With, sPL != null ? sPL.Value ? (Option<TdsKeyword>)((TdsKeyword)Keyword.SPL) : Option.Empty : this.SPL);
            // Records the original-to-copy link using the given token source.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to both children, including the optional SPL, and emits a new
            // node.
            return TdsEmit.Instance.CreateWithParameter(ctx.Apply(this.With), ctx.Apply(this.SPL));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsWithParameter, TdsWithParameter.Builder>
        {
            protected override TdsWithParameter CreateErrorNode(ref AST.LocationInfo location)
            {
                return new TdsWithParameter(ref location);
            }

            protected override TdsWithParameter CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsWithParameter(text);
            }

            public override TdsWithParameter.Builder CreateBuilder(TdsWithParameter node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported for MEF discovery; the Key must stay unique and unchanged so that stored data
        /// maps back to this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsWithParameter>
        {
            const long uniqueKey = 639276723738827853;
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Write order is WITH, then SPL; CreateObject reads in the same order, so the two
            /// methods must change together.
            /// </summary>
            protected override void WriteChildren(TdsWithParameter node, SerializerContext ctx)
            {
                ctx.Write(node.With);
                node.SPL.Serialize(ctx);
            }

            /// <summary>
            /// Rebuilds the node through the filler constructor, so it is not checked for null
            /// members.
            /// </summary>
            protected override TdsWithParameter CreateObject(SerializerContext ctx)
            {
                // Fields are initialized in declaration order, except read-only fields
                // whose initializations have been lifted up to constructor.
                return new TdsWithParameter(
                    // with
                    (TdsKeyword)ctx.Read(),
                    // sPL
                    Option<TdsKeyword>.Read(ctx),
                    // filler
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsWithParameter>
        {
            /// <summary>
            /// sPL becomes true only if the origin has an SPL keyword; otherwise it stays null, and
            /// building then keeps the origin's empty option.
            /// </summary>
            public Builder(TdsWithParameter origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.SPL.HasValue)
                    {
                        this.sPL = origin.SPL.HasValue;
                    }
                }
            }

            public override int TypeId { get { return TdsConstants.WithParameter; } }

            /// <summary>
            /// Null means the caller has not chosen; with an origin that keeps the existing SPL
            /// state.
            /// </summary>
            bool? sPL;
            public bool? SPL
            {
                get { return this.sPL; }
                set
                {
                    this.sPL = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, sPL goes to Copy, where null keeps the current option. Without one,
            /// the node is emitted from the sPL flag and the builder's comments.
            /// </summary>
            protected override TdsWithParameter BuildImpl()
            {
                if (this.Origin != null)
                    {
                    return this.Origin.Copy(sPL: this.sPL, trackerTokenSource: this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdsEmit.Instance.WithParameter(this.sPL, comments: this.Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        // A null-member failure from the emitter is rethrown as the builder's
                        // missing-member exception.
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
