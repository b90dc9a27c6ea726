/*
 * Defines three syntax-tree node types for SQL options, plus the keyword atom that one of them
 * holds: a date-time value option carrying a date-time function keyword, and two column-definition
 * options, one holding a keyword named Default and one holding an assignment operator. Each
 * compound node keeps its single child in a readonly field and exposes it to generic traversal
 * through GetSlot and SlotCount. A node is made through SqlEmit, through a mutable Builder that
 * either copies an origin node or emits a fresh one, or through Replace when a ReplacerContext
 * rewrites children. MEF-exported serializers write the child and rebuild the node from it in the
 * same order, and each type's lazily created NodeFactory produces error nodes.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST
{
    #region SqlDateTimeValueFunctionKeyword

    /// <summary>
    /// Keyword atom whose kind is a DateTimeValueFunctionKeyword value, cast to the shared Keyword
    /// type so the base SqlKeyword handles text and metadata; the kind is read back by casting
    /// Kind, as SqlDateTimeValueOption.Builder does.
    /// </summary>
    public class SqlDateTimeValueFunctionKeyword : SqlKeyword
    {
        /// <summary>
        /// Returned by the nested Serializer as its Key, which pairs serialized data with this
        /// type, so it has to differ from the keys of the other node types.
        /// </summary>
        private const long uniqueKey = 639276723486649684L;

        /// <summary>
        /// Leaves every field at its default; being private, it is reachable only inside this
        /// class, where Serializer.CreateObject uses it to obtain an empty instance.
        /// </summary>
        private SqlDateTimeValueFunctionKeyword() { }

        /// <summary>
        /// Casts the enum kind to Keyword and hands it, with the emit metadata passed by reference,
        /// to SqlKeyword.
        /// </summary>
        internal SqlDateTimeValueFunctionKeyword(DateTimeValueFunctionKeyword kind, ref EmitMetadata md)
: base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Variant that also passes explicit text and takes AtomMetadata instead of EmitMetadata.
        /// </summary>
        internal SqlDateTimeValueFunctionKeyword(string text, DateTimeValueFunctionKeyword kind, ref AtomMetadata md)
: base(text, (Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Lets a bare DateTimeValueFunctionKeyword value be used wherever the atom is expected;
        /// the atom is obtained from SqlEmit.Instance rather than from a constructor, so it is made
        /// the same way as explicitly emitted keywords.
        /// </summary>
        public static implicit operator SqlDateTimeValueFunctionKeyword(DateTimeValueFunctionKeyword kind)
        {
            return SqlEmit.Instance.DateTimeValueFunctionKeyword(kind);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.DateTimeValueFunctionKeyword; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Assigned once during static initialization of this type from Atom.GetNodeIndex, then
        /// returned unchanged by NodeIndex for every instance.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// The MEF Export attribute lets a composition container discover this class as an
        /// ISerializerDelegate without explicit registration.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlDateTimeValueFunctionKeyword>
        {
            protected override SqlDateTimeValueFunctionKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlDateTimeValueFunctionKeyword();
            }

            public override long Key { get { return uniqueKey; } }
        }
    }

    #endregion

    #region SqlDateTimeValueOption

    /// <summary>
    /// Date-time default option whose single child is the function keyword Alias; deriving from
    /// SqlDateTimeDefaultOption lets it stand wherever that base option is accepted.
    /// </summary>
    public class SqlDateTimeValueOption : SqlDateTimeDefaultOption
    {
        public const string NodeName = "DateTimeValueOption";
        /// <summary>
        /// Non-null on nodes made by the validating constructors; the error-node constructors never
        /// assign it, so it stays null there.
        /// </summary>
        public readonly SqlDateTimeValueFunctionKeyword Alias;
        private const long uniqueKey = 639276723485560189L;

        /// <summary>
        /// MemberValidation throws when alias is null and otherwise returns true, so the
        /// conditional always forwards alias; the trailing 0 selects the protected constructor that
        /// does no checking.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlDateTimeValueOption(SqlDateTimeValueFunctionKeyword alias) : this(MemberValidation(alias) ? alias : null, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlDateTimeValueFunctionKeyword alias)
        {
            System.String invalidMember = null;
            if (alias == null) { invalidMember = "Alias"; }
            if (invalidMember != null)
            {
                throw new System.ArgumentNullException(invalidMember, "SqlDateTimeValueOption must not contain null members.");
            }
            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDateTimeValueOption(SqlDateTimeValueFunctionKeyword alias, int __filler) : base(0)
        {
            Alias = alias;
        }

        /// <summary>
        /// Validates first, then chains with the arguments swapped so the call resolves to the
        /// protected location overload below rather than back to itself.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlDateTimeValueOption(SqlDateTimeValueFunctionKeyword alias, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(alias) ? alias : null) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDateTimeValueOption(ref LocationInfo locationInfo, SqlDateTimeValueFunctionKeyword alias) : base(ref locationInfo, false)
        {
            Alias = alias;
        }

        /// <summary>
        /// Lets a subclass pick the error flag itself; Alias is left null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDateTimeValueOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode for a sequence of atoms; Alias stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlDateTimeValueOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: passes true as the error flag and leaves Alias null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlDateTimeValueOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDateTimeValueOption(PlainAtom node) : base(node) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.DateTimeValueOption; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Alias);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlDateTimeValueOption>
        {
            /// <summary>
            /// Stays at the enum's zero value when there is no origin or the origin's Alias is
            /// null.
            /// </summary>
            private DateTimeValueFunctionKeyword alias;

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Builder(SqlDateTimeValueOption origin = null) : base(origin)
            {
                // An error-node origin has a null Alias, so the kind is read only when the child
                // exists.
                if (origin != null && origin.Alias != null)
                {
                    alias = (DateTimeValueFunctionKeyword)origin.Alias.Kind;
                }
            }

            public override int TypeId { get { return SqlConstants.DateTimeValueOption; } }

            public DateTimeValueFunctionKeyword Alias
            {
                get { return alias; }
                // Any enum value is accepted, since a value type cannot be null, and SetModified
                // is called after every assignment, even an unchanged one.
                set
                {
                    alias = value;
                    SetModified();
                }
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SqlDateTimeValueOption BuildImpl()
            {
                // With an origin, the non-nullable alias converts to a Nullable that always has a
                // value, so Copy always emits a fresh keyword from the kind, even if it was never
                // changed; Comments are not passed on this path.
                if (Origin != null)
                {
                    return Origin.Copy(
                     alias: alias,
                     trackerTokenSource: CopyTrackerToken
                    );
                }
                // Without an origin the option is emitted from the kind and Comments; an
                // ArgumentNullException thrown by that call is rethrown as the exception
                // GetMissingMemberException builds from it.
                try
                {
                    return SqlEmit.Instance.DateTimeValueOption(
                        alias: alias,
                        comments: Comments
                    );
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        /// <summary>
        /// A null alias keeps the existing Alias node, while a value makes a new keyword through
        /// SqlEmit: Copy() reuses Alias, and Copy(alias: k) replaces it with the atom for k. The
        /// new instance and the optional token source then go to TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlDateTimeValueOption Copy(
         System.Nullable<DateTimeValueFunctionKeyword> alias = default,
         ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var instance = SqlEmit.Instance.CreateDateTimeValueOption(
             alias: alias.HasValue ? SqlEmit.Instance.DateTimeValueFunctionKeyword(alias.Value) : Alias
            );
            TrackCopy(instance, trackerTokenSource);
            return instance;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateDateTimeValueOption(
                ctx.Apply(Alias)
            );
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDateTimeValueOption, SqlDateTimeValueOption.Builder>
        {
            protected override SqlDateTimeValueOption CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDateTimeValueOption(ref location);
            }

            protected override SqlDateTimeValueOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDateTimeValueOption(text);
            }

            public override SqlDateTimeValueOption.Builder CreateBuilder(SqlDateTimeValueOption node)
            {
                return new SqlDateTimeValueOption.Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlDateTimeValueOption, SqlDateTimeValueOption.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlDateTimeValueOption>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlDateTimeValueOption node, SerializerContext ctx)
            {
                ctx.Write(node.Alias);
            }

            protected override SqlDateTimeValueOption CreateObject(SerializerContext ctx)
            {
                // The reference cast throws InvalidCastException if the value read at this
                // position is some other non-null node type.
                return new SqlDateTimeValueOption(
                    (SqlDateTimeValueFunctionKeyword)ctx.Read(),
                    0
                );
            }
        }
    }
    #endregion

    #region SqlAssignDefault

    /// <summary>
    /// Column-definition option holding one keyword child, Default, and also tagged
    /// ISqlOrderSensitiveOption; construction, slots, copying and serialization follow the same
    /// single-child pattern as SqlDateTimeValueOption.
    /// </summary>
    public class SqlAssignDefault : SqlCompound, ISqlColumnDefinitionOption, ISqlOrderSensitiveOption
    {
        public const string NodeName = "AssignDefault";
        /// <summary>
        /// Non-null after the validating constructors; null on nodes built by the error
        /// constructors.
        /// </summary>
        public readonly SqlKeyword Default;
        private const long uniqueKey = 639276723485561852L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlAssignDefault(SqlKeyword @default) : this(MemberValidation(@default) ? @default : null, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @default)
        {
            System.String invalidMember = null;
            if (@default == null) { invalidMember = "Default"; }
            if (invalidMember != null)
            {
                throw new System.ArgumentNullException(invalidMember, "SqlAssignDefault must not contain null members.");
            }
            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlAssignDefault(SqlKeyword @default, int __filler) : base(0)
        {
            Default = @default;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlAssignDefault(SqlKeyword @default, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@default) ? @default : null) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlAssignDefault(ref LocationInfo locationInfo, SqlKeyword @default) : base(ref locationInfo, false)
        {
            Default = @default;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlAssignDefault(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlAssignDefault(Sequence<PlainAtom> text) : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlAssignDefault(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlAssignDefault(PlainAtom node) : base(node) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.AssignDefault; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Only index 0 is valid and yields Default; SlotCount below reports 1 to match.
                case 0: return slot.Fill(Default);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Exposes no member to set: BuildImpl copies Origin when one exists, otherwise asks
        /// SqlEmit for a new option passing only Comments, so the keyword itself comes from the
        /// emitter.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlAssignDefault>
        {

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Builder(SqlAssignDefault origin = null) : base(origin)
            {
            }

            public override int TypeId { get { return SqlConstants.AssignDefault; } }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SqlAssignDefault BuildImpl()
            {
                // Copy has no member parameters, so building from an origin always reuses the
                // origin's Default node and drops the builder's Comments.
                if (Origin != null)
                {
                    return Origin.Copy(
                     trackerTokenSource: CopyTrackerToken
                    );
                }
                try
                {
                    return SqlEmit.Instance.AssignDefault(
                        comments: Comments
                    );
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlAssignDefault Copy(
         ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var instance = SqlEmit.Instance.CreateAssignDefault(
             Default
            );
            TrackCopy(instance, trackerTokenSource);
            return instance;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // A replacement of the keyword produces a new option node; this node keeps its
            // original child.
            return SqlEmit.Instance.CreateAssignDefault(
                ctx.Apply(Default)
            );
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlAssignDefault, SqlAssignDefault.Builder>
        {
            protected override SqlAssignDefault CreateErrorNode(ref LocationInfo location)
            {
                return new SqlAssignDefault(ref location);
            }

            protected override SqlAssignDefault CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlAssignDefault(text);
            }

            public override SqlAssignDefault.Builder CreateBuilder(SqlAssignDefault node)
            {
                return new SqlAssignDefault.Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlAssignDefault, SqlAssignDefault.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlAssignDefault>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlAssignDefault node, SerializerContext ctx)
            {
                // Writes the single child; CreateObject reads it back in the same position and
                // casts it to SqlKeyword.
                ctx.Write(node.Default);
            }

            protected override SqlAssignDefault CreateObject(SerializerContext ctx)
            {
                return new SqlAssignDefault(
                    (SqlKeyword)ctx.Read(),
                    0
                );
            }
        }
    }

    #endregion

    #region SqlAssignEqual

    /// <summary>
    /// Column-definition option whose single child is an assignment operator, Assign; unlike the
    /// other two nodes here, its Builder holds the child node itself and lets callers replace it.
    /// </summary>
    public class SqlAssignEqual : SqlCompound, ISqlColumnDefinitionOption, ISqlOrderSensitiveOption
    {
        public const string NodeName = "AssignEqual";
        /// <summary>
        /// Non-null after the validating constructors; left null by the error-node constructors.
        /// </summary>
        public readonly SqlAssignOperator Assign;
        private const long uniqueKey = 639276723485563487L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlAssignEqual(SqlAssignOperator assign) : this(MemberValidation(assign) ? assign : null, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlAssignOperator assign)
        {
            System.String invalidMember = null;
            if (assign == null) { invalidMember = "Assign"; }
            if (invalidMember != null)
            {
                throw new System.ArgumentNullException(invalidMember, "SqlAssignEqual must not contain null members.");
            }
            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlAssignEqual(SqlAssignOperator assign, int __filler) : base(0)
        {
            Assign = assign;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlAssignEqual(SqlAssignOperator assign, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(assign) ? assign : null) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlAssignEqual(ref LocationInfo locationInfo, SqlAssignOperator assign) : base(ref locationInfo, false)
        {
            Assign = assign;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlAssignEqual(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlAssignEqual(Sequence<PlainAtom> text) : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlAssignEqual(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlAssignEqual(PlainAtom node) : base(node) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.AssignEqual; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Assign);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlAssignEqual>
        {
            /// <summary>
            /// Starts as the origin's Assign, or null when the builder has no origin.
            /// </summary>
            private SqlAssignOperator assign;

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Builder(SqlAssignEqual origin = null) : base(origin)
            {
                if (origin != null)
                {
                    assign = origin.Assign;
                }
            }

            public override int TypeId { get { return SqlConstants.AssignEqual; } }

            public SqlAssignOperator Assign
            {
                get { return assign; }
                set
                {
                    // Null is refused only without an origin, because Copy reads a null assign as
                    // keep the current operator; with an origin, setting null simply restores the
                    // origin's Assign on build.
                    if (Origin == null) if (value == null) throw new System.ArgumentNullException(nameof(value), "Assign value can't be null.");
                    assign = value;
                    SetModified();
                }
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SqlAssignEqual BuildImpl()
            {
                if (Origin != null)
                {
                    // Passes assign, possibly null, to Copy: a builder made from node n whose
                    // Assign was set to null builds a copy carrying n.Assign.
                    return Origin.Copy(
                     assign: assign,
                     trackerTokenSource: CopyTrackerToken
                    );
                }
                // Without an origin, no Comments are passed, unlike the other two builders; if
                // Assign was never set it is still null here, and an ArgumentNullException thrown
                // by this call becomes the exception GetMissingMemberException builds.
                try
                {
                    return SqlEmit.Instance.AssignEqual(
                        assign: assign
                    );
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlAssignEqual Copy(
         SqlAssignOperator assign = null,
         ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var instance = SqlEmit.Instance.CreateAssignEqual(
             assign == null ? Assign : assign
            );
            TrackCopy(instance, trackerTokenSource);
            return instance;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Builds a new node from the operator ctx.Apply returns, leaving this node and its
            // readonly child as they were.
            return SqlEmit.Instance.CreateAssignEqual(
                ctx.Apply(Assign)
            );
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlAssignEqual, SqlAssignEqual.Builder>
        {
            protected override SqlAssignEqual CreateErrorNode(ref LocationInfo location)
            {
                return new SqlAssignEqual(ref location);
            }

            protected override SqlAssignEqual CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlAssignEqual(text);
            }

            public override SqlAssignEqual.Builder CreateBuilder(SqlAssignEqual node)
            {
                return new SqlAssignEqual.Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlAssignEqual, SqlAssignEqual.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlAssignEqual>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlAssignEqual node, SerializerContext ctx)
            {
                // Writes the operator; CreateObject reads it back in the same position.
                ctx.Write(node.Assign);
            }

            protected override SqlAssignEqual CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a null operator read from the stream is not
                // rejected here, while a non-null value of another type fails the cast.
                return new SqlAssignEqual(
                    (SqlAssignOperator)ctx.Read(),
                    0
                );
            }
        }
    }
    #endregion
}
