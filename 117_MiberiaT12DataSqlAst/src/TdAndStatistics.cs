/*
 * Represents an immutable syntax node made of an AND keyword, an optional NO keyword and a
 * statistics element, along with the code that creates, copies, rewrites, serializes and builds
 * it. The validating constructors reject a null And or Stat. The unchecked constructor that takes
 * an int is used by the serializer, and the remaining constructors make error or text-only nodes
 * whose members stay unset. GetSlot exposes the three children in the fixed order And, No, Stat,
 * which is also the order the serializer writes and reads. The nested Builder collects No and
 * Stat, then either copies an origin node or asks TdEmit to create a new one.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using System.Collections.Immutable;
    
    public class TdAndStatistics : SqlCompound, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption, ISqlCompound, ICompound, IAst, Zenletia.Common.Visitor.IVisitable<IAst>, ILocatable, ISql, IT12DataAst
    {
        /// <summary>
        /// Required child: the validating constructors throw if it is null, and Copy always carries
        /// it over unchanged from the current node.
        /// </summary>
        public readonly SqlKeyword And;
        
        /// <summary>
        /// An empty Option means the NO keyword is absent; Copy and the Builder expose this member
        /// only as a bool? flag.
        /// </summary>
        public readonly Option<SqlKeyword> No;
        
        /// <summary>
        /// Required child: the validating constructors and the Builder's Stat setter both reject
        /// null.
        /// </summary>
        public readonly TdStatisticsStat Stat;
        
        public const string NodeName = "AndStatistics";
        
        /// <summary>
        /// Set once by the static constructor from TdLanguageServices.InitToken and read by every
        /// constructor, so TdLanguageServices is initialized before the first node of this type is
        /// built.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;
        
        private static TdAndStatistics.NodeFactory factory;
        
        /// <summary>
        /// Serializer.Key returns this value to tag serialized data as this node type, so it must
        /// stay distinct from the keys of other node types.
        /// </summary>
        private const long uniqueKey = 639276723623486270;
        
        /// <summary>
        /// MemberValidation runs inside the argument list, so a null And or Stat throws before the
        /// unchecked constructor stores anything. The ternary always yields and, because validation
        /// either returns true or throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdAndStatistics(SqlKeyword and, Option<SqlKeyword> no, TdStatisticsStat stat)
            : this(TdAndStatistics.MemberValidation(and, stat) ? and : null, no, stat, 0)
        {
        }
        
        /// <summary>
        /// And is checked first, so when both And and Stat are null the exception names "And". No
        /// is not checked because an empty Option is a valid state.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword and, TdStatisticsStat stat)
        {
            string p = ((and == null) ? "And" : ((stat == null) ? "Stat" : null));
            if ((p != null))
            {
                throw new System.ArgumentNullException(p, "TdAndStatistics must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The unused int only separates this signature from the validating constructor.
        /// Serializer.CreateObject calls this constructor directly, so members read from a stream
        /// are stored without the null check.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdAndStatistics(SqlKeyword and, Option<SqlKeyword> no, TdStatisticsStat stat, int __filler) : 
                base(0)
        {
            _ = TdAndStatistics.InitToken;
            this.And = and;
            this.No = no;
            this.Stat = stat;
        }
        
        /// <summary>
        /// Same validation as the first constructor, but the node also records its source location
        /// and is marked as not an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdAndStatistics(SqlKeyword and, Option<SqlKeyword> no, TdStatisticsStat stat, ref LocationInfo locationInfo) : 
                this(ref locationInfo, TdAndStatistics.MemberValidation(and, stat) ? and : null, no, stat)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdAndStatistics(ref LocationInfo locationInfo, SqlKeyword and, Option<SqlKeyword> no, TdStatisticsStat stat) : 
                base(ref locationInfo, false)
        {
            _ = TdAndStatistics.InitToken;
            this.And = and;
            this.No = no;
            this.Stat = stat;
        }
        
        /// <summary>
        /// Lets derived types choose the error flag themselves; And, No and Stat keep their default
        /// values.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdAndStatistics(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
            _ = TdAndStatistics.InitToken;
        }
        
        /// <summary>
        /// Builds a node from raw text only, leaving And and Stat null and No at its default.
        /// NodeFactory uses it for error nodes created from text.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdAndStatistics(Sequence<PlainAtom> text) : 
                base(text)
        {
            _ = TdAndStatistics.InitToken;
        }
        
        /// <summary>
        /// Passes true as the error flag, so the result is an error node with unset members;
        /// NodeFactory uses it for error nodes created at a location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdAndStatistics(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
            _ = TdAndStatistics.InitToken;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdAndStatistics(PlainAtom node) : 
                base(node)
        {
            _ = TdAndStatistics.InitToken;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.AndStatistics;
            }
        }
        
        /// <summary>
        /// Children are numbered 0 And, 1 No, 2 Stat, which matches SlotCount of 3. The optional No
        /// fills the slot through its Option, so an absent NO is handled there. Any other index
        /// throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.And);
                case 1:
                    return this.No.Fill(ref slot);
                case 2:
                    return slot.Fill(this.Stat);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        
        /// <summary>
        /// The factory is created on first access and then reused from the static field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdAndStatistics, TdAndStatistics.Builder> Factory
        {
            get
            {
                return TdAndStatistics.factory ?? (TdAndStatistics.factory = new TdAndStatistics.NodeFactory());
            }
        }
        
        /// <summary>
        /// Each argument overrides one member, and null keeps the current value. For no, true gives
        /// Keyword.No, false gives an empty Option and null keeps this.No. For example, Copy(no:
        /// false) on a node with NO returns the same And and Stat without NO. And cannot be changed
        /// here. TrackCopy then links the copy to the tracker token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdAndStatistics Copy(bool? no = default(bool?), TdStatisticsStat stat = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateAndStatistics(this.And, no.HasValue ? (no.Value ? ((Option<SqlKeyword>)((SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.No)) : ((Option<SqlKeyword>)Option.Empty)) : this.No, stat ?? this.Stat);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        /// <summary>
        /// Applies the replacer context to each child in slot order and rebuilds the node through
        /// TdEmit, so a replacement of any of the three children reaches the new node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateAndStatistics(ctx.Apply(this.And), ctx.Apply(this.No), ctx.Apply(this.Stat));
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }
        
        static TdAndStatistics()
        {
            TdAndStatistics.InitToken = TdLanguageServices.InitToken;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdAndStatistics, TdAndStatistics.Builder>
        {
            protected override TdAndStatistics CreateErrorNode(ref LocationInfo location)
            {
                return new TdAndStatistics(ref location);
            }
            
            protected override TdAndStatistics CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdAndStatistics(text);
            }
            
            public override TdAndStatistics.Builder CreateBuilder(TdAndStatistics node)
            {
                return new TdAndStatistics.Builder(node);
            }
        }
        
        /// <summary>
        /// WriteChildren writes And, No, Stat, and CreateObject reads them back in that same order,
        /// so the two must change together.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdAndStatistics>
        {
            public override long Key
            {
                get
                {
                    return TdAndStatistics.uniqueKey;
                }
            }
            
            protected override void WriteChildren(TdAndStatistics node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.And);
                node.No.Serialize(ctx);
                ctx.Write<TdStatisticsStat>(node.Stat);
            }
            
            protected override TdAndStatistics CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TdAndStatistics(((SqlKeyword)(ctx.Read())), Option<SqlKeyword>.Read(ctx), ((TdStatisticsStat)(ctx.Read())), 0);
            }
        }
        
        /// <summary>
        /// There is no member for And. BuildImpl passes only Stat, No and Comments to TdEmit for a
        /// new node, and the origin path keeps the origin's And.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdAndStatistics>
        {
            private bool? no;
            
            private BaseBuilder.Member<TdStatisticsStat> stat;
            
            public Builder(TdAndStatistics origin = null) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    // no becomes true only when the origin has NO. Otherwise it stays null, which
                    // Copy treats as keeping the origin's empty No.
                    if (origin.No.HasValue)
                    {
                        this.no = origin.No.HasValue;
                    }
                    this.stat.Value = origin.Stat;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return TdConstants.AndStatistics;
                }
            }
            
            public bool? No
            {
                get
                {
                    return this.no;
                }
                // Any assignment, including null, marks the builder modified. Building from an
                // origin treats null as keeping the origin's No.
                set
                {
                    this.no = value;
                    this.SetModified();
                }
            }
            
            public TdStatisticsStat Stat
            {
                get
                {
                    return this.stat.Value;
                }
                set
                {
                    this.stat.SetValue(value ?? throw new System.ArgumentNullException("value", "Stat value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Gets or creates a nested builder for Stat through the given factory and keeps it in
            /// the stat member, so its result is used when this builder builds.
            /// </summary>
            public TBuilder GetStatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : TdStatisticsStat
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<TdStatisticsStat, TNode, TBuilder>(factory, ref this.stat);
            }
            
            public void SetStatBuilder<TNode>(IAstBuilder<TNode> builder)
                        where TNode : TdStatisticsStat
            {
                this.stat.SetBuilder(builder, this);
            }
            
            public MemberProxy<TdStatisticsStat> GetStatSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (TdAndStatistics.Builder builder) => ref builder.stat);
            }
            
            /// <summary>
            /// With an origin, the node is built via Copy, so a null no or a null stat value keeps
            /// the origin's member. Without an origin, TdEmit creates the node, and an
            /// ArgumentNullException for a missing required member is rethrown as the builder's
            /// missing-member exception.
            /// </summary>
            protected override TdAndStatistics BuildImpl()
            {
                if ((this.Origin != null))
                {
                    return this.Origin.Copy(this.no, this.stat.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.AndStatistics(this.stat.GetValue(), this.no, this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
