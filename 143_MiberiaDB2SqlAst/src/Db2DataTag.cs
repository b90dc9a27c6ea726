/*
 * Defines the DB2 DATA TAG tablespace option node: a DATA keyword, a TAG keyword and a value that
 * is either a keyword or an expression. Nodes built from child members are null-checked before the
 * fields are set, while error and raw-text constructors hand their input to the base class.
 * GetSlot and the serializer both expose the children in the same fixed order: Data, TAG, Value.
 * Copy, Replace and the Builder make new nodes through Db2Emit rather than by editing one. Only
 * Value can be changed through Copy or the Builder; Data and TAG are carried over from the
 * original node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    public class Db2DataTag : Db2TablespaceBodyOption
    {
        public readonly SqlKeyword Data;
        public readonly Db2Keyword TAG;
        public readonly Choice<Db2Keyword, SqlExpr> Value;
        
        public const string NodeName = "DataTag";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723740771604L;
        
        [ExcludeFromCodeCoverage]
        internal Db2DataTag(SqlKeyword data, Db2Keyword tAG, Choice<Db2Keyword, SqlExpr> value)
            : this(MemberValidation(data, tAG, value) ?  data : null, tAG, value, 0)
        {
        }

        /// <summary>
        /// Returns true or throws, so it can run inside a constructor initializer before chaining.
        /// The first null member found is reported: with data set and tAG null, the exception's
        /// parameter name is "TAG" and Value is not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword data, Db2Keyword tAG, Choice<Db2Keyword, SqlExpr> value)
        {
            // For the Choice, the wrapped Value is checked, not the Choice itself.
            var isError = 
                data == null? "Data" :
                tAG == null? "TAG" :
                value.Value == null? "Value" :
                null;
            if(isError != null)
                throw new ArgumentNullException(isError, "Db2DataTag must not contain null members.");
            return true;
        }

        /// <summary>
        /// The extra int only separates this signature from the validating one; the serializer
        /// calls it to set fields without running MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2DataTag(SqlKeyword data, Db2Keyword tAG, Choice<Db2Keyword, SqlExpr> value, int __filler)
            : base(0)
        {
            Data = data;
            TAG = tAG;
            Value = value;
        }

        [ExcludeFromCodeCoverage]
        internal Db2DataTag(SqlKeyword data, Db2Keyword tAG, Choice<Db2Keyword, SqlExpr> value, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(data, tAG, value) ?  data : null, tAG, value)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2DataTag(ref LocationInfo locationInfo, SqlKeyword data, Db2Keyword tAG, Choice<Db2Keyword, SqlExpr> value)
            : base(ref locationInfo, /*Not error*/ false)
        {
            Data = data;
            TAG = tAG;
            Value = value;
        }

        [ExcludeFromCodeCoverage]
        protected Db2DataTag(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2DataTag(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2DataTag(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2DataTag(PlainAtom node)
            : base(node)
        {
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return Db2Constants.DataTag; }
        }

        /// <summary>
        /// Indices 0 to 2 follow source order and must stay in step with SlotCount; any other index
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(Data);
                case 1:
                    return slot.Fill(TAG);
                case 2:
                    // The Choice fills the slot with whichever alternative it holds.
                    return Value.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        /// <summary>
        /// The factory is created on first access and then cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<Db2DataTag, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2DataTag, Builder>
        {
            protected override Db2DataTag CreateErrorNode(ref LocationInfo location)
            {
                return new Db2DataTag(ref location);
            }

            protected override Db2DataTag CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2DataTag(text);
            }

            public override Builder CreateBuilder(Db2DataTag node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Data and TAG are always copied from this node. A default Value argument has Kind Null,
        /// which keeps the current Value; for example, Copy() with no arguments rebuilds an equal
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2DataTag Copy(
            Choice<Db2Keyword, SqlExpr> value = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = Db2Emit.Instance.CreateDataTag(
                Data,
                TAG,
                (value.Kind == ChoiceKind.Null ? this.Value : value));
            // Records the link between this node and its copy for the given token source.
            TrackCopy(result, trackerTokenSource);
			return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child, including the keywords, is passed through the replacer context, so any
            // of the three can be swapped here, unlike in Copy.
            return Db2Emit.Instance.CreateDataTag(
                ctx.Apply<SqlKeyword>(Data),
                ctx.Apply<Db2Keyword>(TAG),
                ctx.Apply<Db2Keyword, SqlExpr>(Value));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2DataTag>
        {
            /// <summary>
            /// Identifies this node type in serialized data, so it must stay distinct from the keys
            /// of other node types.
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject: Data, TAG, then Value.
            /// </summary>
            protected override void WriteChildren(Db2DataTag node, SerializerContext ctx)
            {
                ctx.Write(node.Data);
                ctx.Write(node.TAG);
                node.Value.Serialize(ctx);
            }

            protected override Db2DataTag CreateObject(SerializerContext ctx)
            {
                return new Db2DataTag(
                    (SqlKeyword)ctx.Read(),
                    (Db2Keyword)ctx.Read(),
                    Choice<Db2Keyword, SqlExpr>.Read(ctx),
                    0
                );
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2DataTag>
        {
            /// <summary>
            /// Holds the current value; valueBuilder, when present, takes precedence at build time.
            /// </summary>
            Choice<Db2Keyword, SqlExpr> value;
            private ChoiceBuilder<Db2Keyword, SqlExpr> valueBuilder = null;

            public Builder(Db2DataTag origin = null)
                : base(origin)
            {
                if(origin != null)
                {
				    this.value = origin.Value;
                }
            }

            public override int TypeId
            {
                get { return Db2Constants.DataTag; }
            }
            
            public ChoiceBuilder<Db2Keyword, SqlExpr> ValueBuilder
            {
                // The sub-builder is created lazily from the current value.
                get { return valueBuilder ?? (valueBuilder = CreateChoiceBuilder(this.value)); }
            }

            public Choice<Db2Keyword, SqlExpr> Value
            {
                get { return this.value; }
                set
                {
                    // The null check applies only when there is no origin node.
                    if(Origin == null && value.Value == null)
                        throw new ArgumentNullException("value", "Value value can't be null.");
                    this.value = value;
                    SetModified();
                    // Drops any sub-builder so that a stale one cannot overwrite the value just
                    // set.
                    valueBuilder = null;
                }
            }

            protected override Db2DataTag BuildImpl()
            {
                if(this.Origin != null)
                    return this.Origin.Copy(
                        value: (valueBuilder == null? this.value : (this.value = valueBuilder.Build())),
                        trackerTokenSource: this.CopyTrackerToken);

                try
                {
                    // With no origin, only the value and comments are passed to the emitter.
                    return Db2Emit.Instance.DataTag(
                        value: (valueBuilder == null? this.value : (this.value = valueBuilder.Build())),
                        comments: this.Comments);
                }
                catch(System.ArgumentNullException ex)
                {
                    // Turns a null-argument failure into the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
