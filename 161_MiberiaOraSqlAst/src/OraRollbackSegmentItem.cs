/*
 * Represents a rollback segment item: an optional DEFAULT keyword, an optional master-or-local
 * keyword, the required ROLLBACK and SEGMENT keywords and an optional segment name. Validated
 * constructors reject a null Rollback or Segment, while the serializer rebuilds nodes through an
 * unvalidated overload chosen by a trailing int. Tree walkers read the five members in declaration
 * order through GetSlot, and Copy and Replace produce new nodes through OraEmit. The nested
 * Builder keeps the optional parts in its own fields, including a three-state flag for DEFAULT. It
 * turns them into a node either by copying an origin node or by calling OraEmit.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>AST Node used to represent a <c>RollbackSegmentItem</c>.</summary>
    [Target(typeof(OraCompound))]
    public class OraRollbackSegmentItem : OraCompound
    {
        /// <summary>
        /// Optional keyword held in slot 0; it is empty when DEFAULT is absent.
        /// </summary>
        public readonly Option<SqlKeyword> Default;
        /// <summary>
        /// Optional keyword held in slot 1.
        /// </summary>
        public readonly Option<OraMasterLocalKeyword> MasterOrLocalKeyword;
        /// <summary>
        /// Required keyword held in slot 2; validated constructors throw if it is null.
        /// </summary>
        public readonly SqlKeyword Rollback;
        /// <summary>
        /// Required keyword held in slot 3; validated constructors throw if it is null.
        /// </summary>
        public readonly OraKeyword Segment;
        /// <summary>
        /// Optional name held in slot 4.
        /// </summary>
        public readonly Option<SqlName> RollbackSegmentName;

        public const string NodeName = "RollbackSegmentItem";

        private static NodeFactory factory;

        /// <summary>
        /// Returned as Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723778452841L;

        /// <summary>Exposes an instance of the <c>OraRollbackSegmentItem</c> nodes Factory.</summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraRollbackSegmentItem, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Checks Rollback before Segment and throws ArgumentNullException naming the first null
        /// one; the optional members are not checked. Returning true lets the call sit inside a
        /// constructor-initializer argument, so it runs before the storing constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword rollback, OraKeyword segment)
        {
            var paramName = 
                rollback == null ? "Rollback" :
                segment == null ? "Segment" :
                null;

            if (paramName != null)
                throw new ArgumentNullException(paramName, "OraRollbackSegmentItem must not contain null members.");

            return true;            
        }

        /// <summary>
        /// Validates, then passes every member unchanged to the storing overload; the ": default"
        /// branch is never reached because validation throws instead of returning false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraRollbackSegmentItem(Option<SqlKeyword> @default, Option<OraMasterLocalKeyword> masterOrLocalKeyword, SqlKeyword rollback, OraKeyword segment, Option<SqlName> rollbackSegmentName) : this(MemberValidation(rollback, segment) ? @default : default, masterOrLocalKeyword, rollback, segment, rollbackSegmentName, 0) { }

        /// <summary>
        /// Same validation as the constructor above, then chains to the overload that also records
        /// the location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraRollbackSegmentItem(Option<SqlKeyword> @default, Option<OraMasterLocalKeyword> masterOrLocalKeyword, SqlKeyword rollback, OraKeyword segment, Option<SqlName> rollbackSegmentName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(rollback, segment) ? @default : default, masterOrLocalKeyword, rollback, segment, rollbackSegmentName) { }

        /// <summary>
        /// Stores members without validation; the int only selects this overload, which the
        /// serializer calls with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraRollbackSegmentItem(Option<SqlKeyword> @default, Option<OraMasterLocalKeyword> masterOrLocalKeyword, SqlKeyword rollback, OraKeyword segment, Option<SqlName> rollbackSegmentName, int __filler) : base(0)
        {
            this.Default = @default;
            this.MasterOrLocalKeyword = masterOrLocalKeyword;
            this.Rollback = rollback;
            this.Segment = segment;
            this.RollbackSegmentName = rollbackSegmentName;
        }

        /// <summary>Initializes an instance with location info and members.</summary>
        [ExcludeFromCodeCoverage]
        protected OraRollbackSegmentItem(ref LocationInfo locationInfo, Option<SqlKeyword> @default, Option<OraMasterLocalKeyword> masterOrLocalKeyword, SqlKeyword rollback, OraKeyword segment, Option<SqlName> rollbackSegmentName) : base(ref locationInfo, false)
        {
            this.Default = @default;
            this.MasterOrLocalKeyword = masterOrLocalKeyword;
            this.Rollback = rollback;
            this.Segment = segment;
            this.RollbackSegmentName = rollbackSegmentName;
        }

        /// <summary>Initializes a new instance of the <c>OraRollbackSegmentItem</c> class for error recovery.</summary>
        [ExcludeFromCodeCoverage]
        protected OraRollbackSegmentItem(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-recovery node built from raw text; no members are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraRollbackSegmentItem(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraRollbackSegmentItem(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraRollbackSegmentItem(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.RollbackSegmentItem; }
        }

        /// <summary>
        /// Slots follow field order: 0 Default, 1 MasterOrLocalKeyword, 2 Rollback, 3 Segment, 4
        /// RollbackSegmentName. Optional members fill their slot through their Option, and an index
        /// outside 0 to 4 throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.Default.Fill(ref slot);
                case 1:
                    return this.MasterOrLocalKeyword.Fill(ref slot);
                case 2:
                    return slot.Fill(this.Rollback);
                case 3:
                    return slot.Fill(this.Segment);
                case 4:
                    return this.RollbackSegmentName.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 5; }
        }

        [ExcludeFromCodeCoverage]
        public OraRollbackSegmentItem Copy(bool? @default = default(bool?), Option<OraMasterLocalKeyword>? masterOrLocalKeyword = default(Option<OraMasterLocalKeyword>?), Option<SqlName>? rollbackSegmentName = default(Option<SqlName>?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = @OraEmit.Instance.CreateRollbackSegmentItem(@default.HasValue ? @default.Value ? Option.New<SqlKeyword>((SqlKeyword)AnsiSql.AST.Keyword.Default) : Option<SqlKeyword>.Empty : this.Default, masterOrLocalKeyword.HasValue ? masterOrLocalKeyword.Value : this.MasterOrLocalKeyword, this.Rollback, this.Segment, rollbackSegmentName.HasValue ? rollbackSegmentName.Value : this.RollbackSegmentName);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every member, required or optional, is passed through ctx.Apply, so the context
            // supplies each value of the replacement node.
            return @OraEmit.Instance.CreateRollbackSegmentItem(ctx.Apply(this.Default), ctx.Apply(this.MasterOrLocalKeyword), ctx.Apply(this.Rollback), ctx.Apply(this.Segment), ctx.Apply(this.RollbackSegmentName));
        }

        /// <summary>Implements the Factory for <c>OraRollbackSegmentItem</c>.</summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraRollbackSegmentItem, Builder>
        {
            /// <summary>
            /// Location-only error node, created through the constructor that marks isError true.
            /// </summary>
            protected override OraRollbackSegmentItem CreateErrorNode(ref LocationInfo location)
            {
                return new OraRollbackSegmentItem(ref location);
            }

            protected override OraRollbackSegmentItem CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraRollbackSegmentItem(text);
            }

            public override Builder CreateBuilder(OraRollbackSegmentItem node)
            {
                return new Builder(node);
            }
        }

        /// <summary>Serializes and Deserializes instances of <c>OraRollbackSegmentItem</c>.</summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraRollbackSegmentItem>
        {
            public override long Key { get { return OraRollbackSegmentItem.uniqueKey; } }

            /// <summary>Writes the Children of a <c>OraRollbackSegmentItem</c> node to a binary stream.</summary>
            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(OraRollbackSegmentItem node, SerializerContext ctx)
            {
                // This order must match the read order in CreateObject: the five members in field
                // order, with options written through their own Serialize.
                node.Default.Serialize(ctx);
                node.MasterOrLocalKeyword.Serialize(ctx);
                ctx.Write(node.Rollback);
                ctx.Write(node.Segment);
                node.RollbackSegmentName.Serialize(ctx);
            }

            [ExcludeFromCodeCoverage]
            protected override OraRollbackSegmentItem CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so no null check is applied to the keywords
                // read back.
                return new OraRollbackSegmentItem(Option<SqlKeyword>.Read(ctx), Option<OraMasterLocalKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), Option<SqlName>.Read(ctx), 0);
            }
        }

        /// <summary>Builder class for OraRollbackSegmentItem.</summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraRollbackSegmentItem>
        {
            /// <summary>
            /// Three-state DEFAULT flag. When passed to Origin.Copy, null keeps the origin's
            /// Default, true adds the keyword and false removes it.
            /// </summary>
            private bool? @default;
            /// <summary>
            /// Plain reference that stays null when the origin has no master-or-local keyword.
            /// </summary>
            private OraMasterLocalKeyword masterOrLocalKeyword;
            /// <summary>
            /// Holds either a SqlName value or a builder for one; at build time the builder's
            /// result is used when a builder is present.
            /// </summary>
            private BaseBuilder.Member<SqlName> rollbackSegmentName;

            public Builder(OraRollbackSegmentItem origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Default.HasValue) 
                    {
                        // HasValue is true inside this branch, so @default becomes true; an origin
                        // without DEFAULT leaves the flag null.
                        this.@default = new Nullable<bool>(origin.Default.HasValue);
                    }
                    if (origin.MasterOrLocalKeyword.HasValue) 
                    {
                        // Unwraps the option, so the builder holds the keyword itself, not an
                        // Option.
                        this.masterOrLocalKeyword = origin.MasterOrLocalKeyword.Value;
                    }
                    if (origin.RollbackSegmentName.HasValue) 
                    {
                        this.rollbackSegmentName.Value = origin.RollbackSegmentName.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return OraConstants.RollbackSegmentItem; }
            }

            public bool? Default
            {
                get { return this.@default; }
                set 
                {
                    this.@default = value;
                    SetModified();
                }
            }

            public OraMasterLocalKeyword MasterOrLocalKeyword
            {
                get { return this.masterOrLocalKeyword; }
                set 
                {
                    this.masterOrLocalKeyword = value;
                    SetModified();
                }
            }

            public SqlName RollbackSegmentName
            {
                get { return this.rollbackSegmentName.Value; }
                set { this.rollbackSegmentName.SetValue(value, this); }
            }

            /// <summary>
            /// Gets the nested name builder from the given factory and keeps it in
            /// rollbackSegmentName, so BuildImpl builds it later.
            /// </summary>
            public TBuilder GetRollbackSegmentNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.rollbackSegmentName);
            }

            public void SetRollbackSegmentNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.rollbackSegmentName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetRollbackSegmentNameSlot()
            {
                // The ref-returning lambda gives the proxy access to the rollbackSegmentName field
                // itself, so changes made through the proxy land in this builder.
                return CreateMemberProxy(this, b => ref b.rollbackSegmentName);
            }

            protected override OraRollbackSegmentItem BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, Copy reuses the origin's Rollback and Segment. @default is
                    // passed through as-is, and the keyword and the name are wrapped into Options;
                    // the name is built from its builder when one is set.
                    return this.Origin.Copy(@default, Zenletia.Common.AST.Option.New<OraMasterLocalKeyword>(this.masterOrLocalKeyword), Zenletia.Common.AST.Option.New<SqlName>((this.rollbackSegmentName.Builder == null ? this.rollbackSegmentName.Value : this.rollbackSegmentName.Builder.Build())), CopyTrackerToken);
                }

                try
                {
                    // No Rollback or Segment is passed to OraEmit; only the optional parts and the
                    // builder's comments are supplied.
                    return OraEmit.Instance.RollbackSegmentItem(@default, this.masterOrLocalKeyword, (this.rollbackSegmentName.Builder == null ? this.rollbackSegmentName.Value : this.rollbackSegmentName.Builder.Build()), this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException raised during construction is converted by
                    // GetMissingMemberException into the builder's missing-member error.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
