/*
 * Models an ALTER ASSEMBLY statement as a syntax-tree node whose fields are readonly. It has three
 * required children (the ALTER keyword, the ASSEMBLY keyword and the name) and four optional
 * clauses, each wrapped in Option. The internal constructors reject null required children before
 * storing them, while the protected overloads used by the serializer, the error-node factory and
 * subclasses store whatever they get. GetSlot, Replace, WriteChildren and CreateObject all walk
 * the children in the same fixed order, so a change to that order must be made in all four. Copy
 * and the nested Builder produce new nodes through TSqlEmit instead of changing this one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Node for one ALTER ASSEMBLY statement; a clause that is not present is an Option without a
    /// value, never a null field.
    /// </summary>
    public class TSqlAlterAssembly : SqlDataDefinitionLanguage, ITSqlAst
    {
        public readonly SqlKeyword Alter;
        public readonly TSqlKeyword Assembly;
        public readonly SqlName Name;
        /// <summary>
        /// The four clause fields are Option wrappers, so GetSlot, Replace and serialization treat
        /// each as present or absent through the wrapper's own Fill, Apply and Serialize calls.
        /// </summary>
        public readonly Option<TSqlAlterAssemblyFrom> From;
        public readonly Option<TSqlAlterAssemblyWith> With;
        public readonly Option<TSqlAlterAssemblyDropFile> DropFile;
        public readonly Option<TSqlAlterAssemblyAddFile> AddFile;

        /// <summary>
        /// Validating entry point: MemberValidation runs inside the constructor initializer because
        /// only an expression can appear there. It either returns true, so alter passes through
        /// unchanged, or throws before any field is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAlterAssembly(SqlKeyword alter, TSqlKeyword assembly, SqlName name,
            Option<TSqlAlterAssemblyFrom> from, Option<TSqlAlterAssemblyWith> with,
            Option<TSqlAlterAssemblyDropFile> dropFile, Option<TSqlAlterAssemblyAddFile> addFile)
            : this(MemberValidation(alter, assembly, name) ? alter : null, assembly, name,
                from, with, dropFile, addFile, 0)
        {
        }

        /// <summary>
        /// Returns true or throws; it never returns false, which is why the caller's ": null"
        /// branch cannot be taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, TSqlKeyword assembly, SqlName name)
        {
            // Picks the first null required member in the order Alter, Assembly, Name. For
            // example, with alter set but assembly and name both null, the exception names
            // "Assembly".
            var paramName
                = alter == null
                    ? "Alter"
                    : assembly == null
                        ? "Assembly"
                        : name == null
                            ? "Name"
                            : null;

            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "TSqlAlterAssembly must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unvalidated overload: the extra int exists only to give it a different signature from
        /// the validating constructor. The Serializer's CreateObject reaches it by passing 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAlterAssembly(SqlKeyword alter, TSqlKeyword assembly, SqlName name,
            Option<TSqlAlterAssemblyFrom> from, Option<TSqlAlterAssemblyWith> with,
            Option<TSqlAlterAssemblyDropFile> dropFile, Option<TSqlAlterAssemblyAddFile> addFile, int __filler)
            : base(0)
        {
            _ = InitToken;
            Alter = alter;
            Assembly = assembly;
            Name = name;
            From = from;
            With = with;
            DropFile = dropFile;
            AddFile = addFile;
        }

        /// <summary>
        /// Same validation as the first internal constructor, but it also records where the
        /// statement was found in the source text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAlterAssembly(SqlKeyword alter, TSqlKeyword assembly, SqlName name, Option<TSqlAlterAssemblyFrom> from, Option<TSqlAlterAssemblyWith> with, Option<TSqlAlterAssemblyDropFile> dropFile, Option<TSqlAlterAssemblyAddFile> addFile, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(alter, assembly, name) ? alter : null, assembly, name, from, with, dropFile, addFile)
        {
        }

        /// <summary>
        /// Stores the members without checks and passes isError false to the base, marking a normal
        /// node that carries a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAlterAssembly(ref LocationInfo locationInfo, SqlKeyword alter, TSqlKeyword assembly, SqlName name, Option<TSqlAlterAssemblyFrom> from, Option<TSqlAlterAssemblyWith> with, Option<TSqlAlterAssemblyDropFile> dropFile, Option<TSqlAlterAssemblyAddFile> addFile)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Alter = alter;
            Assembly = assembly;
            Name = name;
            From = from;
            With = with;
            DropFile = dropFile;
            AddFile = addFile;
        }

        /// <summary>
        /// Lets a subclass choose whether a location-only node is flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAlterAssembly(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }

        /// <summary>
        /// Error node built from raw text; NodeFactory uses it when it is given a sequence of
        /// atoms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlAlterAssembly(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }

        /// <summary>
        /// Always passes isError true, so every node made here is an error node with no children
        /// set; NodeFactory uses it for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlAlterAssembly(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected TSqlAlterAssembly(PlainAtom node) : base(node) { _ = InitToken; }

        /// <summary>
        /// Type tag shared with Builder.TypeId, so a node and its builder report the same kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.AlterAssembly;

        /// <summary>
        /// Exposes child number index to the tree machinery: 0 to 2 are the required children, 3 to
        /// 6 the optional clauses. The range must stay in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Alter);

                case 1:
                    return slot.Fill(Assembly);

                case 2:
                    return slot.Fill(Name);

                // Optional clauses fill the slot through the Option, which decides what an absent
                // clause puts in it.
                case 3:
                    return From.Fill(ref slot);

                case 4:
                    return With.Fill(ref slot);

                case 5:
                    return DropFile.Fill(ref slot);

                case 6:
                    return AddFile.Fill(ref slot);

                // Any index outside 0 to 6 throws, including a negative one.
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Seven slots, one for each readonly child field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 7;

        /// <summary>
        /// Name under which this node kind is known.
        /// </summary>
        public const string NodeName = "AlterAssembly";

        private static readonly Nil InitToken;

        /// <summary>
        /// Created lazily by Factory on first access and then reused.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlAlterAssembly, Builder> Factory
            => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Gives the generic factory machinery two ways to make error nodes (from a location or
        /// from raw text) and a way to wrap an existing node in a Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlAlterAssembly, Builder>
        {
            protected override TSqlAlterAssembly CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlAlterAssembly(ref location);
            }

            protected override TSqlAlterAssembly CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlAlterAssembly(text);
            }

            public override Builder CreateBuilder(TSqlAlterAssembly node) => new Builder(node);
        }

        /// <summary>
        /// Identifier returned as the Serializer's Key, tying serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639311132972079082L;

        /// <summary>
        /// Name uses null for "keep the current value". Each clause takes a nullable Option: null
        /// keeps the current clause, and any supplied Option, with or without a value, replaces it.
        /// Alter and Assembly always come from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlAlterAssembly Copy(
            SqlName name = null,
            Option<TSqlAlterAssemblyFrom>? from = null,
            Option<TSqlAlterAssemblyWith>? with = null,
            Option<TSqlAlterAssemblyDropFile>? dropFile = null,
            Option<TSqlAlterAssemblyAddFile>? addFile = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Rebuilds through TSqlEmit.CreateAlterAssembly instead of a constructor, so the copy
            // is made the same way as other emitted nodes.
            var result = TSqlEmit.Instance.CreateAlterAssembly(Alter, Assembly, name ?? Name, from.HasValue ? from.Value : From, with.HasValue ? with.Value : With, dropFile.HasValue ? dropFile.Value : DropFile, addFile.HasValue ? addFile.Value : AddFile);
            // Records the new node as a copy of this one, using the caller's token source when one
            // is given.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Runs the replacer over every child in slot order and builds a new node from the results,
        /// so a replacement anywhere below this node produces a new parent.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return
                TSqlEmit.Instance.CreateAlterAssembly(
                    ctx.Apply(Alter),
                    ctx.Apply(Assembly),
                    ctx.Apply(Name),
                    ctx.Apply(From),
                    ctx.Apply(With),
                    ctx.Apply(DropFile),
                    ctx.Apply(AddFile));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        /// <summary>
        /// Copies the shared token from TSqlLanguageServices once per type, before any instance
        /// exists.
        /// </summary>
        static TSqlAlterAssembly()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        /// <summary>Serializer for TSqlAlterAssembly</summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlAlterAssembly>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Write order: the three required children, then From, With, DropFile, AddFile.
            /// CreateObject must read in exactly this order.
            /// </summary>
            protected override void WriteChildren(TSqlAlterAssembly node, SerializerContext ctx)
            {
                ctx.Write(node.Alter);
                ctx.Write(node.Assembly);
                ctx.Write(node.Name);
                node.From.Serialize(ctx);
                node.With.Serialize(ctx);
                node.DropFile.Serialize(ctx);
                node.AddFile.Serialize(ctx);
            }

            /// <summary>
            /// Reads the children back in write order and uses the unvalidated constructor, so a
            /// stream holding a null required child produces a node without throwing.
            /// </summary>
            protected override TSqlAlterAssembly CreateObject(SerializerContext ctx)
            {
                return new TSqlAlterAssembly((SqlKeyword) ctx.Read(), (TSqlKeyword) ctx.Read(), (SqlName) ctx.Read(), Option<TSqlAlterAssemblyFrom>.Read(ctx), Option<TSqlAlterAssemblyWith>.Read(ctx), Option<TSqlAlterAssemblyDropFile>.Read(ctx), Option<TSqlAlterAssemblyAddFile>.Read(ctx), 0);
            }
        }

        /// <summary>Builder for TSqlAlterAssembly</summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlAlterAssembly>
        {
            /// <summary>
            /// When an origin is given, the builder starts from that node's Name and from whichever
            /// clauses the origin actually has. Alter and Assembly are not held here because
            /// BuildImpl takes them from Copy or leaves them to the emitter.
            /// </summary>
            public Builder(TSqlAlterAssembly origin = null) : base(origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                    if (origin.From.HasValue)
                    {
                        from.Value = origin.From.Value;
                    }
                    if (origin.With.HasValue)
                    {
                        with.Value = origin.With.Value;
                    }
                    if (origin.DropFile.HasValue)
                    {
                        dropFile.Value = origin.DropFile.Value;
                    }
                    if (origin.AddFile.HasValue)
                    {
                        addFile.Value = origin.AddFile.Value;
                    }
                }
            }

            public override int TypeId => TSqlConstants.AlterAssembly;

            /// <summary>
            /// Each member can hold either a plain value or a nested builder; BuildImpl prefers the
            /// builder when one is attached.
            /// </summary>
            private Member<SqlName> name;
            public SqlName Name
            {
                get => name.Value;
                // Name is required, so assigning null throws at once instead of failing later in
                // BuildImpl.
                set => name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
            }
            /// <summary>
            /// Gets or creates a nested builder for the name through the given factory, so the name
            /// can be edited in place and built together with this node.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy bound to the name field by reference, so code holding the proxy
            /// reads and writes this builder's member directly.
            /// </summary>
            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy(this, static (Builder builder) => ref builder.name);
            }

            private Member<TSqlAlterAssemblyFrom> from;
            public TSqlAlterAssemblyFrom From
            {
                get => from.Value;
                // Clause setters accept null, which leaves the clause empty.
                set => from.SetValue(value, this);
            }
            public TBuilder GetFromBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlAlterAssemblyFrom where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref from);
            }

            public void SetFromBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlAlterAssemblyFrom
            {
                from.SetBuilder(builder, this);
            }

            public MemberProxy<TSqlAlterAssemblyFrom> GetFromSlot()
            {
                return CreateMemberProxy(this, static (Builder builder) => ref builder.from);
            }

            private Member<TSqlAlterAssemblyWith> with;
            public TSqlAlterAssemblyWith With
            {
                get => with.Value;
                set => with.SetValue(value, this);
            }
            public TBuilder GetWithBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlAlterAssemblyWith where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref with);
            }

            /// <summary>
            /// Convenience overload that uses the With node's own factory and builder type.
            /// </summary>
            public TSqlAlterAssemblyWith.Builder GetWithBuilder()
            {
                return GetWithBuilder<TSqlAlterAssemblyWith, TSqlAlterAssemblyWith.Builder>(TSqlAlterAssemblyWith.Factory);
            }

            public void SetWithBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlAlterAssemblyWith
            {
                with.SetBuilder(builder, this);
            }

            public MemberProxy<TSqlAlterAssemblyWith> GetWithSlot()
            {
                return CreateMemberProxy(this, static (Builder builder) => ref builder.with);
            }

            private Member<TSqlAlterAssemblyDropFile> dropFile;
            public TSqlAlterAssemblyDropFile DropFile
            {
                get => dropFile.Value;
                set => dropFile.SetValue(value, this);
            }
            public TBuilder GetDropFileBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlAlterAssemblyDropFile where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref dropFile);
            }

            public TSqlAlterAssemblyDropFile.Builder GetDropFileBuilder()
            {
                return GetDropFileBuilder<TSqlAlterAssemblyDropFile, TSqlAlterAssemblyDropFile.Builder>(TSqlAlterAssemblyDropFile.Factory);
            }

            public void SetDropFileBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlAlterAssemblyDropFile
            {
                dropFile.SetBuilder(builder, this);
            }

            public MemberProxy<TSqlAlterAssemblyDropFile> GetDropFileSlot()
            {
                return CreateMemberProxy(this, static (Builder builder) => ref builder.dropFile);
            }

            private Member<TSqlAlterAssemblyAddFile> addFile;
            public TSqlAlterAssemblyAddFile AddFile
            {
                get => addFile.Value;
                set => addFile.SetValue(value, this);
            }
            public TBuilder GetAddFileBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlAlterAssemblyAddFile where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref addFile);
            }

            public TSqlAlterAssemblyAddFile.Builder GetAddFileBuilder()
            {
                return GetAddFileBuilder<TSqlAlterAssemblyAddFile, TSqlAlterAssemblyAddFile.Builder>(TSqlAlterAssemblyAddFile.Factory);
            }

            public void SetAddFileBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlAlterAssemblyAddFile
            {
                addFile.SetBuilder(builder, this);
            }

            public MemberProxy<TSqlAlterAssemblyAddFile> GetAddFileSlot()
            {
                return CreateMemberProxy(this, static (Builder builder) => ref builder.addFile);
            }

            /// <summary>
            /// For each member, an attached nested builder is built first and its result wins;
            /// otherwise the plain value is used.
            /// </summary>
            protected override TSqlAlterAssembly BuildImpl()
            {
                // With an origin, the result goes through Copy, so the origin's keywords and copy
                // tracking are kept. Every clause is passed as an explicit Option, so Copy
                // replaces all four clauses instead of keeping the origin's.
                if (Origin != null)
                {
                    return Origin.Copy(name.GetValue(), from: Option.New(from.Builder?.Build() ?? from.Value), with: Option.New(with.Builder?.Build() ?? with.Value), dropFile: Option.New(dropFile.Builder?.Build() ?? dropFile.Value), addFile: Option.New(addFile.Builder?.Build() ?? addFile.Value), trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the node is emitted fresh from the builder's values and
                    // comments; no keywords are passed here.
                    return TSqlEmit.Instance.AlterAssembly(name.GetValue(), from.Builder?.Build() ?? from.Value, with.Builder?.Build() ?? with.Value, dropFile.Builder?.Build() ?? dropFile.Value, addFile.Builder?.Build() ?? addFile.Value, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException raised while emitting, such as one for a required
                    // member left null, is rethrown as the exception that
                    // GetMissingMemberException builds from it.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
