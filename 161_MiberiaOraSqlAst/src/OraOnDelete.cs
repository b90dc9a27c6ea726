/*
 * Defines the syntax-tree node for a delete rule made of the On keyword, the Delete keyword, and
 * then either a single keyword or a set-null part. Callers can create the node through validating
 * constructors, through a Builder, through copying or replacement, or by reading it back through
 * the nested Serializer. Every path that creates a node goes through OraEmit, except error nodes
 * and deserialization, which call constructors directly. Tree walkers see the three members
 * through GetSlot and SlotCount. The Serializer must write members in the same order that
 * CreateObject reads them.
 */
namespace Miberia.Ora.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    #region Node class

    [ExcludeFromCodeCoverage]
    public class OraOnDelete:OraCompound
    {
        #region Members
        /// <summary>
        /// The leading keyword; it sits in slot 0 and is written first when the node is serialized.
        /// </summary>
        public readonly SqlKeyword On;
        public readonly SqlKeyword Delete;
        /// <summary>
        /// Holds one of two alternatives; MemberValidation treats a choice whose Value is null as
        /// missing.
        /// </summary>
        public readonly Choice<SqlKeyword,OraSetNull> CascadeOrSetNull;
        #endregion

        #region Name

        public const string NodeName = "OnDelete";

        #endregion

        #region MemberValidation

        [ExcludeFromCodeCoverage]
        internal OraOnDelete(SqlKeyword on,SqlKeyword delete,Choice<SqlKeyword,OraSetNull> cascadeOrSetNull):this(MemberValidation(on,delete,cascadeOrSetNull)?on:null,delete,cascadeOrSetNull,0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword on ,SqlKeyword delete,Choice<SqlKeyword,OraSetNull> cascadeOrSetNull)
        {
            // Checks members in order and reports only the first null one, for example a null
            // delete with a null choice reports "Delete".
            var paramName = on==null?"On":delete == null ? "Delete":cascadeOrSetNull.Value == null ? "CascadeOrSetNull": null;
            if(paramName != null)
            {
                throw new System.ArgumentNullException(paramName, "OraOnDelete must not contain null members.");
            }
            return true;
        }
        #endregion

        #region Protected Constructors

        [ExcludeFromCodeCoverage]
        protected OraOnDelete(SqlKeyword on ,SqlKeyword delete,Choice<SqlKeyword,OraSetNull> cascadeOrSetNull , int __filler):base(0)
        {
            this.On = on;
            this.Delete = delete;
            this.CascadeOrSetNull = cascadeOrSetNull;
        }

        [ExcludeFromCodeCoverage]
        internal OraOnDelete(SqlKeyword on ,SqlKeyword delete,Choice<SqlKeyword,OraSetNull> cascadeOrSetNull,ref LocationInfo locationInfo):this(ref locationInfo,MemberValidation(on,delete,cascadeOrSetNull)?on:null,delete,cascadeOrSetNull)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraOnDelete(ref LocationInfo locationInfo, SqlKeyword on ,SqlKeyword delete,Choice<SqlKeyword,OraSetNull> cascadeOrSetNull):base(ref locationInfo,false)
        {
            this.On = on;
            this.Delete = delete;
            this.CascadeOrSetNull = cascadeOrSetNull;
        }

        [ExcludeFromCodeCoverage]
        protected OraOnDelete(ref LocationInfo locationInfo, bool isError ) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraOnDelete(Sequence<PlainAtom> text):base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraOnDelete(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraOnDelete(PlainAtom node) : base(node)
        {
        }
        #endregion

        #region Protected Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.OnDelete; }
        }
        #endregion

        #region GetSlot

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index,ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.On);

                case 1:
                    return slot.Fill(this.Delete);

                case 2:
                    // The choice fills the slot itself, so the slot gets whichever alternative it
                    // holds.
                    return this.CascadeOrSetNull.Fill(ref slot);

                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        #endregion

        #region SlotCount

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }
        #endregion

        #region Factory

        [ExcludeFromCodeCoverage]
        public static Factory<OraOnDelete,Builder> Factory 
        {
            // The factory is created on first access and then reused from the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion

        #region Copy

        [ExcludeFromCodeCoverage]
        public OraOnDelete Copy(Choice<SqlKeyword,OraSetNull> cascadeOrSetNull = default(Choice<SqlKeyword,OraSetNull>),ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A default Choice has the default Kind, which here means "not given", so the current
            // choice is kept; On and Delete always come from this node.
            var result = OraEmit.Instance.CreateOnDelete(this.On,this.Delete,cascadeOrSetNull.Kind == default(ChoiceKind) ? this.CascadeOrSetNull : cascadeOrSetNull);
            // Records result as a copy of this node through the optional token source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member goes through ctx before a new node is emitted; the original node is not
            // changed.
            return OraEmit.Instance.CreateOnDelete(ctx.Apply(this.On), ctx.Apply(this.Delete), ctx.Apply(this.CascadeOrSetNull));
        }
        #region private fields and Node Factory class

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraOnDelete, Builder>
        {
            protected override OraOnDelete CreateErrorNode(ref LocationInfo location)
            {
                return new OraOnDelete(ref location);
            }

            protected override OraOnDelete CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraOnDelete(text);
            }

            public override Builder CreateBuilder(OraOnDelete node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof (ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraOnDelete>
        {
            /// <summary>
            /// Fixed key that the serializer framework reads to identify this delegate; changing it
            /// would stop earlier serialized data from matching.
            /// </summary>
            private const long uniqueKey = 639276723778384896;
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OraOnDelete node,SerializerContext ctx)
            {
                ctx.Write(node.On);
                ctx.Write(node.Delete);
                node.CascadeOrSetNull.Serialize(ctx);
            }

            protected override OraOnDelete CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the reads match the write order On,
                // Delete, choice; the filler constructor skips null validation.
                return new OraOnDelete((SqlKeyword) ctx.Read(),(SqlKeyword) ctx.Read(),Choice<SqlKeyword,OraSetNull>.Read(ctx),0);
            }
        }
        #endregion

        #region Builder class

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraOnDelete>
        {
                /// <summary>
                /// Starts as the origin's choice, or as default when there is no origin.
                /// </summary>
                private Choice<SqlKeyword,OraSetNull> cascadeOrSetNull;
                private ChoiceBuilder<SqlKeyword,OraSetNull> cascadeOrSetNullBuilder;
                public Builder(OraOnDelete origin = null) : base(origin)
                {
                    if (origin != null)
                    {
                        this.cascadeOrSetNull = origin.CascadeOrSetNull;
                    }
                }
                public override int TypeId
                {
                    get { return OraConstants.OnDelete; }
                }
                public ChoiceBuilder<SqlKeyword,OraSetNull> CascadeOrSetNullBuilder
                {
                    // The choice builder is created lazily from the current choice and cached
                    // until CascadeOrSetNull is set again.
                    get { return this.cascadeOrSetNullBuilder ?? (this.cascadeOrSetNullBuilder = this.CreateChoiceBuilder(cascadeOrSetNull)); }
                }
                public Choice<SqlKeyword,OraSetNull> CascadeOrSetNull
                {
                    get { return this.cascadeOrSetNull; }
                    set
                    {
                        // A null Value is rejected only when there is no origin.
                        if (Origin == null && value.Value == null)
                        {
                            throw new System.ArgumentNullException(nameof(value), "CascadeOrSetNull value can't be null.");
                        }
                        this.cascadeOrSetNull = value;
                        this.SetModified();
                        // Throws away any pending choice builder, so edits made through it are
                        // lost and later reads rebuild from the new value.
                        this.cascadeOrSetNullBuilder = null;
                    }
                }

                protected override OraOnDelete BuildImpl()
                {
                    if (Origin != null)
                    {
                        var origin = Origin;
                        Choice<SqlKeyword,OraSetNull> cascadeOrSetNull;
                        if (this.cascadeOrSetNullBuilder != null)
                        {
                            // A built choice builder wins over the field and is stored back, so
                            // later builds see the same value.
                            cascadeOrSetNull = this.cascadeOrSetNull = this.cascadeOrSetNullBuilder.Build();
                        }
                        else
                        {
                            cascadeOrSetNull = this.cascadeOrSetNull;
                        }
                        // With an origin, the new node keeps the origin's On and Delete keywords
                        // and changes only the choice.
                        return origin.Copy(cascadeOrSetNull,this.CopyTrackerToken);
                    }
                    try
                    {
                        var emit = OraEmit.Instance;
                        Choice<SqlKeyword,OraSetNull> cascadeOrSetNull;
                        if (this.cascadeOrSetNullBuilder != null)
                        {
                            cascadeOrSetNull = this.cascadeOrSetNull = this.cascadeOrSetNullBuilder.Build();
                        }
                        else
                        {
                            cascadeOrSetNull = this.cascadeOrSetNull;
                        }
                        // Without an origin, emit gets only the choice and the comments.
                        return emit.OnDelete(cascadeOrSetNull,this.Comments);
                    }
                    catch (System.ArgumentNullException exception)
                    {
                        // Turns a null-member failure into the builder's missing-member exception.
                        throw this.GetMissingMemberException(exception);
                    }
                }
        }
        #endregion

        #endregion
    }
}
