using System;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using static Zenletia.Common.AST.Option;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Transact.Sql.Ast
{
    [Category("Query", true, false)]
    [GrammarElement("TABLE HINT", true, false)]
    public class TSqlNameExprTableHint : TSqlTableHint
    {
        public const string NodeName = "NameExprTableHint";

        private const long uniqueKey = 639276723842326032L;

        /// <summary>
        /// The public constructor throws for a null Value before the protected constructor runs.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlNameExprTableHint(SqlNameExprValue value)
            : this(MemberValidation(value) ? value : null, 0) { }

        /// <summary>
        /// Value is the only member, so it is the only name this check can report.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlNameExprValue value)
        {
            string message =  value == null ? "Value" : null;
            if (message != null)
            {
                throw new System.ArgumentNullException(message, "" + "TSqlNameExprTableHint must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter separates this unvalidated constructor from the public one; the
        /// deserializer relies on it, so a null Value read from a stream is not rejected.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlNameExprTableHint(SqlNameExprValue value, int __filler) : base(0) {
            Value = value;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlNameExprTableHint(SqlNameExprValue value, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(value) ? value : null) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlNameExprTableHint(ref LocationInfo locationInfo, SqlNameExprValue value) : base(ref locationInfo, false) {
            Value = value;
        }

        /// <summary>
        /// Creates an empty node, optionally flagged as an error, whose Value stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlNameExprTableHint(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlNameExprTableHint(Sequence<PlainAtom> text)
            : base(text) {
            }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlNameExprTableHint(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlNameExprTableHint(PlainAtom node)
            : base(node) { }

        /// <summary>
        /// Returns a unique identifier value for this node type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return TSqlConstants.NameExprTableHint; }
        }

        /// <summary>
        /// Returns the contents for the slot at the index specified.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // This node has only slot 0; any other index throws, matching SlotCount of 1.
            switch (index) {
                case 0: return slot.Fill(Value);
                default: throw new System.ArgumentException("" + "Index out of bounds");
            }
        }

        /// <summary>
        /// Returns the number of slots exposed for this node type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get { return 1; }
        }

        public readonly SqlNameExprValue Value;

        /// <summary>
        /// Gets a factory that can be used 
        /// to create new instances of this type of node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TSqlNameExprTableHint, Builder> Factory {
            // The factory is created lazily without a lock; a race can build two equivalent
            // instances.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlNameExprTableHint, Builder> {
            protected override TSqlNameExprTableHint CreateErrorNode(ref LocationInfo location) {
                return new TSqlNameExprTableHint(ref location);
            }
            protected override TSqlNameExprTableHint CreateErrorNode(Sequence<PlainAtom> text) {
                return new TSqlNameExprTableHint(text);
            }
            public override Builder CreateBuilder(TSqlNameExprTableHint node) {
                return new Builder(node);
            }

            /// <summary>
            /// Creates a factory that creates TSqlNameExprTableHint nodes.
            /// </summary>
            public NodeFactory() { }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlNameExprTableHint Copy(
            SqlName name = null,
            bool? equal = default,
            Option<SqlExpr>? value = default,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // Every argument is forwarded to Value.Copy. A null name, equal or value keeps what
            // Value already holds. This node only wraps the copied value.
            var result = TSqlEmit.Instance.CreateNameExprTableHint(Value.Copy(
                name,
                equal,
                value,
                trackerTokenSource
            ));
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Only Value is offered to the replacer; this node adds nothing else to rewrite.
            return TSqlEmit.Instance.CreateNameExprTableHint(ctx.Apply(Value));
        }

        /// <summary>
        /// Custom serializer that writes <see cref="TSqlNameExprTableHint"/> nodes to the binary format specified by the AST's implementation of the <see cref="ISerializerDelegate"/> abstraction.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : TSqlNameExprTableHint.CompoundSerializer<TSqlNameExprTableHint>
        {
            /// <summary>
            /// Gets an unique number to distinctively identify the compound supported by this serializer.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(TSqlNameExprTableHint node, SerializerContext ctx)
            {
                // Value is the only child written, and CreateObject reads exactly one child back;
                // the two must change together.
                ctx.Write(node.Value);
            }

            protected override TSqlNameExprTableHint CreateObject(SerializerContext ctx)
            {
                // Calls the unvalidated constructor, so the cast child is stored as it is even
                // when null.
                return new TSqlNameExprTableHint((SqlNameExprValue)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Represents a builder of TSqlNameExprTableHint nodes. TSqlNameExprTableHint nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlNameExprTableHint>
        {
            /// <summary>
            /// Constructs a TSqlNameExprTableHint builder. 
            /// </summary>
            public Builder(TSqlNameExprTableHint origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Only Value is carried over from the origin; location and comments are not
                    // copied here.
                    value.Value = origin.Value;
                }
            }

            /// <summary>
            /// Returns a unique identifier for this type of node.
            /// </summary>
            public override int TypeId
            {
                get { return TSqlConstants.NameExprTableHint; }
            }

            BaseBuilder.Member<SqlNameExprValue> value;

            /// <summary>
            /// Gets or sets Value property.
            /// </summary>
            public SqlNameExprValue Value
            {
                get
                {
                    return value.Value;
                }
                set
                {
                    // Null is rejected when the property is set, so an unset Value is only found
                    // at build time.
                    this.value.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Value value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets a builder for the Value slot.
            /// </summary>
            /// <typeparam name="TNode">Type of node.</typeparam>
            /// <typeparam name="TBuilder">Type of builder.
            /// Should derive from <see cref="BaseBuilder"/> and implement <see cref="IAstBuilder{TNode}"/>.</typeparam>
            /// <param name="factory">Factory to create the builder.</param>
            /// <returns>A builder for the corresponding slot for the node.</returns>
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlNameExprValue
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlNameExprValue, TNode, TBuilder>(factory, ref value);
            
            /// <summary>
            /// Sets an IBuilder instance for the Value slot.
            /// </summary>
            /// <typeparam name="TNode">Type of node.</typeparam>
            /// <param name="builder">Any class implementing <see cref="IAstBuilder{TNode}"/> and derived from <see cref="BaseBuilder"/>.</param>
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlNameExprValue
                => value.SetBuilder((IAstBuilder<SqlNameExprValue>)builder, this);

            /// <summary>
            /// Returns a delegate to get/set the member Value.
            /// </summary>
            /// <returns>A member proxy instance with access to the member and its builder.</returns>
            public MemberProxy<SqlNameExprValue> GetValueSlot()
                => CreateMemberProxy(this, (TSqlNameExprTableHint.Builder builder) => ref builder.value);

            /// <summary>
            /// Implementation of AST building.
            /// </summary>
            /// <returns>The new node being built.</returns>
            protected override TSqlNameExprTableHint BuildImpl()
            {
                    // Unlike the index hint builder, an origin is never copied here: every build
                    // creates a fresh node from the current Value.
                    try
                    {
                        return TSqlEmit.Instance.NameExprTableHint(value.GetValue());
                    }
                    catch (System.ArgumentNullException e)
                    {
                        // A null Value makes the emitter throw ArgumentNullException, which
                        // becomes the builder's missing-member exception.
                        throw GetMissingMemberException(e);
                    }
            }

        }
    }
}
