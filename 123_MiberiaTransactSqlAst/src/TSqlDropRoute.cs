/*
 * Represents a T-SQL DROP ROUTE statement as a syntax-tree node with three children: a DROP
 * keyword, a ROUTE keyword and a route name. Nodes come from the constructors, from TSqlEmit (used
 * by Copy, Replace and the builder), or from the nested Serializer, which writes and reads the
 * three children in one fixed order. The Builder changes only the route name. It either copies an
 * existing node with the new name or asks TSqlEmit for a fresh statement. Error nodes for input
 * that failed to parse are made through the lazily created NodeFactory.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;



namespace Miberia.Transact.Sql.Ast
{
    public class TSqlDropRoute : SqlDataDefinitionLanguage, ITSqlAst
    {
        public const string NodeName = "DropRoute";
        readonly static Nil InitToken = TSqlLanguageServices.InitToken;
        static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key so that serialized data can be matched back to this node
        /// type's serializer.
        /// </summary>
        const long uniqueKey = 639311233730116450L;

        #region Node Members

        public readonly SqlKeyword Drop;
        public readonly TSqlKeyword Route;
        public readonly SqlName RouteName;

        /// <summary>
        /// MemberValidation runs inside the chained call and throws ArgumentNullException before
        /// any member is assigned. When it returns true, the arguments pass unchanged to the
        /// unvalidated constructor, whose int argument only selects that overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlDropRoute(SqlKeyword drop, TSqlKeyword route, SqlName routeName)
            : this(MemberValidation(drop, route, routeName) ? drop : null, route, routeName, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword drop, TSqlKeyword route, SqlName routeName)
        {
            // Only the first null in the order Drop, Route, RouteName is reported. For example,
            // with both Route and RouteName null, the exception names "Route".
            var paramName = drop == null ? "Drop" : route == null ? "Route" : routeName == null ? "RouteName" : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "TSqlDropRoute must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Assigns the members without null checks. The serializer calls this constructor directly,
        /// so deserialized children are not checked again.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlDropRoute(SqlKeyword drop, TSqlKeyword route, SqlName routeName, int __filler)
            : base(0)
        {
            // Reading InitToken makes sure this type's static fields, and with them
            // TSqlLanguageServices.InitToken, are initialized before the node is used.
            _ = InitToken;
            Drop = drop;
            Route = route;
            RouteName = routeName;
        }
        /// <summary>
        /// Validates the same way as the first constructor, then hands the LocationInfo to the base
        /// together with the children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlDropRoute(SqlKeyword drop, TSqlKeyword route, SqlName routeName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, route, routeName) ? drop : null, route, routeName) { }

        [ExcludeFromCodeCoverage]
        protected TSqlDropRoute(ref LocationInfo locationInfo, SqlKeyword drop, TSqlKeyword route, SqlName routeName)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Drop = drop;
            Route = route;
            RouteName = routeName;
        }
        [ExcludeFromCodeCoverage]
        protected TSqlDropRoute(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal TSqlDropRoute(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Called by NodeFactory.CreateErrorNode. It passes isError true to the base and assigns no
        /// children, so Drop, Route and RouteName stay null on such a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlDropRoute(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlDropRoute(PlainAtom node) : base(node) { _ = InitToken; }
        #endregion

        #region Tree Impl
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.DropRoute; } }

        #region SlotAccess

        /// <summary>
        /// Exposes the children by position in source order for generic tree walking. Indexes 0 to
        /// 2 must agree with SlotCount, and any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Drop);
                case 1: return slot.Fill(Route);
                case 2: return slot.Fill(RouteName);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        #endregion

        /// <summary>
        /// The factory is created on first access and reused after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlDropRoute, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// The copy reuses this node's keywords. A null routeName keeps the existing RouteName, so
        /// this method cannot clear the name. The new node and the optional token source are then
        /// passed to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDropRoute Copy(SqlName routeName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var x = TSqlEmit.Instance.CreateDropRoute(Drop, Route, (routeName??RouteName));
             TrackCopy(x, trackerTokenSource);
            return x;
        }

        #region Replace
        /// <summary>
        /// Rebuilds the node through TSqlEmit with ctx applied to every child, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateDropRoute(ctx.Apply(Drop), ctx.Apply(Route), ctx.Apply(RouteName));
        }
        #endregion
        #endregion
        #region Tree Service

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }

        #endregion

        #region Builder
        /// <summary>
        /// Error nodes come from either the location constructor or the raw-text constructor, and
        /// CreateBuilder starts a Builder from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlDropRoute, Builder>
        {
            protected override TSqlDropRoute CreateErrorNode(ref LocationInfo location)
            { return new TSqlDropRoute(ref location); }
            protected override TSqlDropRoute CreateErrorNode(Sequence<PlainAtom> text)
            { return new TSqlDropRoute(text); }
            public override Builder CreateBuilder(TSqlDropRoute node)
            { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlDropRoute>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Children are written in the order CreateObject reads them back. Changing one side
            /// without the other breaks deserialization.
            /// </summary>
            protected override void WriteChildren(TSqlDropRoute node, SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Route);
                ctx.Write(node.RouteName);
            }
            protected override TSqlDropRoute CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the reads follow the write order.
                // Because the unvalidated constructor is used, a null child read here produces a
                // node with that member null rather than an exception.
                return new TSqlDropRoute((SqlKeyword)ctx.Read(), (TSqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlDropRoute>
        {
            /// <summary>
            /// When editing an existing node, only the route name is taken over. The keywords are
            /// never stored in the builder.
            /// </summary>
            public Builder(TSqlDropRoute origin = null) : base(origin) { if (origin != null) { this.routeName.Value = origin.RouteName; } }
            public override int TypeId
            { get { return TSqlConstants.DropRoute; } }
            #region Builder RouteName

            private Member<SqlName> routeName;
            public SqlName RouteName
            {
                get { return this.routeName.Value; }
                // Null is rejected here. A name that was never set is dealt with in BuildImpl
                // instead.
                set { this.routeName.SetValue(value ?? throw new ArgumentNullException("value", "RouteName value can't be null."), this); }
            }

            public TBuilder GetRouteNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.routeName);
            }
            public void SetRouteNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.routeName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetRouteNameSlot()
            {
                // The static lambda returns the field by reference, so the proxy reaches this
                // builder's routeName member in place.
                return CreateMemberProxy(this, static builder => ref builder.routeName);
            }

            #endregion
            /// <summary>
            /// With an origin, the result is a copy that keeps the origin's keywords, and a null
            /// name keeps the origin's RouteName because Copy treats null as "unchanged". Without
            /// an origin, TSqlEmit builds the whole statement from the name and the builder's
            /// comments. Any ArgumentNullException raised there is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override TSqlDropRoute BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(routeName.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.DropRoute(routeName.GetValue(), comments:this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

        }
        #endregion
    }
}
