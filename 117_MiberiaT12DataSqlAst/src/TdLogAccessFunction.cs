/*
 * Defines a syntax-tree node that holds a keyword and a name, together with its error variants,
 * positional child access, copying, serialization and builder. The validating constructors reject
 * a null member before anything is stored. The filler constructor used when deserializing skips
 * that check. New nodes from Copy, Replace and the Builder are all produced through
 * TdEmit.Instance. The Builder edits only the name and keeps the origin's keyword when copying.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class TdLogAccessFunction : TdLogAccessObject
    {
        /// <summary>
        /// Slot 0 child. It is non-null after validated construction but null on error nodes.
        /// </summary>
        public readonly SqlKeyword Function;
        public readonly SqlName Name;

        new public const string NodeName = "LogAccessFunction";
        /// <summary>
        /// Lazily filled by the Factory property and then reused.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// The validation call sits in the chained-constructor arguments, so a null member throws
        /// before the base constructor runs. Since it never returns false, function is always the
        /// value forwarded.
        /// </summary>
        internal TdLogAccessFunction(SqlKeyword function, SqlName name)
            : this(
            MemberValidation(function, name)
            ? function
            : null,
            name, 0)
        {
        }

        /// <summary>
        /// function is tested before name, so if both are null only "Function" is reported.
        /// </summary>
        static bool MemberValidation(SqlKeyword function, SqlName name)
        {
            var errorMember =
                function == null
            ? "Function"
            : name == null
            ? "Name"
            : null;
            if (errorMember != null)
                throw new ArgumentNullException(errorMember, $"{nameof(TdLogAccessFunction)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter exists only to pick this overload. It assigns both fields with no null
        /// checks, which the serializer's CreateObject depends on.
        /// </summary>
        protected TdLogAccessFunction(SqlKeyword function, SqlName name, int __filler)
            : base(0)
        {
            Function = function;
            Name = name;
        }

        /// <summary>
        /// Validates like the plain constructor, then records the location with isError set to
        /// false.
        /// </summary>
        internal TdLogAccessFunction(SqlKeyword function, SqlName name, ref LocationInfo locationInfo)
            : this(ref locationInfo,
            MemberValidation(function, name)
            ? function
            : null,
            name)
        {
        }

        protected TdLogAccessFunction(ref LocationInfo locationInfo, SqlKeyword function, SqlName name)
            : base(ref locationInfo, false)
        {
            Function = function;
            Name = name;
        }

        protected TdLogAccessFunction(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node from raw text, with Function and Name left null.
        /// </summary>
        protected internal TdLogAccessFunction(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Location-only error node; isError is true and no members are assigned.
        /// </summary>
        protected internal TdLogAccessFunction(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        protected TdLogAccessFunction(PlainAtom node)
            : base(node)
        {
        }

        protected override int AstType { get { return TdConstants.LogAccessFunction; } }

        /// <summary>
        /// Index 0 returns Function and 1 returns Name, agreeing with SlotCount of 2. Out-of-range
        /// indices throw ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Function);
                case 1: return slot.Fill(Name);
            }
            throw new ArgumentException("Index out of bounds");
        }
        protected override int SlotCount { get { return 2; } }

        public static Factory<TdLogAccessFunction, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Passing no name reuses this.Name, and Function is always reused. The result is then
        /// handed to TrackCopy with the optional token source.
        /// </summary>
        public TdLogAccessFunction Copy(SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = TdEmit.Instance.CreateLogAccessFunction(Function, name ?? Name);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Applies the replacer context to both children and always emits a fresh node from the
        /// results.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateLogAccessFunction(
                ctx.Apply(Function),
                ctx.Apply(Name)
                );
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdLogAccessFunction, Builder>
        {
            protected override TdLogAccessFunction CreateErrorNode(ref LocationInfo location)
            {
                return new TdLogAccessFunction(ref location);
            }
            protected override TdLogAccessFunction CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdLogAccessFunction(text);
            }
            public override TdLogAccessFunction.Builder CreateBuilder(TdLogAccessFunction node)
            {
                return new TdLogAccessFunction.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdLogAccessFunction>
        {
            /// <summary>
            /// Always returns the class constant uniqueKey.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Function is written before Name, and CreateObject reads them back in that order.
            /// Reordering one side breaks deserialization.
            /// </summary>
            protected override void WriteChildren(TdLogAccessFunction node, SerializerContext ctx)
            {
                ctx.Write(node.Function);
                ctx.Write(node.Name);
            }
            /// <summary>
            /// Each ctx.Read result is cast to the expected type and stored through the unchecked
            /// filler constructor.
            /// </summary>
            protected override TdLogAccessFunction CreateObject(SerializerContext ctx)
            {
                return new TdLogAccessFunction(
                (SqlKeyword)ctx.Read(),
                (SqlName)ctx.Read(), 0
                );
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdLogAccessFunction>
        {
            /// <summary>
            /// The builder's single member; Function has no counterpart here.
            /// </summary>
            Member<SqlName> name;

            /// <summary>
            /// Copies the origin's Name into the member so the builder starts from that node.
            /// </summary>
            public Builder(TdLogAccessFunction origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                }
            }
            public override int TypeId { get { return TdConstants.LogAccessFunction; } }

            /// <summary>
            /// The setter rejects null at once, instead of waiting for the Build step.
            /// </summary>
            public SqlName Name
            { get { return name.Value; } set { name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); } }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : SqlName
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            { name.SetBuilder(builder, this); }
            public MemberProxy<SqlName> GetNameSlot()
            {
                // The static lambda yields a ref to this builder's name field, so edits through
                // the proxy land directly on the member.
                return CreateMemberProxy<TdLogAccessFunction.Builder, SqlName>(this, static builder => ref builder.name);
            }

            /// <summary>
            /// If an origin exists, its Function is kept and only the name can change. Otherwise
            /// the node comes from the name and Comments, and an ArgumentNullException is converted
            /// by GetMissingMemberException.
            /// </summary>
            protected override TdLogAccessFunction BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(name.GetValue(), CopyTrackerToken);

                try
                {
                    return TdEmit.Instance.LogAccessFunction(name.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        /// <summary>
        /// Serializer key for this node type, different from TdLogAccessDatabase's.
        /// </summary>
        const long uniqueKey = 639276723623756303L;
    }
}
