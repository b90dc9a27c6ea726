/*
 * Represents the XMLTYPE column properties clause as an immutable syntax tree node with five
 * members: the XMLType keyword, an optional COLUMN keyword, the column name, and optional storage
 * and schema parts. The internal constructors reject a null keyword or name. Deserialization and
 * error nodes use overloads that skip that check. GetSlot and SlotCount expose the members by
 * index in declaration order, and the serializer writes and reads them in that same order. The
 * nested Builder holds editable copies of the members and makes a new node, either by copying an
 * origin node or by emitting a fresh one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
 
namespace Miberia.Ora.Sql.Ast
{
    public class OraXMLTypeColumnProperties : OraColumnProperty
    {
        public readonly OraKeyword     XMLType;
        public readonly Option<SqlKeyword>     Column;
        public readonly SqlName     ColumnName;
        public readonly Option<OraXMLTypeStorage>     XMLTypeStorage;
        public readonly Option<OraXMLSchemaSpec>     XMLSchemaSpec;

        public const string NodeName = "XMLTypeColumnProperties";
        /// <summary>
        /// Created on the first read of Factory and then shared by every caller.
        /// </summary>
        private static OraXMLTypeColumnProperties.NodeFactory factory;

        /// <summary>
        /// Returned as the serializer Key so that a stream entry can be matched back to this node
        /// type.
        /// </summary>
        private const long uniqueKey = 639276723778421353L;

        /// <summary>
        /// MemberValidation runs inside the chained-constructor argument, so the check happens
        /// before any field is assigned. It returns true, so the ternary passes xMLType through,
        /// and the trailing 0 selects the overload that does not validate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraXMLTypeColumnProperties(OraKeyword     xMLType, Option<SqlKeyword>     column, SqlName     columnName, Option<OraXMLTypeStorage>     xMLTypeStorage, Option<OraXMLSchemaSpec>     xMLSchemaSpec)
            : this(MemberValidation(xMLType, columnName) ? xMLType : null, column, columnName, xMLTypeStorage, xMLSchemaSpec, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword     xMLType, SqlName     columnName)
        {
            // XMLType is checked before ColumnName, so when both are null the exception names
            // XMLType. Option members are not checked because an empty option is allowed.
            string memberName = xMLType == null ? "XMLType" : columnName == null ? "ColumnName" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "OraXMLTypeColumnProperties must not contain null members.");
            }
            
            // Returns true only so the call can sit inside a constructor-initializer expression.
            return true;
        }

        /// <summary>
        /// Assigns the members without validation. The validating overload chains here, and the
        /// deserializer calls it directly. The int parameter only tells this signature apart from
        /// the internal one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraXMLTypeColumnProperties(OraKeyword     xMLType, Option<SqlKeyword>     column, SqlName     columnName, Option<OraXMLTypeStorage>     xMLTypeStorage, Option<OraXMLSchemaSpec>     xMLSchemaSpec, int __filler)
            : base(0)
        {
            this.XMLType = xMLType;
            this.Column = column;
            this.ColumnName = columnName;
            this.XMLTypeStorage = xMLTypeStorage;
            this.XMLSchemaSpec = xMLSchemaSpec;


        }


        /// <summary>
        /// Applies the same validation as the other internal constructor and also records the
        /// source location, which is passed by ref down to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraXMLTypeColumnProperties(OraKeyword     xMLType, Option<SqlKeyword>     column, SqlName     columnName, Option<OraXMLTypeStorage>     xMLTypeStorage, Option<OraXMLSchemaSpec>     xMLSchemaSpec, ref LocationInfo     locationInfo)
            : this(ref locationInfo, MemberValidation(xMLType, columnName) ? xMLType : null, column, columnName, xMLTypeStorage, xMLSchemaSpec)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraXMLTypeColumnProperties(ref     LocationInfo     locationInfo, OraKeyword     xMLType, Option<SqlKeyword>     column, SqlName     columnName, Option<OraXMLTypeStorage>     xMLTypeStorage, Option<OraXMLSchemaSpec>     xMLSchemaSpec)
            : base(ref     locationInfo, false)
        {
            this.XMLType = xMLType;
            this.Column = column;
            this.ColumnName = columnName;
            this.XMLTypeStorage = xMLTypeStorage;
            this.XMLSchemaSpec = xMLSchemaSpec;


        }

        /// <summary>
        /// Error-node constructors like this one pass only location or text to the base and leave
        /// every member unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraXMLTypeColumnProperties(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraXMLTypeColumnProperties(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Makes an error node from a location, with isError set to true in the base;
        /// NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraXMLTypeColumnProperties(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraXMLTypeColumnProperties(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.XMLTypeColumnProperties;

        /// <summary>
        /// Indexes 0 to 4 map to the members in declaration order. Optional members fill the slot
        /// through their Option, required ones directly. Any other index throws, which matches the
        /// SlotCount of 5.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref     Slot     slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.XMLType);

                case 1:
                    return this.Column.Fill(ref     slot);

                case 2:
                    return slot.Fill(this.ColumnName);

                case 3:
                    return this.XMLTypeStorage.Fill(ref     slot);

                case 4:
                    return this.XMLSchemaSpec.Fill(ref     slot);

                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }


        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 5;
            }
        }


        /// <summary>
        /// Lazily creates the shared NodeFactory on first access and returns the cached instance
        /// afterward.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraXMLTypeColumnProperties, OraXMLTypeColumnProperties.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new OraXMLTypeColumnProperties.NodeFactory());
            }
        }


        /// <summary>
        /// Each argument left null keeps this node's value. For column, true gives the COLUMN
        /// keyword, false gives an empty option and null keeps the current one. For example,
        /// Copy(column: false) on a node with COLUMN drops the keyword and keeps everything else.
        /// XMLType is always carried over, and the new node is registered with the tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraXMLTypeColumnProperties Copy(bool? column = null, SqlName columnName = null, Option<OraXMLTypeStorage>? xMLTypeStorage = null, Option<OraXMLSchemaSpec>? xMLSchemaSpec = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateXMLTypeColumnProperties(
                     this.XMLType,
                     column.HasValue ? (column.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Column : Option.Empty) : this.Column,
                     columnName ?? this.ColumnName,
                     xMLTypeStorage ?? this.XMLTypeStorage,
                     xMLSchemaSpec ?? this.XMLSchemaSpec);
            TrackCopy(result, trackerTokenSource);
            return result;

        }

        /// <summary>
        /// Rebuilds the node with each member passed through the replacer context. A replacement
        /// anywhere below therefore gives a new parent instead of changing this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateXMLTypeColumnProperties(
                ctx.Apply<OraKeyword>(this.XMLType),
                ctx.Apply<SqlKeyword>(this.Column),
                ctx.Apply<SqlName>(this.ColumnName),
                ctx.Apply<OraXMLTypeStorage>(this.XMLTypeStorage),
                ctx.Apply<OraXMLSchemaSpec>(this.XMLSchemaSpec));


        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraXMLTypeColumnProperties, OraXMLTypeColumnProperties.Builder>
        {
            protected override OraXMLTypeColumnProperties CreateErrorNode(ref LocationInfo location)
            {
                return new OraXMLTypeColumnProperties(ref location);
            }

            protected override OraXMLTypeColumnProperties CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraXMLTypeColumnProperties(text);
            }
            
            public override OraXMLTypeColumnProperties.Builder CreateBuilder(OraXMLTypeColumnProperties node)
            {
                return new OraXMLTypeColumnProperties.Builder(node);
            }
        }


        /// <summary>
        /// Exported through MEF as a serializer delegate so that the serialization framework can
        /// discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraXMLTypeColumnProperties>
        {
            public override long Key => OraXMLTypeColumnProperties.uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject: keyword, optional COLUMN,
            /// name, optional storage, optional schema.
            /// </summary>
            protected override void WriteChildren(OraXMLTypeColumnProperties node, SerializerContext ctx)
            {
                ctx.Write<OraKeyword>(node.XMLType);
                node.Column.Serialize(ctx);
                ctx.Write<SqlName>(node.ColumnName);
                node.XMLTypeStorage.Serialize(ctx);
                node.XMLSchemaSpec.Serialize(ctx);



            }

            /// <summary>
            /// Uses the filler constructor, so deserialized nodes skip the null check on XMLType
            /// and ColumnName.
            /// </summary>
            protected override OraXMLTypeColumnProperties CreateObject(SerializerContext ctx)
            {
                return new OraXMLTypeColumnProperties(
                (OraKeyword)ctx.Read(),
                Option<SqlKeyword>.Read(ctx),
                (SqlName)ctx.Read(),
                Option<OraXMLTypeStorage>.Read(ctx),
                Option<OraXMLSchemaSpec>.Read(ctx),
                0);
                

            }
        }
        /// <summary>
        /// Only the COLUMN flag, the name and the two optional parts can be edited here; XMLType is
        /// not held by the builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraXMLTypeColumnProperties>
        {
            /// <summary>
            /// Null means unspecified: with an origin, the origin's COLUMN keyword is kept at build
            /// time, while true or false forces it on or off.
            /// </summary>
            private bool? column;

            
            private Member<SqlName>     columnName;

            private Member<OraXMLTypeStorage>     xMLTypeStorage;

            private Member<OraXMLSchemaSpec>     xMLSchemaSpec;



            public Builder(OraXMLTypeColumnProperties origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Only a present keyword sets the flag, and then to true. An absent one leaves
                    // it null, which Copy treats as keeping the origin's value.
                    if (origin.Column.HasValue)
                    {
                        column = origin.Column.HasValue;
                    }

                    // The name is required, so it is copied unconditionally, while the optional
                    // parts are copied only when present.
                    columnName.Value = origin.ColumnName;
                    if (origin.XMLTypeStorage.HasValue)
                    {
                        xMLTypeStorage.Value = origin.XMLTypeStorage.Value;
                    }

                    if (origin.XMLSchemaSpec.HasValue)
                    {
                        xMLSchemaSpec.Value = origin.XMLSchemaSpec.Value;
                    }

                }
            }

            public override int TypeId => OraConstants.XMLTypeColumnProperties;


            public bool? Column
            {
                get { return column; }
                set { column = value; SetModified(); }
            }

            public SqlName ColumnName
            {
                get
                {
                    return columnName.Value;
                }
                set
                {
                    // Null is rejected at assignment time rather than at build time.
                    columnName.SetValue(value ?? throw new ArgumentNullException("value", "ColumnName value can't be null."), this);
                }
            }

            /// <summary>
            /// Hands the member field to the base GetBuilder helper by ref, so the helper can
            /// attach a child builder to this builder's own field.
            /// </summary>
            public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref columnName);
            }
            public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                columnName.SetBuilder(builder, this);
            }
            /// <summary>
            /// The proxy reaches the field through a ref-returning lambda, so writes through it go
            /// to this builder's member.
            /// </summary>
            public MemberProxy<SqlName> GetColumnNameSlot()
            {
                return CreateMemberProxy<OraXMLTypeColumnProperties.Builder, SqlName>(this, builder => ref builder.columnName);
            }

            public OraXMLTypeStorage     XMLTypeStorage
            {
                get
                {
                    return xMLTypeStorage.Value;
                }
                set
                {
                    xMLTypeStorage.SetValue(value, this);
                }
            }

            public TBuilder GetXMLTypeStorageBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraXMLTypeStorage where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref xMLTypeStorage);
            }
            /// <summary>
            /// Convenience overload that uses the storage node's default factory and builder type.
            /// </summary>
            public OraXMLTypeStorage.Builder GetXMLTypeStorageBuilder()
            {
                return GetXMLTypeStorageBuilder<OraXMLTypeStorage, OraXMLTypeStorage.Builder>(OraXMLTypeStorage.Factory);
            }
            public void SetXMLTypeStorageBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraXMLTypeStorage
            {
                xMLTypeStorage.SetBuilder(builder, this);
            }
            public MemberProxy<OraXMLTypeStorage> GetXMLTypeStorageSlot()
            {
                return CreateMemberProxy<OraXMLTypeColumnProperties.Builder, OraXMLTypeStorage>(this, builder => ref builder.xMLTypeStorage);
            }

            public OraXMLSchemaSpec     XMLSchemaSpec
            {
                get
                {
                    return xMLSchemaSpec.Value;
                }
                set
                {
                    xMLSchemaSpec.SetValue(value, this);
                }
            }

            public TBuilder GetXMLSchemaSpecBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraXMLSchemaSpec where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref xMLSchemaSpec);
            }
            public void SetXMLSchemaSpecBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraXMLSchemaSpec
            {
                xMLSchemaSpec.SetBuilder(builder, this);
            }
            public MemberProxy<OraXMLSchemaSpec> GetXMLSchemaSpecSlot()
            {
                return CreateMemberProxy<OraXMLTypeColumnProperties.Builder, OraXMLSchemaSpec>(this, builder => ref builder.xMLSchemaSpec);
            }

            /// <summary>
            /// For the optional parts, a pending child builder takes precedence over a stored
            /// value. With an origin, the result is a Copy of it. Otherwise a new node is emitted,
            /// and an ArgumentNullException from a missing required member is converted through
            /// GetMissingMemberException.
            /// </summary>
            protected override OraXMLTypeColumnProperties BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                                column,
                                columnName.GetValue(),
                                Option.New(xMLTypeStorage.Builder?.Build() ?? xMLTypeStorage.Value),
                                Option.New(xMLSchemaSpec.Builder?.Build() ?? xMLSchemaSpec.Value),
                                CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.XMLTypeColumnProperties(
                                columnName.GetValue(),
                                column,
                                xMLTypeStorage.Builder?.Build() ?? xMLTypeStorage.Value,
                                xMLSchemaSpec.Builder?.Build() ?? xMLSchemaSpec.Value,
                                Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

    }
}
