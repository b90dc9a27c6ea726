/*
 * Models a table option made of two keywords and a name as an immutable syntax-tree node with
 * three ordered children. Nodes come from the internal constructors, which reject null children,
 * from the factory's error constructors, or from deserialization, which restores children without
 * checks. Copy and Replace rebuild the node through BQEmit rather than mutating it. The nested
 * Builder lets only the name vary and either copies an origin node or emits a fresh one. The child
 * order With, Connection, Name is shared by the constructors, GetSlot, Replace and the serializer,
 * so all of them must change together.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;

namespace Miberia.BQ.Sql.Ast
{
    ///<summary>
    /// Instances of this type represent the <code>BQWithConnectionTableOption</code> language element.
    ///</summary>
    [GrammarElement("TABLE WITH CONNECTION", true, false)]
    [Category("DDL Content", true, false)]
    public class BQWithConnectionTableOption : SqlCompound, ISqlCreateTableOption
    {
        ///<summary>Gets a class factory to build instances of this type.</summary>
        [ExcludeFromCodeCoverage]
        public static Factory<BQWithConnectionTableOption, Builder> Factory
        {
            // The factory is created on the first read, and that same instance is returned on
            // every later read.
            get
            {
                if (factory == null)
                    factory = new NodeFactory();
                return factory;
            }
        }

        /// <summary>
        /// Create a copy of the node with a different subtree.
        /// </summary>
        /// <param name="name">The value to use in the new node, if specified; otherwise, this node's existing value.</param>
        /// <param name="trackerTokenSource">The optional <see cref="ICopyTrackerTokenSource"/> (otherwise, <see cref="ICopyTrackerTokenSource.Create"/>) used to track the copy.</param>
        /// <returns>The new node, with the values specified.</returns>
        [ExcludeFromCodeCoverage]
        public BQWithConnectionTableOption Copy(
            SqlName name = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // Only the name can be swapped: the With and Connection keywords are always taken from
            // this node, and a null name argument falls back to the current Name.
            var root = BQEmit.Instance.CreateWithConnectionTableOption(
                With,
                Connection,
                name ?? Name
            );
            // Registers the new root with the copy tracker before returning it, using the given
            // token source or a default one when none is passed.
            TrackCopy(root, trackerTokenSource);
            return root;
        }


        /// <summary>
        /// Create a new node with different child nodes.
        /// </summary>
        /// <param name="ctx">The depth-first replacement context.</param>
        /// <returns>The new subtree of the same type as this node, or this node for non-compounds or compounds with no changes.</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacement context in slot order, so a rewrite of
            // either keyword or of the name reaches the rebuilt node.
            return BQEmit.Instance.CreateWithConnectionTableOption(
                ctx.Apply(With),
                ctx.Apply(Connection),
                ctx.Apply(Name)
            );
        }

        ///<summary>Gets a <see cref="LanguageServices"/> instance for this node's language.</summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return BQLanguageServices.Instance; }
        }

        #region Definition

        /// <summary>
        /// Children in slot order; index 0, 1 and 2 in GetSlot and the serializer's write order
        /// follow this same sequence.
        /// </summary>
        public readonly SqlKeyword With;
        public readonly SqlKeyword Connection;
        public readonly SqlName Name;

        public const string NodeName = "WithConnectionTableOption";


        /// <summary>
        /// Every constructor reads this field. The read guarantees that the class's static
        /// initialization, including the read of BQLanguageServices.InitToken, has happened before
        /// any instance is filled.
        /// </summary>
        static readonly Nil InitToken = BQLanguageServices.InitToken;


        private static NodeFactory factory;

        /// <summary>
        /// Identifies this node type to the serializer through Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723730054189L;


        /// <summary>
        /// MemberValidation runs inside the chained argument list, so a null child throws before
        /// the base constructor runs. When validation passes it returns true, so the conditional
        /// always forwards with unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQWithConnectionTableOption(
            SqlKeyword with,
            SqlKeyword connection,
            SqlName name)
            : this(
                  MemberValidation(with, connection, name) ? with : null,
                  connection,
                  name,
                  0
            )
        { }


        #region Causes self-hosting bootstrap problem

        #pragma warning disable

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword with,
            SqlKeyword connection,
            SqlName name)
        {
            // Checks children in declaration order and reports only the first null: with a
            // non-null With and a null Connection and Name, the exception names Connection.
            var paramName = (object)with == null ? "With" : (object)connection == null ? "Connection" : (object)name == null ? "Name" : null;
            if (paramName != null)
                throw new ArgumentNullException(paramName, "BQWithConnectionTableOption must not contain null members.");
            return true;
        }

        #pragma warning restore

        #endregion // Causes self-hosting bootstrap problem


        /// <remarks>This __filler argument is required to prevent self-hosting bootstrap issue.</remarks>
        [ExcludeFromCodeCoverage]
        protected BQWithConnectionTableOption(
            SqlKeyword with,
            SqlKeyword connection,
            SqlName name,
            int __filler)
            : base(0)
        {

            _ = InitToken;

            this.With = with;
            this.Connection = connection;
            this.Name = name;
        }


        /// <summary>
        /// Applies the same validation as the plain internal constructor, but the node also
        /// receives its source location, passed by reference to the base as a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQWithConnectionTableOption(
            SqlKeyword with,
            SqlKeyword connection,
            SqlName name,
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(with, connection, name) ? with : null,
                connection,
                name
            )
        { }

        /// <summary>Constructs an instance for the '<c>BQWithConnectionTableOption</c>' grammar element.</summary>
        [ExcludeFromCodeCoverage]
        protected BQWithConnectionTableOption(
            ref LocationInfo locationInfo,
            SqlKeyword with,
            SqlKeyword connection,
            SqlName name)
            : base(ref locationInfo, false)
        {

            _ = InitToken;

            this.With = with;
            this.Connection = connection;
            this.Name = name;
        }


        /// <summary>Constructs an erred node for the '<c>BQWithConnectionTableOption</c>' grammar element.</summary>
        [ExcludeFromCodeCoverage]
        protected BQWithConnectionTableOption(
            ref LocationInfo locationInfo,
            bool isError)
            : base(ref locationInfo, isError)
        {

            // Error node with no children; the keyword and name fields stay null.
            _ = InitToken;
        }


        /// <summary>Constructs a plain (reduced to tokens) node for the '<c>BQWithConnectionTableOption</c>' grammar element.</summary>
        [ExcludeFromCodeCoverage]
        protected internal BQWithConnectionTableOption(
            Sequence<PlainAtom> text)
            : base(text)
        {

            // Children stay null here as well; the node carries only its token text through the
            // base.
            _ = InitToken;
        }


        /// <summary>Constructs an erred node for the '<c>BQWithConnectionTableOption</c>' grammar element.</summary>
        [ExcludeFromCodeCoverage]
        protected internal BQWithConnectionTableOption(
            ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {

            _ = InitToken;
        }


        /// <summary>Constructs an erred node for the '<c>BQWithConnectionTableOption</c>' grammar element.</summary>
        [ExcludeFromCodeCoverage]
        protected BQWithConnectionTableOption(
            PlainAtom node)
            : base(node)
        {

            _ = InitToken;
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return BQConstants.WithConnectionTableOption; }
        }


        /// <summary>
        /// Maps a child index to its value. Index 3 or above, or a negative index, throws
        /// ArgumentException, so SlotCount must stay 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(
            int index,
            ref Slot slot
        )
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.With);
                case 1:
                    return slot.Fill(this.Connection);
                case 2:
                    return slot.Fill(this.Name);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }


        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<BQWithConnectionTableOption>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Children are written in slot order, and CreateObject reads them back in the same
            /// order; changing one without the other mismatches the casts.
            /// </summary>
            protected override void WriteChildren(BQWithConnectionTableOption node, SerializerContext ctx)
            {
                ctx.Write(node.With);
                ctx.Write(node.Connection);
                ctx.Write(node.Name);
            }

            /// <summary>
            /// Deserialization uses the filler constructor, so restored children bypass
            /// MemberValidation and are cast straight from the stream.
            /// </summary>
            protected override BQWithConnectionTableOption CreateObject(SerializerContext ctx)
            {
                return new BQWithConnectionTableOption(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    0
                );
            }
        }

        #endregion Serializer


        #region Factory

        /// <summary>
        /// Supplies error nodes for a failed location or for raw token text, and a Builder seeded
        /// from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<BQWithConnectionTableOption, Builder>
        {
            protected override BQWithConnectionTableOption CreateErrorNode(ref LocationInfo location)
            {
                return new BQWithConnectionTableOption(ref location);
            }

            protected override BQWithConnectionTableOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new BQWithConnectionTableOption(text);
            }

            public override Builder CreateBuilder(BQWithConnectionTableOption node)
            {
                return new Builder(node);
            }
        }

        #endregion Factory


        #region Builder

        /// <summary>
        /// Implements a dynamic builder for <see cref="BQWithConnectionTableOption"/> instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<BQWithConnectionTableOption>
        {
            /// <summary>
            /// The builder tracks only the name; the two keywords are not exposed and come from the
            /// origin node or from the emit call.
            /// </summary>
            private Member<SqlName> name;

            /// <summary>
            /// Without an origin the name starts unset.
            /// </summary>
            public Builder(BQWithConnectionTableOption origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.name.Value = origin.Name;
                }
            }

            public override int TypeId
            {
                get { return BQConstants.WithConnectionTableOption; }
            }


            public SqlName Name
            {
                get { return this.name.Value; }
                // Null is rejected here, so the name cannot be cleared through this property.
                set
                {
                    name.SetValue(
                        value ?? throw new ArgumentNullException("value", $"Name value can't be null."),
                        this
                    );
                }
            }
            /// <summary>
            /// Returns a nested builder for the name, obtained from the given factory and held in
            /// the name member.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref name); }
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            { name.SetBuilder(builder, this); }

            /// <summary>
            /// Exposes the name member as a proxy that refers to this builder's field by reference.
            /// </summary>
            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy(this, b => ref b.name);
            }

            protected override BQWithConnectionTableOption BuildImpl()
            {
                // With an origin, the result is a copy that keeps the origin's keywords and takes
                // the current name value, tracked with this builder's copy token.
                if (Origin != null)
                    return Origin.Copy(
                        name.GetValue(),
                        CopyTrackerToken
                    );
                else {
                    // Without an origin, the node is emitted from the name and the collected
                    // comments. An ArgumentNullException from that call is rethrown as the
                    // missing-member exception built from it.
                    try {
                    return BQEmit.Instance.WithConnectionTableOption(
                        name.GetValue(),
                        Comments
                    );
                    } catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
                }
            }
        }

        #endregion Builder

        #endregion Definition
    }
}
