using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Represents an ALTER routine statement.
    /// </summary>
    public partial class SqlAlterRoutineStatement
    {
        #region Constructors

    #region Composite

        #region Simple

        /// <summary>
        /// Internal constructor, used to generate a compound node by a factory.
        /// <para>
        /// Implements <see cref="IAst"/> interface: builds a new compound node.
        /// </para>
        /// </summary>
        /// <param name="alter">The <see cref="SqlKeyword"/> that represents the "ALTER" of the SqlAlterRoutineStatement.</param>
        /// <param name="routineDesignator">The <see cref="SqlRoutineDesignator"/> that represents the "routine designator" of the SqlAlterRoutineStatement.</param>
        /// <param name="options">The <see cref="Sequence&lt;ISqlRoutineCharacteristic&gt;"/> that represents the "Options" of the SqlAlterRoutineStatement.</param>
        [ExcludeFromCodeCoverage]
        internal SqlAlterRoutineStatement(
            SqlKeyword alter,
            SqlRoutineDesignator routineDesignator,
            Sequence<ISqlRoutineCharacteristic> options
        ) : this((MemberValidation(alter, routineDesignator, options) ? alter : null), routineDesignator, options, 0)
        {
        }

        /// <summary>
        /// Validates that a SqlAlterRoutineStatement constructor receive no invalid null values from a Factory invocation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, SqlRoutineDesignator routineDesignator, Sequence<ISqlRoutineCharacteristic> options)
        {
            // Check null values.
            var nullMember =
                alter == null ? "Alter"
                    : routineDesignator == null ? "RoutineDesignator"
                    : options == null ? "Options"
                    : null;
            // Only the first null member in Alter, RoutineDesignator, Options order is named in
            // the exception.
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "SqlAlterRoutineStatement must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Initializes a new instance of this kind of node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAlterRoutineStatement(
            SqlKeyword alter,
            SqlRoutineDesignator routineDesignator,
            Sequence<ISqlRoutineCharacteristic> options, int __filler
        ) : base(0)
        {
            Alter = alter;
            RoutineDesignator = routineDesignator;
            Options = options;
        }

        #endregion

        #region Locatable

        #region Using Factory

        /// <summary>
        /// Internal constructor used by the factory to generate a compound node.
        /// </summary>
        /// <param name="locationInfo">The location information.</param>
        /// <param name="alter">The <see cref="SqlKeyword"/> that represents the "ALTER" of the SqlAlterRoutineStatement.</param>
        /// <param name="routineDesignator">The <see cref="SqlRoutineDesignator"/> that represents the "routine designator" of the SqlAlterRoutineStatement.</param>
        /// <param name="options">The <see cref="Sequence&lt;ISqlRoutineCharacteristic&gt;"/> that represents the "Options" of the SqlAlterRoutineStatement.</param>
        [ExcludeFromCodeCoverage]
        internal SqlAlterRoutineStatement(
            SqlKeyword alter,
            SqlRoutineDesignator routineDesignator,
            Sequence<ISqlRoutineCharacteristic> options,
            ref LocationInfo locationInfo
        ) : this(ref locationInfo, (MemberValidation(alter, routineDesignator, options) ? alter : null), routineDesignator, options)
        {
        }

        #endregion

        #region Normal

        /// <summary>
        /// Internal constructor used by the factory to generate a compound node.
        /// </summary>
        /// <param name="locationInfo">The location information.</param>
        /// <param name="alter">The <see cref="SqlKeyword"/> that represents the "ALTER" of the SqlAlterRoutineStatement.</param>
        /// <param name="routineDesignator">The <see cref="SqlRoutineDesignator"/> that represents the "routine designator" of the SqlAlterRoutineStatement.</param>
        /// <param name="options">The <see cref="Sequence&lt;ISqlRoutineCharacteristic&gt;"/> that represents the "Options" of the SqlAlterRoutineStatement.</param>
        [ExcludeFromCodeCoverage]
        protected SqlAlterRoutineStatement(
            ref LocationInfo locationInfo,
            SqlKeyword alter,
            SqlRoutineDesignator routineDesignator,
            Sequence<ISqlRoutineCharacteristic> options
        ) : base(ref locationInfo, false)
        {
            Alter = alter;
            RoutineDesignator = routineDesignator;
            Options = options;
        }

        /// <summary>
        /// Initializes a new instance of this kind of node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAlterRoutineStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        #endregion

        #endregion

    #endregion

        #region Leaf

        #region Error

        /// <summary>
        /// Error node constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal protected SqlAlterRoutineStatement(
            Sequence<PlainAtom> text
        ) : base(text)
        {
        } 

        /// <summary>
        /// Error node constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal protected SqlAlterRoutineStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        #endregion

        #region Generic

        /// <summary>
        /// Builds a leaf node using a generic Atom.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAlterRoutineStatement(PlainAtom node) : base(node)
        {
        }

        #endregion

    #endregion

        #endregion

        #region Structure

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.AlterRoutineStatement; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    // Slot order is Alter, RoutineDesignator, Options; it must match SlotCount and
                    // the serializer's write order.
                    return slot.Fill(Alter);
                case 1:
                    return slot.Fill(RoutineDesignator);
                case 2:
                    return Options.Fill(ref slot);
                default:
                    // Valid indexes are 0 through 2, as SlotCount reports 3.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        #endregion

        #region Factory method

        /// <summary>
        /// A node factory for SqlAlterRoutineStatement nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlAlterRoutineStatement, SqlAlterRoutineStatement.Builder>
        {
            protected override SqlAlterRoutineStatement CreateErrorNode(ref LocationInfo location)
            {
                return new SqlAlterRoutineStatement(ref location);
            }

            protected override SqlAlterRoutineStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlAlterRoutineStatement(text);
            }

            public override SqlAlterRoutineStatement.Builder CreateBuilder(SqlAlterRoutineStatement node)
            {
                return new SqlAlterRoutineStatement.Builder(node);
            }
        }

        /// <summary>
        /// The cached node factory.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Gets the <see cref="Factory{SqlAlterRoutineStatement, Builder}"/> that may be used to generate this kind of node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlAlterRoutineStatement, Builder> Factory
        {
            // The lazy factory is not synchronised; a race can build two NodeFactory objects,
            // which only costs an extra allocation since one is kept.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #endregion

        #region Copy

        /// <summary>
        /// Creates a copy of this SqlAlterRoutineStatement.
        /// </summary>
        [ExcludeFromCodeCoverage]
        #pragma warning disable 0114
        public SqlAlterRoutineStatement Copy(SqlRoutineDesignator routineDesignator = null, Sequence<ISqlRoutineCharacteristic> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Alter is always reused from this node; a null argument means keep the current child,
            // so a child can't be cleared through Copy.
            var result = SqlEmit.Instance.CreateAlterRoutineStatement(Alter, routineDesignator ?? RoutineDesignator, options ?? Options);
            // The copy is registered with the tracker token source before it is handed back.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #pragma warning restore 0114

        /// <summary>
        /// Replace the children of this element.
        /// </summary>
        /// <param name="ctx">The definition of the children to replace.</param>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context, and the new node is built through
            // SqlEmit rather than a constructor.
            return SqlEmit.Instance.CreateAlterRoutineStatement(ctx.Apply(Alter), ctx.Apply(RoutineDesignator), ctx.Apply(Options));
        }

        #endregion

        #region Serialization

    #region Serializer

        /// <summary>
        /// Serializes and deserializes a SqlAlterRoutineStatement node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlAlterRoutineStatement>
        {
            /// <summary>
            /// A number uniquely identifying this node type within an AST. Must never change.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Serializes all the children of the instance.
            /// </summary>
            /// <param name="node">The node.</param>
            /// <param name="ctx">The serialization context.</param>
            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(SqlAlterRoutineStatement node, SerializerContext ctx)
            {
                // Read order in CreateObject must match this write order exactly, or deserialized
                // children land in the wrong fields.
                ctx.Write(node.Alter);
                ctx.Write(node.RoutineDesignator);
                node.Options.Serialize(ctx);
            }

            /// <summary>
            /// Deserializes all the children of the instance.
            /// </summary>
            /// <param name="ctx">The context.</param>
            /// <returns>.</returns>
            [ExcludeFromCodeCoverage]
            protected override SqlAlterRoutineStatement CreateObject(SerializerContext ctx)
            {
                // Serialized nodes come back without location info and without going through
                // MemberValidation.
                return new SqlAlterRoutineStatement(
                    (SqlKeyword)ctx.Read(),
                    (SqlRoutineDesignator)ctx.Read(),
                    Sequence<ISqlRoutineCharacteristic>.Read(ctx), 0
                );
            }
        }

        /// <summary>
        /// This key identifies the node type in serialized ASTs; changing it makes data written
        /// earlier unreadable.
        /// </summary>
        private const long uniqueKey = 639276723485040293;

    #endregion

        #endregion

        #region Builder Nodes

    #region Builder

        /// <summary>
        /// Builder for <see cref="SqlAlterRoutineStatement"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlAlterRoutineStatement>
        {
            #region Constructor

            public Builder(SqlAlterRoutineStatement origin = null) : base(origin)
            {
                // Alter is not copied into the builder; BuildImpl gets it from Origin in Copy, or
                // from SqlEmit when there is no origin.
                if (origin != null)
                {
                    routineDesignator.Value = origin.RoutineDesignator;
                    options = origin.Options;
                }
            }

            #endregion

            #region TypeId

            /// <summary>
            /// Gets an integer value identifying the kind of node.
            /// </summary>
            public override int TypeId { get { return SqlConstants.AlterRoutineStatement; } }

            #endregion

            #region Slots

                #region Member: RoutineDesignator

                private Member<SqlRoutineDesignator> routineDesignator;

                /// <summary>
                /// Gets or sets a node representing the "routine designator" for this SqlAlterRoutineStatement.
                /// <para>
                /// This slot do not admit null values.
                /// </para>
                /// </summary>
                public SqlRoutineDesignator RoutineDesignator
                {
                    get
                    {
                        return routineDesignator.Value;
                    }
                    set
                    {
                        // The setter rejects null, though the member can still be empty when there
                        // is no origin and nothing was assigned.
                        routineDesignator.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RoutineDesignator value can't be null."), this);
                    }
                }

                /// <summary>
                /// Gets an <see cref="IBuilderFactory"/> that builds "RoutineDesignator".
                /// <para>
                /// This slot do not admit null values.
                /// </para>
                /// </summary>
                public TBuilder GetRoutineDesignatorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SqlRoutineDesignator
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
                {
                    return ((IBaseBuilder)this).GetBuilder(factory, ref routineDesignator);
                }

                /// <summary>
                /// Assing an instance of IAstBuilder to builder "RoutineDesignator".
                /// <para>
                /// This slot do not admit null values.
                /// </para>
                /// </summary>
                public void SetRoutineDesignatorBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : SqlRoutineDesignator
                {
                    routineDesignator.SetBuilder(builder, this);
                }

                /// <summary>
                /// Gets a <see cref="MemberProxy{TNode}"/> that represents the slot "routineDesignator".
                /// </summary>
                public MemberProxy<SqlRoutineDesignator> GetRoutineDesignatorSlot()
                {
                    return CreateMemberProxy(this, b => ref b.routineDesignator);
                }
                #endregion

                #region Member: Options

                private Sequence<ISqlRoutineCharacteristic> options;
                private SequenceBuilder<ISqlRoutineCharacteristic> optionsBuilder;

                /// <summary>
                /// Gets a builder for the sequence node "Options".
                /// </summary>
                public SequenceBuilder<ISqlRoutineCharacteristic> OptionsBuilder => optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options));

                /// <summary>
                /// Gets or sets a <see cref="Sequence{SqlAlterRoutineStatement}"/> node representing the "Options" for this SqlAlterRoutineStatement. 
                /// <para>
                /// This slot could receive null values.
                /// </para>
                /// </summary>
                public Sequence<ISqlRoutineCharacteristic> Options
                {
                    get { return options; }
                    set
                    {
                        options = value;
                        SetModified();
                        // Clearing the builder makes sure BuildImpl uses the assigned sequence
                        // instead of edits made on the old one.
                        optionsBuilder = null;
                    }
                }

                #endregion

            #endregion

            #region Build

            /// <summary>
            /// Builds the modified instance.
            /// </summary>
            /// <returns>The built instance.</returns>
            protected override SqlAlterRoutineStatement BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, an unset or null member falls back to the origin's child
                    // through Copy's null handling.
                    return Origin.Copy(
                        routineDesignator.GetValue(),
                        optionsBuilder?.Build() ?? options,
                        CopyTrackerToken
                    );
                }
                else
                {
                    // Without an origin, a missing required member shows up as
                    // ArgumentNullException from SqlEmit and is turned into the builder's missing
                    // member exception.
                    try
                    {
                        return SqlEmit.Instance.AlterRoutineStatement(
                            routineDesignator.GetValue(),
                            optionsBuilder?.Build() ?? options,
                            Comments
                        );
                    }
                    catch (ArgumentNullException exception)
                    {
                        throw GetMissingMemberException(exception);
                    }
                }
            }

            #endregion
        }

    #endregion

        #endregion
    }
}
