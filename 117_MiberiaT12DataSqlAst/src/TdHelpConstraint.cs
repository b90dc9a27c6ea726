/*
 * Defines a syntax-tree statement node with read-only fields for a Td keyword, a SQL keyword and a
 * SQL name, along with the code to construct, copy, serialize and rebuild it. All three members
 * are required: the validating constructors reject null in any of them, and the Builder's Name
 * setter rejects null as well. Slots, Replace and the serializer all walk the members in the order
 * Help, Constraint, Name. The Builder edits only Name. Building from an origin copies that origin
 * with the builder's name, and building without one hands the name and comments to TdEmit.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    /// <summary/>
    public class TdHelpConstraint : SqlStat, IT12DataAst
    {
        #region Fields
        // -------------------

        /// <summary/>
        public readonly TdKeyword Help;

        /// <summary/>
        public readonly SqlKeyword Constraint;

        /// <summary/>
        public readonly SqlName Name;

        /// <summary/>
        public const string NodeName = "HelpConstraint";

        /// <summary>
        /// Set once by the static constructor, then read by every instance constructor.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Cached factory, created the first time Factory is read.
        /// </summary>
        private static NodeFactory factory;

        // -------------------
        #endregion

        #region Constructors
        // -------------------

        static TdHelpConstraint()
        {
            // Reading TdLanguageServices.InitToken makes that class's static initialization run no
            // later than this type's own.
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary/>
        internal TdHelpConstraint(TdKeyword help, SqlKeyword constraint, SqlName name)
            : this(MemberValidation(help, constraint, name) ? help : help, constraint, name, 0)
        {
        }

        /// <summary>
        /// Runs inside the constructor initializer, before anything is stored, and either throws or
        /// returns true. Members are checked in the order Help, Constraint, Name, so the first null
        /// found is the one named in the exception.
        /// </summary>
        private static bool MemberValidation(TdKeyword help, SqlKeyword constraint, SqlName name)
        {
            var memberName =
                help == null ? "Help" :
                constraint == null ? "Constraint" :
                name == null ? "Name"
                : null;
            if (memberName != null) throw new ArgumentNullException(memberName, "TdHelpConstraint must not contain null members.");
            return true;
        }

        /// <summary/>
        protected TdHelpConstraint(TdKeyword help, SqlKeyword constraint, SqlName name, int __filler)
            : base(0)
        {
            // Stores the members without a null check. The serializer reaches this constructor
            // directly with a 0 filler, which only keeps it apart from the validating overload.
            _ = InitToken;
            Help = help;
            Constraint = constraint;
            Name = name;
        }

        /// <summary/>
        internal TdHelpConstraint(TdKeyword help, SqlKeyword constraint, SqlName name, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(help, constraint, name) ? help : help, constraint, name)
        { }

        /// <summary/>
        protected TdHelpConstraint(ref LocationInfo locationInfo, TdKeyword help, SqlKeyword constraint, SqlName name)
            : base(ref locationInfo, false)
        {
            // The base receives false for isError, so this is a regular node tied to the given
            // location.
            _ = InitToken;
            Help = help;
            Constraint = constraint;
            Name = name;
        }

        /// <summary/>
        protected TdHelpConstraint(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary/>
        protected internal TdHelpConstraint(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary/>
        protected internal TdHelpConstraint(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            // Error node for a location only, made by NodeFactory; the base gets true for isError
            // and no members are set.
            _ = InitToken;
        }

        /// <summary/>
        protected TdHelpConstraint(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        // -------------------
        #endregion

        #region Mid-level interface
        // -------------------

        /// <summary/>
        protected override int AstType => TdConstants.HelpConstraint;

        /// <summary/>
        protected override int GetSlot(int index, ref Slot slot)
        {
            // All three members are single nodes, so each fills the slot directly. Indexes 0 to 2
            // must agree with SlotCount of 3, and any other index throws.
            switch (index)
            {
                case 0: return slot.Fill(Help);
                case 1: return slot.Fill(Constraint);
                case 2: return slot.Fill(Name);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary/>
        protected override int SlotCount => 3;

        /// <summary/>
        public static Factory<TdHelpConstraint, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary/>
        public override LanguageServices Services => TdLanguageServices.Instance;

        // -------------------
        #endregion
        #region High-level interface

        /// <summary/>
        public TdHelpConstraint Copy(SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only Name can be replaced, and a null argument keeps the current name, so Copy can
            // never produce a node without one.
            var __result = TdEmit.Instance.CreateHelpConstraint(Help, Constraint, name ?? Name);
            TrackCopy(__result, trackerTokenSource);
            return __result;
        }

        /// <summary/>
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member goes through the replacer context before a new node with the same three
            // positions is built.
            return TdEmit.Instance.CreateHelpConstraint(ctx.Apply(Help), ctx.Apply(Constraint), ctx.Apply(Name));
        }

        // -------------------
        #endregion
        #region Inner NodeFactory class

        private class NodeFactory : Factory<TdHelpConstraint, Builder>
        {
            protected override TdHelpConstraint CreateErrorNode(ref LocationInfo location)
            {
                return new TdHelpConstraint(ref location);
            }

            protected override TdHelpConstraint CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdHelpConstraint(text);
            }

            public override Builder CreateBuilder(TdHelpConstraint node)
            {
                return new Builder(node);
            }
        }

        // -------------------
        #endregion
        #region Serialization support

        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdHelpConstraint>
        {
            /// <summary>
            /// Identifies this node type in a serialized stream; changing it would stop data
            /// written earlier from reading back as this type.
            /// </summary>
            public override long Key => TdHelpConstraint.uniqueKey;
            protected override void WriteChildren(TdHelpConstraint node, SerializerContext ctx)
            {
                // The write order Help, Constraint, Name must match the read order in
                // CreateObject.
                ctx.Write(node.Help);
                ctx.Write(node.Constraint);
                ctx.Write(node.Name);
            }

            protected override TdHelpConstraint CreateObject(SerializerContext ctx)
            {
                // Values are read back in the write order and cast, so a stream that is out of
                // step fails here with an InvalidCastException.
                var __help = (TdKeyword)ctx.Read();
                var __constraint = (SqlKeyword)ctx.Read();
                var __name = (SqlName)ctx.Read();

                // Uses the filler constructor, so deserialized nodes skip the null check.
                return new TdHelpConstraint(__help, __constraint, __name, 0);
            }
        }

        /// <summary/>
        private const long uniqueKey = 639276723624055748L;

        // -------------------
        #endregion
        #region BuilderClass
        /// <summary/>
        public class Builder : CompoundBuilder<TdHelpConstraint>
        {
            /// <summary>
            /// Member that can hold either a plain name or a nested builder for it.
            /// </summary>
            private BaseBuilder.Member<SqlName> name;

            /// <summary/>
            public Builder(TdHelpConstraint origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // The origin's Name is copied unconditionally, unlike the optional member in
                    // builders that have one.
                    name.Value = origin.Name;
                }
            }

            /// <summary/>
            public override int TypeId => TdConstants.HelpConstraint;

            /// <summary/>
            public SqlName Name
            {
                get => name.Value;
                // Null is rejected at assignment time, so a missing name cannot be set through
                // this property.
                set => name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
            }

            /// <summary/>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref name);
            }

            /// <summary/>
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }

            /// <summary/>
            public MemberProxy<SqlName> GetNameSlot()
            {
                // The proxy reaches the name field by reference, so writes through it change this
                // builder's member in place.
                return CreateMemberProxy(this, b => ref b.name);
            }

            /// <summary/>
            protected override TdHelpConstraint BuildImpl()
            {
                if (Origin != null)
                {

                    // With an origin, the result is a Copy of it that keeps the origin's Help and
                    // Constraint and takes the name from this builder.
                    return Origin.Copy(
                        name.GetValue(), 
                        CopyTrackerToken);
                }

                try
                {
                    // Without an origin, only the name and Comments are passed, so the keyword
                    // members are left to TdEmit.HelpConstraint.
                    return TdEmit.Instance.HelpConstraint(name.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null-member failure from the emitter, such as an unset name, is reported
                    // as the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }

        }

        // -------------------
        #endregion
    }
}
