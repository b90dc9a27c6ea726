/*
 * Models a syntax tree node whose one child is a choice between a restore database option keyword
 * and a file/filegroup option, and supplies the slot, serialization, copy and rewrite support
 * other nodes use. New nodes come from TSqlEmit.Instance, whether they start in a Builder, in Copy
 * or in Replace during tree rewriting, and the serializer rebuilds one from its stored choice. The
 * Builder either edits an existing node (Origin set, finished through Copy so copy tracking
 * applies) or creates a new one, turning null-argument errors into the base builder's
 * missing-member exception. The factory is created on first use and shared through a static field.
 */
namespace Miberia.Transact.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    public class TSqlFileOrFilegroups : TSqlCompound
    {
        #region Node Members

        /// <summary>
        /// The node's one child, exposed as slot 0 and written alone by the serializer; being a
        /// Choice, it records which of the two types it holds.
        /// </summary>
        public readonly Choice<TSqlRestoreDatabaseOptionKeyword, TSqlFileFilegroupOption> FileOrFileGroup;

        #endregion

        #region Metadata

        public const string NodeName = "FileOrFilegroups";
        private static NodeFactory factory;
        /// <summary>
        /// Returned by the serializer's Key property, identifying this node type to the
        /// serialization layer.
        /// </summary>
        private const long uniqueKey = 639276723842364302L;

        #endregion

        #region Factories

        /// <summary>
        /// Error nodes come either from a location, through the constructor that passes isError
        /// true, or from raw text; a builder takes the given node as its Origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlFileOrFilegroups, Builder>
        {
            protected override TSqlFileOrFilegroups CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlFileOrFilegroups(ref location);
            }

            protected override TSqlFileOrFilegroups CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlFileOrFilegroups(text);
            }

            public override TSqlFileOrFilegroups.Builder CreateBuilder(TSqlFileOrFilegroups node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlFileOrFilegroups>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Only the choice is written, and CreateObject reads back exactly one choice, so the
            /// two methods must stay in step.
            /// </summary>
            protected override void WriteChildren(TSqlFileOrFilegroups node, SerializerContext ctx)
            {
                node.FileOrFileGroup.Serialize(ctx);
            }

            protected override TSqlFileOrFilegroups CreateObject(SerializerContext ctx)
            {
                // The filler constructor assigns the choice as read, without calling
                // MemberValidation.
                return new TSqlFileOrFilegroups(Choice<TSqlRestoreDatabaseOptionKeyword, TSqlFileFilegroupOption>.Read(ctx), 0);
            }
        }

        #endregion

        #region Constructors

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<TSqlRestoreDatabaseOptionKeyword, TSqlFileFilegroupOption> fileOrFileGroup)
        {
            // When fileOrFileGroup.Value is null, the thrown ArgumentNullException names
            // "FileOrFileGroup"; in every other case the method returns true.
            string key;
            if (fileOrFileGroup.Value == null) key = "FileOrFileGroup";
            else key = null;

            if (key != null) throw new System.ArgumentNullException(key, "TSqlFileOrFilegroups must not contain null members.");
            return true;
        }
        
        [ExcludeFromCodeCoverage]
        internal TSqlFileOrFilegroups(Choice<TSqlRestoreDatabaseOptionKeyword, TSqlFileFilegroupOption> fileOrFileGroup) : this(fileOrFileGroup, 0) { }

        /// <summary>
        /// Forwards to the location constructor, which passes false to the base so the node is not
        /// marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlFileOrFilegroups(Choice<TSqlRestoreDatabaseOptionKeyword, TSqlFileFilegroupOption> fileOrFileGroup, ref LocationInfo locationInfo) : this(ref locationInfo, fileOrFileGroup) { }

        /// <summary>
        /// The int argument is never read; the base receives 0 and no location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlFileOrFilegroups(Choice<TSqlRestoreDatabaseOptionKeyword, TSqlFileFilegroupOption> fileOrFileGroup, int __filler)
            : base(0)
        {
            this.FileOrFileGroup = fileOrFileGroup;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlFileOrFilegroups(
            ref LocationInfo locationInfo,
            Choice<TSqlRestoreDatabaseOptionKeyword, TSqlFileFilegroupOption> fileOrFileGroup)
            : base(ref locationInfo, false)
        {
           
            this.FileOrFileGroup = fileOrFileGroup;
        }


        /// <summary>
        /// isError goes straight to the base; the location-only constructor below fixes it to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlFileOrFilegroups(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }


        /// <summary>
        /// Used by NodeFactory.CreateErrorNode for raw text; FileOrFileGroup keeps its default
        /// value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlFileOrFilegroups(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlFileOrFilegroups(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }


        [ExcludeFromCodeCoverage]
        protected TSqlFileOrFilegroups(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region Node behavior implementation

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.FileOrFilegroups; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // The Choice fills the slot itself with whichever alternative it holds, and its
                // return value is passed on.
                case 0: return this.FileOrFileGroup.Fill(ref slot);

                // Every index other than 0 is rejected, matching a SlotCount of 1.
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        #endregion

        #region Factory

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlFileOrFilegroups, Builder> Factory
        {
            get
            {
                // The NodeFactory is created on the first access and reused on every later one.
                return TSqlFileOrFilegroups.factory ?? (TSqlFileOrFilegroups.factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public TSqlFileOrFilegroups Copy(
            Choice<TSqlRestoreDatabaseOptionKeyword, TSqlFileFilegroupOption> fileOrFileGroup = default,
            ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A choice whose Kind is ChoiceKind.Empty, as the default argument is, keeps the
            // current child, and any other choice replaces it; for example, node.Copy() emits a
            // new node holding the same child.
            TSqlFileOrFilegroups copy = TSqlEmit.Instance.CreateFileOrFilegroups(fileOrFileGroup.Kind == ChoiceKind.Empty ? this.FileOrFileGroup : fileOrFileGroup);

            // Registers the copy with the given token source, which may be the default, before
            // returning it.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer context maps the child choice, and a new node is emitted from the
            // result, since the readonly field cannot be changed.
            return TSqlEmit.Instance.CreateFileOrFilegroups(ctx.Apply<TSqlRestoreDatabaseOptionKeyword, TSqlFileFilegroupOption>(this.FileOrFileGroup));
        }

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        

        public class Builder : CompoundBuilder<TSqlFileOrFilegroups>
        {
            #region Builder members
        
            private Choice<TSqlRestoreDatabaseOptionKeyword, TSqlFileFilegroupOption> fileOrFileGroup;
        
            #endregion
        
            #region BuilderFactories
        
            /// <summary>
            /// Cached child builder; while it is set, BuildImpl builds from it in place of
            /// fileOrFileGroup.
            /// </summary>
            private ChoiceBuilder<TSqlRestoreDatabaseOptionKeyword, TSqlFileFilegroupOption> fileOrFileGroupBuilder;
        
            #endregion
        
            public Builder(TSqlFileOrFilegroups origin = null)
                : base(origin)
            {
        
                if (origin != null)
                {
                    this.fileOrFileGroup = origin.FileOrFileGroup;
                }
            }
        
            public override int TypeId { get { return TSqlConstants.FileOrFilegroups; } }
        
            public ChoiceBuilder<TSqlRestoreDatabaseOptionKeyword, TSqlFileFilegroupOption> FileOrFileGroupBuilder
            {
                get
                {
                    // Created on first use from the current choice, so edits made through it reach
                    // BuildImpl.
                    return this.fileOrFileGroupBuilder ?? (this.fileOrFileGroupBuilder = CreateChoiceBuilder<TSqlRestoreDatabaseOptionKeyword, TSqlFileFilegroupOption>(this.fileOrFileGroup));
                }
            }
        
            public Choice<TSqlRestoreDatabaseOptionKeyword, TSqlFileFilegroupOption> FileOrFileGroup
            {
                get { return this.fileOrFileGroup; }
                set
                {
                    // A null value is refused only when there is no Origin; while an origin is
                    // being edited it is accepted.
                    if (value.Value == null && this.Origin == null)
                    {
                        throw new System.ArgumentNullException("value", "FileOrFileGroup value can't be null.");
                    }
        
                    this.fileOrFileGroup = value;
                    SetModified();
                    // Clearing the cached builder makes the new value hold; otherwise BuildImpl
                    // would rebuild from the old builder and overwrite it.
                    this.fileOrFileGroupBuilder = null;
                }
            }
        
            protected override TSqlFileOrFilegroups BuildImpl()
            {
                if (Origin != null)
                {
                    var origin = Origin;
                    // With an origin the node comes from Copy so that the copy tracker token
                    // applies; a live child builder is built first, and its result is also stored
                    // back into fileOrFileGroup.
                    return origin.Copy(
                        this.fileOrFileGroupBuilder != null ? this.fileOrFileGroup = this.fileOrFileGroupBuilder.Build() : this.fileOrFileGroup,
                        CopyTrackerToken
                    );
                }
        
                try
                {
                    var here = TSqlEmit.Instance;
                    // Without an origin the emitter creates the node, and an ArgumentNullException
                    // for a missing child becomes the builder's missing-member exception.
                    return here.FileOrFilegroups(
                        this.fileOrFileGroupBuilder != null ? this.fileOrFileGroup = this.fileOrFileGroupBuilder.Build() : this.fileOrFileGroup
                    );
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
