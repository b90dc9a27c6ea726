/*
 * Models the Snowflake TRANSIENT table scope as an immutable SqlTableScope node holding one
 * keyword child. Its static constructor reads SfLanguageServices.InitToken, and every instance
 * constructor touches the cached token, so that initialization precedes any node. The validating
 * constructors reject a null keyword. The protected overloads serve the serializer and
 * NodeFactory's error nodes. The Builder has no editable members, so editing an existing node
 * copies it as it is, and building from scratch passes only the collected comments to SfEmit.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using ArtAst = Zenletia.Common.AST;

namespace Miberia.SnowFlake.Sql.Ast
{

    /// <sumary>
    /// Represents the AST node for TransientTableScope
    /// </sumary>
    public class SfTransientTableScope
        : SqlTableScope,  ISfAst
    {
        /// <summary>
        /// The single child, exposed as slot 0 and written by the serializer; it cannot be replaced
        /// through Copy or the Builder.
        /// </summary>
        public readonly SfKeyword Transient;

        private static readonly Nil InitToken;

        /// <summary>
        /// Reading a static field of SfLanguageServices runs that type's static initialization
        /// before this class is first used.
        /// </summary>
        static SfTransientTableScope()
        {
            InitToken = SfLanguageServices.InitToken;
        }

        #region Constructors
        /// <sumary>
        /// Initializes a new instance of the <see cref="SfTransientTableScope"/> class.
        /// </sumary>
        [ExcludeFromCodeCoverage]
        internal SfTransientTableScope(SfKeyword transient)
            : this(MemberValidation(transient) ? transient : null, 0) { }

        /// <summary>
        /// Checks that none of the members are null.
        /// </sumary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SfKeyword transient)
        {
            // A null keyword throws ArgumentNullException naming Transient before the base
            // constructor runs; otherwise the result is true and the caller forwards the keyword
            // unchanged.
            string missingMember = (transient is null ? nameof(Transient) : null);
            if (missingMember != null)
                throw new ArgumentNullException(missingMember, $"{nameof(SfTransientTableScope)} must not contain null members.");
            return true;
        }

        /// <sumary>
        /// Initializes a new instance of the <see cref="SfTransientTableScope"/> class.
        /// </sumary>
        [ExcludeFromCodeCoverage]
        protected SfTransientTableScope(SfKeyword transient, int __filler)
            :base(0)
        {
            // The int parameter is unused and only separates this unvalidated overload;
            // Serializer.CreateObject relies on it.
            _ = InitToken;
            this.Transient = transient;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="SfTransientTableScope"/> class with location information.;
        /// </sumary>
        [ExcludeFromCodeCoverage]
        internal SfTransientTableScope(SfKeyword transient, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(transient) ? transient : null) {

        }

        /// <summary>
        /// Location-aware counterpart; the base receives isError false, marking a well-formed node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfTransientTableScope(ref LocationInfo locationInfo, SfKeyword transient)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Transient = transient;
        }
        /// <summary>
        /// Keeps the location and error flag but assigns no keyword, so Transient stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfTransientTableScope(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
            // No self assignments needed
        }
        /// <summary>
        /// Error node from raw source text, used by NodeFactory; Transient stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfTransientTableScope(Sequence<PlainAtom> text)
            :base(text)
        {
            _ = InitToken;
            // No self assignments needed
        }
        /// <summary>
        /// Error node at a location with isError true; Transient stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfTransientTableScope(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
            // No self assignments needed
        }
        /// <summary>
        /// Wraps one PlainAtom through the base constructor without assigning a keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfTransientTableScope(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
            // No self assignments needed
        }
        #endregion // Constructors

        #region Protected Methods
        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.TransientTableScope;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Index 0 is the keyword, and any other index throws ArgumentException, matching
                // SlotCount of 1.
                case 0: return slot.Fill(Transient);
                default: throw new ArgumentException("Index out of bounds");
            }
       }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        #endregion // Protected Methods

        #region Factory
        /// <summary>
        /// Backing cache for Factory, created on the first read and reused afterwards.
        /// </summary>
        static Factory<SfTransientTableScope, Builder> factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<SfTransientTableScope, Builder> Factory
            => factory ?? (factory = new NodeFactory());


        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SfTransientTableScope, Builder> {
            protected override SfTransientTableScope CreateErrorNode(ref LocationInfo location)
              => new SfTransientTableScope(ref location);
            protected override SfTransientTableScope CreateErrorNode(Sequence<PlainAtom> text)
              => new SfTransientTableScope(text);
            public override Builder CreateBuilder(SfTransientTableScope node) => new Builder(node);
        }
        #endregion // Factory

        #region Copy
        [ExcludeFromCodeCoverage]
        public SfTransientTableScope Copy(
            ICopyTrackerTokenSource trackerTokenSource = null

            ) {
            // There is no member parameter, so every copy reuses this Transient keyword;
            // trackerTokenSource affects only TrackCopy.
            var result = SfEmit.Instance.CreateTransientTableScope(
                Transient	);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Runs the keyword through the replacer context and emits a new node from the result.
            return SfEmit.Instance.CreateTransientTableScope(
                ctx.Apply(this.Transient		));
        }
        #endregion Copy

        #region LanguageServices
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => SfLanguageServices.Instance;
        #endregion // LanguageServices

        #region Serializer
        /// <summary>
        /// Exported as ISerializerDelegate for MEF discovery; Key ties it to this node type in a
        /// stream.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfTransientTableScope>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(SfTransientTableScope node, SerializerContext ctx)
            {
                ctx.Write(node.Transient);
            }
            protected override SfTransientTableScope CreateObject(SerializerContext ctx)
            {
                // Reads the one value written by WriteChildren and casts it to SfKeyword; null is
                // stored unvalidated.
                return new SfTransientTableScope(((SfKeyword)ctx.Read()), 0);
            }
        }

        const long uniqueKey = 639276724022836658;
        #endregion // Serializer

        #region Const
        public const string NodeName = "TransientTableScope";
        #endregion // Const

        #region Builder
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SfTransientTableScope>
        {
            /// <summary>
            /// Has no member fields, so the only state it carries is the origin and the comments
            /// held by the base builder.
            /// </summary>
            public Builder(SfTransientTableScope origin = null)
                : base(origin){}
            public override int TypeId => SfConstants.TransientTableScope;
            [ExcludeFromCodeCoverage]
            protected override SfTransientTableScope BuildImpl()
            {
                if (this.Origin is not null)
                {
                    // With an origin, the result is a tracked copy carrying the origin's keyword.
                    return this.Origin.Copy(CopyTrackerToken);
                }
                else
                {
                    // Only Comments are passed, so the builder never sets the keyword itself. An
                    // ArgumentNullException is translated by GetMissingMemberException into the
                    // builder's missing-member error.
                    try { return SfEmit.Instance.TransientTableScope(this.Comments); }
                    catch (ArgumentNullException exception) { throw GetMissingMemberException(exception); }
                }
            }
        }
        #endregion // Builder
    }
}
