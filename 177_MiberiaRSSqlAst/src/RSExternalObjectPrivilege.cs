/*
 * Models a privilege target made of an EXTERNAL keyword followed by a table-or-schema keyword
 * node, as an immutable syntax-tree node. Internal constructors reject null members and then
 * delegate to protected constructors that only assign fields; error-node constructors leave both
 * members null. GetSlot exposes External and then TableOrSchema, and the Serializer stores them in
 * that same order. Copy and Replace create new nodes through RSEmit.Instance. Only TableOrSchema
 * can be swapped when copying or building: External is always taken from the existing node or left
 * for RSEmit to supply.
 */
#pragma warning disable CS0160
#pragma warning disable CS1591

using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast
{
    /// <summary>
    /// Object representation of Snowflake sql expansion for:&lt;br/&gt;
    /// EXTERNAL_OBJECT_PRIVILEGE := Keyword('EXTERNAL') & TABLE_OR_SCHEMA
    /// </summary>
    public class RSExternalObjectPrivilege : RSCompound
        , ISqlPrivilegedObjectType
    {
        /// <summary>
        /// The first part of the EXTERNAL_OBJECT_PRIVILEGE expansion.&lt;br/&gt;
        /// This member expands into: Snowflake.Common.Script.Ast.SnowflakeKeyword('EXTERNAL')
        /// </summary>
        public readonly SqlKeyword External; // Lexical = true;Derived = false

        /// <summary>
        /// The second part of the EXTERNAL_OBJECT_PRIVILEGE expansion.&lt;br/&gt;
        /// This member expands into: TableOrSchema
        /// </summary>
        public readonly RSTableOrSchemaKeyword TableOrSchema; // Derived = false

        #region Internal Members
        public const string NodeName = "ExternalObjectPrivilege";

        /// <summary>
        /// Validates first, then chains to the filler overload. The ternary always forwards
        /// external, because MemberValidation either throws or returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSExternalObjectPrivilege(SqlKeyword external, RSTableOrSchemaKeyword tableOrSchema)
          : this(MemberValidation(external, tableOrSchema) ? external : null, tableOrSchema, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword external, RSTableOrSchemaKeyword tableOrSchema)
        {
            // External is checked before TableOrSchema, so if both are null the exception names
            // only "External".
            var argNull = external == null ? "External" : tableOrSchema == null ? "TableOrSchema" : null;
            if (argNull != null) throw new ArgumentNullException(argNull, "RSExternalObjectPrivilege must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int only makes the signature distinct. There is no null check here, which is why the
        /// Serializer uses this path for values it reads back.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSExternalObjectPrivilege(SqlKeyword external, RSTableOrSchemaKeyword tableOrSchema, int __filler)
          : base(0)
        {
            External = external;
            TableOrSchema = tableOrSchema;
        }

        /// <summary>
        /// Validates like the first constructor, but also records the source location and passes
        /// false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSExternalObjectPrivilege(SqlKeyword external, RSTableOrSchemaKeyword tableOrSchema, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(external, tableOrSchema) ? external : null, tableOrSchema)
        { }

        [ExcludeFromCodeCoverage]
        protected RSExternalObjectPrivilege(ref LocationInfo locationInfo, SqlKeyword external, RSTableOrSchemaKeyword tableOrSchema)
          : base(ref locationInfo, false)
        {
            External = external;
            TableOrSchema = tableOrSchema;
        }

        [ExcludeFromCodeCoverage]
        protected RSExternalObjectPrivilege(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal RSExternalObjectPrivilege(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Passes true as the error flag. Both members stay at their null default, and NodeFactory
        /// uses this for error nodes built from a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSExternalObjectPrivilege(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected RSExternalObjectPrivilege(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.ExternalObjectPrivilege; } }

        /// <summary>
        /// Slot 0 is External and slot 1 is TableOrSchema. Index 2 or higher throws, which matches
        /// SlotCount returning 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(External);
                case 1: return slot.Fill(TableOrSchema);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        private static Factory<RSExternalObjectPrivilege, Builder> factory;
        /// <summary>
        /// Built lazily on first access and reused afterwards through the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<RSExternalObjectPrivilege, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSExternalObjectPrivilege, Builder>
        {
            protected override RSExternalObjectPrivilege CreateErrorNode(ref LocationInfo location) { return new RSExternalObjectPrivilege(ref location); }
            protected override RSExternalObjectPrivilege CreateErrorNode(Sequence<PlainAtom> text) { return new RSExternalObjectPrivilege(text); }
            public override Builder CreateBuilder(RSExternalObjectPrivilege node) { return new Builder(node); }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so composition can find it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSExternalObjectPrivilege>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// The write order, External and then TableOrSchema, must match the read order in
            /// CreateObject.
            /// </summary>
            protected override void WriteChildren(RSExternalObjectPrivilege node, SerializerContext ctx) { ctx.Write(node.External); ctx.Write(node.TableOrSchema); }
            /// <summary>
            /// Reads External first and then TableOrSchema, casting each one. It goes through the
            /// filler constructor, so null values are not rejected.
            /// </summary>
            protected override RSExternalObjectPrivilege CreateObject(SerializerContext ctx) { return new RSExternalObjectPrivilege((SqlKeyword)ctx.Read(), (RSTableOrSchemaKeyword)ctx.Read(), 0); }
        }

        /// <summary>
        /// Constant reported by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723832859878L;
        #endregion Internal Members

        #region Copy Members
        /// <summary>
        /// A null tableOrSchema keeps the current one. For example, Copy() reproduces both members,
        /// while Copy(t) swaps only TableOrSchema; External is always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSExternalObjectPrivilege Copy(RSTableOrSchemaKeyword tableOrSchema = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = RSEmit.Instance.CreateExternalObjectPrivilege(External, tableOrSchema == null ? TableOrSchema : tableOrSchema);
            TrackCopy(copy, trackerTokenSource);

            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes both members through ctx.Apply and returns a new node, so this instance is
            // never changed.
            return RSEmit.Instance.CreateExternalObjectPrivilege(ctx.Apply(External), ctx.Apply(TableOrSchema));
        }
        #endregion Copy Members

        #region Builder Class
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSExternalObjectPrivilege>
        {
            /// <summary>
            /// Holds the TableOrSchema value to build with. It is seeded from the origin, so an
            /// untouched builder reproduces the origin's member.
            /// </summary>
            private RSTableOrSchemaKeyword tableOrSchema;

            public Builder(RSExternalObjectPrivilege origin = null) : base(origin)
            {
                if (origin != null) this.tableOrSchema = origin.TableOrSchema;
            }

            public override int TypeId { get { return RSConstants.ExternalObjectPrivilege; } }

            /// <summary>
            /// Null is rejected only when there is no origin. With an origin, null is accepted and
            /// Copy then falls back to the origin's TableOrSchema. Every set calls SetModified.
            /// </summary>
            public RSTableOrSchemaKeyword TableOrSchema { get { return tableOrSchema; } set { if (Origin == null && value == null) throw new ArgumentNullException("value", "TableOrSchema value can't be null."); tableOrSchema = value; base.SetModified(); } }

            protected override RSExternalObjectPrivilege BuildImpl()
            {
                // With an origin, builds by copying and passes the builder's tableOrSchema and
                // CopyTrackerToken.
                if (Origin != null) return Origin.Copy(tableOrSchema, CopyTrackerToken);
                // Without an origin only tableOrSchema and Comments are passed, not External. If
                // TableOrSchema was never set, null is passed, and any ArgumentNullException is
                // rethrown through GetMissingMemberException.
                try { return RSEmit.Instance.ExternalObjectPrivilege(tableOrSchema, Comments); }
                catch (ArgumentNullException ianx) { throw GetMissingMemberException(ianx); }
            }
        } // class Builder : CompoundBuilder<RSExternalObjectPrivilege>
        #endregion Builder Class
    } // public class RSExternalObjectPrivilege : RSCompound, ...
} // namespace Miberia.RS.Sql.Ast
