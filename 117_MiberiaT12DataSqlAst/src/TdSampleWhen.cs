/*
 * Defines a Teradata SQL syntax-tree node holding a WHEN keyword, a condition expression, a THEN
 * keyword and a comma-separated list of result expressions. The internal constructors reject any
 * null member before chaining to protected constructors that assign all four. The error
 * constructors leave the members null. Copy, Replace and the Builder create new nodes through
 * TdEmit. The Builder edits only Condition and ThenList, while the Serializer writes the four
 * members in order and reads them back in that same order through the unvalidated constructor.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// SampleWhen compound (Teradata)
    /// </summary>
    public class TdSampleWhen : SqlCompound, IT12DataAst, IAst, IVisitable<IAst>, ILocatable
    {
        /// <summary>
        /// When member
        /// </summary>
        public readonly SqlKeyword When;
        /// <summary>
        /// Condition member
        /// </summary>
        public readonly SqlExpr Condition;
        /// <summary>
        /// Then member
        /// </summary>
        public readonly SqlKeyword Then;
        /// <summary>
        /// ThenList member
        /// </summary>
        public readonly Sequence<SqlExpr, SqlComma> ThenList;

        #region Ctors & Factory

        /// <summary>
        /// Node Name
        /// </summary>
        public const string NodeName = "SampleWhen";

        /// <summary>
        /// Every constructor passes this token to GC.KeepAlive, so each construction reads this
        /// static field.
        /// </summary>
        private static readonly Nil InitToken = TdLanguageServices.InitToken;

        private static NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key to match serialized data with this node type.
        /// </summary>
        private const long uniqueKey = 639276723624261564L;

        /// <summary>
        /// All four members are checked inside the chained argument, so any null throws
        /// ArgumentNullException before the base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdSampleWhen(SqlKeyword when, SqlExpr condition, SqlKeyword then, Sequence<SqlExpr, SqlComma> thenList) : this(MemberValidation(when, condition, then, thenList) ? when : null, condition, then, thenList, 0)
        {
        }

        /// <summary>
        /// Reports only the first null member, checked in the order When, Condition, Then,
        /// ThenList. For example, with condition and then both null, the parameter name is
        /// "Condition".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword when, SqlExpr condition, SqlKeyword then, Sequence<SqlExpr, SqlComma> thenList)
        {
            string missing = when == null ? "When"
                : condition == null ? "Condition"
                : then == null ? "Then"
                : thenList == null ? "ThenList"
                : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TdSampleWhen must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unvalidated constructor, distinguished by the int parameter; the Serializer uses it, so
        /// deserialized members are not rechecked for null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdSampleWhen(SqlKeyword when, SqlExpr condition, SqlKeyword then, Sequence<SqlExpr, SqlComma> thenList, int __filler) : base(0)
        {
            GC.KeepAlive(InitToken);
            this.When = when;
            this.Condition = condition;
            this.Then = then;
            this.ThenList = thenList;
        }

        [ExcludeFromCodeCoverage]
        internal TdSampleWhen(SqlKeyword when, SqlExpr condition, SqlKeyword then, Sequence<SqlExpr, SqlComma> thenList, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(when, condition, then, thenList) ? when : null, condition, then, thenList)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdSampleWhen(ref LocationInfo locationInfo, SqlKeyword when, SqlExpr condition, SqlKeyword then, Sequence<SqlExpr, SqlComma> thenList) : base(ref locationInfo, false)
        {
            GC.KeepAlive(InitToken);
            this.When = when;
            this.Condition = condition;
            this.Then = then;
            this.ThenList = thenList;
        }

        [ExcludeFromCodeCoverage]
        protected TdSampleWhen(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            GC.KeepAlive(InitToken);
        }

        [ExcludeFromCodeCoverage]
        protected internal TdSampleWhen(Sequence<PlainAtom> text) : base(text)
        {
            GC.KeepAlive(InitToken);
        }

        /// <summary>
        /// Error node at a source location: isError is true and all four members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdSampleWhen(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            GC.KeepAlive(InitToken);
        }

        [ExcludeFromCodeCoverage]
        protected TdSampleWhen(PlainAtom node) : base(node)
        {
            GC.KeepAlive(InitToken);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.SampleWhen; }
        }

        /// <summary>
        /// Slots follow source order: 0 When, 1 Condition, 2 Then, 3 ThenList. Single nodes go
        /// through slot.Fill, while the sequence fills the slot itself. Any index outside 0 to 3
        /// throws, matching SlotCount 4.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {                  
            switch (index)
            {
                case 0: return slot.Fill(this.When);
                case 1: return slot.Fill(this.Condition);
                case 2: return slot.Fill(this.Then);
                case 3: return this.ThenList.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        [ExcludeFromCodeCoverage]
        public static Factory<TdSampleWhen, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Only Condition and ThenList can be replaced, and a null argument keeps the current
        /// value; When and Then are always taken from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdSampleWhen Copy(SqlExpr condition = null, Sequence<SqlExpr, SqlComma> thenList = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = TdEmit.Instance.CreateSampleWhen(this.When, condition ?? this.Condition, this.Then, thenList ?? this.ThenList);
            base.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Unlike Copy, every member, the keywords included, passes through the replacer before
        /// TdEmit builds the new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {                  
            return TdEmit.Instance.CreateSampleWhen(ctx.Apply(this.When), ctx.Apply(this.Condition), ctx.Apply(this.Then), ctx.Apply(this.ThenList));
        }

        /// <summary>
        /// Gets the Language Services for this concrete node
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdSampleWhen, Builder>
        {
            protected override TdSampleWhen CreateErrorNode(ref LocationInfo location)
            {
                return new TdSampleWhen(ref location);
            }

            protected override TdSampleWhen CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdSampleWhen(text);
            }

            public override TdSampleWhen.Builder CreateBuilder(TdSampleWhen node)
            {
                return new TdSampleWhen.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof (ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdSampleWhen>
        {
            public override long Key
            {
                get { return TdSampleWhen.uniqueKey; }
            }

            /// <summary>
            /// The order here is When, Condition, Then, ThenList, and CreateObject reads back in
            /// that same order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(TdSampleWhen node, SerializerContext ctx)
            {
                ctx.Write(node.When);
                ctx.Write(node.Condition);
                ctx.Write(node.Then);
                node.ThenList.Serialize(ctx);
            }

            protected override TdSampleWhen CreateObject(SerializerContext ctx)
            {
                // Each read value is cast to its member type in write order, and the filler
                // constructor skips MemberValidation.
                return new TdSampleWhen((SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), (SqlKeyword)ctx.Read(), Sequence<SqlExpr, SqlComma>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdSampleWhen>
        {
            /// <summary>
            /// Copies only Condition and ThenList from the origin; the builder has no When or Then
            /// members to set.
            /// </summary>
            public Builder(TdSampleWhen origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.condition.Value = origin.Condition;
                    this.thenList = origin.ThenList;
                }
            }

            public override int TypeId { get { return TdConstants.SampleWhen; } }

            /// <summary>
            /// Set either as a plain value through Condition or as a nested builder through
            /// SetConditionBuilder; BuildImpl reads it with GetValue.
            /// </summary>
            private BaseBuilder.Member<SqlExpr> condition;
            public SqlExpr Condition
            {
                get { return this.condition.Value; }
                // Null is rejected here at assignment rather than at build time.
                set { this.condition.SetValue(value ?? throw new ArgumentNullException("value", "Condition value can't be null."), this); }
            }

            public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.condition);
            }

            public void SetConditionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.condition.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetConditionSlot()
            {
                // The ref-returning lambda lets the proxy work on this builder's condition field
                // directly instead of on a copy.
                return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.condition);
            }

            private SequenceBuilder<SqlExpr, SqlComma> thenListBuilder;
            private Sequence<SqlExpr, SqlComma> thenList;

            /// <summary>
            /// Created lazily from the current thenList; once it exists, BuildImpl prefers its
            /// output over the stored list.
            /// </summary>
            public SequenceBuilder<SqlExpr, SqlComma> ThenListBuilder { get { return this.thenListBuilder ?? (this.thenListBuilder = CreateSequenceBuilder(this.thenList)); } }

            public Sequence<SqlExpr, SqlComma> ThenList
            {
                get { return this.thenList; }
                set 
                { 
                    this.thenList = value; SetModified();
                    // Dropping the sequence builder keeps its stale output from overriding the
                    // newly assigned list.
                    this.thenListBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, the builder copies it, keeping its When and Then and, wherever a
            /// value is null, its Condition and ThenList. Without an origin, it passes the
            /// condition, the list and the builder's Comments to TdEmit, and an
            /// ArgumentNullException is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override TdSampleWhen BuildImpl()
            {
                if ((object)this.Origin != null) return this.Origin.Copy(this.condition.GetValue(), this.thenListBuilder?.Build() ?? this.thenList, this.CopyTrackerToken);

                try
                {
                    return TdEmit.Instance.SampleWhen(this.condition.GetValue(), this.thenListBuilder?.Build() ?? this.thenList, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
