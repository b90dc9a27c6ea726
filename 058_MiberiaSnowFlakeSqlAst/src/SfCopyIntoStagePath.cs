/*
 * Defines the AST node for a COPY INTO source that starts with a required SfAtName stage, followed
 * by four optional parts: a divide operator, a file identifier, a dot operator and an extension
 * identifier. Nodes come from the validating internal constructors, the serializer or the nested
 * Builder. In the Builder the two operators are nullable flags rather than nodes. Copy turns a
 * true flag into the matching Operator token, false into an empty Option, and null into the node's
 * current value. GetSlot, WriteChildren and CreateObject all walk the five parts in the same
 * order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System;

namespace Miberia.SnowFlake.Sql.Ast
{
    /// <summary>
    /// A AST node that represents a CopyIntoStagePath.
    /// </summary>
    public partial class SfCopyIntoStagePath : SfCopyIntoSourceElement
    {
        #region Members
        /// <summary>
        /// Required. MemberValidation and the Builder's Stage setter both reject null.
        /// </summary>
        public readonly SfAtName Stage;
        /// <summary>
        /// Stored here as a SqlOperator node, but as a nullable boolean in Builder.
        /// </summary>
        public readonly Option<SqlOperator> Divide;


        public readonly Option<SqlIdent> File;
        public readonly Option<SqlOperator> Dot;

        public readonly Option<SqlIdent> Extension;

        public const string NodeName = "CopyIntoStagePath";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer Key, so it identifies this node type to the serialization
        /// layer.
        /// </summary>
        private const long uniqueKey = 639276724022875774L;
        #endregion

        #region Factory
        /// <summary>
        /// MemberValidation throws or returns true, so stage always passes through after the null
        /// check has run in the initializer.
        /// </summary>
        internal SfCopyIntoStagePath(SfAtName stage, Option<SqlOperator> divide, Option<SqlIdent> file, Option<SqlOperator> dot, Option<SqlIdent> extension)
            : this(MemberValidation(stage) ? stage : null, divide, file, dot, extension, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SfAtName stage)
        {
            // Only Stage is checked, because the other four parts are Options.
            string nullMember = stage == null ? "Stage" : null;

            if (nullMember != null)
                throw new ArgumentNullException(nullMember, "SfCopyIntoStagePath must not contain null members.");

            return true;
        }

		/// <summary>
		/// Assigns all five parts without validation. The __filler argument only separates this
		/// overload from the validating one; the serializer uses this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected SfCopyIntoStagePath(SfAtName stage, Option<SqlOperator> divide, Option<SqlIdent> file, Option<SqlOperator> dot, Option<SqlIdent> extension, int __filler)
            : base(0)
        {
            Stage = stage;
            Divide = divide;
            File = file;
            Dot = dot;
            Extension = extension;
        }
		
        #endregion
        #region Factory with location
        /// <summary>
        /// Same null check on stage as the plain validating constructor, but also records the
        /// source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfCopyIntoStagePath(SfAtName stage, Option<SqlOperator> divide, Option<SqlIdent> file, Option<SqlOperator> dot, Option<SqlIdent> extension, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(stage) ? stage : null, divide, file, dot, extension)
        { }

		/// <summary>
		/// Passes false as the error flag, so the node is recorded as well-formed with a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected SfCopyIntoStagePath(ref LocationInfo locationInfo, SfAtName stage, Option<SqlOperator> divide, Option<SqlIdent> file, Option<SqlOperator> dot, Option<SqlIdent> extension)
            : base(ref locationInfo, false)
        {
            Stage = stage;
            Divide = divide;
            File = file;
            Dot = dot;
            Extension = extension;
        }
		
        #endregion
        #region Factory for errors
		/// <summary>
		/// Lets the caller choose the error flag. All five parts stay unassigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected SfCopyIntoStagePath(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

		/// <summary>
		/// Error node built from raw text atoms. The attribute above the region end still applies
		/// to this constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
        #endregion
        protected internal SfCopyIntoStagePath(Sequence<PlainAtom> text)
            : base(text)
        { }

        #region Factory for errors with location
		/// <summary>
		/// Error node with only a location; passes true as the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected internal SfCopyIntoStagePath(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }
        #endregion

		/// <summary>
		/// Wraps a single atom through the base class, leaving the parts unassigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected SfCopyIntoStagePath(PlainAtom node)
            : base(node)
        { }

        #region Attributes
		[ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SfConstants.CopyIntoStagePath; }
        }

		/// <summary>
		/// Slot order is 0 stage, 1 divide, 2 file, 3 dot and 4 extension. Stage is a plain node
		/// handed to the slot, while each optional part fills the slot from its Option. Any other
		/// index throws, so SlotCount must match.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Stage);
                case 1: return Divide.Fill(ref slot);
                case 2: return File.Fill(ref slot);
                case 3: return Dot.Fill(ref slot);
                case 4: return Extension.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

		[ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 5; }
        }
        #endregion

        #region Metadata
        #region MetadataFactory
		/// <summary>
		/// Created lazily on first access and reused after that. It hides the base Factory with one
		/// typed for this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
        public static new Factory<SfCopyIntoStagePath, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        } 

        /// <summary>
        /// Worked cases: Copy(divide: true) gives a node whose Divide holds the Operator.Divide
        /// token, Copy(divide: false) gives an empty Divide, and Copy() keeps the current Divide.
        /// dot works the same way with Operator.Dot. file and extension are nullable Options, where
        /// null keeps the current value and an empty Option clears it. stage falls back to Stage
        /// when null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfCopyIntoStagePath Copy(SfAtName stage = null, bool? divide = null, Option<SqlIdent>? file = null, bool? dot = null, Option<SqlIdent>? extension = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SfEmit.Instance.CreateCopyIntoStagePath(stage ?? Stage, divide.HasValue ? divide.Value ? (Option<SqlOperator>)(SqlOperator)global::Miberia.AnsiSql.AST.Operator.Divide : Option.Empty : Divide, file.HasValue ? file.Value : File, dot.HasValue ? dot.Value ? (Option<SqlOperator>)(SqlOperator)global::Miberia.AnsiSql.AST.Operator.Dot : Option.Empty : Dot, extension.HasValue ? extension.Value : Extension);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

		/// <summary>
		/// Each part is passed through ctx, and the node is rebuilt from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateCopyIntoStagePath(ctx.Apply(Stage), ctx.Apply(Divide), ctx.Apply(File), ctx.Apply(Dot), ctx.Apply(Extension));
        }
        #endregion

        #region MetadataNodeFactory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfCopyIntoStagePath, Builder>
        {
			[ExcludeFromCodeCoverage]
            protected override SfCopyIntoStagePath CreateErrorNode(ref LocationInfo location)
            {
                return new SfCopyIntoStagePath(ref location);
            }

            [ExcludeFromCodeCoverage]
            protected override SfCopyIntoStagePath CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfCopyIntoStagePath(text);
            }

            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(SfCopyIntoStagePath node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region MetadataSerializer
		/// <summary>
		/// Exported as an ISerializerDelegate through MEF composition, so the serialization layer
		/// can find it.
		/// </summary>
		[ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfCopyIntoStagePath>
        {
            #region ISerializerDelegate

			[ExcludeFromCodeCoverage]
            public override long Key
            {
                get { return uniqueKey; }
            }

			[ExcludeFromCodeCoverage]
            protected override void WriteChildren(SfCopyIntoStagePath node, SerializerContext ctx)
            {
                // Writes stage first and then the four Options in slot order. CreateObject reads
                // them back in exactly this order.
                ctx.Write(node.Stage);
                node.Divide.Serialize(ctx);
                node.File.Serialize(ctx);
                node.Dot.Serialize(ctx);
                node.Extension.Serialize(ctx);
            }

			[ExcludeFromCodeCoverage]
            protected override SfCopyIntoStagePath CreateObject(SerializerContext ctx)
            {
                // The first value read is cast to SfAtName. The node is then built with the
                // non-validating __filler constructor.
                return new SfCopyIntoStagePath((SfAtName)(ctx.Read()), Option<SqlOperator>.Read(ctx), Option<SqlIdent>.Read(ctx), Option<SqlOperator>.Read(ctx), Option<SqlIdent>.Read(ctx), 0);
            }
            #endregion
        }
        #endregion

        #region MetadataBuilder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfCopyIntoStagePath>
        {
            /// <summary>
            /// Stage is always copied. divide and dot become true only when the origin holds that
            /// operator; otherwise they stay null. file and extension are copied only when present.
            /// </summary>
            public Builder(SfCopyIntoStagePath origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.stage.Value = origin.Stage;
                    if (origin.Divide.HasValue)
                    {
                        this.divide = origin.Divide.HasValue;
                    }
                    if (origin.File.HasValue)
                    {
                        this.file = origin.File.Value;
                    }
                    if (origin.Dot.HasValue)
                    {
                        this.dot = origin.Dot.HasValue;
                    }
                    if (origin.Extension.HasValue)
                    {
                        this.extension = origin.Extension.Value;
                    }
                }
            }
            public override int TypeId
            {
                get { return SfConstants.CopyIntoStagePath; }
            }

            #region Members
            /// <summary>
            /// Holds either a finished stage node or a child builder. stage.GetValue in BuildImpl
            /// produces the value used.
            /// </summary>
            BaseBuilder.Member<SfAtName> stage;
            public SfAtName Stage
            {
                [ExcludeFromCodeCoverage]
                get
                {
                    return stage.Value;
                }
                set
                {
                    // Null is rejected here, at assignment, rather than later at build time.
                    stage.SetValue(value ?? throw new ArgumentNullException("value", "Stage value can't be null."), this);
                }
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetStageBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SfAtName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref stage);
            }
            
            [ExcludeFromCodeCoverage]
            public void SetStageBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SfAtName
            {
                stage.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<SfAtName> GetStageSlot()
            {
                return CreateMemberProxy<Builder, SfAtName>(this, (Builder builder) => ref builder.stage);
            }

            /// <summary>
            /// Tri-state flag for the divide operator: true adds it, false removes it, and null
            /// leaves the decision to Copy, which keeps the origin's operator.
            /// </summary>
            System.Nullable<bool> divide;

            [ExcludeFromCodeCoverage]
            public System.Nullable<bool> Divide
            {
                get { return divide; }
                set { divide = value; SetModified(); }
            }


            /// <summary>
            /// Plain identifier value; null when it has not been set or the origin had no file
            /// part.
            /// </summary>
            SqlIdent file;

            [ExcludeFromCodeCoverage]
            public SqlIdent File
            {
                get { return file; }
                set { file = value; SetModified(); }
            }

            /// <summary>
            /// Same tri-state meaning as divide, applied to the dot operator.
            /// </summary>
            System.Nullable<bool> dot;

            [ExcludeFromCodeCoverage]
            public System.Nullable<bool> Dot
            {
                get { return dot; }
                set { dot = value; SetModified(); }
            }

            SqlIdent extension;

            [ExcludeFromCodeCoverage]
            public SqlIdent Extension
            {
                get { return extension; }
                set { extension = value; SetModified(); }
            }

            #endregion

            #region MetadataBuild members

            [ExcludeFromCodeCoverage]
			protected override SfCopyIntoStagePath BuildImpl()
            {
                // With an origin, the flags and values go through Copy. For example, an origin
                // with a dot gives dot = true, which Copy turns back into the Operator.Dot token.
                // A flag still null keeps the origin's operator.
                if (Origin != null)
                {
                    return Origin.Copy(stage.GetValue(), divide, file, dot, extension, CopyTrackerToken);
                }
                
                // Without an origin, the node is created through SfEmit. This path also passes the
                // builder's Comments, which the origin path does not. An ArgumentNullException
                // raised there becomes the builder's missing-member exception.
                try
                {
				    return SfEmit.Instance.CopyIntoStagePath(stage.GetValue(), divide, file, dot, extension, Comments);
                }
                catch (ArgumentNullException nullValue)
                {
                    throw GetMissingMemberException(nullValue);
                }
            }
            #endregion
        }
        #endregion
        #endregion
    }
}
