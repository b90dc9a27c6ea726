/*
 * Models a final part made of a dot operator followed by a count keyword, as a concrete subclass
 * of OraPlSqlBulkExceptionsFinal that can fill the FinalPart child of OraPlSqlBulkExceptions. The
 * internal constructors null-check both children before setting the readonly fields, while the
 * error constructors leave them null. GetSlot, the Serializer, Copy and Replace all take the
 * children in the order Dot, Count. Its Builder has no editable members and builds either by
 * copying an origin or by asking OraEmit for a fresh node.
 */
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// This class has been generated. Do not change it, 
    /// as any change made to it will be lost on the next generation.
    /// </summary>
    public class OraPlSqlBulkExceptionsCount : OraPlSqlBulkExceptionsFinal
    {
        /// <summary>
        /// Dot is slot 0 and the first value serialized, and Count follows as slot 1.
        /// </summary>
        public readonly SqlOperator Dot;
        public readonly SqlKeyword Count;

        public const string NodeName = "PlSqlBulkExceptionsCount";

        /// <summary>
        /// Validation runs in the argument list, so a null child throws before the fields are set.
        /// With both children null, the message names "Dot", the first one checked. The ternary
        /// always yields dot, and the 0 picks the non-validating constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlSqlBulkExceptionsCount(SqlOperator dot, SqlKeyword count) :   
            this(MemberValidation(dot, count) ? dot : null,         count, 0) { }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlOperator dot, SqlKeyword count) 
        {
            var invalidMember = 
                dot == null ? "Dot" :
                count == null ? "Count" :
                null;
            if (invalidMember != null) 
            {
                throw new System.ArgumentNullException(invalidMember, "OraPlSqlBulkExceptionsCount must not contain null members.");
            }
            return true;
        }
    
        /// <summary>
        /// This constructor does not validate, and the int only separates it from the overload
        /// above. The Serializer calls it directly, so children it reads are not null-checked.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlSqlBulkExceptionsCount(SqlOperator dot, SqlKeyword count, int __filler) : base(0) 
        {
            
            Dot = dot;
            Count = count;
        }
        
        /// <summary>
        /// Validates like the first constructor, then records the location with isError false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlSqlBulkExceptionsCount(SqlOperator dot, SqlKeyword count, ref LocationInfo locationInfo) :   
            this(ref locationInfo, MemberValidation(dot, count) ? dot : null,         count) { }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlSqlBulkExceptionsCount(ref LocationInfo locationInfo, SqlOperator dot, SqlKeyword count) : base(ref locationInfo, false) 
        {
            
            Dot = dot;
            Count = count;
        }
        
        /// <summary>
        /// The error forms below set neither child. The location-only form always passes isError
        /// true, and NodeFactory uses it and the text form to create error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlSqlBulkExceptionsCount(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
        {
            
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraPlSqlBulkExceptionsCount(Sequence<PlainAtom> text) : base(text)
        {
            
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraPlSqlBulkExceptionsCount(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlSqlBulkExceptionsCount(PlainAtom node) : base(node)
        {
            
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.PlSqlBulkExceptionsCount; } }

        /// <summary>
        /// Index 0 is Dot and index 1 is Count, matching SlotCount of 2. Any other index throws
        /// ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Dot);
                case 1: return slot.Fill(Count);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Built on the first read of Factory and cached for later reads.
        /// </summary>
        static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<OraPlSqlBulkExceptionsCount, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlSqlBulkExceptionsCount, Builder>
        {
            protected override OraPlSqlBulkExceptionsCount CreateErrorNode(ref LocationInfo location) 
            {
                return new OraPlSqlBulkExceptionsCount(ref location);
            }
        
            protected override OraPlSqlBulkExceptionsCount CreateErrorNode(Sequence<PlainAtom> text) 
            {
                return new OraPlSqlBulkExceptionsCount(text);
            }

            public override Builder CreateBuilder(OraPlSqlBulkExceptionsCount node) 
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Nothing can be swapped. The copy gets the same Dot and Count objects through
        /// OraEmit.Instance, and TrackCopy links it to this node through the optional tracker token
        /// source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new OraPlSqlBulkExceptionsCount Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreatePlSqlBulkExceptionsCount(
                Dot,
                Count);
            TrackCopy(copy, trackerTokenSource);
            
            return copy;
        }
        
        /// <summary>
        /// Each child goes through ctx.Apply in slot order before OraEmit builds the replacement.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) 
        {
            return OraEmit.Instance.CreatePlSqlBulkExceptionsCount(
                ctx.Apply(Dot),
                ctx.Apply(Count));
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlSqlBulkExceptionsCount>
        {
            
            /// <summary>
            /// Returns the fixed uniqueKey. The Export attribute registers this class as an
            /// ISerializerDelegate.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            
            protected override void WriteChildren(OraPlSqlBulkExceptionsCount node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Dot);
                ctx.Write(node.Count);
            }
            
            /// <summary>
            /// Reads the two children back in the order WriteChildren wrote them and casts each one
            /// to its field type.
            /// </summary>
            protected override OraPlSqlBulkExceptionsCount CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new OraPlSqlBulkExceptionsCount(
                    (SqlOperator)ctx.Read(),
                    (SqlKeyword)ctx.Read(), 0);
            }
        }
        
        const long uniqueKey = 639276723780068462L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlSqlBulkExceptionsCount>
        {

            /// <summary>
            /// The builder has no member fields and holds only its origin, so the children of a
            /// built node come either from the origin or from OraEmit.
            /// </summary>
            public Builder(OraPlSqlBulkExceptionsCount origin = null) : base(origin)
            {
            }

            public override int TypeId { get { return OraConstants.PlSqlBulkExceptionsCount; } }

            /// <summary>
            /// With an origin, returns a tracked copy of it. Without one, only Comments go to
            /// OraEmit, and any ArgumentNullException from that call is rethrown as the exception
            /// GetMissingMemberException builds.
            /// </summary>
            protected override OraPlSqlBulkExceptionsCount BuildImpl()
            {
                if(Origin != null)
                    return Origin.Copy(
                        trackerTokenSource: CopyTrackerToken);
                else
                    try
                    {
                        return OraEmit.Instance.PlSqlBulkExceptionsCount(
                            comments: Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
            }
        }
    }
}
