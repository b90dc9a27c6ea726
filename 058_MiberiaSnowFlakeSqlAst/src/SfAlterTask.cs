/*
 * Models an ALTER TASK statement as an immutable syntax node holding the ALTER and TASK keywords,
 * an optional if-exists clause, the task name and the alter action, with all but Task kept in the
 * SfAlterStatement base. Internal constructors null-check members before chaining to protected
 * ones, while error constructors make placeholder nodes from a location or raw text. GetSlot, the
 * Serializer and Replace all walk the children in one order: Alter, Task, IfExists, Name,
 * AlterAction. Builder gathers child values and either copies an origin node or creates a fresh
 * one through SfEmit.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    using System;
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    using ICompound = Zenletia.Common.AST.ICompound;


    public class SfAlterTask
        : SfAlterStatement
    {
        /// <summary>
        /// Kept on this class rather than in the base; slot 1 and the serializer both place it
        /// directly after Alter, as the After attribute states.
        /// </summary>
        [After("Alter")]
        public readonly SfKeyword Task;


        public const string NodeName = "AlterTask";


        /// <summary>
        /// Created by the Factory property on first access and reused for every later access.
        /// </summary>
        private static NodeFactory factory;


        /// <summary>
        /// Returned as Serializer.Key, so it must stay distinct from other node types' keys and
        /// unchanged between writing and reading data.
        /// </summary>
        private const long uniqueKey = 639299021125730705L;


        /// <summary>
        /// Validation runs inside the constructor-initializer argument because no statement can run
        /// before the chained call; MemberValidation either throws or returns true, so alter passes
        /// through unchanged. The trailing 0 selects the protected overload, whose signature would
        /// otherwise clash with this one. IfExists is an Option and is not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfAlterTask(
            SqlKeyword alter,
            SfKeyword task,
            Option<SqlIfNotExists> ifExists,
            SqlName name,
            ISfAlterAction alterAction)
            : this(
                MemberValidation( alter, task, name, alterAction ) ? alter : null,
                task,
                ifExists,
                name,
                alterAction,
                0)
        {
        }


        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword alter,
            SfKeyword task,
            SqlName name,
            ISfAlterAction alterAction)
        {
            // The nested conditional reports only the first null member, checked in the order
            // Alter, Task, Name, AlterAction; for example, with both task and name null the
            // exception names "Task".
            string parameterName =
                alter is null ?
                "Alter" :
                task is null ?
                "Task" :
                name is null ? "Name" :
                alterAction is null ? "AlterAction" : null;
            if (parameterName is object)
            {
                throw new ArgumentNullException(
                    parameterName,
                    "SfAlterTask must not contain null members.");
            }

            return true;
        }


        /// <summary>
        /// Performs no null checks, so callers that reach it directly, such as
        /// Serializer.CreateObject, get no validation of their members. The __filler value is
        /// ignored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfAlterTask(
            SqlKeyword alter,
            SfKeyword task,
            Option<SqlIfNotExists> ifExists,
            SqlName name,
            ISfAlterAction alterAction,
            int __filler)
            : base(
                alter,
                ifExists,
                name,
                alterAction,
                0)
        {
            this.Task = task;
        }


        /// <summary>
        /// Uses the same validation trick as the filler-free overload, but passes the source
        /// location by reference to the location-aware protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfAlterTask(
            SqlKeyword alter,
            SfKeyword task,
            Option<SqlIfNotExists> ifExists,
            SqlName name,
            ISfAlterAction alterAction,
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation( alter, task, name, alterAction ) ? alter : null,
                task,
                ifExists,
                name,
                alterAction)
        {
        }


        [ExcludeFromCodeCoverage]
        protected SfAlterTask(
            ref LocationInfo locationInfo,
            SqlKeyword alter,
            SfKeyword task,
            Option<SqlIfNotExists> ifExists,
            SqlName name,
            ISfAlterAction alterAction)
            : base(
                ref locationInfo,
                alter,
                ifExists,
                name,
                alterAction)
        {
            this.Task = task;
        }


        /// <summary>
        /// Passes isError straight to the base, so subclasses can build error or regular nodes
        /// without members; Task stays null here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfAlterTask(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }


        /// <summary>
        /// Error node holding the unparsed text, used by NodeFactory; Task is left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfAlterTask(Sequence<PlainAtom> text)
            : base(text)
        {
        }


        /// <summary>
        /// Error node for a location: the error flag is always true and Task is left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfAlterTask(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }


        [ExcludeFromCodeCoverage]
        protected SfAlterTask(PlainAtom node)
            : base(node)
        {
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SfConstants.AlterTask;
            }
        }


        /// <summary>
        /// The index order must match SlotCount and the Serializer's write order. IfExists fills
        /// the slot through its Option's own Fill rather than slot.Fill. Any index outside 0 to 4
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Alter);
                case 1:
                    return slot.Fill(this.Task);
                case 2:
                    return this.IfExists.Fill(ref slot);
                case 3:
                    return slot.Fill(this.Name);
                case 4:
                    return slot.Fill(this.AlterAction);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }


        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 5;
            }
        }


        /// <summary>
        /// The ??= assignment creates the NodeFactory on first read and returns the cached one
        /// afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SfAlterTask, Builder> Factory
        {
            get
            {
                return factory ??= new NodeFactory();
            }
        }


        /// <summary>
        /// Lets base-class copy logic return this concrete type; the arguments are forwarded
        /// unchanged, so nulls keep the current values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SfAlterStatement CopyAlterStatement(
            Option<SqlIfNotExists>? ifExists,
            SqlName name,
            ISfAlterAction alterAction,
            ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(ifExists, name, alterAction, trackerTokenSource);
        }


        /// <summary>
        /// A null argument keeps the current child, while Alter and Task are always reused from
        /// this node and cannot be replaced here. IfExists is a nullable Option so that null means
        /// keep, whereas a supplied empty Option replaces the clause with none. For example,
        /// Copy(name: other) yields a node with the same keywords, if-exists clause and action but
        /// the new name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfAlterTask Copy(
            Option<SqlIfNotExists>? ifExists = null,
                SqlName name = null,
                ISfAlterAction alterAction = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result =
                SfEmit
                    .Instance
                    .CreateAlterTask(
                        this.Alter,
                        this.Task,
                        ifExists ?? this.IfExists,
                        name ?? this.Name,
                        alterAction ?? this.AlterAction);

            // Registers the new node against this one through TrackCopy using the given token
            // source, which may be null.
            this.TrackCopy(result, trackerTokenSource);

            return result;
        }


        /// <summary>
        /// Unlike Copy, every child including both keywords goes through the replacer context, so a
        /// replacement can change any of the five.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateAlterTask(
                ctx.Apply<SqlKeyword>(this.Alter),
                ctx.Apply<SfKeyword>(this.Task),
                ctx.Apply<SqlIfNotExists>(this.IfExists),
                ctx.Apply<SqlName>(this.Name),
                ctx.Apply<ISfAlterAction>(this.AlterAction));
        }


        /// <summary>
        /// Supplies the error nodes the generic Factory needs, for a location or for raw text, and
        /// wraps an existing node in a Builder for editing.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfAlterTask, Builder>
        {
            protected override SfAlterTask CreateErrorNode(
                ref LocationInfo location)
            {
                return new SfAlterTask(ref location);
            }


            protected override SfAlterTask CreateErrorNode(
                Sequence<PlainAtom> text)
            {
                return new SfAlterTask(text);
            }


            public override Builder CreateBuilder(SfAlterTask node)
            {
                return new Builder(node);
            }
        }


        /// <summary>
        /// Exported for composition as a serializer delegate; WriteChildren and CreateObject must
        /// keep the same child order, because reads are positional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfAlterTask>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }


            protected override void WriteChildren(
                SfAlterTask node, 
                Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Alter);
                ctx.Write(node.Task);
                // IfExists is written through its Option, and CreateObject reads it back with
                // Option.Read at the same position.
                node.IfExists.Serialize(ctx);
                ctx.Write(node.Name);
                ctx.Write(node.AlterAction);
            }


            /// <summary>
            /// Reads the five children in the order WriteChildren wrote them and passes default as
            /// the filler, reaching the unchecked protected constructor, so a null child read from
            /// the data is not rejected here.
            /// </summary>
            protected override SfAlterTask CreateObject(
                Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SfAlterTask(
                    (SqlKeyword)ctx.Read(),
                    (SfKeyword)ctx.Read(),
                    Option<SqlIfNotExists>.Read(ctx),
                    (SqlName)ctx.Read(),
                    (ISfAlterAction)ctx.Read(),
                    default);
            }
        }


        /// <summary>
        /// Holds editable values only for IfExists, Name and AlterAction; the Alter and Task
        /// keywords have no member and come either from the origin node or from SfEmit when
        /// building fresh.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfAlterTask>
        {
            private Member<SqlIfNotExists> ifExists;


            private Member<SqlName> name;


            private Member<ISfAlterAction> alterAction;


            public Builder(SfAlterTask origin = null)
                : base(origin)
            {
                // An absent if-exists clause leaves the ifExists member unset, whereas Name and
                // AlterAction are always copied from the origin.
                if (origin is object)
                {
                    if (origin.IfExists.HasValue)
                    {
                        this.ifExists.Value = origin.IfExists.Value;
                    }

                    this.name.Value = origin.Name;
                    this.alterAction.Value = origin.AlterAction;
                }
            }


            public override int TypeId
            {
                get
                {
                    return SfConstants.AlterTask;
                }
            }


            public SqlIfNotExists IfExists
            {
                get
                {
                    return this.ifExists.Value;
                }

                // Unlike the Name and AlterAction setters, this one accepts null, matching the
                // optional clause.
                set
                {
                    this.ifExists.SetValue(value, this);
                }
            }


            /// <summary>
            /// Returns a child builder for the if-exists clause, made through the given factory and
            /// tied to the ifExists member; the Name and AlterAction variants below work the same
            /// way.
            /// </summary>
            public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                where TNode : SqlIfNotExists
            {
                return this.GetBuilder(factory, ref this.ifExists);
            }


            public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlIfNotExists
            {
                this.ifExists.SetBuilder(builder, this);
            }


            /// <summary>
            /// The proxy reaches the ifExists field through a ref-returning lambda, so it acts on
            /// this builder's member rather than a copy.
            /// </summary>
            public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
            {
                return CreateMemberProxy<Builder, SqlIfNotExists>(this, builder => ref builder.ifExists);
            }


            public SqlName Name
            {
                get
                {
                    return this.name.Value;
                }

                // Rejects null with an ArgumentNullException whose parameter is named value.
                set
                {
                    this.name.SetValue(value ?? throw new ArgumentNullException(
                        "value", "Name value can't be null."), this);
                }
            }


            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                where TNode : SqlName
            {
                return this.GetBuilder(factory, ref this.name);
            }


            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.name.SetBuilder(builder, this);
            }


            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.name);
            }


            public ISfAlterAction AlterAction
            {
                get
                {
                    return this.alterAction.Value;
                }

                set
                {
                    this.alterAction.SetValue(value ?? throw new ArgumentNullException(
                        "value", "AlterAction value can't be null."), this);
                }
            }


            public TBuilder GetAlterActionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                where TNode : class, ISfAlterAction
            {
                return this.GetBuilder(factory, ref this.alterAction);
            }


            public void SetAlterActionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, ISfAlterAction
            {
                this.alterAction.SetBuilder(builder, this);
            }


            public MemberProxy<ISfAlterAction> GetAlterActionSlot()
            {
                return CreateMemberProxy<Builder, ISfAlterAction>(this, builder => ref builder.alterAction);
            }


            /// <summary>
            /// With an origin, builds by copying it, so its keywords are kept; a child builder for
            /// IfExists takes precedence over the stored value, and Option.New wraps the result, so
            /// the clause is always set from the builder's state. This path ignores Comments and
            /// does not translate ArgumentNullException.
            /// </summary>
            protected override SfAlterTask BuildImpl()
            {
                if (this.Origin is object)
                {
                    return this.Origin.Copy(
                        Option.New(this.ifExists.Builder?.Build() ?? this.ifExists.Value),
                        this.name.GetValue(),
                        this.alterAction.GetValue(),
                        this.CopyTrackerToken);
                }

                // Without an origin, SfEmit creates the node, and the if-exists value passed may
                // be null; any ArgumentNullException raised while building is converted by
                // GetMissingMemberException and thrown in its place.
                try
                {
                    return
                        SfEmit
                            .Instance
                            .AlterTask(
                                this.name.GetValue(),
                                this.alterAction.GetValue(),
                                this.ifExists.Builder?.Build() ?? this.ifExists.Value,
                                this.Comments);
                }
                catch (ArgumentNullException x)
                {
                    throw this.GetMissingMemberException(x);
                }
            }
        }
    }
}
