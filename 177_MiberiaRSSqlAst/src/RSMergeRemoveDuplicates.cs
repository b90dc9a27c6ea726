/*
 * Represents the REMOVE DUPLICATES action of a MERGE match as an immutable node with exactly two
 * required keyword children and no optional parts. The internal constructors reject null keywords,
 * while the protected ones only assign fields for the serializer and the error paths. Slots,
 * Replace, Copy and the nested Serializer all handle Remove before Duplicates. The nested Builder
 * holds no members of its own, so building either copies an origin node unchanged or asks RSEmit
 * for a new one with comments attached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;
using Miberia.RS.Sql.Ast;

namespace Miberia.RS.Sql.Ast {
  
  
  // Node SqlMergeRemoveDuplicates (Compound)
  // ColumnProperties: [Remove, Duplicates]
  public class RSMergeRemoveDuplicates : RSCompound, ISqlMergeMatchOperation {
    
    public readonly RSKeyword Remove;
    public readonly RSKeyword Duplicates;
    public const string NodeName = "MergeRemoveDuplicates";
    /// <summary>
    /// MemberValidation runs inside the chained call's first argument, before the constructor body;
    /// it returns true or throws, so remove always passes through, and the trailing 0 selects the
    /// non-validating overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal RSMergeRemoveDuplicates(RSKeyword @remove, RSKeyword duplicates) : 
            this(MemberValidation(@remove, duplicates) ? @remove : null, duplicates, 0) {
    }
    /// <summary>
    /// Checks remove and then duplicates, and throws ArgumentNullException naming the first null
    /// one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(RSKeyword @remove, RSKeyword duplicates) {
            #region Contracts
            if (@remove == null) {
                throw new ArgumentNullException("Remove", "RSMergeRemoveDuplicates must not contain null members."); 
            }
            if (@duplicates == null) {
                throw new ArgumentNullException("Duplicates", "RSMergeRemoveDuplicates must not contain null members."); 
            }
            #endregion
            return true;
    }
    /// <summary>
    /// Non-validating constructor; __filler only distinguishes its signature, and
    /// Serializer.CreateObject reaches it with 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected RSMergeRemoveDuplicates(RSKeyword @remove, RSKeyword duplicates, int __filler) : 
            base(0) {
            this.Remove = remove;
            this.Duplicates = duplicates;
            ;
    }
    [ExcludeFromCodeCoverage]
    internal RSMergeRemoveDuplicates(RSKeyword @remove, RSKeyword duplicates, ref LocationInfo locationInfo) : 
            this(ref locationInfo, MemberValidation(@remove, duplicates) ? @remove : null, duplicates) {
    }
    /// <summary>
    /// Assigns both keywords without validation and passes false as the base error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected RSMergeRemoveDuplicates(ref LocationInfo locationInfo, RSKeyword @remove, RSKeyword duplicates) : 
            base(ref locationInfo, false) {
            this.Remove = remove;
            this.Duplicates = duplicates;
            ;
    }
    [ExcludeFromCodeCoverage]
    protected RSMergeRemoveDuplicates(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError) {
    }
    [ExcludeFromCodeCoverage]
    protected internal RSMergeRemoveDuplicates(Sequence<PlainAtom> text) : 
            base(text) {
    }
    [ExcludeFromCodeCoverage]
    protected internal RSMergeRemoveDuplicates(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true) {
    }
    [ExcludeFromCodeCoverage]
    protected RSMergeRemoveDuplicates(PlainAtom node) : 
            base(node) {
    }
    [ExcludeFromCodeCoverage]
    protected override int AstType {
        get {
            return RSConstants.MergeRemoveDuplicates;
        }
    }
    /// <summary>
    /// Slot 0 is Remove and slot 1 is Duplicates; any other index throws ArgumentException,
    /// matching a SlotCount of 2.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        switch (index) {
            case 0:
                return slot.Fill(Remove);
            case 1:
                return slot.Fill(Duplicates);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
        get {
            return 2;
        }
    }
    #region Factory
    
    private static NodeFactory factory;
    
    [ExcludeFromCodeCoverage]
    public static Factory<RSMergeRemoveDuplicates, Builder> Factory {
        get {
            return factory ?? (factory = new RSMergeRemoveDuplicates.NodeFactory());
        }
    }
    
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<RSMergeRemoveDuplicates, Builder> {
        protected override RSMergeRemoveDuplicates CreateErrorNode(ref LocationInfo location) {
            return new RSMergeRemoveDuplicates(ref location);
        }
        protected override RSMergeRemoveDuplicates CreateErrorNode(Sequence<PlainAtom> text) {
            return new RSMergeRemoveDuplicates(text);
        }
        public override Builder CreateBuilder(RSMergeRemoveDuplicates node) {
            return new Builder(node);
        }
    }
    #endregion
    #region Copier
    
    /// <summary>
    /// Takes no replacement values, so the copy always reuses both keyword nodes and is then linked
    /// to this node by TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSMergeRemoveDuplicates Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
        var result = RSEmit.Instance.CreateMergeRemoveDuplicates(Remove, Duplicates);
        this.TrackCopy(result, trackerTokenSource);
        return result;
    }
    #endregion
    #region Replacer
    
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        
        return RSEmit.Instance.CreateMergeRemoveDuplicates(
                    ctx.Apply(Remove),
                    ctx.Apply(Duplicates));
        
    }
    #endregion
    #region Serialization
    
    private const long uniqueKey = 639276723832984224L;
    
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<RSMergeRemoveDuplicates> {
        public override long Key {
            get {
                return uniqueKey;
            }
        }
        protected override void WriteChildren(RSMergeRemoveDuplicates node, SerializerContext ctx) {
            ctx.Write<RSKeyword>(node.Remove);
            ctx.Write<RSKeyword>(node.Duplicates);
        }
        protected override RSMergeRemoveDuplicates CreateObject(SerializerContext ctx) {
            return new RSMergeRemoveDuplicates(
                        (RSKeyword)ctx.Read(),
                        (RSKeyword)ctx.Read(),
                        0);
        }
    }
    #endregion
    
    #region Builder
    
    /// <summary>
    /// Class to construct <see cref="RSMergeRemoveDuplicates"/> instances.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Auto-generated builders will cause high coupling by design")]
    public class Builder : CompoundBuilder<RSMergeRemoveDuplicates> 
    {
    
        /// <summary>
        /// Nothing is copied from the origin, because the node has no editable parts.
        /// </summary>
        public Builder(RSMergeRemoveDuplicates origin = null) : base (origin) {
        }
        public override int TypeId {
            get {
                return RSConstants.MergeRemoveDuplicates;
            }
        }
        #region Members
        #endregion
        #region Builder Callbacks
        #endregion

        /// <summary>
        /// With an origin the result is a tracked copy. Otherwise RSEmit.MergeRemoveDuplicates
        /// receives only Comments, and an ArgumentNullException is rethrown through
        /// GetMissingMemberException.
        /// </summary>
        protected override RSMergeRemoveDuplicates BuildImpl() {
            if (Origin != null) {
                return Origin.Copy(CopyTrackerToken);
            }
            
            try {
                return RSEmit.Instance.MergeRemoveDuplicates(Comments);
                
            } catch (ArgumentNullException exception) {
                throw GetMissingMemberException(exception);
            }
        }
    }
    #endregion

  }
}
