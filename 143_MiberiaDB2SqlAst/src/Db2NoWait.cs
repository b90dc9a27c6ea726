/*
 * Represents the DB2 NOWAIT clause as an immutable node with a single keyword member. The
 * validating constructors reject a null keyword, Copy and Replace rebuild the node through
 * Db2Emit, and the Serializer writes and reads that one keyword. The nested Builder has no
 * editable members: it either copies its origin or asks Db2Emit for a new NoWait node carrying the
 * collected comments.
 */
namespace Miberia.DB2.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    /// Node type NoWait.
    /// <code>
    /// Grammar:
    ///   | NoWait ( NOWAIT->NOWAIT )
    /// </code>
    public class Db2NoWait : Db2Compound
    {
        public readonly Db2Keyword NOWAIT;

        /// <summary>The name of this node type.</summary>
        public const String NodeName = "NoWait";

        /// <summary>
        /// Validation runs in the constructor initializer; a null keyword throws
        /// ArgumentNullException with ParamName "NOWAIT".
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2NoWait(Db2Keyword nOWAIT)
        : this(MemberValidation(nOWAIT)? nOWAIT : default, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(Db2Keyword nOWAIT)
        {
            string message = (nOWAIT == null? "NOWAIT": default);
            if (message != null)
            {
                throw new System.ArgumentNullException(message, "Db2NoWait must not contain null members."); 
            }

            return true;
        }

        /// <summary>
        /// Assigns with no null check; the int only tells this overload apart from the validating
        /// one, and the Serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2NoWait(Db2Keyword nOWAIT, int __filler)
        : base(0)
        {
            this.NOWAIT = nOWAIT;
        }

        [ExcludeFromCodeCoverage]
        internal Db2NoWait(Db2Keyword nOWAIT, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(nOWAIT)? nOWAIT : default)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2NoWait(ref LocationInfo locationInfo, Db2Keyword nOWAIT)
        : base(ref locationInfo, false)
        {
            this.NOWAIT = nOWAIT;
        }

        /// <summary>
        /// The error-node constructors leave NOWAIT null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2NoWait(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2NoWait(Zenletia.Common.AST.Sequence<PlainAtom> text)
        : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2NoWait(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected  Db2NoWait(PlainAtom node)
        : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.NoWait;

        /// <summary>
        /// The only slot is 0, holding NOWAIT; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => slot.Fill(this.NOWAIT),
            _ => throw new System.ArgumentException("Index out of bounds"),
        };

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<Db2NoWait, Builder> Factory
        {
            get
            {
                // Created on first access and reused afterwards.
                return factory ??= new NodeFactory();
            }
        }
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public Db2NoWait Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The copy reuses this node's keyword; the only thing that differs is the copy
            // tracking.
            var newNode = Db2Emit.Instance.CreateNoWait(this.NOWAIT);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The keyword goes through the replacer context, and a new node is emitted even if it
            // did not change.
            return Db2Emit.Instance.CreateNoWait(ctx.Apply(this.NOWAIT));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<Db2NoWait, Builder>
        {

            protected override Db2NoWait CreateErrorNode(ref LocationInfo location)
            {
                return new Db2NoWait(ref location);
            }

            protected override Db2NoWait CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new Db2NoWait(text);
            }

            public override Builder CreateBuilder(Db2NoWait node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<Db2NoWait>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(Db2NoWait node, SerializerContext ctx)
            {
                // The single keyword is all that is stored, and CreateObject reads it back the
                // same way.
                ctx.Write(node.NOWAIT);
            }

            protected override Db2NoWait CreateObject(SerializerContext ctx)
            {
                // Goes through the filler constructor, so stored data is not checked for null.
                return new Db2NoWait((Db2Keyword)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Returned as Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723740434570L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2NoWait>
        {
            public Builder(Db2NoWait origin = null): base(origin) 
            {
            }

            public override Int32 TypeId {
                get { return Db2Constants.NoWait; }
            }

            /// <summary>
            /// With an origin, the origin is copied through Copy. Without one, Db2Emit builds the
            /// node from Comments alone, and an ArgumentNullException becomes the builder's
            /// missing-member exception.
            /// </summary>
            protected override Db2NoWait BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(this.CopyTrackerToken);
                }

                try
                {
                    return Db2Emit.Instance.NoWait(Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
