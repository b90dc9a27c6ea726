using System;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Syntax node for a privilege option holding one keyword child, Privileges; it counts as a
    /// monitor privilege option wherever one is accepted.
    /// </summary>
    public class TdPrivilegeOption : TdCompound, ITdMonitorPrivilegeOption
    {
        public readonly SqlKeyword Privileges;

        public const string NodeName = "PrivilegeOption";

        /// <summary>
        /// Initializes a new instance of the <see cref="TdPrivilegeOption" class./>
        /// </summary
        /// <param name="privileges">The value for Privileges. Can't be null.</param>
        internal TdPrivilegeOption(SqlKeyword privileges)
            : this(MemberValidation(privileges) ? privileges : null, 0)
        {
        }

        /// <summary>
        /// Returns true only so the check can sit inside a constructor initializer; it throws
        /// before any base constructor runs if the keyword is null.
        /// </summary>
        private static bool MemberValidation(SqlKeyword privileges)
        {
            // The message names the public field, not the constructor parameter, so the error
            // points at the node member that is missing.
            var argument = privileges is null ? nameof(Privileges) : null;
            if (argument != null)
            {
                throw new ArgumentNullException(argument, "TdPrivilegeOption must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdPrivilegeOption" class./>
        /// This constructor is for internal use only. Use TdEmit methods to create a new node.
        /// </summary
        protected TdPrivilegeOption(SqlKeyword privileges, int __filler) :
            base(0)
        {
            // The filler constructor skips validation, so a null here is kept as is; callers must
            // check first or, like the serializer, trust the stored data.
            this.Privileges = privileges;
        }

        /// <summary>
        /// Same null check as the plain constructor, but it also records where the node sits in the
        /// source text.
        /// </summary>
        internal TdPrivilegeOption(SqlKeyword privileges, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(privileges) ? privileges : null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdPrivilegeOption" class./>
        /// This constructor is for internal use only. Use TdEmit methods to create a new node.
        /// </summary
        protected TdPrivilegeOption(ref LocationInfo locationInfo, SqlKeyword privileges) :
            base(ref locationInfo, false)
        {
            this.Privileges = privileges;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdPrivilegeOption" class./>
        /// This constructor is for internal use only. Use TdEmit methods to create a new node.
        /// </summary
        protected TdPrivilegeOption(ref LocationInfo locationInfo, bool isError)
        :
            base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdPrivilegeOption" class./>
        /// This constructor is for internal use only. Use TdEmit methods to create a new node.
        /// </summary
        /// <param name="text">Wrapped text.</param>
        protected internal TdPrivilegeOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdPrivilegeOption" class./>
        /// This constructor is for internal use only. Use TdEmit methods to create a new node.
        /// </summary
        protected internal TdPrivilegeOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdPrivilegeOption" class./>
        /// This constructor is for internal use only. Use TdEmit methods to create a new node.
        /// </summary
        protected TdPrivilegeOption(PlainAtom node)
            : base(node)
        {
        }

        protected override int AstType => TdConstants.PrivilegeOption;

        /// <summary>
        /// Slot 0 is the only child; any other index throws, which matches SlotCount of 1.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(Privileges);
            }

            throw new ArgumentException("Index out of bounds");
        }

        protected override int SlotCount => 1;

        private class NodeFactory : Factory<TdPrivilegeOption, TdPrivilegeOption.Builder>
        {
            protected override TdPrivilegeOption CreateErrorNode(ref LocationInfo location)
            {
                return new TdPrivilegeOption(ref location);
            }

            protected override TdPrivilegeOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdPrivilegeOption(text);
            }

            public override Builder CreateBuilder(TdPrivilegeOption node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created lazily without locking, so two threads may each build a factory; this is
        /// harmless because the factory holds no state.
        /// </summary>
        public static Factory<TdPrivilegeOption, TdPrivilegeOption.Builder> Factory =>
            factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Goes through TdEmit, so the clone gets the same child object rather than a deep copy,
        /// and the copy is recorded against the tracker when one is given.
        /// </summary>
        public TdPrivilegeOption Copy(ICopyTrackerTokenSource trackerTokenSource=null)
        {
            var clone = TdEmit.Instance.CreatePrivilegeOption(this.Privileges);
            TrackCopy(clone, trackerTokenSource);
            return clone;
        }

        /// <summary>
        /// Rebuilds the node from whatever the replacer returns for its child, so a null result
        /// ends in the null check and throws.
        /// </summary>
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TdEmit.Instance.CreatePrivilegeOption(
                ctx.Apply(Privileges));
        }

        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdPrivilegeOption>
        {
            /// <summary>
            /// This key tags the type in the serialized stream; changing it makes previously stored
            /// data unreadable.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdPrivilegeOption node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Privileges);
            }

            protected override TdPrivilegeOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads the child in the same order WriteChildren wrote it and uses the unchecked
                // constructor.
                return new TdPrivilegeOption((SqlKeyword)ctx.Read(), 0);
            }
        }

        static readonly Nil InitToken = TdLanguageServices.InitToken;

        private static NodeFactory factory;

        private const long uniqueKey = 639276723623572054L;

        public class Builder: CompoundBuilder<TdPrivilegeOption>
        {

            public Builder(TdPrivilegeOption origin = null) : base(origin)
            {
            }

            public override int TypeId => TdConstants.PrivilegeOption;

            /// <summary>
            /// With an origin the builder simply copies it, since this node has no settable
            /// members.
            /// </summary>
            protected override TdPrivilegeOption BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(this.CopyTrackerToken);
                }

                try
                {
                    return TdEmit.Instance.PrivilegeOption(this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null from TdEmit is turned into the builder's missing member error.
                    throw GetMissingMemberException(e);
                }
            }
        }

        public override LanguageServices Services => TdLanguageServices.Instance;
    }
}
