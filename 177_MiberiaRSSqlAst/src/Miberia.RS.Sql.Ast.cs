/*
 * Defines two immutable syntax-tree node types for an SQL dialect: a serde-properties clause made
 * of two keywords and an argument list, and a location option made of a keyword and a literal
 * path. Nodes are created by validating constructors that reject null members, or by unvalidated
 * and error constructors used for deserialization and error recovery. Each node exposes its
 * children through numbered slots, which the serializer writes and reads in the same order. A
 * lazily created factory supplies error nodes and builders. Builders, Copy and Replace all produce
 * new nodes through RSEmit.Instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.RS.Sql.Ast
{
    /// <summary>
    /// Node for the serde-properties clause; all three members are readonly, so any change means
    /// producing a new node through Copy, Replace or a Builder.
    /// </summary>
    public class RSWithSerdeProperties : RSCompound
    {
        public readonly SqlKeyword With;
        public readonly RSKeyword SerdeProperties;
        public readonly SqlArgumentList Properties;
        /// <summary>
        /// Hides the inherited NodeName constant with this node's own name; code that reads
        /// NodeName through the base type still gets the base value.
        /// </summary>
        new public const string NodeName = "WithSerdeProperties";

        #region Factories
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key and distinct from RSLocation's key.
        /// </summary>
        private const long uniqueKey = 639276723832823870L;

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null member throws before
        /// any base constructor runs; its true result only lets with pass through unchanged to the
        /// filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSWithSerdeProperties(SqlKeyword with, RSKeyword serdeProperties, SqlArgumentList properties)
            : this(MemberValidation(with, serdeProperties, properties) ? with : null, serdeProperties, properties, 0)
        { }

        /// <summary>
        /// Reports the first null member in the order With, SerdeProperties, Properties; for
        /// example, a non-null with and a null serdeProperties throw ArgumentNullException with
        /// parameter name "SerdeProperties". Otherwise it returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword with, RSKeyword serdeProperties, SqlArgumentList properties)
        {
            string field = with == null ? nameof(With) : serdeProperties == null ? nameof(SerdeProperties) : properties == null ? nameof(Properties) : null;
            if (null != field)
                throw new System.ArgumentNullException(field, $"{nameof(RSWithSerdeProperties)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused __filler argument only gives this unvalidated overload a distinct signature;
        /// Serializer.CreateObject calls it directly, so deserialized nodes skip the null check and
        /// are built through base(0) rather than from LocationInfo.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSWithSerdeProperties(SqlKeyword with, RSKeyword serdeProperties, SqlArgumentList properties, int __filler)
            : base(0)
        {
            this.With = with;
            this.SerdeProperties = serdeProperties;
            this.Properties = properties;
        }

        /// <summary>
        /// Location-aware form of the validating constructor: the same null check runs, then the
        /// node is built from locationInfo as a non-error node, since isError is false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSWithSerdeProperties(SqlKeyword with, RSKeyword serdeProperties, SqlArgumentList properties, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(with, serdeProperties, properties) ? with : null, serdeProperties, properties)
        { }

        [ExcludeFromCodeCoverage]
        protected RSWithSerdeProperties(ref LocationInfo locationInfo, SqlKeyword with, RSKeyword serdeProperties, SqlArgumentList properties)
            : base(ref locationInfo, false)
        {
            this.With = with;
            this.SerdeProperties = serdeProperties;
            this.Properties = properties;
        }
        /// <summary>
        /// Forwards isError to the base; the members are never assigned here and stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSWithSerdeProperties(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }
        /// <summary>
        /// Error node built from raw text; its members are left null, so code handling error nodes
        /// must not assume With, SerdeProperties or Properties are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSWithSerdeProperties(Sequence<PlainAtom> text)
            : base(text)
        { }
        /// <summary>
        /// Error node for a source location; it always passes isError true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSWithSerdeProperties(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }
        [ExcludeFromCodeCoverage]
        protected RSWithSerdeProperties(PlainAtom node) : base(node)
        { }

        /// <summary>
        /// Same tag as Builder.TypeId, both RSConstants.WithSerdeProperties.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => RSConstants.WithSerdeProperties;

        /// <summary>
        /// Maps a slot index to a child in source order: 0 is With, 1 is SerdeProperties, 2 is
        /// Properties; any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.With);
                case 1: return slot.Fill(this.SerdeProperties);
                case 2: return slot.Fill(this.Properties);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Created on first access and reused from the static field afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<RSWithSerdeProperties, Builder> Factory
        {
            get
            {
                if (factory == null)
                    factory = new NodeFactory();
                return factory;
            }
        }

        /// <summary>
        /// Passing null for properties keeps the current list, so Copy() with no arguments gives a
        /// new node with the same three members; the keyword members are always reused. TrackCopy
        /// then records the copy against trackerTokenSource.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSWithSerdeProperties Copy(SqlArgumentList properties = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = RSEmit.Instance.CreateWithSerdeProperties(this.With, SerdeProperties, properties ?? Properties);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer context to every child and rebuilds the node from the results
        /// through RSEmit.Instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return RSEmit.Instance.CreateWithSerdeProperties(ctx.Apply(this.With), ctx.Apply(this.SerdeProperties), ctx.Apply(this.Properties));
        }

        /// <summary>
        /// Supplies error nodes from a location or from raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSWithSerdeProperties, Builder>
        {
            protected override RSWithSerdeProperties CreateErrorNode(ref LocationInfo location)
            {
                return new RSWithSerdeProperties(ref location);
            }
            protected override RSWithSerdeProperties CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSWithSerdeProperties(text);
            }
            public override Builder CreateBuilder(RSWithSerdeProperties node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serializer

        /// <summary>
        /// The Export attribute makes the serializer available to MEF composition as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSWithSerdeProperties>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes children in slot order; CreateObject reads them back in that same order, so
            /// the two methods must change together.
            /// </summary>
            protected override void WriteChildren(RSWithSerdeProperties node, SerializerContext ctx)
            {
                ctx.Write(node.With);
                ctx.Write(node.SerdeProperties);
                ctx.Write(node.Properties);
            }

            protected override RSWithSerdeProperties CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated filler constructor; a cast throws InvalidCastException if
                // the stream holds a different node type at that position.
                return new RSWithSerdeProperties((SqlKeyword)ctx.Read(), (RSKeyword)ctx.Read(), (SqlArgumentList)ctx.Read(), 0);
            }
        }
        #endregion

        #region Builder
        /// <summary>
        /// Mutable builder that tracks only Properties; With and SerdeProperties cannot be set
        /// through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSWithSerdeProperties>
        {
            /// <summary>
            /// Holds either a finished SqlArgumentList as Value or a nested builder for one.
            /// </summary>
            Member<SqlArgumentList> properties;
            public Builder(RSWithSerdeProperties origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.properties.Value = origin.Properties;
                }
            }

            public override int TypeId => RSConstants.WithSerdeProperties;

            public SqlArgumentList Properties
            {
                get { return this.properties.Value; }
                // Null is rejected at assignment instead of surfacing later at build time.
                set { this.properties.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(Properties)} value can't be null."), this); }
            }

            /// <summary>
            /// Returns a nested builder for Properties, obtained through GetBuilder with the given
            /// factory.
            /// </summary>
            public TBuilder GetPropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlArgumentList where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.properties);
            }

            /// <summary>
            /// Shortcut that passes SqlArgumentList.Factory as the factory.
            /// </summary>
            public SqlArgumentList.Builder GetPropertiesBuilder()
            {
                return GetPropertiesBuilder(SqlArgumentList.Factory);
            }

            public void SetPropertiesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlArgumentList
            {
                this.properties.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref-returning lambda lets the proxy read and write this builder's properties
            /// field in place.
            /// </summary>
            public MemberProxy<SqlArgumentList> GetPropertiesSlot()
            {
                return CreateMemberProxy<Builder, SqlArgumentList>(this, (builder) => ref builder.properties);
            }

            /// <summary>
            /// With an origin, the nested builder's result, or else the stored value, replaces
            /// Properties in a copy of the origin, which keeps its keywords and copy tracking.
            /// Without an origin, RSEmit.Instance.WithSerdeProperties builds a fresh node that also
            /// receives the collected Comments.
            /// </summary>
            protected override RSWithSerdeProperties BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.properties.Builder?.Build() ?? this.properties.Value, this.CopyTrackerToken);
                }

                try
                {
                    return RSEmit.Instance.WithSerdeProperties(this.properties.Builder?.Build() ?? this.properties.Value, Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // A null member that surfaces as ArgumentNullException is rethrown as the
                    // exception GetMissingMemberException makes from it.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Node for a location option holding a path literal; its interfaces type it as a create-table
    /// option, create-table property, DDL option and external-table option.
    /// </summary>
    public class RSLocation : RSCompound, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption, IRSExternalTableOption
    {
        public readonly SqlKeyword Location;
        public readonly SqlLiteralExpr Path;
        new public const string NodeName = "Location";

        #region Factories
        private static NodeFactory factory;
        /// <summary>
        /// Returned as this Serializer's Key and distinct from RSWithSerdeProperties's key.
        /// </summary>
        private const long uniqueKey = 639276723832825846L;

        [ExcludeFromCodeCoverage]
        internal RSLocation(SqlKeyword location, SqlLiteralExpr path)
            : this(MemberValidation(location, path) ? location : null, path, 0)
        { }

        /// <summary>
        /// Checks Location first, then Path; a null location reports NodeName, whose value is
        /// "Location", and a null path reports "Path".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword location, SqlLiteralExpr path)
        {
            string field = location == null ? NodeName : path == null ? nameof(Path) : null;
            if (null != field)
                throw new System.ArgumentNullException(field, $"{nameof(RSLocation)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused __filler argument only separates this unvalidated overload from the
        /// validating one; deserialization calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSLocation(SqlKeyword location, SqlLiteralExpr path, int __filler)
            : base(0)
        {
            this.Location = location;
            this.Path = path;
        }

        /// <summary>
        /// Location-aware validating constructor; after the null check the node is built from
        /// locationInfo as a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSLocation(SqlKeyword location, SqlLiteralExpr path, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(location, path) ? location : null, path)
        { }

        [ExcludeFromCodeCoverage]
        protected RSLocation(ref LocationInfo locationInfo, SqlKeyword location, SqlLiteralExpr path)
            : base(ref locationInfo, false)
        {
            this.Location = location;
            this.Path = path;
        }
        [ExcludeFromCodeCoverage]
        protected RSLocation(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }
        /// <summary>
        /// Error node from raw text; Location and Path stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSLocation(Sequence<PlainAtom> text)
            : base(text)
        { }
        [ExcludeFromCodeCoverage]
        protected internal RSLocation(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }
        [ExcludeFromCodeCoverage]
        protected RSLocation(PlainAtom node) : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => RSConstants.Location;

        /// <summary>
        /// Slot 0 is Location and slot 1 is Path; any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Location);
                case 1: return slot.Fill(this.Path);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<RSLocation, Builder> Factory
        {
            get
            {
                if (factory == null)
                    factory = new NodeFactory();
                return factory;
            }
        }

        /// <summary>
        /// A null path keeps the current one; the Location keyword is always reused, and TrackCopy
        /// links the copy to trackerTokenSource.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSLocation Copy(SqlLiteralExpr path = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = RSEmit.Instance.CreateLocation(this.Location, path ?? Path);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node from the replacer's result for each child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return RSEmit.Instance.CreateLocation(ctx.Apply(this.Location), ctx.Apply(this.Path));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSLocation, Builder>
        {
            protected override RSLocation CreateErrorNode(ref LocationInfo location)
            {
                return new RSLocation(ref location);
            }
            protected override RSLocation CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSLocation(text);
            }
            public override Builder CreateBuilder(RSLocation node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSLocation>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Write order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(RSLocation node, SerializerContext ctx)
            {
                ctx.Write(node.Location);
                ctx.Write(node.Path);
            }

            protected override RSLocation CreateObject(SerializerContext ctx)
            {
                // Bypasses null validation through the filler constructor; the casts assume the
                // written order.
                return new RSLocation((SqlKeyword)ctx.Read(), (SqlLiteralExpr)ctx.Read(), 0);
            }
        }
        #endregion

        #region Builder
        /// <summary>
        /// Mutable builder that tracks only Path; the Location keyword is not settable here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSLocation>
        {
            Member<SqlLiteralExpr> path;
            public Builder(RSLocation origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.path.Value = origin.Path;
                }
            }

            public override int TypeId => RSConstants.Location;

            public SqlLiteralExpr Path
            {
                get { return this.path.Value; }
                // Null is rejected at assignment rather than when building.
                set { this.path.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(Path)} value can't be null."), this); }
            }

            public TBuilder GetPathBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.path);
            }

            public void SetPathBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
            {
                this.path.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref-returning lambda lets the proxy work on this builder's path field in place.
            /// </summary>
            public MemberProxy<SqlLiteralExpr> GetPathSlot()
            {
                return CreateMemberProxy<Builder, SqlLiteralExpr>(this, (builder) => ref builder.path);
            }

            /// <summary>
            /// With an origin, a copy is made with only Path replaced; otherwise
            /// RSEmit.Instance.Location builds a fresh node with Comments. path.GetValue() supplies
            /// the path in both branches.
            /// </summary>
            protected override RSLocation BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.path.GetValue(), this.CopyTrackerToken);
                }

                try
                {
                    return RSEmit.Instance.Location(this.path.GetValue(), Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // A null member reported as ArgumentNullException is rethrown as the exception
                    // GetMissingMemberException makes from it.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
