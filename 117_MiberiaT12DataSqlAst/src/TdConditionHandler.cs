/*
 * An AST node that pairs a condition name (SqlName) with a keyword (SqlKeyword), plus its lazily
 * created factory, its serializer and a mutable builder. The internal constructors check both
 * members inside the constructor initializer and then delegate to protected constructors that
 * store the fields. The error and text constructors leave both members null. Slot order (name,
 * then keyword) matches the order in which the serializer writes and reads, so the two must change
 * together. Copy and Replace build new nodes through TdEmit, and the builder tracks only the name:
 * the keyword is never set through it.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    using Sys = global::System;
    using Tools = Zenletia.Common.Tools;
    using Serialization = Zenletia.Common.Serialization;

    public class TdConditionHandler : SqlCompound, ISqlExceptionActionHandler
    {
        public readonly SqlName ConditionName;

        public readonly SqlKeyword Condition;

        public const string NodeName = "ConditionHandler";

        /// <summary>
        /// Set once by the static constructor from TdLanguageServices.InitToken; every instance
        /// constructor reads it and discards the value.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Created by the Factory getter on first access and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723623453248L;

        public virtual string GetOptionName() => "CONDITION";

        /// <summary>
        /// MemberValidation either returns true or throws, so the ternary always passes
        /// conditionName on; running it in the initializer rejects nulls before any base
        /// construction happens.
        /// </summary>
        internal TdConditionHandler(SqlName conditionName, SqlKeyword condition)
            : this(MemberValidation(conditionName, condition) ? conditionName : null, condition, 0)
        {
        }

        /// <summary>
        /// Reports only the first null member: if both are null, the exception names
        /// "ConditionName", because that check comes first.
        /// </summary>
        private static bool MemberValidation(SqlName conditionName, SqlKeyword condition)
        {
            string text = null;
            if (conditionName == null)
            {
                text = "ConditionName";
            }
            else if (condition == null)
            {
                text = "Condition";
            }

            if (text != null)
            {
                throw new Sys::ArgumentNullException(text, "TdConditionHandler must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores the members without checking them; the unused int only separates this overload
        /// from the validating internal one. The serializer calls it directly.
        /// </summary>
        protected TdConditionHandler(SqlName conditionName, SqlKeyword condition, int __filler)
            : base(0)
        {
            _ = InitToken;
            ConditionName = conditionName;
            Condition = condition;
        }

        /// <summary>
        /// Same check as the unlocated overload, then stores the members together with a source
        /// location.
        /// </summary>
        internal TdConditionHandler(SqlName conditionName, SqlKeyword condition, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(conditionName, condition) ? conditionName : null, condition)
        {
        }

        protected TdConditionHandler(ref LocationInfo locationInfo, SqlName conditionName, SqlKeyword condition)
            : base(ref locationInfo, isError: false)
        {
            _ = InitToken;
            ConditionName = conditionName;
            Condition = condition;
        }

        protected TdConditionHandler(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        protected internal TdConditionHandler(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node: isError is true and both members stay null.
        /// </summary>
        protected internal TdConditionHandler(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        protected TdConditionHandler(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        protected override int AstType => TdConstants.ConditionHandler;

        /// <summary>
        /// Index 0 is the name and index 1 is the keyword; any other index throws, which is
        /// consistent with SlotCount being 2.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            return index switch
            {
                0 => slot.Fill(ConditionName), 
                1 => slot.Fill(Condition), 
                _ => throw new Sys::ArgumentException("Index out of bounds"), 
            };
        }

        protected override int SlotCount => 2;
        public static Factory<TdConditionHandler, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Only the name can be replaced, and null keeps the current one; the keyword is always
        /// taken from this node. TrackCopy links the new node to this one through the optional
        /// token source.
        /// </summary>
        public TdConditionHandler Copy(SqlName conditionName = null, Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = TdEmit.Instance.CreateConditionHandler(conditionName ?? ConditionName, Condition);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Runs the replacer over both children and rebuilds the node from the results.
        /// </summary>
        protected override Compound Replace(Tools.ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateConditionHandler(ctx.Apply(ConditionName), ctx.Apply(Condition));
        }

        public override Zenletia.Common.AST.LanguageServices Services => TdLanguageServices.Instance;

        static TdConditionHandler()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// Creates error nodes through the protected error constructors and builders that start
        /// from an existing node.
        /// </summary>
        private class NodeFactory : Factory<TdConditionHandler, Builder>
        {
            protected override TdConditionHandler CreateErrorNode(ref LocationInfo location)
            {
                return new TdConditionHandler(ref location);
            }

            protected override TdConditionHandler CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdConditionHandler(text);
            }

            public override Builder CreateBuilder(TdConditionHandler node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through composition as an ISerializerDelegate so the serialization layer can
        /// find it.
        /// </summary>
        [System.ComponentModel.Composition.Export(typeof(Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdConditionHandler>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdConditionHandler node, Serialization.SerializerContext ctx)
            {
                ctx.Write(node.ConditionName);
                ctx.Write(node.Condition);
            }

            protected override TdConditionHandler CreateObject(Serialization.SerializerContext ctx)
            {
                // Reads the name and then the keyword, matching WriteChildren; the casts throw if
                // the stream holds other node types.
                return new TdConditionHandler((SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        public class Builder : CompoundBuilder<TdConditionHandler>
        {
            /// <summary>
            /// Holds either a finished SqlName or a nested builder for one.
            /// </summary>
            private BaseBuilder.Member<SqlName> conditionName;

            public Builder(TdConditionHandler origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    conditionName.Value = origin.ConditionName;
                }
            }

            public override int TypeId => TdConstants.ConditionHandler;

            public SqlName ConditionName
            {
                get
                {
                    return conditionName.Value;
                }
                set
                {
                    // A null value is rejected here, at set time, not later at build time.
                    conditionName.SetValue(value ?? throw new Sys::ArgumentNullException("value", "ConditionName value can't be null."), this);
                }
            }

            public TBuilder GetConditionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a builder for the name slot, created through the given factory and
                // stored in conditionName.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref conditionName);
            }

            /// <summary>
            /// Stores a nested builder in place of a finished value; its result is used at build
            /// time.
            /// </summary>
            public void SetConditionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                conditionName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetConditionNameSlot()
            {
                // The static lambda returns a ref to the field, so the proxy reads and writes this
                // builder's slot directly.
                return CreateMemberProxy<Builder, SqlName>(this, static (Builder builder) => ref builder.conditionName);
            }

            /// <summary>
            /// If the builder started from a node, it copies that node with the current name,
            /// keeping the origin's keyword. Otherwise TdEmit creates the node from the name and
            /// comments alone. An ArgumentNullException from a missing name is rethrown as the
            /// missing-member exception.
            /// </summary>
            protected override TdConditionHandler BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(conditionName.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return TdEmit.Instance.ConditionHandler(conditionName.GetValue(), Comments);
                }
                catch (Sys::ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
