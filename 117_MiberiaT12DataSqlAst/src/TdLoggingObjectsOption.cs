/*
 * An immutable syntax-tree node, derived from TdBeginQueryLoggingOption, that holds a required
 * Objects keyword and an optional TdNoColumns child. The validating constructors check Objects and
 * then hand off to protected constructors that store the fields; the error-node constructors leave
 * both fields at their defaults. GetSlot and SlotCount expose the two children in a fixed order
 * for generic traversal, and Copy and Replace rebuild the node through TdEmit. The nested
 * Serializer writes and reads the children in that same order. The Builder edits only NoColumns,
 * then either copies its origin or calls TdEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.Xml.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
namespace Miberia.T12Data.Sql.Ast
{
    public class TdLoggingObjectsOption
        : TdBeginQueryLoggingOption
    {
        /// <summary>
        /// An empty Option means the clause is absent. This is the only member the Builder lets
        /// callers change.
        /// </summary>
        public readonly Option< TdNoColumns> NoColumns;
        public readonly TdKeyword Objects;
        /// <summary>
        /// Throws ArgumentNullException naming "Objects" when it is null, and otherwise returns
        /// true. Returning true lets it sit inside a ternary in a constructor initializer, where it
        /// runs before any base constructor. NoColumns is not checked because an empty Option is
        /// allowed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdKeyword objects)
        {
            string errorMissingMember = objects == null ? "Objects" : null;
            if (errorMissingMember != null) throw new ArgumentNullException(errorMissingMember,  "TdLoggingObjectsOption must not contain null members." );
            return true;
        }
        public const string NodeName = "LoggingObjectsOption";
        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        internal TdLoggingObjectsOption(Option< TdNoColumns> noColumns, TdKeyword objects) : this(MemberValidation(objects) ? noColumns : default, objects, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdLoggingObjectsOption(Option< TdNoColumns> noColumns, TdKeyword objects, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(objects) ? noColumns : default, objects) { }

        /// <summary>
        /// The int parameter only gives this overload a distinct signature. It skips validation,
        /// which is why the Serializer calls it directly with values it has just read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdLoggingObjectsOption(Option< TdNoColumns> noColumns, TdKeyword objects, int __filler ): base(0)
        {
            this.NoColumns = noColumns;
            this.Objects = objects;
        }
        /// <summary>
        /// Builds a non-error node that carries a source location; base receives false for the
        /// error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdLoggingObjectsOption(ref LocationInfo locationInfo, Option< TdNoColumns> noColumns, TdKeyword objects): base(ref locationInfo, false)
        {
            this.NoColumns = noColumns;
            this.Objects = objects;
        }
        [ExcludeFromCodeCoverage]
        protected TdLoggingObjectsOption(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Builds an error node from raw text; NoColumns and Objects keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdLoggingObjectsOption(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Builds an error node at a location; passing true marks it as an error, and both fields
        /// stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdLoggingObjectsOption( ref LocationInfo locationInfo ) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TdLoggingObjectsOption(PlainAtom node) : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.LoggingObjectsOption;
            }
        }
        
        /// <summary>
        /// Index 0 is NoColumns, filled through the Option so that an empty value is handled by
        /// Option.Fill; index 1 is Objects. Any other index, negatives included, throws
        /// ArgumentException. This order must agree with SlotCount and with the Serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if ( index == 0 )
            {
                return NoColumns.Fill(ref slot);
            }
            if ( index == 1 )
            {
                return slot.Fill(Objects);
            }
            throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        
        /// <summary>
        /// Creates the NodeFactory on first access and returns the cached instance after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdLoggingObjectsOption, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// A null noColumns argument keeps the current NoColumns, while any supplied Option, even
        /// an empty one, replaces it. Objects is always reused. TrackCopy then links the new node
        /// to this one through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdLoggingObjectsOption Copy(Option< TdNoColumns>? noColumns = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdEmit.Instance.CreateLoggingObjectsOption(
                noColumns.HasValue ? noColumns.Value : this.NoColumns, this.Objects);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Applies the replacer context to each child and rebuilds the node from the results, so
        /// replacements made inside NoColumns or Objects carry up into the new parent.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateLoggingObjectsOption(ctx.Apply(this.NoColumns), ctx.Apply(this.Objects));
        }

        /// <summary>
        /// Supplies error nodes and builders for the static Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory: Factory<TdLoggingObjectsOption, Builder>
        {
            protected override TdLoggingObjectsOption CreateErrorNode(ref LocationInfo location)
            {
                return new TdLoggingObjectsOption(ref location);
            }

            protected override TdLoggingObjectsOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdLoggingObjectsOption(text);
            }

            public override Builder CreateBuilder(TdLoggingObjectsOption node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so that composition can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdLoggingObjectsOption>
        {
            const long uniqueKey = 639276723623773059L;
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(TdLoggingObjectsOption node, SerializerContext ctx)
            {
                node.NoColumns.Serialize(ctx);
                ctx.Write(node.Objects);
            }

            /// <summary>
            /// Reads the Option first and the keyword second, mirroring WriteChildren; reversing
            /// either side would misread the children. It uses the filler constructor, so no null
            /// check runs on the deserialized Objects.
            /// </summary>
            protected override TdLoggingObjectsOption CreateObject(SerializerContext ctx)
            {
                return new TdLoggingObjectsOption(Option<TdNoColumns>.Read(ctx), (TdKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder< TdLoggingObjectsOption>
        {
            /// <summary>
            /// Holds either a plain TdNoColumns value or a nested builder. BuildImpl prefers the
            /// nested builder's output when one is set.
            /// </summary>
            private BaseBuilder.Member<TdNoColumns> noColumns;

            /// <summary>
            /// When editing an existing node, only a present NoColumns is copied in; an empty one
            /// leaves the member unset.
            /// </summary>
            public Builder(TdLoggingObjectsOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.NoColumns.HasValue) { this.noColumns.Value = origin.NoColumns.Value; }
                }
            }

            public override int TypeId
            {
                get
                {
                    return TdConstants.LoggingObjectsOption;
                }
            }
            
            public TdNoColumns NoColumns
            {
                get
                {
                    return this.noColumns.Value;
                }
                
                set
                {
                    this.noColumns.SetValue(value, this);
                }
            }
            
            public TBuilder GetNoColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdNoColumns where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.noColumns);
            }
            
            public void SetNoColumnsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdNoColumns
            {
                this.noColumns.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The static lambda returns a ref to the field, so the proxy reads and writes this
            /// builder's member directly without capturing any state.
            /// </summary>
            public MemberProxy<TdNoColumns> GetNoColumnsSlot()
            {
                return CreateMemberProxy(this,
                    static builder => ref builder.noColumns);
            }
            
            /// <summary>
            /// With an origin, the current noColumns is passed to Copy, so Objects and copy
            /// tracking come from the origin. Without one, TdEmit.LoggingObjectsOption receives the
            /// NoColumns value and Comments. Any ArgumentNullException it raises is converted by
            /// GetMissingMemberException.
            /// </summary>
            protected override TdLoggingObjectsOption BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        Option.New(this.noColumns.Builder?.Build() ?? this.noColumns.Value),
                        this.CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.LoggingObjectsOption(
                        this.noColumns.Builder?.Build() ?? this.noColumns.Value,
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
