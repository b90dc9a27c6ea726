/*
 * Represents an immutable syntax-tree node with two optional children, a table scope and a
 * multiset-or-set option, and provides the code to create, copy, rewrite, serialize and build it.
 * Tree walkers see the children as two slots in a fixed order: the scope first, then the
 * multiset/set option. The serializer writes and reads them in that same order. Valid nodes come
 * from TdEmit.Instance in Copy, Replace and the Builder, while the nested factory creates error
 * nodes through constructors that pass an error flag to the base class.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;


namespace Miberia.T12Data.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class TdCreateTableScopeOption : TdCreateTableAttributes
    {

        /// <summary>
        /// Child in slot 0; the Option wrapper lets the node exist without a scope.
        /// </summary>
        public readonly Option<SqlTableScope>
            TableScope;

        /// <summary>
        /// Child in slot 1, serialized after TableScope.
        /// </summary>
        public readonly Option<TdCreateSetOption>
            MultisetOrSet;

        public const string NodeName = "CreateTableScopeOption";

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory = null;

        /// <summary>
        /// Returned as the serializer's Key, which identifies this node type among serializer
        /// delegates.
        /// </summary>
        private const long uniqueKey = 639276723623497926L;

        [ExcludeFromCodeCoverage]
        private static new bool MemberValidation()
        {
            var error = (string)null;
            if (error != null)
            throw new ArgumentNullException(error, "TdCreateTableScopeOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// Builds a node without location info by going through the overload that takes the ignored
        /// filler argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCreateTableScopeOption(Option<SqlTableScope> tableScope, Option<TdCreateSetOption> multisetOrSet) : this(tableScope, multisetOrSet, 0) { }

        /// <summary>
        /// Reorders the arguments into the protected constructor that passes false as the error
        /// flag, so the result is a valid node at the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCreateTableScopeOption(Option<SqlTableScope> tableScope, Option<TdCreateSetOption> multisetOrSet, ref LocationInfo locationInfo) : this(ref locationInfo, tableScope, multisetOrSet) { }

        /// <summary>
        /// The filler value is never read; it only gives this overload a distinct signature. The
        /// serializer uses this constructor, so deserialized nodes have no location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCreateTableScopeOption(Option<SqlTableScope> tableScope,Option<TdCreateSetOption> multisetOrSet,int __filler)
        : base(0)
        {
            this.TableScope = tableScope;
            this.MultisetOrSet = multisetOrSet;
        }

        [ExcludeFromCodeCoverage]
        protected TdCreateTableScopeOption(ref LocationInfo locationInfo,Option<SqlTableScope> tableScope,Option<TdCreateSetOption> multisetOrSet)
        : base(ref locationInfo, false)
        {
            this.TableScope = tableScope;
            this.MultisetOrSet = multisetOrSet;
        }

        /// <summary>
        /// The caller chooses the error flag, and both children stay at their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCreateTableScopeOption(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text with default children; NodeFactory uses it for text-based
        /// errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCreateTableScopeOption(Sequence<PlainAtom> text)
        : base(text)
        {
        }

        /// <summary>
        /// Passes true to the base, so this always creates an error node at the location;
        /// NodeFactory's location-based CreateErrorNode calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCreateTableScopeOption(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCreateTableScopeOption(PlainAtom node)
        : base(node)
        {
        }

        /// <summary>
        /// Uses the same constant as Builder.TypeId, so a node and its builder report the same
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.CreateTableScopeOption;
            }
        }

        /// <summary>
        /// Maps slot indexes to children: 0 fills from TableScope and 1 from MultisetOrSet. Any
        /// other index, such as 2 when SlotCount is 2, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.TableScope.Fill(ref slot);
                case 1:
                    return this.MultisetOrSet.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must stay equal to the number of cases GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdCreateTableScopeOption, TdCreateTableScopeOption.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null argument keeps the current child. Any supplied Option, even one without a value,
        /// replaces that child. For example, Copy(tableScope: x) keeps MultisetOrSet and takes its
        /// scope from x.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdCreateTableScopeOption Copy(Option<SqlTableScope>? tableScope = null,Option<TdCreateSetOption>? multisetOrSet = null,ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var n = TdEmit.Instance.CreateCreateTableScopeOption(tableScope != null? tableScope.Value: this.TableScope,multisetOrSet != null? multisetOrSet.Value: this.MultisetOrSet);
            // Records this node as the source of the copy; trackerTokenSource is passed through
            // unchanged, including null.
            this.TrackCopy(n, trackerTokenSource);
            return n;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes each child through the context and builds a new node from the results; this
            // node's readonly fields are left unchanged.
            return TdEmit.Instance.CreateCreateTableScopeOption(ctx.Apply(this.TableScope),ctx.Apply(this.MultisetOrSet));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdCreateTableScopeOption, TdCreateTableScopeOption.Builder>
        {
            /// <summary>
            /// Location-based error nodes use the constructor that forces the error flag to true.
            /// </summary>
            protected override TdCreateTableScopeOption CreateErrorNode(ref LocationInfo location)
            {
                return new TdCreateTableScopeOption(ref location);
            }

            protected override TdCreateTableScopeOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCreateTableScopeOption(text);
            }

            /// <summary>
            /// Returns a builder seeded with the given node's present children.
            /// </summary>
            public override TdCreateTableScopeOption.Builder CreateBuilder(TdCreateTableScopeOption node)
            {
                return new TdCreateTableScopeOption.Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so that it can be found through composition; Key ties
        /// serialized data to this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdCreateTableScopeOption>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject, or the children would be
            /// swapped on reading.
            /// </summary>
            protected override void WriteChildren(TdCreateTableScopeOption node, SerializerContext ctx)
            {
                node.TableScope.Serialize(ctx);
                node.MultisetOrSet.Serialize(ctx);
            }

            protected override TdCreateTableScopeOption CreateObject(SerializerContext ctx)
            {
                // Reads TableScope, then MultisetOrSet, following the order used in WriteChildren.
                return new TdCreateTableScopeOption(Option<SqlTableScope>.Read(ctx),Option<TdCreateSetOption>.Read(ctx),0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCreateTableScopeOption>
        {
            /// <summary>
            /// Holds either a plain value or a child builder for the scope; BuildImpl prefers the
            /// builder.
            /// </summary>
            private Member<SqlTableScope>
                tableScope;

            private Member<TdCreateSetOption>
                multisetOrSet;

            /// <summary>
            /// Copies only the children the origin actually has, so an absent child leaves its
            /// member at its default.
            /// </summary>
            public Builder(TdCreateTableScopeOption origin = null)
            : base(origin)
            {
                if (origin != null)
                {
                    if (origin.TableScope.HasValue)
                    {
                        this.tableScope.Value = origin.TableScope.Value;
                    }
                    if (origin.MultisetOrSet.HasValue)
                    {
                        this.multisetOrSet.Value = origin.MultisetOrSet.Value;
                    }
                }
            }

            public override int TypeId
            {
                get
                {
                    return TdConstants.CreateTableScopeOption;
                }
            }

            public SqlTableScope TableScope
            {
                get
                {
                    return this.tableScope.Value;
                }
                set
                {
                    // SetValue receives the owning builder as well as the value.
                    this.tableScope.SetValue(value,this);
                }
            }

            /// <summary>
            /// Gets or creates a typed child builder for the scope through the factory, bound to
            /// the member by reference so that later builds use it.
            /// </summary>
            public TBuilder GetTableScopeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlTableScope where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlTableScope, TNode, TBuilder>(factory, ref this.tableScope);
            }

            public void SetTableScopeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlTableScope
            {
                this.tableScope.SetBuilder((IAstBuilder<SqlTableScope>)builder, this);
            }

            /// <summary>
            /// The proxy gets the field by reference, so writes through it change this builder's
            /// member directly.
            /// </summary>
            public MemberProxy<SqlTableScope> GetTableScopeSlot()
            {
                return CreateMemberProxy<Builder, SqlTableScope>(this, a_
                    => ref a_.tableScope);
            }

            public TdCreateSetOption MultisetOrSet
            {
                get
                {
                    return this.multisetOrSet.Value;
                }
                set
                {
                    this.multisetOrSet.SetValue(value,this);
                }
            }

            /// <summary>
            /// Same as GetTableScopeBuilder, but for the multiset/set child.
            /// </summary>
            public TBuilder GetMultisetOrSetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdCreateSetOption where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdCreateSetOption, TNode, TBuilder>(factory, ref this.multisetOrSet);
            }

            public void SetMultisetOrSetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdCreateSetOption
            {
                this.multisetOrSet.SetBuilder((IAstBuilder<TdCreateSetOption>)builder, this);
            }

            public MemberProxy<TdCreateSetOption> GetMultisetOrSetSlot()
            {
                return CreateMemberProxy<Builder, TdCreateSetOption>(this, a_
                    => ref a_.multisetOrSet);
            }

            /// <summary>
            /// Each child comes from its child builder's Build result if a builder is set,
            /// otherwise from the stored value. With an origin, both children are wrapped with
            /// Option.New and passed explicitly to Copy, so neither is taken from the origin;
            /// CopyTrackerToken links the result to the origin.
            /// </summary>
            protected override TdCreateTableScopeOption BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(Option.New<SqlTableScope>(((IBuilder<SqlTableScope>)this.tableScope.Builder)?.Build() ?? this.tableScope.Value),Option.New<TdCreateSetOption>(((IBuilder<TdCreateSetOption>)this.multisetOrSet.Builder)?.Build() ?? this.multisetOrSet.Value),this.CopyTrackerToken);
                }
                // Without an origin, a fresh node is emitted.
                try
                {
                    return TdEmit.Instance.CreateTableScopeOption(((IBuilder<SqlTableScope>)this.tableScope.Builder)?.Build() ?? this.tableScope.Value,((IBuilder<TdCreateSetOption>)this.multisetOrSet.Builder)?.Build() ?? this.multisetOrSet.Value);
                }
                catch (ArgumentNullException e)
                {
                    // Turns an ArgumentNullException from creating the node into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }

}
