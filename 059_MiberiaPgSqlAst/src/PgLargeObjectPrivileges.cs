/*
 * Models two keywords, Large followed by Object, as an immutable syntax-tree node that serves as a
 * privileged-object type. The internal constructors reject null keywords and chain to protected
 * constructors that store them; the error constructors leave both keywords null. GetSlot, the
 * serializer and Replace all handle Large before Object. Copy and Replace build new nodes through
 * PgEmit. The nested Builder has no editable members, so it either copies an origin or asks PgEmit
 * for a fresh node carrying only the comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
	public class PgLargeObjectPrivileges : PgCompound, ISqlPrivilegedObjectType
    {

        public readonly SqlKeyword Large;
        public readonly SqlKeyword Object;

        public const string NodeName = "LargeObjectPrivileges";

        /// <summary>
        /// Returned as Serializer.Key to tag this node type for the serialization framework.
        /// </summary>
        private const long uniqueKey = 639276723731832483L;

        /// <summary>
        /// The conditional forces MemberValidation to run in the constructor initializer; because
        /// validation throws on any null, the null branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgLargeObjectPrivileges(SqlKeyword large, SqlKeyword @object)
            : this(MemberValidation(large, @object) ? large : null, @object, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword large, SqlKeyword @object)
        {
            // Large is checked before Object, so when both are null the exception names Large.
            string argName = null == large ? "Large" : null == @object ? "Object" : null;
            if (null != argName)
                throw new ArgumentNullException(argName, "PgLargeObjectPrivileges must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// The int argument only selects this overload. It skips validation, and the serializer
        /// relies on that to rebuild nodes from read values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgLargeObjectPrivileges(SqlKeyword large, SqlKeyword @object, int __filler)
            : base(0)
        {
            Large = large;
            Object = @object;
        }
        
        [ExcludeFromCodeCoverage]
        internal PgLargeObjectPrivileges(SqlKeyword large, SqlKeyword @object, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(large, @object) ? large : null, @object)
        { }

        /// <summary>
        /// Passes false as the error flag, unlike the error constructors further down.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgLargeObjectPrivileges(ref LocationInfo locationInfo, SqlKeyword large, SqlKeyword @object)
            : base(ref locationInfo, false)
        {
            Large = large;
            Object = @object;
        }
        
        /// <summary>
        /// Error-node constructors assign neither keyword, so Large and Object are null on error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgLargeObjectPrivileges(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
		}

        [ExcludeFromCodeCoverage]
        protected internal PgLargeObjectPrivileges(Sequence<PlainAtom> text)
            : base(text)
        {
		}

        [ExcludeFromCodeCoverage]
        protected internal PgLargeObjectPrivileges(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
		}

        [ExcludeFromCodeCoverage]
        protected PgLargeObjectPrivileges(PlainAtom node)
            : base(node)
        {
		}


        [ExcludeFromCodeCoverage]
        protected override int AstType{ get { return PgConstants.LargeObjectPrivileges; } } 

        /// <summary>
        /// Index 0 yields Large and 1 yields Object, agreeing with SlotCount of 2; any other index
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (0 == index) return slot.Fill(Large);
            else if (1 == index) return slot.Fill(Object);
            else throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount{ get { return 2; } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgLargeObjectPrivileges, Builder>
        {
            override protected PgLargeObjectPrivileges CreateErrorNode(ref LocationInfo location)
            { return new PgLargeObjectPrivileges(ref location); }

            override protected PgLargeObjectPrivileges CreateErrorNode(Sequence<PlainAtom> text)
            { return new PgLargeObjectPrivileges(text); }

            public override Builder CreateBuilder(PgLargeObjectPrivileges node)
            { return new Builder(node); }
        }
        
        /// <summary>
        /// Created lazily on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<PgLargeObjectPrivileges, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Both keywords are reused from this node, so the copy differs only in identity, and
        /// TrackCopy records it against trackerTokenSource.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgLargeObjectPrivileges Copy(ICopyTrackerTokenSource trackerTokenSource = null) 
        {
            PgLargeObjectPrivileges copy = PgEmit.Instance.CreateLargeObjectPrivileges(Large, Object);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
    
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgLargeObjectPrivileges> 
        {
            override public long Key { get { return PgLargeObjectPrivileges.uniqueKey; } }
            override protected void WriteChildren(PgLargeObjectPrivileges node, SerializerContext ctx)
            { 
                ctx.Write(node.Large);
                ctx.Write(node.Object);
            }
            /// <summary>
            /// Arguments are evaluated left to right, so the reads return Large then Object in the
            /// order WriteChildren wrote them.
            /// </summary>
            override protected PgLargeObjectPrivileges CreateObject(SerializerContext ctx)
            { return new PgLargeObjectPrivileges((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0); }
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each keyword passes through the replacer context before the node is rebuilt.
            return PgEmit.Instance.CreateLargeObjectPrivileges(ctx.Apply(Large), ctx.Apply(Object));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgLargeObjectPrivileges>
        {
            /// <summary>
            /// There are no member fields to seed, so the origin is only stored by the base class.
            /// </summary>
            public Builder(PgLargeObjectPrivileges origin = null)
            : base(origin)
            {
            }

            public override int TypeId{ get{ return PgConstants.LargeObjectPrivileges; } }

            override protected PgLargeObjectPrivileges BuildImpl() 
            {
                // With an origin the keywords are copied unchanged. Without one, PgEmit receives
                // nothing but the collected comments, and any ArgumentNullException it raises
                // becomes the missing-member exception.
                if (null != Origin) return Origin.Copy(CopyTrackerToken);
                try
                {
                    return PgEmit.Instance.LargeObjectPrivileges(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

    }

}
