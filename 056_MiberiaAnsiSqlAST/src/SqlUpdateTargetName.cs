/*
 * Represents an UPDATE target given by a name, adding a required NameTarget child to the
 * correlation-name target and exposing both as a table reference with an optional alias. The name
 * is required: the validating constructors and the builder's NameTarget setter both throw
 * ArgumentNullException for null. Slots, serialization, copy and replace each handle the name
 * first and the correlation name second. The override of CopyUpdateTarget makes the inherited Copy
 * return this type while keeping its name.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Serialization;

    /// <summary>
    /// Sql specific node.
    /// </summary>
    public class SqlUpdateTargetName : SqlUpdateTarget, ISqlTableReference
    {
        public readonly SqlName NameTarget;
        public const string NodeName = "UpdateTargetName";

        #region Lineage
        /// <summary>
        /// Returns false here; it is virtual so that a subclass can return true.
        /// </summary>
        public virtual bool SkipChildrenOnLineage { get { return false; } }
        #endregion

        #region Getters
        public ISqlName GetName()
        {
            return NameTarget;
        }

        /// <summary>
        /// Unwraps two levels: first the optional AS clause, then its CorrelationName. Returns null
        /// when the outer option's value is null; otherwise it returns the inner option's Value.
        /// </summary>
        public ISqlName GetTableAlias()
        {
            var temp = AsCorrelationName.Value;
            return temp == null ? null : temp.CorrelationName.Value;
        }
        #endregion

        #region constant
        /// <summary>
        /// Serializer key for this type, kept separate from the base class's key.
        /// </summary>
        private const long uniqueKey = 639276723486578831L;
        #endregion

        #region Validation
        /// <summary>
        /// Throws ArgumentNullException with "NameTarget" as the parameter name when the name is
        /// null, and otherwise returns true. BuildImpl catches this exception type and rethrows it
        /// as a missing-member exception.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName nameTarget)
        {
            string errors = null;
            if (nameTarget == null) { errors = "NameTarget"; }
            if (errors != null)
            {
                throw new ArgumentNullException(errors, "SqlUpdateTargetName must not contain null members.");
            }
            return true;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The conditional exists only to run validation before chaining: MemberValidation either
        /// throws or returns true, so the null branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlUpdateTargetName(
            SqlName nameTarget,
            Option<SqlAsCorrelationName> asCorrelationName)
            : this(MemberValidation(nameTarget) ? nameTarget : null, asCorrelationName, 0)
        {
        }

        /// <summary>
        /// Assigns both children without validation; the serializer uses it, and it chains to the
        /// base filler constructor for the correlation name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlUpdateTargetName(
            SqlName nameTarget,
            Option<SqlAsCorrelationName> asCorrelationName,
            int __filler)
            : base(asCorrelationName, 0)
        {
            NameTarget = nameTarget;
        }

        /// <summary>
        /// Location-carrying counterpart of the validating constructor, with the same
        /// check-then-chain pattern.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlUpdateTargetName(
            SqlName nameTarget,
            Option<SqlAsCorrelationName> asCorrelationName,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(nameTarget) ? nameTarget : null, asCorrelationName)
        {
        }

        /// <summary>
        /// Unvalidated location variant; it hands the correlation name to the base, which marks the
        /// node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlUpdateTargetName(
            ref LocationInfo locationInfo,
            SqlName nameTarget,
            Option<SqlAsCorrelationName> asCorrelationName)
            : base(ref locationInfo, asCorrelationName)
        {
            NameTarget = nameTarget;
        }

        /// <summary>
        /// Passes the caller's error flag to the base and sets neither child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlUpdateTargetName(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlUpdateTargetName(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: isError is true and both children stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlUpdateTargetName(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlUpdateTargetName(PlainAtom node)
            : base(node)
        {
        }
        #endregion

        #region Metadata
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.UpdateTargetName; } }
        /// <summary>
        /// Slot 0 is the name and slot 1 is the correlation name, matching SlotCount of 2; any
        /// other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(NameTarget);
            if (index == 1)
                return AsCorrelationName.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        /// <summary>
        /// Set on the first access of Factory and reused after that; this is separate from the base
        /// class's factory field.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SqlUpdateTargetName, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlUpdateTargetName, Builder>
        {
            protected override SqlUpdateTargetName CreateErrorNode(ref LocationInfo location)
            {
                return new SqlUpdateTargetName(ref location);
            }
            protected override SqlUpdateTargetName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlUpdateTargetName(text);
            }
            public override Builder CreateBuilder(SqlUpdateTargetName node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serialization
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlUpdateTargetName>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the name before the correlation name; CreateObject must read them back in the
            /// same order.
            /// </summary>
            protected override void WriteChildren(SqlUpdateTargetName node, SerializerContext ctx)
            {
                ctx.Write(node.NameTarget);
                node.AsCorrelationName.Serialize(ctx);
            }

            /// <summary>
            /// Casts the first value read back to SqlName and uses the filler constructor, so no
            /// null check runs while deserializing.
            /// </summary>
            protected override SqlUpdateTargetName CreateObject(SerializerContext ctx)
            {
                return new SqlUpdateTargetName((SqlName)ctx.Read(), Option<SqlAsCorrelationName>.Read(ctx), 0);
            }
        }
        #endregion

        #region Copy
        /// <summary>
        /// Routes the inherited Copy through this class with a null name, which Copy treats as
        /// "keep". Copying through a SqlUpdateTarget reference therefore still yields a
        /// SqlUpdateTargetName with the same name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlUpdateTarget CopyUpdateTarget(Option<SqlAsCorrelationName>? asCorrelationName, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(null, asCorrelationName, trackerTokenSource);
        }
        /// <summary>
        /// A null name keeps NameTarget, so Copy cannot clear the name. A null correlation argument
        /// keeps the current one, while any supplied Option replaces it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlUpdateTargetName Copy(SqlName nameTarget = null,Option<SqlAsCorrelationName>? asCorrelationName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SqlEmit.Instance.CreateUpdateTargetName(nameTarget ?? NameTarget, asCorrelationName.HasValue ? asCorrelationName.Value : AsCorrelationName);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        /// <summary>
        /// Applies the replacer context to both children, name first, and does not call TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateUpdateTargetName(ctx.Apply(NameTarget), ctx.Apply(AsCorrelationName));
        }
        #endregion
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlUpdateTargetName>
        {
            /// <summary>
            /// Copies the name unconditionally, since it is required, and the correlation name only
            /// when the origin has one.
            /// </summary>
            public Builder(SqlUpdateTargetName origin = (SqlUpdateTargetName)null)
                : base(origin)
            {
                if ((object)origin != null)
                {
                    this.nameTarget.Value = (SqlName)origin.NameTarget;
                    if (origin.AsCorrelationName.HasValue)
                        asCorrelationName.Value = (SqlAsCorrelationName)origin.AsCorrelationName.Value;
                }
            }

            public override int TypeId { get { return SqlConstants.UpdateTargetName; } }

            /// <summary>
            /// Holds either the name or a nested builder set through SetNameTargetBuilder.
            /// </summary>
            Member<SqlName> nameTarget;
            public SqlName NameTarget
            {
                get { return nameTarget.Value; }
                // Rejects null at once, so a missing name can only arise when the member was never
                // set.
                set { nameTarget.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "NameTarget value can't be null."), this); }
            }

            public TBuilder GetNameTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref nameTarget);
            }

            public void SetNameTargetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.nameTarget.SetBuilder(builder, this);
            }
            public MemberProxy<SqlName> GetNameTargetSlot()
            {
                // The proxy refers to the field by reference, so writes through it update this
                // builder.
                return CreateMemberProxy(this, f => ref f.nameTarget);
            }
            /// <summary>
            /// Same value-or-builder holder as in the base builder, declared again because the two
            /// builder classes are unrelated.
            /// </summary>
            Member<SqlAsCorrelationName> asCorrelationName;
            public SqlAsCorrelationName AsCorrelationName
            {
                get { return asCorrelationName.Value; }
                set { asCorrelationName.SetValue(value, this); }
            }

            public TBuilder GetAsCorrelationNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlAsCorrelationName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlAsCorrelationName, TNode, TBuilder>(factory, ref asCorrelationName);
            }

            public void SetAsCorrelationNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAsCorrelationName
            {
                this.asCorrelationName.SetBuilder(builder, this);
            }
            public MemberProxy<SqlAsCorrelationName> GetAsCorrelationNameSlot()
            {
                return CreateMemberProxy(this, f => ref f.asCorrelationName);
            }

            /// <summary>
            /// With an origin, a null from nameTarget.GetValue() falls back to the origin's name
            /// through Copy, while the correlation name is always replaced by the nested build or
            /// stored value. Without an origin, an ArgumentNullException raised while creating the
            /// node is rethrown through GetMissingMemberException.
            /// </summary>
            protected override SqlUpdateTargetName BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(nameTarget.GetValue(), Zenletia.Common.AST.Option.New<SqlAsCorrelationName>(asCorrelationName.Builder?.Build() ?? asCorrelationName.Value), CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.UpdateTargetName(nameTarget.GetValue(), asCorrelationName.Builder?.Build() ?? asCorrelationName.Value);
                }
                catch(ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
