/*
 * Represents a default-role option as an immutable syntax-tree node with four children: a Default
 * keyword, a Role keyword, an equals operator and a TdDefaultRoleValue. TdDefaultRoleKeywordValue
 * is a value variant that holds one role-values keyword. Internal constructors reject null
 * children and then delegate to protected constructors that only assign fields. The serializer and
 * the error paths reach the unchecked or memberless constructors directly. Children are exposed by
 * index through GetSlot, written and read in a fixed order by the nested Serializer, and rebuilt
 * through TdEmit by Copy, Replace and the nested Builder.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using Microsoft.VisualBasic;
    using System;
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Emit;
    using Zenletia.Common.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// Fields are readonly and set only in constructors, so every change goes through Copy, Replace
    /// or Builder, each of which produces a new node.
    /// </summary>
    public class TdDefaultRole : TdOption
    {
        public readonly Miberia.AnsiSql.AST.SqlKeyword Default;
        public readonly Miberia.AnsiSql.AST.SqlKeyword Role;
        public readonly Miberia.AnsiSql.AST.SqlOperator Equal;
        public readonly TdDefaultRoleValue DefaultRoleValue;
        public const string NodeName = "DefaultRole";

        [ExcludeFromCodeCoverage]
        internal TdDefaultRole(
          Miberia.AnsiSql.AST.SqlKeyword @default
        , Miberia.AnsiSql.AST.SqlKeyword role
        , Miberia.AnsiSql.AST.SqlOperator equal
        , TdDefaultRoleValue defaultRoleValue
        )
            : this(MemberValidation(@default,role,equal,defaultRoleValue) ? @default : default
        , role
        , equal
        , defaultRoleValue
        , 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
          Miberia.AnsiSql.AST.SqlKeyword @default
        , Miberia.AnsiSql.AST.SqlKeyword role
        , Miberia.AnsiSql.AST.SqlOperator equal
        , TdDefaultRoleValue defaultRoleValue
        )
        {
            // Checks run in field order and stop at the first null, so with Role and Equal both
            // null the exception names Role, not Equal.
            var nullParameterName = @default == null ? nameof(Default)
              : role == null ? nameof(Role)
              : equal == null ? nameof(Equal)
              : defaultRoleValue == null ? nameof(DefaultRoleValue)
              : default;
            if (nullParameterName != default) throw new System.ArgumentNullException(nullParameterName, $"TdDefaultRole must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only gives this constructor a signature distinct from the validating
        /// one; it performs no null checks, and the Serializer uses it to rebuild nodes from stored
        /// children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDefaultRole(
          Miberia.AnsiSql.AST.SqlKeyword @default
        , Miberia.AnsiSql.AST.SqlKeyword role
        , Miberia.AnsiSql.AST.SqlOperator equal
        , TdDefaultRoleValue defaultRoleValue
        , int __filler
        )
          : base(0)
        {
            this.Default = @default;
            this.Role = role;
            this.Equal = equal;
            this.DefaultRoleValue = defaultRoleValue;
        }

        /// <summary>
        /// Runs the same validation as the four-argument constructor and then passes the location
        /// on, so the node is created through base(ref locationInfo, false) as a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDefaultRole(
          Miberia.AnsiSql.AST.SqlKeyword @default
        , Miberia.AnsiSql.AST.SqlKeyword role
        , Miberia.AnsiSql.AST.SqlOperator equal
        , TdDefaultRoleValue defaultRoleValue
        , ref LocationInfo locationInfo
        )
          : this(ref locationInfo,MemberValidation(@default,role,equal,defaultRoleValue) ? @default : default
        , role
        , equal
        , defaultRoleValue
        )
        {

        }

        /// <summary>
        /// Assigns without checks; the internal location constructor above validates before calling
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDefaultRole(
          ref LocationInfo locationInfo
        , Miberia.AnsiSql.AST.SqlKeyword @default
        , Miberia.AnsiSql.AST.SqlKeyword role
        , Miberia.AnsiSql.AST.SqlOperator equal
        , TdDefaultRoleValue defaultRoleValue
        )
          : base(ref locationInfo, false)
        {
            this.Default = @default;
            this.Role = role;
            this.Equal = equal;
            this.DefaultRoleValue = defaultRoleValue;
        }

        /// <summary>
        /// Leaves all four children null and forwards isError unchanged to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDefaultRole(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Leaves all children null; the nested NodeFactory uses this constructor for
        /// CreateErrorNode from text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdDefaultRole(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Passes isError true, so this builds a memberless error node at the given location;
        /// NodeFactory uses it for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdDefaultRole(ref LocationInfo locationInfo)
          : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdDefaultRole(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.DefaultRole;

        /// <summary>
        /// Slot indexes follow field order: 0 Default, 1 Role, 2 Equal, 3 DefaultRoleValue. Any
        /// index outside 0..3 throws ArgumentException, and SlotCount must equal the number of
        /// cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Default);
                case 1:
                    return slot.Fill(this.Role);
                case 2:
                    return slot.Fill(this.Equal);
                case 3:
                    return slot.Fill(this.DefaultRoleValue);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// Factory creates the NodeFactory on first access and returns the cached instance
        /// afterwards.
        /// </summary>
        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdDefaultRole, TdDefaultRole.Builder> Factory => factory
        ?? (factory = new NodeFactory());

        /// <summary>
        /// Only DefaultRoleValue can be swapped; the two keywords and the operator always come from
        /// this node. Passing null, the default, keeps the current value, so Copy() with no
        /// arguments yields a node with the same four children, which is then passed to TrackCopy
        /// with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdDefaultRole Copy(
          TdDefaultRoleValue defaultRoleValue = default
        , ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var node = TdEmit.Instance.CreateDefaultRole(this.Default, this.Role, this.Equal, defaultRoleValue ?? this.DefaultRoleValue);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Each child is passed through ctx.Apply in slot order, and a fresh node is built from the
        /// results; this node itself is left unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateDefaultRole(
                ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Default)
              , ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Role)
              , ctx.Apply<Miberia.AnsiSql.AST.SqlOperator>(this.Equal)
              , ctx.Apply<TdDefaultRoleValue>(this.DefaultRoleValue)
            );
        }

        /// <summary>
        /// Returned as Serializer.Key; TdDefaultRoleKeywordValue declares its own, different value.
        /// </summary>
        const long uniqueKey = 639276723624412055L;

        /// <summary>
        /// Error nodes come from the memberless constructors, and builders created here start with
        /// the given node as their origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        sealed class NodeFactory : Zenletia.Common.AST.Factory<TdDefaultRole, Builder>
        {
            protected override TdDefaultRole CreateErrorNode(ref LocationInfo location) => new TdDefaultRole(ref location);

            protected override TdDefaultRole CreateErrorNode(Sequence<PlainAtom> text) => new TdDefaultRole(text);

            public override Builder CreateBuilder(TdDefaultRole node) => new Builder(node);
        }

        /// <summary>
        /// Exported through System.ComponentModel.Composition as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdDefaultRole>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match CreateObject's read order. C# evaluates arguments left to
            /// right, so the four ctx.Read calls there return Default, Role, Equal and
            /// DefaultRoleValue in the order they are written here.
            /// </summary>
            protected override void WriteChildren(TdDefaultRole node, SerializerContext ctx)
            {
                ctx.Write(node.Default);
                ctx.Write(node.Role);
                ctx.Write(node.Equal);
                ctx.Write(node.DefaultRoleValue);
            }

            /// <summary>
            /// Uses the filler constructor, so a deserialized node is not null-checked; each Read
            /// result is cast to its member's type.
            /// </summary>
            protected override TdDefaultRole CreateObject(SerializerContext ctx) => new TdDefaultRole((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlOperator)ctx.Read(), (TdDefaultRoleValue)ctx.Read(), 0);
        }

        /// <summary>
        /// Exposes only DefaultRoleValue; the keywords and the operator cannot be set through this
        /// builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TdDefaultRole>
        {
            /// <summary>
            /// With an origin, the member is seeded from the origin's DefaultRoleValue, so reading
            /// the property returns the current value before any change is made.
            /// </summary>
            public Builder(TdDefaultRole origin = default)
              : base(origin)
            {
                if (origin != null)
                {
                    this.defaultRoleValue.Value = origin.DefaultRoleValue;
                }
            }

            public override int TypeId => TdConstants.DefaultRole;

            Member<TdDefaultRoleValue> defaultRoleValue;
            public TdDefaultRoleValue DefaultRoleValue
            {
                get => this.defaultRoleValue.Value;
                set
                {
                    // Null is rejected at once with ArgumentNullException, even when an origin is
                    // set.
                    this.defaultRoleValue.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(DefaultRoleValue)} value can't be null."), this);
                }
            }
            /// <summary>
            /// Returns a nested builder for the value, typed by the given factory, and connects it
            /// to the defaultRoleValue member so its contents can be edited in place.
            /// </summary>
            public TBuilder GetDefaultRoleValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdDefaultRoleValue
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<TdDefaultRoleValue, TNode, TBuilder>(factory, ref this.defaultRoleValue);
            }

            public void SetDefaultRoleValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdDefaultRoleValue
            {
                this.defaultRoleValue.SetBuilder(builder, this);
            }

            /// <summary>
            /// The accessor is created on the first call and cached in a static field. Its delegate
            /// returns the builder's defaultRoleValue field by reference, so the proxy reads and
            /// writes the member itself rather than a copy.
            /// </summary>
            public MemberProxy<TdDefaultRoleValue> GetDefaultRoleValueSlot() =>
                    CreateMemberProxy<Builder, TdDefaultRoleValue>(this, DefaultRoleValueAccessor ?? (DefaultRoleValueAccessor = new MemberAccessor<TdDefaultRoleValue, Builder>(delegate (Builder builder)
                    {
                        return ref builder.defaultRoleValue;
                    })));
            private static MemberAccessor<TdDefaultRoleValue, Builder> DefaultRoleValueAccessor;

            [ExcludeFromCodeCoverage]
            protected override TdDefaultRole BuildImpl()
            {
                // With an origin, the result is a copy of it that carries the member's current
                // value and the copy tracker token. Otherwise a new node is emitted from the value
                // and the builder's Comments.
                if (this.Origin != null) return this.Origin.Copy(this.defaultRoleValue.GetValue(), this.CopyTrackerToken);
                try
                {
                    return TdEmit.Instance.DefaultRole(this.defaultRoleValue.GetValue()
                        , Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // Any ArgumentNullException raised while emitting is converted by
                    // GetMissingMemberException before it is thrown.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

    /// <summary>
    /// Single-child value variant whose constructors, slots, copy, serializer and builder follow
    /// the same pattern as TdDefaultRole, with RoleValues as the only member.
    /// </summary>
    public class TdDefaultRoleKeywordValue : TdDefaultRoleValue
    {
        public readonly TdSetRoleValuesKeyword RoleValues;
        public const string NodeName = "DefaultRoleKeywordValue";

        [ExcludeFromCodeCoverage]
        internal TdDefaultRoleKeywordValue(TdSetRoleValuesKeyword roleValues)
            : this(MemberValidation(roleValues) ? roleValues : default
        , 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming RoleValues when it is null, and otherwise returns
        /// true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdSetRoleValuesKeyword roleValues)
        {
            var nullParameterName = roleValues == null ? nameof(RoleValues)
              : default;
            if (nullParameterName != default) throw new System.ArgumentNullException(nullParameterName, $"TdDefaultRoleKeywordValue must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked assignment; the Serializer's CreateObject calls it with a filler of 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDefaultRoleKeywordValue(
          TdSetRoleValuesKeyword roleValues
        , int __filler
        )
          : base(0)
        {
            this.RoleValues = roleValues;
        }

        /// <summary>
        /// Validates first, then builds a non-error node at the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDefaultRoleKeywordValue(
          TdSetRoleValuesKeyword roleValues
        , ref LocationInfo locationInfo
        )
          : this(ref locationInfo,MemberValidation(roleValues) ? roleValues : default
        )
        {

        }

        [ExcludeFromCodeCoverage]
        protected TdDefaultRoleKeywordValue(
          ref LocationInfo locationInfo
        , TdSetRoleValuesKeyword roleValues
        )
          : base(ref locationInfo, false)
        {
            this.RoleValues = roleValues;
        }

        [ExcludeFromCodeCoverage]
        protected TdDefaultRoleKeywordValue(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdDefaultRoleKeywordValue(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdDefaultRoleKeywordValue(ref LocationInfo locationInfo)
          : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdDefaultRoleKeywordValue(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.DefaultRoleKeywordValue;

        /// <summary>
        /// Only index 0 is valid, matching the SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.RoleValues);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdDefaultRoleKeywordValue, TdDefaultRoleKeywordValue.Builder> Factory => factory
        ?? (factory = new NodeFactory());

        /// <summary>
        /// A null roleValues keeps this node's RoleValues, and any non-null argument replaces it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdDefaultRoleKeywordValue Copy(
          TdSetRoleValuesKeyword roleValues = default
        , ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var node = TdEmit.Instance.CreateDefaultRoleKeywordValue(roleValues == null ? this.RoleValues : roleValues);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateDefaultRoleKeywordValue(
                ctx.Apply<TdSetRoleValuesKeyword>(this.RoleValues)
            );
        }

        const long uniqueKey = 639276723624413132L;

        [ExcludeFromCodeCoverage]
        sealed class NodeFactory : Zenletia.Common.AST.Factory<TdDefaultRoleKeywordValue, Builder>
        {
            protected override TdDefaultRoleKeywordValue CreateErrorNode(ref LocationInfo location) => new TdDefaultRoleKeywordValue(ref location);

            protected override TdDefaultRoleKeywordValue CreateErrorNode(Sequence<PlainAtom> text) => new TdDefaultRoleKeywordValue(text);

            public override Builder CreateBuilder(TdDefaultRoleKeywordValue node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdDefaultRoleKeywordValue>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdDefaultRoleKeywordValue node, SerializerContext ctx)
            {
                ctx.Write(node.RoleValues);
            }

            protected override TdDefaultRoleKeywordValue CreateObject(SerializerContext ctx) => new TdDefaultRoleKeywordValue((TdSetRoleValuesKeyword)ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TdDefaultRoleKeywordValue>
        {
            public Builder(TdDefaultRoleKeywordValue origin = default)
              : base(origin)
            {
                if (origin != null)
                {
                    this.roleValues = origin.RoleValues;
                }
            }

            public override int TypeId => TdConstants.DefaultRoleKeywordValue;

            TdSetRoleValuesKeyword roleValues;
            public TdSetRoleValuesKeyword RoleValues
            {
                get => this.roleValues;
                set
                {
                    // Null is refused only while there is no origin. With an origin, storing null
                    // is allowed and makes BuildImpl's Copy fall back to the origin's RoleValues.
                    // SetModified runs after every accepted assignment.
                    if (this.Origin == null && value == null) throw new System.ArgumentNullException(nameof(value), $"{nameof(RoleValues)} value can't be null.");
                    this.roleValues = value;
                    SetModified();
                }
            }

            [ExcludeFromCodeCoverage]
            protected override TdDefaultRoleKeywordValue BuildImpl()
            {
                // A builder seeded from a node N with RoleValues untouched calls
                // N.Copy(N.RoleValues, token), which yields the same child. Without an origin, the
                // node is emitted from roleValues, and any ArgumentNullException is converted
                // below.
                if (this.Origin != null) return this.Origin.Copy(this.roleValues, this.CopyTrackerToken);
                try
                {
                    return TdEmit.Instance.DefaultRoleKeywordValue(this.roleValues);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
