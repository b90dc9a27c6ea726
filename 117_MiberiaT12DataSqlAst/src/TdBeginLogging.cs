/*
 * Represents one parsed BEGIN LOGGING statement as an immutable syntax-tree node that extends the
 * shared logging base with a leading BEGIN keyword, an optional logging frequency and a required
 * operations list. Parsed nodes are built through the internal constructors, which check the
 * required members; error nodes are built through the text- or location-only constructors.
 * Children are exposed in one fixed order, used alike by slot access, serialization, copying and
 * replacement, so a change to the member order must be made in all of them together. The nested
 * Builder edits a node, or builds a new one, and its BuildImpl goes either through Copy or through
 * the shared emitter.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using Miberia.Assessment.AssessmentMode.Attributes;
using ZenletiaType = Miberia.T12Data.Sql.Ast.TdConstants;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Full <see href="http://www.info.teradata.com/htmlpubs/DB_TTU_16_00/index.html#page/SQL_Reference/B035_1184_160K/ch28.17.4.02.html#ww1089399" >Begin Logging syntax</see>.
    /// </summary>
    /// <example><code>
    /// BEGIN LOGGING WITH TEXT ON
    ///     Sequence
    ///     FOR CONSTRAINT
    ///     SELECT, INSERT, DELETE COUNT, UPDATE ACTIVITY
    ///     BY user1
    ///     ON OBJECTS ACCESS INTO log1</code>
    /// </example>
    [ExcludeFromCodeCoverage]
    [GrammarElement("BEGIN LOGGING", true)]
    [Category("DDL")]
    public class TdBeginLogging : TdLoggingBase
    {
        public const string NodeName = "BeginLogging";

        /// <summary>
        /// Begin is the node's first element; the attributes on the next two fields place
        /// LoggingFrecuency after On and Operations after the for-constraint clause.
        /// </summary>
        [First]
        public readonly SqlKeyword Begin;
        [After("On")]
        public readonly Option<TdLoggingFrecuency> LoggingFrecuency;
        [After("ForConstraint")]
        public readonly TdOperations Operations;

        /// <summary>
        /// Calls MemberValidation inside the argument list so that the check runs before the
        /// chained constructor does. The ternary always yields begin, because MemberValidation
        /// either returns true or throws.
        /// </summary>
        internal TdBeginLogging(SqlKeyword begin, TdKeyword logging, Option<TdKeyword> denials, Option<SqlKeyword> with, Option<SqlKeyword> text, SqlKeyword on, Option<TdLoggingFrecuency> loggingFrecuency, Option<TdForConstraint> forConstraint
            , TdOperations operations, Option<TdByUsers> byUsers, Option<TdOnLogAccessObjects> objectsLogAccess)
            : this(MemberValidation(begin, logging, on, operations) ? begin : default, logging, denials, with, text, on, loggingFrecuency, forConstraint, operations, byUsers, objectsLogAccess, default)
        {
        }

        /// <summary>
        /// Checks the four required members in the order Begin, Logging, On, Operations and reports
        /// only the first null one. For example, if both on and operations are null, the exception
        /// names On.
        /// </summary>
        static bool MemberValidation(SqlKeyword begin, TdKeyword logging, SqlKeyword on, TdOperations operations)
        {
            var message = begin is null ? nameof(Begin)
                : logging is null ? nameof(Logging)
                : on is null ? nameof(On)
                : operations is null ? nameof(Operations)
                : default;
            if (!(message is null))
            {
                throw new ArgumentNullException(message, $"{nameof(TdBeginLogging)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The trailing int only gives this constructor a signature distinct from the internal one
        /// above, and it performs no null check. The serializer calls it with a default filler, so
        /// deserialized nodes are not validated here.
        /// </summary>
        protected TdBeginLogging(SqlKeyword begin, TdKeyword logging, Option<TdKeyword> denials, Option<SqlKeyword> with, Option<SqlKeyword> text, SqlKeyword on, Option<TdLoggingFrecuency> loggingFrecuency, Option<TdForConstraint> forConstraint
            , TdOperations operations, Option<TdByUsers> byUsers, Option<TdOnLogAccessObjects> objectsLogAccess, int __filler)
            : base(logging, denials, with, text, on, forConstraint, byUsers, objectsLogAccess, default)
        {
            this.Begin = begin;
            this.LoggingFrecuency = loggingFrecuency;
            this.Operations = operations;
        }

        /// <summary>
        /// Same validation as the first internal constructor, but the source location is passed on
        /// by reference to the base.
        /// </summary>
        internal TdBeginLogging(SqlKeyword begin, TdKeyword logging, Option<TdKeyword> denials, Option<SqlKeyword> with, Option<SqlKeyword> text, SqlKeyword on, Option<TdLoggingFrecuency> loggingFrecuency, Option<TdForConstraint> forConstraint
            , TdOperations operations, Option<TdByUsers> byUsers, Option<TdOnLogAccessObjects> objectsLogAccess, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(begin, logging, on, operations) ? begin : default, logging, denials, with, text, on, loggingFrecuency, forConstraint, operations, byUsers, objectsLogAccess)
        {
        }

        protected TdBeginLogging(ref LocationInfo locationInfo, SqlKeyword begin, TdKeyword logging, Option<TdKeyword> denials, Option<SqlKeyword> with, Option<SqlKeyword> text, SqlKeyword on, Option<TdLoggingFrecuency> loggingFrecuency, Option<TdForConstraint> forConstraint
            , TdOperations operations, Option<TdByUsers> byUsers, Option<TdOnLogAccessObjects> objectsLogAccess)
            : base(ref locationInfo, logging, denials, with, text, on, forConstraint, byUsers, objectsLogAccess)
        {
            this.Begin = begin;
            this.LoggingFrecuency = loggingFrecuency;
            this.Operations = operations;
        }

        /// <summary>
        /// Builds an empty node from a location alone, with the isError flag forwarded to the base;
        /// the members of this class keep their default values.
        /// </summary>
        protected TdBeginLogging(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-node constructor that keeps the raw atom sequence instead of structured members;
        /// the node factory uses it.
        /// </summary>
        protected internal TdBeginLogging(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Always marks the node as an error, passing true as the base's error flag; the factory
        /// uses it for error nodes that have only a location.
        /// </summary>
        protected internal TdBeginLogging(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        protected TdBeginLogging(PlainAtom node) : base(node)
        {
        }

        protected override int AstType => ZenletiaType.BeginLogging;

        /// <summary>
        /// Maps a child index to a member in source order, 0 through 10, matching SlotCount.
        /// Required members are filled directly, while optional members fill the slot through their
        /// Option, so the absent case is left to Option.Fill.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Begin);
                case 1: return slot.Fill(this.Logging);
                case 2: return this.Denials.Fill(ref slot);
                case 3: return this.With.Fill(ref slot);
                case 4: return this.Text.Fill(ref slot);
                case 5: return slot.Fill(this.On);
                case 6: return this.LoggingFrecuency.Fill(ref slot);
                case 7: return this.ForConstraint.Fill(ref slot);
                case 8: return slot.Fill(this.Operations);
                case 9: return this.ByUsers.Fill(ref slot);
                case 10: return this.ObjectsLogAccess.Fill(ref slot);
                // Any index outside 0 to 10 is rejected, so callers must stay below SlotCount.
                default: throw new ArgumentException("Index out of bounds");        
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        protected override int SlotCount => 11;

        /// <summary>
        /// Created on first access through Factory and then reused.
        /// </summary>
        static NodeFactory factory;
        public static Factory<TdBeginLogging, Builder> Factory => factory ??= new NodeFactory();
        class NodeFactory : Factory<TdBeginLogging, Builder>
        {
            /// <summary>
            /// Error nodes produced through the factory use the location-only constructor, which
            /// always flags the node as an error.
            /// </summary>
            protected override TdBeginLogging CreateErrorNode(ref LocationInfo location)
                => new TdBeginLogging(ref location);

            protected override TdBeginLogging CreateErrorNode(Sequence<PlainAtom> text)
                => new TdBeginLogging(text);

            public override Builder CreateBuilder(TdBeginLogging node) => new Builder(node);
        }

        /// <summary>
        /// Identifies this node type in serialized data, so it must stay stable for data written
        /// earlier to be read back.
        /// </summary>
        const long uniqueKey = 0x08DF2ACB08C56781;
        /// <summary>
        /// Exported as an ISerializerDelegate so that composition-based discovery can find it.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdBeginLogging>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the children in the same order as GetSlot. CreateObject must read them back
            /// in exactly this order, because each read consumes the next value in the stream.
            /// </summary>
            protected override void WriteChildren(TdBeginLogging node, SerializerContext ctx)
            {
                ctx.Write(node.Begin);
                ctx.Write(node.Logging);
                node.Denials.Serialize(ctx);
                node.With.Serialize(ctx);
                node.Text.Serialize(ctx);
                ctx.Write(node.On);
                node.LoggingFrecuency.Serialize(ctx);
                node.ForConstraint.Serialize(ctx);
                ctx.Write(node.Operations);
                node.ByUsers.Serialize(ctx);
                node.ObjectsLogAccess.Serialize(ctx);
            }
            /// <summary>
            /// Reads each member back in write order and calls the unvalidated constructor, passing
            /// default as the filler argument.
            /// </summary>
            protected override TdBeginLogging CreateObject(SerializerContext ctx)
                => new TdBeginLogging((SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), Option<TdKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), Option<TdLoggingFrecuency>.Read(ctx), Option<TdForConstraint>.Read(ctx), (TdOperations)ctx.Read(), Option<TdByUsers>.Read(ctx), Option<TdOnLogAccessObjects>.Read(ctx), default);
        }

        [ExcludeFromCodeCoverage]
        new public class Builder: CompoundBuilder<TdBeginLogging>
        {
            /// <summary>
            /// A null value in these three flags means "not set" here. In a Copy it means "keep the
            /// origin's keyword", and in a fresh build it is forwarded to the emitter as null.
            /// </summary>
            private bool? denials;
            private bool? with;
            private bool? text;
            private BaseBuilder.Member<TdLoggingFrecuency> loggingFrecuency;
            private BaseBuilder.Member<TdForConstraint> forConstraint;
            private BaseBuilder.Member<TdOperations> operations;
            private BaseBuilder.Member<TdByUsers> byUsers;
            private BaseBuilder.Member<TdOnLogAccessObjects> objectsLogAccess;

            /// <summary>
            /// Seeds the builder from an existing node. An optional keyword that is present sets
            /// its flag to true, and an absent one leaves the flag null rather than false.
            /// </summary>
            public Builder(TdBeginLogging origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Denials.HasValue)
                    {
                        this.denials = origin.Denials.HasValue;
                    }
                    if (origin.With.HasValue)
                    {
                        this.with = origin.With.HasValue;
                    }
                    if (origin.Text.HasValue)
                    {
                        this.text = origin.Text.HasValue;
                    }
                    if (origin.LoggingFrecuency.HasValue)
                    {
                        this.loggingFrecuency.Value = origin.LoggingFrecuency.Value;
                    }
                    if (origin.ForConstraint.HasValue)
                    {
                        this.forConstraint.Value = origin.ForConstraint.Value;
                    }
                    // Operations is required, so it is copied without a presence check.
                    this.operations.Value = origin.Operations;
                    if (origin.ByUsers.HasValue)
                    {
                        this.byUsers.Value = origin.ByUsers.Value;
                    }
                    if (origin.ObjectsLogAccess.HasValue)
                    {
                        this.objectsLogAccess.Value = origin.ObjectsLogAccess.Value;
                    }
                }
            }

            public override int TypeId => ZenletiaType.BeginLogging;

            /// <summary>
            /// Setting a flag marks the builder as modified; false asks Copy to drop the keyword,
            /// and true asks it to insert the keyword.
            /// </summary>
            public bool? Denials { get => this.denials; set { this.denials = value; SetModified(); } }

            public bool? With { get => this.with; set { this.with = value; SetModified(); } }

            public bool? Text { get => this.text; set { this.text = value; SetModified(); } }

            public TdLoggingFrecuency LoggingFrecuency
            {
                get => this.loggingFrecuency.Value;
                set => this.loggingFrecuency.SetValue(value, this);
            }

            /// <summary>
            /// Returns a nested builder for the frequency clause, made by the given factory. If a
            /// nested builder exists, BuildImpl builds it and uses its result in place of the
            /// stored value.
            /// </summary>
            public TBuilder GetLoggingFrecuencyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode :TdLoggingFrecuency
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref loggingFrecuency);

            /// <summary>
            /// Attaches an existing builder for this member; BuildImpl gives it precedence over a
            /// directly set value.
            /// </summary>
            public void SetLoggingFrecuencyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdLoggingFrecuency
                => this.loggingFrecuency.SetBuilder(builder, this);

            /// <summary>
            /// Gives a proxy to the frequency member, reached by reference through the given
            /// accessor.
            /// </summary>
            public MemberProxy<TdLoggingFrecuency> GetLoggingFrecuencySlot() => CreateMemberProxy(this, builder => ref builder.loggingFrecuency);

            public TdForConstraint ForConstraint
            {
                get => this.forConstraint.Value;
                set => this.forConstraint.SetValue(value, this);
            }

            public TBuilder GetForConstraintBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode :TdForConstraint
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref forConstraint);

            public void SetForConstraintBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdForConstraint
                => this.forConstraint.SetBuilder(builder, this);

            public MemberProxy<TdForConstraint> GetForConstraintSlot() => CreateMemberProxy(this, builder => ref builder.forConstraint);

            public TdOperations Operations
            {
                get => this.operations.Value;
                // Rejects null at assignment, because the node requires an operations list.
                set => this.operations.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Operations)} value can't be null."), this);
            }

            public TBuilder GetOperationsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode :TdOperations
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref operations);

            public void SetOperationsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdOperations
                => this.operations.SetBuilder(builder, this);

            public MemberProxy<TdOperations> GetOperationsSlot() => CreateMemberProxy(this, builder => ref builder.operations);

            public TdByUsers ByUsers
            {
                get => this.byUsers.Value;
                set => this.byUsers.SetValue(value, this);
            }

            public TBuilder GetByUsersBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode :TdByUsers
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref byUsers);

            /// <summary>
            /// Shortcut that uses the standard TdByUsers factory and builder types.
            /// </summary>
            public TdByUsers.Builder GetByUsersBuilder() => GetByUsersBuilder<TdByUsers, TdByUsers.Builder>(TdByUsers.Factory);

            public void SetByUsersBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdByUsers
                => this.byUsers.SetBuilder(builder, this);

            public MemberProxy<TdByUsers> GetByUsersSlot() => CreateMemberProxy(this, builder => ref builder.byUsers);

            public TdOnLogAccessObjects ObjectsLogAccess
            {
                get => this.objectsLogAccess.Value;
                set => this.objectsLogAccess.SetValue(value, this);
            }

            public TBuilder GetObjectsLogAccessBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode :TdOnLogAccessObjects
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref objectsLogAccess);

            /// <summary>
            /// Shortcut that uses the standard TdOnLogAccessObjects factory and builder types.
            /// </summary>
            public TdOnLogAccessObjects.Builder GetObjectsLogAccessBuilder() => GetObjectsLogAccessBuilder<TdOnLogAccessObjects, TdOnLogAccessObjects.Builder>(TdOnLogAccessObjects.Factory);

            public void SetObjectsLogAccessBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdOnLogAccessObjects
                => this.objectsLogAccess.SetBuilder(builder, this);

            public MemberProxy<TdOnLogAccessObjects> GetObjectsLogAccessSlot() => CreateMemberProxy(this, builder => ref builder.objectsLogAccess);

            /// <summary>
            /// Builds the node. For each member, the output of a nested builder, when one exists,
            /// takes precedence over the stored value.
            /// </summary>
            protected override TdBeginLogging BuildImpl()
            {
                // When editing an origin, every optional member is wrapped with Option.New, so
                // each nullable passed to Copy has a value. The builder's current state, first
                // seeded from the origin, therefore replaces the origin's members instead of
                // falling back to them.
                if (Origin != null)
                    return Origin.Copy(denials: denials, with: with, text: text, loggingFrecuency: Option.New(loggingFrecuency.Builder?.Build() ?? loggingFrecuency.Value), forConstraint: Option.New(forConstraint.Builder?.Build() ?? forConstraint.Value), operations: operations.GetValue(), byUsers: Option.New(byUsers.Builder?.Build() ?? byUsers.Value), objectsLogAccess: Option.New(objectsLogAccess.Builder?.Build() ?? objectsLogAccess.Value), trackerTokenSource: CopyTrackerToken);
                try
                {
                    // With no origin, the node is created through the emitter together with the
                    // builder's comments. Begin, Logging and On are not supplied here.
                    return TdEmit.Instance.BeginLogging(denials: denials, with: with, text: text, operations: operations.GetValue(), loggingFrecuency: loggingFrecuency.Builder?.Build() ?? loggingFrecuency.Value, forConstraint: forConstraint.Builder?.Build() ?? forConstraint.Value, byUsers: byUsers.Builder?.Build() ?? byUsers.Value, objectsLogAccess: objectsLogAccess.Builder?.Build() ?? objectsLogAccess.Value, comments: Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // Turns the emitter's null-argument error into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(e);
                }
            }

        }

        /// <summary>
        /// Lets base-class copy requests go through Copy. LoggingFrecuency and Operations are not
        /// passed, so they stay as they are.
        /// </summary>
        protected override TdLoggingBase CopyLoggingBase(bool? denials = default, bool? with = default, bool? text = default
            , Option<TdForConstraint>? forConstraint = default, Option<TdByUsers>? byUsers = default
            , Option<TdOnLogAccessObjects>? objectsLogAccess = default, ICopyTrackerTokenSource trackerTokenSource = null)
            => this.Copy(denials: denials, with: with, text: text, forConstraint: forConstraint, byUsers: byUsers, objectsLogAccess: objectsLogAccess, trackerTokenSource: trackerTokenSource);

        /// <summary>
        /// A null argument keeps the current member. For the bool? flags, true sets the keyword and
        /// false removes it; for the Option? arguments, a value replaces the member, and an empty
        /// option clears it. Begin, Logging and On are always taken from this node.
        /// </summary>
        public TdBeginLogging Copy(bool? denials = default, bool? with = default, bool? text = default
            , Option<TdLoggingFrecuency>? loggingFrecuency = default, Option<TdForConstraint>? forConstraint = default
            , TdOperations operations = default, Option<TdByUsers>? byUsers = default, Option<TdOnLogAccessObjects>? objectsLogAccess = default
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Example: calling Copy(denials: false) on a node that has DENIALS empties that
            // member, while the WITH and TEXT members and all other members carry over unchanged.
            TdBeginLogging result_ = TdEmit.Instance.CreateBeginLogging(this.Begin, this.Logging, denials.HasValue ? denials.Value ? Keyword.Denials : Zenletia.Common.AST.Option.Empty : this.Denials, with.HasValue ? with.Value ? Miberia.AnsiSql.AST.Keyword.With : Zenletia.Common.AST.Option.Empty : this.With, text.HasValue ? text.Value ? Miberia.AnsiSql.AST.Keyword.Text : Zenletia.Common.AST.Option.Empty : this.Text, this.On, loggingFrecuency.HasValue ? loggingFrecuency.Value : LoggingFrecuency, forConstraint.HasValue ? forConstraint.Value : ForConstraint, operations ?? Operations, byUsers.HasValue ? byUsers.Value : ByUsers, objectsLogAccess.HasValue ? objectsLogAccess.Value : ObjectsLogAccess);
            // Records the copy against the given tracker token source before it is returned.
            this.TrackCopy(result_, trackerTokenSource);
            return result_;
        }
        /// <summary>
        /// Applies the replacer context to every child in slot order, then builds a new node from
        /// the results through the emitter.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx) => TdEmit.Instance.CreateBeginLogging(ctx.Apply(Begin), ctx.Apply(Logging), ctx.Apply(Denials), ctx.Apply(With), ctx.Apply(Text), ctx.Apply(On), ctx.Apply(LoggingFrecuency), ctx.Apply(ForConstraint), ctx.Apply(Operations), ctx.Apply(ByUsers), ctx.Apply(ObjectsLogAccess));
    }
}
