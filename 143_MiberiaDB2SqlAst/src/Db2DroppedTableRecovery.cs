/*
 * Represents a DB2 tablespace option made of the keywords DROPPED, a table keyword and RECOVERY,
 * followed by an on/off keyword, as a syntax tree node with readonly fields and four child slots.
 * Nodes come from checked constructors that reject any null child, from Db2Emit calls in Copy and
 * Replace, or from the nested serializer, which writes and reads the four children in slot order.
 * The Builder edits only the on/off setting. It rebuilds through Copy when it started from an
 * existing node and through Db2Emit otherwise. Error nodes carrying only a location or raw text
 * are made by the lazily created NodeFactory.
 */
#nullable enable

using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    public class Db2DroppedTableRecovery : Db2TablespaceBodyOption
    {
        public readonly Db2Keyword DROPPED;
        public readonly SqlKeyword Table;
        public readonly Db2Keyword RECOVERY;
        public readonly SqlOnOffKeyword Keyword;
        /// <summary>
        /// new hides the base option type's NodeName, so this node reports its own name.
        /// </summary>
        public new const string NodeName = "DroppedTableRecovery";
        
        private static NodeFactory? factory;
        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723740774438L;
                
        /// <summary>
        /// Runs MemberValidation inside the constructor initializer, so a null child throws before
        /// any field is set. The conditional always yields dROPPED, because validation either
        /// returns true or throws.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2DroppedTableRecovery(Db2Keyword dROPPED, SqlKeyword table, Db2Keyword rECOVERY, SqlOnOffKeyword keyword)
            :this((MemberValidation(dROPPED, table, rECOVERY, keyword) ? dROPPED : default), table, rECOVERY, keyword, 0) {
	        
	    }
	    
        /// <summary>
        /// Checks the children in declaration order and names only the first null one in the
        /// ArgumentNullException. For example, with table and keyword both null the exception names
        /// Table.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	    private static bool MemberValidation(Db2Keyword dROPPED, SqlKeyword table, Db2Keyword rECOVERY, SqlOnOffKeyword keyword) { 
	        string? name = 
	            dROPPED is null ? nameof(DROPPED) :
	            table is null ? nameof(Table) :
	            rECOVERY is null ? nameof(RECOVERY) :
	            keyword is null ? nameof(Keyword) :
	            null;
	        if (name != null) {
	        	throw new global::System.ArgumentNullException(name, $"{nameof(Db2DroppedTableRecovery)} must not contain null members.");
	         }
	        return true;
	    }
	    /// <summary>
	    /// The __filler argument only separates this unchecked overload from the internal one with
	    /// the same four children. CreateObject relies on it to build nodes without repeating
	    /// validation.
	    /// </summary>
	    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	    protected Db2DroppedTableRecovery(Db2Keyword dROPPED, SqlKeyword table, Db2Keyword rECOVERY, SqlOnOffKeyword keyword, int __filler) : base (0) {
	            DROPPED = dROPPED;
                Table = table;
                RECOVERY = rECOVERY;
                Keyword = keyword;
	    }

        /// <summary>
        /// Same validation as the first constructor, but it records the source location and passes
        /// false as the error flag.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2DroppedTableRecovery(Db2Keyword dROPPED, SqlKeyword table, Db2Keyword rECOVERY, SqlOnOffKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(dROPPED, table, rECOVERY, keyword) ? dROPPED : default), table, rECOVERY, keyword) {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2DroppedTableRecovery(ref LocationInfo locationInfo, Db2Keyword dROPPED, SqlKeyword table, Db2Keyword rECOVERY, SqlOnOffKeyword keyword)
            : base(ref locationInfo, false) {
                DROPPED = dROPPED;
                Table = table;
                RECOVERY = rECOVERY;
                Keyword = keyword;
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2DroppedTableRecovery(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
        
        /// <summary>
        /// Builds an error node from raw text, and the children stay null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2DroppedTableRecovery(Sequence<PlainAtom> text) : base(text) {
        }
        
        /// <summary>
        /// Passes true as the error flag and leaves every child field null. NodeFactory uses it for
        /// error nodes at a location.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2DroppedTableRecovery(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2DroppedTableRecovery(PlainAtom node) : base(node) {
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return Db2Constants.@DroppedTableRecovery;
            }
        }
        
        /// <summary>
        /// Slots 0 to 3 follow the constructor argument order and the serializer's write order. Any
        /// other index throws, so callers must stay below SlotCount.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0:
                    return slot.Fill(DROPPED);
                case 1:
                    return slot.Fill(Table);
                case 2:
                    return slot.Fill(RECOVERY);
                case 3:
                    return slot.Fill(Keyword);
                default:
                    throw new global::System.ArgumentException("Index out of bounds");
            }
        }
        
        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 4;
            }
        }
        
        /// <summary>
        /// The factory is created on first access and reused afterwards.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<Db2DroppedTableRecovery, Db2DroppedTableRecovery.Builder> Factory {
            get {
                return factory ??= new NodeFactory();
            }
        }
                
        /// <summary>
        /// DROPPED, Table and RECOVERY are reused as they are. A null keyword keeps the existing
        /// Keyword node, while a value builds a new on/off keyword through SqlEmit. TrackCopy then
        /// links the result back to this node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2DroppedTableRecovery Copy(OnOffKeyword? keyword = default, ICopyTrackerTokenSource? trackerTokenSource = default) {
            var ret = Db2Emit.Instance.CreateDroppedTableRecovery(DROPPED, Table, RECOVERY, keyword == default ? Keyword : SqlEmit.Instance.OnOffKeyword(keyword.Value, default));
            ret.TrackCopy(this, trackerTokenSource);
            return ret;
        }
        
        /// <summary>
        /// Passes each child through the context in slot order and builds a new node from the
        /// results, so every child can be swapped independently.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
             return Db2Emit.Instance.CreateDroppedTableRecovery(ctx.Apply(DROPPED), ctx.Apply(Table), ctx.Apply(RECOVERY), ctx.Apply(Keyword));
        }


        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<Db2DroppedTableRecovery, Builder> {
            protected override Db2DroppedTableRecovery CreateErrorNode(ref LocationInfo location) 
                   => new Db2DroppedTableRecovery(ref location);

            protected override Db2DroppedTableRecovery CreateErrorNode(Sequence<PlainAtom> text)
                   => new Db2DroppedTableRecovery(text);

               public override Builder CreateBuilder(Db2DroppedTableRecovery node) =>
                    new Builder(node);
        }

        /// <summary>
        /// Exported as an ISerializerDelegate, which lets MEF composition discover it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<Db2DroppedTableRecovery> {
        
            public override long Key {
                get {
                    return uniqueKey;
                }
            }
        
            protected override void WriteChildren(Db2DroppedTableRecovery node, SerializerContext ctx) {
                ctx.Write(node.DROPPED);
                ctx.Write(node.Table);
                ctx.Write(node.RECOVERY);
                ctx.Write(node.Keyword);
            }

            /// <summary>
            /// Reads the children in the order WriteChildren wrote them. It uses the unchecked
            /// constructor, so no null check runs here.
            /// </summary>
            protected override Db2DroppedTableRecovery CreateObject(SerializerContext ctx) {
                return new Db2DroppedTableRecovery((Db2Keyword)ctx.Read()!, (SqlKeyword)ctx.Read()!, (Db2Keyword)ctx.Read()!, (SqlOnOffKeyword)ctx.Read()!, 0);
            }
                
        }



        /// <summary>
        /// Keeps only the on/off kind as a plain OnOffKeyword value, so the other three children
        /// cannot be edited through this builder.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2DroppedTableRecovery> {
                
            OnOffKeyword keyword;
        
            public Builder(Db2DroppedTableRecovery? origin = default)
            : base(origin) {
                if (origin is not null) {
                    // The existing keyword node's Kind is cast back to OnOffKeyword.
                    this.keyword = (OnOffKeyword)origin.Keyword.Kind;
                }
            }
        
            public override int TypeId {
                get {
                    return Db2Constants.@DroppedTableRecovery;
                }
            }
        
            public OnOffKeyword Keyword {
                get {
                    return this.keyword;
                }
                // SetModified marks the builder as changed after the value is stored.
                set {
                        var origin = Origin;
                        this.keyword = value;
                        SetModified();
                }
            }
            
            /// <summary>
            /// With an origin, keyword is passed as a non-null value, so Copy always creates a
            /// fresh on/off keyword node even when the setting is unchanged. Without an origin,
            /// Db2Emit builds the whole node with the collected Comments, and an
            /// ArgumentNullException from it becomes the builder's missing-member exception.
            /// </summary>
            protected override Db2DroppedTableRecovery BuildImpl() {
                    if (Origin is not null) {
                        return Origin.Copy(keyword, CopyTrackerToken);
                    }
                    try {
                        return Db2Emit.Instance.DroppedTableRecovery(keyword, Comments);
                    } catch (global::System.ArgumentNullException exception) {
                        throw GetMissingMemberException(exception);
                    }
            }
        }
            
    }
}
