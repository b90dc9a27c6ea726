/*
 * Holds the Oracle DROP ANY VIEW privilege as a syntax-tree node, extending the plain view-drop
 * grant with an Any keyword placed after Drop and before View. Keyword-taking internal
 * constructors validate that no keyword is null before storing anything. Protected overloads for
 * deserialization and error recovery bypass that validation. The child order Drop, Any, View is
 * shared by GetSlot and by the nested Serializer's write and read methods. Copy, Replace and the
 * Builder all create their results through OraEmit.Instance.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
#pragma warning disable CA1200
    /// <summary>
    /// <para>Grammar definition: </para>
    /// <para>DROP ANY VIEW</para>
    /// </summary>
    public class OraDropAnyViewGrant : SqlDropViewGrant
    {
        /// <summary>
        /// Readonly and only assigned by the keyword constructors, so each error-node constructor
        /// leaves it null.
        /// </summary>
        [After("Drop")]
        public readonly SqlKeyword Any;

        public new const string NodeName = "DropAnyViewGrant";
        private static readonly Nil InitToken;
        private static OraDropAnyViewGrant.NodeFactory factory;
        /// <summary>
        /// Exposed as Serializer.Key to tag this node type in serialized output.
        /// </summary>
        private const long uniqueKey = 639276723779501641L;

        /// <summary>
        /// The validation call runs in the initializer, so a null keyword fails before the base
        /// constructor is reached. The ternary passes drop unchanged when validation succeeds.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDropAnyViewGrant(
          SqlKeyword drop,
          SqlKeyword any,
          SqlKeyword view)
          : this(OraDropAnyViewGrant.MemberValidation(drop, any, view) ? drop : null, any, view, 0)
        {
        }

        /// <summary>
        /// Evaluates drop, any and view in that order and puts the first null one's name into the
        /// exception. For example, with only view null, the parameter name is "View". It returns
        /// true purely so it can be used inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
          SqlKeyword drop,
          SqlKeyword any,
          SqlKeyword view)
        {
            string str = drop == null ? "Drop" : (any == null ? "Any" : (view == null ? "View" : null));
            if (str != null)
                throw new ArgumentNullException(str, "OraDropAnyViewGrant must not contain null members.");
            return true;
        }

        /// <summary>
        /// No validation here. The int filler exists only to give this overload a distinct
        /// signature from the internal three-keyword one, and CreateObject depends on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDropAnyViewGrant(
          SqlKeyword drop,
          SqlKeyword any,
          SqlKeyword view,
          int __filler)
          : base(drop, view, 0)
        {
            Nil initToken = InitToken;
            this.Any = any;
        }

        /// <summary>
        /// Validates like the three-keyword constructor, then keeps the source location through the
        /// ref LocationInfo overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDropAnyViewGrant(
          SqlKeyword drop,
          SqlKeyword any,
          SqlKeyword view,
          ref LocationInfo locationInfo)
          : this(ref locationInfo, OraDropAnyViewGrant.MemberValidation(drop, any, view) ? drop : null, any, view)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraDropAnyViewGrant(
          ref LocationInfo locationInfo,
          SqlKeyword drop,
          SqlKeyword any,
          SqlKeyword view)
          : base(ref locationInfo, drop, view)
        {
            Nil initToken = InitToken;
            this.Any = any;
        }

        /// <summary>
        /// Error node from a location and flag; Any is never assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDropAnyViewGrant(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
            Nil initToken = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraDropAnyViewGrant(Sequence<PlainAtom> text)
          : base(text)
        {
            Nil initToken = InitToken;
        }

        /// <summary>
        /// Hard-codes true as the error flag; NodeFactory uses it for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDropAnyViewGrant(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
            Nil initToken = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraDropAnyViewGrant(PlainAtom node)
          : base(node)
        {
            Nil initToken = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.DropAnyViewGrant;

        /// <summary>
        /// Positions follow the grammar: 0 Drop, 1 Any, 2 View. Anything else throws, in line with
        /// SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)this.Drop);
                case 1:
                    return slot.Fill((Atom)this.Any);
                case 2:
                    return slot.Fill((Atom)this.View);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// The factory is instantiated on the first read and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OraDropAnyViewGrant, OraDropAnyViewGrant.Builder> Factory
        {
            get => OraDropAnyViewGrant.factory ?? (OraDropAnyViewGrant.factory = new OraDropAnyViewGrant.NodeFactory());
        }

        /// <summary>
        /// Creates a new node through OraEmit from the same keyword references and reports it, with
        /// the optional token source, to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraDropAnyViewGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraDropAnyViewGrant node = OraEmit.Instance.CreateDropAnyViewGrant(this.Drop, this.Any, this.View);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Builds a new node from each child after ctx.Apply, leaving this node untouched.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateDropAnyViewGrant(ctx.Apply<SqlKeyword>(this.Drop), ctx.Apply<SqlKeyword>(this.Any), ctx.Apply<SqlKeyword>(this.View));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        /// <summary>
        /// Accessing OraLanguageServices.InitToken guarantees that type is initialized before this
        /// node type is first used.
        /// </summary>
        static OraDropAnyViewGrant() => InitToken = OraLanguageServices.InitToken;

        /// <summary>
        /// Wires the generic factory to the text and location error constructors and to a Builder
        /// seeded with an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : 
          Zenletia.Common.AST.Factory<OraDropAnyViewGrant, OraDropAnyViewGrant.Builder>
        {
            protected override OraDropAnyViewGrant CreateErrorNode(
              ref LocationInfo location)
            {
                return new OraDropAnyViewGrant(ref location);
            }

            protected override OraDropAnyViewGrant CreateErrorNode(
              Sequence<PlainAtom> text)
            {
                return new OraDropAnyViewGrant(text);
            }

            public override OraDropAnyViewGrant.Builder CreateBuilder(
              OraDropAnyViewGrant node)
            {
                return new OraDropAnyViewGrant.Builder(node);
            }
        }

        /// <summary>
        /// MEF exports this as an ISerializerDelegate so it is discovered by composition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : 
          CompoundSerializer<OraDropAnyViewGrant>
        {
            public override long Key => OraDropAnyViewGrant.uniqueKey;

            /// <summary>
            /// CreateObject reads children in this exact Drop, Any, View order.
            /// </summary>
            protected override void WriteChildren(
              OraDropAnyViewGrant node,
              SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Any);
                ctx.Write(node.View);
            }

            protected override OraDropAnyViewGrant CreateObject(
              SerializerContext ctx)
            {
                // Because arguments are evaluated left to right, the reads fill drop, any and view
                // in turn. The filler overload does not null-check them.
                return new OraDropAnyViewGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraDropAnyViewGrant>
        {
            public Builder(OraDropAnyViewGrant origin = null)
              : base(origin)
            {
            }

            public override int TypeId => OraConstants.DropAnyViewGrant;

            /// <summary>
            /// When an origin exists, the result is its copy with CopyTrackerToken. Otherwise
            /// OraEmit builds from the comments, and a null-member ArgumentNullException is
            /// rethrown as the builder's missing-member exception.
            /// </summary>
            protected override OraDropAnyViewGrant BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.DropAnyViewGrant(this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
#pragma warning restore CA1200
}
