/*
 * Defines the 'ExcludeKeyword' syntax-tree node, a TdIncludeOrExcludeKeyword variant that wraps a
 * single SQL keyword in its Exclude field. Validating constructors reject a null keyword, while
 * error constructors build nodes at a location or over raw text without setting it. Generic tree
 * code reads the keyword as the only slot, and the exported serializer writes and reads it under a
 * fixed key. Copy and Replace emit new nodes through TdEmit.Instance. The nested Builder copies an
 * origin node when it has one and otherwise asks TdEmit for a fresh node.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System.ComponentModel.Composition;
    using System;
    using System.Diagnostics.CodeAnalysis;
    
    /// <summary>
    /// Represents a node of type 'ExcludeKeyword' in the AST
    /// </summary>
    public class TdExcludeKeyword : TdIncludeOrExcludeKeyword
    {
        /// <summary>
        /// The conditional always forwards exclude once MemberValidation returns, because that
        /// method throws for null. The 0 argument picks the unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdExcludeKeyword(SqlKeyword exclude) : 
                this(MemberValidation(exclude) ? exclude : default, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming Exclude when the keyword is null. Otherwise it
        /// returns true, so it can be used inside constructor initializers.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword exclude)
        {
            string badMember = exclude is null ? nameof (Exclude) : null;
            if (badMember is not null)
            {
                throw new System.ArgumentNullException(
                    badMember, $"{nameof (TdExcludeKeyword)} must not contain null members.");
            }
            
            return true;
        }

        /// <summary>
        /// Assigns without validation. Deserialization uses this path too, so whatever keyword is
        /// read from the stream is stored as is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdExcludeKeyword(SqlKeyword exclude, int __filler) : base(0)
        {
            this.Exclude = exclude;
        }

        /// <summary>
        /// Runs the same null check as the plain validating constructor, but the node also records
        /// the supplied source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdExcludeKeyword(SqlKeyword exclude, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(exclude) ? exclude : default)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdExcludeKeyword(ref LocationInfo locationInfo, SqlKeyword exclude) : base(ref locationInfo, false)
        {
            this.Exclude = exclude;
        }

        /// <summary>
        /// This and the remaining constructors leave Exclude null. The location-only and text forms
        /// are the ones the factory uses for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdExcludeKeyword(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdExcludeKeyword(Sequence<PlainAtom> text) : 
                base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdExcludeKeyword(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdExcludeKeyword(PlainAtom node) : 
                base(node)
        {
        }
        
        /// <summary>Gets the node name: "ExcludeKeyword".</summary>
        public const string NodeName = "ExcludeKeyword";

        /// <summary>
        /// Non-null on nodes from the validating constructors, and null on error nodes.
        /// </summary>
        public readonly SqlKeyword Exclude;
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.ExcludeKeyword;
            }
        }

        /// <summary>
        /// Exclude is slot 0. Any index other than 0 throws, consistent with SlotCount returning 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Exclude);

                default:
                {
                    throw new System.ArgumentException("Index out of bounds");
                }
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdExcludeKeyword, Builder>
        {
            protected override TdExcludeKeyword CreateErrorNode(ref LocationInfo location)
            {
                return new TdExcludeKeyword(ref location);
            }

            protected override TdExcludeKeyword CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdExcludeKeyword(text);
            }

            public override Builder CreateBuilder(TdExcludeKeyword node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Filled on the first read of Factory and kept for later calls.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>Create a new node of type 'TdExcludeKeyword'.</summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdExcludeKeyword, Builder> Factory
        {
            get {
                return factory ??= new NodeFactory();
            }
        }

        /// <summary>
        /// Perform a deep copy of the subtree rooted at this node.
        /// The resulting subtree will be detached and can be attached to any other tree.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdExcludeKeyword Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Emits a replacement node with the current keyword via TdEmit, then links the
            // original and the copy through TrackCopy.
            TdExcludeKeyword ret = TdEmit.Instance.CreateExcludeKeyword(this.Exclude);
            this.TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to the keyword and emits a new node from the result, leaving
            // this readonly node untouched.
            TdExcludeKeyword ret = TdEmit.Instance.CreateExcludeKeyword(ctx.Apply(this.Exclude));
            return ret;
        }

        /// <summary>
        /// MEF export. WriteChildren and CreateObject must keep the same child order, here just the
        /// one keyword, and Key ties serialized data to this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdExcludeKeyword>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(TdExcludeKeyword node, SerializerContext ctx)
            {
                ctx.Write(node.Exclude);
            }

            protected override TdExcludeKeyword CreateObject(SerializerContext ctx)
            {
                return new TdExcludeKeyword((SqlKeyword)ctx.Read(), 0);
            }
        }

        private const long uniqueKey = 639276723624033460L;
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdExcludeKeyword>
        {
            public Builder(TdExcludeKeyword origin = default) : 
                    base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    // Returns the same type constant as the node's AstType.
                    return TdConstants.ExcludeKeyword;
                }
            }

            protected override TdExcludeKeyword BuildImpl()
            {
                // With an origin, the build is a tracked copy of it, and no other builder state is
                // consulted.
                if (this.Origin is not null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                
                try
                {
                    return TdEmit.Instance.ExcludeKeyword(this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null-argument failure while emitting is reported as the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
