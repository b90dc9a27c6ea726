/*
 * Models a parsed reference constraint as an immutable syntax node with six children: Ref, Lpar,
 * Identifier, Rpar, With and Rowid. The children are exposed as readonly fields and, in the same
 * order, as indexed slots. The internal constructors reject any null child before the protected
 * constructors assign fields, while error nodes carry only a location or raw text. The nested
 * Serializer writes and reads the children in slot order, and NodeFactory supplies error nodes and
 * builders. Builder lets callers change only Identifier, then rebuilds either by copying an origin
 * node or by emitting a fresh one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{

    /// <summary>
    /// Node whose only replaceable child through Copy and Builder is Identifier; the other five
    /// children are reused from the source node.
    /// </summary>
    public class OraRefConstraint : OraOutOfLineRefConstraint
    {

        /// <summary>
        /// Every child is readonly and set only in a constructor, so any change to a constraint
        /// means a new node from Copy, Replace or Builder.
        /// </summary>
        public readonly SqlKeyword Ref;

        public readonly SqlPunctuator Lpar;

        public readonly SqlName Identifier;

        public readonly SqlPunctuator Rpar;

        public readonly SqlKeyword With;

        public readonly OraKeyword Rowid;

        public const string NodeName = "RefConstraint";

        /// <summary>
        /// Stays null until the Factory property first runs, then holds the cached NodeFactory.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key, tying serialized data to this node type;
        /// OraScopeForConstraint uses a different constant.
        /// </summary>
        private const long uniqueKey = 639276723778338118L;


        #region Constructors

        [ExcludeFromCodeCoverage]
        internal OraRefConstraint(
            SqlKeyword @ref,
            SqlPunctuator lpar,
            SqlName identifier,
            SqlPunctuator rpar,
            SqlKeyword @with,
            OraKeyword rowid)
            : this(
                MemberValidation(@ref, lpar, identifier, rpar, with, rowid) ? @ref : null,
                lpar,
                identifier,
                rpar,
                with,
                rowid,
            0)
        {
        }

        /// <summary>
        /// Assigns the children without checking them; callers reach it either after
        /// MemberValidation or from Serializer.CreateObject with whatever the stream held.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraRefConstraint(
            SqlKeyword @ref,
            SqlPunctuator lpar,
            SqlName identifier,
            SqlPunctuator rpar,
            SqlKeyword @with,
            OraKeyword rowid,
            int __filler) : base(0)
        {
            Ref = @ref;
            Lpar = lpar;
            Identifier = identifier;
            Rpar = rpar;
            With = with;
            Rowid = rowid;
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword @ref, SqlPunctuator lpar, SqlName identifier, SqlPunctuator rpar, SqlKeyword @with, OraKeyword rowid)
        {
            // Checks in field order and reports only the first null; with both Lpar and Rpar null,
            // the exception's parameter name is "Lpar".
            var nullChild = @ref == null ? "Ref" :
                lpar == null ? "Lpar" :
                identifier == null ? "Identifier" :
                rpar == null ? "Rpar" :
                @with == null ? "With" :
                rowid == null ? "Rowid" :
                null;

            if (nullChild != null)
            {
                throw new System.ArgumentNullException(nullChild, "OraRefConstraint must not contain null members.");
            }

            return true;
        }

        #endregion Constructors

        #region Serialization Constructors

        /// <summary>
        /// Validates like the first internal constructor but also records the source location; the
        /// protected overload passes false as the error flag, marking a complete node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraRefConstraint(
            SqlKeyword @ref,
            SqlPunctuator lpar,
            SqlName identifier,
            SqlPunctuator rpar,
            SqlKeyword @with,
            OraKeyword rowid,
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(@ref, lpar, identifier, rpar, with, rowid) ? @ref : null,
                lpar,
                identifier,
                rpar,
                with,
                rowid)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraRefConstraint(ref LocationInfo locationInfo, SqlKeyword @ref, SqlPunctuator lpar, SqlName identifier, SqlPunctuator rpar, SqlKeyword @with, OraKeyword rowid) : base(ref locationInfo, false)
        {
            Ref = @ref;
            Lpar = lpar;
            Identifier = identifier;
            Rpar = rpar;
            With = with;
            Rowid = rowid;
        }

        /// <summary>
        /// Location-only node with a caller-chosen error flag; every child stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraRefConstraint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text, used by NodeFactory.CreateErrorNode; all children stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraRefConstraint(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node from a location alone, with the error flag fixed to true and all children
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraRefConstraint(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        #endregion Serialization Constructors

        #region Copy Constructors

        /// <summary>
        /// Delegates entirely to the base copy constructor; no child field is assigned here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraRefConstraint(PlainAtom node) : base(node)
        {
        }

        #endregion Copy Constructors

        #region Abstract Members Implementation

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.RefConstraint; } }

        /// <summary>
        /// Maps indexes 0 to 5 to the children in source order, matching SlotCount and the
        /// Serializer's write order; any other index throws ArgumentException. Adding a child means
        /// updating this switch, SlotCount, WriteChildren and CreateObject together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Ref);
                case 1:
                    return slot.Fill(Lpar);
                case 2:
                    return slot.Fill(Identifier);
                case 3:
                    return slot.Fill(Rpar);
                case 4:
                    return slot.Fill(With);
                case 5:
                    return slot.Fill(Rowid);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        { get { return 6; } }

        #endregion Abstract Members Implementation

        #region Factory Access

        [ExcludeFromCodeCoverage]
        public static Factory<OraRefConstraint, Builder> Factory
        {
            // Creates the factory on first access and returns the cached instance afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #endregion Factory Access

        #region Copy

        /// <summary>
        /// A null identifier, the default, keeps this node's Identifier, so Copy() with no
        /// arguments rebuilds with the same six children. TrackCopy then links the new node to this
        /// one through the optional tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRefConstraint Copy(
            SqlName identifier = default(SqlName), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraRefConstraint node = OraEmit.Instance.CreateRefConstraint(this.Ref, this.Lpar, identifier ??
                this.Identifier, this.Rpar, this.With, this.Rowid);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Rebuilds with every child passed through ctx.Apply, so a replacement can reach any of
        /// the six slots, not only Identifier.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateRefConstraint(
                ctx.Apply(this.Ref), ctx.Apply(this.Lpar), ctx.Apply(this.Identifier), ctx.Apply(this.Rpar), ctx.Apply(this.With), ctx.Apply(this.Rowid));
        }

        #endregion Copy

        #region Serialization

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so composition can find it without a
        /// direct reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraRefConstraint>
        {

            public override long Key
            { get { return OraRefConstraint.uniqueKey; } }

            protected override void WriteChildren(OraRefConstraint node, SerializerContext ctx)
            {
                // This order must match the Read calls in CreateObject, or children would be cast
                // to the wrong types on load.
                ctx.Write(node.Ref);
                ctx.Write(node.Lpar);
                ctx.Write(node.Identifier);
                ctx.Write(node.Rpar);
                ctx.Write(node.With);
                ctx.Write(node.Rowid);
            }

            protected override OraRefConstraint CreateObject(SerializerContext ctx)
            {
                // Reads the six children back in write order and casts each one; it calls the
                // filler constructor, so no null check runs on deserialized children.
                return new OraRefConstraint((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
            }
        }

        #endregion Serialization

        #region Factory

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraRefConstraint, Builder>
        {
            protected override OraRefConstraint CreateErrorNode(ref LocationInfo location)
            {
                return new OraRefConstraint(ref location);
            }

            protected override OraRefConstraint CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraRefConstraint(text);
            }

            public override Builder CreateBuilder(OraRefConstraint node)
            {
                return new Builder(node);
            }
        }

        #endregion Factory

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraRefConstraint>
        {
            private Member<SqlName> identifier;

            public Builder(OraRefConstraint origin = default(OraRefConstraint)) : base(origin)
            {
                // Seeds identifier from origin so that an unchanged builder rebuilds the same
                // Identifier.
                if (origin != null)
                {
                    this.identifier.Value = origin.Identifier;
                }
            }

            public override int TypeId
            { get { return OraConstants.RefConstraint; } }

            public SqlName Identifier
            {
                get { return this.identifier.Value; }
                // A null value throws before SetValue runs, so the stored member is left as it
                // was.
                set { this.identifier.SetValue(value ?? throw new System.ArgumentNullException("value", "Identifier value can't be null."), this); }
            }

            public TBuilder GetIdentifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.identifier);
            }

            public void SetIdentifierBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.identifier.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetIdentifierSlot()
            {
                // The ref-returning lambda gives the proxy direct access to this builder's
                // identifier field for reading and writing.
                return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.identifier);
            }

            protected override OraRefConstraint BuildImpl()
            {
                // With an origin, copies it and keeps its other five children; a null identifier
                // value leaves the origin's Identifier in place.
                if (base.Origin != null)
                {
                    return base.Origin.Copy(
                        this.identifier.GetValue(), base.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, the node is emitted from Identifier and the collected
                    // Comments, and any ArgumentNullException is rethrown as the exception
                    // GetMissingMemberException builds.
                    return OraEmit.Instance.RefConstraint(identifier.GetValue(), base.Comments);
                }

                catch (System.ArgumentNullException ex)
                {
                    throw base.GetMissingMemberException(ex);
                }
            }
        }

        #endregion Builder
    }
}
