/*
 * Defines two immutable syntax-tree node classes for a query store option clause. TSqlQueryStoreOn
 * holds an equals operator, an ON keyword and an optional list. TSqlQueryStoreOption pairs a
 * keyword with any node that implements ITSqlQueryStoreOption, and TSqlQueryStoreOn is one such
 * node. Each class rejects null required children in its validating constructors, exposes children
 * by index through GetSlot, and rebuilds itself through TSqlEmit in Copy and Replace. A nested
 * Serializer writes children in slot order and reads them back in the same order. A nested Builder
 * collects member values, optionally seeded from an origin node, and a private NodeFactory, cached
 * in a static field, creates builders and error nodes.
 */
#pragma warning disable 0642
#pragma warning disable 612, 618
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Transact.Sql.Ast
{
    public class TSqlQueryStoreOn : TSqlCompound, ITSqlQueryStoreOption
    {
        /// <summary>
        /// Equal and On are required: the validating constructors throw when either is null. List
        /// is wrapped in Option, so an absent list is an empty Option rather than a null field.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlOperator Equal;

        public readonly Miberia.AnsiSql.AST.SqlKeyword On;

        public readonly global::Zenletia.Common.AST.Option<TSqlQueryStoreList> List;

        public const string NodeName = "QueryStoreOn";

        /// <summary>
        /// MemberValidation runs inside the constructor-initializer arguments, so the null check
        /// happens before the base constructor runs. It either throws or returns true, so the
        /// conditional always passes equal through unchanged; the trailing 0 selects the filler
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlQueryStoreOn(Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlKeyword on, global::Zenletia.Common.AST.Option<TSqlQueryStoreList> list)
            :this(MemberValidation(equal, on)? equal:default, on, list, 0)
        {
        }

        /// <summary>
        /// Checks Equal before On, so when both are null the exception names only Equal. It returns
        /// bool rather than void so it can be called inside a constructor-initializer expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlKeyword on)
        {
            string missingMemberName
                =equal is null? nameof(Equal)
                :on is null? nameof(On)
                :default;
            if(!(missingMemberName is null))
                throw new ArgumentNullException(missingMemberName, "TSqlQueryStoreOn must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the children without any null check; __filler exists only to give this overload a
        /// distinct signature. The Serializer uses it when recreating nodes from a stream.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlQueryStoreOn(Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlKeyword on, global::Zenletia.Common.AST.Option<TSqlQueryStoreList> list, int __filler)
            :base(0)
        {
            Equal=equal;
            On=on;
            List=list;
        }

        /// <summary>
        /// Applies the same validation as the first constructor but also records a source location,
        /// then delegates to the location-first overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlQueryStoreOn(Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlKeyword on, global::Zenletia.Common.AST.Option<TSqlQueryStoreList> list, ref global::Zenletia.Common.AST.LocationInfo locationInfo)
            :this(ref locationInfo, MemberValidation(equal, on)? equal:default, on, list)
        {
        }

        /// <summary>
        /// Passes false as the error flag, marking a normal node, whereas the location-only
        /// constructor below passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlQueryStoreOn(ref global::Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlKeyword on, global::Zenletia.Common.AST.Option<TSqlQueryStoreList> list)
            :base(ref locationInfo, false)
        {
            Equal=equal;
            On=on;
            List=list;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlQueryStoreOn(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        /// <summary>
        /// Builds an error node from raw text with no children set, so Equal and On stay null and
        /// List keeps its default; NodeFactory uses it for text-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlQueryStoreOn(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Builds an error node at a location, again without children; NodeFactory uses it for
        /// location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlQueryStoreOn(ref global::Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlQueryStoreOn(global::Zenletia.Common.AST.PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage] protected override int AstType => TSqlConstants.QueryStoreOn;

        /// <summary>
        /// Slot order is 0 Equal, 1 On, 2 List, which must agree with SlotCount and with the
        /// Serializer's write order. List fills the slot through Option, so the Option handles an
        /// absent list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(Equal);
                case 1:
                    return slot.Fill(On);
                case 2:
                    return List.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases GetSlot accepts; for example, index 3 would reach the
        /// default branch and throw.
        /// </summary>
        [ExcludeFromCodeCoverage] protected override int SlotCount => 3;

        /// <summary>
        /// Created on the first read of Factory and reused after that; ??= does no locking, so
        /// concurrent first reads may each create an instance.
        /// </summary>
        static NodeFactory? factory;
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Review", "CA1000:Do not declare static members on generic types", Justification="Built in tools use a more standard pattern that is expected to not cause problems in practice")]
        public static global::Zenletia.Common.AST.Factory<TSqlQueryStoreOn, Builder> Factory => factory ??= new NodeFactory();

        /// <summary>
        /// Only List can be overridden, while Equal and On are always carried over. An omitted list
        /// argument keeps the current List, and a supplied Option replaces it. TrackCopy then links
        /// the new node to this one through the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlQueryStoreOn Copy(global::Zenletia.Common.AST.Option<TSqlQueryStoreList>? list = default, global::Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var result=TSqlEmit.Instance.CreateQueryStoreOn(Equal, On, list.HasValue?list.Value:List);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Every child, including Equal and On, passes through ctx.Apply, so a replacement context
        /// can substitute any of the three before TSqlEmit builds the new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
            =>
                TSqlEmit.Instance.CreateQueryStoreOn(
                    ctx.Apply(Equal), 
                    ctx.Apply(On), 
                    ctx.Apply(List));

        /// <summary>
        /// Returned as the Serializer's Key. TSqlQueryStoreOption's Serializer uses a different
        /// constant, so the two types are kept apart.
        /// </summary>
        const long uniqueKey = 639276723841970216L;

        /// <summary>
        /// The Export attribute publishes this serializer as an ISerializerDelegate through
        /// System.ComponentModel.Composition.
        /// </summary>
        [ExcludeFromCodeCoverage][System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        [SuppressMessage("Review", "CA1001", Justification="Disposable V2 types are stateless")]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<TSqlQueryStoreOn>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes Equal, On, then List. CreateObject reads in exactly this order, so reordering
            /// one side requires reordering the other.
            /// </summary>
            protected override void WriteChildren(TSqlQueryStoreOn node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Equal);
                ctx.Write(node.On);
                node.List.Serialize(ctx);
            }

            /// <summary>
            /// Reads the two children and casts them back to their declared types, then uses the
            /// filler constructor, so no null validation happens on this path.
            /// </summary>
            protected override TSqlQueryStoreOn CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
                => new TSqlQueryStoreOn(
                    equal: (Miberia.AnsiSql.AST.SqlOperator)ctx.Read(),
                    on: (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                    list: global::Zenletia.Common.AST.Option<TSqlQueryStoreList>.Read(ctx),
                    0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : global::Zenletia.Common.AST.CompoundBuilder<TSqlQueryStoreOn>
        {
            /// <summary>
            /// Seeds the builder's list only when the origin actually has one. Equal and On are not
            /// held by the builder: BuildImpl either copies them from Origin or lets
            /// TSqlEmit.QueryStoreOn supply them from just the list and comments.
            /// </summary>
            public Builder(TSqlQueryStoreOn? origin = null) : base(origin)
            {
                if(!(origin is null))
                {
                    if(origin.List.HasValue)
                        list.Value=origin.List.Value;
                }
            }

            public override int TypeId => TSqlConstants.QueryStoreOn;

            /// <summary>
            /// This member can hold either a finished value or a child builder; BuildImpl uses the
            /// builder's output when a builder is set and falls back to the stored value otherwise.
            /// </summary>
            global::Zenletia.Common.AST.BaseBuilder.Member<TSqlQueryStoreList?> list;
            public TSqlQueryStoreList? List
            {
                get => list.Value;
                set => list.SetValue(value, this);
            }
            /// <summary>
            /// Stores a child builder created by the given factory in the list member; the
            /// parameterless overload below uses TSqlQueryStoreList's own factory.
            /// </summary>
            public TBuilder GetListBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlQueryStoreList where TBuilder : global::Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<TSqlQueryStoreList, TNode, TBuilder>(factory, ref list);
            public TSqlQueryStoreList.Builder GetListBuilder() => GetListBuilder(TSqlQueryStoreList.Factory);
            public void SetListBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : TSqlQueryStoreList => list.SetBuilder(builder, this);
            /// <summary>
            /// The proxy reaches the list member by reference, so writes through it change this
            /// builder's state directly.
            /// </summary>
            public global::Zenletia.Common.AST.MemberProxy<TSqlQueryStoreList?> GetListSlot() => CreateMemberProxy<Builder, TSqlQueryStoreList?>(this, static builder => ref builder.list);

            /// <summary>
            /// With an origin, the result is a copy whose list is rebuilt from the builder or the
            /// stored value. Option.New wraps it, so Copy always receives a supplied list and never
            /// keeps the origin's list silently. Without an origin, TSqlEmit builds a fresh node,
            /// and any ArgumentNullException is turned into a missing-member exception.
            /// </summary>
            protected override TSqlQueryStoreOn BuildImpl()
            {
                if(Origin != null)
                    return Origin.Copy(global::Zenletia.Common.AST.Option.New(list.Builder?.Build() ?? list.Value), CopyTrackerToken);
                else
                    try
                    {
                        return
                            TSqlEmit.Instance.QueryStoreOn(
                                list: list.Builder?.Build() ?? list.Value,
                                comments: Comments);
                    }
                    catch(ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
            }
        }

        [ExcludeFromCodeCoverage, SuppressMessage("Usage", "CA2237:Mark ISerializable types with serializable", Justification="New Tools NodeFactory classes are serialized through a serialization surrogate.")]
        private class NodeFactory : global::Zenletia.Common.AST.Factory<TSqlQueryStoreOn, Builder>
        {
            /// <summary>
            /// Both CreateErrorNode overloads return nodes with unset children, built by the error
            /// constructors above.
            /// </summary>
            protected override TSqlQueryStoreOn CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location) => new TSqlQueryStoreOn(ref location);
            protected override TSqlQueryStoreOn CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) => new TSqlQueryStoreOn(text);
            public override Builder CreateBuilder(TSqlQueryStoreOn node) => new Builder(node);
        }
    }

    public class TSqlQueryStoreOption : TSqlCompound, ITSqlOptionSpec
    {
        /// <summary>
        /// Both members are required. Value is typed as the interface, so any ITSqlQueryStoreOption
        /// node, such as TSqlQueryStoreOn, can sit there.
        /// </summary>
        public readonly TSqlKeyword Query_Store;

        public readonly global::Miberia.Transact.Sql.Ast.ITSqlQueryStoreOption Value;

        public const string NodeName = "QueryStoreOption";

        /// <summary>
        /// The null check runs before the base constructor, in the same way as in TSqlQueryStoreOn;
        /// the 0 selects the unvalidated overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlQueryStoreOption(TSqlKeyword query_Store, global::Miberia.Transact.Sql.Ast.ITSqlQueryStoreOption value)
            :this(MemberValidation(query_Store, value)? query_Store:default, value, 0)
        {
        }

        /// <summary>
        /// Checks Query_Store before Value, so when both are null only Query_Store is named.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TSqlKeyword query_Store, global::Miberia.Transact.Sql.Ast.ITSqlQueryStoreOption value)
        {
            string missingMemberName
                =query_Store is null? nameof(Query_Store)
                :value is null? nameof(Value)
                :default;
            if(!(missingMemberName is null))
                throw new ArgumentNullException(missingMemberName, "TSqlQueryStoreOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns the children without checks; the Serializer's CreateObject relies on this
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlQueryStoreOption(TSqlKeyword query_Store, global::Miberia.Transact.Sql.Ast.ITSqlQueryStoreOption value, int __filler)
            :base(0)
        {
            Query_Store=query_Store;
            Value=value;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlQueryStoreOption(TSqlKeyword query_Store, global::Miberia.Transact.Sql.Ast.ITSqlQueryStoreOption value, ref global::Zenletia.Common.AST.LocationInfo locationInfo)
            :this(ref locationInfo, MemberValidation(query_Store, value)? query_Store:default, value)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlQueryStoreOption(ref global::Zenletia.Common.AST.LocationInfo locationInfo, TSqlKeyword query_Store, global::Miberia.Transact.Sql.Ast.ITSqlQueryStoreOption value)
            :base(ref locationInfo, false)
        {
            Query_Store=query_Store;
            Value=value;
        }

        /// <summary>
        /// Lets derived types choose the error flag themselves while leaving both children unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlQueryStoreOption(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        [ExcludeFromCodeCoverage]
        protected internal TSqlQueryStoreOption(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlQueryStoreOption(ref global::Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlQueryStoreOption(global::Zenletia.Common.AST.PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage] protected override int AstType => TSqlConstants.QueryStoreOption;

        /// <summary>
        /// Slot order is 0 Query_Store, 1 Value, matching SlotCount 2 and the Serializer's write
        /// order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(Query_Store);
                case 1:
                    return slot.Fill(Value);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage] protected override int SlotCount => 2;

        static NodeFactory? factory;
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Review", "CA1000:Do not declare static members on generic types", Justification="Built in tools use a more standard pattern that is expected to not cause problems in practice")]
        public static global::Zenletia.Common.AST.Factory<TSqlQueryStoreOption, Builder> Factory => factory ??= new NodeFactory();

        /// <summary>
        /// A null value keeps the current Value, and Query_Store is always kept. Because null means
        /// keep, Copy cannot clear Value, which matches Value being required.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlQueryStoreOption Copy(global::Miberia.Transact.Sql.Ast.ITSqlQueryStoreOption? value = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var result=TSqlEmit.Instance.CreateQueryStoreOption(Query_Store, value??Value);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
            =>
                TSqlEmit.Instance.CreateQueryStoreOption(
                    ctx.Apply(Query_Store), 
                    ctx.Apply(Value));

        /// <summary>
        /// The Serializer's Key for this type; it differs from TSqlQueryStoreOn's constant.
        /// </summary>
        const long uniqueKey = 639276723841971647L;

        [ExcludeFromCodeCoverage][System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        [SuppressMessage("Review", "CA1001", Justification="Disposable V2 types are stateless")]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<TSqlQueryStoreOption>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes Query_Store, then Value, the same order in which CreateObject reads them
            /// back.
            /// </summary>
            protected override void WriteChildren(TSqlQueryStoreOption node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Query_Store);
                ctx.Write(node.Value);
            }

            protected override TSqlQueryStoreOption CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
                => new TSqlQueryStoreOption(
                    query_Store: (TSqlKeyword)ctx.Read(),
                    value: (global::Miberia.Transact.Sql.Ast.ITSqlQueryStoreOption)ctx.Read(),
                    0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : global::Zenletia.Common.AST.CompoundBuilder<TSqlQueryStoreOption>
        {
            /// <summary>
            /// Copies Value without checking HasValue, unlike the list in TSqlQueryStoreOn.Builder,
            /// because Value is a required member.
            /// </summary>
            public Builder(TSqlQueryStoreOption? origin = null) : base(origin)
            {
                if(!(origin is null))
                {
                    value.Value=origin.Value;
                }
            }

            public override int TypeId => TSqlConstants.QueryStoreOption;

            /// <summary>
            /// Holds either a finished option node or a child builder for one.
            /// </summary>
            global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.Transact.Sql.Ast.ITSqlQueryStoreOption?> value;
            public global::Miberia.Transact.Sql.Ast.ITSqlQueryStoreOption? Value
            {
                get => value.Value;
                // Rejects null at assignment time, so a missing Value is caught when it is set
                // rather than when the node is built.
                set => this.value.SetValue(value??throw new ArgumentNullException(nameof(value), "Value value can't be null."), this);
            }
            /// <summary>
            /// The TNode constraint requires a class that implements ITSqlQueryStoreOption, so any
            /// concrete option node builder can be stored here.
            /// </summary>
            public TBuilder GetValueBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ITSqlQueryStoreOption where TBuilder : global::Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<global::Miberia.Transact.Sql.Ast.ITSqlQueryStoreOption, TNode, TBuilder>(factory, ref value);
            public void SetValueBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : class, ITSqlQueryStoreOption => value.SetBuilder(builder, this);
            public global::Zenletia.Common.AST.MemberProxy<global::Miberia.Transact.Sql.Ast.ITSqlQueryStoreOption?> GetValueSlot() => CreateMemberProxy<Builder, global::Miberia.Transact.Sql.Ast.ITSqlQueryStoreOption?>(this, static builder => ref builder.value);

            /// <summary>
            /// Both paths take the member through value.GetValue(). With an origin, a null result
            /// makes Copy fall back to the origin's Value. Without one, a null reaches
            /// TSqlEmit.QueryStoreOption, and any ArgumentNullException from it is turned into a
            /// missing-member exception.
            /// </summary>
            protected override TSqlQueryStoreOption BuildImpl()
            {
                if(Origin != null)
                    return Origin.Copy(value.GetValue(), CopyTrackerToken);
                else
                    try
                    {
                        return
                            TSqlEmit.Instance.QueryStoreOption(
                                value: value.GetValue(),
                                comments: Comments);
                    }
                    catch(ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
            }
        }

        [ExcludeFromCodeCoverage, SuppressMessage("Usage", "CA2237:Mark ISerializable types with serializable", Justification="New Tools NodeFactory classes are serialized through a serialization surrogate.")]
        private class NodeFactory : global::Zenletia.Common.AST.Factory<TSqlQueryStoreOption, Builder>
        {
            /// <summary>
            /// The error nodes are created through the constructors that leave Query_Store and
            /// Value unset.
            /// </summary>
            protected override TSqlQueryStoreOption CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location) => new TSqlQueryStoreOption(ref location);
            protected override TSqlQueryStoreOption CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) => new TSqlQueryStoreOption(text);
            /// <summary>
            /// The builder starts from the given node, so building without changes yields a copy of
            /// that node.
            /// </summary>
            public override Builder CreateBuilder(TSqlQueryStoreOption node) => new Builder(node);
        }
    }
}
#pragma warning restore 612, 618
#pragma warning restore 0642
