/*
 * Models a T-SQL index option written as a name, an equals operator and an ON or OFF keyword, as
 * an immutable syntax-tree node with three children. Callers create it through validating
 * constructors or the nested Builder, while the serializer and the error paths use overloads that
 * skip the null check. Visitors see the children through numbered slots, and the serializer, Copy
 * and Replace all handle them in one order: option name, operator, keyword. The Builder keeps the
 * keyword as an enum value rather than a node and turns it back into a node when it builds.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// An index option whose value can only be ON or OFF; the fields are readonly, so a change
    /// produces a new node through Copy, Replace or the Builder.
    /// </summary>
    public class TSqlIndexOptionOnOff : TSqlIndexOption
    {
        /// <summary>
        /// Children in slot order; they are non-null when set through the validating constructors,
        /// but the error-node constructors leave all three null.
        /// </summary>
        public readonly SqlName IndexOption;
        public readonly SqlOperator Equal;
        public readonly SqlOnOffKeyword KeywordOnOff;

        /// <summary>
        /// Hides the base NodeName with this node kind's own name.
        /// </summary>
        public new const string NodeName = "IndexOptionOnOff";

        #region Constructors

        /// <summary>
        /// Validation runs inside the constructor-initializer argument, so a null member throws
        /// before the base constructor runs; when it returns it is true, so indexOption passes
        /// through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlIndexOptionOnOff(SqlName indexOption, SqlOperator equal, SqlOnOffKeyword keywordOnOff)
            :this(MemberValidation(indexOption, equal, keywordOnOff) ? indexOption : null, equal, keywordOnOff, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlName indexOption, SqlOperator equal, SqlOnOffKeyword keywordOnOff)
        {
            // Checks the members in field order and names only the first null one; for example,
            // with both equal and keywordOnOff null the exception names Equal.
            string memberName = indexOption == null ? TSqlIndexOption.NodeName 
                : equal == null ? nameof(Equal) 
                : keywordOnOff == null ? nameof(KeywordOnOff) 
                : null;

            if (memberName is not null)
                throw new System.ArgumentNullException(memberName, "TSqlIndexOptionOnOff must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only tells this unvalidated overload apart from the validating one;
        /// the serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlIndexOptionOnOff(SqlName indexOption, SqlOperator equal, SqlOnOffKeyword keywordOnOff, int __filler)
            : base(0)
        {
            this.IndexOption = indexOption;
            this.Equal = equal;
            this.KeywordOnOff = keywordOnOff;
        }

        /// <summary>
        /// Applies the same null check as the first constructor but also records the source
        /// location, which reaches the base with the error flag set to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlIndexOptionOnOff(SqlName indexOption, SqlOperator equal, SqlOnOffKeyword keywordOnOff, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(indexOption, equal, keywordOnOff) ? indexOption : null, equal, keywordOnOff)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlIndexOptionOnOff(
            ref LocationInfo locationInfo,
            SqlName indexOption, SqlOperator equal, SqlOnOffKeyword keywordOnOff)
            : base(ref locationInfo, false)
        {
            this.IndexOption = indexOption;
            this.Equal = equal;
            this.KeywordOnOff = keywordOnOff;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlIndexOptionOnOff(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Used by the factory to build an error node from raw text; the three children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlIndexOptionOnOff(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Builds an error node at a location by passing true as the base error flag; the children
        /// stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlIndexOptionOnOff(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected TSqlIndexOptionOnOff(PlainAtom node)
            : base(node)
        { }

        #endregion

        /// <summary>
        /// Same constant as Builder.TypeId, so parsed nodes and built nodes report the same kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.IndexOptionOnOff; } }

        #region Visiting

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes 0 to 2 follow the field order, which matches SlotCount and the serializer;
            // any other index throws ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(IndexOption);
                case 1: return slot.Fill(Equal);
                case 2: return slot.Fill(KeywordOnOff);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        #endregion

        #region Factory
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlIndexOptionOnOff, TSqlIndexOptionOnOff.Builder> Factory
        {
            get
            {
                // Created on first access and then reused by later calls.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Gives the generic factory a way to make error nodes and builders for this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlIndexOptionOnOff, TSqlIndexOptionOnOff.Builder>
        {
            protected override TSqlIndexOptionOnOff CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlIndexOptionOnOff(ref location);
            }

            protected override TSqlIndexOptionOnOff CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlIndexOptionOnOff(text);
            }

            public override TSqlIndexOptionOnOff.Builder CreateBuilder(TSqlIndexOptionOnOff node)
            {
                return new TSqlIndexOptionOnOff.Builder(node);
            }
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Returned as the serializer Key so that stored data can be matched to this node type.
        /// </summary>
        const long uniqueKey = 639276723842178540L;

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so composition can find it without
        /// explicit registration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : Compound.CompoundSerializer<TSqlIndexOptionOnOff>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TSqlIndexOptionOnOff node, SerializerContext ctx)
            {
                ctx.Write(node.IndexOption);
                ctx.Write(node.Equal);
                ctx.Write(node.KeywordOnOff);
            }

            protected override TSqlIndexOptionOnOff CreateObject(SerializerContext ctx)
            {
                // Reads the children in the order WriteChildren wrote them, which relies on C#
                // evaluating arguments left to right; the unvalidated constructor keeps whatever
                // is read back.
                return new TSqlIndexOptionOnOff((SqlName)ctx.Read(), (SqlOperator)ctx.Read(), (SqlOnOffKeyword)ctx.Read(), 0);
            }
        }
        #endregion

        #region Copy method

        /// <summary>
        /// A null argument keeps the current child, and Equal is always reused. A given
        /// keywordOnOff builds a new keyword node with default comments, so Copy(keywordOnOff: x)
        /// keeps the name and operator but not the comments of the old keyword node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlIndexOptionOnOff Copy(SqlName? indexOption = null, OnOffKeyword? keywordOnOff = null, ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var result = TSqlEmit.Instance.CreateIndexOptionOnOff(
                indexOption ?? IndexOption,
                Equal,
                keywordOnOff.HasValue ? SqlEmit.Instance.OnOffKeyword(keywordOnOff.Value, default(Comments)) : KeywordOnOff
            );

            // Records the copy against the tracker token source, if one is given.
            TrackCopy(result, trackerTokenSource);

            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to each child in slot order and builds a new node from the
            // results.
            return TSqlEmit.Instance.CreateIndexOptionOnOff(
                ctx.Apply(IndexOption), 
                ctx.Apply(Equal), 
                ctx.Apply(KeywordOnOff)
            ); ;
        }
        #endregion

        #region Builder
        /// <summary>
        /// A mutable counterpart that starts empty or from an existing node; BuildImpl either
        /// copies that origin with the current values or emits a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlIndexOptionOnOff>
        {
            /// <summary>
            /// The option name can hold a node or a nested builder, while the keyword is held only
            /// as its enum kind.
            /// </summary>
            Member<SqlName> indexOption;
            OnOffKeyword keywordOnOff;

            public Builder(TSqlIndexOptionOnOff? origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    indexOption.Value = origin.IndexOption;
                    // Casts the keyword node's Kind to the enum, so the builder does not carry the
                    // comments attached to that node.
                    this.keywordOnOff = (OnOffKeyword)origin.KeywordOnOff.Kind;
                }
            }

            public override int TypeId { get { return TSqlConstants.IndexOptionOnOff; } }

            public SqlName IndexOption
            {
                get { return indexOption.Value; }
                // Null is rejected when set; a member that was never set is reported later, by
                // BuildImpl.
                set { indexOption.SetValue(value ?? throw new System.ArgumentNullException("value", "IndexOption value can't be null."), this); }
            }
            public TBuilder GetIndexOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                 where TNode : SqlName
                 where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a builder for the option name, made through the given factory, so the
                // name can be edited in place.
                return GetBuilder(factory, ref indexOption);
            }
             
            public void SetIndexOptionBuilder<TNode>(IAstBuilder<TNode> builder)
                 where TNode : SqlName
            {
                 this.indexOption.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetIndexOptionSlot()
                => CreateMemberProxy<Builder, SqlName>(this, static builder =>  ref builder.indexOption);

            public OnOffKeyword KeywordOnOff
            {
                get { return this.keywordOnOff; }
                set
                {
                    var n = Origin;
                    this.keywordOnOff = value;
                    // Marks the builder modified on every set, even when the value does not
                    // change.
                    SetModified();
                }
            }

            protected override TSqlIndexOptionOnOff BuildImpl()
            {
                if (Origin != null)
                {
                    // Copy always receives the keyword here, so the result always gets a new
                    // keyword node; if the option name is null, Copy falls back to the origin's
                    // name.
                    return Origin.Copy(indexOption.GetValue(), keywordOnOff, CopyTrackerToken);
                }

                try
                {
                    return TSqlEmit.Instance.IndexOptionOnOff(indexOption.GetValue(), keywordOnOff, Comments);
                }
                catch (System.ArgumentNullException nullMember)
                {
                    // Any ArgumentNullException raised while emitting is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(nullMember);
                }
            }
        }
        #endregion
    }
}
