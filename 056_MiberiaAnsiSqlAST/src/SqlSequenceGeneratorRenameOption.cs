/*
 * Represents a sequence generator rename option as an immutable syntax-tree node whose three
 * members, two keywords and a name, are all required. The validating constructors reject a null
 * member before any field is set. The serializer reads children back through the unvalidated
 * filler constructor, in the same order WriteChildren writes them. Copy and the nested Builder can
 * change only the name; both keywords are carried over from the existing node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlSequenceGeneratorRenameOption
         : SqlCompound
         , ISqlCommonSequenceGeneratorOption
    {
        /// <summary>
        /// Validation runs in the initializer, so a missing member throws before any field is
        /// touched; the conditional never yields null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlSequenceGeneratorRenameOption(SqlKeyword rename, SqlKeyword to, SqlName name)
            : this(MemberValidation(rename, to, name) ? rename : null
                 , to
                 , name
                 , 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword rename, SqlKeyword to, SqlName name)
        {
            // Only the first missing member is reported, in the order Rename, To, Name: with To
            // and Name both null, the parameter name is "To".
            var missingArgument =
                rename == null ? "Rename"
              : to == null ? "To"
              : name == null ? "Name"
              : null;
            if (missingArgument != null)
                throw new ArgumentNullException(missingArgument, "SqlSequenceGeneratorRenameOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// Sets the fields without checks; CreateObject uses this constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorRenameOption(SqlKeyword rename, SqlKeyword to, SqlName name, int __filler)
            : base(0)
        {
            Rename = rename;
            To = to;
            Name = name;
        }

        [ExcludeFromCodeCoverage]
        internal SqlSequenceGeneratorRenameOption(SqlKeyword rename, SqlKeyword to, SqlName name, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(rename, to, name) ? rename : null, to, name)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorRenameOption(ref LocationInfo locationInfo, SqlKeyword rename, SqlKeyword to, SqlName name)
            : base(ref locationInfo, false)
        {
            Rename = rename;
            To = to;
            Name = name;
        }

        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorRenameOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {}

        [ExcludeFromCodeCoverage]
        protected internal SqlSequenceGeneratorRenameOption(Sequence<PlainAtom> text)
            : base(text)
        {}

        /// <summary>
        /// Builds an error node from a location alone; Rename, To and Name stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlSequenceGeneratorRenameOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {}

        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorRenameOption(PlainAtom node)
            : base(node)
        {}

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.SequenceGeneratorRenameOption; } }

        /// <summary>
        /// Slot indexes follow source order (0 is Rename, 1 is To, 2 is Name), matching SlotCount 3
        /// and the serializer's order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Rename);
                case 1: return slot.Fill(To);
                case 2: return slot.Fill(Name);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlSequenceGeneratorRenameOption, Builder>
        {
            protected override SqlSequenceGeneratorRenameOption CreateErrorNode(ref LocationInfo location) { return new SqlSequenceGeneratorRenameOption(ref location); }
            protected override SqlSequenceGeneratorRenameOption CreateErrorNode(Sequence<PlainAtom> text) { return new SqlSequenceGeneratorRenameOption(text); }
            public override Builder CreateBuilder(SqlSequenceGeneratorRenameOption node) { return new Builder(node); }
        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SqlSequenceGeneratorRenameOption, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// The export makes this type discoverable through composition. The reading side uses the
        /// filler constructor, so deserialized nodes skip the null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlSequenceGeneratorRenameOption>
        {
            const long uniqueKey = 639276723485258231;

            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlSequenceGeneratorRenameOption node, SerializerContext ctx)
            {
                ctx.Write(node.Rename);
                ctx.Write(node.To);
                ctx.Write(node.Name);
            }

            protected override SqlSequenceGeneratorRenameOption CreateObject(SerializerContext ctx)
            {
                return new SqlSequenceGeneratorRenameOption(
                    (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }

        public const string NodeName = "SequenceGeneratorRenameOption";

        /// <summary>
        /// Only the name can be replaced, and a null name keeps the current one. Rename and To are
        /// reused from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlSequenceGeneratorRenameOption Copy(SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateSequenceGeneratorRenameOption(Rename, To, name ?? Name);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Every member, keywords included, passes through the context before SqlEmit rebuilds the
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateSequenceGeneratorRenameOption(
                ctx.Apply<SqlKeyword>(Rename)
              , ctx.Apply<SqlKeyword>(To)
              , ctx.Apply<SqlName>(Name));
        }

        public readonly SqlKeyword Rename;
        public readonly SqlKeyword To;
        public readonly SqlName Name;

        /// <summary>
        /// This builder holds only the name; the keywords cannot be edited through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlSequenceGeneratorRenameOption>
        {
            public Builder(SqlSequenceGeneratorRenameOption origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Only the name is taken from the origin, since it is the only member this
                    // builder keeps.
                    name.Value = origin.Name;
                }
            }
            public override int TypeId { get { return SqlConstants.SequenceGeneratorRenameOption; } }

            private Member<SqlName> name;
            public SqlName Name
            {
                get { return name.Value; }
                // Null is rejected at assignment, even though the field starts out unset.
                set { this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
            }
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode:SqlName where TBuilder:BaseBuilder,IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref name);
            }
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }
            /// <summary>
            /// Returns a proxy bound to the private name field through a ref-returning lambda, so
            /// callers can work with the slot without reaching the field itself.
            /// </summary>
            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy(this, d => ref d.name);
            }

            /// <summary>
            /// With an origin, Copy keeps the origin's keywords and records the copy token. Without
            /// one, SqlEmit receives only the name and the builder's comments, and an
            /// ArgumentNullException is rethrown as the missing-member exception.
            /// </summary>
            protected override SqlSequenceGeneratorRenameOption BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(this.name.GetValue()
                                     , CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.SequenceGeneratorRenameOption(
                        this.name.GetValue()
                      , Comments
                    );
                }
                catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }
    }
}
