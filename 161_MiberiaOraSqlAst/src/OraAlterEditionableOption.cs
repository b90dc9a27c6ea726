/*
 * Holds the single required non-editionable keyword of an ALTER statement option as an immutable
 * syntax-tree node. The internal constructors reject a null keyword, while the protected and
 * error-node constructors skip that check. The keyword is the only slot and the only serialized
 * child, and Copy and Replace rebuild the node through OraEmit. The nested Builder keeps one
 * mutable keyword and builds either a copy of its origin or a new node through OraEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class OraAlterEditionableOption : SqlCompound, ISqlAlterStatementAction
    {
        /// <summary>
        /// Required; MemberValidation rejects null in both internal constructors.
        /// </summary>
        public readonly OraNonEditionableKeyword NonEditionable;
        public const string NodeName = "AlterEditionableOption";
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Serializer.Key returns this value to identify the node type, so it has to stay distinct
        /// from other node types' keys and the same between writing and reading.
        /// </summary>
        private const long uniqueKey = 639276723778299519L;

        /// <summary>
        /// Reading OraLanguageServices.InitToken makes that type's static initialization happen
        /// before this node type is first used.
        /// </summary>
        static OraAlterEditionableOption()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation runs in the constructor initializer, so a null keyword throws before
        /// assignment; the 0 selects the unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterEditionableOption(OraNonEditionableKeyword nonEditionable)
            : this(MemberValidation(nonEditionable) ? nonEditionable : default, 0)
        {
        }

        /// <summary>
        /// Returns true only so it can be used inside a conditional expression; a null keyword
        /// throws ArgumentNullException naming NonEditionable.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraNonEditionableKeyword nonEditionable)
        {
            var errorMsg =
                nonEditionable is null ? nameof(NonEditionable) :
                null;
            if (errorMsg is not null)
                throw new ArgumentNullException(errorMsg, "OraAlterEditionableOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked overload; the int parameter exists only to differ from the validating
        /// constructor, and the serializer uses it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterEditionableOption(OraNonEditionableKeyword nonEditionable, int __filler) : base(0)
        {
            _ = InitToken;
            this.NonEditionable = nonEditionable;
        }

        [ExcludeFromCodeCoverage]
        internal OraAlterEditionableOption(OraNonEditionableKeyword nonEditionable, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(nonEditionable) ? nonEditionable : default)
        {
        }

        /// <summary>
        /// Records the source location and marks the node as not an error; it does no null check of
        /// its own.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterEditionableOption(ref LocationInfo locationInfo, OraNonEditionableKeyword nonEditionable) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.NonEditionable = nonEditionable;
        }

        /// <summary>
        /// Lets derived types choose whether a node built only from a location counts as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterEditionableOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from raw atoms when the keyword couldn't be parsed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAlterEditionableOption(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node with a location and no keyword, as NodeFactory.CreateErrorNode creates it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAlterEditionableOption(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
#pragma warning disable 0628
        protected OraAlterEditionableOption(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }
#pragma warning restore 0628

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.AlterEditionableOption;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0 is valid, matching SlotCount of 1; any other index throws
            // ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(NonEditionable);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        /// <summary>
        /// Created on first access and then cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraAlterEditionableOption, Builder> Factory =>
            factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument, the default, keeps this node's keyword, so Copy() yields a new node
        /// with the same keyword. The copy is registered with TrackCopy before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAlterEditionableOption Copy(OraNonEditionableKeyword? nonEditionable = default, ICopyTrackerTokenSource? trackerTokenSource = default)
        {
            var newNode = OraEmit.Instance.CreateAlterEditionableOption(((object)nonEditionable is null ? this.NonEditionable : nonEditionable));
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes the keyword through the replacer context and builds a new node from the
            // result.
            return OraEmit.Instance.CreateAlterEditionableOption(ctx.Apply(this.NonEditionable));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAlterEditionableOption, Builder>
        {
            protected override OraAlterEditionableOption CreateErrorNode(ref LocationInfo location) =>
                new OraAlterEditionableOption(ref location);

            protected override OraAlterEditionableOption CreateErrorNode(Sequence<PlainAtom> text) =>
                new OraAlterEditionableOption(text);

            public override Builder CreateBuilder(OraAlterEditionableOption node) =>
                new OraAlterEditionableOption.Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAlterEditionableOption>
        {
            public override long Key => OraAlterEditionableOption.uniqueKey;
            protected override void WriteChildren(OraAlterEditionableOption node, SerializerContext ctx)
            {
                ctx.Write(node.NonEditionable);
            }

            /// <summary>
            /// Reads back the single child written by WriteChildren; the filler constructor means
            /// no null check is done here.
            /// </summary>
            protected override OraAlterEditionableOption CreateObject(SerializerContext ctx) =>
                new OraAlterEditionableOption((OraNonEditionableKeyword)ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAlterEditionableOption>
        {
            private OraNonEditionableKeyword nonEditionable;

            /// <summary>
            /// Without an origin, the keyword starts as null and has to be set before building.
            /// </summary>
            public Builder(OraAlterEditionableOption origin = default) : base(origin)
            {
                if (origin is not null)
                {
                    this.nonEditionable = origin.NonEditionable;
                }
            }
            public override int TypeId => OraConstants.AlterEditionableOption;

            public OraNonEditionableKeyword NonEditionable
            {
                get => this.nonEditionable;
                set
                {
                    // Null is refused only for a builder without an origin. With an origin,
                    // BuildImpl passes the value to Copy, where null means keeping the origin's
                    // keyword.
                    if (this.Origin is null && value is null) throw new ArgumentNullException(nameof(value), "NonEditionable value can't be null.");
                    this.nonEditionable = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, the node is rebuilt through Copy. Otherwise OraEmit creates it, and
            /// GetMissingMemberException turns an ArgumentNullException from an unset keyword into
            /// a missing-member error.
            /// </summary>
            protected override OraAlterEditionableOption BuildImpl()
            {
                if (this.Origin is not null)
                    return this.Origin.Copy(this.nonEditionable, this.CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.AlterEditionableOption(this.nonEditionable);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
