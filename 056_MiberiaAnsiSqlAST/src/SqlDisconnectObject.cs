/*
 * Holds the target of a disconnect as one required member, which is either an expression or a
 * keyword. The validating constructors reject a Choice whose Value is null. The int-filler and
 * location overloads take their input as given and serve the serializer and error nodes. Slot
 * access, serialization and Replace each handle that single member. The nested Builder edits it
 * directly or through a lazily created ChoiceBuilder, then builds through Copy or SqlEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlDisconnectObject
        : SqlCompound
    {
        /// <summary>
        /// Either alternative may be set. Copy reads its Kind to tell a real argument from an unset
        /// one.
        /// </summary>
        public readonly Choice<SqlExpr, SqlKeyword> DisconnectObject;

        public const string NodeName = "DisconnectObject";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723486263854L;

        /// <summary>
        /// Checks the Choice's Value, so a Choice with nothing in it counts as null. The exception
        /// names NodeName.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<SqlExpr, SqlKeyword> disconnectObject)
        {
            var __parent = disconnectObject.Value == null ? NodeName : null;
            if (__parent != null)
            {
                throw new ArgumentNullException(__parent, "SqlDisconnectObject must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The default branch is never reached, since validation either throws or returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDisconnectObject(Choice<SqlExpr, SqlKeyword> disconnectObject) : this(MemberValidation(disconnectObject) ? disconnectObject : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal SqlDisconnectObject(Choice<SqlExpr, SqlKeyword> disconnectObject, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(disconnectObject) ? disconnectObject : default) { }

        /// <summary>
        /// The int only selects this overload. It skips validation and is what the Serializer
        /// calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDisconnectObject(Choice<SqlExpr, SqlKeyword> disconnectObject, int __filler)
            : base(0)
        {
            DisconnectObject = disconnectObject;
        }

        [ExcludeFromCodeCoverage]
        protected SqlDisconnectObject(ref LocationInfo locationInfo, Choice<SqlExpr, SqlKeyword> disconnectObject)
            : base(ref locationInfo, false)
        {
            DisconnectObject = disconnectObject;
        }

        /// <summary>
        /// Leaves the member at its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDisconnectObject(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlDisconnectObject(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlDisconnectObject(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDisconnectObject(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.DisconnectObject;
            }
        }

        /// <summary>
        /// Only index 0 is valid, matching SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return DisconnectObject.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlDisconnectObject, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A Choice whose Kind equals default means no argument was given, so the current member is
        /// kept. For example, Copy() reuses DisconnectObject, while Copy(c) with a set Kind uses c.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlDisconnectObject Copy(Choice<SqlExpr, SqlKeyword> disconnectObject = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateDisconnectObject(disconnectObject.Kind == default ? DisconnectObject : disconnectObject);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Runs the single member through ctx.Apply and builds a new node from it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateDisconnectObject(
                ctx.Apply(DisconnectObject)
               );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDisconnectObject, Builder>
        {
            protected override SqlDisconnectObject CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDisconnectObject(ref location);
            }

            protected override SqlDisconnectObject CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDisconnectObject(text);
            }

            public override Builder CreateBuilder(SqlDisconnectObject node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlDisconnectObject>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes only the Choice. CreateObject reads it back with Choice.Read.
            /// </summary>
            protected override void WriteChildren(SqlDisconnectObject node, SerializerContext ctx)
            {
                node.DisconnectObject.Serialize(ctx);
            }

            /// <summary>
            /// Goes through the filler constructor, so a deserialized empty Choice is not rejected.
            /// </summary>
            protected override SqlDisconnectObject CreateObject(SerializerContext ctx)
            {
                return new SqlDisconnectObject(
                    Choice<SqlExpr, SqlKeyword>.Read(ctx), 0
                );
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlDisconnectObject>
        {
            /// <summary>
            /// When disconnectObjectBuilder exists, it is the source used at build time instead of
            /// the plain value.
            /// </summary>
            private Choice<SqlExpr, SqlKeyword> disconnectObject;
            private ChoiceBuilder<SqlExpr, SqlKeyword> disconnectObjectBuilder;

            public Builder(SqlDisconnectObject origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    disconnectObject = origin.DisconnectObject;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.DisconnectObject; }
            }

            /// <summary>
            /// Created on first access from the current value and kept until the setter discards
            /// it.
            /// </summary>
            public ChoiceBuilder<SqlExpr, SqlKeyword> DisconnectObjectBuilder
            {
                get
                {
                    return disconnectObjectBuilder ?? (disconnectObjectBuilder = CreateChoiceBuilder(disconnectObject));
                }
            }

            public Choice<SqlExpr, SqlKeyword> DisconnectObject
            {
                get
                {
                    return disconnectObject;
                }
                // A null Value is refused only when building from scratch. With an Origin, it is
                // accepted.
                set
                {
                    if (Origin == null && value.Value == null)
                    {
                        throw new ArgumentNullException(nameof(value), "DisconnectObject value can't be null.");
                    }

                    disconnectObject = value;
                    // Marks the builder as changed. Dropping the cached ChoiceBuilder makes the
                    // next DisconnectObjectBuilder access start from the new value instead of the
                    // old edits.
                    SetModified();
                    disconnectObjectBuilder = null;
                }
            }

            /// <summary>
            /// When a ChoiceBuilder exists, its result is built and written back into the field, so
            /// the getter afterwards returns the built choice.
            /// </summary>
            protected override SqlDisconnectObject BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        disconnectObjectBuilder != null ? disconnectObject = disconnectObjectBuilder.Build() : disconnectObject,
                        CopyTrackerToken
                    );
                }

                // Without an Origin, SqlEmit builds the node. A null member surfaces as the base
                // class's missing-member exception.
                try
                {
                    return SqlEmit.Instance.DisconnectObject(
                        disconnectObjectBuilder != null ? disconnectObject = disconnectObjectBuilder.Build() : disconnectObject
                    );
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
