/*
 * Represents a refresh clause made of a WITH keyword followed by either a primary-key element or a
 * keyword, and supplies the code to create, copy, rewrite, serialize and build such nodes. Public
 * construction goes through validating constructors that reject null members, while the serializer
 * uses an unvalidated overload selected by an extra int argument. Tree walkers read the two
 * members through GetSlot in a fixed order. Replace and Copy produce new nodes through OraEmit
 * instead of changing this one. The nested Builder either edits an existing node by copying it or
 * creates a fresh one through OraEmit.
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
    /// <summary>AST Node used to represent a <c>RefreshWithClause</c>.</summary>
    [Target(typeof(OraRefreshElement))]
    public class OraRefreshWithClause : OraRefreshElement
    {
        /// <summary>
        /// Keyword token held in slot 0; constructors that go through MemberValidation reject null
        /// here.
        /// </summary>
        public readonly SqlKeyword With;
        /// <summary>
        /// Holds either a primary-key element or a keyword and fills slot 1; validated construction
        /// requires its Value to be non-null.
        /// </summary>
        public readonly Choice<SqlPrimaryKey, OraKeyword> PrimaryKeyOrRowid;

        public const string NodeName = "RefreshWithClause";

        /// <summary>
        /// Cached factory, created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723778450878L;

        /// <summary>Exposes an instance of the <c>OraRefreshWithClause</c> nodes Factory.</summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraRefreshWithClause, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>Initializes a new instance of the <c>OraRefreshWithClause</c> class.</summary>
        [ExcludeFromCodeCoverage]
        internal OraRefreshWithClause(SqlKeyword @with, Choice<SqlPrimaryKey, OraKeyword> primaryKeyOrRowid) : this(MemberValidation(@with, primaryKeyOrRowid) ? @with : null, primaryKeyOrRowid, 0)
        {
        }

        /// <summary>
        /// Checks With before PrimaryKeyOrRowid and throws ArgumentNullException naming the first
        /// null one. It returns true so it can sit inside a constructor-initializer argument, which
        /// makes the check run before the storing constructor. Because it throws instead of
        /// returning false, the callers' ": null" branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @with, Choice<SqlPrimaryKey, OraKeyword> primaryKeyOrRowid)
        {
            var paramName = 
                @with == null ? "With" :
                primaryKeyOrRowid.Value == null ? "PrimaryKeyOrRowid" :
                null;

            if (paramName != null)
                throw new ArgumentNullException(paramName, "OraRefreshWithClause must not contain null members.");

            return true;            
        }

        /// <summary>
        /// Stores members without validation; the int parameter only selects this overload, which
        /// the serializer's CreateObject calls with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraRefreshWithClause(SqlKeyword @with, Choice<SqlPrimaryKey, OraKeyword> primaryKeyOrRowid, int __filler) : base(0)
        {
            this.With = @with;
            this.PrimaryKeyOrRowid = primaryKeyOrRowid;
        }

        /// <summary>Initializes an instance with location info and members.</summary>
        [ExcludeFromCodeCoverage]
        internal OraRefreshWithClause(SqlKeyword @with, Choice<SqlPrimaryKey, OraKeyword> primaryKeyOrRowid, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@with, primaryKeyOrRowid) ? @with : null, primaryKeyOrRowid)
        {
        }

        /// <summary>Initializes an instance with location info and members.</summary>
        [ExcludeFromCodeCoverage]
        protected OraRefreshWithClause(ref LocationInfo locationInfo, SqlKeyword @with, Choice<SqlPrimaryKey, OraKeyword> primaryKeyOrRowid) : base(ref locationInfo, false)
        {
            this.With = @with;
            this.PrimaryKeyOrRowid = primaryKeyOrRowid;
        }

        /// <summary>Initializes a new instance of the <c>OraRefreshWithClause</c> class for error recovery.</summary>
        [ExcludeFromCodeCoverage]
        protected OraRefreshWithClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-recovery node built from raw text; With and PrimaryKeyOrRowid are left unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraRefreshWithClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-recovery node carrying only a location; it passes isError true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraRefreshWithClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraRefreshWithClause(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.RefreshWithClause; }
        }

        /// <summary>
        /// Slot 0 is With and slot 1 is PrimaryKeyOrRowid, matching SlotCount of 2; any other index
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.With);
                case 1:
                    return this.PrimaryKeyOrRowid.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Returns a new node through OraEmit that always reuses this node's With. A
        /// primaryKeyOrRowid argument whose Kind is Empty keeps the current choice, and any other
        /// replaces it. The copy is then registered through TrackCopy with the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRefreshWithClause Copy(Choice<SqlPrimaryKey, OraKeyword> primaryKeyOrRowid = default(Choice<SqlPrimaryKey, OraKeyword>), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = @OraEmit.Instance.CreateRefreshWithClause(this.With, primaryKeyOrRowid.Kind == ChoiceKind.Empty ? this.PrimaryKeyOrRowid : primaryKeyOrRowid);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Builds the replacement from ctx.Apply on each member, so the context supplies the new
        /// value of both With and the choice.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return @OraEmit.Instance.CreateRefreshWithClause(ctx.Apply(this.With), ctx.Apply(this.PrimaryKeyOrRowid));
        }

        /// <summary>Implements the Factory for <c>OraRefreshWithClause</c>.</summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraRefreshWithClause, Builder>
        {
            /// <summary>
            /// Location-only error node, created through the constructor that marks isError true.
            /// </summary>
            protected override OraRefreshWithClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraRefreshWithClause(ref location);
            }

            protected override OraRefreshWithClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraRefreshWithClause(text);
            }

            public override Builder CreateBuilder(OraRefreshWithClause node)
            {
                return new Builder(node);
            }
        }

        /// <summary>Serializes and Deserializes instances of <c>OraRefreshWithClause</c>.</summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraRefreshWithClause>
        {
            /// <summary>
            /// WriteChildren and CreateObject must keep the same order: the With keyword first,
            /// then the serialized choice.
            /// </summary>
            public override long Key { get { return OraRefreshWithClause.uniqueKey; } }

            /// <summary>Writes the Children of a <c>OraRefreshWithClause</c> node to a binary stream.</summary>
            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(OraRefreshWithClause node, SerializerContext ctx)
            {
                ctx.Write(node.With);
                node.PrimaryKeyOrRowid.Serialize(ctx);
            }

            [ExcludeFromCodeCoverage]
            protected override OraRefreshWithClause CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so no null check is applied to the values read
                // back.
                return new OraRefreshWithClause((SqlKeyword)ctx.Read(), Choice<SqlPrimaryKey, OraKeyword>.Read(ctx), 0);
            }
        }

        /// <summary>Builder class for OraRefreshWithClause.</summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraRefreshWithClause>
        {
            /// <summary>
            /// Current choice; when primaryKeyOrRowidBuilder is set, that builder's result takes
            /// precedence at build time.
            /// </summary>
            private Choice<SqlPrimaryKey, OraKeyword> primaryKeyOrRowid;
            private ChoiceBuilder<SqlPrimaryKey, OraKeyword> primaryKeyOrRowidBuilder;

            public Builder(OraRefreshWithClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.primaryKeyOrRowid = origin.PrimaryKeyOrRowid;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.RefreshWithClause; }
            }

            public ChoiceBuilder<SqlPrimaryKey, OraKeyword> PrimaryKeyOrRowidBuilder
            {
                get
                {
                    // Created lazily from the current choice and cached until PrimaryKeyOrRowid is
                    // assigned again.
                    return this.primaryKeyOrRowidBuilder ?? (this.primaryKeyOrRowidBuilder = CreateChoiceBuilder(this.primaryKeyOrRowid));
                }
            }

            public Choice<SqlPrimaryKey, OraKeyword> PrimaryKeyOrRowid
            {
                get { return this.primaryKeyOrRowid; }
                set 
                {
                    // A null choice value is rejected only for builders without an Origin; a
                    // builder editing an existing node accepts it.
                    if (this.Origin == null && value.Value == null)
                        throw new ArgumentNullException("value", "PrimaryKeyOrRowid value can't be null.");
                    this.primaryKeyOrRowid = value;
                    SetModified();
                    // Drops any cached choice builder so that its older state cannot overwrite the
                    // value just assigned when BuildImpl runs.
                    this.primaryKeyOrRowidBuilder = null;
                }
            }

            protected override OraRefreshWithClause BuildImpl()
            {
                // With an Origin, the result is a Copy of that node, so With comes from the origin
                // and only the choice can differ.
                if (this.Origin != null)
                {
                    var origin = this.Origin;
                    // Building the choice builder also stores its result back into the field, so a
                    // later read of PrimaryKeyOrRowid sees the built value.
                    var primaryKeyOrRowid = this.primaryKeyOrRowidBuilder != null ? (this.primaryKeyOrRowid = this.primaryKeyOrRowidBuilder.Build()) : this.primaryKeyOrRowid; // force build
                    return origin.Copy(primaryKeyOrRowid, CopyTrackerToken);
                }

                try
                {
                    var emit = OraEmit.Instance;
                    var primaryKeyOrRowid = this.primaryKeyOrRowidBuilder != null ? (this.primaryKeyOrRowid = this.primaryKeyOrRowidBuilder.Build()) : this.primaryKeyOrRowid; // force build
                    // No With is passed here; OraEmit.RefreshWithClause receives only the choice
                    // and the builder's comments.
                    return emit.RefreshWithClause(primaryKeyOrRowid, this.Comments);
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
