/*
 * Represents the IdentNameOption grammar node, an option holding one SqlName child, and supplies
 * the plumbing the AST framework needs around it. Nodes are made through the validating
 * constructors or through Builder. Builder's BuildImpl either copies an existing node with a new
 * name or asks TdEmit for a fresh one. Copy and Replace also rebuild through TdEmit instead of
 * changing the node, since IdentName is readonly. GetSlot and SlotCount expose the child to
 * generic traversal, NodeFactory makes error nodes and builders, and Serializer writes and reads
 * the child.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// <syntax rule="IdentNameOption">
    /// nonterminal IdentNameOption
    /// { 
    /// - IdentName 
    /// }
    /// </syntax>
    /// </summary>
    public class TdIdentNameOption : TdOption
    {
        /// <summary>
        /// The only child; it is non-null on nodes from the validating constructors, while the
        /// error-node constructors never assign it.
        /// </summary>
        public readonly SqlName IdentName;

        public new const string NodeName = "IdentNameOption";

        /// <summary>
        /// MemberValidation runs inside the constructor initializer because no statement can come
        /// before the chained call; it either throws or returns true, so the null branch of the
        /// conditional is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdIdentNameOption(SqlName identName)
            : this(MemberValidation(identName) ? identName : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName identName)
        {
            // Yields the name of the null member for the exception's parameter name; with a single
            // member this is either IdentName or null.
            var memberWithNull = identName == null ? nameof(IdentName) : null;
            if (memberWithNull != null)
            {
                throw new ArgumentNullException(memberWithNull, $"{nameof(TdIdentNameOption)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Non-validating constructor; the unused __filler argument only gives it a signature
        /// distinct from the internal one, and Serializer.CreateObject calls it directly, so
        /// deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdIdentNameOption(SqlName identName, int __filler)
            : base(0)
        {
            IdentName = identName;
        }



        /// <summary>
        /// Same validation for a node with a source location; the protected target takes its
        /// arguments in reversed order so the two overloads do not clash.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdIdentNameOption(SqlName identName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(identName) ? identName : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdIdentNameOption(ref LocationInfo locationInfo, SqlName identName)
            : base(ref locationInfo, false)
        {
            IdentName = identName;
        }

        /// <summary>
        /// Error-node path: only the flag and location reach the base, and IdentName stays
        /// unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdIdentNameOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            /* empty child constructor */
        }

        [ExcludeFromCodeCoverage]
        protected internal TdIdentNameOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode to build an error node at a location, always with
        /// isError set to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdIdentNameOption(ref LocationInfo locationInfo)
            : this(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdIdentNameOption(PlainAtom node)
            : base(node)
        {
        }




        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.IdentNameOption;

        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is IdentName; any other index, negative ones included, falls through to the
            // exception, so callers must stay below SlotCount.
            switch (index)
            {
                case 0: return slot.Fill(IdentName);
                default: break;
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<TdIdentNameOption, Builder> Factory
        {
            get
            {
                // Created on first access and then cached in the static field for every later
                // call.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public TdIdentNameOption Copy(SqlName identName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current name, so Copy() with no arguments clones the node
            // as is; the clone comes from TdEmit, and the clone and optional token source are then
            // handed to TrackCopy.
            var clone = TdEmit.Instance.CreateIdentNameOption(identName ?? IdentName);

            TrackCopy(clone, trackerTokenSource);
            return clone;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Builds a new node from whatever ctx.Apply returns for the child, so a replacement
            // below this node yields a new parent rather than an altered one.
            return TdEmit.Instance.CreateIdentNameOption(ctx.Apply<SqlName>(IdentName));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdIdentNameOption, Builder>
        {
            protected override TdIdentNameOption CreateErrorNode(ref LocationInfo location)
            {
                return new TdIdentNameOption(ref location);
            }

            protected override TdIdentNameOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdIdentNameOption(text);
            }

            public override Builder CreateBuilder(TdIdentNameOption node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdIdentNameOption>
        {
            /// <summary>
            /// Fixed per-type key that the exported serializer delegate reports through Key.
            /// </summary>
            private const long uniqueKey = 639276723624189208L;
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdIdentNameOption node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject.
                ctx.Write(node.IdentName);
            }

            protected override TdIdentNameOption CreateObject(SerializerContext ctx)
            {
                // Reads back the single child and uses the non-validating constructor, so a null
                // that was written is stored unchanged.
                return new TdIdentNameOption((SqlName)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdIdentNameOption>
        {
            /// <summary>
            /// Shared by all builder instances and created on the first call to GetIdentNameSlot.
            /// </summary>
            static MemberAccessor<SqlName, Builder> IdentNameSlotAccessor;

            Member<SqlName> identName;

            public Builder(TdIdentNameOption origin = null)
                : base(origin)
            {
                // Seeding from the origin lets BuildImpl copy the origin with just the changed
                // name.
                if (origin != null)
                {
                    this.identName.Value = origin.IdentName;
                }
            }

            public override int TypeId => TdConstants.IdentNameOption;

            public SqlName IdentName
            {
                get { return this.identName.Value; }
                set
                {
                    // Only this setter rejects null; a builder made without an origin starts with
                    // the member unset.
                    if (value == null) throw new ArgumentNullException(nameof(value), $"{nameof(this.IdentName)} value can't be null.");
                    this.identName.SetValue(value, this);
                }
            }

            public TBuilder GetIdentNameBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.identName);
            }

            public void SetIdentNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.identName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetIdentNameSlot()
                => CreateMemberProxy(this, IdentNameSlotAccessor ?? (IdentNameSlotAccessor = new MemberAccessor<SqlName, Builder>(builder => ref builder.identName)));

            protected override TdIdentNameOption BuildImpl()
            {
                // With an origin, the result is a copy carrying the builder's current name and its
                // copy tracker token.
                if (Origin != null)
                {
                    return Origin.Copy(identName: identName.GetValue(), trackerTokenSource: CopyTrackerToken);
                }

                try
                {
                    // Without an origin the node comes from TdEmit, and any ArgumentNullException
                    // it throws is converted into the builder's missing-member exception.
                    return TdEmit.Instance.IdentNameOption(this.identName.GetValue());
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
