namespace Miberia.Spark.Sql.Ast
{
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// Represents a FileFromElement node. 
    /// This node is considered immutable, therefore no internal state can be modified or perceived to be modified.
    /// This node provides its children through the <see cref="P:Zenletia.Common.AST.Compound.Children"/> container.
    /// Instances of this class can be obtained through the corresponding factory.
    /// </summary>
    public class SparkFileFromElement : SqlFromElement, ISparkCompound
    {

        
        /// <summary>
        /// Gets the node that represents this element's FileFormat.
        /// </summary>
        public readonly SparkFileFormatKeyword FileFormat;

        
        /// <summary>
        /// Gets the node that represents this element's Dot.
        /// </summary>
        public readonly SqlOperator Dot;

        
        /// <summary>
        /// Gets the node that represents this element's FilePath.
        /// </summary>
        public readonly SqlLiteral FilePath;
        

        /// <summary>
        /// The <i>AST node</i> type string (node name).
        /// </summary>
        public const string NodeName = ("FileFromElement");
        /// <summary>
        /// Small placeholder class that ensures that the <see cref="SparkLanguageServices"/> static properties has been initialized.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Created on first read of the Factory property and kept for every later read.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Key under which the serializer registers this node type. Serialized data written under
        /// this key is read back through it, so changing the value would leave that data
        /// unreadable.
        /// </summary>
        private const long uniqueKey = 639276723765241823L;


        /// <summary>
        /// Reads the language-services init token so that SparkLanguageServices is initialized
        /// before any instance of this node is built.
        /// </summary>
        static SparkFileFromElement()
        {
            // Ensure class is initialized
            InitToken = SparkLanguageServices.InitToken;
            #region user code -- initialization, SparkFileFromElement

            #endregion -- initialization
        }


        /// <summary>
        /// Constructs a new SparkFileFromElement
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkFileFromElement(SparkFileFormatKeyword fileFormat, SqlOperator dot, SqlLiteral filePath) : this(MemberValidation(fileFormat, dot, filePath) ? fileFormat : null, dot, filePath, 0) { }
        
        /// <summary>
        /// Throws ArgumentNullException naming the first null member, checked in the order
        /// FileFormat, Dot, FilePath. It returns true only so that it can run inside a constructor
        /// initializer expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SparkFileFormatKeyword fileFormat, SqlOperator dot, SqlLiteral filePath)
        {
            // Only the first null member is reported. If both Dot and FilePath are null, the
            // message names "Dot".
            string nullArg = 
                fileFormat == null ? "FileFormat" : 
                dot == null ? "Dot" : 
                filePath == null ? "FilePath" : 
                null;
            // Any null member makes the node invalid, so no partly filled node ever gets past this
            // check.
            if( nullArg != null )
                throw new ArgumentNullException(nullArg, "SparkFileFromElement must not contain null members.");
            // The result is always true. The calling initializer uses the ternary only to force
            // this check to run before the chained constructor.
            return true;
        }
        /// <summary>
        /// Skips null validation. The validating internal constructor and the serializer reach this
        /// one, and the serializer's CreateObject trusts the stream to hold three non-null
        /// children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkFileFromElement(SparkFileFormatKeyword fileFormat, SqlOperator dot, SqlLiteral filePath, int __filler) 
            : base(0) //provide dummy param for diff signature
        {
            // Ensure class is initialized
            var initToken = InitToken;
            #region user code -- constructor, SparkFileFromElement
            #endregion -- constructor

            // Fields are assigned only in constructors and are readonly, which keeps the node
            // immutable.
            FileFormat = fileFormat;
            Dot = dot;
            FilePath = filePath;
            #region user code -- constructor, SparkFileFromElement
            #endregion -- constructor

        }
        /// <summary>
        /// Constructs a new SparkFileFromElement given its children.
        /// <returns>The new SparkFileFromElement.</returns>
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkFileFromElement(SparkFileFormatKeyword fileFormat, SqlOperator dot, SqlLiteral filePath, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(fileFormat, dot, filePath) ? fileFormat : null, dot, filePath) { }
        
        /// <summary>
        /// Constructs a new SparkFileFromElement given its children.
        /// <returns>The new SparkFileFromElement.</returns>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkFileFromElement(ref LocationInfo locationInfo, SparkFileFormatKeyword fileFormat, SqlOperator dot, SqlLiteral filePath) 
            : base(ref locationInfo, false)
        {
            // Ensure class is initialized
            var initToken = InitToken;
            #region user code -- constructor, SparkFileFromElement
            #endregion -- constructor

            // Same assignment as the filler constructor, but location info goes to the base
            // constructor instead of the dummy argument.
            FileFormat = fileFormat;
            Dot = dot;
            FilePath = filePath;
            #region user code -- constructor, SparkFileFromElement
            #endregion -- constructor

        }
        /// <summary>
        /// Constructs a new SparkFileFromElement given if it is an error placeholder node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkFileFromElement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            // Ensure class is initialized
            var initToken = InitToken;
            #region user code -- constructor, SparkFileFromElement
            #endregion -- constructor

        }
        /// <summary>
        /// Constructs a new SparkFileFromElement given the text that was used to create it.
        /// This constructor is used exclusively by <see cref="T:SparkFileFromElement.NodeFactory"/> to build up fake-positioned instances of SparkFileFromElement.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkFileFromElement(Sequence<PlainAtom> text)
            : base(text)
        {
            // Ensure class is initialized
            var initToken = InitToken;
            #region user code -- constructor, SparkFileFromElement
            #endregion -- constructor

        }

        /// <summary>
        /// Constructs a new SparkFileFromElement given only its location, for usage in the AST <see cref="SparkFileFromElement.NodeFactory"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkFileFromElement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            // Ensure class is initialized
            var initToken = InitToken;
            #region user code -- constructor, SparkFileFromElement
            #endregion -- constructor

        }

        /// <summary>
        /// Constructs a new SparkFileFromElement given a <see cref="Node"/> instance, for usage in the AST <see cref="SparkFileFromElement.NodeFactory"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkFileFromElement(PlainAtom node)
            : base(node)
        {
            // Ensure class is initialized
            var initToken = InitToken;
            #region user code -- constructor, SparkFileFromElement
            #endregion -- constructor

        }
        
        #region ICompound support members


        /// <summary>
        /// Property support for <see cref="P:PlainAtom.AstType"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // The type constant must match the Builder's TypeId so that a builder and the node
                // it builds agree on the node type.
                return SparkConstants.FileFromElement;
                #region user code -- AstType, SparkFileFromElement
                #endregion -- AstType
            }
        }

        /// <summary>
        /// Provides this instance's children as a sequence of slots.
        /// <summary>This sequence is persistent and homogenously accessible across all nodes.
        /// Indexed properties provide typed access to the more specific triviality.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order FileFormat, Dot, FilePath follows source order and must stay in step with
            // SlotCount and with the serializer's write order.
            switch (index)
            {
                case 0:
                    return slot.Fill(FileFormat);
                case 1:
                    return slot.Fill(Dot);
                case 2:
                    return slot.Fill(FilePath);
                default:
                    // Valid indexes are 0 to 2. Anything else, including a negative index, throws.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Specifies the number of children that this instance has.
        /// </summary>
        /// <value>SparkFileFromElement has 3 children.</value>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        #endregion -- ICompound support members


        #region user code -- members, SparkFileFromElement
        #endregion -- members

        #region factory -- boilerplate
        /// <summary>Node factory for <see cref="T:SparkFileFromElement"/>.</summary>
        [ExcludeFromCodeCoverage]
        public static  Factory<SparkFileFromElement, Builder> Factory
        {
            get
            {
                // Lazy creation without a lock. Two threads could each build a NodeFactory, and
                // the last write wins.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Creates a copy of this instance, replacing the given members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SparkFileFromElement Copy(SparkFileFormatKeyword fileFormat = null, SqlLiteral filePath = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Dot is always carried over, because Copy has no parameter for it. A null argument
            // means "keep the current child", so Copy cannot clear a member.
            var copy = SparkEmit.Instance.CreateFileFromElement(fileFormat ?? FileFormat, Dot, filePath ?? FilePath);
            // Records the copy against the tracker token source before returning it. With no
            // source given, the null is passed on unchanged.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Creates a new instance whose children are replaced through the given context.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, Dot included, goes through the replacer context. This differs from
            // Copy, which cannot replace Dot.
            return SparkEmit.Instance.CreateFileFromElement(ctx.Apply<SparkFileFormatKeyword>(FileFormat), ctx.Apply<SqlOperator>(Dot), ctx.Apply<SqlLiteral>(FilePath));
        }

        /// <summary>
        /// Gets the language services of this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return SparkLanguageServices.Instance;
            }
        }

        /// <summary>
        /// The factory of <see cref="T:SparkFileFromElement"/> instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SparkFileFromElement, Builder>
        {
            /// <summary>
            /// Creates an instance of the node as an error node, given its location.
            /// Error nodes are used by the <see cref="T:Zenletia.Common.AST.IAstGenerator"/> to create nodes that have <see cref="F:Zenletia.Common.AST.NodeStatus.Error"/> diagnostics.
            /// </summary>
            protected override SparkFileFromElement CreateErrorNode(ref LocationInfo location)
            {
                // Error node from a location only. The chained base constructor passes isError =
                // true, and all three members stay null.
                return new SparkFileFromElement(ref location);
            }

            /// <summary>
            /// Creates an instance of the node as an error node, given its location.
            /// Error nodes are used by the <see cref="T:Zenletia.Common.AST.IAstGenerator"/> to create nodes that have <see cref="F:Zenletia.Common.AST.NodeStatus.Error"/> diagnostics.
            /// </summary>
            protected override SparkFileFromElement CreateErrorNode(Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                // Error node from raw text. The members stay null, so code that reads an error
                // node's children must allow for null.
                return new SparkFileFromElement(text);
            }

            /// <summary>
            /// Creates a Builder instance given an existing SparkFileFromElement instance. 
            /// </summary>
            public override Builder CreateBuilder(SparkFileFromElement node)
            {
                return new Builder(node);
            }
        }

        /// <summary>Serializer for <see cref="T:SparkFileFromElement"/>.</summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SparkFileFromElement>
        {
            /// <summary>
            /// Ties this serializer to the node's unique key.
            /// </summary>
            public override long Key { get { return SparkFileFromElement.uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject: FileFormat, Dot,
            /// FilePath.
            /// </summary>
            protected override void WriteChildren(SparkFileFromElement node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<SparkFileFormatKeyword>(node.FileFormat);
                ctx.Write<SqlOperator>(node.Dot);
                ctx.Write<SqlLiteral>(node.FilePath);
            }
            protected override SparkFileFromElement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The casts read in the same order as WriteChildren. The filler constructor skips
                // null validation.
                return new SparkFileFromElement((SparkFileFormatKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlLiteral)ctx.Read(), 0);
            }
        }

        #endregion -- factory
        #region builder -- boilerplate
        /// <summary>
        /// Builder of instances of <see cref="T:SparkFileFromElement"/>.
        /// Instances of this type are returned by the <see cref="T:SparkFileFromElement.NodeFactory"/> to instantiate SparkFileFromElement.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SparkFileFromElement>
        {
            /// <summary>
            /// Dot has no builder field, so builds from scratch leave its creation to
            /// SparkEmit.FileFromElement.
            /// </summary>
            private SparkFileFormatKeyword fileFormat;
            private SqlLiteral filePath;

            /// <summary>Constructs a new builder instance given an instance of <see cref="T:SparkFileFromElement"/>. </summary>
            public Builder(SparkFileFromElement origin = null) : base(origin)
            {
                // When editing an existing node, the builder starts from that node's members, so
                // unset members carry over.
                if(origin != null) {
                    this.fileFormat = origin.FileFormat;
                    this.filePath = origin.FilePath;
                }
            }

            /// <summary>Returns the AST node type constant.</summary>
            public override int TypeId { get { return SparkConstants.FileFromElement; } }
            public SparkFileFormatKeyword FileFormat
            {
                get { return this.fileFormat; }
                set 
                {
                    // Null is rejected only when building from scratch. With an origin, null means
                    // "keep the origin's member", because Copy treats a null argument as no
                    // change.
                    if(Origin == null && value == null)
                        throw new ArgumentNullException("value", "FileFormat value can't be null.");
                    this.fileFormat = value; 
                    SetModified();
                }
            }

            public SqlLiteral FilePath
            {
                get { return this.filePath; }
                set 
                {
                    // Same rule as FileFormat: null is allowed only when an origin supplies the
                    // value.
                    if(Origin == null && value == null)
                        throw new ArgumentNullException("value", "FilePath value can't be null.");
                    this.filePath = value; 
                    SetModified();
                }
            }

            /// <summary>
            /// Builds a new instance of SparkFileFromElement using the current builder operations and modifications.
            /// </summary>
            protected override SparkFileFromElement BuildImpl()
            {
                // When an origin exists, the build goes through Copy so that Dot and copy tracking
                // are kept from the origin.
                if(Origin != null) {
                    return Origin.Copy(fileFormat, filePath, CopyTrackerToken);
                }

                // From-scratch build. A missing member surfaces as ArgumentNullException from the
                // factory and is turned into a missing-member error.
                try {
                    return SparkEmit.Instance.FileFromElement(this.fileFormat, this.filePath, this.Comments);
                }
                catch(ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion -- builder

    }
}
