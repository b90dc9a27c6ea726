using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.RS.Sql.Ast
{
    /// <summary>
    /// Represents '[EXPLAIN|IGNORE] { RLS }' from grammar.
    /// </summary>
    public class RSRLSPrivilege : RSCompound, ISqlPrivilegesBody
    {
        /// <summary>
        /// Represents 'ExplainOrIgnore' member from grammar.
        /// </summary>
        public readonly RSExplainOrIgnoreKeyword ExplainOrIgnore;
        /// <summary>
        /// Represents 'Rls' member from grammar.
        /// </summary>
        public readonly RSKeyword Rls;

        /// <summary>
        /// Initializes a new instance of the <see cref="RSRLSPrivilege"/> class.
        /// </summary>
        /// <param name="explainOrIgnore">The <see cref="RSExplainOrIgnoreKeyword"/> for ExplainOrIgnore member of the object being constructed.</param>
        /// <param name="rls">The <see cref="RSKeyword"/> for Rls member of the object being constructed.</param>
        [ExcludeFromCodeCoverage]
        internal RSRLSPrivilege(RSExplainOrIgnoreKeyword explainOrIgnore, RSKeyword rls)
            : this(
                  MemberValidation(explainOrIgnore, rls) ? explainOrIgnore : null,
                  rls,
                  0) { }

        /// <summary>
        /// Validates null members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(RSExplainOrIgnoreKeyword explainOrIgnore, RSKeyword rls)
        {
            // Both members are required, and ExplainOrIgnore is checked first, so when both are
            // null the exception names ExplainOrIgnore.
            var paramName = explainOrIgnore == null ? nameof(ExplainOrIgnore) : rls == null ? nameof(Rls) : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, $"{nameof(RSRLSPrivilege)} must not contain null members.");
            }
            // Returning true lets the check sit inside the constructor chain, ahead of the ":
            // this(...)" call, so it runs before any base constructor.
            return true;
        }

        /// <summary>
        /// The unused int parameter only tells this constructor apart from the public one; it skips
        /// validation, so it is used where members are already known, such as deserialization.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSRLSPrivilege(RSExplainOrIgnoreKeyword explainOrIgnore, RSKeyword rls, int __filler)
            : base(0)
        {
            ExplainOrIgnore = explainOrIgnore;
            Rls = rls;
        }

        /// <summary>
        /// Validates both members first and then keeps the given source location, unlike the
        /// overload that passes 0 to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSRLSPrivilege(RSExplainOrIgnoreKeyword explainOrIgnore, RSKeyword rls, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(explainOrIgnore, rls) ? explainOrIgnore : null, rls)
        { }

        /// <summary>
        /// Passing false marks the node as not an error; the error constructors below leave both
        /// members unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSRLSPrivilege(ref LocationInfo locationInfo, RSExplainOrIgnoreKeyword explainOrIgnore, RSKeyword rls)
            : base(ref locationInfo, false)
        {
            ExplainOrIgnore = explainOrIgnore;
            Rls = rls;
        }

        [ExcludeFromCodeCoverage]
        protected RSRLSPrivilege(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Builds a node from raw token or trivia text and leaves both members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSRLSPrivilege(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Error node with a location only; both members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSRLSPrivilege(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected RSRLSPrivilege(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.RLSPrivilege; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order follows the grammar order (0 is ExplainOrIgnore, 1 is Rls) and must agree
            // with SlotCount and with the order the serializer writes.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.ExplainOrIgnore);
                case 1:
                    return slot.Fill(this.Rls);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// The factory for <see cref="RSRLSPrivilege"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<RSRLSPrivilege, Builder> Factory
        {
            // Lazily created with no lock, so concurrent first calls may each build a NodeFactory;
            // either one does the same work.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSRLSPrivilege, Builder>
        {
            /// <summary>
            /// Creates a representation of an error.
            /// </summary>
            protected override RSRLSPrivilege CreateErrorNode(ref LocationInfo location)
            {
                return new RSRLSPrivilege(ref location);
            }

            /// <summary>
            /// Creates a representation of a token or trivia.
            /// </summary>
            protected override RSRLSPrivilege CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSRLSPrivilege(text);
            }

            /// <summary>
            /// Creates a builder given a specific origin.
            /// </summary>
            /// <param name="node">The origin for the new builder.</param>
            public override Builder CreateBuilder(RSRLSPrivilege node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Represents the builder for <see cref="RSRLSPrivilege"/>.
        /// </summary>
        /// <remarks>
        /// This class is similar to the node class but members are node
        /// builders and allow modifyng the data structure.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSRLSPrivilege>
        {
            /// <summary>
            /// Only ExplainOrIgnore can be edited here; Rls always comes from the origin when
            /// copying.
            /// </summary>
            private RSExplainOrIgnoreKeyword explainOrIgnore;

            /// <summary>
            /// Initializes the builder using an existing node as origin.
            /// </summary>
            public Builder(RSRLSPrivilege origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.explainOrIgnore = origin.ExplainOrIgnore;
                }
            }

            /// <summary>
            /// Returns an unique identificator for <see cref="RSRLSPrivilege"/>.
            /// </summary>
            public override int TypeId { get { return RSConstants.RLSPrivilege; } }

            /// <summary>
            /// Gets or sets the value for <see cref="RSRLSPrivilege.ExplainOrIgnore"/> member.
            /// </summary>
            /// <exception cref="ArgumentNullException">
            /// <paramref name="value"/> is null then this builder has no origin.
            /// </exception>
            public RSExplainOrIgnoreKeyword ExplainOrIgnore
            {
                get { return explainOrIgnore; }
                set
                {
                    // With an origin, a null value is allowed and means "keep the origin's
                    // member", because Copy treats null as "no substitute".
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", $"{nameof(ExplainOrIgnore)} value can't be null.");
                    }
                    explainOrIgnore = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, builds through Copy so Rls and copy tracking carry over; without
            /// one, the emitter builds the node from ExplainOrIgnore and comments alone.
            /// </summary>
            protected override RSRLSPrivilege BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(explainOrIgnore
                                       , CopyTrackerToken
                                      );
                }
                // A null member at build time turns into an exception that names the missing
                // builder member.
                try { return RSEmit.Instance.RLSPrivilege(explainOrIgnore, Comments); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }

        public new const string NodeName = "RLSPrivilege";

        /// <summary>
        /// Serialization key for this node type; changing it breaks reading data written with the
        /// old key.
        /// </summary>
        private const long uniqueKey = 639276723832912643L;

        private static NodeFactory factory;

        /// <summary>
        /// Returns a copy of the specified node replacing some properties.
        /// </summary>
        /// <param name="explainOrIgnore">Optional substitute for this.ExplainOrIgnore.</param>
        /// <param name="trackerTokenSource">Optional.</param>
        [ExcludeFromCodeCoverage]
        public RSRLSPrivilege Copy(
              RSExplainOrIgnoreKeyword explainOrIgnore = null
            , ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            // A null argument keeps the current ExplainOrIgnore, so Copy cannot be used to clear
            // that member.
            var result =
                RSEmit.Instance.CreateRLSPrivilege(explainOrIgnore == null ? ExplainOrIgnore : explainOrIgnore, Rls);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child goes through the replacer, so a rewrite of either keyword gives a new
            // node.
            return RSEmit.Instance.CreateRLSPrivilege(
                ctx.Apply<RSExplainOrIgnoreKeyword>(ExplainOrIgnore),
                ctx.Apply<RSKeyword>(Rls)
            );
        }

        /// <summary>
        /// The serializer class for <see cref="RSRLSPrivilege"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSRLSPrivilege>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(RSRLSPrivilege node, SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject: ExplainOrIgnore, then
                // Rls.
                ctx.Write<RSExplainOrIgnoreKeyword>(node.ExplainOrIgnore);
                ctx.Write<RSKeyword>(node.Rls);
            }

            protected override RSRLSPrivilege CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor so reading skips null validation.
                return new RSRLSPrivilege(
                    (RSExplainOrIgnoreKeyword)ctx.Read(),
                    (RSKeyword)ctx.Read(),
                    0);
            }
        }
    }
}
