/*
 * Holds a privilege node made of two keyword children, Truncate then Table, exposed in that order
 * through two slots and written in that order by the serializer. Validating constructors reject
 * either keyword being null. Unchecked constructors serve deserialization and error nodes. Copies
 * and replacements go through RSEmit.Instance. The nested Builder carries no keyword state: it
 * either copies its origin or passes only its comments to RSEmit.Instance.
 */
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

namespace Miberia.RS.Sql.Ast
{
     public class RSTruncateTablePrivilege : RSCompound, ISqlObjectPrivileges
    {
        /// <summary>
        /// Both keywords are read-only and stay null on error nodes.
        /// </summary>
        public readonly SqlKeyword Truncate;
        public readonly SqlKeyword Table;

        public const string NodeName = "TruncateTablePrivilege";

        private const long uniqueKey = 639276723832907319L;

        /// <summary>
        /// The ternary only hosts the validation call. Table is passed straight through because
        /// both keywords are checked before either is assigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal RSTruncateTablePrivilege(SqlKeyword truncate, SqlKeyword table) : this(MemberValidation(truncate,  table) ? truncate  : null, table, 0)
        {
          }

        /// <summary>
        /// Checks truncate before table, so when both are null the exception names Truncate; only a
        /// null table with a non-null truncate names Table.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword truncate, SqlKeyword table)
        {
              String error = (truncate == null) ? nameof(Truncate) : (table == null) ? nameof(Table) : null;
          
            if (error != null)
            {
                throw new System.ArgumentNullException(error, "RSTruncateTablePrivilege must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked path used by the Serializer; the int only separates this overload from the
        /// validating one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSTruncateTablePrivilege(SqlKeyword truncate, SqlKeyword table, int __filler) : base(0)
        {
            Truncate = truncate;
            Table = table;
        }

        /// <summary>
        /// Validates, then forwards with the location first; the swapped order keeps this overload
        /// apart from the protected one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal RSTruncateTablePrivilege(SqlKeyword truncate, SqlKeyword table, ref Zenletia.Common.AST.LocationInfo locationInfo ) : this(ref   locationInfo, MemberValidation(truncate,  table) ? truncate  : null, table)
        {
        }

        /// <summary>
        /// Assigns both keywords on a normal, non-error node at the given location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSTruncateTablePrivilege(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword truncate, SqlKeyword table) 
                : base(ref  locationInfo, false)
        {
            Truncate = truncate;
            Table = table;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSTruncateTablePrivilege(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref   locationInfo,   isError)
        {
        }

        /// <summary>
        /// The error-node constructors from text and from location leave both keywords null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSTruncateTablePrivilege(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSTruncateTablePrivilege(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref   locationInfo,  true)
        {
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSTruncateTablePrivilege(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return  RSConstants.TruncateTablePrivilege; }
        }

        /// <summary>
        /// Maps index 0 to Truncate and 1 to Table, matching a SlotCount of 2; index 2 or higher
        /// throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Truncate);
                case 1:
                    return slot.Fill(Table);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            get { return 2; }
        }


        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<RSTruncateTablePrivilege, Builder> Factory {
            get {
                return factory ??  ( factory = new NodeFactory());
            }
        }


        /// <summary>
        /// Takes no replacement children, so the copy gets the same keyword instances; TrackCopy
        /// then records the copy with the optional token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public RSTruncateTablePrivilege Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            RSTruncateTablePrivilege copy = RSEmit.Instance.CreateTruncateTablePrivilege(Truncate, Table);
            this.TrackCopy(copy,  trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the context to each keyword separately, Truncate first, and builds a new node
        /// from the results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return RSEmit.Instance.CreateTruncateTablePrivilege(ctx.Apply<SqlKeyword>( Truncate),  ctx.Apply<SqlKeyword>( Table));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory     : Factory<RSTruncateTablePrivilege, Builder>
        {
            protected override RSTruncateTablePrivilege CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                   return new RSTruncateTablePrivilege(ref  location);
            }

            protected override RSTruncateTablePrivilege CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new RSTruncateTablePrivilege(text);
            }

            public override Builder CreateBuilder(RSTruncateTablePrivilege node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSTruncateTablePrivilege>
        {
        
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Order matters here: Truncate is written before Table, and CreateObject reads them in
            /// that order.
            /// </summary>
            protected override void WriteChildren
                (RSTruncateTablePrivilege node, Zenletia.Common.Serialization.SerializerContext ctx) 
            {
                ctx.Write(node.Truncate);
                ctx.Write(node.Table);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the first Read becomes Truncate and the
            /// second becomes Table, mirroring WriteChildren. A value of another type makes the
            /// cast throw InvalidCastException.
            /// </summary>
            protected override RSTruncateTablePrivilege CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new RSTruncateTablePrivilege((SqlKeyword)ctx.Read(),(SqlKeyword)ctx.Read(), 0);
            }
        }
    
        /// <summary>
        /// Holds no keyword fields, so nothing set on it can change the keywords.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<RSTruncateTablePrivilege>
        {
        
            public Builder(RSTruncateTablePrivilege origin = null) : base(origin)
            {
                
            }
            public override int TypeId
            {
                get { return RSConstants.TruncateTablePrivilege; }
            }

            /// <summary>
            /// With an origin, returns a tracked copy of it. Otherwise it asks RSEmit.Instance for
            /// a node, passing only the builder's Comments, and turns an ArgumentNullException into
            /// the base builder's missing-member exception.
            /// </summary>
            protected override RSTruncateTablePrivilege BuildImpl()
            {
                if (Origin != null) 
                    return Origin.Copy(CopyTrackerToken);

                try
                {
                   return RSEmit.Instance.TruncateTablePrivilege(  Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

    }
}
