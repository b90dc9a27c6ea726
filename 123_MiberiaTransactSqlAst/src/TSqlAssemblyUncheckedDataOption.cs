/*
 * Represents one T-SQL assembly option made of two keyword children, Unchecked and Data, as an
 * immutable syntax tree node. The internal constructors check for null children before storing
 * them. The protected constructors store them without checks or build error and missing
 * placeholder nodes. GetSlot, Replace and the nested Serializer all handle the children in the
 * same order: Unchecked, then Data. The lazily cached NodeFactory supplies error nodes and
 * Builders, and a Builder either copies its origin node or asks TSqlEmit for a fresh one.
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

    
    

public class TSqlAssemblyUncheckedDataOption : TSqlCompound, ITSqlAssemblyOption
{
    /// <summary>
    /// First child, held in slot 0; the validating constructors reject null here.
    /// </summary>
    public readonly TSqlKeyword Unchecked;
    /// <summary>
    /// Second child, held in slot 1 and serialized after Unchecked.
    /// </summary>
    public readonly SqlKeyword Data;
    #region Node
    public const string NodeName = "AssemblyUncheckedDataOption";
    /// <summary>
    /// Left null until the Factory property first reads it.
    /// </summary>
    private static TSqlAssemblyUncheckedDataOption.NodeFactory factory;
    /// <summary>
    /// Returned as the Serializer's Key so serialized data can be matched back to this node type.
    /// </summary>
    private const long uniqueKey = 639311132972089183L;
    
    	[ExcludeFromCodeCoverage]
    internal TSqlAssemblyUncheckedDataOption(TSqlKeyword @unchecked, SqlKeyword data) : 
    	this(TSqlAssemblyUncheckedDataOption.MemberValidation(@unchecked, data) ? @unchecked : null, data, default(int)) {
    }
    
    	[ExcludeFromCodeCoverage]
    private static Boolean MemberValidation(TSqlKeyword @unchecked, SqlKeyword data) {
        // Checks the children in field order and names only the first null one; with both
        // Unchecked and Data null, the exception names "Unchecked".
        var argumentName = @unchecked == null ? "Unchecked" : data == null ? "Data" : default(String);
        if (argumentName != null) {
            throw new ArgumentNullException(argumentName, "TSqlAssemblyUncheckedDataOption must not contain null members.");
        }
        return true;
    }
	/// <summary>
	/// Stores the children without checks and without location info; the validating constructor and
	/// Serializer.CreateObject both reach it.
	/// </summary>
	[ExcludeFromCodeCoverage]
    protected TSqlAssemblyUncheckedDataOption(TSqlKeyword @unchecked, SqlKeyword data, int __filler) : base(0) {
		#region Members Initialization
        this.Unchecked = @unchecked;
        this.Data = data;
		#endregion Members Initialization
    }

    
    	/// <summary>
    	/// Same null checks as the other internal constructor, but keeps the source location for
    	/// the node.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    internal TSqlAssemblyUncheckedDataOption(TSqlKeyword @unchecked, SqlKeyword data, ref LocationInfo locationInfo) : 
    	this(ref locationInfo, TSqlAssemblyUncheckedDataOption.MemberValidation(@unchecked, data) ? @unchecked : null, data) {
    }
    
	/// <summary>
	/// Passes false as the base error flag, so the node counts as a regular node that has a
	/// location.
	/// </summary>
	[ExcludeFromCodeCoverage]
    protected TSqlAssemblyUncheckedDataOption(ref LocationInfo locationInfo, TSqlKeyword @unchecked, SqlKeyword data) : base(ref locationInfo, false) {
		#region Members Initialization
        this.Unchecked = @unchecked;
        this.Data = data;
		#endregion Members Initialization
    }

    
    /// <remarks>
    /// Error sapling constructor.
    /// </remarks>
    [ExcludeFromCodeCoverage]
    protected TSqlAssemblyUncheckedDataOption(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError) {
    }

    
    /// <remarks>
    /// Error sapling constructor.
    /// </remarks>
    [ExcludeFromCodeCoverage]
    protected internal TSqlAssemblyUncheckedDataOption(Sequence<PlainAtom> text) : base(text) {
    }
    
    /// <remarks>
    /// Missing sapling constructor.
    /// </remarks>
    [ExcludeFromCodeCoverage]
    protected internal TSqlAssemblyUncheckedDataOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }
    
    /// <remarks>
    /// Plain sapling constructor.
    /// </remarks>
    [ExcludeFromCodeCoverage]
    protected TSqlAssemblyUncheckedDataOption(PlainAtom node) : base(node) {
    }
    #endregion
    
    [ExcludeFromCodeCoverage]
    protected override Int32 AstType { 
        get {
            return TSqlConstants.AssemblyUncheckedDataOption;
        }
    }
    
    /// <summary>
    /// Maps slot indexes to children in the order Replace and the Serializer also use; any index
    /// other than 0 or 1 throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Int32 GetSlot(Int32 index, ref Slot slot) {
        switch (index) {
            case 0:
                return slot.Fill(this.Unchecked);
            case 1:
                return slot.Fill(this.Data);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }
    
    /// <summary>
    /// Matches the two indexes GetSlot accepts.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Int32 SlotCount {
        get {
            return 2;
        }
    }
    /// <summary>
    /// Gets the node factory.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlAssemblyUncheckedDataOption, TSqlAssemblyUncheckedDataOption.Builder> Factory {
        get {
            // Creates the factory on first access and reuses the cached instance afterwards.
            return TSqlAssemblyUncheckedDataOption.factory ?? (TSqlAssemblyUncheckedDataOption.factory = new TSqlAssemblyUncheckedDataOption.NodeFactory());
        }
    }
    
    /// <summary>
    /// Copies this AST node and all its descendants. 
    /// An untyped node is created if necessary to preserve the exact original structure.
    /// </summary>
    /// <returns>A copy of this AST</returns>
    [ExcludeFromCodeCoverage]
    public TSqlAssemblyUncheckedDataOption Copy(ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource)) {
        // Create a typed node
        var result = TSqlEmit.Instance.CreateAssemblyUncheckedDataOption(this.Unchecked, this.Data);
        // Records the link between this node and its copy through the optional token source before
        // the copy is returned.
        this.TrackCopy(result, trackerTokenSource);
        return result;
    }
    
	/// <summary>
	/// Applies the replacer context to each child in slot order and builds a new node from the
	/// results through TSqlEmit.
	/// </summary>
	[ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        return TSqlEmit.Instance.CreateAssemblyUncheckedDataOption(
			ctx.Apply(this.Unchecked), 
			ctx.Apply(this.Data));
    }
    
    // Factory
	[ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlAssemblyUncheckedDataOption, TSqlAssemblyUncheckedDataOption.Builder> {
        /// <summary>
        /// Builds a missing node at the given location through the constructor that sets the base
        /// error flag to true.
        /// </summary>
        protected override TSqlAssemblyUncheckedDataOption CreateErrorNode(ref LocationInfo location) {
            return new TSqlAssemblyUncheckedDataOption(ref location);
        }
        
        /// <summary>
        /// Builds an error node holding the raw atoms of text that could not be read as this
        /// option.
        /// </summary>
        protected override TSqlAssemblyUncheckedDataOption CreateErrorNode(Sequence<PlainAtom> text) {
            return new TSqlAssemblyUncheckedDataOption(text);
        }
        
        public override TSqlAssemblyUncheckedDataOption.Builder CreateBuilder(TSqlAssemblyUncheckedDataOption node) {
            return new TSqlAssemblyUncheckedDataOption.Builder(node);
        }
    }
    
    // Serializer
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlAssemblyUncheckedDataOption> {
        public override Int64 Key {
            get {
                return TSqlAssemblyUncheckedDataOption.uniqueKey;
            }
        }
        
        /// <summary>
        /// The write order here must match the read order in CreateObject, or the casts there
        /// receive the wrong child.
        /// </summary>
        protected override void WriteChildren(TSqlAssemblyUncheckedDataOption node, SerializerContext ctx) {
            ctx.Write(node.Unchecked);
            ctx.Write(node.Data);
        }
        
        protected override TSqlAssemblyUncheckedDataOption CreateObject(SerializerContext ctx) {
            // Reads Unchecked, then Data, and casts each one; the filler constructor is used, so
            // MemberValidation does not run and no location is kept.
            return new TSqlAssemblyUncheckedDataOption((TSqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), default(int));
        }
    }
    /// <summary>
	/// Build class.
	/// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlAssemblyUncheckedDataOption> {
        /// <summary>
        /// With a null origin, BuildImpl creates a fresh node instead of copying one.
        /// </summary>
        public Builder(TSqlAssemblyUncheckedDataOption origin = default(TSqlAssemblyUncheckedDataOption)) : base(origin) {
        }
        
        public override Int32 TypeId {
            get {
                return TSqlConstants.AssemblyUncheckedDataOption;
            }
        }
		
        /// <summary/>
        protected override TSqlAssemblyUncheckedDataOption BuildImpl() {
            if ((base.Origin != default(TSqlAssemblyUncheckedDataOption))) {
                // With an origin, the result is a copy of that node, tracked with the builder's
                // CopyTrackerToken.
                return base.Origin.Copy(this.CopyTrackerToken);
            }
            else {
                try {
                    // Without an origin, TSqlEmit builds the node from the builder's Comments
                    // alone; a null-argument failure there is rethrown as the exception that
                    // GetMissingMemberException returns.
                    return TSqlEmit.Instance.AssemblyUncheckedDataOption(this.Comments);
                }
                catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
}
