/*
 * Defines fourteen SQL keyword node types that each wrap one enum of keyword kinds inside the
 * shared SqlKeyword base, storing the kind by casting it to Keyword. Every class has two internal
 * constructors, one taking EmitMetadata and one taking source text with AtomMetadata, plus an
 * implicit conversion from its enum that goes through the factory methods on SqlEmit.Instance. A
 * nested Serializer in each class is exported through MEF as an ISerializerDelegate. That
 * serializer creates a blank node through the parameterless constructor and identifies itself with
 * a long Key that differs in every class. Each class takes its node index once, at type
 * initialization, from Atom.GetNodeIndex and reports it through NodeIndex.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Node for a ModifiesOrReads kind; the base SqlKeyword holds the value as a Keyword, and this
    /// class adds only its own type tag, node index and serializer.
    /// </summary>
    public class SqlModifiesOrReadsKeyword : SqlKeyword
    {
        /// <summary>
        /// Static readonly, so it is assigned once when the type is initialized and every instance
        /// of this class returns the same number from NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        /// <summary>
        /// Returned as the nested Serializer's Key; all fourteen classes here use different
        /// constants, so a class added by copying this one needs a value of its own.
        /// </summary>
        const long uniqueKey = 639276723486646735L;

        /// <summary>
        /// The nested Serializer makes blank instances with this; the empty body adds nothing
        /// beyond the base parameterless constructor, and protected access lets derived types call
        /// it too.
        /// </summary>
        protected SqlModifiesOrReadsKeyword() { }

        /// <summary>
        /// ExcludeFromCodeCoverage keeps these one-line overrides out of coverage figures; AstType
        /// ties the node to its tag in SqlConstants.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.ModifiesOrReadsKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        /// <summary>
        /// A cast between enum types keeps the underlying number, so each ModifiesOrReads member
        /// must have the same value as the Keyword member it stands for; a member with value 7
        /// becomes Keyword value 7. This overload takes no keyword text.
        /// </summary>
        internal SqlModifiesOrReadsKeyword(ModifiesOrReads kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) { }

        /// <summary>
        /// Same cast as above, but this overload also passes the keyword text to the base and takes
        /// AtomMetadata instead of EmitMetadata.
        /// </summary>
        internal SqlModifiesOrReadsKeyword(string text, ModifiesOrReads kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) { }

        /// <summary>
        /// Lets a bare ModifiesOrReads value be used where this node is expected; construction goes
        /// to the shared SqlEmit.Instance factory with default(Comments) instead of caller-supplied
        /// comments.
        /// </summary>
        public static implicit operator SqlModifiesOrReadsKeyword(ModifiesOrReads kind)
        {
            return SqlEmit.Instance.ModifiesOrReadsKeyword(kind, default(Comments));
        }

        /// <summary>
        /// MEF exports this nested type under ISerializerDelegate so a composition container can
        /// discover it; the new modifier hides the Serializer member inherited from the base.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<SqlModifiesOrReadsKeyword>, ISerializerDelegate
        {
            /// <summary>
            /// The context is not read; the node comes back blank from the parameterless
            /// constructor.
            /// </summary>
            protected override SqlModifiesOrReadsKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlModifiesOrReadsKeyword();
            }

            public override long Key { get { return SqlModifiesOrReadsKeyword.uniqueKey; } }
        }
    }
    /// <summary>
    /// Same pattern for NewOldKeyword kinds, with its own tag, index and key.
    /// </summary>
    public class SqlNewOldKeyword : SqlKeyword
    {
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        const long uniqueKey = 639276723486646852L;

        protected SqlNewOldKeyword() { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.NewOldKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        /// <summary>
        /// The NewOldKeyword value is cast numerically to Keyword, so both enums must give a
        /// keyword the same number.
        /// </summary>
        internal SqlNewOldKeyword(NewOldKeyword kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) { }

        internal SqlNewOldKeyword(string text, NewOldKeyword kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) { }

        /// <summary>
        /// Conversion through SqlEmit.Instance.NewOldKeyword, with default(Comments).
        /// </summary>
        public static implicit operator SqlNewOldKeyword(NewOldKeyword kind)
        {
            return SqlEmit.Instance.NewOldKeyword(kind, default(Comments));
        }

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<SqlNewOldKeyword>, ISerializerDelegate
        {
            protected override SqlNewOldKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlNewOldKeyword();
            }

            public override long Key { get { return SqlNewOldKeyword.uniqueKey; } }
        }
    }
    /// <summary>
    /// Keyword node for NoOrContains kinds; it differs from its neighbours only in the enum, the
    /// SqlConstants tag and the serializer key.
    /// </summary>
    public class SqlNoOrContainsKeyword : SqlKeyword
    {
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        const long uniqueKey = 639276723486646961L;

        protected SqlNoOrContainsKeyword() { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.NoOrContainsKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        /// <summary>
        /// No text here; the text-bearing overload below pairs with AtomMetadata.
        /// </summary>
        internal SqlNoOrContainsKeyword(NoOrContains kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) { }

        internal SqlNoOrContainsKeyword(string text, NoOrContains kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) { }

        /// <summary>
        /// Writing a NoOrContains value where this node type is expected calls this conversion,
        /// which uses the factory and default(Comments).
        /// </summary>
        public static implicit operator SqlNoOrContainsKeyword(NoOrContains kind)
        {
            return SqlEmit.Instance.NoOrContainsKeyword(kind, default(Comments));
        }

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<SqlNoOrContainsKeyword>, ISerializerDelegate
        {
            protected override SqlNoOrContainsKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlNoOrContainsKeyword();
            }

            public override long Key { get { return SqlNoOrContainsKeyword.uniqueKey; } }
        }
    }
    /// <summary>
    /// Keyword node for ObjectNameKeyword kinds, following the same construction and serialization
    /// scheme.
    /// </summary>
    public class SqlObjectNameKeyword : SqlKeyword
    {
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        const long uniqueKey = 639276723486647073L;

        protected SqlObjectNameKeyword() { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.ObjectNameKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        /// <summary>
        /// The enum value keeps its number when cast to Keyword; a mismatch between the two enums
        /// would store a different keyword.
        /// </summary>
        internal SqlObjectNameKeyword(ObjectNameKeyword kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) { }

        internal SqlObjectNameKeyword(string text, ObjectNameKeyword kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) { }

        public static implicit operator SqlObjectNameKeyword(ObjectNameKeyword kind)
        {
            return SqlEmit.Instance.ObjectNameKeyword(kind, default(Comments));
        }

        /// <summary>
        /// Exported so the composition container can find it; its Key comes from the class constant
        /// above.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<SqlObjectNameKeyword>, ISerializerDelegate
        {
            protected override SqlObjectNameKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlObjectNameKeyword();
            }

            public override long Key { get { return SqlObjectNameKeyword.uniqueKey; } }
        }
    }
    /// <summary>
    /// Keyword node for OctetsCharactersKeyword kinds.
    /// </summary>
    public class SqlOctetsCharactersKeyword : SqlKeyword
    {
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        const long uniqueKey = 639276723486647183L;

        protected SqlOctetsCharactersKeyword() { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.OctetsCharactersKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        /// <summary>
        /// Cast preserves the number, so OctetsCharactersKeyword and Keyword must agree on values.
        /// </summary>
        internal SqlOctetsCharactersKeyword(OctetsCharactersKeyword kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) { }

        internal SqlOctetsCharactersKeyword(string text, OctetsCharactersKeyword kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) { }

        public static implicit operator SqlOctetsCharactersKeyword(OctetsCharactersKeyword kind)
        {
            return SqlEmit.Instance.OctetsCharactersKeyword(kind, default(Comments));
        }

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<SqlOctetsCharactersKeyword>, ISerializerDelegate
        {
            /// <summary>
            /// Returns a blank node through the protected parameterless constructor; ctx is unused.
            /// </summary>
            protected override SqlOctetsCharactersKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlOctetsCharactersKeyword();
            }

            public override long Key { get { return SqlOctetsCharactersKeyword.uniqueKey; } }
        }
    }
    /// <summary>
    /// Keyword node for OnlyOuterKeyword kinds, using the same two-constructor, one-conversion,
    /// one-serializer layout.
    /// </summary>
    public class SqlOnlyOuterKeyword : SqlKeyword
    {
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        const long uniqueKey = 639276723486647295L;

        protected SqlOnlyOuterKeyword() { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.OnlyOuterKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        internal SqlOnlyOuterKeyword(OnlyOuterKeyword kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) { }

        internal SqlOnlyOuterKeyword(string text, OnlyOuterKeyword kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) { }

        /// <summary>
        /// Passes default(Comments), so nodes made by this conversion get no caller-supplied
        /// comments.
        /// </summary>
        public static implicit operator SqlOnlyOuterKeyword(OnlyOuterKeyword kind)
        {
            return SqlEmit.Instance.OnlyOuterKeyword(kind, default(Comments));
        }

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<SqlOnlyOuterKeyword>, ISerializerDelegate
        {
            protected override SqlOnlyOuterKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlOnlyOuterKeyword();
            }

            public override long Key { get { return SqlOnlyOuterKeyword.uniqueKey; } }
        }
    }
    /// <summary>
    /// Keyword node for OnOffKeyword kinds.
    /// </summary>
    public class SqlOnOffKeyword : SqlKeyword
    {
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        const long uniqueKey = 639276723486647405L;

        protected SqlOnOffKeyword() { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.OnOffKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        /// <summary>
        /// The enum value is cast numerically into the base Keyword field.
        /// </summary>
        internal SqlOnOffKeyword(OnOffKeyword kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) { }

        internal SqlOnOffKeyword(string text, OnOffKeyword kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) { }

        public static implicit operator SqlOnOffKeyword(OnOffKeyword kind)
        {
            return SqlEmit.Instance.OnOffKeyword(kind, default(Comments));
        }

        /// <summary>
        /// Discovered through MEF as an ISerializerDelegate, like the other nested serializers
        /// here.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<SqlOnOffKeyword>, ISerializerDelegate
        {
            protected override SqlOnOffKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlOnOffKeyword();
            }

            public override long Key { get { return SqlOnOffKeyword.uniqueKey; } }
        }
    }
    /// <summary>
    /// Keyword node for OuterJoinType kinds; unlike most neighbours its parameterless constructor
    /// is private.
    /// </summary>
    public class SqlOuterJoinTypeKeyword : SqlKeyword
    {
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        const long uniqueKey = 639276723486647549L;

        /// <summary>
        /// Private, so only this class and its nested Serializer can make a blank instance; a
        /// derived type would have to chain to one of the internal constructors.
        /// </summary>
        private SqlOuterJoinTypeKeyword() { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.OuterJoinTypeKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        /// <summary>
        /// OuterJoinType values are cast numerically to Keyword, so each must match its Keyword
        /// counterpart.
        /// </summary>
        internal SqlOuterJoinTypeKeyword(OuterJoinType kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) { }

        internal SqlOuterJoinTypeKeyword(string text, OuterJoinType kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) { }

        /// <summary>
        /// Conversion through SqlEmit.Instance.OuterJoinTypeKeyword, with default(Comments).
        /// </summary>
        public static implicit operator SqlOuterJoinTypeKeyword(OuterJoinType kind)
        {
            return SqlEmit.Instance.OuterJoinTypeKeyword(kind, default(Comments));
        }

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<SqlOuterJoinTypeKeyword>, ISerializerDelegate
        {
            protected override SqlOuterJoinTypeKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlOuterJoinTypeKeyword();
            }

            public override long Key { get { return SqlOuterJoinTypeKeyword.uniqueKey; } }
        }
    }
    /// <summary>
    /// Keyword node for ParameterStyle kinds; the class name drops the Keyword suffix its
    /// neighbours use, but it still derives from SqlKeyword.
    /// </summary>
    public class SqlParameterStyle : SqlKeyword
    {
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        const long uniqueKey = 639276723486647666L;

        /// <summary>
        /// Private like the one in SqlOuterJoinTypeKeyword; the nested Serializer can still reach
        /// it because nested types see private members.
        /// </summary>
        private SqlParameterStyle() { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.ParameterStyle; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        /// <summary>
        /// Cast keeps the underlying number of the ParameterStyle value.
        /// </summary>
        internal SqlParameterStyle(ParameterStyle kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) { }

        internal SqlParameterStyle(string text, ParameterStyle kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) { }

        /// <summary>
        /// Goes through SqlEmit.Instance.ParameterStyle, which has no Keyword suffix either.
        /// </summary>
        public static implicit operator SqlParameterStyle(ParameterStyle kind)
        {
            return SqlEmit.Instance.ParameterStyle(kind, default(Comments));
        }

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<SqlParameterStyle>, ISerializerDelegate
        {
            protected override SqlParameterStyle CreateObject(SerializerContext ctx)
            {
                return new SqlParameterStyle();
            }

            public override long Key { get { return SqlParameterStyle.uniqueKey; } }
        }
    }
    /// <summary>
    /// Keyword node for PivotUnpivotKeywords kinds; its constructors are declared text-first, which
    /// changes nothing about how they work.
    /// </summary>
    public class SqlPivotUnpivotKeyword : SqlKeyword
    {
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        const long uniqueKey = 639276723486647773L;

        protected SqlPivotUnpivotKeyword() { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.PivotUnpivotKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        /// <summary>
        /// Carries source text and AtomMetadata; the plural enum is cast to Keyword like the
        /// singular ones elsewhere.
        /// </summary>
        internal SqlPivotUnpivotKeyword(string text, PivotUnpivotKeywords kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) { }

        internal SqlPivotUnpivotKeyword(PivotUnpivotKeywords kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) { }

        /// <summary>
        /// Converts through SqlEmit.Instance.PivotUnpivotKeyword, with default(Comments).
        /// </summary>
        public static implicit operator SqlPivotUnpivotKeyword(PivotUnpivotKeywords kind)
        {
            return SqlEmit.Instance.PivotUnpivotKeyword(kind, default(Comments));
        }

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<SqlPivotUnpivotKeyword>, ISerializerDelegate
        {
            protected override SqlPivotUnpivotKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlPivotUnpivotKeyword();
            }

            public override long Key { get { return SqlPivotUnpivotKeyword.uniqueKey; } }
        }
    }
    /// <summary>
    /// Keyword node for RefValueKeyword kinds.
    /// </summary>
    public class SqlRefValueKeyword : SqlKeyword
    {
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        const long uniqueKey = 639276723486647889L;

        protected SqlRefValueKeyword() { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.RefValueKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        /// <summary>
        /// The RefValueKeyword number is carried into Keyword unchanged by the cast.
        /// </summary>
        internal SqlRefValueKeyword(RefValueKeyword kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) { }

        internal SqlRefValueKeyword(string text, RefValueKeyword kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) { }

        public static implicit operator SqlRefValueKeyword(RefValueKeyword kind)
        {
            return SqlEmit.Instance.RefValueKeyword(kind, default(Comments));
        }

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<SqlRefValueKeyword>, ISerializerDelegate
        {
            /// <summary>
            /// A blank node from the protected constructor; ctx is not consulted.
            /// </summary>
            protected override SqlRefValueKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlRefValueKeyword();
            }

            public override long Key { get { return SqlRefValueKeyword.uniqueKey; } }
        }
    }
    /// <summary>
    /// Keyword node for RelyNorelyKeyword kinds.
    /// </summary>
    public class SqlRelyNorelyKeyword : SqlKeyword
    {
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        const long uniqueKey = 639276723486648000L;

        protected SqlRelyNorelyKeyword() { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.RelyNorelyKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        /// <summary>
        /// Cast between enums by value; both enums must number each keyword the same way.
        /// </summary>
        internal SqlRelyNorelyKeyword(RelyNorelyKeyword kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) { }

        internal SqlRelyNorelyKeyword(string text, RelyNorelyKeyword kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) { }

        public static implicit operator SqlRelyNorelyKeyword(RelyNorelyKeyword kind)
        {
            return SqlEmit.Instance.RelyNorelyKeyword(kind, default(Comments));
        }

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<SqlRelyNorelyKeyword>, ISerializerDelegate
        {
            protected override SqlRelyNorelyKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlRelyNorelyKeyword();
            }

            public override long Key { get { return SqlRelyNorelyKeyword.uniqueKey; } }
        }
    }
    /// <summary>
    /// Keyword node for ReturnBehaviorKeyword kinds, with a private parameterless constructor like
    /// SqlOuterJoinTypeKeyword and SqlParameterStyle.
    /// </summary>
    public class SqlReturnBehaviorKeyword : SqlKeyword
    {
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        const long uniqueKey = 639276723486648116L;

        /// <summary>
        /// Private, so blank instances come only from this class and its nested Serializer.
        /// </summary>
        private SqlReturnBehaviorKeyword() { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.ReturnBehaviorKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        internal SqlReturnBehaviorKeyword(ReturnBehaviorKeyword kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) { }

        internal SqlReturnBehaviorKeyword(string text, ReturnBehaviorKeyword kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) { }

        /// <summary>
        /// Conversion through SqlEmit.Instance.ReturnBehaviorKeyword, with default(Comments).
        /// </summary>
        public static implicit operator SqlReturnBehaviorKeyword(ReturnBehaviorKeyword kind)
        {
            return SqlEmit.Instance.ReturnBehaviorKeyword(kind, default(Comments));
        }

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<SqlReturnBehaviorKeyword>, ISerializerDelegate
        {
            protected override SqlReturnBehaviorKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlReturnBehaviorKeyword();
            }

            public override long Key { get { return SqlReturnBehaviorKeyword.uniqueKey; } }
        }
    }
    /// <summary>
    /// Keyword node for SqlRollupCube kinds; it is the last of the fourteen and follows the same
    /// layout.
    /// </summary>
    public class SqlRollUpCubeKeyword : SqlKeyword
    {
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        const long uniqueKey = 639276723486648225L;

        protected SqlRollUpCubeKeyword() { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.RollUpCubeKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        /// <summary>
        /// The text-bearing overload comes first in this class; the SqlRollupCube value is cast to
        /// Keyword by number.
        /// </summary>
        internal SqlRollUpCubeKeyword(string text, SqlRollupCube kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) { }

        internal SqlRollUpCubeKeyword(SqlRollupCube kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) { }

        /// <summary>
        /// Converts through SqlEmit.Instance.RollUpCubeKeyword; the enum name and factory method
        /// differ in case and prefix.
        /// </summary>
        public static implicit operator SqlRollUpCubeKeyword(SqlRollupCube kind)
        {
            return SqlEmit.Instance.RollUpCubeKeyword(kind, default(Comments));
        }

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<SqlRollUpCubeKeyword>, ISerializerDelegate
        {
            /// <summary>
            /// Returns a blank node through the protected constructor; ctx is unused.
            /// </summary>
            protected override SqlRollUpCubeKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlRollUpCubeKeyword();
            }

            public override long Key { get { return SqlRollUpCubeKeyword.uniqueKey; } }
        }
    }
}
