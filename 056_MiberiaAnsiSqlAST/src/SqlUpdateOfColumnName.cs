/*
 * Holds a node made of an Update keyword, an optional Of keyword and a comma-separated list of
 * SqlName elements, all fixed at construction. Internal constructors reject a null Update or list
 * through MemberValidation, while the filler-argument overload used by the serializer stores
 * values unchecked. GetSlot exposes the three members in order, and the Serializer writes and
 * reads them in that order too. Copy, Replace and the nested Builder create new nodes through
 * SqlEmit.Instance; the Builder tracks Of as a nullable flag rather than a keyword.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using System.Collections.Immutable;
using Zenletia.Common.Tools;
#pragma warning disable 1591

namespace Miberia.AnsiSql.AST
{
    public class SqlUpdateOfColumnName : SqlCompound
    {
        public readonly SqlKeyword Update;
        /// <summary>
        /// Of is optional and MemberValidation does not check it, so a node without the keyword
        /// passes validation.
        /// </summary>
        public readonly Option<SqlKeyword> Of;
        public readonly Sequence<SqlName, SqlComma> ColumnNameList;
        public const string NodeName = "UpdateOfColumnName";
        private static SqlUpdateOfColumnName.NodeFactory factory;
        private const long uniqueKey = 639276723486432593L;
        [ExcludeFromCodeCoverage]
        internal SqlUpdateOfColumnName(SqlKeyword update, Option<SqlKeyword> of, Sequence<SqlName, SqlComma> columnNameList) : this(MemberValidation(update, columnNameList) ? update : null, of, columnNameList, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword update, Sequence<SqlName, SqlComma> columnNameList)
        {
            // Update is checked before ColumnNameList, so with both null the exception names
            // "Update".
            string argumentName = update == null ? "Update" : (columnNameList == null ? "ColumnNameList" : null);
            if (argumentName != null)
                throw new ArgumentNullException(argumentName, "SqlUpdateOfColumnName must not contain null members.");
            
            return true;
        }
        
        /// <summary>
        /// The int parameter is never read and only separates this storing overload from the
        /// validating one; the Serializer passes 0 to skip validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlUpdateOfColumnName(SqlKeyword update, Option<SqlKeyword> of, Sequence<SqlName, SqlComma> columnNameList, int __filler) : base(0)
        {
            this.Update = update;
            this.Of = of;
            this.ColumnNameList = columnNameList;
        }
        
        [ExcludeFromCodeCoverage]
        internal SqlUpdateOfColumnName(SqlKeyword update, Option<SqlKeyword> of, Sequence<SqlName, SqlComma> columnNameList, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(update, columnNameList) ? update : null, of, columnNameList)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlUpdateOfColumnName(ref LocationInfo locationInfo, SqlKeyword update, Option<SqlKeyword> of, Sequence<SqlName, SqlComma> columnNameList) : base(ref locationInfo, false)
        {
            this.Update = update;
            this.Of = of;
            this.ColumnNameList = columnNameList;
        }
        
        /// <summary>
        /// The constructors from here on set no members; NodeFactory uses the LocationInfo and text
        /// forms to make error nodes, and the LocationInfo form passes true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlUpdateOfColumnName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SqlUpdateOfColumnName(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SqlUpdateOfColumnName(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlUpdateOfColumnName(PlainAtom node) : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return global::Miberia.AnsiSql.AST.SqlConstants.UpdateOfColumnName;
            }
        }
        
        /// <summary>
        /// Slots are Update, Of, ColumnNameList in that order; an index of 3 or more throws,
        /// matching SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0:
                return slot.Fill(this.Update);
            case 1:
                return this.Of.Fill(ref slot);
            case 2:
                return this.ColumnNameList.Fill(ref slot);
            default:
                throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        
        [ExcludeFromCodeCoverage]
        public static Factory<SqlUpdateOfColumnName, SqlUpdateOfColumnName.Builder> Factory
        {
            get
            {
                if (factory == null)
                    factory = new NodeFactory();
                
                return factory;
            }
        }
        
        /// <summary>
        /// A null of keeps this.Of, true inserts Keyword.Of and false gives Option.Empty; for
        /// example a node without Of copied with of: true gains the keyword. A null columnNameList
        /// keeps the current list, and Update is always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlUpdateOfColumnName Copy(bool? of = null, Sequence<SqlName, SqlComma> columnNameList = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var emitter = SqlEmit.Instance;
            var result = emitter.CreateUpdateOfColumnName(this.Update, of.HasValue ? (of.Value ? (Option<SqlKeyword>)global::Miberia.AnsiSql.AST.Keyword.Of : (Option<SqlKeyword>)Option.Empty) : this.Of, columnNameList == null ? this.ColumnNameList : columnNameList);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Rebuilds the node from ctx.Apply of all three members, so a replaced name inside the
        /// list produces a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override  Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateUpdateOfColumnName(ctx.Apply(this.Update), ctx.Apply(this.Of), ctx.Apply(this.ColumnNameList));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlUpdateOfColumnName, SqlUpdateOfColumnName.Builder>
        {
            protected override SqlUpdateOfColumnName CreateErrorNode(ref LocationInfo location)
            {
                return new SqlUpdateOfColumnName(ref location);
            }
            
            protected override SqlUpdateOfColumnName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlUpdateOfColumnName(text);
            }
            
            public override Builder CreateBuilder(SqlUpdateOfColumnName node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlUpdateOfColumnName>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Write order is Update, Of, then the list; CreateObject reads back in the same order
            /// and must change with it.
            /// </summary>
            protected override void WriteChildren(SqlUpdateOfColumnName node, SerializerContext ctx)
            {
                ctx.Write(node.Update);
                node.Of.Serialize(ctx);
                node.ColumnNameList.Serialize(ctx);
            }
            
            protected override SqlUpdateOfColumnName CreateObject(SerializerContext ctx)
            {
                return new SqlUpdateOfColumnName((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), Sequence<SqlName, SqlComma>.Read(ctx), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlUpdateOfColumnName>
        {
            /// <summary>
            /// Nullable flag instead of a keyword: null leaves Of as it is when building from an
            /// origin, true adds the keyword and false removes it, through Copy.
            /// </summary>
            private bool? of;
            private Sequence<SqlName, SqlComma> columnNameList;
            private SequenceBuilder<SqlName, SqlComma> columnNameListBuilder;
            
            public Builder(SqlUpdateOfColumnName origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Only an origin that has Of sets the flag, and then to true; an origin
                    // without it leaves null, which Copy treats as keeping its empty Of, so the
                    // result matches the origin either way.
                    if (origin.Of.HasValue)
                    {
                        this.of = origin.Of.HasValue;
                    }
                    this.columnNameList = origin.ColumnNameList;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return SqlConstants.UpdateOfColumnName;
                }
            }
            
            public bool? Of
            {
                get
                {
                    return this.of;
                }
                // Null is accepted here; for a builder with an origin it means the origin's Of is
                // kept.
                set
                {
                    this.of = value;
                    this.SetModified();
                }
            }
            
            /// <summary>
            /// Created on first access from the current list; BuildImpl prefers its built result
            /// over columnNameList.
            /// </summary>
            public SequenceBuilder<SqlName, SqlComma> ColumnNameListBuilder
            {
                get
                {
                    if ((columnNameListBuilder == null))
                    {
                        columnNameListBuilder = base.CreateSequenceBuilder(this.columnNameList);
                    }
                    return columnNameListBuilder;
                }
            }
            
            public Sequence<SqlName, SqlComma> ColumnNameList
            {
                get
                {
                    return this.columnNameList;
                }
                // No null check is made here; setting also drops any ColumnNameListBuilder,
                // discarding edits made through it.
                set
                {
                    this.columnNameList = value;
                    this.SetModified();
                    this.columnNameListBuilder = null;
                }
            }
            
            /// <summary>
            /// Unlike the updatability clause builder, the list built from ColumnNameListBuilder is
            /// not stored back into columnNameList.
            /// </summary>
            protected override SqlUpdateOfColumnName BuildImpl()
            {
                if ((this.Origin != null))
                {
                    // If no list builder exists and ColumnNameList was set to null, Copy receives
                    // null and keeps the origin's list, so null cannot clear it here.
                    return this.Origin.Copy(this.of, columnNameListBuilder?.Build() ?? this.columnNameList, CopyTrackerToken);
                }
                try
                {
                    var emitter = SqlEmit.Instance;
                    // Without an origin the emitter gets the raw flag and the collected Comments;
                    // any ArgumentNullException it throws becomes a missing-member exception
                    // below.
                    return emitter.UpdateOfColumnName(this.of, columnNameListBuilder?.Build() ?? this.columnNameList, this.Comments);
                } catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
