/*
 * Defines the syntax-tree node for a MISSING FIELD VALUES ARE NULL field-definition item, which
 * holds five keyword children in the clause's order. Internal constructors reject any null child,
 * then chain to protected constructors that only assign the fields. Node ids, error nodes,
 * copying, replacement, serialization and a Builder are also provided; every one creates a new
 * node, usually through OraEmit.Instance. The child order is the same in MemberValidation,
 * GetSlot, Copy, Replace and the serializer, and that shared order is what keeps them consistent.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    #region Definition

    public class OraFieldDefinitionMissing : OraFieldDefinitionsItem
    {
        /// <summary>
        /// The five children are readonly and are set together by one constructor; error nodes
        /// leave all of them null.
        /// </summary>
        public readonly OraKeyword Missing;
        public readonly OraKeyword Field;
        public readonly SqlKeyword Values;
        public readonly SqlKeyword Are;
        public readonly SqlKeyword Null;
        public new const string NodeName = "FieldDefinitionMissing";
        /// <summary>
        /// Validation runs in the initializer argument and throws before any field is assigned, so
        /// a node with some children missing is never built this way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraFieldDefinitionMissing(OraKeyword missing, OraKeyword field, SqlKeyword values, SqlKeyword are, SqlKeyword @null)
            : this(MemberValidation(missing, field, values, are, @null) ? missing : null, field, values, are, @null, 0)
        {
        }
        /// <summary>
        /// The else-if chain reports only the first null in the order Missing, Field, Values, Are,
        /// Null. For example, if Field and Are are both null, ParamName is "Field".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword missing, OraKeyword field, SqlKeyword values, SqlKeyword are, SqlKeyword @null) {
            string memberName = null;
            if (missing == null) {
                memberName = "Missing";
            } else if (field == null) {
                memberName = "Field";
            } else if (values == null) {
                memberName = "Values";
            } else if (are == null) {
                memberName = "Are";
            } else if (@null == null) {
                memberName = "Null";
            }
            if (memberName != null) {
                throw new ArgumentNullException(memberName, "OraFieldDefinitionMissing must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The trailing int only sets this signature apart from the validating constructor; callers
        /// use it to assign all five children without checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraFieldDefinitionMissing(OraKeyword missing, OraKeyword field, SqlKeyword values, SqlKeyword are, SqlKeyword @null, int __filler) : base(0)
        {
            Missing = missing;
            Field = field;
            Values = values;
            Are = are;
            Null = @null;
        }
        /// <summary>
        /// Same validation as the plain constructor, plus recorded location information; the
        /// resulting node is not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraFieldDefinitionMissing(OraKeyword missing, OraKeyword field, SqlKeyword values, SqlKeyword are, SqlKeyword @null, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(missing, field, values, are, @null) ? missing : null, field, values, are, @null)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraFieldDefinitionMissing(ref LocationInfo locationInfo, OraKeyword missing, OraKeyword field, SqlKeyword values, SqlKeyword are, SqlKeyword @null) : base(ref locationInfo, false)
        {
            Missing = missing;
            Field = field;
            Values = values;
            Are = are;
            Null = @null;
        }
        /// <summary>
        /// Lets subclasses set the error flag explicitly while leaving all five children unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraFieldDefinitionMissing(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal OraFieldDefinitionMissing(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Error node at a location, with no children; it passes true as the base error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraFieldDefinitionMissing(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraFieldDefinitionMissing(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.FieldDefinitionMissing;
            }
        }
        /// <summary>
        /// Slots 0 to 4 follow field order, and any other index throws. SlotCount must remain 5 so
        /// walkers never ask for slot 5.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Missing);
                case 1:
                    return slot.Fill(Field);
                case 2:
                    return slot.Fill(Values);
                case 3:
                    return slot.Fill(Are);
                case 4:
                    return slot.Fill(Null);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 5;
            }
        }

        #endregion
        #region Factory
        /// <summary>
        /// Created on first access to Factory and then kept in this static field.
        /// </summary>
        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraFieldDefinitionMissing, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Gives generic parsing and editing code a way to make error nodes and builders of this
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraFieldDefinitionMissing, Builder>
        {
            protected override OraFieldDefinitionMissing CreateErrorNode(ref LocationInfo location)
            {
                return new OraFieldDefinitionMissing(ref location);
            }

            protected override OraFieldDefinitionMissing CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraFieldDefinitionMissing(text);
            }
            public override Builder CreateBuilder(OraFieldDefinitionMissing node)
            {
                return new Builder(node);
            }
        }

        #endregion
        #region Copy convenience method
        /// <summary>
        /// Copies all five keywords into a new node through OraEmit and links it to this node
        /// through TrackCopy; there are no overrides, so the copy matches the original.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraFieldDefinitionMissing Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateFieldDefinitionMissing(Missing, Field, Values, Are, Null);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Each child goes through the replacer context separately, and the results are put
        /// together in a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateFieldDefinitionMissing(ctx.Apply(Missing), ctx.Apply(Field), ctx.Apply(Values), ctx.Apply(Are), ctx.Apply(Null));
        }

        #endregion
#pragma warning disable SYSLIB0013//Generated code
        #region Serialization
        /// <summary>
        /// Key that ties serialized data to this node type; it must stay stable for existing data
        /// to be read.
        /// </summary>
        const long uniqueKey = 639276723778528645L;
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraFieldDefinitionMissing>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            /// <summary>
            /// Writes the children in field order; CreateObject depends on exactly this order.
            /// </summary>
            protected override void WriteChildren(OraFieldDefinitionMissing node, SerializerContext ctx)
            {
                ctx.Write(node.Missing);
                ctx.Write(node.Field);
                ctx.Write(node.Values);
                ctx.Write(node.Are);
                ctx.Write(node.Null);
            }
            protected override OraFieldDefinitionMissing CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the five Read calls take back Missing,
                // Field, Values, Are and Null in the order they were written. The filler
                // constructor skips validation.
                return new OraFieldDefinitionMissing(((OraKeyword)(ctx.Read())), ((OraKeyword)(ctx.Read())), ((SqlKeyword)(ctx.Read())), ((SqlKeyword)(ctx.Read())), ((SqlKeyword)(ctx.Read())), 0);
            }
        }

        #endregion
#pragma warning restore SYSLIB0013//Generated code
        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraFieldDefinitionMissing>
        {
            public Builder(OraFieldDefinitionMissing origin = null) : base(origin)
            {
            }
            public override int TypeId
            {
                get
                {
                    return OraConstants.FieldDefinitionMissing;
                }
            }
            /// <summary>
            /// The builder holds no children of its own. It copies its origin, or else gives only
            /// the Comments to OraEmit.
            /// </summary>
            protected override OraFieldDefinitionMissing BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.FieldDefinitionMissing(Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Turns a null-member failure during emission into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
