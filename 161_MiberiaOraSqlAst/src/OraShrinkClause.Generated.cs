/*
 * Models the shrink clause of an Ora ALTER TABLE as an immutable node: the required SHRINK and
 * SPACE keywords, then optional COMPACT and CASCADE keywords. Nodes come from validating internal
 * constructors, from Copy and Replace through OraEmit.Instance, or from the nested Builder, which
 * holds one tri-state flag per optional keyword. The four children are exposed by slot index and
 * serialized in the fixed order Shrink, Space, Compact, Cascade.
 */
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast {
    public class OraShrinkClause : OraAlterTableProperties {
        public readonly OraKeyword Shrink;
        public readonly SqlKeyword Space;
        /// <summary>
        /// Empty when COMPACT is absent.
        /// </summary>
        public readonly Option<OraKeyword> Compact;
        /// <summary>
        /// Empty when CASCADE is absent.
        /// </summary>
        public readonly Option<SqlKeyword> Cascade;
        public const String NodeName = "ShrinkClause";
        private static NodeFactory factory = null;
        /// <summary>
        /// Returned as Key by the nested Serializer to tag this node type in serialized data.
        /// </summary>
        private const Int64 uniqueKey = 639276723778293822;
        
        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so a null Shrink or Space
        /// throws before the base constructor. It only returns true, so shrink passes through
        /// unchanged, and the optional members are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraShrinkClause(OraKeyword shrink, SqlKeyword space, Option<OraKeyword> compact, Option<SqlKeyword> cascade)
                :this(MemberValidation(shrink, space) ? shrink : null, space, compact, cascade, 0) { 
        }
        
        [ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(OraKeyword shrink, SqlKeyword space) {
            // Shrink is checked before Space. For example, both null gives memberName "Shrink".
            string memberName = (shrink == null ? "Shrink" : (space == null ? "Space" : null));
            if (memberName != null) {
                throw new ArgumentNullException(memberName, "OraShrinkClause must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The Int32 only separates this overload's signature from the validating one. The
        /// Serializer calls it directly when rebuilding a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraShrinkClause(OraKeyword shrink, SqlKeyword space, Option<OraKeyword> compact, Option<SqlKeyword> cascade, Int32 __filler)
                : base(0) {
            this.Shrink = shrink;
            this.Space = space;
            this.Compact = compact;
            this.Cascade = cascade;
        }
        
        /// <summary>
        /// Same validation as the first internal constructor, plus the source location; isError
        /// false marks a well-formed node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraShrinkClause(OraKeyword shrink, SqlKeyword space, Option<OraKeyword> compact, Option<SqlKeyword> cascade, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(shrink, space) ? shrink : null, space, compact, cascade) { 
        }
        
        [ExcludeFromCodeCoverage]
        protected OraShrinkClause(ref LocationInfo locationInfo, OraKeyword shrink, SqlKeyword space, Option<OraKeyword> compact, Option<SqlKeyword> cascade)
                : base(ref locationInfo, false) {
            this.Shrink = shrink;
            this.Space = space;
            this.Compact = compact;
            this.Cascade = cascade;
        }
        
        [ExcludeFromCodeCoverage]
        protected OraShrinkClause(ref LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError) {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal OraShrinkClause(Sequence<PlainAtom> text)
                : base(text) {
        }
        
        /// <summary>
        /// Error node from a location: isError true, with the members left at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraShrinkClause(ref LocationInfo locationInfo)
                : base(ref locationInfo, true) {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraShrinkClause(PlainAtom node)
                : base(node) {
        }
        
        [ExcludeFromCodeCoverage]
        protected override Int32 AstType {
            get {
                return OraConstants.ShrinkClause;
            }
        }
        
        /// <summary>
        /// Slots 0 and 1 are the required keywords, and slots 2 and 3 are options filled through
        /// their own Fill. The index order must agree with SlotCount 4, and any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot) {
            switch (index) {
                case 0:
                    return slot.Fill(this.Shrink);
                case 1:
                    return slot.Fill(this.Space);
                case 2:
                    return this.Compact.Fill(ref slot);
                case 3:
                    return this.Cascade.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount {
            get {
                return 4;
            }
	    }
      
        [ExcludeFromCodeCoverage]
        public static Factory<OraShrinkClause, OraShrinkClause.Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Each flag is tri-state: null keeps the current option, true inserts the keyword and
        /// false drops it. For example, Copy(compact: false) on SHRINK SPACE COMPACT CASCADE gives
        /// SHRINK SPACE CASCADE. Shrink and Space are always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraShrinkClause Copy(System.Nullable<bool> compact = null, System.Nullable<bool> cascade = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            // COMPACT is made from Keyword.Compact cast to OraKeyword, and CASCADE from the ANSI
            // Keyword.Cascade cast to SqlKeyword, matching the option types of the two members.
            var result = OraEmit.Instance.CreateShrinkClause(this.Shrink, this.Space, compact.HasValue ? (compact.Value ? (Option<OraKeyword>) (OraKeyword) (Keyword.Compact) : Option.Empty) : this.Compact, cascade.HasValue ? (cascade.Value ? (Option<SqlKeyword>) (SqlKeyword) (Miberia.AnsiSql.AST.Keyword.Cascade) : Option.Empty) : this.Cascade);
            TrackCopy(result, trackerTokenSource);
          	return result;
        }

        /// <summary>
        /// Applies ctx to all four children in slot order and builds a new node through OraEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return OraEmit.Instance.CreateShrinkClause(ctx.Apply(this.Shrink), ctx.Apply(this.Space), ctx.Apply(this.Compact), ctx.Apply(this.Cascade));
        }

        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraShrinkClause, OraShrinkClause.Builder> {

            protected override OraShrinkClause CreateErrorNode(ref LocationInfo location) {
                return new OraShrinkClause(ref location);
            }

            protected override OraShrinkClause CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraShrinkClause(text);
            }

            public override OraShrinkClause.Builder CreateBuilder(OraShrinkClause node) {
                return new OraShrinkClause.Builder(node);
            }
        }
      
        [ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate)) ]
        internal class Serializer : CompoundSerializer<OraShrinkClause> {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// The optional members go through their own Serialize, so empty values are recorded
            /// too. The order must match CreateObject.
            /// </summary>
            protected override void WriteChildren(OraShrinkClause node, SerializerContext ctx) {
                ctx.Write(node.Shrink);
                ctx.Write(node.Space);
                node.Compact.Serialize(ctx);
                node.Cascade.Serialize(ctx);
            }
            /// <summary>
            /// Arguments evaluate left to right, so the two keywords and then both options are read
            /// back in the order WriteChildren wrote them.
            /// </summary>
            protected override OraShrinkClause CreateObject(SerializerContext ctx) {
                return new OraShrinkClause((OraKeyword)(ctx.Read()), (SqlKeyword)(ctx.Read()), Option<OraKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), 0);
            }
        }       

        /// <summary>
        /// <para>ShrinkClause: Builder </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraShrinkClause> {
            
            /// <summary>
            /// Null leaves the origin's Compact as it is on a copy; true or false forces COMPACT on
            /// or off.
            /// </summary>
            private System.Nullable<bool> compact;
            
            /// <summary>
            /// Same tri-state rule as compact, applied to CASCADE.
            /// </summary>
            private System.Nullable<bool> cascade;
            
            /// <summary>
            /// <para>ShrinkClause.</para>
            /// </summary>
            /// <param name="origin">The origin.</param>
            public Builder(OraShrinkClause origin = null)
                        : base(origin) {
                // Only keywords that are present become true. Absent ones leave the flag null,
                // which Copy also treats as "keep", so an empty option stays empty.
                if (origin != null) {
                    if (origin.Compact.HasValue) {
                        this.compact = origin.Compact.HasValue;
                    }
                    if (origin.Cascade.HasValue) {
                        this.cascade = origin.Cascade.HasValue;
                    }
                }
            }
            
            public override Int32 TypeId {
                get {
                    return OraConstants.ShrinkClause;
                }
            }
            /// <value>
            /// <para>Compact</para>
            /// </value>
            public System.Nullable<bool> Compact { 
                get {
                    return this.compact;
                }
                
                // SetModified flags the change; null restores the keep-origin behaviour.
                set {
                    this.compact = value;
                    SetModified();
                }
            }
            /// <value>
            /// <para>Cascade</para>
            /// </value>
            public System.Nullable<bool> Cascade { 
                get {
                    return this.cascade;
                }
                
                set {
                    this.cascade = value;
                    SetModified();
                }
            }
            /// <summary>
            /// With an origin, both flags go to Copy. Otherwise OraEmit builds from the flags and
            /// Comments, and an ArgumentNullException is rethrown as the builder's missing-member
            /// exception.
            /// </summary>
            protected override OraShrinkClause BuildImpl() {
                if (this.Origin != null) {
                    return this.Origin.Copy(this.compact, this.cascade, this.CopyTrackerToken);
                }
                try {
                	return OraEmit.Instance.ShrinkClause(this.compact, this.cascade, this.Comments);
                } catch (ArgumentNullException exc) {
                    throw this.GetMissingMemberException(exc);
                }
            }
        }
    }
}
