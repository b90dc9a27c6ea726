using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Netezza.Sql.Ast
{
    /// <summary>
    /// NzStat AST node.
    /// </summary>
    public class NzStat :
        Miberia.Pg.Sql.Ast.PgStat,
        INzAst
    {
        // This is nil. It's used to flag that the LanguageServices have been
        // initialized.
        private static readonly Nil InitToken;

        #region AST

        // Node type name.
        public new const string NodeName = "Stat";

        /// <summary>
        /// Creates a new <see cref="NzStat" /> node with the provided elements.
        /// No references existing in the content argument will be updated to
        /// point to the new node returned by this method. If this behavior is
        /// required use the <see cref="NzStat.Copy" /> method.
        /// </summary>
        ///
        [ExcludeFromCodeCoverage]
        internal NzStat(Miberia.AnsiSql.AST.ISqlStatement stat, Option<Miberia.AnsiSql.AST.SqlPunctuator> semicolon)
            : this(MemberValidation(stat) ? stat : default, semicolon, 0)
        {
        }

        // Throws an ArgumentNullException when any non-optional member is null.
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.ISqlStatement stat)
        {
            // Null stat throws with NodeName as the parameter name; returning true lets the check
            // run inside the constructor initializer before base construction.
            string missingMember = stat == null ? NodeName : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "NzStat must not contain null members.");
            }
            return true;
        }

        // Type constructors

        // Constructor for initializing node members
        // The __filler parameter is used to avoid signature clashing with the
        // auto-generated AST constructor.
        [ExcludeFromCodeCoverage]
        protected NzStat(Miberia.AnsiSql.AST.ISqlStatement stat, Option<Miberia.AnsiSql.AST.SqlPunctuator> semicolon, int __filler)
            : base(stat, semicolon, 0)
        {
            // Reading InitToken forces the static constructor to run, so NzLanguageServices is
            // initialized before any instance exists.
            var initializerHook = InitToken;
        }

        /// <summary>
        /// Creates a new <see cref="NzStat" /> node with the provided elements.
        /// No references existing in the content argument will be updated to
        /// point to the new node returned by this method. If this behavior is
        /// required use the <see cref="NzStat.Copy" /> method.
        /// </summary>
        ///
        [ExcludeFromCodeCoverage]
        internal NzStat(Miberia.AnsiSql.AST.ISqlStatement stat, Option<Miberia.AnsiSql.AST.SqlPunctuator> semicolon, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(stat) ? stat : default, semicolon)
        {
        }

        // Constructor for initializing node members, including proper location info.
        [ExcludeFromCodeCoverage]
        protected NzStat(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.ISqlStatement stat, Option<Miberia.AnsiSql.AST.SqlPunctuator> semicolon)
            : base(ref locationInfo, stat, semicolon)
        {
            // Touches InitToken so the static constructor has run before any node built with
            // location info is used.
            var initializerHook = InitToken;
        }

        // Constructor for initializing an error node.
        [ExcludeFromCodeCoverage]
        protected NzStat(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            // Touches InitToken so the static constructor has run before any error node is used.
            var initializerHook = InitToken;
        }

        // Constructors for creating NzStat error subtrees.

        [ExcludeFromCodeCoverage]
        protected internal NzStat(Sequence<PlainAtom> text)
            : base(text)
        {
            // Touches InitToken so the static constructor has run before any token-backed error
            // node is used.
            var initializerHook = InitToken;
        }

        /// <summary>
        /// Builds an error node at the given location; passing true to the base marks it as an
        /// error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal NzStat(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            // Touches InitToken so the static constructor has run before any location-only error
            // node is used.
            var initializerHook = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected NzStat(PlainAtom node)
            : base(node)
        {
            // Touches InitToken so the static constructor has run before any single-atom node is
            // used.
            var initializerHook = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // Untagged kind id, 13; NzTaggedConstants.Stat holds the tagged form.
                return NzConstants.Stat;
            }
        }

        // Fills the specified AST slot with the location of the child node at
        // the specified index.
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is fixed: 0 is Stat and 1 is Semicolon. It must agree with SlotCount and
            // the serializer's write order.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Stat);
                case 1:
                    // An empty semicolon option still occupies slot 1; Fill decides what the empty
                    // slot holds.
                    return ((Option<Miberia.AnsiSql.AST.SqlPunctuator>)this.Semicolon).Fill(ref slot);
                default:
                    // Valid indexes are 0 and 1 only, matching SlotCount.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must stay equal to the number of cases handled in GetSlot.
                return 2;
            }
        }

        // Define the factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<NzStat, Builder>
        {
            // Creates an error node at the specified location.
            protected override NzStat CreateErrorNode(ref LocationInfo location)
            {
                // Location-only error node with neither a statement nor a semicolon.
                return new NzStat(ref location);
            }

            // Creates an error node holding the specified tokens.
            protected override NzStat CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new NzStat(text);
            }

            // Creates a builder that can re-use the specified node.
            public override Builder CreateBuilder(NzStat node)
            {
                // The builder starts from this node's values and reuses it as Origin when built.
                return new Builder(node);
            }
        }

        // A factory that creates NzStat instances.
        [ExcludeFromCodeCoverage]
        public static Factory<NzStat, Builder> Factory
        {
            get
            {
                // Created lazily without a lock; concurrent first reads may each create a factory,
                // and the last assignment stays.
                return factory ?? (factory = new NodeFactory());
            }
        }

        // The factory field. It's created the first time the Factory property
        // is accessed.
        static NodeFactory factory;

        // This is unique per type (different class):
        private const long uniqueKey = 639276723820777815L;

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so the serialization infrastructure can
        /// find it; Key tells it apart from the serializers of other node types.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<NzStat>
        {
            // Provides an unique key to identify the sub-serializer
            public override long Key { get { return uniqueKey; } }

            // Writes node's children into the specified context.
            protected override void WriteChildren(NzStat node, SerializerContext ctx)
            {
                // Write order is Stat, then Semicolon; CreateObject reads in the same order, so
                // both must change together.
                ctx.Write(node.Stat);
                node.Semicolon.Serialize(ctx);
            }

            // Creates a new empty node of this type.
            // The returned object must be fully initialized but its children can be null.
            // The children will be filled later when DeserializeChildren() is called.
            protected override NzStat CreateObject(SerializerContext ctx)
            {
                // Uses the protected constructor, which skips MemberValidation, so a null Stat
                // read back is accepted here.
                return new NzStat(
                    (Miberia.AnsiSql.AST.ISqlStatement)ctx.Read(),
                    Option<Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx),
                    0
                    );
            }
        }

        #endregion AST

        #region AST builder

        /// <summary>
        /// Represents a <see cref="NzStat" /> builder.
        /// </summary>
        ///
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<NzStat>
        {
            /// <summary>
            /// Creates a new <see cref="NzStat.Builder" /> instance with values from the specified <see cref="NzStat" /> instance.
            /// </summary>
            ///
            public Builder(NzStat origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // The origin's statement becomes the starting value of the child member.
                    stat.Value = origin.Stat;

                    // Only a present semicolon is recorded, as true. Absence leaves null, which
                    // BuildImpl and Copy read as "keep the origin's semicolon".
                    if (origin.Semicolon.HasValue)
                    {
                        semicolon = origin.Semicolon.HasValue;
                    }
                }
            }
            /// <summary>
            /// Gets an integer value that identifies the type of node this instance can build.
            /// </summary>
            ///
            public override int TypeId
            {
                get
                {
                    return NzConstants.Stat;
                }
            }

            // Stat
            Member<Miberia.AnsiSql.AST.ISqlStatement> stat;

            /// <summary>
            /// Gets or sets the node building the AST.
            /// </summary>
            ///
            public Miberia.AnsiSql.AST.ISqlStatement Stat
            {
                get
                {
                    return stat.Value;
                }
                set
                {
                    // Null is rejected at once rather than at build time.
                    stat.SetValue(value ?? throw new ArgumentNullException("value", "Stat value can't be null."), this);
                }
            }

            /// <summary>
            /// This method returns a child builder whose node will be assigned to the Stat property.
            /// </summary>
            public TBuilder GetStatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                where TNode : class, Miberia.AnsiSql.AST.ISqlStatement
            {
                return GetBuilder(factory, ref this.stat);
            }

            /// <summary>
            /// Sets the specified builder as a child builder.
            /// Its resulting node will be assigned to the <see cref="Stat" /> property.
            /// </summary>
            public void SetStatBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, Miberia.AnsiSql.AST.ISqlStatement
            {
                stat.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy that can be used to access and manipulate the child node directly.
            /// </summary>
            public MemberProxy<Miberia.AnsiSql.AST.ISqlStatement> GetStatSlot()
            {
                // The proxy reaches the stat field by reference, so edits through it change this
                // builder's member directly.
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.ISqlStatement>(this, (Builder builder) => ref builder.stat);
            }

            // Semicolon
            Nullable<bool> semicolon;

            /// <summary>
            /// Gets or sets a value indicating whether this instance represents the Semicolon node.
            /// </summary>
            ///
            public Nullable<bool> Semicolon
            {
                get
                {
                    return semicolon;
                }
                set
                {
                    semicolon = value;
                    // Marks the builder changed so building produces a new node instead of
                    // returning the origin unchanged.
                    SetModified();
                }
            }

            // Creates the final node.
            protected override NzStat BuildImpl()
            {
                // With an origin, unset members fall back to the origin's values through Copy, and
                // the copy is tracked with this builder's token.
                if (Origin != null)
                {
                    return Origin.Copy(stat.GetValue(), semicolon, this.CopyTrackerToken);
                }

                // Without an origin, a missing Stat surfaces from NzEmit as ArgumentNullException.
                // It is turned into the builder's missing-member exception.
                try
                {
                    // Validate argument.
                    return NzEmit.Instance.Stat(stat.GetValue(), semicolon, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        #endregion AST builder

        // Returns a copy of this node replacing the specified child nodes.
        // No references outside of the given child node will be updated.
        // The copy includes the existing location information.
        [ExcludeFromCodeCoverage]
        public NzStat Copy(Miberia.AnsiSql.AST.ISqlStatement stat = null, Nullable<bool> semicolon = default(Nullable<bool>), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Semicolon: null keeps this node's value, true supplies a semicolon punctuator, and
            // false removes it. A null stat keeps the current one.
            var copy = NzEmit.Instance.CreateStat(stat ?? this.Stat, semicolon.HasValue ? (semicolon.Value ? (Option<Miberia.AnsiSql.AST.SqlPunctuator>)(Miberia.AnsiSql.AST.SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Semicolon : Option.Empty) : this.Semicolon);
            // Records the copy against the token source so references can be mapped from this node
            // to the copy.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through the replacer context, so replacements inside Stat and
            // Semicolon are carried into the new node.
            return NzEmit.Instance.CreateStat(
                ctx.Apply(this.Stat),
                ctx.Apply(this.Semicolon)
            );
        }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                // All Netezza nodes share the same language services singleton.
                return NzLanguageServices.Instance;
            }
        }


        // Static constructor.
        // Initializes this type with the correct node helper object and
        // language services.
        static NzStat()
        {
            // Runs once per type; reading NzLanguageServices.InitToken triggers the language
            // services' own initialization.
            InitToken = NzLanguageServices.InitToken;
        }
    }
}
