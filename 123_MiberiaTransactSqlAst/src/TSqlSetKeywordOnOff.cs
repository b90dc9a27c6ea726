/*
 * Represents a T-SQL option that pairs a name with an on/off keyword node, with constructors,
 * copying, rewriting, serialization and a mutable Builder. The internal constructors reject null
 * members, and the serializer rebuilds through an unchecked constructor. GetSlot and SlotCount
 * expose KeywordValue and then OnOff, the same order the serializer writes and reads. The Builder
 * keeps the name in a Member slot that can hold either a value or a nested builder. It keeps the
 * on/off state as an OnOffKeyword enum, which is converted back into a keyword node when the node
 * is built.
 */
#pragma warning disable 1591

namespace Miberia.Transact.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    
    using Zenletia.Common.AST;
    using Atom = Zenletia.Common.AST.Atom;
    using PlainAtom = Zenletia.Common.AST.PlainAtom;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    
    using Miberia.AnsiSql.AST;

    
    public class TSqlSetKeywordOnOff :
        TSqlCompound,
        ITSqlOptionSpec
    {
        public readonly SqlName KeywordValue;
        public readonly SqlOnOffKeyword OnOff;
        
        public const String NodeName = "SetKeywordOnOff";

        static NodeFactory factory;

        /// <summary>
        /// Validation runs in the constructor chain before any base construction. If both members
        /// are null, only "KeywordValue" is reported, because it is checked first.
        /// </summary>
        internal TSqlSetKeywordOnOff(SqlName keywordValue, SqlOnOffKeyword onOff) :
            this(MemberValidation(keywordValue, onOff) ? keywordValue : default(SqlName), onOff, 0)
        {
        }

        private static bool MemberValidation(SqlName keywordValue, SqlOnOffKeyword onOff)
        {
            var missing = (keywordValue == null) ? "KeywordValue" :
                          (onOff == null) ? "OnOff" :
                          null;

            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TSqlSetKeywordOnOff must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked constructor. The int exists only to make the signature differ from the
        /// validating overload, and Serializer.CreateObject uses it.
        /// </summary>
        protected TSqlSetKeywordOnOff(SqlName keywordValue, SqlOnOffKeyword onOff, int __filler) : base(0)
        {
            this.KeywordValue = keywordValue;
            this.OnOff = onOff;

        }

        internal TSqlSetKeywordOnOff(SqlName keywordValue, SqlOnOffKeyword onOff, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(keywordValue, onOff) ? keywordValue : default(SqlName), onOff)
        {
        }

        /// <summary>
        /// Passes false to the base, so a node built from valid members is not marked as an error.
        /// </summary>
        protected TSqlSetKeywordOnOff(ref LocationInfo locationInfo, SqlName keywordValue, SqlOnOffKeyword onOff) : base(ref locationInfo, false)
        {
            this.KeywordValue = keywordValue;
            this.OnOff = onOff;

        }

        protected TSqlSetKeywordOnOff(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        protected internal TSqlSetKeywordOnOff(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor used by NodeFactory. Both members stay null.
        /// </summary>
        protected internal TSqlSetKeywordOnOff(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        protected TSqlSetKeywordOnOff(PlainAtom node) : base(node)
        {
        }

        protected override int AstType
        {
            get { return TSqlConstants.SetKeywordOnOff; }
        }

        /// <summary>
        /// Slot 0 is KeywordValue and slot 1 is OnOff. Any other index throws, which matches
        /// SlotCount of 2.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(KeywordValue);
                case 1:
                    return slot.Fill(OnOff);

                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount
        {
            get { return 2; }
        }

        public static Factory<TSqlSetKeywordOnOff, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null keywordValue keeps the current name. onOff is a nullable enum: null keeps the
        /// existing keyword node, and any value is replaced by the node SqlEmit.OnOffKeyword
        /// returns for it.
        /// </summary>
        public TSqlSetKeywordOnOff Copy(SqlName keywordValue = null, OnOffKeyword? onOff = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var retVal = TSqlEmit.Instance.CreateSetKeywordOnOff(keywordValue ?? this.KeywordValue, (onOff == null) ? this.OnOff : SqlEmit.Instance.OnOffKeyword(onOff.Value));
            TrackCopy(retVal, trackerTokenSource);
            return retVal;
        }

        /// <summary>
        /// Passes each child through the replacer in slot order and rebuilds the node through
        /// TSqlEmit.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateSetKeywordOnOff(
                ctx.Apply(this.KeywordValue), 
                ctx.Apply(this.OnOff));
        }

        /// <summary>
        /// Returned as Serializer.Key to identify this node type in serialized data.
        /// </summary>
        const long uniqueKey = 639276723841980120;

        class NodeFactory : Factory<TSqlSetKeywordOnOff, Builder>
        {
            protected override TSqlSetKeywordOnOff CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlSetKeywordOnOff(ref location);
            }

            protected override TSqlSetKeywordOnOff CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlSetKeywordOnOff(text);
            }

            public override Builder CreateBuilder(TSqlSetKeywordOnOff node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The write order, KeywordValue then OnOff, must match the read order in CreateObject, or
        /// the casts there get the wrong child.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlSetKeywordOnOff>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TSqlSetKeywordOnOff node, SerializerContext ctx)
            {
                ctx.Write(node.KeywordValue);
                ctx.Write(node.OnOff);
            }

            protected override TSqlSetKeywordOnOff CreateObject(SerializerContext ctx)
            {
                return new TSqlSetKeywordOnOff(
                    (SqlName)ctx.Read(),
                    (SqlOnOffKeyword)ctx.Read(), 
                    0);
            }
        }

        public class Builder : CompoundBuilder<TSqlSetKeywordOnOff>
        {
            /// <summary>
            /// Holds either a SqlName value or a nested builder for it. The builder accessors and
            /// the slot proxy below all work on this field by reference.
            /// </summary>
            private BaseBuilder.Member<SqlName> keywordValue;
            /// <summary>
            /// Stored as an enum rather than a node. Without an origin it starts at the enum's
            /// default value, and BuildImpl passes that value on as if it had been set.
            /// </summary>
            private OnOffKeyword onOff;
            
            public Builder(TSqlSetKeywordOnOff origin = null)
              : base(origin)
            {
                if (origin != null)
                {
                    (keywordValue).Value = origin.KeywordValue;
                    // Recovers the enum from the origin keyword's Kind by a direct cast.
                    this.onOff = (OnOffKeyword)origin.OnOff.Kind;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TSqlConstants.SetKeywordOnOff;
                }
            }

            public SqlName KeywordValue
            {
                get { return keywordValue.Value; }
                // Null is rejected whether or not an origin exists. SetValue also receives this
                // builder.
                set
                {
                    (keywordValue).SetValue((value ?? throw new ArgumentNullException("value", "KeywordValue value can't be null.")), this);
                }
            }

            /// <summary>
            /// Delegates to the base builder's GetBuilder and passes the slot by ref, so the base
            /// can place the nested builder in keywordValue itself.
            /// </summary>
            public TBuilder GetKeywordValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : SqlName
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref keywordValue);
            }

            public void SetKeywordValueBuilder<TNode>(IAstBuilder<TNode> builder)
              where TNode : SqlName
            {
                (keywordValue).SetBuilder(builder, this);
            }

            /// <summary>
            /// The lambda returns the field by ref, so the proxy reads and writes this builder's
            /// keywordValue field itself.
            /// </summary>
            public MemberProxy<SqlName> GetKeywordValueSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, (builder => ref builder.keywordValue));
            }
            public OnOffKeyword OnOff
            {
                get { return onOff; }
                // No null check is needed because the enum is a value type. Every assignment marks
                // the builder modified, even if the value is unchanged.
                set
                {
                    this.onOff = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, both members are always passed to Copy. Because onOff is never null
            /// there, Copy always rebuilds the OnOff node from the enum. Without an origin,
            /// TSqlEmit builds from the name, the enum and Comments. Its ArgumentNullException, for
            /// example when the name was never set, becomes the builder's missing-member exception.
            /// </summary>
            protected override TSqlSetKeywordOnOff BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(keywordValue: this.keywordValue.GetValue(), onOff: this.onOff, trackerTokenSource: CopyTrackerToken);
                }
        	
                try
                {
                    return TSqlEmit.Instance.SetKeywordOnOff(this.keywordValue.GetValue(), this.onOff, Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }

        }
    }
}
