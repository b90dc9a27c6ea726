using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// Represents a Db2DefinitionOnly AST node.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1295:OverrideValueTypeEqualsOnFieldTypesThatDontOverrideEquals", Justification = "Explicitly overriden by the programmer")]
    [SuppressMessage("Microsoft.Maintainability", "CA1204:WarnOnTypesThatDontOverrideOpEquals", Justification = "Explicitly overriden by the programmer")]
    [SuppressMessage("Microsoft.Maintainability", "CA1097:OverrideGetHashCode", Justification = "Explicitly overriden by the programmer")]
    [SuppressMessage("Microsoft.Usage", "CA2218:OverrideGetHashCodeOnOverridingEquals", Justification = "Explicitly overriden by the programmer")]
    [SuppressMessage("Microsoft.Usage", "CA2231:OverrideOperatorEqualsOnOverridingValueTypeEquals", Justification = "Explicitly overriden by the programmer")]
    [SuppressMessage("Microsoft.Usage", "CA2226:OperatorsShouldHaveSymmetricalOverloads", Justification = "Explicitly overriden by the programmer")]
    [SuppressMessage("Microsoft.Design", "CA1066:ImplementIEquatableWhenOverridingObjectEquals", Justification = "Explicitly overriden by the programmer")]
    public partial class Db2DefinitionOnly : SqlDataFillingOption
    {
        #region Children

        /// <summary>
        /// Definition child node.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Definition;

        /// <summary>
        /// Only child node.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Only;

        #endregion

        #region Private fields and constants

        /// <summary>
        /// Name of this node type.
        /// </summary>
        public const string NodeName = "DefinitionOnly";

        /// <summary>
        /// Forces Db2LanguageServices' static initialization to run before any node of this type
        /// exists. Every constructor reads it for that reason.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;

        /// <summary>
        /// Serializer key for this node type. It must stay distinct from the other node keys and
        /// stay fixed for data already serialized with it.
        /// </summary>
        private const long uniqueKey = 639276723740222127L;

        /// <summary>
        /// Created lazily by the Factory getter, without a lock.
        /// </summary>
        private static NodeFactory factory;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Db2DefinitionOnly"/> class.
        /// </summary>
        /// <param name="definition">Definition child.</param>
        /// <param name="only">Only child.</param>
        /// <exception cref="System.ArgumentNullException">Any parameter is null</exception>
        [ExcludeFromCodeCoverage]
        internal Db2DefinitionOnly(Miberia.AnsiSql.AST.SqlKeyword definition, Miberia.AnsiSql.AST.SqlKeyword only)
            : this(MemberValidation(definition, only) ? definition : null, only, 0)
        {
        }

        /// <summary>
        /// Runs before the base constructor. It either throws or returns true, so definition always
        /// passes through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword definition, Miberia.AnsiSql.AST.SqlKeyword only)
        {
            // Only the first null member is named. If both are null, the message reports
            // "Definition".
            string message = definition == null ? "Definition" : only == null ? "Only" : null;
            if (message != null)
            {
                throw new System.ArgumentNullException(message, "Db2DefinitionOnly must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Skips null checks on the children. The serializer's CreateObject uses this path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2DefinitionOnly(Miberia.AnsiSql.AST.SqlKeyword definition, Miberia.AnsiSql.AST.SqlKeyword only, int __filler)
            : base(0)
        {
            // The read has no effect on its own. It exists only to make sure the static
            // constructor has run.
            var nop = InitToken;
            this.Definition = definition;
            this.Only = only;
        }

        /// <summary>
        /// To be used for the construction of synthesized (no location info nor comments) nodes.
        /// </summary>
        /// <param name="definition">Definition child.</param>
        /// <param name="only">Only child.</param>
        /// <param name="locationInfo">Location info associated with this node.</param>
        /// <exception cref="System.ArgumentNullException">Any parameter is null</exception>
        /// <exception cref="System.ArgumentException"><paramref name="locationInfo"/> is not synthesized</exception>
        [ExcludeFromCodeCoverage]
        internal Db2DefinitionOnly(Miberia.AnsiSql.AST.SqlKeyword definition, Miberia.AnsiSql.AST.SqlKeyword only, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(definition, only) ? definition : null, only)
        {
        }

        /// <summary>
        /// Located, non-validating path. The false argument marks the node as not being an error
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2DefinitionOnly(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword definition, Miberia.AnsiSql.AST.SqlKeyword only)
            : base(ref locationInfo, false)
        {
            var nop = InitToken;
            this.Definition = definition;
            this.Only = only;
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="Db2DefinitionOnly"/> class, preserving only location information.
        /// </summary>
        /// <param name="locationInfo">Location information to be preserved.</param>
        /// <param name="isError">True if this will be an error node, false otherwise.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="locationInfo"/> is null</exception>
        /// <exception cref="System.ArgumentException"><paramref name="locationInfo"/> is synthesized</exception>
        [ExcludeFromCodeCoverage]
        protected Db2DefinitionOnly(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            var nop = InitToken;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Db2DefinitionOnly"/> class, preserving only location information.
        /// Useful for syntax error tolerance.
        /// </summary>
        /// <param name="text">Recovered text in the place the node would have been created.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="text"/> is null</exception>
        [ExcludeFromCodeCoverage]
        protected internal Db2DefinitionOnly(Zenletia.Common.AST.Sequence<PlainAtom> text)
            : base(text)
        {
            var nop = InitToken;
        }

        /// <summary>
        /// Error node with location info. Definition and Only stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2DefinitionOnly(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            var nop = InitToken;
        }

        /// <summary>
        /// Wraps a plain atom. Both children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2DefinitionOnly(PlainAtom node)
            : base(node)
        {
            var nop = InitToken;
        }

        /// <summary>
        /// Copies the language services' token into a static field, which triggers that class's
        /// static initialization first.
        /// </summary>
        static Db2DefinitionOnly()
        {
            InitToken = Db2LanguageServices.InitToken;
        }

        #endregion

        /// <summary>
        /// AST type of this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // Must equal the Builder's TypeId.
                return Db2Constants.DefinitionOnly;
            }
        }

        /// <summary>
        /// Returns requested child node.
        /// </summary>
        /// <param name="index">Node child index.</param>
        /// <param name="slot">Holder for the resulting node.</param>
        /// <returns>Node array index.</returns>
        /// <exception cref="System.ArgumentException"><paramref name="index"/> is out of bounds</exception>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is Definition and index 1 is Only. This order must match SlotCount,
            // WriteChildren and the Emit argument order.
            if (index == 0)
            {
                return slot.Fill(Definition);
            }

            if (index == 1)
            {
                return slot.Fill(Only);
            }

            // Reached for every other index, including negative ones.
            throw new System.ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Number of children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Factory to use when building something that may include Db2DefinitionOnly nodes. 
        /// Depending on the use made, may or may not include location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2DefinitionOnly, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Create a copy of this node.
        /// </summary>
	    /// <param name="trackerTokenSource">Object that should be used to perform copy tracking.</param>
        /// <returns>New node that is equal to this node.</returns>
        [ExcludeFromCodeCoverage]
        public Db2DefinitionOnly Copy(ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            // The new node shares this node's child instances. Copying an error node whose
            // children are null may throw on the validating path.
            Db2DefinitionOnly newNode = Db2Emit.Instance.CreateDefinitionOnly(Definition, Only);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        /// <summary>
        /// Construct a copy of this node with any inner nodes replaced according to the given context.
        /// </summary>
        /// <param name="ctx">Context that defines how to replace inner nodes.</param>
        /// <returns>New instance of this node with possibly new inner nodes.</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Children are replaced in slot order, Definition first.
            return Db2Emit.Instance.CreateDefinitionOnly(ctx.Apply(Definition), ctx.Apply(Only));
        }

        /// <summary>
        /// Unlike many sibling nodes, this type reports Db2LanguageServices directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get { return Db2LanguageServices.Instance; }
        }
    }

    // Inner NodeFactory.
    public partial class Db2DefinitionOnly
    {
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2DefinitionOnly, Db2DefinitionOnly.Builder>
        {
            protected override Db2DefinitionOnly CreateErrorNode(ref LocationInfo location)
            {
                return new Db2DefinitionOnly(ref location);
            }

            protected override Db2DefinitionOnly CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2DefinitionOnly(text);
            }

            public override Builder CreateBuilder(Db2DefinitionOnly node)
            {
                return new Db2DefinitionOnly.Builder(node);
            }
        }
    }

    // Inner Serializer.
    public partial class Db2DefinitionOnly
    {
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2DefinitionOnly>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order must match the reads in CreateObject. Both children are SqlKeyword,
            /// so a mismatch would go undetected.
            /// </summary>
            protected override void WriteChildren(Db2DefinitionOnly node, SerializerContext ctx)
            {
                ctx.Write(node.Definition);
                ctx.Write(node.Only);
            }

            protected override Db2DefinitionOnly CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the reads come back as Definition and
                // then Only.
                return new Db2DefinitionOnly((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
            }
        }
    }

    // Inner Builder.
    public partial class Db2DefinitionOnly
    {
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2DefinitionOnly>
        {
            public Builder(Db2DefinitionOnly origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return Db2Constants.DefinitionOnly; }
            }

            /// <summary>
            /// An origin is copied unchanged, because this builder exposes no settable members.
            /// </summary>
            protected override Db2DefinitionOnly BuildImpl()
            {
                //Preserve the untouched original node
                if (this.Origin != null)
                {
                    return this.Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    return Db2Emit.Instance.DefinitionOnly(Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Turns a null-argument failure from Emit into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

}
