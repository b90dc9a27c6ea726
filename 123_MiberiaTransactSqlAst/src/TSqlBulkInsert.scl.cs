/*
 * Represents a T-SQL BULK INSERT statement as an immutable syntax-tree node made of five required
 * members (the BULK and INSERT keywords, the target name, the FROM keyword and the data-file
 * literal) and an optional WITH clause. The internal constructors check for null members before
 * any field is set. The protected constructors skip that check and are used for deserialization
 * and error nodes. Tree walking reads the members through GetSlot, and the Serializer writes and
 * reads them in that same slot order. Copy, Replace and Builder.BuildImpl each produce a new node
 * through TSqlEmit.Instance rather than changing this one.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;
using System.Diagnostics.CodeAnalysis;
#pragma warning disable IDE1006
#pragma warning disable CS1591
#pragma warning disable CS0612

namespace Miberia.Transact.Sql.Ast
{
    [GrammarElement("BULK INSERT", true, false)]
    [Category("DML", true, false)]
    public class TSqlBulkInsert : 
        SqlDataManipulationLanguage,
        ITSqlAst
    {
        public readonly TSqlKeyword Bulk;
        public readonly SqlKeyword Insert;
        public readonly SqlName ObjectName;
        public readonly SqlKeyword From;
        public readonly SqlLiteralExpr DataFile;
        public readonly Option<TSqlBulkWith> With;
        public string CodeUnitCategory => "DML";
        public const string NodeName = "BulkInsert";
        private static readonly Nil InitToken = TSqlLanguageServices.InitToken;
        public ElementKind GetElementKind()
        {
            return ElementKind.BulkInsert;
        }

        /// <summary>
        /// The null check runs inside the argument list of the chained constructor call, so it
        /// throws before any field is assigned. MemberValidation only returns true or throws, so
        /// the conditional always passes bulk through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlBulkInsert(TSqlKeyword bulk, SqlKeyword insert, SqlName objectName, SqlKeyword from, SqlLiteralExpr dataFile, Option<TSqlBulkWith> with) : this(MemberValidation(bulk,insert,objectName,from,dataFile) ? bulk : null, insert, objectName, from, dataFile, with, 0) {}

        /// <summary>
        /// Checks the members in a fixed order and names only the first null one, so with both
        /// insert and from null the exception names "Insert". With is not checked because an absent
        /// clause is an empty Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlKeyword bulk, SqlKeyword insert, SqlName objectName, SqlKeyword from, SqlLiteralExpr dataFile) {
            string s;
            if(bulk == null) s = "Bulk";
            else if(insert == null) s = "Insert";
            else if(objectName == null) s = "ObjectName";
            else if(from == null) s = "From";
            else if(dataFile == null) s = "DataFile";
            else return true;
            throw new ArgumentNullException(s, "TSqlBulkInsert must not contain null members.");
        }

        /// <summary>
        /// The unused int parameter gives this constructor a signature separate from the validating
        /// internal one. The Serializer calls it with 0, so deserialized nodes are not
        /// null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlBulkInsert(TSqlKeyword bulk, SqlKeyword insert, SqlName objectName, SqlKeyword from, SqlLiteralExpr dataFile, Option<TSqlBulkWith> with, int __filler) : base(0)
        {
            // Reading a static field makes sure this type's static initializer, which copies
            // TSqlLanguageServices.InitToken, has run before the node is built.
            var _ = InitToken;

            Bulk=bulk;
            Insert=insert;
            ObjectName=objectName;
            From=from;
            DataFile=dataFile;
            With=with;
        }

        /// <summary>
        /// Same validation as the location-free constructor, followed by the location-aware
        /// protected constructor, which passes false as the base error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlBulkInsert(TSqlKeyword bulk, SqlKeyword insert, SqlName objectName, SqlKeyword from, SqlLiteralExpr dataFile, Option<TSqlBulkWith> with, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(bulk,insert,objectName,from,dataFile) ? bulk : null, insert, objectName, from, dataFile, with) {}

        [ExcludeFromCodeCoverage]
        protected TSqlBulkInsert( ref LocationInfo locationInfo, TSqlKeyword bulk, SqlKeyword insert, SqlName objectName, SqlKeyword from, SqlLiteralExpr dataFile, Option<TSqlBulkWith> with) : base(ref locationInfo, false) {
            var _ = InitToken;

            Bulk=bulk;
            Insert=insert;
            ObjectName=objectName;
            From=from;
            DataFile=dataFile;
            With=with;
        }

        /// <summary>
        /// Error-node constructors leave every member field unset (null or default).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlBulkInsert( ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
            var _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal TSqlBulkInsert( Sequence<PlainAtom> text) : base(text) {
            var _ = InitToken;
        }
        /// <summary>
        /// Used by NodeFactory.CreateErrorNode; it always marks the node as an error by passing
        /// true to the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlBulkInsert( ref LocationInfo locationInfo) : base(ref locationInfo, true) {
            var _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlBulkInsert(PlainAtom node) : base( node)
        {
            var _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.BulkInsert; } }
        /// <summary>
        /// Slots 0 to 4 are the required members in declaration order, and slot 5 delegates to the
        /// Option so that an absent WITH clause is handled there. Any change to this order must
        /// match SlotCount and the Serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index) {
            case 0: return slot.Fill(Bulk);
            case 1: return slot.Fill(Insert);
            case 2: return slot.Fill(ObjectName);
            case 3: return slot.Fill(From);
            case 4: return slot.Fill(DataFile);
            case 5: return With.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlBulkInsert, TSqlBulkInsert.Builder>
        {
            protected override TSqlBulkInsert CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlBulkInsert( ref location);
            }
            protected override TSqlBulkInsert CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlBulkInsert( text);
            }

            public override TSqlBulkInsert.Builder CreateBuilder(TSqlBulkInsert node)
            {
                return new TSqlBulkInsert.Builder(node);
            }
        }
        /// <summary>
        /// The factory is created on the first access and then cached in the static field below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlBulkInsert, Builder> Factory => factory ?? (factory = new NodeFactory());
        private static NodeFactory factory;
        /// <summary>
        /// A null argument keeps the current value. Because with is a nullable Option, passing an
        /// explicit empty Option removes the WITH clause, while omitting it keeps the existing one.
        /// Bulk, Insert and From are always reused. For example, Copy(dataFile: x) returns a node
        /// with the same name and WITH clause as this one but with x as the data file.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlBulkInsert Copy(SqlName objectName = null, SqlLiteralExpr dataFile = null, Option<TSqlBulkWith>? with = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TSqlEmit.Instance.CreateBulkInsert(Bulk, Insert, objectName ?? ObjectName, From, dataFile ?? DataFile, with == null ? With : with.Value);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// The context is applied to all six members, including the keywords, unlike Copy, which
        /// cannot replace them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateBulkInsert(ctx.Apply(Bulk), ctx.Apply(Insert), ctx.Apply(ObjectName), ctx.Apply(From), ctx.Apply(DataFile), ctx.Apply(With));
        }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }
        /// <summary>
        /// Serves as the Serializer's Key for this node type, so it must stay stable for
        /// already-serialized data to be read back.
        /// </summary>
        private const long uniqueKey = 639276723842114835L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlBulkInsert>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject exactly.
            /// </summary>
            protected override void WriteChildren(TSqlBulkInsert node, SerializerContext ctx)
            {
                ctx.Write(node.Bulk);
                ctx.Write(node.Insert);
                ctx.Write(node.ObjectName);
                ctx.Write(node.From);
                ctx.Write(node.DataFile);
                node.With.Serialize(ctx);
            }

            /// <summary>
            /// The casts assume the stream holds the members in WriteChildren order. The
            /// constructor taking 0 skips MemberValidation.
            /// </summary>
            protected override TSqlBulkInsert CreateObject(SerializerContext ctx)
            {
                var bulk = (TSqlKeyword) ctx.Read();
                var insert = (SqlKeyword) ctx.Read();
                var objectName = (SqlName) ctx.Read();
                var from = (SqlKeyword) ctx.Read();
                var dataFile = (SqlLiteralExpr) ctx.Read();
                return new TSqlBulkInsert(bulk,insert,objectName,from,dataFile, Option<TSqlBulkWith>.Read(ctx), 0);
            }
        }


        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder< TSqlBulkInsert>
        {
            /// <summary>
            /// Only the replaceable members are copied from origin. The keywords come back in
            /// BuildImpl through Origin.Copy, which reuses them.
            /// </summary>
            public Builder(TSqlBulkInsert origin = null) : base(origin)
            {
                if(origin != null) {
                    this.objectName.Value = origin.ObjectName;
                    this.dataFile.Value = origin.DataFile;
                    if(origin.With.HasValue) this.with.Value = origin.With.Value;
                }
            }

            public override int TypeId
            {
                get { return TSqlConstants.BulkInsert; }
            }

            private Member< SqlName> objectName;
            public SqlName ObjectName {
                get { return objectName.Value; }
                // Null is rejected here so that the mistake shows up when the value is set, not
                // later at build time.
                set { objectName.SetValue(value == null ? throw new System.ArgumentNullException( "value", "ObjectName value can't be null.") : value, this); }
            }
            public TBuilder GetObjectNameBuilder<TNode, TBuilder>( IBuilderFactory<TNode,TBuilder> factory) where TNode:SqlName where TBuilder:BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.objectName);
            }
            public void SetObjectNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                objectName.SetBuilder(builder, this);
            }
            public MemberProxy<SqlName> GetObjectNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.objectName);
            }
            private Member< SqlLiteralExpr> dataFile;
            public SqlLiteralExpr DataFile {
                get { return dataFile.Value; }
                set { dataFile.SetValue(value == null ? throw new System.ArgumentNullException( "value", "DataFile value can't be null.") : value, this); }
            }
            public TBuilder GetDataFileBuilder<TNode, TBuilder>( IBuilderFactory<TNode,TBuilder> factory) where TNode:SqlLiteralExpr where TBuilder:BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.dataFile);
            }
            public void SetDataFileBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
            {
                dataFile.SetBuilder(builder, this);
            }
            public MemberProxy<SqlLiteralExpr> GetDataFileSlot()
            {
                return CreateMemberProxy<Builder, SqlLiteralExpr>(this, builder => ref builder.dataFile);
            }
            private Member<TSqlBulkWith> with;
            public TSqlBulkWith With {
                get { return @with.Value; }
                // Unlike ObjectName and DataFile, With accepts null, since the clause is optional.
                set { @with.SetValue(value, this); }
            }
            public TBuilder GetWithBuilder<TNode, TBuilder>( IBuilderFactory<TNode,TBuilder> factory) where TNode:TSqlBulkWith where TBuilder:BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.with);
            }
            /// <summary>
            /// A convenience overload that uses TSqlBulkWith's own factory for the nested builder.
            /// </summary>
            public TSqlBulkWith.Builder GetWithBuilder()
            {
                return GetWithBuilder< TSqlBulkWith,TSqlBulkWith.Builder>(TSqlBulkWith.Factory);
            }
            public void SetWithBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlBulkWith
            {
                with.SetBuilder(builder, this);
            }
            public MemberProxy<TSqlBulkWith> GetWithSlot()
            {
                return CreateMemberProxy<Builder, TSqlBulkWith>(this, builder => ref builder.with);
            }
            /// <summary>
            /// For each member, a nested builder, when one is set, is built and takes priority over
            /// the plain value. With an origin, the result is a copy that keeps the origin's
            /// keywords. Without one, the node is emitted fresh with the collected Comments, and an
            /// ArgumentNullException for a required member that was never set is turned into the
            /// builder's missing-member exception.
            /// </summary>
            protected override TSqlBulkInsert BuildImpl()
            {
                if(Origin != null) return Origin.Copy(objectName.GetValue()
, dataFile.GetValue()
, Option.New((((IBuilder<TSqlBulkWith>)with.Builder)?.Build()) ?? with.Value), CopyTrackerToken);
                try {
                    return TSqlEmit.Instance.BulkInsert(objectName.GetValue()
, dataFile.GetValue()
, (((IBuilder<TSqlBulkWith>)with.Builder)?.Build()) ?? with.Value, Comments);
                }
                catch(ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }
    }
}
