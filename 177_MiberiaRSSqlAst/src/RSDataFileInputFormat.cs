// Added: the first commit uses this node class (RSEmit, the delegate provider, the parser and the
// matchers take it) but does not hold it; written from its callers, in the form of the other
// node classes of this part.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using static Zenletia.Common.AST.Compound;

namespace Miberia.RS.Sql.Ast
{
    /// <summary>
    /// INPUTFORMAT 'input class' OUTPUTFORMAT 'output class' file format of an external table.
    /// </summary>
    public class RSDataFileInputFormat : RSCompound, IRSDataFileFormat
    {
        public readonly RSKeyword Inputformat;
        public readonly SqlLiteralExpr InputClassName;
        public readonly RSKeyword Outputformat;
        public readonly SqlLiteralExpr OutputClassName;

        public const string NodeName = "DataFileInputFormat";

        private static readonly Nil InitToken;
        private const long uniqueKey = 639276723708052220L;
        private static NodeFactory factory;

        static RSDataFileInputFormat()
        {
            InitToken = RSLanguageServices.InitToken;
        }

        /// <summary>
        /// Validating constructor: MemberValidation runs in the constructor-initializer arguments,
        /// before the chained constructor, and either throws or returns true, so the original
        /// inputformat is passed on. The default branch is never reached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSDataFileInputFormat(RSKeyword inputformat, SqlLiteralExpr inputClassName, RSKeyword outputformat, SqlLiteralExpr outputClassName)
            : this(MemberValidation(inputformat, inputClassName, outputformat, outputClassName) ? inputformat : default, inputClassName, outputformat, outputClassName, 0)
        {
        }

        /// <summary>
        /// Checks the members in declaration order and names only the first null one. For example,
        /// with inputformat set and both inputClassName and outputformat null, the exception's
        /// parameter name is "InputClassName".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(RSKeyword inputformat, SqlLiteralExpr inputClassName, RSKeyword outputformat, SqlLiteralExpr outputClassName)
        {
            string fieldName =
                inputformat == null ? "Inputformat" :
                inputClassName == null ? "InputClassName" :
                outputformat == null ? "Outputformat" :
                outputClassName == null ? "OutputClassName" :
                null;
            if (fieldName != null)
            {
                throw new ArgumentNullException(fieldName, "RSDataFileInputFormat must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Non-validating constructor. The unused __filler argument only separates its signature
        /// from the validating one. Serializer.CreateObject calls it, so deserialized members are
        /// stored without a null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSDataFileInputFormat(RSKeyword inputformat, SqlLiteralExpr inputClassName, RSKeyword outputformat, SqlLiteralExpr outputClassName, int __filler)
            : base(0)
        {
            _ = InitToken;
            Inputformat = inputformat;
            InputClassName = inputClassName;
            Outputformat = outputformat;
            OutputClassName = outputClassName;
        }

        /// <summary>
        /// Same as the first internal constructor but also records the source location. Validation
        /// again runs before the chained constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSDataFileInputFormat(RSKeyword inputformat, SqlLiteralExpr inputClassName, RSKeyword outputformat, SqlLiteralExpr outputClassName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(inputformat, inputClassName, outputformat, outputClassName) ? inputformat : default, inputClassName, outputformat, outputClassName)
        {
        }

        /// <summary>
        /// Passes false as isError, so nodes built here are regular nodes rather than error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSDataFileInputFormat(ref LocationInfo locationInfo, RSKeyword inputformat, SqlLiteralExpr inputClassName, RSKeyword outputformat, SqlLiteralExpr outputClassName)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Inputformat = inputformat;
            InputClassName = inputClassName;
            Outputformat = outputformat;
            OutputClassName = outputClassName;
        }

        /// <summary>
        /// The error-node constructors, including the text and location-only overloads below,
        /// assign no members, so all four readonly fields of such a node stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSDataFileInputFormat(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal RSDataFileInputFormat(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// NodeFactory.CreateErrorNode(ref location) lands here, and this constructor always passes
        /// isError true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSDataFileInputFormat(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected RSDataFileInputFormat(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => RSConstants.DataFileInputFormat;

        /// <summary>
        /// Maps a child index to its member in declaration order: 0 Inputformat, 1 InputClassName,
        /// 2 Outputformat, 3 OutputClassName. Any other index throws, which matches SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Inputformat);
                case 1: return slot.Fill(InputClassName);
                case 2: return slot.Fill(Outputformat);
                case 3: return slot.Fill(OutputClassName);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases GetSlot accepts; a member added to GetSlot also needs
        /// this count raised.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// The NodeFactory is created on first access and cached in the static factory field for
        /// later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<RSDataFileInputFormat, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Each null argument falls back to this node's current value through ??, so Copy can
        /// replace members but can never clear one to null. For example, Copy(inputClassName: x)
        /// keeps both keywords and the output class name. The new node comes from
        /// RSEmit.Instance.CreateDataFileInputFormat and is then handed to TrackCopy with the
        /// optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSDataFileInputFormat Copy(RSKeyword inputformat = null, SqlLiteralExpr inputClassName = null, RSKeyword outputformat = null, SqlLiteralExpr outputClassName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = RSEmit.Instance.CreateDataFileInputFormat(inputformat ?? Inputformat, inputClassName ?? InputClassName, outputformat ?? Outputformat, outputClassName ?? OutputClassName);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Builds the replacement from ctx.Apply run on each of the four children in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return RSEmit.Instance.CreateDataFileInputFormat(ctx.Apply(Inputformat), ctx.Apply(InputClassName), ctx.Apply(Outputformat), ctx.Apply(OutputClassName));
        }

        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<RSDataFileInputFormat, Builder>
        {
            protected override RSDataFileInputFormat CreateErrorNode(ref LocationInfo location) => new RSDataFileInputFormat(ref location);

            protected override RSDataFileInputFormat CreateErrorNode(Sequence<PlainAtom> text) => new RSDataFileInputFormat(text);

            public override Builder CreateBuilder(RSDataFileInputFormat node) => new Builder(node);
        }

        /// <summary>
        /// WriteChildren and CreateObject must use the same member order, because CreateObject
        /// reads the children back positionally and casts each one to its member type. The Key it
        /// reports is the uniqueKey constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSDataFileInputFormat>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(RSDataFileInputFormat node, SerializerContext ctx)
            {
                ctx.Write(node.Inputformat);
                ctx.Write(node.InputClassName);
                ctx.Write(node.Outputformat);
                ctx.Write(node.OutputClassName);
            }

            protected override RSDataFileInputFormat CreateObject(SerializerContext ctx)
            {
                return new RSDataFileInputFormat((RSKeyword)ctx.Read(), (SqlLiteralExpr)ctx.Read(), (RSKeyword)ctx.Read(), (SqlLiteralExpr)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Exposes only the two class-name literals; the INPUTFORMAT and OUTPUTFORMAT keywords have
        /// no builder members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSDataFileInputFormat>
        {
            private Member<SqlLiteralExpr> inputClassName;
            private Member<SqlLiteralExpr> outputClassName;

            /// <summary>
            /// When an origin node is given, its class names are preloaded, so members the caller
            /// does not touch carry over.
            /// </summary>
            public Builder(RSDataFileInputFormat origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    inputClassName.Value = origin.InputClassName;
                    outputClassName.Value = origin.OutputClassName;
                }
            }

            public override int TypeId => RSConstants.DataFileInputFormat;

            public SqlLiteralExpr InputClassName
            {
                get => this.inputClassName.Value;
                // Setting null throws at once, so a member can be left unset but never explicitly
                // set to null.
                set => this.inputClassName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "InputClassName value can't be null."), this);
            }

            public TBuilder GetInputClassNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.inputClassName);
            }

            public void SetInputClassNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
            {
                this.inputClassName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlLiteralExpr> GetInputClassNameSlot()
            {
                // The static lambda returns a ref to the field, so the proxy works on this
                // builder's own Member rather than on a copy.
                return CreateMemberProxy(this, static builder => ref builder.inputClassName);
            }

            public SqlLiteralExpr OutputClassName
            {
                get => this.outputClassName.Value;
                set => this.outputClassName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "OutputClassName value can't be null."), this);
            }

            public TBuilder GetOutputClassNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.outputClassName);
            }

            public void SetOutputClassNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
            {
                this.outputClassName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlLiteralExpr> GetOutputClassNameSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.outputClassName);
            }

            /// <summary>
            /// With an Origin, Copy receives null for both keywords, so the origin's keywords are
            /// kept, while the class names come from the builder. Without an Origin,
            /// RSEmit.Instance.DataFileInputFormat receives the two class names and the builder's
            /// Comments. An ArgumentNullException from that call is rethrown as the exception
            /// GetMissingMemberException makes from it.
            /// </summary>
            protected override RSDataFileInputFormat BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(null, inputClassName.GetValue(), null, outputClassName.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return RSEmit.Instance.DataFileInputFormat(inputClassName.GetValue(), outputClassName.GetValue(), Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
