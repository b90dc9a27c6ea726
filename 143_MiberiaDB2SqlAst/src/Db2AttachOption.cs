/*
 * AST node that holds one child, which is one of two alternatives (build missing indexes or
 * require matching indexes) wrapped in a Choice. Validation checks the node inside the Choice,
 * while traversal, serialization and replacement all delegate to the Choice itself. Copy uses the
 * Choice's Kind to decide whether a new value was supplied. The nested Builder keeps either a
 * plain Choice or a lazily created ChoiceBuilder, and BuildImpl builds from whichever one is
 * current.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Miberia.DB2.Sql.Ast;
namespace Miberia.DB2.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class Db2AttachOption :  Db2Compound
    {
        public readonly Choice<Db2BuildMissingIndexes, Db2RequireMatchingIndexes> Value;

        public const string NodeName = "AttachOption";

        private static bool MemberValidation(Choice<Db2BuildMissingIndexes, Db2RequireMatchingIndexes> value)
        {
            {
                // The check looks at the wrapped node and not the Choice itself, so a Choice that
                // carries no node is rejected as a null member.
                string __tmpStr = value.Value == null ? "Value" : null;
                if (__tmpStr != null)
                    throw new ArgumentNullException(__tmpStr, string.Format("Db2AttachOption must not contain null members."));
            }
            return true;
        }
        [ExcludeFromCodeCoverage]
        internal Db2AttachOption(Choice<Db2BuildMissingIndexes, Db2RequireMatchingIndexes> value) : this(MemberValidation(value) ? value : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal Db2AttachOption(Choice<Db2BuildMissingIndexes, Db2RequireMatchingIndexes> value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(value) ? value : default) { }

        protected Db2AttachOption(Choice<Db2BuildMissingIndexes, Db2RequireMatchingIndexes> value, int __filler) : base( 0)
        {
            Value = value;
        }

        protected Db2AttachOption(ref  LocationInfo locationInfo,  Choice<Db2BuildMissingIndexes, Db2RequireMatchingIndexes> value) : base(ref locationInfo, false)
        {
            Value = value;
        }

        protected Db2AttachOption(ref  LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        internal protected Db2AttachOption( Sequence<PlainAtom> text) : base( text)
        {
        }
        internal protected Db2AttachOption(ref  LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        protected Db2AttachOption(PlainAtom node) :
            base(node)
        {
        }

        protected override int AstType  =>  Db2Constants.AttachOption;
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Choice.Fill writes whichever alternative is held into the single slot.
                case 0:return Value.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount  =>  1;
        private class NodeFactory : Factory<Db2AttachOption, Builder>
        {
            protected override Db2AttachOption CreateErrorNode(ref  LocationInfo location)
            {
                return new Db2AttachOption(ref location);
            }
            protected override Db2AttachOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2AttachOption(text);
            }
            public override Builder CreateBuilder(Db2AttachOption node)
            {
                return new Builder(node);
            }
        }
        private static NodeFactory factory;
        public static  Factory<Db2AttachOption, Builder> Factory =>  factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A Choice whose Kind equals default counts as "not supplied" and keeps the current Value.
        /// So Copy() duplicates the node, while Copy(v) with a set Kind takes v.
        /// </summary>
        public  Db2AttachOption Copy( Choice<Db2BuildMissingIndexes, Db2RequireMatchingIndexes> value = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Db2AttachOption result =
                global::Miberia.DB2.Sql.Ast.Db2Emit.Instance.CreateAttachOption(value.Kind == default ? Value : value);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// The Choice passes through the replacer context, so a replacement pass can swap the
        /// chosen alternative.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx) =>
            global::Miberia.DB2.Sql.Ast.Db2Emit.Instance.CreateAttachOption(ctx.Apply(Value));

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2AttachOption>
        {
            public override long Key  =>  Db2AttachOption.uniqueKey;
            protected override void WriteChildren(Db2AttachOption node, SerializerContext ctx)
            {
                // The Choice writes itself, and CreateObject reads it back with Choice.Read using
                // the same generic argument order.
                node.Value.Serialize(ctx);
            }
            protected override Db2AttachOption CreateObject(SerializerContext ctx)
            {
                // Rebuilds through the filler constructor, so the node read from the stream is not
                // validated.
                return new Db2AttachOption(Choice<Db2BuildMissingIndexes, Db2RequireMatchingIndexes>.Read(ctx), 0);
            }
        }

        public class Builder : CompoundBuilder<Db2AttachOption>
        {

            public Builder(Db2AttachOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Starting from the origin's Choice means that Build with no edits reproduces
                    // the same choice.
                    value = origin.Value;
                }
            }

            public override int TypeId => Db2Constants.AttachOption;
            private Choice<Db2BuildMissingIndexes, Db2RequireMatchingIndexes> value;
            private ChoiceBuilder<Db2BuildMissingIndexes, Db2RequireMatchingIndexes> valueBuilder;
            /// <summary>
            /// The ChoiceBuilder is created on first access from the current value, so edits made
            /// through it start from the stored choice.
            /// </summary>
            public ChoiceBuilder<Db2BuildMissingIndexes, Db2RequireMatchingIndexes> ValueBuilder =>
                valueBuilder ?? (valueBuilder = CreateChoiceBuilder(value));
            public Choice<Db2BuildMissingIndexes, Db2RequireMatchingIndexes> Value
            {
                get => value; set
                {
                    // if this is from existing node, accept nulls
                    if (Origin == null && value.Value == null) throw new ArgumentNullException("value", string.Format("Value value can't be null."));
                    this.value = value;
                    SetModified();
                    // Dropping the cached ChoiceBuilder makes the newly assigned value win in
                    // BuildImpl; otherwise the builder's older state would be built instead.
                    valueBuilder = null;
                }
            }

            protected override Db2AttachOption BuildImpl()
            {
                if (Origin != null)
                {
                    // When a ChoiceBuilder exists, its result overwrites the stored value before
                    // use, so later reads of Value return what was built.
                    return Origin.Copy(valueBuilder == null ? value : (value = valueBuilder.Build()), CopyTrackerToken);
                }
                try
                {
                    // Fresh path: an ArgumentNullException raised while emitting, for example when
                    // no choice was ever set, is rethrown as the exception from
                    // GetMissingMemberException.
                    return global::Miberia.DB2.Sql.Ast.Db2Emit.Instance.AttachOption(valueBuilder == null ? value : (value = valueBuilder.Build()));
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        /// <summary>
        /// Key that identifies this node type to the serializer through Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723740019718L;
    }
}
