/*
 * An immutable Spark SQL syntax tree node for a DBPROPERTIES clause, holding a keyword and an
 * argument list as its two children. The public constructors check both members through
 * MemberValidation and then chain to protected constructors that only assign fields; the error,
 * text and deserialization constructors skip that check. GetSlot and SlotCount expose the children
 * by index, and the nested Serializer writes and reads them in that same order. Copy, Replace and
 * the Builder all create new nodes through SparkEmit.Instance, and the Builder tracks only the
 * argument list, never the keyword.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Spark.Sql.Ast
{
    /// <summary>
    /// A Databases properties
    /// </summary>
    [Category("DDL Content", true, false)]
    [GrammarElement("DBPROPERTIES", true, false)]
    public class SparkDatabaseProperties : SparkCompound
    {
        /// <summary>
        /// Member Name
        /// </summary>
        public const string NodeName = "DatabaseProperties";
        /// <summary>
        /// Member Children
        /// </summary>
        public readonly SparkKeyword DbProperties;
        /// <summary>
        /// Second child, exposed as slot 1 and written second by the serializer.
        /// </summary>
        public readonly SqlArgumentList ArgumentList;
        /// <summary>
        /// Creates a new immutable DatabaseProperties instance.
        /// </summary>
        /// <param name="dbProperties">Database Properties order modifier</param>
        /// <param name="argumentList">Database Properties order argument list</param>
        /// <exception cref="ArgumentNullException">Eventhough It's an Ast node, constructors of the type do guard against null values.</exception>
        [ExcludeFromCodeCoverage]
        internal SparkDatabaseProperties(SparkKeyword dbProperties, SqlArgumentList argumentList)
            : this(MemberValidation(dbProperties, argumentList) ? dbProperties : null, argumentList, 0)
        { }
        /// <summary>
        /// Returns true or throws, so it can sit inside a constructor initializer and run before
        /// any chaining; the conditional around it therefore always passes dbProperties through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SparkKeyword dbProperties, SqlArgumentList argumentList)
        {
            // DbProperties is tested first, so when both members are null the exception names
            // DbProperties.
            string name =
                dbProperties == null ? nameof(DbProperties) :
                argumentList == null ? nameof(ArgumentList) :
                null;
            if (name != null)
                throw new ArgumentNullException(name, $"{nameof(SparkDatabaseProperties)} must not contain null members.");
            return true;
        }
        /// <summary>
        /// Creates a new immutable DatabaseProperties instance.
        /// </summary>
        /// <remarks>
        /// Only used for deserialization and copy operations. Use labeled constructor instead.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        protected SparkDatabaseProperties(SparkKeyword dbProperties, SqlArgumentList argumentList, int __filler)
            : base(0)
        {
            // No null check here; the Serializer uses this constructor and the unused int only
            // tells its signature apart from the validating one.
            this.DbProperties = dbProperties;
            this.ArgumentList = argumentList;
        }

        /// <summary>
        /// Creates a new immutable DatabaseProperties instance with location information.
        /// </summary>
        /// <param name="locationInfo">A location information of where the node locates in original source.</param>
        /// <exception cref="ArgumentNullException">Eventhough It's an Ast node, constructors of the type do guard against null values.</exception>
        [ExcludeFromCodeCoverage]
        internal SparkDatabaseProperties(SparkKeyword dbProperties, SqlArgumentList argumentList, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(dbProperties, argumentList) ? dbProperties : null, argumentList)
        { }
        /// <summary>
        /// Creates a new immutable DatabaseProperties instance with location information.
        /// </summary>
        /// <param name="locationInfo">A location information of where the node locates in original source.</param>
        [ExcludeFromCodeCoverage]
        protected SparkDatabaseProperties(ref LocationInfo locationInfo, SparkKeyword dbProperties, SqlArgumentList argumentList)
            : base(ref locationInfo, false)
        {
            this.DbProperties = dbProperties;
            this.ArgumentList = argumentList;
        }

        /// <summary>
        /// Creates a new instance of the node with error.
        /// </summary>
        /// <remarks>
        /// Only used for deserialization and copy operations. Use constructors with labeled arguments instead.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        protected SparkDatabaseProperties(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node built from raw text, used by NodeFactory.CreateErrorNode(Sequence); both
        /// fields are left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkDatabaseProperties(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Passes isError true to the base, so this is the location-only error node that
        /// NodeFactory creates; fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkDatabaseProperties(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        /// <summary>
        /// Builds from a PlainAtom without setting either field, so both children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkDatabaseProperties(PlainAtom node)
            : base(node)
        { }

        /// <summary>
        /// Gives the node a type for easily identificating its kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get => SparkConstants.DatabaseProperties; }

        /// <summary>
        /// Creates a sequence of node's children from the node
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the keyword and index 1 the argument list, matching SlotCount of 2; any
            // other index, such as 2 or -1, throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.DbProperties);
                case 1:
                    return slot.Fill(this.ArgumentList);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get => 2; }


        /// <summary>
        /// Created on the first read of Factory and reused on later reads.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SparkDatabaseProperties, Builder> Factory
        {
            get
            {
                return factory ??= new NodeFactory();
            }
        }
        [ExcludeFromCodeCoverage]
        public SparkDatabaseProperties Copy(
            SqlArgumentList argumentList = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource =  default
        )
        {
            // The keyword is always carried over from this node; only the argument list can be
            // swapped, and passing null keeps the current one, so Copy() with no arguments yields
            // a node with both original children.
            var copy = SparkEmit.Instance.CreateDatabaseProperties(this.DbProperties, argumentList ?? this.ArgumentList);
            // Links the new node to this one through the optional tracker token source before
            // returning it.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child goes through the replacer context in slot order, and the results feed a
            // fresh node, so a replaced keyword is kept here, unlike Copy.
            return SparkEmit.Instance.CreateDatabaseProperties(
            ctx.Apply<SparkKeyword>(this.DbProperties),
            ctx.Apply<SqlArgumentList>(this.ArgumentList)
            );
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SparkDatabaseProperties, Builder>
        {
            protected override SparkDatabaseProperties CreateErrorNode(ref LocationInfo location)
            {
                return new SparkDatabaseProperties(ref location);
            }

            protected override SparkDatabaseProperties CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkDatabaseProperties(text);
            }
            public override Builder CreateBuilder(SparkDatabaseProperties node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SparkDatabaseProperties>
        {
            /// <summary>
            /// Returns the class constant uniqueKey as this serializer's key.
            /// </summary>
            public override long Key { get => uniqueKey; }

            /// <summary>
            /// Write order must match the read order in CreateObject: keyword first, then argument
            /// list.
            /// </summary>
            protected override void WriteChildren(SparkDatabaseProperties node, SerializerContext ctx)
            {
                ctx.Write(node.DbProperties);
                ctx.Write(node.ArgumentList);
            }

            protected override SparkDatabaseProperties CreateObject(SerializerContext ctx)
            {
                // Reads the two children in written order and uses the non-validating constructor,
                // so null children from the stream are not rejected here.
                return new SparkDatabaseProperties((SparkKeyword)ctx.Read(), (SqlArgumentList)ctx.Read(), 0);
            }
        }
        const long uniqueKey = 639276723765270504L;
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkDatabaseProperties>
        {
            /// <summary>
            /// Only the argument list is editable; the builder has no member for the keyword.
            /// </summary>
            private BaseBuilder.Member<SqlArgumentList> argumentList;
            public Builder(SparkDatabaseProperties origin = default) : base(origin)
            {
                // With the default null origin the builder starts empty and ArgumentList must be
                // set before building.
                if (origin != null)
                {
                    this.argumentList.Value = origin.ArgumentList;
                }
            }
            public override int TypeId { get => SparkConstants.DatabaseProperties; }
            public SqlArgumentList ArgumentList
            {
                get => this.argumentList.Value;
                // Null is rejected at set time rather than at build time.
                set => this.argumentList.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(ArgumentList)} value can't be null."), this);
            }
            public TBuilder GetArgumentListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlArgumentList
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.argumentList);
            public SqlArgumentList.Builder GetArgumentListBuilder() => this.GetArgumentListBuilder(SqlArgumentList.Factory);
            public void SetArgumentListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlArgumentList => this.argumentList.SetBuilder(builder, this);
            /// <summary>
            /// The static lambda returns a reference to the field, so the proxy reads and writes
            /// the builder's own argumentList member.
            /// </summary>
            public MemberProxy<SqlArgumentList> GetArgumentListSlot() => BaseBuilder.CreateMemberProxy(this, static tree => ref tree.argumentList);
            protected override SparkDatabaseProperties BuildImpl()
            {
                // With an origin, Build goes through Copy, which keeps the origin's keyword and
                // records the copy; a nested argument list builder takes precedence over the
                // stored value.
                if (this.Origin != null)
                    return this.Origin.Copy(
                        this.argumentList.Builder?.Build() ?? this.argumentList.Value,
                        CopyTrackerToken
                    );
                // Without an origin the node comes from the emit helper with the builder's
                // comments; if the argument list was never set, the ArgumentNullException is
                // turned into a missing member exception.
                try
                {
                    return SparkEmit.Instance.DatabaseProperties(
                        this.argumentList.Builder?.Build() ?? this.argumentList.Value,
                        Comments
                        );
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

    }
}
