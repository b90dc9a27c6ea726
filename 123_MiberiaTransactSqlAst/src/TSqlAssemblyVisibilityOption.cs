/*
 * Represents one T-SQL assembly visibility option as an immutable syntax tree node with three
 * children: a Visibility keyword, an Equal operator and an OnOff keyword. The internal
 * constructors check all three children for null, while the protected ones store them directly or
 * build error and missing placeholder nodes. GetSlot, Replace and the nested Serializer handle the
 * children in the same order. The Builder keeps only the on/off value as editable state, and
 * BuildImpl turns that value into a keyword node, either by copying the origin node with the value
 * swapped in or by asking TSqlEmit for a new node.
 */
namespace Miberia.Transact.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System.ComponentModel.Composition;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Miberia.AnsiSql.AST;

    
    

public class TSqlAssemblyVisibilityOption : TSqlCompound, ITSqlAssemblyOption
{
    /// <summary>
    /// Slot 0; rejected when null by the validating constructors.
    /// </summary>
    public readonly TSqlKeyword Visibility;
    /// <summary>
    /// Slot 1, between the keyword and the on/off value.
    /// </summary>
    public readonly SqlOperator Equal;
    /// <summary>
    /// Slot 2; its Kind also seeds the Builder's editable value.
    /// </summary>
    public readonly SqlOnOffKeyword OnOff;
    #region Node
    /// <summary>
    /// Declared with new, so it hides an inherited NodeName member of the same name instead of
    /// conflicting with it.
    /// </summary>
    public new const string NodeName = "AssemblyVisibilityOption";
    /// <summary>
    /// Left null until the Factory property first reads it.
    /// </summary>
    private static TSqlAssemblyVisibilityOption.NodeFactory factory;
    /// <summary>
    /// Returned as the Serializer's Key so serialized data can be matched back to this node type.
    /// </summary>
    private const long uniqueKey = 639311132972091619L;
    
    	/// <summary>
    	/// Validation runs inside the this(...) call, before any base constructor; the conditional
    	/// always yields visibility, because MemberValidation returns true or throws. The trailing
    	/// int only selects the protected overload.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    internal TSqlAssemblyVisibilityOption(TSqlKeyword visibility, SqlOperator equal, SqlOnOffKeyword onOff) : 
    	this(TSqlAssemblyVisibilityOption.MemberValidation(visibility, equal, onOff) ? visibility : null, equal, onOff, default(int)) {
    }
    
    	[ExcludeFromCodeCoverage]
    private static Boolean MemberValidation(TSqlKeyword visibility, SqlOperator equal, SqlOnOffKeyword onOff) {
        // Checks the children in field order and names only the first null one; with Visibility
        // set but Equal and OnOff null, the exception names "Equal".
        var argumentName = visibility == null ? "Visibility" : equal == null ? "Equal" : onOff == null ? "OnOff" : default(String);
        if (argumentName != null) {
            throw new ArgumentNullException(argumentName, "TSqlAssemblyVisibilityOption must not contain null members.");
        }
        return true;
    }
	/// <summary>
	/// Stores the children without checks and without a location; the Serializer also uses this
	/// constructor.
	/// </summary>
	[ExcludeFromCodeCoverage]
    protected TSqlAssemblyVisibilityOption(TSqlKeyword visibility, SqlOperator equal, SqlOnOffKeyword onOff, int __filler) : base(0) {
		#region Members Initialization
        this.Visibility = visibility;
        this.Equal = equal;
        this.OnOff = onOff;
		#endregion Members Initialization
    }

    
    	/// <summary>
    	/// Same null checks as the other internal constructor, but keeps the source location for
    	/// the node.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    internal TSqlAssemblyVisibilityOption(TSqlKeyword visibility, SqlOperator equal, SqlOnOffKeyword onOff, ref LocationInfo locationInfo) : 
    	this(ref locationInfo, TSqlAssemblyVisibilityOption.MemberValidation(visibility, equal, onOff) ? visibility : null, equal, onOff) {
    }
    
	/// <summary>
	/// The false error flag marks a regular node that has a location.
	/// </summary>
	[ExcludeFromCodeCoverage]
    protected TSqlAssemblyVisibilityOption(ref LocationInfo locationInfo, TSqlKeyword visibility, SqlOperator equal, SqlOnOffKeyword onOff) : base(ref locationInfo, false) {
		#region Members Initialization
        this.Visibility = visibility;
        this.Equal = equal;
        this.OnOff = onOff;
		#endregion Members Initialization
    }

    
    /// <remarks>
    /// Error sapling constructor.
    /// </remarks>
    [ExcludeFromCodeCoverage]
    protected TSqlAssemblyVisibilityOption(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError) {
    }

    
    /// <remarks>
    /// Error sapling constructor.
    /// </remarks>
    [ExcludeFromCodeCoverage]
    protected internal TSqlAssemblyVisibilityOption(Sequence<PlainAtom> text) : base(text) {
    }
    
    /// <remarks>
    /// Missing sapling constructor.
    /// </remarks>
    [ExcludeFromCodeCoverage]
    protected internal TSqlAssemblyVisibilityOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }
    
    /// <remarks>
    /// Plain sapling constructor.
    /// </remarks>
    [ExcludeFromCodeCoverage]
    protected TSqlAssemblyVisibilityOption(PlainAtom node) : base(node) {
    }
    #endregion
    
    [ExcludeFromCodeCoverage]
    protected override Int32 AstType { 
        get {
            return TSqlConstants.AssemblyVisibilityOption;
        }
    }
    
    [ExcludeFromCodeCoverage]
    protected override Int32 GetSlot(Int32 index, ref Slot slot) {
        // Index 0 is Visibility, 1 is Equal and 2 is OnOff, the same order Replace and the
        // Serializer use; any other index throws ArgumentException.
        switch (index) {
            case 0:
                return slot.Fill(this.Visibility);
            case 1:
                return slot.Fill(this.Equal);
            case 2:
                return slot.Fill(this.OnOff);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }
    
    /// <summary>
    /// Matches the three indexes GetSlot accepts.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Int32 SlotCount {
        get {
            return 3;
        }
    }
    /// <summary>
    /// Gets the node factory.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlAssemblyVisibilityOption, TSqlAssemblyVisibilityOption.Builder> Factory {
        get {
            // Creates the factory on first access and reuses the cached instance afterwards.
            return TSqlAssemblyVisibilityOption.factory ?? (TSqlAssemblyVisibilityOption.factory = new TSqlAssemblyVisibilityOption.NodeFactory());
        }
    }
    
    /// <summary>
    /// Copies this AST node and all its descendants. 
    /// An untyped node is created if necessary to preserve the exact original structure.
    /// </summary>
    /// <returns>A copy of this AST</returns>
    [ExcludeFromCodeCoverage]
    public TSqlAssemblyVisibilityOption Copy(OnOffKeyword? onOff = default(OnOffKeyword?), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource)) {
        // Create a typed node
        var result = TSqlEmit.Instance.CreateAssemblyVisibilityOption(this.Visibility, this.Equal, onOff == null ? this.OnOff : SqlEmit.Instance.OnOffKeyword(onOff.Value));
        // Records the link between this node and its copy through the optional token source.
        // Passing a null onOff keeps the existing OnOff node, while a value emits a new keyword
        // through SqlEmit; Visibility and Equal are passed through unchanged either way.
        this.TrackCopy(result, trackerTokenSource);
        return result;
    }
    
	/// <summary>
	/// Applies the replacer context to each of the three children in slot order and rebuilds the
	/// node through TSqlEmit.
	/// </summary>
	[ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        return TSqlEmit.Instance.CreateAssemblyVisibilityOption(
			ctx.Apply(this.Visibility), 
			ctx.Apply(this.Equal), 
			ctx.Apply(this.OnOff));
    }
    
    // Factory
	[ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlAssemblyVisibilityOption, TSqlAssemblyVisibilityOption.Builder> {
        /// <summary>
        /// Builds a missing node at the location through the constructor that sets the base error
        /// flag to true.
        /// </summary>
        protected override TSqlAssemblyVisibilityOption CreateErrorNode(ref LocationInfo location) {
            return new TSqlAssemblyVisibilityOption(ref location);
        }
        
        protected override TSqlAssemblyVisibilityOption CreateErrorNode(Sequence<PlainAtom> text) {
            return new TSqlAssemblyVisibilityOption(text);
        }
        
        public override TSqlAssemblyVisibilityOption.Builder CreateBuilder(TSqlAssemblyVisibilityOption node) {
            return new TSqlAssemblyVisibilityOption.Builder(node);
        }
    }
    
    // Serializer
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlAssemblyVisibilityOption> {
        public override Int64 Key {
            get {
                return TSqlAssemblyVisibilityOption.uniqueKey;
            }
        }
        
        /// <summary>
        /// Must stay in the same order as the reads in CreateObject.
        /// </summary>
        protected override void WriteChildren(TSqlAssemblyVisibilityOption node, SerializerContext ctx) {
            ctx.Write(node.Visibility);
            ctx.Write(node.Equal);
            ctx.Write(node.OnOff);
        }
        
        protected override TSqlAssemblyVisibilityOption CreateObject(SerializerContext ctx) {
            // Reads and casts the three children in written order; the filler constructor skips
            // MemberValidation and keeps no location.
            return new TSqlAssemblyVisibilityOption((TSqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlOnOffKeyword)ctx.Read(), default(int));
        }
    }
    /// <summary>
	/// Build class.
	/// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlAssemblyVisibilityOption> {
        /// <summary>
        /// Editable on/off value; if no origin is given and it is never set, it keeps the default
        /// value of OnOffKeyword.
        /// </summary>
        private OnOffKeyword onOff;
        public Builder(TSqlAssemblyVisibilityOption origin = default(TSqlAssemblyVisibilityOption)) : base(origin) {
            // With an origin, the value starts from the Kind of the origin's OnOff node, cast to
            // OnOffKeyword.
            if ((origin != null)) {
                // Type: OnOffKeyword 
                this.onOff = (OnOffKeyword)(origin.OnOff.Kind);
            }
        }
        
        public override Int32 TypeId {
            get {
                return TSqlConstants.AssemblyVisibilityOption;
            }
        }
        
        /// <summary>
        /// Accesses OnOffKeyword for Build Copies.
        /// </summary>
        public OnOffKeyword OnOff {
            get {
                return this.onOff;
            }
            // Marks the builder as modified whenever the value is assigned, even when it equals
            // the current value.
            set {
                this.onOff = value;
                this.SetModified();
            }
        }
        /// <summary/>
        protected override TSqlAssemblyVisibilityOption BuildImpl() {
            if ((base.Origin != default(TSqlAssemblyVisibilityOption))) {
                // Always passes a non-null value, so the copy gets a freshly emitted OnOff
                // keyword. For example, with an origin set to ON and OnOff then set to OFF, the
                // result keeps the origin's Visibility and Equal but carries an OFF keyword.
                return base.Origin.Copy(new OnOffKeyword?(this.onOff), this.CopyTrackerToken);
            }
            else {
                try {
                    // Without an origin, TSqlEmit builds the node from the stored value and the
                    // Comments; a null-argument failure is rethrown as the exception from
                    // GetMissingMemberException.
                    return TSqlEmit.Instance.AssemblyVisibilityOption(onOff, this.Comments);
                }
                catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
}
