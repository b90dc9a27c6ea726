/*
 * Represents the DROP form of an ALTER TABLE action: a DROP keyword followed by a sequence of drop
 * actions. Public creation goes through SparkEmit, which both Copy and Replace call. The internal
 * constructors first run MemberValidation and then chain to protected ones that only assign
 * fields. The serializer, the slot accessors and the builder all walk the same two children in the
 * same order, Drop then DropActions. The builder edits only DropActions, and it either copies an
 * origin node or asks SparkEmit for a new one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    [Category("DDL Content", true, false)]
    public class SparkDropAlterTableAction
    :
        SqlAlterTableAction
    {
        public readonly SqlKeyword Drop;
        
        public readonly Sequence<SparkDropAction> DropActions;
        
        public const string NodeName = "DropAlterTableAction";
        /// <summary>
        /// Each constructor reads this field, which forces this class's static initializer to run;
        /// that initializer reads SparkLanguageServices.InitToken, so that type is initialized
        /// before any node of this kind exists.
        /// </summary>
        static readonly Nil InitToken = SparkLanguageServices.InitToken;
        
        /// <summary>
        /// Validation sits inside the constructor-initializer expression so that it runs before the
        /// chained constructor. It either throws or returns true, so drop passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkDropAlterTableAction(SqlKeyword drop, Sequence<SparkDropAction> dropActions): this(MemberValidation(drop, dropActions) ? drop: default(SqlKeyword), dropActions, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword drop, Sequence<SparkDropAction> dropActions)
        {
            // Drop is checked first, so if both members are null the exception names Drop. For
            // example, a valid keyword with a null sequence throws ArgumentNullException with
            // parameter name DropActions.
            var nullMemberName = drop == null? "Drop": dropActions == null? "DropActions": null;
            if (nullMemberName != null)
                throw new ArgumentNullException(nullMemberName, $"{nameof(SparkDropAlterTableAction)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns without validation; the serializer's CreateObject uses this overload, so values
        /// read from a stream are not null-checked here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkDropAlterTableAction(SqlKeyword drop, Sequence<SparkDropAction> dropActions, int __filler) : base(0)
        {
            _ = InitToken;
            this.Drop = drop;
            this.DropActions = dropActions;
        }
    
        [ExcludeFromCodeCoverage]
        internal SparkDropAlterTableAction(SqlKeyword drop, Sequence<SparkDropAction> dropActions, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(drop, dropActions) ? drop: default(SqlKeyword), dropActions)
        {
        }

        /// <summary>
        /// isError false marks a well-formed node at the given location, while the location-only
        /// overload below passes true for an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkDropAlterTableAction(ref LocationInfo locationInfo, SqlKeyword drop, Sequence<SparkDropAction> dropActions) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Drop = drop;
            this.DropActions = dropActions;
        }

        [ExcludeFromCodeCoverage]
        protected SparkDropAlterTableAction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal SparkDropAlterTableAction(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }
    
        [ExcludeFromCodeCoverage]
        protected internal SparkDropAlterTableAction(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SparkDropAlterTableAction(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SparkConstants.DropAlterTableAction; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is Drop and slot 1 is the sequence; this numbering must stay in step with a
            // SlotCount of 2 and with the serializer's order.
            if (index == 0) return slot.Fill(this.Drop);
            if (index == 1) return this.DropActions.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Supplies error nodes from a location or from raw text, and builders seeded from an
        /// existing node; the Factory property creates one instance lazily.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory1096 : Factory<SparkDropAlterTableAction, Builder>
        {
            protected override SparkDropAlterTableAction CreateErrorNode(ref LocationInfo location) { return new SparkDropAlterTableAction(ref location); }
            protected override SparkDropAlterTableAction CreateErrorNode(Sequence<PlainAtom> text) { return new SparkDropAlterTableAction(text); }
            public override Builder CreateBuilder(SparkDropAlterTableAction node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SparkDropAlterTableAction, Builder> Factory
        {
            get { return factory ??= new Factory1096(); }
        }
        
        private static SparkDropAlterTableAction.Factory1096 factory;

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. Key returns the type's fixed uniqueKey,
        /// and WriteChildren and CreateObject must write and read Drop then DropActions in the same
        /// order.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SparkDropAlterTableAction>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SparkDropAlterTableAction node, SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                Zenletia.Common.AST.SequenceExt.Serialize(node.DropActions, ctx);
            }

            protected override SparkDropAlterTableAction CreateObject(SerializerContext ctx)
            {
                return new SparkDropAlterTableAction(
                    (SqlKeyword) ctx.Read(),
                    Sequence<SparkDropAction>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Drop is always carried over from this node, and a null dropActions keeps the current
        /// sequence. TrackCopy records the result against this node using the optional token
        /// source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SparkDropAlterTableAction Copy(
            Sequence<SparkDropAction> dropActions = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SparkEmit.Instance.CreateDropAlterTableAction(
                this.Drop,
                dropActions ?? this.DropActions);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs each child through the replacer context and rebuilds through the same SparkEmit
            // call that Copy uses.
            return SparkEmit.Instance
                .CreateDropAlterTableAction(
                    ctx.Apply(Drop),
                    ctx.Apply(DropActions));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return SparkLanguageServices.Instance; }
        }

        const long uniqueKey = 638386732321159970L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkDropAlterTableAction>
        {
            /// <summary>
            /// dropActions holds a whole replacement sequence; dropActionsBuilder, once created, is
            /// seeded from it and takes precedence in BuildImpl.
            /// </summary>
            Sequence<SparkDropAction> dropActions;
            SequenceBuilder<SparkDropAction> dropActionsBuilder;

            public Builder(SparkDropAlterTableAction origin = null) : base(origin)
            {
                if (origin == null) return;
                this.dropActions = origin.DropActions;
            }

            public override int TypeId { get { return SparkConstants.DropAlterTableAction; } }

            public SequenceBuilder<SparkDropAction> DropActionsBuilder
            {
                get { return this.dropActionsBuilder ??= this.CreateSequenceBuilder(this.dropActions); }
            }

            public Sequence<SparkDropAction> DropActions
            {
                get { return this.dropActions; }
                // Setting a whole sequence discards any existing sequence builder, so BuildImpl
                // does not let earlier per-item edits override the new value.
                set
                {
                    this.dropActions = value;
                    this.SetModified();
                    this.dropActionsBuilder = null;
                }
            }

            protected override SparkDropAlterTableAction BuildImpl()
            {
                // With an origin, the result is a Copy that keeps the origin's Drop keyword.
                // Without one, SparkEmit builds a new node from the sequence and the builder's
                // comments, and any ArgumentNullException raised there becomes the builder's
                // missing-member exception.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.dropActionsBuilder?.Build() ?? this.dropActions,
                        this.CopyTrackerToken);
                }
                try
                {
                    return SparkEmit.Instance.DropAlterTableAction(
                        this.dropActionsBuilder?.Build() ?? this.dropActions,
                        this.Comments);
                }
                catch (ArgumentNullException missingNode)
                {
                    throw this.GetMissingMemberException(missingNode);
                }
            }
        }
    }
}
