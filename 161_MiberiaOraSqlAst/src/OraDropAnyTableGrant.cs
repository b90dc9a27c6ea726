/*
 * Models the Oracle DROP ANY TABLE privilege as a syntax-tree node: it extends the plain DROP
 * TABLE grant with an Any keyword between the inherited Drop and Table. The internal constructors
 * reject null keywords before anything is stored. The protected filler overload, used by
 * deserialization, and the error-node overloads build nodes without that check. Children appear in
 * Drop, Any, Table order in GetSlot, and the nested Serializer writes and reads them in that same
 * order. Copies, replacements and builder results are all produced through OraEmit.Instance rather
 * than by calling the constructors directly.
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
    /// <para>DROP ANY TABLE</para>
    /// </summary>
    public class OraDropAnyTableGrant : SqlDropTableGrant
    {
        /// <summary>
        /// Readonly and assigned only by the keyword-taking constructors, so every error-node
        /// constructor below leaves it null.
        /// </summary>
        [After("Drop")]
        public readonly SqlKeyword Any;

        public new const string NodeName = "DropAnyTableGrant";
        private static readonly Nil InitToken;
        private static OraDropAnyTableGrant.NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key, so it tags nodes of this type in serialized output.
        /// </summary>
        private const long uniqueKey = 639276723779495763L;

        /// <summary>
        /// MemberValidation either returns true or throws, so the ternary always passes drop
        /// through. Its only job is to run the null check inside the constructor initializer,
        /// before any base constructor executes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDropAnyTableGrant(
          SqlKeyword drop,
          SqlKeyword any,
          SqlKeyword table)
          : this(OraDropAnyTableGrant.MemberValidation(drop, any, table) ? drop : null, any, table, 0)
        {
        }

        /// <summary>
        /// Checks drop, then any, then table, and names only the first null one in the exception.
        /// For example, with drop set and both any and table null, the parameter name is "Any". The
        /// bool result exists only so the call can sit inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
          SqlKeyword drop,
          SqlKeyword any,
          SqlKeyword table)
        {
            string str = drop == null ? "Drop" : (any == null ? "Any" : (table == null ? "Table" : null));
            if (str != null)
                throw new ArgumentNullException(str, "OraDropAnyTableGrant must not contain null members.");
            return true;
        }

        /// <summary>
        /// Builds the node without any null check. The int filler only tells this overload apart
        /// from the validating three-keyword one. Serializer.CreateObject relies on this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDropAnyTableGrant(
          SqlKeyword drop,
          SqlKeyword any,
          SqlKeyword table,
          int __filler)
          : base(drop, table, 0)
        {
            Nil initToken = InitToken;
            this.Any = any;
        }

        /// <summary>
        /// Runs the same validation as the three-keyword constructor and additionally carries the
        /// source location into the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDropAnyTableGrant(
          SqlKeyword drop,
          SqlKeyword any,
          SqlKeyword table,
          ref LocationInfo locationInfo)
          : this(ref locationInfo, OraDropAnyTableGrant.MemberValidation(drop, any, table) ? drop : null, any, table)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraDropAnyTableGrant(
          ref LocationInfo locationInfo,
          SqlKeyword drop,
          SqlKeyword any,
          SqlKeyword table)
          : base(ref locationInfo, drop, table)
        {
            Nil initToken = InitToken;
            this.Any = any;
        }

        /// <summary>
        /// Error node: only the location and the error flag reach the base, and Any stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDropAnyTableGrant(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
            Nil initToken = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraDropAnyTableGrant(Sequence<PlainAtom> text)
          : base(text)
        {
            Nil initToken = InitToken;
        }

        /// <summary>
        /// Always passes true as the error flag; NodeFactory uses this overload for location-based
        /// error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDropAnyTableGrant(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
            Nil initToken = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraDropAnyTableGrant(PlainAtom node)
          : base(node)
        {
            Nil initToken = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.DropAnyTableGrant;

        /// <summary>
        /// Maps positions to children in grammar order: 0 is Drop, 1 is Any, 2 is Table. Any other
        /// index throws, which matches SlotCount of 3.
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
                    return slot.Fill((Atom)this.Table);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// The factory is created on first access and then kept in the static field, so later reads
        /// return the cached instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OraDropAnyTableGrant, OraDropAnyTableGrant.Builder> Factory
        {
            get => OraDropAnyTableGrant.factory ?? (OraDropAnyTableGrant.factory = new OraDropAnyTableGrant.NodeFactory());
        }

        /// <summary>
        /// Rebuilds the node through OraEmit from the same three keyword references, then passes
        /// the new node and the optional token source to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraDropAnyTableGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraDropAnyTableGrant node = OraEmit.Instance.CreateDropAnyTableGrant(this.Drop, this.Any, this.Table);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Runs each child through ctx.Apply and builds a fresh node from the results instead of
        /// modifying this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateDropAnyTableGrant(ctx.Apply<SqlKeyword>(this.Drop), ctx.Apply<SqlKeyword>(this.Any), ctx.Apply<SqlKeyword>(this.Table));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        /// <summary>
        /// Reading OraLanguageServices.InitToken forces that type to initialize before this node
        /// type is first used.
        /// </summary>
        static OraDropAnyTableGrant() => InitToken = OraLanguageServices.InitToken;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : 
          Zenletia.Common.AST.Factory<OraDropAnyTableGrant, OraDropAnyTableGrant.Builder>
        {
            protected override OraDropAnyTableGrant CreateErrorNode(
              ref LocationInfo location)
            {
                return new OraDropAnyTableGrant(ref location);
            }

            protected override OraDropAnyTableGrant CreateErrorNode(
              Sequence<PlainAtom> text)
            {
                return new OraDropAnyTableGrant(text);
            }

            public override OraDropAnyTableGrant.Builder CreateBuilder(
              OraDropAnyTableGrant node)
            {
                return new OraDropAnyTableGrant.Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so composition can pick it up without a
        /// direct reference to it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : 
          CompoundSerializer<OraDropAnyTableGrant>
        {
            public override long Key => OraDropAnyTableGrant.uniqueKey;

            /// <summary>
            /// The write order Drop, Any, Table must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(
              OraDropAnyTableGrant node,
              SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Any);
                ctx.Write(node.Table);
            }

            protected override OraDropAnyTableGrant CreateObject(
              SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads land in drop, any and
                // table. The filler overload skips the null check.
                return new OraDropAnyTableGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraDropAnyTableGrant>
        {
            public Builder(OraDropAnyTableGrant origin = null)
              : base(origin)
            {
            }

            public override int TypeId => OraConstants.DropAnyTableGrant;

            /// <summary>
            /// With an origin, the result is a copy carrying CopyTrackerToken. Otherwise OraEmit
            /// builds the node from the collected comments, and any ArgumentNullException raised
            /// for a null member becomes the builder's missing-member exception.
            /// </summary>
            protected override OraDropAnyTableGrant BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.DropAnyTableGrant(this.Comments);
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
