/*
 * Defines the syntax tree node for the schema clause of an alter data share statement: a required
 * schema keyword in slot 0 followed by an optional list of names in slot 1. The node is immutable.
 * Copy and Replace create new nodes through RSEmit.Instance, and the Builder can change only the
 * names. The nested serializer writes the two children in slot order and recreates the node
 * through the constructor that does no null checks. The static Factory supplies error nodes and
 * builders seeded from an existing node.
 */
#pragma warning disable
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast
{
    public class RSAlterDataShareSchemaClause : RSCompound, IRSDataShareClause 
    {
        /// <summary>
        /// Required child; the validating constructors throw ArgumentNullException when it is null.
        /// </summary>
        public readonly SqlKeyword Schema;
        /// <summary>
        /// Optional child. An empty Option means the clause has no name list.
        /// </summary>
        public readonly Option<SqlNameList> Names;
        public const string NodeName = "AlterDataShareSchemaClause";
        private static NodeFactory factory;
        /// <summary>
        /// Key returned by Serializer.Key to tag this node type during serialization; it must
        /// differ from every other node's key.
        /// </summary>
        private const long uniqueKey = 639276723832685009l;

        /// <summary>
        /// Initializes a new instance of the RSAlterDataShareSchemaClause class.
        /// </summary>
        /// <param name="schema">Child Schema located at index 0.</param>
        /// <param name="names">Child Names located at index 1.</param>
        [ExcludeFromCodeCoverage]
        internal RSAlterDataShareSchemaClause(SqlKeyword schema, Option<SqlNameList> names)
            : this(MemberValidation(schema) ? schema : null, names, 0)
        {
        }
        /// <summary>
        /// Either throws or returns true, so the calling constructors always pass schema through
        /// unchanged when it is not null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword schema)
        {
            var name = schema == null ? nameof(Schema) : null;
            if (name != null)
                throw new ArgumentNullException(name, "RSAlterDataShareSchemaClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only separates this overload from the validating constructor. The
        /// Serializer uses this overload, so deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSAlterDataShareSchemaClause(SqlKeyword schema, Option<SqlNameList> names, int __filler)
            : base(0)
        {
            this.Schema = schema;
            this.Names = names;
        }

        /// <summary>
        /// Initializes a new instance of the RSAlterDataShareSchemaClause class.
        /// </summary>
        /// <param name="schema">Child Schema located at index 0.</param>
        /// <param name="names">Child Names located at index 1.</param>
        /// <param name="locationInfo">Location information that describes the range of the node text.</param>
        [ExcludeFromCodeCoverage]
        internal RSAlterDataShareSchemaClause(SqlKeyword schema, Option<SqlNameList> names, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(schema) ? schema : null, names)
        {
        }

        /// <summary>
        /// Stores the children after the location-aware base constructor runs with the error flag
        /// false. The internal overload above has already validated schema.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSAlterDataShareSchemaClause(ref LocationInfo locationInfo, SqlKeyword schema, Option<SqlNameList> names)
            :
            base(ref locationInfo, false)
        {
            this.Schema = schema;
            this.Names = names;
        }

        /// <summary>
        /// Initializes a new instance of the RSAlterDataShareSchemaClause class.
        /// </summary>
        /// <param name="locationInfo">Location information that describes the range of the node text.</param>
        /// <param name="isError">A flag that indicates whether the current node represents an error.</param>
        [ExcludeFromCodeCoverage]
        protected RSAlterDataShareSchemaClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Initializes a new instance of the RSAlterDataShareSchemaClause class.
        /// Used when an AST tree is not available.         
        /// </summary>
        /// <param name="text">Source text for erroneous region.</param>
        [ExcludeFromCodeCoverage]
        protected internal RSAlterDataShareSchemaClause(Sequence<PlainAtom> text) : base(text)
        {

        }

        /// <summary>
        /// Initializes a new instance of the RSAlterDataShareSchemaClause class.
        /// Used when the AST tree is not available.         
        /// </summary>
        /// <param name="locationInfo">Location information that describes the range of the node text.</param>
        [ExcludeFromCodeCoverage]
        protected internal RSAlterDataShareSchemaClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }


        /// <summary>
        /// Initializes a new instance of the RSAlterDataShareSchemaClause class.
        /// </summary>
        /// <param name="node">Node that tags the reduction.</param> 
        [ExcludeFromCodeCoverage]
        protected RSAlterDataShareSchemaClause(PlainAtom node)
            : 
            base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return RSConstants.AlterDataShareSchemaClause; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Slot 0 is the schema keyword, filled directly. Slot 1 fills from the Option,
                // which also covers the empty case. SlotCount must stay at 2 to match.
                case 0: return slot.Fill(this.Schema);
                case 1: return this.Names.Fill(ref slot);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<RSAlterDataShareSchemaClause, RSAlterDataShareSchemaClause.Builder> Factory
        {
            // Created on first access and then reused from the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [ExcludeFromCodeCoverage]
        public RSAlterDataShareSchemaClause Copy(Option<SqlNameList>? names = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the names can change. The Schema keyword is always carried over. Passing null
            // keeps the current names. Passing a value, including an empty Option, replaces them,
            // so Copy(Option.Empty) produces a clause without a name list.
            var result = RSEmit.Instance.CreateAlterDataShareSchemaClause(this.Schema, names.HasValue ? names.Value : this.Names);
            TrackCopy(result, trackerTokenSource);
            return result;

        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through the replacer context, and a new node is emitted from
            // whatever the context returns.
            return RSEmit.Instance.CreateAlterDataShareSchemaClause(ctx.Apply(this.Schema), ctx.Apply(this.Names));
        }


        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSAlterDataShareSchemaClause, RSAlterDataShareSchemaClause.Builder>
        {
            protected override RSAlterDataShareSchemaClause CreateErrorNode(ref LocationInfo location)
            {
                return new RSAlterDataShareSchemaClause(ref location);
            }

            protected override RSAlterDataShareSchemaClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSAlterDataShareSchemaClause(text);
            }

            public override Builder CreateBuilder(RSAlterDataShareSchemaClause node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSAlterDataShareSchemaClause>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(RSAlterDataShareSchemaClause node, SerializerContext
                ctx)
            {
                // The keyword is written before the optional names, and CreateObject reads them in
                // that same order.
                ctx.Write(node.Schema);
                node.Names.Serialize(ctx);
            }

            protected override RSAlterDataShareSchemaClause CreateObject(SerializerContext ctx)
            {
                return new RSAlterDataShareSchemaClause((SqlKeyword)ctx.Read(), Option<SqlNameList>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSAlterDataShareSchemaClause>
        {
            /// <summary>
            /// The names member can hold a plain value or a nested builder. The accessors below
            /// switch between the two, and BuildImpl prefers the builder when one is set.
            /// </summary>
            private BaseBuilder.Member<SqlNameList> names;
            public Builder(RSAlterDataShareSchemaClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Names.HasValue)
                    {
                        // Only a present name list is copied from the origin, so an empty origin
                        // leaves the member unset.
                        this.names.Value = origin.Names.Value;
                    }
                }
            }
            public override int TypeId { get { return RSConstants.AlterDataShareSchemaClause; } }

            public SqlNameList Names
            {
                get { return this.names.Value; }

                set
                {
                    this.names.SetValue(value, this);
                }
            }

            public TBuilder GetNamesBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlNameList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder for the names, created through the given factory and
                // stored in the member, so later edits to it are picked up at build time.
                return GetBuilder(factory, ref this.names);
            }

            public SqlNameList.Builder GetNamesBuilder()
            {
                return GetNamesBuilder(SqlNameList.Factory);
            }

            public void SetNamesBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlNameList
            {
                this.names.SetBuilder(builder, this);
            }

            public MemberProxy<SqlNameList> GetNamesSlot()
            {
                // The proxy reaches the names member through a ref-returning lambda, so the proxy
                // acts on the builder's own field rather than a copy.
                return CreateMemberProxy<RSAlterDataShareSchemaClause.Builder, SqlNameList>(this, _ => ref _.names);
            }

            protected override RSAlterDataShareSchemaClause BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the current names are always wrapped in an Option and passed
                    // to Copy, so the nullable argument is never null here. The Schema keyword
                    // comes from the origin.
                    return Origin.Copy(Option.New(this.names.Builder != null ? this.names.Builder.Build() : this.names.Value), trackerTokenSource: this.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, only the names and Comments go to the emitter; this
                    // builder holds no Schema keyword. A null argument error becomes the
                    // missing-member exception below.
                    var result = RSEmit.Instance.AlterDataShareSchemaClause(this.names.Builder != null ? this.names.Builder.Build() : this.names.Value, this.Comments);
                    return result;
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
#pragma warning restore
