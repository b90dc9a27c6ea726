using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

#nullable enable

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// Represents a node of type <c>VariadicParameterMode</c> in the AST for the Pg language.
    /// </summary>
    public class PgVariadicParameterMode : SqlBaseParameterMode
    {
        /// <summary>
        /// Reports the variadic kind so callers can branch on the mode without a type test against
        /// this class.
        /// </summary>
        public override ParameterModeKind Mode => ParameterModeKind.Variadic;
        /// <summary>
        /// Node that represents the rule <c>"VARIADIC"</c> in the grammar file.
        /// </summary>
        public readonly PgKeyword Variadic;
        /// <summary>
        /// The name of this node as it appears in the right hand side of a non-terminal definition in the .mar file.
        /// </summary>
        public new const string NodeName = "VariadicParameterMode";
        /// <summary>
        /// Reading this field in every constructor forces the static constructor to run first, so
        /// the Pg language services are initialized before any node of this type exists.
        /// </summary>
        private static readonly Nil InitToken;
        static PgVariadicParameterMode()
        {
            // Touching the shared token ties this type's static setup to the Pg language services'
            // own static initialization.
            InitToken = PgLanguageServices.InitToken;
        }
        /// <summary>
        /// Initializes a new instance of the <c>PgVariadicParameterMode</c> class.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// Thrown when any of the parameters is <see langword="null"/>.
        /// </exception>
        [ExcludeFromCodeCoverage]
        internal PgVariadicParameterMode(PgKeyword variadic) : this(MemberValidation(variadic) ? variadic : null!, 0) {}
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgKeyword variadic)
        {
            // Only one member exists, so the reported argument name is always Variadic when
            // validation fails.
            var nullArgument = variadic is null ? nameof(Variadic) : null;
            if (nullArgument is not null)
            {
                throw new ArgumentNullException(nullArgument, "PgVariadicParameterMode must not contain null members.");
            }
            // Returning true lets the call sit inside a constructor initializer as a conditional,
            // so validation runs before the chained constructor.
            return true;
        }
        /// <summary>
        /// Initializes a new instance of the <c>PgVariadicParameterMode</c> class.
        /// </summary>
        /// <param name="__filler">
        /// Unused parameter, added to prevent infinite recursion due to argument promotion on overload resolution.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected PgVariadicParameterMode(PgKeyword variadic, int __filler) : base(0)
        {
            // A discarded read whose only job is to guarantee the static initializer has run.
            _ = InitToken;
            Variadic = variadic;
        }

        /// <summary>
        /// Initializes a new instance of the <c>PgVariadicParameterMode</c> class.
        /// </summary>
        /// <param name="locationInfo">
        /// The AST location for the spanning of this node.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal PgVariadicParameterMode(PgKeyword variadic, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(variadic) ? variadic : null!) {}

        /// <summary>
        /// Initializes a new instance of the <c>PgVariadicParameterMode</c> class.
        /// </summary>
        /// <param name="locationInfo">
        /// The AST location for the spanning of this node.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected PgVariadicParameterMode(ref LocationInfo locationInfo, PgKeyword variadic) : base(ref locationInfo, isError: false)
        {
            _ = InitToken;
            Variadic = variadic;
        }

        /// <summary>
        /// Initializes a new instance of the <c>PgVariadicParameterMode</c> class.
        /// </summary>
        /// <param name="locationInfo">
        /// The AST location for the spanning of this node.
        /// </param>
        /// <param name="isError">
        /// Unused parameter, added to prevent infinite recursion due to argument promotion on overload resolution.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected PgVariadicParameterMode(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Initializes a new instance of the <c>VariadicParameterMode</c> class.
        /// </summary>
        /// <param name="text">
        /// The text represented by this node.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected internal PgVariadicParameterMode(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Creates an instance of the <c>VariadicParameterMode</c> class for a <c>VariadicParameterMode</c> 
        /// node with invalid input that was otherwise parsed successfully.
        /// </summary>
        /// <param name="locationInfo">
        /// The AST location for the spanning of this node.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected internal PgVariadicParameterMode(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Initializes a new instance of the <c>VariadicParameterMode</c> class.
        /// </summary>
        /// <param name="node">
        /// The node immediately preceding this one on the parse tree.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected PgVariadicParameterMode(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Type id used to tell node kinds apart; it must match the TypeId the builder reports.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType =>
            PgConstants.VariadicParameterMode;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the only slot; any other index throws, in line with SlotCount being 1.
            if (index == 0)
            {
                return slot.Fill(Variadic);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgVariadicParameterMode, Builder>
        {
            /// <summary>
            /// Error nodes carry no keyword, so Variadic stays null on them.
            /// </summary>
            protected override PgVariadicParameterMode CreateErrorNode(ref LocationInfo location)
            {
                return new PgVariadicParameterMode(ref location);
            }
            protected override PgVariadicParameterMode CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgVariadicParameterMode(text);
            }
            public override Builder CreateBuilder(PgVariadicParameterMode node)
            {
                return new Builder(node);
            }
        }
        private static NodeFactory? factory;
        [ExcludeFromCodeCoverage]
        public static Factory<PgVariadicParameterMode, Builder> Factory =>
            factory ?? (factory = new NodeFactory());
        [ExcludeFromCodeCoverage]
        public PgVariadicParameterMode Copy(ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // Reuses the same keyword instance rather than copying it, then records the copy so
            // trackers can map it back to this node.
            var duplicate = PgEmit.Instance.CreateVariadicParameterMode(Variadic);
            base.TrackCopy(duplicate, trackerTokenSource);
            return duplicate;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node through the emitter with the replaced keyword, so a rewrite yields
            // a new node and leaves this one untouched.
            return PgEmit.Instance.CreateVariadicParameterMode(
                ctx.Apply(Variadic));
        }
        private const long uniqueKey = 639276723732152901L; // Hash code for ::Miberia.Pg.Sql.Ast.PgVariadicParameterMode::NodeName
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgVariadicParameterMode>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(PgVariadicParameterMode node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject.
                ctx.Write(node.Variadic);
            }
            protected override PgVariadicParameterMode CreateObject(SerializerContext ctx)
            {
                // Calls the protected constructor with the filler directly, so a deserialized null
                // keyword is not rejected by MemberValidation.
                return new PgVariadicParameterMode(
                    (PgKeyword)ctx.Read()!,
                    0);
            }
        }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services =>
            PgLanguageServices.Instance;
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgVariadicParameterMode>
        {
            public override int TypeId => PgConstants.VariadicParameterMode;
            protected override PgVariadicParameterMode BuildImpl()
            {
                // A builder started from an existing node just copies it; only a fresh builder
                // asks the emitter to produce the keyword.
                if (Origin is not null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return PgEmit.Instance.VariadicParameterMode(Comments);
                }
                catch (ArgumentNullException ane)
                {
                    // Turns the emitter's null-argument failure into an error that names the
                    // missing member.
                    throw GetMissingMemberException(ane);
                }
            }
            public Builder(PgVariadicParameterMode? origin = default) : base(origin)
            {
            }
        }
    }
}
