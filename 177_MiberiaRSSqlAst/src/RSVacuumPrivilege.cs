/*
 * Holds a privilege node with a single PgKeyword child, Vacuum, exposed through one slot and
 * written as the only serialized child. Validating constructors reject a null keyword. The
 * int-tagged constructor rebuilds nodes during deserialization without checks, and the remaining
 * constructors make error nodes. Copy and Replace build new nodes through RSEmit.Instance. The
 * nested Builder either copies its origin or passes only its comments to RSEmit.Instance.
 */
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

namespace Miberia.RS.Sql.Ast
{
     public class RSVacuumPrivilege : RSCompound, ISqlObjectPrivileges
    {
        /// <summary>
        /// Typed as PgKeyword, unlike the SqlKeyword children of RSTruncateTablePrivilege, so the
        /// deserialization cast and the replacement call use PgKeyword too. It stays null on error
        /// nodes.
        /// </summary>
        public readonly PgKeyword Vacuum;

        public const string NodeName = "VacuumPrivilege";

        private const long uniqueKey = 639276723832909115L;

        /// <summary>
        /// Validation runs in the argument list because a constructor-initializer allows no
        /// statements; a null vacuum throws before the unchecked constructor is reached.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal RSVacuumPrivilege(PgKeyword vacuum) : this(MemberValidation(vacuum) ? vacuum  : null, 0)
        {
          }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgKeyword vacuum)
        {
              // A null vacuum yields the name Vacuum for the exception; any other value passes.
              String error = (vacuum == null) ? nameof(Vacuum) : null;
          
            if (error != null)
            {
                throw new System.ArgumentNullException(error, "RSVacuumPrivilege must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Skips validation; the Serializer calls it with whatever keyword it reads.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSVacuumPrivilege(PgKeyword vacuum, int __filler) : base(0)
        {
            Vacuum = vacuum;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal RSVacuumPrivilege(PgKeyword vacuum, ref Zenletia.Common.AST.LocationInfo locationInfo ) : this(ref   locationInfo, MemberValidation(vacuum) ? vacuum  : null)
        {
        }

        /// <summary>
        /// Sets Vacuum on a normal node, passing false as the error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSVacuumPrivilege(ref Zenletia.Common.AST.LocationInfo locationInfo, PgKeyword vacuum) 
                : base(ref  locationInfo, false)
        {
            Vacuum = vacuum;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSVacuumPrivilege(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref   locationInfo,   isError)
        {
        }

        /// <summary>
        /// Error node from raw text, made by NodeFactory; Vacuum stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSVacuumPrivilege(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Location-only error node: the true flag marks it as an error, and Vacuum is not
        /// assigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSVacuumPrivilege(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref   locationInfo,  true)
        {
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSVacuumPrivilege(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return  RSConstants.VacuumPrivilege; }
        }

        /// <summary>
        /// Index 0 is the only valid slot; any other index, such as 1, throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Vacuum);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            get { return 1; }
        }


        /// <summary>
        /// Filled on the first use of Factory and then reused.
        /// </summary>
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<RSVacuumPrivilege, Builder> Factory {
            get {
                return factory ??  ( factory = new NodeFactory());
            }
        }


        /// <summary>
        /// No child can be replaced, so the copy shares this node's Vacuum keyword; TrackCopy links
        /// it to the optional token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public RSVacuumPrivilege Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            RSVacuumPrivilege copy = RSEmit.Instance.CreateVacuumPrivilege(Vacuum);
            this.TrackCopy(copy,  trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes Vacuum through the context, which may swap it, and wraps the result in a new
        /// node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return RSEmit.Instance.CreateVacuumPrivilege(ctx.Apply<PgKeyword>( Vacuum));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory     : Factory<RSVacuumPrivilege, Builder>
        {
            protected override RSVacuumPrivilege CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                   return new RSVacuumPrivilege(ref  location);
            }

            protected override RSVacuumPrivilege CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new RSVacuumPrivilege(text);
            }

            public override Builder CreateBuilder(RSVacuumPrivilege node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Found through composition by its ISerializerDelegate export and matched to this node
        /// type by Key.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSVacuumPrivilege>
        {
        
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren
                (RSVacuumPrivilege node, Zenletia.Common.Serialization.SerializerContext ctx) 
            {
                ctx.Write(node.Vacuum);
            }

            /// <summary>
            /// Reads the single child and casts it to PgKeyword, so data holding a different node
            /// type throws InvalidCastException.
            /// </summary>
            protected override RSVacuumPrivilege CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new RSVacuumPrivilege((PgKeyword)ctx.Read(), 0);
            }
        }
    
        /// <summary>
        /// Keeps no Vacuum value, so changes made through it cannot alter the keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<RSVacuumPrivilege>
        {
        
            public Builder(RSVacuumPrivilege origin = null) : base(origin)
            {
                
            }
            public override int TypeId
            {
                get { return RSConstants.VacuumPrivilege; }
            }

            /// <summary>
            /// An origin is copied with tracking. Without one, only Comments go to
            /// RSEmit.Instance.VacuumPrivilege, and an ArgumentNullException is rethrown as the
            /// base builder's missing-member error.
            /// </summary>
            protected override RSVacuumPrivilege BuildImpl()
            {
                if (Origin != null) 
                    return Origin.Copy(CopyTrackerToken);

                try
                {
                   return RSEmit.Instance.VacuumPrivilege(  Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

    }
}
