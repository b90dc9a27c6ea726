/*
 * Models a node of the SQL syntax tree that holds one member, a choice between a keyword and an
 * SqlByDefault node. The internal constructors check that member for null and then pass it to the
 * protected constructors, which store it. The error constructors make nodes that have no member.
 * Copy, Replace and the Builder make new nodes through SqlEmit.Instance rather than by calling
 * constructors. The nested Serializer writes the choice itself and reads it back through the
 * constructor that skips the null check.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlAlwaysOrDefault : SqlCompound
    {

        /// <summary>
        /// The only child of the node, exposed through slot 0; nodes built by the error
        /// constructors leave it as default.
        /// </summary>
        public readonly Choice<SqlKeyword, SqlByDefault> Value;
        public const string NodeName = "AlwaysOrDefault";

        /// <summary>
        /// Created on first read of the Factory property and kept for the life of the process.
        /// </summary>
        static Factory<SqlAlwaysOrDefault, Builder> factory;

        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        const long uniqueKey = 639276723485248223L;

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Choice<SqlKeyword, SqlByDefault> value)
        {
            // Checks the value held inside the choice, not the choice itself, because a Choice can
            // be a default struct-like value whose held member is null.
            string error =  value.Value == null ? "Value" : null;
            if (error != null)
            {
                throw new ArgumentNullException(error,"SqlAlwaysOrDefault must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Validates before chaining; MemberValidation either throws ArgumentNullException or
        /// returns true, so the conditional always passes value on and never reaches default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAlwaysOrDefault(Choice<SqlKeyword, SqlByDefault> value) : this(MemberValidation(value) ? value : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal SqlAlwaysOrDefault(Choice<SqlKeyword, SqlByDefault> value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(value) ? value : default) { }

        /// <summary>
        /// The unused int only makes this overload differ from the public one, so callers that
        /// already trust the value, such as the Serializer, can skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAlwaysOrDefault(Choice<SqlKeyword, SqlByDefault> value, int __filler) : base(0)
        {

            Value = value;
        }

        [ExcludeFromCodeCoverage]
        protected SqlAlwaysOrDefault(ref LocationInfo locationInfo, Choice<SqlKeyword, SqlByDefault> value) : base(ref locationInfo, false)
        {
            Value = value;
        }

        [ExcludeFromCodeCoverage]
        protected SqlAlwaysOrDefault(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {}

        /// <summary>
        /// Makes an error node from raw text; Value stays default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlAlwaysOrDefault(Sequence<PlainAtom> text) : base(text)
        {}

        [ExcludeFromCodeCoverage]
        protected internal SqlAlwaysOrDefault(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {}

        [ExcludeFromCodeCoverage]
        protected SqlAlwaysOrDefault(PlainAtom node) : base(node)
        {}

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get {
                return SqlConstants.AlwaysOrDefault;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // The choice fills the slot itself, so whichever alternative it holds becomes
                // child 0.
                case 0: return Value.Fill(ref slot);
                default: throw new ArgumentException ("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get {
                return 1;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlAlwaysOrDefault, Builder> Factory
        {
            get{
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public SqlAlwaysOrDefault Copy(Choice<SqlKeyword, SqlByDefault> value = default(Choice<SqlKeyword, SqlByDefault>), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passing the default choice, or any choice whose Kind matches a default one, keeps
            // the current Value; so Copy() with no arguments rebuilds the same member. The clone
            // is made through SqlEmit, and TrackCopy then links it to this node through the
            // optional token source.
            var clone = SqlEmit.Instance.CreateAlwaysOrDefault(value.Kind == default(Choice<SqlKeyword, SqlByDefault>).Kind ? Value : value); 
            TrackCopy(clone, trackerTokenSource);

            return clone;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Lets the replacer context swap the child and then emits a fresh node, so this node
            // is never mutated.
            return SqlEmit.Instance.CreateAlwaysOrDefault(ctx.Apply(Value));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlAlwaysOrDefault, Builder>
        {
            protected override SqlAlwaysOrDefault CreateErrorNode(ref LocationInfo location)
            {
                return new SqlAlwaysOrDefault(ref location);
            }

            protected override SqlAlwaysOrDefault CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlAlwaysOrDefault(text);
            }

            public override Builder CreateBuilder(SqlAlwaysOrDefault node)
            {
                return new Builder(node);
            }

        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlAlwaysOrDefault>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlAlwaysOrDefault node, SerializerContext ctx)
            {
                node.Value.Serialize(ctx);
            }

            protected override SqlAlwaysOrDefault CreateObject(SerializerContext ctx)
            {
                // Goes through the filler constructor, so a deserialized null member is stored
                // without the ArgumentNullException that the checked constructors would throw.
                return new SqlAlwaysOrDefault(Choice<SqlKeyword, SqlByDefault>.Read(ctx), 0);
            }

        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlAlwaysOrDefault>
        {
            /// <summary>
            /// Holds the current member. It is first taken from the origin node and later changed
            /// by the Value setter or by a built valueBuilder.
            /// </summary>
            Choice<SqlKeyword, SqlByDefault> value;
            ChoiceBuilder<SqlKeyword, SqlByDefault> valueBuilder;

            public Builder(SqlAlwaysOrDefault origin = null) : base(origin)
            {
                if (origin != null)
                {
                    value = origin.Value;
                }
            }

            public override int TypeId
            {
                get {
                    return SqlConstants.AlwaysOrDefault;
                }
            }

            /// <summary>
            /// Returns the builder of member Value, 
            /// </summary>
            public ChoiceBuilder<SqlKeyword, SqlByDefault> ValueBuilder
            {
                get {
                    // Created lazily from the current value. Once requested, BuildImpl builds the
                    // member from this builder instead of from the value field.
                    return valueBuilder ?? (valueBuilder = CreateChoiceBuilder(value));
                }
            }

            public Choice<SqlKeyword, SqlByDefault> Value
            {
                get { return value; }
                set 
                { 
                    // Null is rejected only for a fresh builder; with an Origin, a null choice is
                    // allowed because Origin.Copy then falls back to the origin's own Value.
                    if(Origin == null && value.Value == null) throw new ArgumentNullException(nameof(value),"Value value can't be null.");
                    this.value = value;
                    SetModified(); 
                    // Drops any earlier child builder, so a builder made from the old value can't
                    // override the value just set.
                    valueBuilder = null;
                }
            }

            protected override SqlAlwaysOrDefault BuildImpl()
            {
                if (Origin != null)
                {
                    // The built choice is written back into value, so a later read of Value sees
                    // what was used.
                    return Origin.Copy(valueBuilder != null ? (value = valueBuilder.Build()) : value, CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.AlwaysOrDefault(valueBuilder != null ? (value = valueBuilder.Build()) : value);
                }
                catch(ArgumentNullException err)
                {
                    // A null member reported by SqlEmit is turned into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(err);
                }
            }
        }

    }    
}
