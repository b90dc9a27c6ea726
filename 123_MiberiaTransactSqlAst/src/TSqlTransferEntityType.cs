/*
 * Defines the syntax-tree node for the entity-type part of a Transact-SQL TRANSFER statement: five
 * optional keywords (OBJECT, TYPE, XML, SCHEMA, COLLECTION) plus a required scope-resolution
 * operator. The internal constructors reject a null operator, and the protected ones store the
 * values as given. Tree walkers read the six children through GetSlot, in field order. Copy and
 * the Builder turn a nullable flag per keyword into present, absent or unchanged, and rebuild the
 * node through TSqlEmit. The nested Serializer writes the children in that same order and reads
 * them back in that order.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

#pragma warning disable 0168, 0219
namespace Miberia.Transact.Sql.Ast
{
    #region TSqlTransferEntityType

    /// <summary>
    /// Represents a Transact-SQL entity type in a TRANSFER statement
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class TSqlTransferEntityType : TSqlCompound
    {
        /// <summary>
        /// Each keyword field is an Option: empty when the keyword was not written, otherwise the
        /// keyword token itself.
        /// </summary>
        public readonly Option<SqlKeyword> Object;

        public readonly Option<SqlKeyword> Type;

        public readonly Option<SqlKeyword> Xml;

        public readonly Option<SqlKeyword> Schema;

        public readonly Option<TSqlKeyword> Collection;

        /// <summary>
        /// Required child; it is the only member MemberValidation checks, and GetSlot and the
        /// serializer handle it without an Option wrapper.
        /// </summary>
        public readonly TSqlOperator ScopeResolution;

        /// <summary>
        /// The AST node name for this class
        /// </summary>
        public const string NodeName = "TransferEntityType";

        private static NodeFactory factory;

        /// <summary>
        /// Key the Serializer reports as its Key property.
        /// </summary>
        private const long uniqueKey = 639283858058102912L;

        /// <summary>
        /// Throws for a null operator and otherwise returns true, so it can sit inside a
        /// constructor's argument list and run before the chained constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlOperator scopeResolution)
        {
            if (scopeResolution == null) throw new System.ArgumentNullException("ScopeResolution", "TSqlTransferEntityType must not contain null members.");
            return true;
        }

        #region Constructors

        [ExcludeFromCodeCoverage]
        internal TSqlTransferEntityType(Option<SqlKeyword> @object, Option<SqlKeyword> type, Option<SqlKeyword> xml, Option<SqlKeyword> schema, Option<TSqlKeyword> collection, TSqlOperator scopeResolution) : this(MemberValidation(scopeResolution) ? @object : default, type, xml, schema, collection, scopeResolution, 0) { }

        /// <summary>
        /// Same check as the overload above, but the node also records the source location passed
        /// by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlTransferEntityType(Option<SqlKeyword> @object, Option<SqlKeyword> type, Option<SqlKeyword> xml, Option<SqlKeyword> schema, Option<TSqlKeyword> collection, TSqlOperator scopeResolution, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(scopeResolution) ? @object : default, type, xml, schema, collection, scopeResolution) { }

        /// <summary>
        /// Assigns the fields with no null check. The Serializer's CreateObject calls this overload
        /// directly, so deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlTransferEntityType(Option<SqlKeyword> @object, Option<SqlKeyword> type, Option<SqlKeyword> xml, Option<SqlKeyword> schema, Option<TSqlKeyword> collection, TSqlOperator scopeResolution, int __filler)
            : base(0)
        {
            this.Object = @object;
            this.Type = type;
            this.Xml = xml;
            this.Schema = schema;
            this.Collection = collection;
            this.ScopeResolution = scopeResolution;
        }

        /// <summary>
        /// Assigns the fields and passes the location to the base with false as its second
        /// argument, the same flag the error-node constructors set to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlTransferEntityType(ref LocationInfo locationInfo, Option<SqlKeyword> @object, Option<SqlKeyword> type, Option<SqlKeyword> xml, Option<SqlKeyword> schema, Option<TSqlKeyword> collection, TSqlOperator scopeResolution)
            : base(ref locationInfo, false)
        {
            this.Object = @object;
            this.Type = type;
            this.Xml = xml;
            this.Schema = schema;
            this.Collection = collection;
            this.ScopeResolution = scopeResolution;
        }

        /// <summary>
        /// Lets a subclass choose the error flag itself; the children are left unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlTransferEntityType(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory to build an error node from raw text; all six children keep their
        /// default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlTransferEntityType(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Used by NodeFactory to build an error node at a location, passing true as the error
        /// flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlTransferEntityType(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlTransferEntityType(PlainAtom node)
            : base(node)
        {
        }
        #endregion Constructors

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.TransferEntityType;
            }
        }

        #region Children Access

        /// <summary>
        /// Index 0 to 4 map to the five keyword Options and 5 to the operator, in declaration
        /// order. Any other index throws, so SlotCount must stay at 6 to match the switch.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Option.Fill writes into the slot only what the Option holds; the slot's own Fill
                // is used for the required operator.
                case 0: return Object.Fill(ref slot);
                case 1: return Type.Fill(ref slot);
                case 2: return Xml.Fill(ref slot);
                case 3: return Schema.Fill(ref slot);
                case 4: return Collection.Fill(ref slot);
                case 5: return slot.Fill(ScopeResolution);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 6;
            }
        }
        #endregion Children Access

        /// <summary>The factory for TSqlTransferEntityType</summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<TSqlTransferEntityType, Builder> Factory
        {
            get
            {
                // Created on first access and then cached in the static field for every later
                // call.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Each flag is tri-state. Null keeps the current child, true puts in the standard keyword,
        /// and false clears it. For example, Copy(xml: false) on a node that has XML returns a node
        /// without XML with every other child unchanged. ScopeResolution is always carried over as
        /// it is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlTransferEntityType Copy(bool? @object = null, bool? type = null, bool? xml = null, bool? schema = null, bool? collection = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            
            var result = TSqlEmit.Instance.CreateTransferEntityType(

            	@object != null ? @object.Value ? (Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Object : Zenletia.Common.AST.Option.Empty : Object,

            	type != null ? type.Value ? (Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Type : Zenletia.Common.AST.Option.Empty : Type,

            	xml != null ? xml.Value ? (Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Xml : Zenletia.Common.AST.Option.Empty : Xml,

            	schema != null ? schema.Value ? (Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Schema : Zenletia.Common.AST.Option.Empty : Schema,

            	collection != null ? collection.Value ? (TSqlKeyword)Keyword.Collection : Zenletia.Common.AST.Option.Empty : Collection,

            	ScopeResolution);
            
            // Records the copy against the given token source so a Builder can relate the new node
            // to its origin.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer over all six children, the required operator included, and builds
            // a fresh node from the results.
            return TSqlEmit.Instance.CreateTransferEntityType(ctx.Apply(Object), ctx.Apply(Type), ctx.Apply(Xml), ctx.Apply(Schema), ctx.Apply(Collection), ctx.Apply(ScopeResolution));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlTransferEntityType, Builder>
        {
            #region CreateErrorNode

            protected override TSqlTransferEntityType CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlTransferEntityType(ref location);
            }

            protected override TSqlTransferEntityType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlTransferEntityType(text);
            }
            #endregion CreateErrorNode

            #region CreateBuilder

            /// <summary>
            /// Creates an instance builder with copy features for the specified Node
            /// </summary>
            /// <param name="node">The specified node to turn into a Builder</param>
            public override Builder CreateBuilder(TSqlTransferEntityType node)
            {
                return new Builder(node);
            }
            #endregion CreateBuilder
        }


        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlTransferEntityType>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TSqlTransferEntityType node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject. Reordering
                // either side would load children into the wrong fields.
                node.Object.Serialize(ctx);

                node.Type.Serialize(ctx);

                node.Xml.Serialize(ctx);

                node.Schema.Serialize(ctx);

                node.Collection.Serialize(ctx);

                ctx.Write(node.ScopeResolution);

            }

            protected override TSqlTransferEntityType CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the five Options and then the operator
                // are read in the order WriteChildren wrote them.
                return new TSqlTransferEntityType(Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<TSqlKeyword>.Read(ctx), (TSqlOperator) ctx.Read(), 0);
            }
        }

        /// <summary>
        /// This class is used to help building new instances of TSqlTransferEntityType.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlTransferEntityType>
        {
            /// <summary>
            /// These flags follow the meaning of Copy's parameters: null means keep, true means
            /// emit the keyword, false means drop it.
            /// </summary>
            bool? @object;

            bool? type;

            bool? xml;

            bool? schema;

            bool? collection;

            
            /// <summary>
            /// Initializes a new instance of the Builder class.
            /// </summary>
            /// <param name="origin">The original.</param>
            public Builder(TSqlTransferEntityType origin = null) : base(origin)
            {
                // Only keywords present on the origin set their flag to true. Absent ones stay
                // null, not false, so a Build with no edits leaves them absent through Copy's keep
                // rule.
                if(origin != null)
                {
                    if(origin.Object.HasValue)
                    {
                        @object = origin.Object.HasValue;
                    }
                    if(origin.Type.HasValue)
                    {
                        type = origin.Type.HasValue;
                    }
                    if(origin.Xml.HasValue)
                    {
                        xml = origin.Xml.HasValue;
                    }
                    if(origin.Schema.HasValue)
                    {
                        schema = origin.Schema.HasValue;
                    }
                    if(origin.Collection.HasValue)
                    {
                        collection = origin.Collection.HasValue;
                    }
                }
            }



            /// <summary>
            /// 	Constant value for the AST type
            /// </summary>
            public override int TypeId
            {
                get
                {
                    return TSqlConstants.TransferEntityType;
                }
            }

            /// <summary>Gets or sets the Object</summary>
            public bool? Object
            {
                get
                {
                    return @object;
                }
                set
                {
                    @object = value;
                    // Each setter marks the builder as modified as well as storing the flag.
                    SetModified();
                }
            }

            /// <summary>Gets or sets the Type</summary>
            public bool? Type
            {
                get
                {
                    return type;
                }
                set
                {
                    type = value;
                    SetModified();
                }
            }

            /// <summary>Gets or sets the Xml</summary>
            public bool? Xml
            {
                get
                {
                    return xml;
                }
                set
                {
                    xml = value;
                    SetModified();
                }
            }

            /// <summary>Gets or sets the Schema</summary>
            public bool? Schema
            {
                get
                {
                    return schema;
                }
                set
                {
                    schema = value;
                    SetModified();
                }
            }

            /// <summary>Gets or sets the Collection</summary>
            public bool? Collection
            {
                get
                {
                    return collection;
                }
                set
                {
                    collection = value;
                    SetModified();
                }
            }



            protected override TSqlTransferEntityType BuildImpl()
            {
                // With an origin, building is a Copy, so flags still null keep the origin's
                // children, including its ScopeResolution.
                if (Origin != null)
                {
                    return Origin.Copy(@object, type, xml, schema, collection, CopyTrackerToken);
                }
                try
                {
                    // With no origin, the node comes from the emitter's flag-based factory method
                    // along with the builder's Comments. No ScopeResolution is passed here.
                    return TSqlEmit.Instance.TransferEntityType(@object, type, xml, schema, collection, Comments);
                }
                catch(System.ArgumentNullException e)
                {
                    // An ArgumentNullException from the emitter is rethrown as the exception
                    // GetMissingMemberException builds from it.
                    throw GetMissingMemberException(e);
                }
            }

        }
        #endregion TSqlTransferEntityType
    }
}
#pragma warning restore 0168, 0219
