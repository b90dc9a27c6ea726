using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// <code>
    /// &lt;returns style clause &gt; ::=
    ///    RETURNS  STYLE &lt;external language identifier&gt;
    /// </code>
    /// </summary>
    public class TdReturnsStyleClause : TdCompound
    {
        /// <summary>
        /// Presence
        /// </summary>
        public readonly SqlKeyword Returns;
        /// <summary>
        /// Presence
        /// </summary>
        public readonly SqlKeyword Style;
        /// <summary>
        /// Presence
        /// </summary>
        public readonly SqlName Name;

        /// <summary>
        /// Node name
        /// </summary>
        new public const string NodeName = "ReturnsStyleClause";
        static NodeFactory factory;
        /// <summary>
        /// Serializer key for this node class. It must stay unique and stable for stored data to be
        /// read back.
        /// </summary>
        private const long uniqueKey = 639276723624255545L;

        [ExcludeFromCodeCoverage]
        internal TdReturnsStyleClause(
            SqlKeyword returns,
            SqlKeyword style,
            SqlName name
        )
            : this(
                MemberValidation(returns, style, name) ? returns : null,
                style,
                name,
                0
            )
        { }

        /// <summary>
        /// Checks members in order Returns, Style, Name, and reports only the first null one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword returns, SqlKeyword style, SqlName name)
        {
            string memberName = returns == null ? "Returns" : style == null ? "Style" : name == null ? "Name" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "TdReturnsStyleClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Non-validating constructor for deserialization and subclasses. The filler value is
        /// ignored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdReturnsStyleClause(
            SqlKeyword returns,
            SqlKeyword style,
            SqlName name,
            int __filler
        ) : base(0)
        {
            this.Returns = returns;
            this.Style = style;
            this.Name = name;
        }

        [ExcludeFromCodeCoverage]
        internal TdReturnsStyleClause(
            SqlKeyword returns,
            SqlKeyword style,
            SqlName name,
            ref LocationInfo locationInfo
        ) : this(
                ref locationInfo,
                MemberValidation(returns, style, name) ? returns : null,
                style,
                name
            )
        {

        }

        /// <summary>
        /// Location-aware constructor. It is always a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdReturnsStyleClause(
            ref LocationInfo locationInfo,
            SqlKeyword returns,
            SqlKeyword style,
            SqlName name
        ) : base(ref locationInfo, isError: false)
        {
            this.Returns = returns;
            this.Style = style;
            this.Name = name;
        }

        [ExcludeFromCodeCoverage]
        protected TdReturnsStyleClause(
            ref LocationInfo locationInfo,
            bool isError
        ) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal TdReturnsStyleClause(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal TdReturnsStyleClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdReturnsStyleClause(PlainAtom node) : base(node)
        {

        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.ReturnsStyleClause; } }

        /// <summary>
        /// Slot order (Returns, Style, Name) must match WriteChildren and Replace.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Returns);
                case 1: return slot.Fill(this.Style);
                case 2: return slot.Fill(this.Name);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        [ExcludeFromCodeCoverage]
        public static Factory<TdReturnsStyleClause, TdReturnsStyleClause.Builder> Factory => factory ??= new NodeFactory();

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdReturnsStyleClause, TdReturnsStyleClause.Builder>
        {
            protected override TdReturnsStyleClause CreateErrorNode(ref LocationInfo location)
            {
                return new TdReturnsStyleClause(ref location);
            }
            protected override TdReturnsStyleClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdReturnsStyleClause(text);
            }

            public override TdReturnsStyleClause.Builder CreateBuilder(TdReturnsStyleClause node)
            {
                return new TdReturnsStyleClause.Builder(node);
            }
        }

        /// <summary>
        /// Copies the node making possible to modify some members specifying the new values in the optional arguments
        /// </summary>
        /// <returns> The new copy of the node with the specified modifications</returns>
        [ExcludeFromCodeCoverage]
        public TdReturnsStyleClause Copy(
            SqlName name = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // Only Name can be changed. The RETURNS and STYLE keyword nodes are always carried
            // over from this node.
            var result = TdEmit.Instance.CreateReturnsStyleClause(
                returns: this.Returns,
                style: this.Style,
                name: name ?? this.Name
            );
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Replacer delegate. Recreates the node swapping the slot values for the
        /// replacers defined in the provided context, if any.
        /// </summary>
        /// <param name="ctx">Replacement context</param>
        /// <returns></returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateReturnsStyleClause(ctx.Apply(Returns), ctx.Apply(Style), ctx.Apply(Name));
        }

        /// <summary>
        /// Serializer delegate for the node class
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdReturnsStyleClause>
        {
            /// <summary>
            /// The key that universally identifies the node class in the assembly.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Serialize the children of the node in the correct order
            /// </summary>
            /// <param name="node">Node to serialize</param>
            /// <param name="ctx">Serialization context</param>
            protected override void WriteChildren(TdReturnsStyleClause node, SerializerContext ctx)
            {
                // Order must match the three reads in CreateObject.
                ctx.Write(node.Returns);
                ctx.Write(node.Style);
                ctx.Write(node.Name);
            }

            /// <summary>
            /// Creates the node from the children deserialized
            /// </summary>
            /// <param name="ctx">Serialization context</param>
            /// <returns></returns>
            protected override TdReturnsStyleClause CreateObject(SerializerContext ctx)
            {
                return new TdReturnsStyleClause(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    0
                );
            }
        }

        /// <summary>
        /// Sruct used to generate a Builder for this node class
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdReturnsStyleClause>
        {
            /// <summary>
            /// Builder constructor
            /// </summary>
            /// <param name="origin">Node to which is expected to copy</param>
            public Builder(TdReturnsStyleClause origin = null) : base(origin)
            {
                // Only Name is taken from the origin. The keyword nodes are not builder members,
                // so they can only come from the origin through Copy.
                if (origin != null)
                {
                    name.Value = origin.Name;
                }
            }

            /// <summary>The type id of the node starting this building process</summary>
            public override int TypeId => TdConstants.ReturnsStyleClause;

            private Member<SqlName> name;
            /// <summary>
            /// Accessor for the so named slot
            /// </summary>
            /// <exception cref="ArgumentNullException">Thrown when the provided value is null</exception>
            public SqlName Name
            {
                get => name.Value;
                set
                {
                    // Name is required, so null is rejected at assignment.
                    name.SetValue(value ?? throw new ArgumentNullException(
                     nameof(value),
                     "Name value can't be null."
                 ),
                    this);
                }
            }

            /// <summary>
            /// Gets the builder factory for the node stored in the the so named slot,
            /// making possible to modify that node. If the stored node was error, a new
            /// error node is emitted. If no node is stored uses the provided factory to
            /// create a new node.
            /// </summary>
            /// <typeparam name="TNode">Type of the node to manage</typeparam>
            /// <typeparam name="TBuilder">Type of the builder of the node</typeparam>
            /// <param name="factory">Factory that creates the new bulders woth new nodes</param>
            /// <returns></returns>
            /// <exception cref="InvalidOperationException">When the slot contains a node of different type than the specefied one</exception>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref name);
            }

            /// <summary>
            /// Stores a node builder in the the so named slot.
            /// </summary>
            /// <typeparam name="TNode">Type of the node to store</typeparam>
            /// <param name="builder">Builder to store</param>
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the member proxy to manage the so named slot of the node
            /// </summary>
            /// <returns></returns>
            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy(
                    this,
                     builder => ref builder.name
                );
            }
            /// <summary>
            /// Method to build the node. Normally will be called externally from the Builder.Build property.
            /// </summary>
            /// <returns></returns>
            /// <exception cref="System.ArgumentNullException">Invoked when some non optional member has not been set.</exception>
            protected override TdReturnsStyleClause BuildImpl()
            {
                // With an origin, the keywords are reused by Copy and only the name may change.
                if (Origin != null)
                {
                    return Origin.Copy(
                        name: name.GetValue(),
                        trackerTokenSource: CopyTrackerToken
                    );
                }

                // Without an origin, the emitter supplies the keywords and attaches the builder's
                // comments. A missing name becomes a missing-member error.
                try
                {
                    return TdEmit.Instance.ReturnsStyleClause(
                        name: name.GetValue(),
                        comments: this.Comments);
                }
                catch (System.ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
