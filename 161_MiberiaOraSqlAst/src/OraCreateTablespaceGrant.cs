/*
 * Represents a tablespace grant as an immutable tree node with two required keywords, Create and
 * Tablespace, and no optional part. The internal constructors validate both keywords before the
 * base constructor runs. The protected constructors assign without checks and serve
 * deserialization and error nodes. GetSlot exposes the two children by position, the Serializer
 * writes and reads them in that same order, and Copy and Replace build new nodes through OraEmit.
 * The Builder has no settable members, so it either copies an origin or asks OraEmit for a node
 * with comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
    public class OraCreateTablespaceGrant : OraCompound, ISqlGrant
    {
        public readonly SqlKeyword Create;
        public readonly SqlKeyword Tablespace;
        public const string NodeName = "CreateTablespaceGrant";
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to identify this node type during serialization.
        /// </summary>
        private const long uniqueKey = 639276723779392669L;

        /// <summary>
        /// The check sits in the chained call's arguments, so a null Create or Tablespace throws
        /// before any field or base constructor is touched.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateTablespaceGrant(SqlKeyword create, SqlKeyword tablespace)
            : this(MemberValidation(create, tablespace) ? create : null,
            tablespace, 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, SqlKeyword tablespace)
        {
            // Create is tested first, so when both are null the exception reports "Create"; the
            // true result exists only so the call fits in an initializer expression.
            string paramName = create == null ? "Create" : tablespace == null ? "Tablespace" : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "OraCreateTablespaceGrant must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Assigns without validation; the int parameter only keeps this overload apart from the
        /// two-keyword internal one, and Serializer.CreateObject relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateTablespaceGrant(SqlKeyword create, SqlKeyword tablespace, int __filler)
            : base(0)
        {
            this.Create = create;
            this.Tablespace = tablespace;
        }

        /// <summary>
        /// Validates like the two-argument constructor, then passes the location to the base with
        /// the error flag false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateTablespaceGrant(SqlKeyword create, SqlKeyword tablespace, ref LocationInfo locationInfo)
            : this(ref locationInfo,
            MemberValidation(create, tablespace) ? create : null,
            tablespace) { }
        [ExcludeFromCodeCoverage]
        protected OraCreateTablespaceGrant(ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword tablespace)
            : base(ref locationInfo, false)
        {

            this.Create = create;
            this.Tablespace = tablespace;
        }
        /// <summary>
        /// Leaves Create and Tablespace null and forwards only the location and error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateTablespaceGrant(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal OraCreateTablespaceGrant(Sequence<PlainAtom> text)
            : base(text) { }
        /// <summary>
        /// Always passes true for the error flag; NodeFactory calls it for location-only error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCreateTablespaceGrant(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected OraCreateTablespaceGrant(PlainAtom node)
            : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.CreateTablespaceGrant; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is Create and slot 1 is Tablespace; any other index throws, in line with
            // SlotCount returning 2.
            if (index == 0) return slot.Fill(Create);
            if (index == 1) return slot.Fill(Tablespace);
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<OraCreateTablespaceGrant, Builder> Factory
        {
            // Built on first access and reused from the static field afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        /// <summary>
        /// Takes no member arguments because there is nothing optional to toggle; the copy reuses
        /// both keywords and is linked to this node through the tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCreateTablespaceGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateCreateTablespaceGrant(Create, Tablespace);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to both children in slot order and builds a new node from the
            // results.
            return OraEmit.Instance.CreateCreateTablespaceGrant(ctx.Apply(Create), ctx.Apply(Tablespace));
        }
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraCreateTablespaceGrant, Builder>
        {
            protected override OraCreateTablespaceGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraCreateTablespaceGrant(ref location);
            }
            protected override OraCreateTablespaceGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraCreateTablespaceGrant(text);
            }

            public override Builder CreateBuilder(OraCreateTablespaceGrant node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCreateTablespaceGrant>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(OraCreateTablespaceGrant node, SerializerContext ctx)
            {
                // Must stay in step with CreateObject, which reads Create first and Tablespace
                // second.
                ctx.Write(node.Create);
                ctx.Write(node.Tablespace);
            }

            protected override OraCreateTablespaceGrant CreateObject(SerializerContext ctx)
            {
                // C# evaluates the arguments left to right, so the first read value becomes Create
                // and the second becomes Tablespace.
                return new OraCreateTablespaceGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCreateTablespaceGrant>
        {
            public Builder(OraCreateTablespaceGrant origin = null)
                : base(origin)
            {
            }
            public override int TypeId
            {
                get { return OraConstants.CreateTablespaceGrant; }
            }
            protected override OraCreateTablespaceGrant BuildImpl()
            {
                // An origin is rebuilt through Copy with CopyTrackerToken. Otherwise OraEmit
                // creates the node from Comments alone, and an ArgumentNullException becomes the
                // builder's missing-member exception.
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.CreateTablespaceGrant(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
