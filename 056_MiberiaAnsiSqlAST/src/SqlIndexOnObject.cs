/*
 * Represents an index name, optionally followed by an ON keyword and the name of the object the
 * index belongs to, as an immutable node that reports that object as its referenced name.
 * IndexName is the only required child. The three children keep one order in GetSlot,
 * WriteChildren and CreateObject. The nested Builder stores ON only as a bool? flag rather than a
 * keyword, and Copy and BuildImpl turn that flag back into the presence or absence of the keyword.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	// ===============================================================
    // AST for Index On Object Node
    // ---------------------------------------------------------------
    // Elements
    //   Create Index
    //     [IfNotExists] indexName [Unique] on [unit] objectName 
	//         [column order [,...n]]
	//         [ INCLUDE (column_name [ ,...n ] ) ]
	//         [ WITH ( <relational_index_option> [ ,...n ] ) ]
	//         [ ON { partition_scheme_name ( column_name )  
	//              | filegroup_name  
	//              | default  
	//              }  
	//         ]  
    //         [ FILESTREAM_ON 
    //	       { 
	//	            partition_scheme_name | filegroup_name | "default" 
	//          } 
	//     ]  [ ; ]
    //
    // Grammar
    //    IndexName on PartialName
    // ===============================================================	
    public class SqlIndexOnObject : SqlCompound, ISqlReferencedElement
    {
        public readonly SqlName IndexName;
        public readonly Option<SqlKeyword> On;
        public readonly Option<SqlName> ObjectName;

		public const string NodeName = "IndexOnObject";

        private static NodeFactory factory;
        private const long uniqueKey = 639276723486025604L;

        /// <summary>
        /// Reports the indexed object, not the index, as the referenced name; the index name is
        /// given separately by GetScopedIndexName.
        /// </summary>
        public virtual ISqlName GetName()
        {
            return ObjectName.Value;
        }

        /// <summary>
        /// This node carries no table scope, so it returns null; the method is virtual so derived
        /// nodes can supply one.
        /// </summary>
        public virtual ISqlName GetNameScopeTable()
        {
            return null;
        }
        
        public virtual ISqlName GetScopedIndexName()
        {
            return IndexName;
        }

        /// <summary>
        /// Only IndexName is checked; On and ObjectName may be empty Options. The trailing 0
        /// selects the non-validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlIndexOnObject(SqlName indexName, Option<SqlKeyword> on, Option<SqlName> objectName)
            : this(MemberValidation(indexName) ? indexName : null, on, objectName, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName indexName)
        {
            // IndexName is the only required member, so it is the only name this can report.
            string missingMember = indexName is null ? "IndexName" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlIndexOnObject must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Non-validating overload used directly by the Serializer; the int only sets its signature
        /// apart.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlIndexOnObject(SqlName indexName, Option<SqlKeyword> on, Option<SqlName> objectName, int __filler)
            : base(0)
        {
            IndexName = indexName;
            On = on;
            ObjectName = objectName;
        }

        [ExcludeFromCodeCoverage]
        internal SqlIndexOnObject(SqlName indexName, Option<SqlKeyword> on, Option<SqlName> objectName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(indexName) ? indexName : null, on, objectName)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlIndexOnObject(ref LocationInfo locationInfo, SqlName indexName, Option<SqlKeyword> on, Option<SqlName> objectName)
            : base(ref locationInfo, false)
        {
            IndexName = indexName;
            On = on;
            ObjectName = objectName;
        }

        /// <summary>
        /// Creates a node with no children assigned; the error flag is chosen by the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlIndexOnObject(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlIndexOnObject(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node for a source location, always passing isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlIndexOnObject(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlIndexOnObject(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.IndexOnObject;

        /// <summary>
        /// IndexName is cast to ICompound because a name is a compound node rather than a token;
        /// slots run 0 to 2, matching SlotCount 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((ICompound)IndexName);
                case 1:
                    return On.Fill(ref slot);
                case 2:
                    return ObjectName.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlIndexOnObject, Builder> Factory => factory ??= new NodeFactory();

        /// <summary>
        /// on is a three-way switch: null keeps this node's ON, true puts in a fresh keyword from
        /// Keyword.On, and false removes it. For example, Copy(on: false) on a node holding ix, ON
        /// and t gives ix with no ON keyword while ObjectName t stays set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlIndexOnObject Copy(SqlName indexName = null, bool? on = default, Option<SqlName>? objectName = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Option<SqlKeyword> onKeyword = On;
            if (on.HasValue)
            {
                onKeyword = on.Value
                    ? (Option<SqlKeyword>)(SqlKeyword)Keyword.On
                    : (Option<SqlKeyword>)Option.Empty;
            }
            SqlIndexOnObject copy = SqlEmit.Instance.CreateIndexOnObject(
                indexName ?? IndexName,
                onKeyword,
                objectName ?? ObjectName);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Returns a new node with each of the three children passed through ctx.Apply.
            return SqlEmit.Instance.CreateIndexOnObject(
                ctx.Apply<SqlName>(IndexName),
                ctx.Apply<SqlKeyword>(On),
                ctx.Apply<SqlName>(ObjectName));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlIndexOnObject, Builder>
        {
            protected override SqlIndexOnObject CreateErrorNode(ref LocationInfo location)
            {
                return new SqlIndexOnObject(ref location);
            }

            protected override SqlIndexOnObject CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlIndexOnObject(text);
            }

            public override Builder CreateBuilder(SqlIndexOnObject node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlIndexOnObject>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Write order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(SqlIndexOnObject node, SerializerContext ctx)
            {
                ctx.Write<SqlName>(node.IndexName);
                node.On.Serialize(ctx);
                node.ObjectName.Serialize(ctx);
            }

            protected override SqlIndexOnObject CreateObject(SerializerContext ctx)
            {
                // Reads children in the order WriteChildren wrote them, then uses the
                // non-validating constructor.
                var indexName = (SqlName)ctx.Read();
                var on = Option<SqlKeyword>.Read(ctx);
                var objectName = Option<SqlName>.Read(ctx);
                return new SqlIndexOnObject(indexName, on, objectName, 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlIndexOnObject>
        {
            private BaseBuilder.Member<SqlName> indexName;
            /// <summary>
            /// Null means the ON state was not set; the flag is handed unchanged to Copy or to
            /// SqlEmit at build time.
            /// </summary>
            private bool? on;
            private BaseBuilder.Member<SqlName> objectName;

            public Builder(SqlIndexOnObject origin = null)
                : base(origin)
            {
                // on becomes true only when the origin has ON, and otherwise stays null. Because
                // Copy treats null as "keep", an origin without ON still yields a node without ON.
                if (origin is not null)
                {
                    indexName.Value = origin.IndexName;
                    if (origin.On.HasValue)
                    {
                        on = origin.On.HasValue;
                    }
                    if (origin.ObjectName.HasValue)
                    {
                        objectName.Value = origin.ObjectName.Value;
                    }
                }
            }

            public override int TypeId => SqlConstants.IndexOnObject;

            public SqlName IndexName
            {
                get => indexName.Value;
                // Rejects null immediately because IndexName is required, unlike ObjectName, whose
                // setter accepts null.
                set => indexName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "IndexName value can't be null."), this);
            }

            public TBuilder GetIndexNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref indexName);
            }

            public void SetIndexNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                indexName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetIndexNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.indexName);
            }

            public bool? On
            {
                get => on;
                set
                {
                    // SetModified is called by hand because this plain bool? field has no Member
                    // wrapper to do it.
                    on = value;
                    SetModified();
                }
            }

            public SqlName ObjectName
            {
                get => objectName.Value;
                set => objectName.SetValue(value, this);
            }

            public TBuilder GetObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref objectName);
            }

            public void SetObjectNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                objectName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetObjectNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.objectName);
            }

            /// <summary>
            /// A nested ObjectName builder's result wins over the stored value.
            /// </summary>
            protected override SqlIndexOnObject BuildImpl()
            {
                // With an origin, on is passed as is, so null keeps the origin's ON, while
                // ObjectName is wrapped with Option.New and always replaced by the builder's
                // value.
                if (Origin is not null)
                {
                    SqlName builtIndexName = indexName.GetValue();
                    SqlName builtObjectName = ((IBuilder<SqlName>)objectName.Builder)?.Build() ?? objectName.Value;
                    return Origin.Copy(builtIndexName, on, Option.New(builtObjectName), CopyTrackerToken);
                }
                // Without an origin, SqlEmit receives the bool? flag itself together with the
                // builder's Comments.
                try
                {
                    SqlName builtIndexName = indexName.GetValue();
                    SqlName builtObjectName = ((IBuilder<SqlName>)objectName.Builder)?.Build() ?? objectName.Value;
                    return SqlEmit.Instance.IndexOnObject(builtIndexName, on, builtObjectName, Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // An ArgumentNullException for a missing member, such as an unset IndexName,
                    // is turned into the base builder's missing-member exception.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
