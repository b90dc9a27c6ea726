/*
 * Represents a parsed COLOCATE USING clause of a map option as an immutable syntax node with four
 * ordered children: a COLOCATE keyword, a USING keyword, an optional equals operator and the
 * colocation name. The internal constructors check the required children and then chain to
 * protected constructors that only assign fields; the other constructors build error nodes from a
 * location or from raw text. GetSlot exposes the children by index, Copy and Replace rebuild the
 * node through TdEmit, the nested Serializer writes and reads the children in one fixed order, and
 * the nested Builder edits the equals flag and the name before producing a new node.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Syntax node for the clause; Equal is the only child that may be absent, and the other three
    /// are checked for null when the node is built through the internal constructors.
    /// </summary>
    public class TdMapColocation : SqlCompound
    {
        public new const string NodeName = "MapColocation";
        public readonly TdKeyword Colocate;
        public readonly SqlKeyword Using;
        /// <summary>
        /// Holds the "=" operator when it appears between USING and the name, and is empty when it
        /// does not.
        /// </summary>
        public readonly Option<SqlOperator> Equal;
        public readonly SqlName ColocationName;
        private static readonly Nil InitToken;
        /// <summary>
        /// Returned as the serializer's Key, so stored nodes of this type are matched back to this
        /// serializer by this number.
        /// </summary>
        private const long uniqueKey = 639276723624195727L;
        
        /// <summary>
        /// The ternary calls MemberValidation before the base constructor runs; it either throws or
        /// yields true, so colocate is passed on unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdMapColocation(TdKeyword colocate, SqlKeyword @using, Option<SqlOperator> equal, SqlName colocationName)
        : this(MemberValidation(colocate, @using, colocationName) ? colocate : default, @using, equal, colocationName, default(int))
        {
        }
        /// <summary>
        /// Only the three required children are checked, in the order Colocate, Using,
        /// ColocationName, so with several nulls the exception names the first one; Equal is an
        /// Option and is not checked.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword colocate, SqlKeyword @using, SqlName colocationName)
        {
            string missingNodeName =
                colocate is null ? nameof (Colocate) :
                @using is null ? nameof (Using) :
                colocationName is null ? nameof (ColocationName) :
                default;
            if (missingNodeName != null)
            {
                throw new System.ArgumentNullException(missingNodeName, message: $"{nameof (TdMapColocation)} must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The unused int parameter only tells this overload apart from the validating one; this
        /// path assigns the children without checks, and the serializer uses it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdMapColocation(TdKeyword colocate, SqlKeyword @using, Option<SqlOperator> equal, SqlName colocationName, int __filler)
        : base(0)
        {
            // Reads the token that the static constructor copies from TdLanguageServices; the
            // value itself is discarded.
            _ = InitToken;
            Colocate = colocate;
            Using = @using;
            Equal = equal;
            ColocationName = colocationName;
        }
        /// <summary>
        /// Same validation as the plain constructor, but the node also takes the source location
        /// passed by reference and is marked as not an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdMapColocation(TdKeyword colocate, SqlKeyword @using, Option<SqlOperator> equal, SqlName colocationName, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(colocate, @using, colocationName) ? colocate : default, @using, equal, colocationName)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdMapColocation(ref LocationInfo locationInfo, TdKeyword colocate, SqlKeyword @using, Option<SqlOperator> equal, SqlName colocationName)
        : base(ref locationInfo, isError: false)
        {
            _ = InitToken;
            Colocate = colocate;
            Using = @using;
            Equal = equal;
            ColocationName = colocationName;
        }
        /// <summary>
        /// Builds a node that has a location but no children; the caller decides whether it counts
        /// as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdMapColocation(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Builds a node from raw atoms instead of children, as NodeFactory does for text that
        /// could not be parsed.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdMapColocation(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Builds an error node from a location alone, with all four child fields left null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdMapColocation(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdMapColocation(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.MapColocation;
        /// <summary>
        /// Index 0 to 3 follows the clause order; an empty Equal is filled through the Option, and
        /// any other index throws, so SlotCount must stay at 4 while the switch has four cases.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Colocate);
                case 1: return slot.Fill(Using);
                case 2: return Equal.Fill(ref slot);
                case 3: return slot.Fill(ColocationName);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;
        /// <summary>
        /// Runs once before the type's first use and stores the language-wide token that every
        /// instance constructor reads.
        /// </summary>
        static TdMapColocation()
        {
            InitToken = TdLanguageServices.InitToken;
        }
        /// <summary>
        /// Created on first access and kept in the static field for later calls.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdMapColocation, Builder> Factory => factory ?? (factory = new NodeFactory());
        private static NodeFactory factory;
        /// <summary>
        /// Colocate and Using always come from this node; a null equal keeps the current Equal,
        /// true puts in the Equals operator, false removes it, and a null colocationName keeps the
        /// current name.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdMapColocation Copy(bool? equal = default, SqlName colocationName = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // For example, copying a node written without "=" with equal: true gives a node with
            // the Equals operator, while equal: null leaves it without one.
            TdMapColocation nCopy = TdEmit.Instance.CreateMapColocation(Colocate, Using, equal.HasValue ? (equal.Value ? (Option<SqlOperator>)(SqlOperator)Miberia.AnsiSql.AST.Operator.Equals : Option.Empty) : Equal, colocationName ?? ColocationName);
            // Links the new copy to this node through the optional tracker token source before it
            // is returned.
            TrackCopy(nCopy, trackerTokenSource);
            return nCopy;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child, including the optional Equal, goes through the replacer context, and a
            // new node is emitted from the results.
            return TdEmit.Instance.CreateMapColocation(ctx.Apply(Colocate), ctx.Apply(Using), ctx.Apply(Equal), ctx.Apply(ColocationName));
        }
        
        /// <summary>
        /// Supplies error nodes for a location or for raw text, and builders that start from an
        /// existing node.
        /// </summary>
        private class NodeFactory : Factory<TdMapColocation, Builder>
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override TdMapColocation CreateErrorNode(ref LocationInfo location)
            {
                return new TdMapColocation(ref location);
            }
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override TdMapColocation CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdMapColocation(text);
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(TdMapColocation node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Exported as an ISerializerDelegate so it can be found through composition; WriteChildren
        /// and CreateObject must keep the same child order, or reading puts values in the wrong
        /// fields.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdMapColocation>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(TdMapColocation node,
                    SerializerContext ctx)
            {
                ctx.Write(node.Colocate);
                ctx.Write(node.Using);
                node.Equal.Serialize(ctx);
                ctx.Write(node.ColocationName);
            }
            protected override TdMapColocation CreateObject(
                    SerializerContext ctx)
            {
                // Reads the four children in the order they were written and uses the
                // non-validating constructor, so null members are not rejected here.
                return new TdMapColocation(
            (TdKeyword)ctx.Read(),
            (SqlKeyword)ctx.Read(),
            Option<SqlOperator>.Read(ctx),
            (SqlName)ctx.Read(),
                default(int));
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdMapColocation>
        {

            #region Constructors

            /// <summary>
            /// Starting from an existing node sets equal to true only when that node has an
            /// operator; otherwise equal stays null, which tells Copy to keep the origin's missing
            /// operator.
            /// </summary>
            public Builder(TdMapColocation origin = default)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Equal.HasValue)
                    {
                        this.equal = origin.Equal.HasValue;
                    }
                    this.colocationName.Value = origin.ColocationName;
                }
            }

            #endregion

            #region ID

            public override int TypeId => TdConstants.MapColocation;

            #endregion

            #region Members

            private bool? equal;
            /// <summary>
            /// Any assignment, null included, marks the builder as modified; null means no change
            /// when building from an origin.
            /// </summary>
            public bool? Equal { get => equal; set { equal = value; SetModified(); } }
            private Member<SqlName> colocationName;
            /// <summary>
            /// Null is rejected at once with ArgumentNullException instead of failing later when
            /// the node is built.
            /// </summary>
            public SqlName ColocationName { get => colocationName.Value; set => colocationName.SetValue(value ?? throw new System.ArgumentNullException("value", "ColocationName value can't be null."), this); }
            public TBuilder GetColocationNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref colocationName);
            public void SetColocationNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName => colocationName.SetBuilder(builder, this);
            public MemberProxy<SqlName> GetColocationNameSlot() => CreateMemberProxy(this, (builder => ref builder.colocationName));
            
            #endregion

            #region Build

            /// <summary>
            /// Edits an existing node through Copy when there is an origin, and otherwise emits a
            /// new clause from the name, the equals flag and the builder's comments.
            /// </summary>
            protected override TdMapColocation BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        equal: equal,
                        colocationName: colocationName.GetValue(),
                        trackerTokenSource: CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Keywords are not passed here; TdEmit receives only the name, the flag
                        // and the comments.
                        return TdEmit.Instance.MapColocation(
                            colocationName: colocationName.GetValue(),
                            equal: equal,
                            comments: Comments);
                    }
                    catch (System.ArgumentNullException argumentNullException)
                    {
                        throw GetMissingMemberException(argumentNullException);
                    }
                }
            }

            #endregion
        }
    }
}
