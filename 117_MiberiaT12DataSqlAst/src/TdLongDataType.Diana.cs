/*
 * Supplies construction, serialization, slot access, copying and building for TdLongDataType, a
 * node holding a keyword and a nested SqlDataType. The internal constructors check both members
 * for null before chaining to protected constructors that only assign them, while the serializer
 * and the error paths use overloads that skip the check. GetSlot and SlotCount expose the members
 * in a fixed order, Long then DataType, and the serializer uses the same order. Both members are
 * readonly, so Copy, Replace and the Builder all make new nodes through TdEmit instead of editing
 * this one, and the Builder lets only DataType change.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public partial class TdLongDataType
    {
        /// <summary>
        /// Writes Long then DataType and reads them back in that same order, so changing the order
        /// in only one of the two methods would cast the wrong value when reading.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TdLongDataType>
        {
            /// <summary>
            /// Returns the uniqueKey constant declared further down in this class.
            /// </summary>
            public override long Key => uniqueKey;
            protected override void WriteChildren(TdLongDataType node, SerializerContext ctx)
            {
                ctx.Write(node.Long);
                ctx.Write(node.DataType);
            }
            protected override TdLongDataType CreateObject(SerializerContext ctx)
            {
                // Goes through the overload with the int filler, so a deserialized node is rebuilt
                // without running MemberValidation.
                return new TdLongDataType((SqlKeyword)ctx.Read(), (SqlDataType)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Set by the static constructor from TdLanguageServices.InitToken, so the
        /// TdLanguageServices type initializer has run before any TdLongDataType exists; each
        /// instance constructor reads it with a discard.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;
        static TdLongDataType()
        {
            InitToken = TdLanguageServices.InitToken;
        }
        [ExcludeFromCodeCoverage]
        internal TdLongDataType(SqlKeyword @long, SqlDataType dataType)
            : this(MemberValidation(@long, dataType) ? @long : default(SqlKeyword), dataType, 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @long, SqlDataType dataType)
        {
            // Checks Long first, then DataType, and stops at the first null, so with both null the
            // exception names "Long".
            string paramName = @long == null ? "Long" : dataType == null ? "DataType" : null;
            if (paramName != null) throw new System.ArgumentNullException(paramName, "TdLongDataType must not contain null members.");
            return true;
        }
        /// <summary>
        /// The int parameter only tells this overload apart; it assigns the members with no null
        /// check and calls base(0).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdLongDataType(SqlKeyword @long, SqlDataType dataType, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.Long = @long;
            this.DataType = dataType;
        }

        /// <summary>
        /// Runs the same validation as the two-argument constructor but keeps the source location
        /// and passes isError as false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdLongDataType(SqlKeyword @long, SqlDataType dataType, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@long, dataType) ? @long : default(SqlKeyword), dataType) {}

        [ExcludeFromCodeCoverage]
        protected TdLongDataType(ref LocationInfo locationInfo, SqlKeyword @long, SqlDataType dataType)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Long = @long;
            this.DataType = dataType;
        }

        /// <summary>
        /// Error-node constructors like this one and the next three assign neither member, so Long
        /// and DataType stay null on such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdLongDataType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
        
        [ExcludeFromCodeCoverage]
        protected internal TdLongDataType(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
        /// <summary>
        /// Passes isError as true; NodeFactory uses this overload and the text overload above for
        /// error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdLongDataType(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected TdLongDataType(PlainAtom node) : base(node) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.LongDataType; } }
        /// <summary>
        /// Index 0 is Long and 1 is DataType; any other index throws, and SlotCount must stay equal
        /// to the number of cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index) {
                case 0: return slot.Fill(this.Long);
                case 1: return slot.Fill(this.DataType);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }
        static NodeFactory factory;
        const long uniqueKey = 639276723624385727L;
        [ExcludeFromCodeCoverage]
        public static Factory<TdLongDataType, Builder> Factory
        {
            // Creates the NodeFactory on the first read and returns the same one afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        /// <summary>
        /// Always keeps this node's Long; a null dataType means keep the current one, so Copy()
        /// gives a node with both members unchanged. TrackCopy then records the result against this
        /// node with the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdLongDataType Copy(SqlDataType dataType = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdEmit.Instance.CreateLongDataType(this.Long, dataType ?? this.DataType);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateLongDataType(ctx.Apply(this.Long), ctx.Apply(this.DataType));
        }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdLongDataType, Builder>
        {
            protected override TdLongDataType CreateErrorNode(ref LocationInfo location)
            {
                return new TdLongDataType(ref location);
            }
            protected override TdLongDataType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdLongDataType(text);
            }
            public override Builder CreateBuilder(TdLongDataType node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Only DataType can be set here; Long comes from Origin when copying and is otherwise left
        /// to TdEmit.LongDataType.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdLongDataType>
        {
            BaseBuilder.Member<SqlDataType> dataType;
            public Builder(TdLongDataType origin = null)
                : base((origin))
            {
                // Seeding from the origin means a builder that is never changed rebuilds a node
                // with the same DataType.
                if (origin != null)
                    this.dataType.Value = origin.DataType;
            }
            public override int TypeId { get { return TdConstants.LongDataType; } }
            
            public SqlDataType DataType {
                get { return this.dataType.Value; }
                // Null is refused at assignment, so this setter can never store a null DataType.
                set { this.dataType.SetValue(value ?? throw new ArgumentNullException("value", "DataType value can't be null."), this); }
            }
            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref this.dataType); }
            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType { this.dataType.SetBuilder(builder, this); }

            /// <summary>
            /// The lambda returns the dataType field by reference, so the proxy works on this
            /// builder's own field.
            /// </summary>
            public MemberProxy<SqlDataType> GetDataTypeSlot() { return BaseBuilder.CreateMemberProxy<Builder, SqlDataType>(this, builder => ref builder.dataType); }

            /// <summary>
            /// With an Origin, Copy keeps its Long and uses the builder's current DataType and
            /// CopyTrackerToken. Otherwise TdEmit builds the node with the builder's comments, and
            /// any ArgumentNullException it raises is rethrown as the exception
            /// GetMissingMemberException makes from it.
            /// </summary>
            protected override TdLongDataType BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(dataType.GetValue(), CopyTrackerToken);
                }
                try 
                {
                    return TdEmit.Instance.LongDataType(this.dataType.GetValue(), this.Comments);
                }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}
